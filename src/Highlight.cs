/*
 * Each frame, shows highlightObject at the position of the cursor's triggered object and hides it
 * when there is none; Start falls back to the PlayerCursor on the same GameObject if none is
 * assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class Highlight : MonoBehaviour {
	
	public GameObject highlightObject;
	public PlayerCursor gameCursor;
	
	public virtual void Start () {
		if (!gameCursor) gameCursor = (PlayerCursor)gameObject.GetComponent(typeof(PlayerCursor));
	}
	
	public virtual void Update () {
		if (gameCursor.triggeredObject) {
			if (!highlightObject.active) highlightObject.SetActiveRecursively(true);
			highlightObject.transform.position = gameCursor.triggeredObject.transform.position;
		} 
		else if (highlightObject.active) highlightObject.SetActiveRecursively(false);
	}
}
