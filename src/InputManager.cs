/*
 * An empty component; the player controller keeps a reference to it.
 */
using UnityEngine;

[System.Serializable]
public class InputManager : MonoBehaviour {
}
