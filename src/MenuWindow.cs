/*
 * Draws each element's caption as a GUI label in its rectangle, once per GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class MenuElement {
	public string caption;
	public Rect rect;
}

[System.Serializable]
public class MenuWindow : MonoBehaviour {
	public MenuElement[] Elements;
	
	public virtual void OnGUI () {
		foreach (MenuElement element in Elements)
			GUI.Label(element.rect, element.caption);
	}
}
