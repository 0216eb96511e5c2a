/*
 * Keeps five inactive copies of each template, made in Start, and hands out the first inactive
 * copy with the wanted name, moved to the pool's position and activated.
 */
using UnityEngine;

[System.Serializable]
public class PoolManager : MonoBehaviour {
	public GameObject[] objects;
	public GameObject[] Pool;
	
	private int copiesOfEach = 5;
	
	public virtual void Start () {
		// Copies are named as their template and wait inactive until they are asked for.
		Pool = new GameObject[objects.Length * copiesOfEach];
		for (int i = 0; i < Pool.Length; i++) {
			// i / copiesOfEach picks the template: with two templates, copies 0 to 4 come from the
			// first and 5 to 9 from the second.
			Pool[i] = Object.Instantiate(objects[i / copiesOfEach], transform.position, transform.rotation) as GameObject;
			// Renaming to the template's name drops any suffix the copy got, so GetObjectByName
			// can match it.
			Pool[i].name = objects[i / copiesOfEach].name;
			Pool[i].SetActive(false);
		}
	}
	
	public virtual GameObject GetObjectByName (string objectName) {
		foreach (GameObject pooled in Pool) {
			if (pooled.name == objectName && !pooled.active) {
				pooled.transform.position = transform.position;
				pooled.SetActive(true);
				return pooled;
			}
		}
		// Null once every copy of that name is active.
		return null;
	}
	
	public virtual GameObject GetObjectByID (int objectID) {
		return GetObjectByName(objects[objectID].name);
	}
}
