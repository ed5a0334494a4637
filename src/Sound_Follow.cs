using UnityEngine;

public class Sound_Follow : MonoBehaviour {
	public PointsCollect_Base pc_base;
	public GameObject player;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		AudioSource aud = GetComponent<AudioSource>();
		// Moves the looping sound onto the current point so it can be heard by direction.
		if(pc_base.onoffer()&&pc_base.target!=null) {
			if(!aud.isPlaying)
				aud.Play();
			transform.position = pc_base.target.transform.position;
		}
		else {
			if(aud.isPlaying)
				aud.Stop();
		}
	}
}
