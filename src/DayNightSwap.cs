/*
 * Swaps the scene between day and night behind a three-second fade to black. ToggleNightDay starts
 * a coroutine that blocks player control, fades the fader in, calls QuickToggleNightDay at full
 * black, then fades back out. The instant swap toggles dust, sky, cities, meshes, fog and the sky
 * camera's background colour. On entering night it also re-arms each collection group under
 * nightpoints. Static flags from PointsCollect_Base and Star_Follow decide whether the sky sphere
 * and night sound are shown.
 */
using UnityEngine;
using System.Collections;

public class DayNightSwap : MonoBehaviour {
	public GameObject dust;
	public GameObject skysphere;
	public GameObject skycamera;
	public GameObject cities;
	public GameObject temple_lightcones;
	public GameObject skylights;
	public GameObject daymesh;
	public GameObject nightmesh;
	public GameObject nightpoints;
	public Light pointlight;
	public GameObject fader;
	public GameObject enclosure;
	public GameObject nightsound;
	public AudioSource daymusic;
	public CharacterMotor motor;
	void Create() {
		day = true;
		transitioning = false;
		shouldactivatefog = false;
	}  
	bool transitioning=false;
	bool day=true;
	/// <summary>
	/// Static, so other scripts can read it without a reference; it is set to true each time the
	/// day state is applied.
	/// </summary>
	public static bool shouldactivatefog=false;
	/// <summary>
	/// Flips day before branching, so each branch applies the state being entered, with no fade.
	/// </summary>
	void QuickToggleNightDay() {
		day = !day;
		if (day) {
			dust.SetActiveRecursively(false);
			skysphere.SetActiveRecursively(false);
			skycamera.GetComponent<Camera>().backgroundColor = new Color(0.39607844f,0.39215687f,0.28627452f);
			cities.SetActiveRecursively(true);
			skylights.SetActiveRecursively(true);
			daymesh.SetActiveRecursively(true);
			nightmesh.SetActiveRecursively(false);
			nightpoints.SetActiveRecursively(false);
			nightsound.SetActiveRecursively(false);
			RenderSettings.fog=true;
			pointlight.intensity = 0.6f;
			shouldactivatefog = true;
		}
		else {
			dust.SetActiveRecursively(true);
			// The sky sphere appears at night only until the star group (base index 2) has been
			// collected.
			if(!Star_Follow.SkyGot)
				skysphere.SetActiveRecursively(true);
			else
				skysphere.SetActiveRecursively(false);
			skycamera.GetComponent<Camera>().backgroundColor =  new Color(0.007843138f,0.007843138f,0.007843138f);
			cities.SetActiveRecursively(false);
			skylights.SetActiveRecursively(false);
			daymesh.SetActiveRecursively(false);
			nightmesh.SetActiveRecursively(true);
			nightpoints.active = true;
			// Each child of nightpoints is a collection group. For each group still on offer,
			// progress resets to the first point: for example, a three-point group left at
			// targetted 2 shows point 0 again and targets it.
			for (int i = 0; i < nightpoints.transform.childCount; i++) {
				GameObject child = nightpoints.transform.GetChild(i).gameObject;
				child.active = true;
				PointsCollect_Base pcbase = child.GetComponent<PointsCollect_Base>();
				pcbase.targetted = 0;
				if (pcbase.onoffer()) {
					for (int j = 0; j < child.transform.childCount; j++) {
						GameObject grandchild = child.transform.GetChild(j).gameObject;
						grandchild.active = j == 0;
						if (j == 0) {
							pcbase.target = grandchild;
						}
					}
				}
			}
			// The night ambient sound plays only while group 1 is uncollected.
			if(!PointsCollect_Base.got[1])
				nightsound.SetActiveRecursively(true);
			pointlight.intensity = 0.6f;
			RenderSettings.fog=false;
			// Night keeps this object at a height of at least 15.4: y 12 becomes 15.4, and x and z
			// are unchanged.
			if (transform.localPosition.y < 15.4f) {
				transform.localPosition = new Vector3(transform.localPosition.x, 15.4f, transform.localPosition.z);
			}
		}
	}
	public void ToggleNightDay() {
		StartCoroutine(ToggleNightDayCoroutine());
	}
	/// <summary>
	/// Returns at once while a transition runs, so repeated trigger entries during the roughly
	/// six-second fade are ignored.
	/// </summary>
	public IEnumerator ToggleNightDayCoroutine() {
		if(transitioning)
			yield break;
		transitioning = true;
		enclosure.SetActiveRecursively(true);
		motor.canControl = false;
		iTween.ColorTo(fader, new Color(0.0f,0.0f,0.0f,1.0f), 3.0f);
		// day still holds the state being left, so the day music fades out only when leaving day.
		if (day)
			iTween.AudioTo(daymusic.gameObject, 0.0f, 1.0f, 3.0f);
		yield return new WaitForSeconds(3.0f);
		// The swap happens after three seconds, once the fader is fully black.
		QuickToggleNightDay();
		enclosure.SetActiveRecursively(false);
		motor.canControl = true;
		// day now holds the new state, so the music fades back in only when arriving at day.
		if (day)
			iTween.AudioTo(daymusic.gameObject, 1.0f, 1.0f, 3.0f);
		iTween.ColorTo(fader, new Color(0.0f,0.0f,0.0f,0.0f), 3.0f);
		yield return new WaitForSeconds(3.0f);
		// Cleared only after the fade-out completes.
		transitioning = false;
	}
}
