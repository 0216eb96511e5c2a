/*
 * Remembers the last object whose collider the cursor's trigger entered, and forgets it only when
 * that same object leaves.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCursor : MonoBehaviour {
	public GameObject triggeredObject;
	
	virtual public void OnTriggerEnter (Collider other) {
		triggeredObject = other.gameObject;
	}
	
	virtual public void OnTriggerExit (Collider other) {
		if (triggeredObject == other.gameObject)
			triggeredObject = null;
	}
}
