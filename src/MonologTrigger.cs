/*
 * Shows one Monolog phrase when a collider tagged triggerObjectTag enters. With showOnce set, it
 * destroys its own object so it fires only once.
 */
using UnityEngine;

[System.Serializable]
public class MonologTrigger : MonoBehaviour {
	public Monolog monologObject;
	
	public int phraseID;
	public string triggerObjectTag = "Player";
	public bool showOnce = true;

	virtual public void OnTriggerEnter (Collider other){
		if (other.tag == triggerObjectTag){
			monologObject.ShowPhrase(phraseID);
			if (showOnce)
				Destroy(gameObject);
		}	
	}
	
	public virtual void  OnDrawGizmos (){
		Gizmos.color = new Color(0, 1, 0, 0.5f);
		Gizmos.DrawCube (transform.position, collider.bounds.size);
	}
}
