using UnityEngine;
using UnityEngine.UI;

public class TutorialWindow : MonoBehaviour {

	public Text header;
	public Text body;

	private int tutorial = -1;
	private bool dunkey;

	// The first three levels' windows.
	public void BuildTutorial()
	{
		tutorial = GameManager.currentlevel[GameManager.currentworld];
		if(tutorial == 0)
		{
			fill("欢迎!", "在虚线下方滑动手指画出蹦床, 把小球弹上去, 打碎所有砖块!");
		}
		else if(tutorial == 1)
		{
			fill("瞄准中间!", "让小球落在蹦床的正中间, 可以为超级能力充能!");
		}
		else
		{
			fill("省着用!", "蹦床的数量有限, 剩下的每个蹦床都会给你额外的分数!");
		}
	}

	// Lends a locked smashy for this level; the win screen's trial bar gives the previous one back.
	public void BuildTrySmashy(int smashy)
	{
		if(smashy <= 0)
		{
			release();
			return;
		}

		GameManager.previousSmashy = GameManager.currentSmashy;
		GameManager.trialSmashy = smashy;
		GameManager.currentSmashy = smashy;
		GameManager.Save();

		GameObject[] circles = GameObject.FindGameObjectsWithTag("circle");
		for(int i = 0; i < circles.Length; i++)
		{
			if(circles[i].GetComponent<CactusBrick>() == null && circles[i].transform.parent == null)
			{
				Destroy(circles[i]);
			}
		}
		Trampoline.killspeed = 7f;
		GameplayManager.instance.spawnBall();

		fill("试用!", "你可以试用 " + GameManager.smashies[smashy] + " 直到游戏胜利!");
	}

	// The smashy just chosen for the first time.
	public void BuildSmashy()
	{
		fill("新伙伴!", GameManager.smashies[GameManager.currentSmashy] + " 加入了你的队伍! 每个伙伴都有自己的能力, 弹起后点击屏幕试试看!");
	}

	public void dunky()
	{
		dunkey = true;
		fill("驴", "驴 是免费的伙伴, 不需要购买!");
	}

	public void pachinko()
	{
		tutorial = 8;
		fill("弹珠机", "每个球需要 75 金币. 在虚线上方放下小球, 让它落进伙伴口袋就能解锁新伙伴!");
	}

	// The window's button.
	public void close()
	{
		AudioManager.instance.playSound(19);
		// Dunkey is free: closing his window claims him (ChooseSmashy's pay button, hidden for him).
		if(dunkey && ChooseSmashy.instance != null)
		{
			ChooseSmashy.instance.pressPAYBUTTON();
		}
		release();
	}

	private void fill(string title, string text)
	{
		Font arial = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		header.font = arial;
		body.font = arial;
		header.text = title;
		body.text = text;
	}

	private void release()
	{
		if(tutorial >= 0)
		{
			GameManager.tutorials[tutorial] = true;
			GameManager.Save();
		}
		ChooseSmashy.locked = false;
		ChooseWorld.able = true;

		// A character menu still open under the window keeps the level waiting until it closes.
		if(ChooseSmashy.instance == null)
		{
			GUIManager.smashymenu = false;
			if(LevelManager.instance != null && !LevelManager.instance.end)
			{
				LevelManager.instance.active = true;
			}
		}
		Destroy(gameObject);
	}
}
