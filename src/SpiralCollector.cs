/*
 * Drains target each frame only when no spiral block is occupied and the safe-sphere flag is off.
 */
using System;
using UnityEngine;

[Serializable]
public class SpiralCollector : MonoBehaviour
{
	public SphereCollect target;

	public virtual void Update()
	{
		if (SpiralBlock.inSpiral != 0u || SafeSphere.inSafeSphere)
			return;
		if (target != null)
			target.DecActivity();
	}
}
