/*
 * Receives trigger-enter callbacks from Unity and takes no action on them.
 */
using UnityEngine;

public class _PowerUpsManager : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		
	}


}
