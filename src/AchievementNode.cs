/*
 * Fills one achievement row's text from the static Achievements table. It shows either an
 * in-progress entry with a progress count, a completed entry with no value and a cc-tinted
 * background, or a given Cheevo labelled "+value".
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementNode : MonoBehaviour {

	public int index;

	public Text value;
	public Text name;
	public Text description;
	public Text requirement;
	public Image bg;
	public Color cc;
	
	public void Spawn(int dex){
		Debug.Log("====>AchievementNode.Spawn===");
		transform.localScale = new Vector3 (0.033f, 0.04f , 1);
		index = dex;
		Cheevo ach = Achievements.achievements[index];
		value.text = "" + ach.value;
		name.text = ach.name;
		description.text = ach.description;
		// When the requirement is above 1, progress is clamped to the requirement, so 7 recorded
		// against a requirement of 5 shows "5/5".
		if (ach.requirement > 1){

			requirement.text = "" + Mathf.Min(GameManager.achievements[ach.index], ach.requirement) + "/"  + ach.requirement;
		}else if (ach.requirement == 999){
			requirement.text = "" + GameManager.coins + "/500";
		}else{
			requirement.text = "";
		}
	}
	public void SpawnComplete(int dex){
		index = dex;
		Cheevo ach = Achievements.achievements[index];
		name.text = ach.name;
		description.text = ach.description;
		value.text = "";
		requirement.text = "";
		bg.color = cc;
	}
    public void Spawn(Cheevo c) {
        name.text = c.name;
        description.text = c.description;
        value.text = "+" + c.value;
    }
}
