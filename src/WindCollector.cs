/*
 * Drains this object's sphere each frame while the wind blows, the player is outside the safe
 * zone, and movement input is held.
 */
using System;
using UnityEngine;

[Serializable]
public class WindCollector : MonoBehaviour
{
	public virtual void Update()
	{
		// Both axes at 0.08 give a magnitude of about 0.113, which passes the 0.1 threshold.
		if (WindBlow.blowing && !SafeSphere.inSafeSphere)
			if (new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")).magnitude > 0.1f)
				GetComponent<SphereCollect>().DecActivity();
	}
}
