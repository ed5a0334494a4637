/*
 * Keeps a static flag, starting true, that says whether something is inside this trigger; the
 * collector scripts check it before draining activity. While anything stays inside, each assigned
 * SphereCollect is recharged.
 */
using System;
using UnityEngine;

[Serializable]
public class SafeSphere : MonoBehaviour
{
	public static bool inSafeSphere = true;

	public SphereCollect city_away;

	public SphereCollect city_fov;

	public SphereCollect city_path;

	public SphereCollect city_wind;

	public virtual void OnTriggerEnter(Collider other) => inSafeSphere = true;

	public virtual void OnTriggerExit(Collider other) => inSafeSphere = false;

	public virtual void OnTriggerStay(Collider other)
	{
		if (city_away)
			city_away.IncActivity();
		if (city_fov)
			city_fov.IncActivity();
		if (city_path)
			city_path.IncActivity();
		if (city_wind)
			city_wind.IncActivity();
	}
}
