/*
 * Moves a collectible sphere along local z in step with the player's forward motion, and drains
 * its SphereCollect activity while the player moves backward. Once activity goes negative, the
 * sphere slides back toward z = -278 at 25 units per second, draining further each frame, and then
 * stops there.
 */
using System;
using UnityEngine;

[Serializable]
public class AwayCollector : MonoBehaviour
{
	public GameObject player;

	public Vector3 lastpos;

	public bool movingback;

	public virtual void Start()
	{
		movingback = false;
		lastpos = player.transform.position;
	}

	public virtual void Update()
	{
		Vector3 moved = player.transform.position - lastpos;
		SphereCollect sphereCollect = GetComponent<SphereCollect>();
		// Backward motion is scaled by frame time, so very slow retreats stay under the threshold
		// and are ignored.
		if (moved.z * Time.deltaTime < -0.0005f && sphereCollect.activity > 0)
			sphereCollect.DecActivity();
		if (!movingback && sphereCollect.activity < 0)
			if (transform.localPosition.z > -278)
				movingback = true;
		if (movingback)
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.z -= Time.deltaTime * 25;
			transform.localPosition = localPosition;
			sphereCollect.DecActivity();
			if (transform.localPosition.z < -278)
			{
				movingback = false;
				Vector3 resetPosition = transform.localPosition;
				resetPosition.z = -278;
				transform.localPosition = resetPosition;
			}
		}
		else if (moved.z > 0)
		{
			Vector3 forwardPosition = transform.localPosition;
			forwardPosition.z += moved.z * 2;
			transform.localPosition = forwardPosition;
			Vector3 clampedPosition = transform.localPosition;
			clampedPosition.z = Mathf.Clamp(clampedPosition.z, -278, 676);
			transform.localPosition = clampedPosition;
		}
		lastpos = player.transform.position;
	}
}
