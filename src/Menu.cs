/*
 * On start, moves the child named Button to a fixed position and shows the total stars. It reveals
 * the challenge notice once unlockedsmashies[7] is set, and lights the glow at 270 stars or more.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {
	public Text stars;
	public Image glow;
	public GameObject challenge_notification;
	
	void Start(){
	    Debug.Log("====>Menu.Start==="+base.gameObject.transform.FindChild("Button").gameObject.transform.position);
		 base.gameObject.transform.FindChild("Button").gameObject.transform.position=new Vector3(-2.2f,5.1f,-1.0f);
		stars.text = ""+GameManager.totalStars();
		if(challenge_notification != null && GameManager.unlockedsmashies[7]){
			challenge_notification.SetActive(true);
		}
		if(glow != null){
			glow.gameObject.SetActive((GameManager.totalStars() >= 270));
		}
		
	}

}
