// Stand-in for iTween, the outside tweening library: ColorTo and AudioTo only, moved linearly
// from the values at the call to the given ones over the time, one frame at a time.
using UnityEngine;

public class iTween : MonoBehaviour {
	float time, elapsed;
	Color fromColor, toColor;
	AudioSource audio;
	float fromVolume, toVolume, fromPitch, toPitch;

	// Moves the target's renderer material colour.
	public static void ColorTo(GameObject target, Color color, float time) {
		iTween tween = target.AddComponent<iTween>();
		tween.time = time;
		tween.fromColor = target.renderer.material.color;
		tween.toColor = color;
	}

	// Moves the target's AudioSource volume and pitch.
	public static void AudioTo(GameObject target, float volume, float pitch, float time) {
		iTween tween = target.AddComponent<iTween>();
		tween.time = time;
		tween.audio = target.GetComponent<AudioSource>();
		tween.fromVolume = tween.audio.volume;
		tween.toVolume = volume;
		tween.fromPitch = tween.audio.pitch;
		tween.toPitch = pitch;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp(elapsed / time, 0, 1);
		if (audio != null) {
			audio.volume = fromVolume + (toVolume - fromVolume) * t;
			audio.pitch = fromPitch + (toPitch - fromPitch) * t;
		}
		else
			gameObject.renderer.material.color = Color.Lerp(fromColor, toColor, t);
		if (t >= 1)
			Destroy(this);
	}
}
