/*
 * Builds a prize wheel from one generated fan-shaped mesh per wedgePiece, each with a prize icon
 * child, and reads which wedge sits under the pointer at angle zero. In the editor, LateUpdate
 * destroys and rebuilds every wedge each frame so edits show at once; in play the wheel is built
 * once in Start. setupWedges must run before DrawWheel, because drawWedge fills the meshes it
 * allocates and setIcon parents icons to its children by index. While playing, the wheel's z
 * rotation drives tick sounds, and choosePrize fires confetti, the selected wedge's prize event
 * and the delayed win bar.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

[ExecuteInEditMode]
public class bonusWheel : MonoBehaviour {
	
	// materials of each wedge. gradient, rainbow
	public Material[] wedgeMaterials;
	
	//mesh filters and sharedMeshes for the 3D appearence of our wheel's wedges.
	private MeshFilter[] viewMeshFilter;
	private Mesh[] wedgeMeshes;
	
	// sounds when passing prizes
	public AudioClip[] spinTicks;
	
	
	[Header("Wheel Properties")]
	public float wheelRadius;
	[Header("Wedge Properties")]
	public GameObject wedge;
	[Space(10f)]
	public float iconRadius;
	//how smooth our circle is going to look (higher for smoother)
	private float meshResolution = 1f;
	
	public GameObject defaultWedgeImage;
	// material of wedge when it is under the arrow
	[Tooltip("material of wedge when it is under the arrow")]
	public Material selectedMaterial;
	
	// Prize list, information on icon and size on wheel
	public List<wedgePiece> wedges = new List<wedgePiece>();
	
	[Header("Post Effects")]
	public GameObject winBar;
	public ParticleSystem confetti;
	
	private int oldWedge;
	private int soundCount;

	void Start () {
		setupWedges();
		DrawWheel();
	}

	void LateUpdate () {
		// if editing in editor offscreen
		if(!Application.isPlaying) {
			setupWedges();
			DrawWheel();
		} 
		// if Playing in game
		else {
			soundOnShift();
		}
	}
	
	void soundOnShift() {
		if(oldWedge != findWedgeAtAngle(0)) {
			oldWedge = findWedgeAtAngle(0);
			soundCount++;
			// spinTicks must not be empty, since the index is taken modulo its length.
			soundCount = soundCount % (spinTicks.Length);
			AudioManager.instance.playSound(spinTicks[soundCount]);
		}
	}
	
	public void choosePrize() {
		confetti.Emit(100);
		Invoke("winBarActivate", 3f);
		// runs event of current prize
		wedges[findWedgeAtAngle(0)].prize.Invoke();
	}
	
	void winBarActivate() {
		winBar.SetActive(true);
	}

	// destroy all children of object
	void clearChildren() {
		// Always removes child 0, because DestroyImmediate detaches it at once and the next child
		// moves to index 0; the count is read only once. Destroy is not allowed in edit mode, so
		// the immediate form is needed.
		for (int i = transform.childCount; i >= 1; i--) {
			DestroyImmediate(transform.GetChild(0).gameObject);
		}
		if(wedgeMeshes != null) {
			foreach(Mesh m in wedgeMeshes) {
				DestroyImmediate(m);
			}
		}
	}

	// returns angle in degrees from an angle eg (x, y, ...)
	public Vector3 DirFromAngle (float angleInDegrees, bool angleIsGlobal) {
		// A local angle is offset by the wheel's y rotation; 0 points along +y and angles turn
		// clockwise in the xy plane, so 90 gives (1, 0, 0).
		if (!angleIsGlobal) {
			angleInDegrees += transform.eulerAngles.y;
		}
		return new Vector3 (Mathf.Sin (angleInDegrees * Mathf.Deg2Rad), Mathf.Cos (angleInDegrees * Mathf.Deg2Rad),0);
	}
	
	// creates the mesh for a prize wedge on the wheel
	void DrawWheel () {
		// currentPos is a running sum, so wedge i gets the total of sizes 0..i as its offset;
		// sizes 60, 120 and 180 give offsets 60, 180 and 360.
		int currentPos = wedges[0].wedgeSize;
		for (int i = 0; i < wedges.Count-1; i++) {
			drawWedge(i, wedges[i].wedgeSize, currentPos, defaultWedgeImage);
			currentPos += wedges[i+1].wedgeSize;
		}
		// Drawn outside the loop because the loop body reads the next wedge's size; the list must
		// hold at least one wedge.
		drawWedge(wedges.Count-1, wedges[wedges.Count-1].wedgeSize, currentPos, defaultWedgeImage);
	}

	public void drawWedge (int wedgeIndex, float wedgeSize, int offset, GameObject image) {
		//Defining wedge's mesh resolution, or how many edges we'll need for our mesh.
		int stepCount = Mathf.RoundToInt (wedgeSize * meshResolution);
		//How much our field of view will increase with each step?
		float stepAngleSize = wedgeSize / stepCount;
		
		//We're going to need a list of the points along the wedge's edge
		List<Vector3> globalViewPoints = new List<Vector3> ();
		
		//Collecting the points on the wheel's rim for mesh generation.
		for (int j = offset; j <= stepCount+offset; j++) {
			// wedgeSize arrives as a whole number, so stepCount equals it and each step is exactly
			// one degree; j from offset to offset+stepCount then spans offset−wedgeSize to offset,
			// e.g. 60 to 180 for the second wedge above. A size of zero makes the step size 0/0.
			float angle = transform.eulerAngles.x + (0-wedgeSize) + stepAngleSize * j;
			globalViewPoints.Add (transform.position + DirFromAngle (angle, true) * wheelRadius);
		}
		
		//Creating our mesh
		
		int vertexCount = globalViewPoints.Count + 1;
		Vector3[] vertices = new Vector3[vertexCount];
		int[] triangles = new int[(vertexCount - 2) * 3];
		
		vertices [0] = Vector3.zero;
		//Triangle generation
		for (int i = 0; i < vertexCount - 1; i++) {
			vertices [i + 1] = transform.InverseTransformPoint(globalViewPoints[i]);
			
			if (i < vertexCount - 2) {
				triangles [i * 3] = 0;
				triangles [i * 3 + 1] = i + 1;
				triangles [i * 3 + 2] = i + 2;
			}
		}
		//Rendering our new mesh
		wedgeMeshes[wedgeIndex].Clear ();
		wedgeMeshes[wedgeIndex].vertices = vertices;
		wedgeMeshes[wedgeIndex].triangles = triangles;
		wedgeMeshes[wedgeIndex].RecalculateNormals ();
		
		// Icon for wheel prizes
		setIcon (offset, stepCount, wedgeIndex);
	}
	
	void setIcon(float offset, float stepCount, int wedgeIndex) {
		// offset minus half of stepCount is the middle of the wedge, e.g. offset 180 with 120
		// steps puts the icon at 120 degrees, at iconRadius times the wheel radius; both are float
		// parameters, so the halving does not truncate.
		Vector3 imagePosition = transform.position + DirFromAngle (offset-stepCount/2, true) * wheelRadius * iconRadius;
		GameObject icon = Instantiate(defaultWedgeImage, imagePosition + Vector3.forward*-1f, Quaternion.Euler(0,180,offset-stepCount/2)) as GameObject;
		//define the icon childed to this wedge
		icon.transform.parent = transform.GetChild(wedgeIndex);
		// set the sprite to set in wedgePiece.
		if(wedges[wedgeIndex].prizeIcon != null) {
			icon.GetComponent<SpriteRenderer>().sprite = wedges[wedgeIndex].prizeIcon;
		}
	}
	
	void setWedgeColor(int index, GameObject wedge) {
		wedge.GetComponent<MeshRenderer>().material = wedgeMaterials[index % wedgeMaterials.Length];
	}
	
	// sets up the wedges with their original amounts
	void setupWedges () {
		clearChildren();
		viewMeshFilter = new MeshFilter [wedges.Count];
		wedgeMeshes = new Mesh [wedges.Count];
		// Render mesh for each wedge on Wheel
		for (int i = 0; i < wedges.Count; i++) {
			GameObject newWedge = Instantiate(wedge, new Vector3(transform.position.x,transform.position.y,-1), transform.rotation) as GameObject;
			
			setWedgeColor(i, newWedge);
			viewMeshFilter[i] = newWedge.GetComponent<MeshFilter>();
			newWedge.transform.SetParent(transform);
			
			wedgeMeshes[i] = new Mesh();
			viewMeshFilter[i].mesh = wedgeMeshes[i];
			wedgeMeshes[i].name = "View Mesh" + (i+1);
		}
	}


	/// <summary>
	/// Walks from the last wedge, subtracting each size from 360, and returns the first whose lower
	/// bound is at or below the wheel's z angle minus angle; with sizes 60, 120, 180 and z at 100
	/// the bounds are 180 then 60, so wedge 1. A negative difference falls through to wedge 0.
	/// </summary>
	int findWedgeAtAngle(int angle) {
		// subtract wheel angle from position angle
		int angleNoWheel = (int)transform.eulerAngles.z - angle;
		int angleCap = 360;
		for (int i = wedges.Count - 1 ; i >= 0; i--) {
			angleCap -= wedges[i].wedgeSize;
			if(angleCap <= angleNoWheel) {
				return i;
			}
		}
		// in case, will return the first
		return 0;
	}
	
	public void testHoitHoi() {
		print("test test one two three");
	}
	
	public void backToMenu() {
		if(!GUIManager.smashymenu) {
			Application.LoadLevel("menu");
		}
	}

}

/// <summary>
/// wedgeSize is an arc in whole degrees; the sizes are laid end to end from zero and cover the full
/// turn only when they total 360.
/// </summary>
[System.Serializable]
public class wedgePiece {
	public Sprite prizeIcon;
	public int wedgeSize;
	// events
	public UnityEvent prize;
	
	public wedgePiece (Sprite prizeIcon, int wedgeSize) {
		this.prizeIcon = prizeIcon;
		this.wedgeSize = wedgeSize;
	}
}
