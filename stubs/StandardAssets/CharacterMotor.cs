// Stand-in for the standard assets' CharacterMotor: only the control switch the scripts set.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public bool canControl = true;
}
