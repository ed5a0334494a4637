/*
 * Keeps an activity level that other scripts drain and refill, tinting the material from black to
 * yellow to match. Entered while active, the sphere fades for three seconds, scores, destroys
 * itself and, when which is 3, makes the wind blow always.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SphereCollect : MonoBehaviour
{
	public int which;

	public float activity;

	public virtual void Start() => activity = 1f;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (activity > 0)
			StartCoroutine_Auto(OnHit());
	}

	private IEnumerator OnHit()
	{
		iTween.ColorTo(gameObject, new Color(0, 0, 0, 0), 3);
		yield return new WaitForSeconds(3);
		Score.IncScore();
		UnityEngine.Object.Destroy(gameObject);
		if (which == 3)
			WindBlow.blowalways = true;
	}

	public virtual void DecActivity()
	{
		// Falls one unit per second, floored at -0.1; IncActivity rises at half that rate, capped
		// at 1.
		activity -= Time.deltaTime;
		if (activity < -0.1f)
			activity = -0.1f;
		UpdateColor();
	}

	private void UpdateColor()
	{
		Color color = Color.Lerp(new Color(0, 0, 0, 1f), new Color(0.74509805f, 0.7372549f, 0.17254902f, 1f), activity);
		gameObject.renderer.material.SetColor("_Emission", color);
		gameObject.renderer.material.SetColor("_Color", color);
		gameObject.renderer.material.SetColor("_SpecColor", color);
	}

	public virtual void IncActivity()
	{
		activity += Time.deltaTime / 2;
		if (activity > 1)
			activity = 1;
		UpdateColor();
	}
}
