/*
 * Holds only a player reference and has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeNear : MonoBehaviour
{
	public GameObject player;
}
