/*
 * Drains the SphereCollect activity on this object while the safe-sphere flag is off and either
 * its renderer is not visible or every sight line from the player camera to five probe points
 * around it is blocked by levelMesh. OnDrawGizmos draws those same rays in the editor.
 */
using System;
using UnityEngine;

[Serializable]
public class FOVCollector : MonoBehaviour
{
	public Camera playercam;

	public Collider levelMesh;

	public UnityScript.Lang.Array points;

	/// <summary>
	/// Probe points are fixed at start, so they do not follow the object if it later moves.
	/// </summary>
	public virtual void Start() => points = new Vector3[5]
	{
			transform.position + new Vector3(0, 9, 0),
			transform.position + new Vector3(0, 1, 9),
			transform.position + new Vector3(0, 1, -9),
			transform.position + new Vector3(9, 1, 1),
			transform.position + new Vector3(-9, 1, 1)
	};

	public virtual void Update()
	{
		if (!SafeSphere.inSafeSphere)
			if (!InPlayerFrustrum() || !CanSeePlayer())
				GetComponent<SphereCollect>().DecActivity();
	}

	public virtual bool InPlayerFrustrum() => gameObject.renderer.isVisible;

	public virtual void OnDrawGizmos()
	{
		if (points == null)
			return;
		RaycastHit hitInfo;
		foreach (Vector3 rayOrigin in points)
		{
			Vector3 toPoint = rayOrigin - playercam.transform.position;
			Ray ray = new Ray(playercam.transform.position, toPoint);
			bool blocked = levelMesh.Raycast(ray, out hitInfo, toPoint.magnitude);
			Gizmos.color = Color.blue;
			Gizmos.DrawRay(rayOrigin, -toPoint);
			if (blocked)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawRay(hitInfo.point, toPoint);
				Gizmos.color = Color.yellow;
				Gizmos.DrawRay(hitInfo.point, hitInfo.normal);
			}
		}
	}

	public virtual bool CanSeePlayer()
	{
		RaycastHit hitInfo;
		bool visible = false;
		foreach (Vector3 rayOrigin in points)
		{
			Vector3 toPoint = rayOrigin - playercam.transform.position;
			Ray ray = new Ray(playercam.transform.position, toPoint);
			bool blocked = levelMesh.Raycast(ray, out hitInfo, toPoint.magnitude);
			// One unblocked ray is enough, so the loop stops at the first clear line.
			visible |= !blocked;
			if (visible)
				break;
		}
		return visible;
	}
}
