/*
 * Makes the object drift left at a random speed of 0.08 to 0.15 units per second.
 */
using System;
using UnityEngine;

public class game_friend : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
		// The speed is drawn again every frame, so the drift rate jitters.
		transform.Translate(new Vector3(-Time.deltaTime*UnityEngine.Random.Range(0.08f, 0.15f), 0, 0));
	}
}
