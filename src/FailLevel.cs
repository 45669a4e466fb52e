/*
 * Receives colliders entering this object's trigger and takes no action.
 */
using UnityEngine;
using DG.Tweening;

public class FailLevel : MonoBehaviour {

	void OnTriggerEnter(Collider obj)
	{
	}
}
