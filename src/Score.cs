using UnityEngine;

public class Score : MonoBehaviour {
	public static int score = 0;
	// Each collected trail or sphere adds one.
	public static void IncScore() {
		score++;
	}
}
