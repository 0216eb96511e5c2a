/*
 * Builds a fog-of-war world map. Start tiles this object's collider with a subdivideX by
 * subdivideY grid of fragment colliders. OnGUI then draws aTexture only over tiles whose fragment
 * collider has been disabled, and adds a player marker on top. The map opens and closes through an
 * on-screen button or buttonCode, and while it is open ShowMap sets Time.timeScale to 0.
 * UncoverMap disables every fragment collider, which reveals the whole map.
 */
using UnityEngine;

[System.Serializable]
public class mapCollider{
	public Collider[] row;
}

[System.Serializable]
public class GlobalMap : MonoBehaviour {
	public Texture mapBack;
	public Texture aTexture;
	public Texture playerSign;
	public Texture buttonMap;
	public Texture closeButtonMap;
	
	public Vector2 mapSize = new Vector2(600, 600);
	public int subdivideX = 10;
	public int subdivideY = 10;
	
	public GameObject mapFragmentTemplate;
	public Transform playerTransform;
	
	public KeyCode buttonCode = KeyCode.M;
	public GUISkin guiSkin;
	
	public AudioClip interactionSound;
	
	/// <summary>
	/// Indexed [y][x], with y running along world z. It is filled in Start, so subdivideX and
	/// subdivideY must not change afterwards.
	/// </summary>
	private mapCollider[] mapColliders;
	
	private Vector2 mapRealSize;
	private bool mapShown;
	
	public virtual void  OnGUI (){
		if (guiSkin)
			GUI.skin = guiSkin;
		
		Texture buttonTexture = null;
		if (mapShown)
			buttonTexture = closeButtonMap;
		else
			buttonTexture = buttonMap;
		
		if (GUI.Button(new Rect(Screen.width - 90, 0, 90, 60), buttonTexture))
			ShowMap(!mapShown);
		
		if (mapShown)
			{
				// The backdrop pads the map by a tenth of its width on each side and an eighth of
				// its height above and below, so a 600 by 600 map gets a 720 by 750 backdrop.
				GUI.DrawTexture (new Rect((Screen.width - mapSize.x)/2 - mapSize.x/10, (Screen.height - mapSize.y)/2 - mapSize.y/8, mapSize.x + 2*mapSize.x/10, mapSize.y + 2*mapSize.y/8), mapBack);
				
				for (int y = 0; y < subdivideY; y++){
					for (int x = 0; x < subdivideX; x++){
						if (mapColliders[y].row[x].enabled == false){
							// Row y is drawn upward from the map's bottom edge, matching texture
							// coordinates that also start at the bottom, so row 0 shows the bottom
							// strip of aTexture.
							GUI.DrawTextureWithTexCoords (new Rect((Screen.width - mapSize.x)/2 + x*(mapSize.x/subdivideX), (Screen.height - mapSize.y)/2 + mapSize.y - (y + 1)*(mapSize.y/subdivideY), mapSize.x/subdivideX, mapSize.y/subdivideY), aTexture, new Rect(x*(1.0f/subdivideX), y*(1.0f/subdivideY),  1.0f/subdivideX,  1.0f/subdivideY));
						}	
					}
				}
				
				Vector2 originPoint = new Vector2(mapSize.x/2, mapSize.y/2);
				Vector2 scale = new Vector2(mapSize.x/transform.localScale.x, mapSize.y/transform.localScale.z);
				// This is the player's offset from the map centre, negated. The marker is drawn at
				// screen centre minus this offset, so a player further along world z appears
				// higher on screen.
				Vector2 playerPos = new Vector2(transform.position.x - playerTransform.position.x,transform.position.z - playerTransform.position.z);
				
				GUI.DrawTexture (new Rect(Screen.width/2 - playerPos.x*scale.x - 8, Screen.height/2 + playerPos.y*scale.y - 8, 16, 16), playerSign);
			}
	}
	
	virtual public void  ShowMap ( bool showMap  ){
		if (audio)
				audio.PlayOneShot(interactionSound);
				
		if (showMap)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
				
		mapShown = showMap;
	}
	
	virtual public void  UncoverMap (){
		for (int y = 0; y < subdivideY; y++){
			for (int x = 0; x < subdivideX; x++){
					mapColliders[y].row[x].enabled = false;
				}
			}
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		if (Input.GetKeyUp(buttonCode))
			ShowMap(!mapShown);
	}

	public virtual void  Start (){
		mapColliders = new mapCollider[subdivideY];
		 
		for (int y = 0; y < subdivideY; y++){
			mapColliders[y] = new mapCollider();
			mapColliders[y].row = new Collider[subdivideX];
		}
		
		for (int y = 0; y < subdivideY; y++){
			for (int x = 0; x < subdivideX; x++){
					GameObject mapFragment = Object.Instantiate(mapFragmentTemplate, transform.position, transform.rotation) as GameObject; 
					mapFragment.SetActive(true);
					
					Vector3 fragmentScale = mapFragment.transform.localScale;
					fragmentScale.x = transform.localScale.x/subdivideX;
					fragmentScale.z = transform.localScale.z/subdivideY;
					fragmentScale.y = transform.localScale.y;
					mapFragment.transform.localScale = fragmentScale;
					
					Vector3 fragmentPosition = mapFragment.transform.position;
					// Starts at the map collider's minimum edge and steps one fragment width per
					// column. For example, a 100-wide map with 10 columns of 10-wide fragments
					// puts fragment centres at offsets -45, -35 and so on up to 45.
					fragmentPosition.x = transform.position.x - collider.bounds.extents.x + mapFragment.collider.bounds.size.x/2 + x*mapFragment.collider.bounds.size.x;
					fragmentPosition.z = transform.position.z - collider.bounds.extents.z + mapFragment.collider.bounds.size.z/2 + y*mapFragment.collider.bounds.size.z;
					mapFragment.transform.position = fragmentPosition;
					
					mapFragment.transform.parent = gameObject.transform;
					mapColliders[y].row[x] = mapFragment.collider;
				}
			}
		
		if (!aTexture)
			Debug.LogError("Assign a Texture in the inspector.");
	}

	public virtual void  OnDrawGizmos (){
		Gizmos.color = new Color(1, 0, 0, 1);
		Gizmos.DrawWireCube(transform.position, collider.bounds.size);
	}
}
