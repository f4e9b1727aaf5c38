/*
 * Sets the scene's lighting in Awake. Simple mode uses white ambient light and turns off child
 * lights and smoke. Otherwise the ambient is a blue tint, changed outside menus to yellow for
 * world index 2 and white for 3, and child lights are on. Start hands the first color to
 * ParticleManager as the brick color.
 */
using UnityEngine;
public class LevelStyle : MonoBehaviour {

	public static LevelStyle instance;
	public Color[] colors;
	public static bool simple;
	public GameObject smoke;
	public bool menu;
	void Awake () 
	{
		instance = this;
		swapStyle();
	}
	// Use this for initialization
	void Start () 
	{
	if(ParticleManager.instance != null && instance.colors.Length > 0)
	{
			ParticleManager.instance.setBrickColor(instance.colors[0]);
	}
	}
	
	public void swapStyle()
	{
		if(simple)
		{
			RenderSettings.ambientLight = Color.white;
			Light[] lights = GetComponentsInChildren<Light>();
			for(int i =0; i < lights.Length; i++)
			{
				lights[i].enabled = false;

			}
		
			if(smoke != null)
			{
				smoke.SetActive (false);
			}
		}
		else
		{
			// The components are written on a 0–255 scale and divided by 255 to get Color's 0–1
			// range.
			RenderSettings.ambientLight = new Color(154, 178, 255, 255) / 255;
			if(GameManager.currentworld ==2 && !menu)
			{
				RenderSettings.ambientLight = new Color(255, 240, 154, 255) / 255;
			}
			else if(GameManager.currentworld ==3 && !menu)
			{
				RenderSettings.ambientLight = new Color(255, 255, 255, 255) / 255;
			}
			Light[] lights = GetComponentsInChildren<Light>();
			for(int i =0; i < lights.Length; i++)
			{
				lights[i].enabled = true;
				
			}
		}
		RenderSettings.ambientIntensity = 1.0f;

		// World index 3 gets ambient intensity 0.7 in both modes, and every other world gets 1.
		if(GameManager.currentworld == 3)
		{
			RenderSettings.ambientIntensity = 0.7f; 
		}

	}

}
