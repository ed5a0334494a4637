/*
 * Runs an endless eleven-second cycle from Start: emit mountain particles, raise the static
 * blowing flag after one second, stop emitting four seconds later unless blowalways is set, then
 * clear blowing after two more seconds and wait four.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WindBlow : MonoBehaviour
{
	public static bool blowing = true;

	public static bool blowalways;

	public GameObject mountains;

	public virtual IEnumerator DoBlow()
	{
		while (true)
		{
			mountains.GetComponent<ParticleEmitter>().emit = true;
			yield return new WaitForSeconds(1);
			blowing = true;
			yield return new WaitForSeconds(4);
			if (blowalways)
				mountains.GetComponent<ParticleEmitter>().emit = true;
			else
				mountains.GetComponent<ParticleEmitter>().emit = false;
			yield return new WaitForSeconds(2);
			blowing = false;
			yield return new WaitForSeconds(4);
		}
	}

	public virtual void Start() => StartCoroutine_Auto(DoBlow());

	public virtual void Update()
	{
	}
}
