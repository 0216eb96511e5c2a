/*
 * Loads the scene at build index loadLevelID when a collider tagged triggerObjectTag enters this
 * trigger, and draws the trigger volume as a gizmo.
 */
using UnityEngine;

[System.Serializable]
public class LoadLevelOnCollision : MonoBehaviour {
	public int loadLevelID;	
	public string triggerObjectTag = "Player";
	
	virtual public void OnTriggerEnter (Collider other){
		if (other.tag == triggerObjectTag)
			Application.LoadLevel(loadLevelID);
	}
	
	public virtual void  OnDrawGizmos (){
		Gizmos.color = new Color(0, 0, 1, 0.5f);
		Gizmos.DrawCube (transform.position, collider.bounds.size);
	}
}
