/*
 * Heart-based energy screen shown before play. Start adds character-specific tips and schedules a
 * chance of a tip popup. A non-trial character that is not the default, not bought and has at most
 * five max hearts gets a row of heart icons. For such a character, Start spends one heart, starts
 * the revive timer if needed, saves, and schedules breakheart to grey out the heart just lost.
 * Other characters get the infinite-heart icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class EnergySystem : MonoBehaviour {

    const int hours_to_revive = 6;
    public int minutes_recharge; //number of minutes for recharge process
    public GameObject heart;
    public Transform canvas;
    GameObject[] hearts;
    public GameObject sellingout;
    public Material grey;
    public Text heartbroken;

    public GameObject infiniteheart;

    public ParticleSystem redshard;

    List<string> tip_options = new List<string> { 
        "提示: 打破砖块", 
        "提示: 看一本书.", 
        "提示: 爱惜你自己.", 
        "提示: 跟随",
        "提示: 其他设备也可以",
        "提示: 5颗星解锁第5世界.",
        "提示: 不要相信活力四射.",
        "提示: 为新角色支付现金（他们已经被压倒了！）.",
        "提示: 给三颗星去除无聊控件!",
        "提示: 赢得关卡而无需费力就能获得总奖金",
        "提示: 赢得最后一张蹦床的关卡，即可获得离合器奖励",
        "提示: 一段时间后，粉碎六边形将会恢复，以后总是会回来！!",
        "提示: 玩游戏解锁新角色!",
        "提示: 如果您用3倍乘数打金砖，则会弹出3个硬币!",
        "提示: 你玩粉碎六边形的次数越多，我们就越爱您!"
    };

    public Text 提示;
    // Use this for initialization
    void Start()
    {
        bool w2 = GameManager.unlockedworlds[1];

        if (GameManager.currentSmashy == 11)
        {
            tip_options.Add("提示：您可以触摸以调整驴的威力");
        }

        if (GameManager.currentSmashy == 5)
        {
            tip_options.Add("提示：仙人掌的针从蹦床上弹起。 制定策略!");
        }



        Invoke("pro", 0.25f);

        // Character 0 skips this block until FLAGS[0] is true, and a trial character skips the
        // heart logic entirely.
        if (GameManager.currentSmashy != 0 || GameManager.FLAGS[0])
        {
            if (GameManager.trialSmashy != GameManager.currentSmashy)
            {
                // check skin for more hearts
                if (PlayerPrefs.GetString("unlockskin" + GameManager.currentSmashy, "false").Equals("true"))
                {
                    // A skin unlock raises max hearts to 10, which passes the more-than-five test
                    // below and so gives infinite hearts.
                    GameManager.smashyMAXhearts[GameManager.currentSmashy] = 10;
                }

                if (GameManager.currentSmashy == 0 || GameManager.boughtsmashies[GameManager.currentSmashy] || GameManager.smashyMAXhearts[GameManager.currentSmashy] > 5)
                {
                    infiniteheart.SetActive(true);
                }
                else
                {
                    hearts = new GameObject[GameManager.smashyMAXhearts[GameManager.currentSmashy]];
                    for (int i = 0; i < GameManager.smashyMAXhearts[GameManager.currentSmashy]; i++)
                    {
                        GameObject h = Instantiate(heart, Vector3.zero, Quaternion.identity) as GameObject;
                        h.transform.parent = canvas;
                        // Icons are centred on x = 0 and spaced 1.4 apart: with 3 max hearts, i =
                        // 0, 1 and 2 land at -1.4, 0 and 1.4.
                        h.transform.localPosition = new Vector3((i - GameManager.smashyMAXhearts[GameManager.currentSmashy] / 2f + 0.5f) * 1.4f, 1, -2);
                        h.transform.localScale = new Vector3(1, 1, 1);
                        hearts[i] = h;
                        //break dead hearts
                        if (i >= GameManager.smashyhearts[GameManager.currentSmashy])
                        {
                            hearts[i].GetComponentInChildren<Animation>().enabled = false;
                            hearts[i].GetComponentInChildren<MeshRenderer>().material = grey;
                        }
                    }

                    if (GameManager.smashyhearts[GameManager.currentSmashy] > 0)
                    {
                        print(GameManager.revive_timer);
                        // Convert.ToDateTime(null) gives DateTime.MinValue, so the six-hour UTC
                        // countdown starts only when no timer is already set.
                        if (GameManager.revive_timer.Equals(Convert.ToDateTime(null)))
                        {
                            System.DateTime now = System.DateTime.UtcNow;
                            GameManager.revive_timer = now.AddHours(hours_to_revive);
                        }
                        print(GameManager.revive_timer);


                        // breakheart runs half a second later, after the decrement below, so it
                        // reads the lowered count. With 3 hearts the count drops to 2, and
                        // hearts[2], the third icon, is greyed.
                        Invoke("breakheart", 0.5f);
                    }
                    // The decrement happens even at zero hearts, where no break is scheduled, and
                    // the sold-out panel shows for any count of 0 or less.
                    GameManager.smashyhearts[GameManager.currentSmashy]--;
                    GameManager.FLAGS[0] = true;
                    GameManager.Save();
                    sellingout.SetActive(GameManager.smashyhearts[GameManager.currentSmashy] <= 0);
                }
            }
        }
    }
    void pro()
    {
        // Range(0, threshold) excludes the top value, so a tip pops up with chance 1 in 2 before
        // world 2 is unlocked and 1 in 10 after.
        int threshold = 2;
        if (GameManager.unlockedworlds[1])
        {
            threshold = 10;
        }
        if (UnityEngine.Random.Range(0,threshold) == 0)
        {
            AudioManager.instance.playSound(GUIManager.instance.notifySFX);
            提示.GetComponent<Animator>().SetTrigger("popup");
            提示.text = tip_options[UnityEngine.Random.Range(0, tip_options.Count)];
        }
    }

    void breakheart()
    {
        Debug.Log("====>EnergySystem.breakheart==111==");
        ChooseSmashy.recentdeath = true;
        // A name not listed below leaves w empty, so the message shows only the suffix.
        string w = "";

        if (GameManager.smashies[GameManager.currentSmashy].Equals("Flamey"))
        {
            w = "火焰";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Bomby"))
        {
            w = "炸弹";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Puffy"))
        {
            w = "小飞猪";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Shotty"))
        {
            w = "菠萝";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Zip Zappy"))
        {
            w = "两兄弟";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Cacty"))
        {
            w = "多刺";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Spidey"))
        {
            w = "蜘蛛侠";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Steve"))
        {
            w = "发财猪";
        }
        else if (GameManager.smashies[GameManager.currentSmashy].Equals("Bunny"))
        {
            w = "兔子";
        }
        else
        {
            if (GameManager.smashies[GameManager.currentSmashy].Equals("Greedy"))
            {
                w = "黑锅";
            }
            else
            {
                if (GameManager.smashies[GameManager.currentSmashy].Equals("Spooky"))
                {
                    w = "面具";
                }
                else
                {
                    if (GameManager.smashies[GameManager.currentSmashy].Equals("Bully"))
                    {
                        w = "莽撞牛";
                    }
                    else
                    {
                        if (GameManager.smashies[GameManager.currentSmashy].Equals("Dunkey"))
                        {
                            w = "驴";
                        }
                    }
                }
            }
        }
        heartbroken.text = w + " 碎了!";
        // The red shard effect is placed on the lost heart's icon.
        redshard.transform.position = hearts[GameManager.smashyhearts[GameManager.currentSmashy]].transform.position;
        hearts[GameManager.smashyhearts[GameManager.currentSmashy]].GetComponentInChildren<Animation>().enabled = false;
        hearts[GameManager.smashyhearts[GameManager.currentSmashy]].GetComponentInChildren<MeshRenderer>().material = grey;
        AudioManager.instance.playSound(15);
    }


}
