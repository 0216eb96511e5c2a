/*
 * Applies the saved volume, stored as 0 to 100, so 75 gives 0.75.
 */
using UnityEngine;

[System.Serializable]
public class SetVolume : MonoBehaviour {
	// Use this for initialization
	virtual public void  Start (){
		if (PlayerPrefs.HasKey("MasterVolume"))
			AudioListener.volume = PlayerPrefs.GetInt("MasterVolume")/100.0f;
	}
}
