/*
 * Runs one collection group whose child points must be touched in order. Start attaches a
 * PointsCollect_Point to each child with its index and shows only the first child. PointHit hides
 * the hit point, shows the next one and plays a sound. After the last point it scores, sets
 * follower flags and marks the group collected. target exposes the current point to the follower
 * scripts.
 */
using UnityEngine;

public class PointsCollect_Base : MonoBehaviour {
	public GameObject lightBeam;
	public int targetted = 0;
	public GameObject target=null;
	public int baseindex;
	/// <summary>
	/// Shared by every base and indexed by baseindex, so it holds four groups, 0 to 3.
	/// </summary>
	public static bool[] got = new bool[4];
	public AudioSource mainaudio;
	public AudioClip collectmid;
	public AudioClip collectfinal;
	// Use this for initialization
	void Start () {
		targetted = 0;
		for (int i = 0; i < transform.childCount; i++) {
			GameObject child = transform.GetChild(i).gameObject;
			PointsCollect_Point point = child.AddComponent<PointsCollect_Point>();
			point.index = i;
			point.pc_base = this;
			child.active = i == 0;
		}
		UpdateActiveTarget();
	}
	
	void UpdateActiveTarget() {
		// target becomes null once every child is passed or the group is collected.
		if(targetted < transform.childCount && !got[baseindex]) {
			target = transform.GetChild(targetted).gameObject;
		}
		else {
			target = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void PointHit(int n) {
		GameObject child = transform.GetChild(n).gameObject;
		child.active = false;
		targetted++;
		// With three children, hitting n = 2 takes the final branch.
		if(n < transform.childCount - 1) {
			GameObject nextchild = transform.GetChild(n+1).gameObject;
			nextchild.active = true;
			mainaudio.PlayOneShot(collectmid,1.0f);
		}
		else {
			lightBeam.SetActiveRecursively(false);
			mainaudio.PlayOneShot(collectfinal,1.0f);
			Score.IncScore();
			if(baseindex == 2) {
				Star_Follow.SkyGot=true;
			}
			if(baseindex==0) {
				Light_Follow.got=true;
			}
			got[baseindex]=true;
		}
		UpdateActiveTarget();
	}
	public bool onoffer() {
		return !got[baseindex];
	}
}
