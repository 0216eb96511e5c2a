/*
 * Shows a phrase in one text element of a MenuWindow and hides the window once showingTime has
 * passed. Update does the hiding, so each new phrase restarts the timer.
 */
using UnityEngine;

[System.Serializable]
public class Monolog : MonoBehaviour {
	public MenuWindow window;
	public int textElementID;
	public float showingTime = 1.0f;
	public string[] phrases;
	public AudioClip interactionSound;

	private int lastPhrase;
	private float hideAtTime;

	// Use this for initialization
	public virtual void Start () {
		if (!window)
			window = gameObject.GetComponent(typeof(MenuWindow)) as MenuWindow;
	}
	
	// Update is called once per frame
	virtual public void Update () {
		if (window.enabled == true)
			if (hideAtTime < Time.time)
				window.enabled = false;
	}

	virtual public void ShowLastPhrase (){
		if (audio)
				audio.PlayOneShot(interactionSound);
		ShowPhrase (lastPhrase);
	}
	
	virtual public void ShowPhrase ( int phraseID  ){
		// An out-of-range ID does nothing, leaving the window and lastPhrase unchanged.
		if (phrases.Length > phraseID){
			if (audio)
				audio.PlayOneShot(interactionSound);
			window.Elements[textElementID].caption = phrases[phraseID];
			window.enabled = true;
			
			hideAtTime = Time.time + showingTime;
			lastPhrase = phraseID;
		}
	}
	
	virtual public void ShowCustomPhrase ( string phrase  ){
		if (audio)
				audio.PlayOneShot(interactionSound);
		window.Elements[textElementID].caption = phrase;
		window.enabled = true;
			
		// Time.time is scaled, so this countdown stops while Time.timeScale is 0. Unlike
		// ShowPhrase, this method does not update lastPhrase.
		hideAtTime = Time.time + showingTime;
	}
}
