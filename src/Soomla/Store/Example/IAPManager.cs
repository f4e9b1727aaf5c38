using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Soomla.Store.Example {
	public class IAPManager : MonoBehaviour {
		
		public static IAPManager instance;

		public static List<VirtualGood> VirtualGoods;
		 
		private void Awake()
		{
		    instance = this;
		}
		void Start () {	

			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnItemPurchased += onItemPurchase;
			SoomlaStore.Initialize (new SmashyAssets ());

			for(int i = 1; i < GameManager.smashies.Length;i++)
			{
				if(StoreInventory.GetItemBalance(GameManager.smashies[i]) >0)
				{
					GameManager.unlockedsmashies[i] = true;
					GameManager.boughtsmashies[i] = true;
					GameManager.Save();
				}
			}
		}
		public void onSoomlaStoreInitialized(){
			VirtualGoods = StoreInfo.Goods;
	
		}

        public void purchase(int smashyID)
        {
            Debug.Log("====>IAPManager.purchase====" + smashyID);
            PlayerPrefs.SetInt("zjzplayerid", smashyID);
        AndroidJavaClass jc = new AndroidJavaClass("edu.xiaomi.Comm");
        jc.CallStatic("payWithSuc", "pf2", 600, "购买皮肤"+smashyID, this.name, "EvlalioBuySuccess");
            #if UNITY_EDITOR
            #else
            AndroidJavaClass jc02 = new AndroidJavaClass("edu.Ka");
        int unlockskin = PlayerPrefs.GetInt("zjzskinvideotimes", 0);
        if (unlockskin < 3)
        {
            jc02.CallStatic("showKds", "video", 3, this.name + ",EvlalioAddtimes,addtimes");
        }
        else
        {
            jc02.CallStatic("showKds", "video", 3, this.name + ",EvlalioBuySuccess,购买皮肤"+smashyID);
        }
        #endif
        }
        public void onItemPurchase(PurchasableVirtualItem item, string s){
            if(StoreInventory.GetItemBalance(item.ItemId) > 0)
            {
                for(int i = 1; i < GameManager.smashies.Length;i++)
                {
                    if(GameManager.smashies[i].Equals(item.ItemId))
                    {
                        GameManager.unlockedsmashies[i] = true;
                        GUIManager.newSmashy= i;
                        GameManager.boughtsmashies[i] = true;
                        GameManager.Save();
                        i = 1000;
                    }
                }
				if(Settings.instance != null)
				{
					Settings.instance.restoredTransaction();
				}
            }
            GameManager.Save();
			

		}
        private void reChoose()
        {
           
        }


        public void EvlalioBuySuccess(string re)
        {
            Debug.Log("====>IAPManager.EvlalioBuySuccess===="+re);
            int playerid = PlayerPrefs.GetInt("zjzplayerid");
        if(re.Contains(""+playerid))
        {
            GameManager.unlockedsmashies[playerid] = true;
            GameManager.smashyMAXhearts[playerid] = 10;
            GameManager.Save();
            ChooseSmashy.locked = false;
            if(ChooseSmashy.instance != null)
            {
                ChooseSmashy.instance.resetSmashy();
                ChooseSmashy.instance.reset();
          
            }
        PlayerPrefs.SetString("unlockskin" + playerid,"true");

        }
        }

        public void EvlalioAddtimes(string re)
        {
            if (re.Equals("addtimes"))
            {
                int skinTimes = PlayerPrefs.GetInt("zjzskinvideotimes", 0);
                skinTimes++;
                PlayerPrefs.SetInt("zjzskinvideotimes", skinTimes);
                if(ChooseSmashy.instance != null)
                {
                    GameManager.currentSmashy = 1;
                    ChooseSmashy.instance.reset();
                }
            }
        }
  
	}
}
