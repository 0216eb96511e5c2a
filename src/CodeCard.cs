/*
 * Marks its object with one integer card code.
 */
using UnityEngine;

[System.Serializable]
public class CodeCard : MonoBehaviour {
	public int cardCode;
}
