// Stand-in for the standard assets' MouseLook: only the sensitivities the scripts scale.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15;
	public float sensitivityY = 15;
}
