using UnityEngine;

[System.Serializable]
public class Shadow : MonoBehaviour {
	// Use this for initialization
	virtual public void Start () {
		int level = QualitySettings.GetQualityLevel();
		
		// Quality levels 2 and above deactivate this object, and once inactive it no longer
		// updates, so the check in Update is not repeated.
		if (level >= 2)
			active = false;
	}
	
	// Update is called once per frame
	virtual public void Update () {
		int level = QualitySettings.GetQualityLevel();
		
		if (level >= 2)
			active = false;
	}
}
