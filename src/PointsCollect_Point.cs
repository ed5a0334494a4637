using UnityEngine;

public class PointsCollect_Point : MonoBehaviour {
	public int index;
	public PointsCollect_Base pc_base;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider fires the hit, and a hidden point cannot fire.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		pc_base.PointHit(index);
	}
}
