/*
 * Any collider entering this trigger starts a faded day/night swap.
 */
using UnityEngine;

public class NightDayTrigger : MonoBehaviour {
	public DayNightSwap swap;
	void OnTriggerEnter(Collider other) {
		swap.ToggleNightDay();
	}
}
