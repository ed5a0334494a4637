/*
 * Destroys its object at start when the quality setting is below QL.
 */
using System;
using UnityEngine;

[Serializable]
public class ActivateAtQualityLevel : MonoBehaviour
{
	public QualityLevel QL;

	public virtual void Start()
	{
		if (QualitySettings.currentLevel < QL)
			Destroy(gameObject);
	}
}
