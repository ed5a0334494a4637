using UnityEngine;

public class Wind_Follow : MonoBehaviour {
	public PointsCollect_Base pc_base;
	public GameObject player;
	public ParticleEmitter nightwind;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(pc_base.onoffer()&&pc_base.target!=null) {
			// Particles fly toward the point at speed 100 regardless of distance.
			Vector3 dir = pc_base.target.transform.position - player.transform.position;
			nightwind.worldVelocity = dir.normalized*100.0f;
		}
		else {
			nightwind.worldVelocity = new Vector3(0,0,0);
		}
	}
}
