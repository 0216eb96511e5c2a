/*
 * One weapon's reach and the object shown as its trail.
 */
using UnityEngine;

[System.Serializable]
public class Weapon : MonoBehaviour {
	public float attackDistance;
	public GameObject weaponTrail;
}
