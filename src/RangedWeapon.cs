/*
 * Attacks by taking the pooled object with ID 0.
 */
using UnityEngine;

[System.Serializable]
public class RangedWeapon : MonoBehaviour {
	public PoolManager weaponPool;

	virtual public void RangedAttack (){	
		weaponPool.GetObjectByID(0);
	}
}
