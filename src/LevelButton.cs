/*
 * Drives one level-select button. At start it reads its level number from the object name, colours
 * the earned stars, pulses if the level is open but untouched, and attaches a challenge icon. A
 * tap on an unlocked button resets the previously chosen button through the shared static
 * oldButton, then animates and loads the level scene. The static chosenLevel both blocks
 * reselecting the same level and stops every button's pulsing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int levelnum;
    public Text text;
    public Text text2;
    public Text challenge;
    public SpriteRenderer[] stars;
    Color myColor;
    public Image image;
    public bool locked;
    static int chosenLevel;
    static LevelButton oldButton;
    void Start()
    {
        chosenLevel = -1;

        myColor = image.color;
        // The object name must be the number alone, or int.Parse throws.
        levelnum = int.Parse(this.name);
        text.text = "" + levelnum;
        for (int i = 0; i < GameManager.stars[GameManager.currentworld, levelnum - 1]; i++)
        {
            // (levelnum - 1) / 5 is the five-level group, e.g. level 12 is group 2; groups 5 and
            // up (levels 26 and later) always get translucent white stars.
            if ((GameManager.beatbonuslevel[GameManager.currentworld, (levelnum - 1) / 5] || (levelnum - 1) / 5 >= 5))
                stars[i].color = new Color(1, 1, 1, .7f);
            else
                stars[i].color = ChooseLevel.yellow;
        }

        if (!locked && GameManager.highscores[GameManager.currentworld, levelnum - 1] == 0 && GameManager.stars[GameManager.currentworld, levelnum - 1] == 0)
        {
            StartCoroutine(undulate());
        }
            if (GameManager.unlockedsmashies[7] && levelnum <= 30 && GameManager.currentChallenges[GameManager.currentworld, levelnum - 1])
            {
                int index = GameManager.CHALLENGES[GameManager.currentworld, levelnum - 1];
            if (index != -1)
            {
                GameObject c = Instantiate(GameManager.smashyResourceLoader(index));
                c.transform.SetParent(transform);
                c.transform.localPosition = new Vector3(-.62f,.6f,-.25f);
                c.transform.localScale = c.transform.localScale * .7f;
            }

        }
            
        
    }
    public void unTouch()
    {
        StopAllCoroutines();
        text.text = "" + levelnum;
        image.color = myColor;
        transform.localScale = new Vector3(1, 1, 1);
        text.transform.localPosition = new Vector3(0, .42f, 0);
    }

    public void OnTouch()
    {
        if (!locked)
        {
            Fade.instance.fadeToYellow(); if (AudioManager.instance != null)
                AudioManager.instance.playSound(19);
            if (chosenLevel != levelnum)
            {

                if (oldButton != null)
                    oldButton.unTouch();
                oldButton = this;
                text.text = "出发!";
                StartCoroutine(lerper());
                chosenLevel = levelnum;
            }
        }
    }

    IEnumerator undulate()
    {
        float t = 0;
        while (chosenLevel == -1)
        {
            t += Time.deltaTime * 7;
            // Sin stays within -1..1, so pulse runs 0.16..0.24 and scale swings 0.96..1.04; adding
            // levelnum offsets each button's phase.
            float pulse = (Mathf.Sin(t+levelnum)+5)/25;
            transform.localScale = new Vector3(.8f + pulse, .8f + pulse, .8f + pulse);
            yield return null;
        }
    }
    IEnumerator lerper()
    {
        float t = 0f;
        text.transform.localPosition = new Vector3(0, .42f, 0);
        while (t < 1)
        {
            // Three units per second, so the grow and colour fade take about a third of a second
            // before loading.
            t += Time.deltaTime * 3;
            transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(1.08f, 1.08f, 1.08f), t);
            image.color = Color.Lerp(myColor, ChooseLevel.yellow, t);
            yield return null;
        }
        // World index is zero based, e.g. world 0 level 7 loads level_1_7.
        Application.LoadLevel("level_" + (GameManager.currentworld + 1) + "_" + (levelnum));
    }
}
