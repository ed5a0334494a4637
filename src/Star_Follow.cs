/*
 * While the star group is on offer, keeps the sky centred on the player and aims starbase at the
 * current target; otherwise hides starbase.
 */
using UnityEngine;

public class Star_Follow : MonoBehaviour {
	public static bool SkyGot;
	public PointsCollect_Base pc_base;
	public GameObject player;
	public GameObject starbase;
	public GameObject sky;
	// Use this for initialization
	void Start () {
		SkyGot=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(pc_base.onoffer()&&pc_base.target!=null) {
			// Once SkyGot is set by PointsCollect_Base for base 2, starbase is no longer
			// reactivated.
			if(!starbase.active && !SkyGot)
				starbase.SetActiveRecursively(true);
			sky.transform.position = player.transform.position;
			starbase.transform.LookAt(pc_base.target.transform,Vector3.up);
		}
		else {
			if(starbase.active)
				starbase.SetActiveRecursively(false);
		}
	}
}
