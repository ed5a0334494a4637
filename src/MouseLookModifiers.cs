/*
 * Hides the cursor outside the editor and applies each button press to both MouseLook components:
 * sensitivity scales up or down by five percent, and invert flips the sign of vertical
 * sensitivity.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseLookModifiers : MonoBehaviour
{
	public MouseLook ml1;

	public MouseLook ml2;

	public virtual void Start()
	{
		if (!Application.isEditor)
			Screen.showCursor = false;
	}

	public virtual void Update()
	{
		if (Input.GetButtonDown("Mouse_Sensitivity_Up"))
		{
			ml1.sensitivityX = ml1.sensitivityX * 1.05f;
			ml1.sensitivityY = ml1.sensitivityY * 1.05f;
			ml2.sensitivityX = ml2.sensitivityX * 1.05f;
			ml2.sensitivityY = ml2.sensitivityY * 1.05f;
		}
		if (Input.GetButtonDown("Mouse_Sensitivity_Down"))
		{
			// Dividing by the same factor reverses one up-press, so 10 becomes 10.5 and returns to
			// about 10.
			ml1.sensitivityX = ml1.sensitivityX / 1.05f;
			ml1.sensitivityY = ml1.sensitivityY / 1.05f;
			ml2.sensitivityX = ml2.sensitivityX / 1.05f;
			ml2.sensitivityY = ml2.sensitivityY / 1.05f;
		}
		if (Input.GetButtonDown("Invert_Mouse"))
		{
			ml1.sensitivityY = ml1.sensitivityY * -1f;
			ml2.sensitivityY = ml2.sensitivityY * -1f;
		}
	}
}
