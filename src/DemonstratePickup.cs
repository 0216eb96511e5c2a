using UnityEngine;

[System.Serializable]
public class DemonstratePickup : MonoBehaviour {
	// Weapons by their ID, shields by ID + 4, then life, coin, key and map.
	public Texture[] demoTextures;
	public float showingTime = 2;
	
	private int demoID;
	private float hideAtTime;
	
	public virtual void Show (int pickupID) {
		demoID = pickupID;
		hideAtTime = Time.time + showingTime;
	}
	
	public virtual void OnGUI () {
		if (hideAtTime > Time.time)
			GUI.DrawTexture(new Rect((Screen.width - 128)/2, (Screen.height - 128)/2, 128, 128), demoTextures[demoID]);
	}
}
