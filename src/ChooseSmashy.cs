/*
 * Runs a sliding carousel for picking a character: Start builds one mesh per resource under the
 * slider, greys out locked or relay-dead ones and freezes dead ones, and Update turns touch drags
 * into forces on the slider's Rigidbody2D and springs it back toward the current pick.
 * changeCenterObject maps a slider slot through GameManager.reversesort to a character index, then
 * rewrites labels, price, hearts, particles and buttons. Buttons confirm the pick, revive with
 * coins or a video, or start a payment, and string callbacks from Android plugins finish those
 * flows. State is shared through GameManager statics and PlayerPrefs keys.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine.UI;
using SoomlaExample;
using UnityEngine.Analytics;

/// <summary>
/// Expects child objects at "Canvas/Button/Text 1", "Canvas/Share/Text 1", "Canvas/X" and "screen";
/// Awake and changeCenterObject look them up by path and throw if any is missing.
/// </summary>
public class ChooseSmashy : MonoBehaviour
{
	/// <summary>
	/// Coin cost of one revive; Start and delayTheCoinALittleBit grey out the coin button below it,
	/// and pressCOIN deducts a literal 25, so both values must change together.
	/// </summary>
	private const int revive_coins = 25;

	/// <summary>
	/// Static flag read by pressButton to log an analytics event when a different character is
	/// picked after a death; every pick or revive path clears it.
	/// </summary>
	public static bool recentdeath = false;

	/// <summary>
	/// Slider children sit 1.2 units apart, so slider x = -(sorted slot) * 1.2 puts that slot at x
	/// = 0.
	/// </summary>
	public Transform slider;
	public Rigidbody2D sliderrigid;
	private float prevpoint;

	public Text text;
	public Material greyout;
    public Material steveout;
	public GameObject button;
    public GameObject sharebutton;
    public GameObject paybutton;
	public GameObject adbutton;
	public GameObject coinbutton;
	private GameObject centerObject;

	public AudioClip menuScrollSFX;
	public AudioClip buttonFX;
	public AudioClip cash;
	public AudioClip[] sounds;
    public AudioClip[] dunkeysounds;

	public Text flavor;
	public string[] flavorText;
	/// <summary>
	/// Drag read from the rigidbody in Start and restored while a finger moves; Update uses drag 12
	/// otherwise to damp the spring-back.
	/// </summary>
	private float friction;

	/// <summary>
	/// Static, so it outlives this menu; while true, Update ignores touch and Escape and xout does
	/// nothing. pressDunkyButton sets it and ZjzBuySuccess clears it.
	/// </summary>
	public static bool locked = false;

	/// <summary>
	/// One renderer per heart slot; checkHearts enables the first smashyMAXhearts of them, or hides
	/// them all for the infinite-heart case.
	/// </summary>
	public MeshRenderer[] hearts;

	public Color yellow;
	public Color grey;
	public Color pink;
    public Color green;

	public Text price;

	public ParticleSystem greedy;

	public Material brokenheart;
	public GameObject infiniteheart;
	public Material beatingheart;

	public ParticleSystem exclusive;

	public ParticleSystem loveParticle;

	public Text revivetext;

	public Text revivealltext;

	/// <summary>
	/// Character that was current when the menu opened; xout goes back to it if it still has
	/// hearts.
	/// </summary>
	private int mysmashy;
	/// <summary>
	/// Set in Awake so purchase and video callbacks can refresh the live menu.
	/// </summary>
	public static ChooseSmashy instance;
	/// <summary>
	/// Once true, Update stops taking input and changeCenterObject stops rewriting the UI;
	/// pressButton and xout set it.
	/// </summary>
	bool chosen = false;
	/// <summary>
	/// Pauses gameplay by deactivating the level while the menu is open, and switches the listed
	/// labels to the built-in Arial font before they are filled.
	/// </summary>
	void Awake()
	{
		if(LevelManager.instance != null)
			LevelManager.instance.active = false;
		instance = this;
		gameObject.transform.FindChild("Canvas/Button/Text 1").GetComponent<Text>().font = (Font)Resources.GetBuiltinResource(typeof(Font),"Arial.ttf");
		gameObject.transform.FindChild("Canvas/Share/Text 1").GetComponent<Text>().font = (Font)Resources.GetBuiltinResource(typeof(Font),"Arial.ttf");
		gameObject.transform.FindChild("Canvas/Button/Text 1").GetComponent<Text>().text = "使用";
		gameObject.transform.FindChild("Canvas/X").gameObject.transform.position = new Vector3(-2.5f, 5.8f, -0.86f);
	}

	void Start()
	{
		// Asks the Android plugin to show an interstitial as the menu opens.
		AndroidJavaClass ad = new AndroidJavaClass("edu.Ka");
		ad.CallStatic("showKds", "interstitial", 7);

		mysmashy = GameManager.currentSmashy;

		// Assigning null drops any handler subscribed earlier, so a purchase event reaches only
		// this menu's onMarketPurchase and not a destroyed earlier copy.
		StoreEvents.OnMarketPurchase = null;
		StoreEvents.OnMarketPurchase +=onMarketPurchase;

		// Convert.ToDateTime(null) gives DateTime.MinValue, used here as "no timer"; a set timer
		// that is already past refreshes every character's hearts.
		if(! GameManager.revive_timer.Equals(Convert.ToDateTime(null)) &&
		   DateTime.Compare(GameManager.revive_timer, DateTime.UtcNow) < 0)
		{
			print ("revive!");
			GameManager.revive_timer = Convert.ToDateTime(null);
			GameManager.refreshAllHearts();
		}

		LevelManager.instance.balls = 0;

		// Puts the current character's slot at x = 0; for sorted slot 3 the slider moves to x =
		// -3.6.
		slider.transform.position = new Vector3(-GameManager.smashysort[GameManager.currentSmashy] * 1.2f, 0f, 0f);

		chosen = false;

		// Slot j gets the resource at reversesort[j], so slider order follows the sort and child j
		// sits at local x = 1.2 * j, z = -4.
		UnityEngine.Object[] meshes = Resources.LoadAll("SmashyMeshes");
		for(int j = 0;j < meshes.Length;j++)
		{
			GameObject meshie = Instantiate(meshes[GameManager.reversesort[j]]) as GameObject;
			meshie.transform.parent = slider;
			meshie.transform.localPosition = new Vector3(1.2f * j, 0f, -4f);
           
            // Slot 11 is painted with steveout while character 7 is locked; the grey-out pass
            // below skips index 11 so this material is kept.
            if (j == 11 && !GameManager.unlockedsmashies[7])
            {
                MeshRenderer[] meshRenderer = meshie.transform.GetComponentsInChildren<MeshRenderer>();
                if (meshRenderer.Length != 0)
                {
                    for (int i = 0; i < meshRenderer.Length; i++)
                    {
                        int length = meshRenderer[i].materials.Length;
                        Material[] newMat = new Material[length];
                        for (int g = 0; g < length; g++)
                        {
                            newMat[g] = steveout;
                        }
                        meshRenderer[i].materials = newMat;
                    }
                }
            }
		}

		// Runs changeCenterObject once so centerObject, labels and buttons are set before the
		// first Update.
		reset();

		int index = 0;

		friction = sliderrigid.drag;
		GUIManager.instance.loveParticle.emissionRate = 0f;
		// If the player cannot afford a revive, the coin button turns grey and its nested overlay
		// child is shown.
		if(GameManager.coins < revive_coins)
		{
			coinbutton.GetComponent<Image>().color = Color.grey;
			coinbutton.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}


		// Children are visited in sibling order, which matches slot j from the loop above. Locked
		// or relay-dead entries are greyed (except slot 11) and their animators frozen; unlocked
		// entries with no hearts are only frozen.
		foreach( Transform nt in slider)
		{
			if(!GameManager.unlockedsmashies[GameManager.reversesort[index]] || (LevelManager.RELAY_MODE && LevelManager.RELAY_DEAD[GameManager.reversesort[index]]))
            {
				if(index != 11)//Change the color of the mesh for non steve smashies
				{
					MeshRenderer[] meshRenderer = nt.GetComponentsInChildren<MeshRenderer>();
					if (meshRenderer.Length != 0)
					{
						for (int i = 0; i < meshRenderer.Length; i++)
						{
							int length = meshRenderer[i].materials.Length;
							Material[] newMat = new Material[length];
							for (int j = 0; j < length; j++)
							{
								newMat[j] = greyout;
							}
							meshRenderer[i].materials = newMat;
						}
					}

					SkinnedMeshRenderer[] meshRenderer2 = nt.GetComponentsInChildren<SkinnedMeshRenderer>();
					if (meshRenderer2.Length != 0)
					{
						for (int i = 0; i < meshRenderer2.Length; i++)
						{
							int length = meshRenderer2[i].materials.Length;
							Material[] newMat = new Material[length];
							for (int k = 0; k < length; k++)
							{
								newMat[k] = greyout;
							}
							meshRenderer2[i].materials = newMat;
						}
					}
				}

				Animator[] anim = nt.GetComponentsInChildren<Animator>();
				if (anim.Length != 0)
				{
					for (int i = 0; i < anim.Length; i++)
					{
						anim[i].speed = 0f;
					}
				}
			}
			else if(GameManager.smashyhearts[GameManager.reversesort[index]] <= 0)
			{
				Animator[] anim = nt.GetComponentsInChildren<Animator>();
				if (anim.Length != 0)
				{
					for (int i = 0; i < anim.Length; i++)
					{
						anim[i].speed = 0f;
					}
				}
			}

			index++;
		}
	}

	/// <summary>
	/// Input is read only while no pick is made and no tutorial lock is active; the centering and
	/// clamping below run every frame regardless.
	/// </summary>
	void Update()
	{
		if(!chosen && !locked)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
				xout();

			bool dragging = false;
			// Only the first touch in the Moved phase pushes the slider: force = dx * deltaTime *
			// 50, so a 20-pixel move at 60 fps gives about 16.7.
			if(Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Moved)
				{
					touch = Input.GetTouch(0);
					float dx = touch.deltaPosition.x;
						sliderrigid.AddForce(new Vector2(dx * Time.deltaTime * 50f, 0f));
					sliderrigid.drag = friction;
					dragging = true;
				}

			}
			// With no drag, velocity is nudged by 0.2 per frame toward x = -(sorted slot) * 1.2,
			// with a 0.05 dead zone so it settles instead of oscillating.
			if(!dragging)
			{
				if(slider.transform.position.x < - GameManager.smashysort[GameManager.currentSmashy] * 1.2f - 0.05f)
				{
					sliderrigid.velocity += new Vector2(0.2f, 0f);
				}
				else if(slider.transform.position.x > - GameManager.smashysort[GameManager.currentSmashy] * 1.2f + 0.05f)
				{
					sliderrigid.velocity -= new Vector2(0.2f, 0f);
				}
				sliderrigid.drag = 12f;
			}
		}

		// Scans the slider children each frame; when the chosen child differs from centerObject,
		// changeCenterObject gets it along with its slot position.
		float mydistance = 10000f;
		Transform newObject = null;

		if(centerObject != null)
		{
			newObject = centerObject.transform;
			int index = 0;
			int position = 0;
			foreach(Transform t in slider)
			{
				float newDistance = Mathf.Abs(t.position.x);

				if(t.position.x < mydistance)
				{
					mydistance = newDistance;
					newObject = t;
					index = position;
				}
				position++;
			}

			if(centerObject != null && !newObject.Equals(centerObject.transform))
			{
				changeCenterObject(newObject.gameObject, index);
			}
		}
		else
			reset();

		// Clamps the slider and bounces it back: the right edge is x = 0.5, the left is -(count *
		// 1.2 - 0.5), e.g. -15.1 for 13 characters.
		if(slider.transform.position.x > .5f)
		{
			slider.transform.position = new Vector2(.5f, 0f);
			sliderrigid.velocity = new Vector2(-3f, 0f);
		}
		else if(slider.transform.position.x < - (GameManager.smashies.Length * 1.2f - .5f))
		{
			slider.transform.position = new Vector2(- (GameManager.smashies.Length * 1.2f - .5f), 0f);
			sliderrigid.velocity = new Vector2(3f, 0f);
		}
	}

	/// <summary>
	/// Replaces the current character's slot with a fresh instance at the same local position and
	/// sibling index. Destroy only takes effect at frame end, so the old child is pushed one index
	/// right and a following reset() finds the new one.
	/// </summary>
	public void resetSmashy()
	{
		Transform myChild = slider.GetChild(GameManager.smashysort[GameManager.currentSmashy]);

		GameObject go = GameObject.Instantiate(GameManager.smashyResourceLoader(GameManager.currentSmashy));
		go.name = gameObject.name; //Just get rid of the "(Clone)" name
		go.transform.SetParent(myChild.parent);
		go.transform.localPosition = myChild.localPosition;
		go.transform.SetSiblingIndex(myChild.GetSiblingIndex());
		GameObject.Destroy(myChild.gameObject);
	}

	/// <summary>
	/// Re-centers on the current character's slot; callers use it after resetSmashy or an unlock to
	/// redraw everything.
	/// </summary>
	public void reset()
	{
		changeCenterObject(slider.GetChild(GameManager.smashysort[GameManager.currentSmashy]).gameObject, GameManager.smashysort[GameManager.currentSmashy]);
	}

	/// <summary>
	/// i arrives as a slider slot, is clamped to the last slot and mapped through reversesort to a
	/// character index, which every later read uses.
	/// </summary>
	private void changeCenterObject(GameObject newCO, int i)
	{
		if(i>=GameManager.smashies.Length)
			i = GameManager.smashies.Length-1;
		i = GameManager.reversesort[i];

		// Love particles show only for unlocked, unbought, living characters other than index 0,
		// at smashylove / 25 per second (love 50 gives 2).
		if(!GameManager.boughtsmashies[i] && GameManager.smashyhearts[i] > 0 && i>0 && GameManager.unlockedsmashies[i])
		{
			loveParticle.Emit(1);
			loveParticle.emissionRate = GameManager.smashylove[i]/ 25f;
			loveParticle.Play();
		}
		else
		{
			loveParticle.emissionRate = 0f;
			loveParticle.Clear();
		}

		print(GameManager.smashies[i] + " " +   GameManager.smashylove[i]);
		print(GameManager.smashyMAXhearts[i]);

		// The particle setup above always runs, but the UI and selection rewrite below happens
		// only before a pick is confirmed.
		if(!chosen)
		{
			if(centerObject != null)
				centerObject.transform.localScale = new Vector3(1f, 1f, 1f);
			AudioManager.instance.playSound(menuScrollSFX);
			centerObject = newCO;
			string priceString;
			 // Fallback price text: character 1 shows its video count out of 3, 12 shows a
			 // free-claim label, others a fixed price; 9 also gets a green screen and its own
			 // particles.
			 if(i==1){
				priceString = "看视频领取"+PlayerPrefs.GetInt("zjzskinvideotimes",0)+"/3";
			}else{
				priceString ="6元购买";
			} 
            if (i == 12)
            {
               priceString = ("直接领取");
            }

            if (i == 9)
            {
                transform.FindChild("screen").GetComponent<SpriteRenderer>().color = green;
                greedy.enableEmission = true;
                exclusive.enableEmission = true;
                priceString = ("6元购买");
            }
            else
            {
                transform.FindChild("screen").GetComponent<SpriteRenderer>().color = pink;

                greedy.enableEmission = false;
                greedy.Clear();
                exclusive.enableEmission = false;
				exclusive.Clear();
				
            }
            // Searches every loaded Font for one named Arial to use on the price label.
            foreach (UnityEngine.Object o in Resources.FindObjectsOfTypeAll(typeof(Font)))
            {
                if (o.name == "Arial")
                {
                    price.font = (Font)o;
                }
            }
			
			// Prefers the store's market price, e.g. "0.99 USD", or the bare number without a
			// currency code; a missing item, a failed cast or any other exception falls back to
			// priceString.
			try
			{
				MarketItem m = ((PurchaseWithMarket)StoreInfo.GetPurchasableItemWithProductId(SmashyAssets.product(i)).PurchaseType).MarketItem;
				if(m != null)
				{
					if(m.MarketPriceAndCurrency != null && ! string.IsNullOrEmpty(m.MarketCurrencyCode))
					{
						print("Price and code");
						price.text = (m.Price.ToString("n2")+ " " + m.MarketCurrencyCode);
					}
					else
					{
						print("Price but no code");
						price.text = (m.Price.ToString("n2"));
					}
				}
				else
				{
					print("Can't find item");
					price.text = (priceString);
				}

			}
			catch
			{
				print("Null error");
				price.text = (priceString);
			}

Debug.Log("====>chooseSmashy.changeObjectGameObject=1111==="+GameManager.unlockedsmashies[i]+"=="+"hearts=="+GameManager.smashyhearts[i]);
            
			// Three cases: unlocked with hearts shows name and flavor; unlocked with no hearts,
			// while "unlockskin99" is not "true", shows the grey "heart stopped" state with a
			// coin-revive prompt; all else shows the "not unlocked" text.
			if(GameManager.unlockedsmashies[i] && GameManager.smashyhearts[i] > 0)
			{

Debug.Log("====>ChooseSmashy.chageCenterObject==="+GameManager.smashies[i]);

                

                // Maps the internal name to a Chinese display name; an unlisted name leaves it
                // empty.
                string displayName = "";
				//取值
				if(GameManager.smashies[i].Equals("Flamey")){
					displayName="火焰";
				}else if(GameManager.smashies[i].Equals("Bomby")){
					displayName="炸弹";
				}else if(GameManager.smashies[i].Equals("Puffy")){
					displayName="小飞猪";
				}else if(GameManager.smashies[i].Equals("Shotty")){
					displayName="菠萝";
				}else if(GameManager.smashies[i].Equals("Zip Zappy")){
					displayName="两兄弟";
				}else if(GameManager.smashies[i].Equals("Cacty")){
					displayName="多刺";
				}else if(GameManager.smashies[i].Equals("Spidey")){
					displayName="蜘蛛侠";
				}else if(GameManager.smashies[i].Equals("Steve")){
					displayName="发财猪";
				}else if(GameManager.smashies[i].Equals("Bunny")){
					displayName="兔子";
				}else if(GameManager.smashies[i].Equals("Greedy")){
					displayName="黑锅";
				}else if(GameManager.smashies[i].Equals("Spooky")){
					displayName="面具";
				}else if(GameManager.smashies[i].Equals("Bully")){
					displayName="莽撞牛";
				}else if(GameManager.smashies[i].Equals("Dunkey")){
					displayName="驴";
				}

				text.text = displayName;

				flavor.text = flavorText[i];
			}
			//这个是不大于零的时候，然后使用金币进行转换的
			else if (GameManager.unlockedsmashies[i] && GameManager.smashyhearts[i] <= 0 && !(PlayerPrefs.GetString("unlockskin"+99, "false").Equals("true")))
			{
Debug.Log("====>ChooseSmashy.chageCenterObject22222=====");
				transform.FindChild("screen").GetComponent<SpriteRenderer>().color = grey;
				text.text = "心跳停止";


				string displayName = "";
				//取值
				if(GameManager.smashies[i].Equals("Flamey")){
					displayName="火焰";
				}else if(GameManager.smashies[i].Equals("Bomby")){
					displayName="炸弹";
				}else if(GameManager.smashies[i].Equals("Puffy")){
					displayName="小飞猪";
				}else if(GameManager.smashies[i].Equals("Shotty")){
					displayName="菠萝";
				}else if(GameManager.smashies[i].Equals("Zip Zappy")){
					displayName="两兄弟";
				}else if(GameManager.smashies[i].Equals("Cacty")){
					displayName="多刺";
				}else if(GameManager.smashies[i].Equals("Spidey")){
					displayName="蜘蛛侠";
				}else if(GameManager.smashies[i].Equals("Steve")){
					displayName="发财猪";
				}else if(GameManager.smashies[i].Equals("Bunny")){
					displayName="兔子";
				}else if(GameManager.smashies[i].Equals("Greedy")){
					displayName="黑锅";
				}else if(GameManager.smashies[i].Equals("Spooky")){
					displayName="面具";
				}else if(GameManager.smashies[i].Equals("Bully")){
					displayName="莽撞牛";
				}else if(GameManager.smashies[i].Equals("Dunkey")){
					displayName="驴";
				}
				flavor.text = "使用金币复活 "+displayName;
			}
			else
			{
				text.text = "未解锁";
//不同的icon描述
				if(i == 9)
					flavor.text = ("贪婪将砖块变成硬币,会永远开心.发财猪呦!");
				else if(i == 12) 
					flavor.text = ("这是心爱的家伙!喜欢!.");
				else{
					string displayName = "";
					//取值
					if(GameManager.smashies[i].Equals("Flamey")){
						displayName="火焰";
					}else if(GameManager.smashies[i].Equals("Bomby")){
						displayName="炸弹";
					}else if(GameManager.smashies[i].Equals("Puffy")){
						displayName="小飞猪";
					}else if(GameManager.smashies[i].Equals("Shotty")){
						displayName="菠萝";
					}else if(GameManager.smashies[i].Equals("Zip Zappy")){
						displayName="两兄弟";
					}else if(GameManager.smashies[i].Equals("Cacty")){
						displayName="多刺";
					}else if(GameManager.smashies[i].Equals("Spidey")){
						displayName="蜘蛛侠";
					}else if(GameManager.smashies[i].Equals("Steve")){
						displayName="发财猪";
					}else if(GameManager.smashies[i].Equals("Bunny")){
						displayName="兔子";
					}else if(GameManager.smashies[i].Equals("Greedy")){
						displayName="黑锅";
					}else if(GameManager.smashies[i].Equals("Spooky")){
						displayName="面具";
					}else if(GameManager.smashies[i].Equals("Bully")){
						displayName="莽撞牛";
					}else if(GameManager.smashies[i].Equals("Dunkey")){
						displayName="驴";
					}
					flavor.text = "尝试游戏中解锁"+displayName;
				}
			}


			// Committed here because checkHearts and the button and revive logic below all read
			// GameManager.currentSmashy.
			GameManager.currentSmashy = i;

			checkHearts();

			// The use button needs an unlocked character with hearts; the pay button shows only
			// for locked ones.
			button.SetActive(GameManager.unlockedsmashies[i] && GameManager.smashyhearts[GameManager.currentSmashy] > 0);
			paybutton.SetActive(!GameManager.unlockedsmashies[i]);


			// Tells the plugin to show the buy-all offer on locked characters and hide it on
			// unlocked ones, unless "unlockskin99" is already "true".
			if(!GameManager.unlockedsmashies[i]){
                if (!(PlayerPrefs.GetString("unlockskin" + 99, "false").Equals("true")))
                {
                    Debug.Log("====>是否走到了这里11111");
                    AndroidJavaClass channel=new AndroidJavaClass("com.ralvelio.addwatchvideo.AddBuyAllSkin");
                    channel.CallStatic("AddBuyAllSkin");
                }
			}
			else{
				if(!(PlayerPrefs.GetString("unlockskin"+99, "false").Equals("true"))){
                    Debug.Log("====>是否走到了这里2222");
                    AndroidJavaClass channel=new AndroidJavaClass("com.ralvelio.addwatchvideo.AddBuyAllSkin");
                    channel.CallStatic("RemoveBuyAllSkin");
					
				}
			}
            Debug.Log("====>当前页面支付按钮是===="+(!GameManager.unlockedsmashies[i]));
			// When the plugin's b() returns 0 the ad button is always hidden; otherwise it shows
			// only for characters with no hearts.
			AndroidJavaClass ad = new AndroidJavaClass("com.cyvidex.fslbx.mi.a");
			if(ad.CallStatic<int>("b") == 0){
				adbutton.SetActive(false);
			}else{
				adbutton.SetActive(GameManager.smashyhearts[GameManager.currentSmashy] <= 0);
				adbutton.GetComponent<Animator>().SetTrigger("popup");
			}
			//提示语句
			string reviveName = "";
				//取值
				if(GameManager.smashies[i].Equals("Flamey")){
					reviveName="火焰";
				}else if(GameManager.smashies[i].Equals("Bomby")){
					reviveName="炸弹";
				}else if(GameManager.smashies[i].Equals("Puffy")){
					reviveName="小飞猪";
				}else if(GameManager.smashies[i].Equals("Shotty")){
					reviveName="菠萝";
				}else if(GameManager.smashies[i].Equals("Zip Zappy")){
					reviveName="两兄弟";
				}else if(GameManager.smashies[i].Equals("Cacty")){
					reviveName="多刺";
				}else if(GameManager.smashies[i].Equals("Spidey")){
					reviveName="蜘蛛侠";
				}else if(GameManager.smashies[i].Equals("Steve")){
					reviveName="发财猪";
				}else if(GameManager.smashies[i].Equals("Bunny")){
					reviveName="兔子";
				}else if(GameManager.smashies[i].Equals("Greedy")){
					reviveName="黑锅";
				}else if(GameManager.smashies[i].Equals("Spooky")){
					reviveName="面具";
				}else if(GameManager.smashies[i].Equals("Bully")){
					reviveName="莽撞牛";
				}else if(GameManager.smashies[i].Equals("Dunkey")){
					reviveName="驴";
				}
			revivetext.text = "复活 "+reviveName;

			revivealltext.text = "复活 "+reviveName;

			// Share is hidden by default; a locked 7 hides its identity and both buttons, and a
			// locked 12 swaps the pay and use buttons for share.
			sharebutton.SetActive(false);
            if (i==7 && !GameManager.unlockedsmashies[7])
            {
                text.text = "?";
                flavor.text = string.Empty;
                button.SetActive(false);
                paybutton.SetActive(false);
            }
			
            else if (i==12 && !GameManager.unlockedsmashies[12])
            {
                button.SetActive(false);
                paybutton.SetActive(false);
                sharebutton.SetActive(true);
            }

			// Hides the coin button for a living character; delayTheCoinALittleBit shows it 0.25 s
			// later only for a dead one. Invoke finds the method by its name string.
			if(GameManager.smashyhearts[GameManager.currentSmashy] > 0)
			{
				coinbutton.SetActive(false);
			}

			Invoke("delayTheCoinALittleBit", .25f);

			// Only living characters grow to the enlarged scale; dead ones keep scale 1.
			if(GameManager.smashyhearts[i] > 0)
			{
				StartCoroutine(grow(centerObject.transform, i));
			}

			// Trial overrides the labels when the current character is the trial one, except for
			// character 0.
			if(GameManager.trialSmashy == GameManager.currentSmashy && GameManager.currentSmashy!=0)
			{
				text.text = "试用";
				flavor.text = "你可以试用 " + GameManager.smashies[GameManager.trialSmashy] + " 直到游戏胜利!";
			}

			//另外添加暂时小内容的字体
			flavor.font = (Font)Resources.GetBuiltinResource(typeof(Font),"Arial.ttf");
		}
	}

	/// <summary>
	/// Runs 0.25 s after a selection change; the greyout bool is set when coins are short, and the
	/// popup trigger always fires.
	/// </summary>
	void delayTheCoinALittleBit()
	{
		if(GameManager.smashyhearts[GameManager.currentSmashy] <= 0)
		{
			coinbutton.SetActive(true);
		}

		if(GameManager.coins < revive_coins)
		{
			coinbutton.GetComponent<Animator>().SetBool("greyout", true);
		}
		coinbutton.GetComponent<Animator>().SetTrigger("popup");
	}

	/// <summary>
	/// Runs once per heart slot. A purchased skin ("unlockskin" flag) forces max hearts to 10,
	/// which sends it to the infinite-heart branch. Locked characters, or 0 without FLAGS[0], show
	/// no hearts; character 0, bought ones or max above 5 show the infinite heart; others show max
	/// hearts with living ones beating.
	/// </summary>
	void checkHearts()
	{
		for(int i = 0; i < hearts.Length; i++)
		{
			if(PlayerPrefs.GetString("unlockskin"+GameManager.currentSmashy, "false").Equals("true"))
			{
				GameManager.smashyMAXhearts[GameManager.currentSmashy] = 10;
			}
			if(!GameManager.unlockedsmashies[GameManager.currentSmashy]
               || (GameManager.currentSmashy == 0 && !GameManager.FLAGS[0]))
			{
				hearts[i].enabled = false;
				infiniteheart.SetActive(false);
			}
			else if(GameManager.currentSmashy==0 || GameManager.boughtsmashies[GameManager.currentSmashy]
                    || GameManager.smashyMAXhearts[GameManager.currentSmashy] > 5)
			{
				hearts[i].enabled = false;
				infiniteheart.SetActive(true);
			}
			else
			{
				infiniteheart.SetActive(false);
				if(GameManager.smashyMAXhearts[GameManager.currentSmashy] > i)
					hearts[i].enabled = true;
				else
					hearts[i].enabled = false;

				// Centers the finite heart row: max 5 shifts it by -0.7, max 3 leaves it at 0.
				hearts[0].transform.parent.transform.localPosition = new Vector3((GameManager.smashyMAXhearts[GameManager.currentSmashy] - 3) * -.35f,
				                                                                   -1.3f, 0f);

				if(GameManager.smashyhearts[GameManager.currentSmashy] > i)
				{
					hearts[i].material = beatingheart;
					hearts[i].GetComponent<Animation>().Play();
				}
				else
				{
					hearts[i].material = brokenheart;
					hearts[i].GetComponent<Animation>().Stop();
					hearts[i].transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// Scales up 5% per frame; from 1 it passes 2 after 15 frames (1.05^15 ≈ 2.08). It stops early
	/// if the selection changes or the object is destroyed, then snaps to 2 if still selected or
	/// back to 1 if not.
	/// </summary>
	IEnumerator grow(Transform t, int i)
	{
		while(t != null && t.localScale.x < 2f && GameManager.currentSmashy == i)
		{
			t.localScale *= 1.05f;
			yield return null;
		}
		if(t != null)
		{
			if(GameManager.currentSmashy == i)
				t.localScale = new Vector3(2f, 2f, 2f);
			else
				t.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// When the plugin's b() returns 0 this only shows a "pet unavailable" toast; otherwise it sets
	/// locked, which freezes menu input until ZjzBuySuccess clears it.
	/// </summary>
	public void pressDunkyButton()
	{
		AndroidJavaClass ad = new AndroidJavaClass("com.cyvidex.fslbx.mi.a");
		if(ad.CallStatic<int>("b") == 0){
			AndroidJavaClass adf=new AndroidJavaClass("edu.Ka");
			adf.CallStatic("toast","该宠物暂不可用");
		}else{
			if(!chosen && GameManager.smashies.Length > GameManager.currentSmashy && !locked)
			{
				locked = true;
				GUIManager.instance.showTutorialDunky();
				AudioManager.instance.playSound(buttonFX);
				button.GetComponent<Animation>().Play();
			}
		}
		
	}

	/// <summary>
	/// chosen makes this fire once; the slider is stopped, the character jumps, and pbutton
	/// finishes the handoff to gameplay.
	/// </summary>
	public void pressButton()
	{
		Debug.Log("====>ChooseSmashy.pressButton====");

		if(!chosen && GameManager.smashies.Length > GameManager.currentSmashy)
		{
			chosen = true;
			
			if(recentdeath)
			{
				int currentAlive = GameManager.getSmashiesAlive();
				int currentDead = GameManager.getSmashiesDead();
				Analytics.CustomEvent("DifferentSmashyChosenOnDeath", new Dictionary<string, object>
				{
					{ "Coins", GameManager.coins },
					{ "Alive Smashies", currentAlive },
					{ "Dead Smashies", currentDead }
				});
			}

			recentdeath = false;

			sliderrigid.velocity = Vector2.zero;
			AudioManager.instance.playSound(buttonFX);
			Animator anim = slider.GetChild(GameManager.smashysort[GameManager.currentSmashy]).GetComponentInChildren<Animator>();
			if(anim != null)
				anim.SetTrigger("jump");
			button.GetComponent<Animation>().Play();
			StartCoroutine(pbutton());
		}
	}

	/// <summary>
	/// Hides the buy-all offer even when locked, then closes only if not locked. The menu-open
	/// character is restored if it still has hearts, else character 0, so play never starts on a
	/// dead one.
	/// </summary>
	public void xout()
	{
//关闭下
		AndroidJavaClass channel2=new AndroidJavaClass("com.ralvelio.addwatchvideo.AddBuyAllSkin");
        channel2.CallStatic("RemoveBuyAllSkin");
		if(!locked)
		{
			if(GameManager.smashyhearts[mysmashy] > 0)
				GameManager.currentSmashy = mysmashy;
			else
				GameManager.currentSmashy = 0;
			chosen = true;
			Trampoline.killspeed = 7f;
			GameplayManager.instance.spawnBall();
			AudioManager.instance.playSound(buttonFX);
			LevelManager.instance.active = true;
			GUIManager.smashymenu = false;
			GUIManager.instance.fadeIn();
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// A voice plays only if sounds covers every character and has an entry for this one; character
	/// 12 picks a random clip from dunkeysounds.
	/// </summary>
	IEnumerator pbutton()
	{
		if(sounds.Length >= GameManager.smashies.Length && sounds[GameManager.currentSmashy] != null)
        {
            if (GameManager.currentSmashy != 12)
            {
                AudioManager.instance.playSound(sounds[GameManager.currentSmashy]);
            }
            else
            {
                AudioManager.instance.playSound(dunkeysounds[UnityEngine.Random.Range(0, dunkeysounds.Length)]);
            }
        }
        GameManager.trialSmashy = 0;

		sliderrigid.velocity = Vector2.zero;
		// The one-second wait lets the jump and button animation play before the ball spawns and
		// the menu goes.
		yield return new WaitForSeconds(1f);

		Trampoline.killspeed = 7f;
		GameplayManager.instance.spawnBall();


		GUIManager.smashymenu = false;
		// If a tutorial window opens, the level stays inactive and the menu button's flashing is
		// reset instead.
		if(!GUIManager.instance.showTutorialWindow())
		{
			LevelManager.instance.active = true;
		}
		else
		{
			GUIManager.instance.flashing = false;
			GUIManager.instance.chooseSmashyButton.GetComponent<Animation>().Play("flashreset");
		}

		GUIManager.instance.fadeIn();
		GameManager.Save();

		// Picking the newly unlocked character clears newSmashy and pauses again to show its
		// tutorial.
		if(GUIManager.newSmashy > 0 && GameManager.currentSmashy == GUIManager.newSmashy)
		{
			GUIManager.newSmashy = 0;
			LevelManager.instance.active = false;
			GUIManager.smashymenu = true;
			GUIManager.instance.showTutorialSmashy();
		}

		Destroy(gameObject);
	}

    /// <summary>
    /// The target is saved in "zjzplayerid" because the pay and video callbacks arrive later and
    /// read it back.
    /// </summary>
    public void pressPAYBUTTON()
    {
		Debug.Log("====>ChooseSmashy.pressPAYBUTTON==="+gameObject.name);
		int myplayerid = GameManager.currentSmashy;
		PlayerPrefs.SetInt("zjzplayerid",myplayerid);

		// Character 12 unlocks at once; its text contains "12", so ZjzBuySuccess accepts it.
		if(myplayerid==12){
			ZjzBuySuccess("购买皮肤12");
		}else if(myplayerid==1){
			// Character 1 needs three videos: counts 0 and 1 route to ZjzAddtimes to add one, and
			// at 2 the next video calls ZjzBuySuccess. The third argument packs this object's
			// name, a callback name and its argument.
			if(PlayerPrefs.GetInt("zjzskinvideotimes",0)<2){
				AndroidJavaClass ad = new AndroidJavaClass("edu.Ka");
				ad.CallStatic("showKds", "video", 3,gameObject.name+",ZjzAddtimes,addtimes");
			}else{
				AndroidJavaClass ad = new AndroidJavaClass("edu.Ka");
				ad.CallStatic("showKds", "video", 3,gameObject.name+",ZjzBuySuccess,购买皮肤"+myplayerid);
			}
		}else{
			// Every other character goes through the plugin's payment with amount 6*100, calling
			// ZjzBuySuccess on this object by name when it succeeds.
			AndroidJavaClass ad = new AndroidJavaClass("edu.xiaomi.Comm");
			ad.CallStatic("payWithSuc", "pf2",6*100,"购买皮肤"+myplayerid,gameObject.name,"ZjzBuySuccess");
		}
    }

    /// <summary>
    /// The event arguments are ignored; the unlock itself is watched for in waitForPurchase.
    /// </summary>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
		Debug.Log("====>ChooseSmashy.onMarketPurchase");
        StartCoroutine(waitForPurchase());
    }

    /// <summary>
    /// Polls each frame until the current character is unlocked; if the selection changes
    /// meanwhile, it waits on the new one. It then clears a matching trial and rebuilds the slot
    /// and UI.
    /// </summary>
    IEnumerator waitForPurchase()
    {
        while (!GameManager.unlockedsmashies[GameManager.currentSmashy])
        {
            yield return null;
        }

        if (GameManager.trialSmashy == GameManager.currentSmashy)
            GameManager.trialSmashy = 0;
        resetSmashy();
        reset();
        AudioManager.instance.playSound(sounds[GameManager.currentSmashy]);
        slider.GetChild(GameManager.smashysort[GameManager.currentSmashy]).GetComponent<Animation>().Play();
    }

    /// <summary>
    /// The revive target is saved in "zjzfuhuoid" so ZjzFuHuoSuccess revives this character even if
    /// the selection changes while the video plays.
    /// </summary>
    public void pressAD()
    {
		Debug.Log("====>ChooseSmashy.pressAD");
		AudioManager.instance.playSound(19);
		PlayerPrefs.SetInt("zjzfuhuoid",GameManager.currentSmashy);
		AndroidJavaClass ad = new AndroidJavaClass("edu.Ka");
		ad.CallStatic("showKds", "video", 1,gameObject.name+",ZjzFuHuoSuccess,fuhuo");
    }

	/// <summary>
	/// Both this and ShowResultAdColony only forward to HandleShowResult.
	/// </summary>
	void loadAdvertisement2()
	{
		Debug.Log("====>ChooseSmashy.loadAdvertisement2");
		HandleShowResult();
	}

	public void ShowResultAdColony()
	{
		Debug.Log("====>ChooseSmashy.ShowResultAdColony");
		HandleShowResult();
	}

    /// <summary>
    /// An active challenge whose magnitude is NO_NOODLES has its sign flipped, toggling it while
    /// keeping its type, and the character is rebuilt; any other value only plays the voice.
    /// </summary>
    public void pressChallenge()
    {
		Debug.Log("====>ChooseSmashy.pressChallenge");
		if(GameManager.unlockedsmashies[GameManager.currentSmashy] && !locked)
        {
            if (Mathf.Abs(GameManager.activeChallenges[GameManager.currentSmashy]) == (int)Challenges.NO_NOODLES)
            {
                GameManager.activeChallenges[GameManager.currentSmashy] = -GameManager.activeChallenges[GameManager.currentSmashy];
                resetSmashy();
            }
            else
            {
                if (GameManager.currentSmashy != 12)
                {
                    AudioManager.instance.playSound(sounds[GameManager.currentSmashy]);
                }
                else
                {
                    AudioManager.instance.playSound(dunkeysounds[UnityEngine.Random.Range(0, dunkeysounds.Length)]);
                }
            }
        }
    }

	/// <summary>
	/// Does nothing below revive_coins. Otherwise it refills hearts to max, raises love, rebuilds
	/// the slot, re-centers so centerObject is the new child, then pressButton confirms the pick
	/// and closes the menu after one second.
	/// </summary>
	public void pressCOIN()
	{
		Debug.Log("====>ChooseSmashy.pressCOIN");
		if(GameManager.coins >= revive_coins)
		{
			recentdeath = false;
			int currentAlive = GameManager.getSmashiesAlive();
			int currentDead = GameManager.getSmashiesDead();
			Analytics.CustomEvent("ReviveSmashyPressed", new Dictionary<string, object>
			{
				{ "Smashy", string.Empty + GameManager.smashies[GameManager.currentSmashy] },
				{ "Coins", GameManager.coins },
				{ "Alive Smashies", currentAlive },
				{ "Dead Smashies", currentDead }
			});

			GUIManager.instance.addCoin(-25);
			AudioManager.instance.playSound(12);
			for(int i = 0; i < hearts.Length; i++)
			{
				hearts[i].material = beatingheart;
				hearts[i].GetComponent<Animation>().Play();
			}
			
			Animator[] anim2 = centerObject.transform.GetComponentsInChildren<Animator>();
			if (anim2.Length != 0)
			{
				for (int i = 0; i < anim2.Length; i++)
				{
					anim2[i].speed = 1f;
				}
			}
			GameManager.revive_timer = Convert.ToDateTime(null);
			GameManager.smashyhearts[GameManager.currentSmashy] = GameManager.smashyMAXhearts[GameManager.currentSmashy];
			GameManager.smashylove[GameManager.currentSmashy]++;
			loveParticle.Emit(10);
			AudioManager.instance.playSound(cash);

			resetSmashy();
			reset();
			pressButton();
			StartCoroutine(grow(centerObject.transform, GameManager.currentSmashy));
			slider.GetChild(GameManager.smashysort[GameManager.currentSmashy]).GetComponent<Animation>().Play();
		}
	}

	/// <summary>
	/// Video-reward revive of the current character: refills hearts to max, clears the revive
	/// timer, rebuilds and re-centers, unfreezes animators, then records ad time, counter and
	/// achievement before saving.
	/// </summary>
	private void HandleShowResult()
	{
		Debug.Log("====>ChooseSmashy.HandleShowResult");
		recentdeath = false;
		int currentAlive = GameManager.getSmashiesAlive();
		int currentDead = GameManager.getSmashiesDead();
			Analytics.CustomEvent("ReviveAllPressed", new Dictionary<string, object>
		{
			{ "Coins", GameManager.coins },
			{ "Alive Smashies", currentAlive },
			{ "Dead Smashies", currentDead }
		});

		for(int i = 0; i < hearts.Length; i++)
		{
			hearts[i].material = beatingheart;
			hearts[i].GetComponent<Animation>().Play();
		}
		loveParticle.Emit(10);

		GameManager.revive_timer = Convert.ToDateTime(null);

		if(PlayerPrefs.GetString("unlockskin"+GameManager.currentSmashy, "false").Equals("true"))
		{
			GameManager.smashyhearts[GameManager.currentSmashy] = 6;
		}
		GameManager.smashyhearts[GameManager.currentSmashy] = GameManager.smashyMAXhearts[GameManager.currentSmashy];
		GameManager.smashylove[GameManager.currentSmashy]++;

		resetSmashy();
		reset();
		StartCoroutine(grow(centerObject.transform, GameManager.currentSmashy));
		slider.GetChild(GameManager.smashysort[GameManager.currentSmashy]).GetComponent<Animation>().Play();
		
		Debug.Log ("The ad was successfully shown.");
		Animator[] anim = centerObject.transform.GetComponentsInChildren<Animator>();
		if (anim.Length != 0)
		{
			for (int i = 0; i < anim.Length; i++)
			{
				anim[i].speed = 1f;
			}
		}

		GameManager.recentAd = Time.time;
		GameManager.adAccumulator++;
		Achievements.addToAchievement((int)Achievements.achievementTitles.OFFERPAIN, 1);
		GameManager.Save();
	}

	/// <summary>
	/// Unlocks only when the reply text contains the saved id, then sets max hearts to 10, saves,
	/// clears locked and refreshes the live menu. The "unlockskin" flag written last is what
	/// checkHearts and HandleShowResult check later.
	/// </summary>
	public void ZjzBuySuccess(string re){
		Debug.Log("====>ChooseSmashy.ZjzBuySuccess===="+re);
        int myId=PlayerPrefs.GetInt("zjzplayerid",0);
        if(re.Contains(""+myId)){
			AudioManager.instance.playSound(buttonFX);
            GameManager.unlockedsmashies[myId] = true;
            GameManager.smashyMAXhearts[myId] = 10;
            GameManager.Save();
            locked = false;
            if(instance != null)
            {
                instance.resetSmashy();
                instance.reset();
            }
            PlayerPrefs.SetString("unlockskin"+myId,"true");
			return;
        }
	}

	/// <summary>
	/// An id of 100 means the buy-all order from BuyAllSkin: the loop writes "unlockskin0" to
	/// "unlockskin99", and the last one is the flag changeCenterObject checks to stop offering
	/// buy-all.
	/// </summary>
	public void ZjzBuDanSuccess(string re){
		Debug.Log("====>ChooseSmashy.ZjzBuDanSuccess===="+re);
		int myId=PlayerPrefs.GetInt("zjzplayerid",0);
		if(myId != 100){ 
			AudioManager.instance.playSound(buttonFX);
            GameManager.unlockedsmashies[myId] = true;
            GameManager.smashyMAXhearts[myId] = 10;
            GameManager.Save();
            PlayerPrefs.SetString("unlockskin"+myId,"true");
			return;
		}else{
			for(int i=0;i<myId;i++){
				PlayerPrefs.SetString("unlockskin"+i,"true");
			}
			GameManager.unlockAll();
			GameManager.Save();
		}
	}

	/// <summary>
	/// Only the "buyall" reply starts the payment; id 100 is saved so the success callbacks take
	/// the all-skins path.
	/// </summary>
	public void BuyAllSkin(string re){
		if(re.Equals("buyall")){
			PlayerPrefs.SetInt("zjzplayerid",100);
			AndroidJavaClass ad = new AndroidJavaClass("edu.xiaomi.Comm");
			ad.CallStatic("payWithSuc", "sypf",2800,"解锁所有皮肤",gameObject.name,"ZjzBuyAllSuccess");
		}
	}

	/// <summary>
	/// Succeeds only on the exact item text sent by BuyAllSkin; with id 100 it writes the same 100
	/// flags, hides the offer, and pressButton closes the menu.
	/// </summary>
	public void ZjzBuyAllSuccess(string re){
		Debug.Log("====>ChooseSmashy.ZjzBuySuccess===="+re);
        int myId=PlayerPrefs.GetInt("zjzplayerid",0);
        if(re.Equals("解锁所有皮肤")){
			AudioManager.instance.playSound(buttonFX);
			for(int i=0;i<myId;i++){
				PlayerPrefs.SetString("unlockskin"+i,"true");
			}
			GameManager.unlockAll();
			GameManager.Save();
			//关闭下
			AndroidJavaClass channel=new AndroidJavaClass("com.ralvelio.addwatchvideo.AddBuyAllSkin");
            channel.CallStatic("RemoveBuyAllSkin");
			pressButton();
			return;
        }
	}

	/// <summary>
	/// The saved target is restored first so HandleShowResult revives the character chosen in
	/// pressAD; an "adfail" reply only shows a "no ads" toast.
	/// </summary>
	public void ZjzFuHuoSuccess(string re){
		Debug.Log("====>ChooseSmashy.ZjzFuHuoSuccess===="+re);
		GameManager.currentSmashy = PlayerPrefs.GetInt("zjzfuhuoid",0);
		if(re.Equals("fuhuo")){
			loadAdvertisement2();
		}
		if(re.Contains("adfail")){
			AndroidJavaClass ad = new AndroidJavaClass("edu.Ka");
			ad.CallStatic("toast","暂无广告");
		}
	}
	
	/// <summary>
	/// Adds one watched video, then selects character 1 and redraws so its price label shows the
	/// new count.
	/// </summary>
	public void ZjzAddtimes(string re){
		if(re.Equals("addtimes")){
			int i = PlayerPrefs.GetInt("zjzskinvideotimes",0);
			i++;
			PlayerPrefs.SetInt("zjzskinvideotimes",i);
			GameManager.currentSmashy = 1;
			instance.reset();
		}
	}

}
