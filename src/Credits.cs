/*
 * Credits scene that loads saved progress and shows or hides the Steve character and the story
 * text by unlock state. It then spawns each mesh in Resources/SmashyMeshes with a matching credit
 * label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
    public GameObject name;
    public GameObject steve;
    public Text text;
    public Text story;
    public string[] smashycredits;
    // Use this for initialization
    void Start()
    {
        Debug.Log("====>Credits.Start");
        GameManager.Load();
        StartCoroutine(spawnSmashies());
        steve.SetActive(GameManager.unlockedsmashies[7]);
        if (!GameManager.unlockedsmashies[7])
        {
            text.text = "认证";
            story.text = string.Empty;
        }
        // This runs after the unlock check, so a positive score in this slot replaces the story
        // text even when it was just cleared.
        if (GameManager.highscores[3, 29] > 0)
        {
	        story.text = "你通过了世界4,恭喜你,你做到了.";
        }
    }

    public void title()
    {
        GameManager.Save();
        Application.LoadLevel("worlds"); 
    }

    IEnumerator spawnSmashies()
    {
        yield return new WaitForSeconds(1);
        UnityEngine.Object[] objs = Resources.LoadAll("SmashyMeshes");
        for (int i = 0; i < objs.Length; i++)
        {
            yield return new WaitForSeconds(0.1f); 
            GameObject b = Instantiate(objs[i]) as GameObject;
            b.transform.parent = transform;
            // Even indices sit at x = -2 and odd ones at x = 2, each row 1.5 lower; i = 3 goes to
            // (2, -16.5) with its label at (-0.5, -16.5). smashycredits needs an entry for every
            // loaded object.
            b.transform.localPosition = new Vector3(-2 + 4 * (i % 2), -12 - i * 1.5f, 0);
            GameObject label = Instantiate(name);
            label.transform.parent = transform;
            label.transform.localPosition = new Vector3(0.5f- i%2, -12-i*1.5f, 0);
            label.GetComponent<Text>().text = smashycredits[i];
        }
    }
}
