/*
 * Copies this object's world rotation onto target every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CopyCamRotation : MonoBehaviour
{
	public GameObject target;

	public virtual void Update() => target.transform.rotation = transform.rotation;
}
