/*
 * Sets bit n+1 of a shared mask while its trigger is occupied; n = 0 uses value 2.
 */
using System;
using UnityEngine;

[Serializable]
public class SpiralBlock : MonoBehaviour
{
	public static uint inSpiral;

	public int n;

	public virtual void Start() => inSpiral = 0u;

	public virtual void OnTriggerEnter(Collider other) => inSpiral = (uint)(inSpiral | (2 << n));

	public virtual void OnTriggerExit(Collider other) => inSpiral = (uint)(inSpiral & ~(2 << n));
}
