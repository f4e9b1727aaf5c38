/*
 * Applies an unlocked skin once, at wake-up. When the entry for index smashy in
 * GameManager.activeChallenges reaches 5, it swaps materials on every assigned renderer and tints
 * the light; for index 0 it also switches the fire to a blue emitter. Otherwise, index 12 loses
 * its trail renderers. The component then removes itself.
 */
using UnityEngine;

public class SkinColor : MonoBehaviour {

	public SkinnedMeshRenderer mesh;
	public MeshRenderer mesh2;
	public Material[]  skin;

	public SkinnedMeshRenderer[] skinextramesh;
	public MeshRenderer[] extramesh;
	public Material extraskin;

	public int smashy;
	public Light light;
	public Color c;

	void Awake () 
	{
		if( GameManager.activeChallenges[smashy] >= 5 )
		{
			if(mesh != null)
			{
				mesh.materials = skin;
			}
			
			if(mesh2 != null)
			{
				mesh2.materials = skin;
			}
			
			for( int i = 0; i < extramesh.Length; ++i )
			{
				extramesh[i].material = extraskin;
			}
			
			for( int i = 0; i < skinextramesh.Length; ++i )
			{
				skinextramesh[i].material = extraskin;
			}
			
			if(light != null)
			{
				light.color = c;
			}
			
			if(smashy == 0)
			{
				SmashyFire fire = GetComponent<SmashyFire>();
				
				if(fire != null)
				{
					// Finds the child named OuterCoreBlue under the flame object and makes it the
					// fire's active emitter.
					fire.flameemitter = fire.flame.transform.FindChild("OuterCoreBlue").GetComponent<ParticleSystem>();
					fire.flameemitter.gameObject.SetActive(true);
				}
			}
		}
		else if(smashy == 12)
		{
			TrailRenderer[] trails = GetComponentsInChildren<TrailRenderer>();
			
			for(int i = 0; i < trails.Length; ++i)
			{
				Destroy(trails[i]);
			}
		}
		
		// The component removes itself after this single pass, so the skin logic runs only once
		// per object.
		Destroy(this);
	}
}
