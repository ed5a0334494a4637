/*
 * Sets the point light's brightness from where the player faces relative to the light group's
 * current target, and resets it to 0.6 once collected.
 */
using UnityEngine;

public class Light_Follow : MonoBehaviour {
	public static bool got=false;
	public PointsCollect_Base pc_base;
	public GameObject player;
	public Light pointlight;
	void Start() {
		got=false;
	}
	// Update is called once per frame
	void Update () {
		if(pc_base.onoffer()&& pc_base.target != null && !got) {
			Vector3 dir = player.transform.position-pc_base.target.transform.position;
			// dir points from the target to the player. Looking straight at the target gives an
			// angle of 180 and intensity 10.1; looking directly away gives 0.1.
			pointlight.intensity = Vector3.Angle(player.transform.forward,dir)/180*10 + 0.1f;
		}
		else {
			pointlight.intensity = 0.6f;
		}
	}
}
