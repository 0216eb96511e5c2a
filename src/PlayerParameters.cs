/*
 * Holds the player's life, experience, resurrection coins and equipment, and drives the
 * PlayerController on the same GameObject. Pickup handlers update these values and show a
 * demonstration icon, while ApplyDamage lowers life and requests Hit or Die actions. Start parents
 * every weapon and shield to its link point and equips weapon 0. Its call to ChangeShield(0) also
 * caches the CodeCard that IncKey and OnGUI read. OnGUI draws the status bars and, a delay after
 * life reaches zero, a death screen offering resurrection or a scene load.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerParameters : MonoBehaviour {
	
	public int life; //based on 130 value
	public int exp; //based on 145 value
	public int resurectionCoins;
	public GameObject bloodParticles;
		
	public DemonstratePickup pickupDemonstration;
	public ParticleSystem dust;
	public Weapon[] weapons;
	public Transform weaponLinkPoint;
	public GameObject[] shields;
	public Transform shieldLinkPoint;
	
	public PoolManager equipmentPool;
	public int lifePickupDemoID;
	
	public Texture guiBGTexture;
	public Texture lifeBarTexture;
	public Texture expBarTexture;
	public Texture coinGUITexture;
	public Texture keyGUITexture;
	public Texture deathGUITexture;
	public GUISkin guiSkin;
	
	public float deathGUIdelay = 2;
	
	public GameObject ResurrectionFX;
	
	public AudioClip interactionSound;
	public AudioClip deathSound;
	
	//Private
	//-------
	
	private float currentLife;
	
	private PlayerController playerController;
	private InputManager inputManager;
	
	private int currentWeapon;
	private int currentShield;
	private int attackActionIndex;
	
	private CodeCard codeCard;
	
	private float deathGUIdelayTime;
	
	public virtual void Heal(int amount)
	{
		// Healing applies only while currentLife is below 65 and is not capped afterwards: at 64,
		// a heal of 30 gives 94; at 65 or above nothing is added, though the pickup is still
		// shown.
		if (currentLife < 65)
			currentLife+= amount;
		
		pickupDemonstration.Show(lifePickupDemoID);
	}
	
	public virtual void IncEXP (int amount)
	{		
		exp += amount;
		// Surplus experience is dropped: 140 + 10 = 150 awards one coin and resets exp to 0.
		if (exp >= 145) {
			IncCoins(1);
			exp = 0;
		}
		
	}
	
	public virtual void IncCoins(int amount)
	{		
		resurectionCoins+= amount;
		// Demonstration IDs are offsets from lifePickupDemoID: +1 coin, +2 key, +3 map; weapons
		// use their own index and shields their index plus 4.
		pickupDemonstration.Show(lifePickupDemoID+1);
	}
	
	public virtual void IncKey(int amount)
	{
		codeCard.cardCode = codeCard.cardCode + amount;
		pickupDemonstration.Show(lifePickupDemoID+2);
	}
	
	public virtual void UncoverMap(int amount)
	{
		pickupDemonstration.Show(lifePickupDemoID+3);
		((GlobalMap)GameObject.Find("GlobalMap").GetComponent(typeof(GlobalMap))).UncoverMap();
	}
	
	public virtual void ChangeWeapon(int weaponID)
	{
		if (currentWeapon != weaponID) pickupDemonstration.Show(weaponID);
		
		weapons[currentWeapon].gameObject.SetActiveRecursively(false);
		
		// Index 0 leaves no pickup. Any other weapon being unequipped is fetched from the pool by
		// its name plus "_pickup", placed at the player and tagged "pickup".
		if (currentWeapon != 0) {
			GameObject pickup = equipmentPool.GetObjectByName(weapons[currentWeapon].gameObject.name+"_pickup");
			if (pickup) {
				pickup.transform.position = transform.position;
				pickup.tag = "pickup";
			}
		}
		
		currentWeapon = weaponID;
		// The attack action's activation range follows the equipped weapon's attackDistance.
		playerController.actions[attackActionIndex].activationDistance = weapons[weaponID].attackDistance;
		weapons[weaponID].gameObject.SetActiveRecursively(true);
	}
	
	public virtual void ChangeShield(int shieldID)
	{
		if (currentShield != shieldID) pickupDemonstration.Show(shieldID+4);
		
		shields[currentShield].gameObject.SetActiveRecursively(false);
		
		if (currentShield != 0) {
			GameObject pickup = equipmentPool.GetObjectByName(shields[currentShield].gameObject.name+"_pickup");
			if (pickup) {
				pickup.transform.position = transform.position;
				pickup.tag = "pickup";
			}
		}
		
		currentShield = shieldID;
		shields[shieldID].gameObject.SetActiveRecursively(true);
		// Start reaches this through ChangeShield(0), so codeCard is set before IncKey or OnGUI
		// read it.
		if (!codeCard) codeCard = (CodeCard)gameObject.GetComponent(typeof(CodeCard));
	}
	
	public virtual void Start () {
		Time.timeScale = 1;
		if (!inputManager) playerController = (PlayerController)gameObject.GetComponent(typeof(PlayerController));
		inputManager = playerController.inputManager;
		
		currentLife = life;
		
		if (weapons.Length > 0) {
			for	(int i = 0; i < weapons.Length; i++) {
				weapons[i].transform.parent = weaponLinkPoint;
				weapons[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		if (shields.Length > 0) {
			for	(int i = 0; i < shields.Length; i++) {
				shields[i].transform.parent = shieldLinkPoint;
				shields[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		attackActionIndex = playerController.GetActionIndexByID(ActionTypes.Attack);
		currentWeapon = 0;
		// Indexing element 0 means the weapons array must not be empty; that element is the
		// starting weapon and sets the initial attack range.
		playerController.actions[attackActionIndex].activationDistance = weapons[0].attackDistance;
		
		weapons[0].gameObject.SetActiveRecursively(true);
		ChangeShield(0);
	}
	
	public virtual void Update () {
		// Repeats the Die request every frame while life is zero or less and the controller is
		// still enabled.
		if (currentLife <= 0 && playerController.enabled == true) playerController.RequestActionByID(ActionTypes.Die);
		
		if (dust) {
			if (playerController.playerDirector.currentAction.actionType == ActionTypes.Move)
				dust.enableEmission = true;
			else dust.enableEmission = false;
		}
		
		if (weapons[currentWeapon].gameObject.active && weapons[currentWeapon].weaponTrail) {
			if (playerController.playerDirector.currentAction.actionType == ActionTypes.Attack)
				weapons[currentWeapon].weaponTrail.active = true;
			else weapons[currentWeapon].weaponTrail.active = false;
		}
	}
	
	public virtual void OnGUI () {
		if (guiSkin) GUI.skin = guiSkin;
		
		GUI.DrawTexture(new Rect(0,2,256,100), guiBGTexture);
		// Bars grow two pixels per life point and one per experience point, so 130 life draws 260
		// pixels and the exp bar stays under 145.
		GUI.DrawTexture(new Rect(68,31, currentLife*2,9),lifeBarTexture);
		GUI.DrawTexture(new Rect(68,49, exp,9),expBarTexture);
		if (resurectionCoins > 0) GUI.Label (new Rect(0,90,70,40),new GUIContent("x "+resurectionCoins,coinGUITexture));
		if (codeCard.cardCode > 0) {
			GUI.Label (new Rect(0,130,70,40),new GUIContent("x "+codeCard.cardCode+"/"+"5",keyGUITexture));
		}
		
		if (currentLife <= 0) {
			// The delay is set on the first GUI pass after death and reset to 0 on resurrection,
			// so each death waits deathGUIdelay seconds again.
			if (deathGUIdelayTime <= 0) deathGUIdelayTime = Time.time + deathGUIdelay;
			
			if (Time.time > deathGUIdelayTime) {
				if (resurectionCoins > 0) {

					GUI.Box(new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height/2),"YOU ARE DEAD!");
					GUI.Label(new Rect((Screen.width - 300)/2,Screen.height/3 + 20, 300,20), "YOU HAVE " + resurectionCoins + " RESSURECTION ARTEFACTS");
					GUI.Label(new Rect((Screen.width - Screen.height/5)/2,Screen.height/3 + 80, Screen.height/5,Screen.height/5),coinGUITexture);
					
					if (GUI.Button(new Rect(Screen.width/4,Screen.height-Screen.height/4 - 50,Screen.width/4,50),"RESSURECT")) {
						if (ResurrectionFX) ResurrectionFX.SetActiveRecursively(true);
						if (audio) audio.PlayOneShot(interactionSound);
						currentLife = life;
						// Restores the tag that ApplyDamage cleared on death and re-enables the
						// controller before requesting Idle.
						gameObject.tag="Player";
						playerController.enabled = true;
						playerController.RequestActionByID(ActionTypes.Idle);
						resurectionCoins--;
						deathGUIdelayTime = 0;
					}
					
					if (GUI.Button(new Rect(Screen.width/2,Screen.height-Screen.height/4 - 50,Screen.width/4,50),"MAIN MENU")) {
						if (audio) audio.PlayOneShot(interactionSound);
						Application.LoadLevel(1);
					}
				}
				
				else {						
					GUI.Box(new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height/2),"YOU ARE DEAD!");
					GUI.DrawTexture(new Rect((Screen.width - Screen.width/2.9f)/2,(Screen.height - Screen.height/2.6f)/2,Screen.width/2.8f,Screen.height/2.55f),deathGUITexture);
					
					if (GUI.Button(new Rect(Screen.width/4,Screen.height-Screen.height/4 - 50,Screen.width/4,50),"TRY AGAIN")) {
						Application.LoadLevel(Application.loadedLevel);
						if (audio) audio.PlayOneShot(interactionSound);
					}
					
					if (GUI.Button(new Rect(Screen.width/2,Screen.height-Screen.height/4 - 50,Screen.width/4,50),"MAIN MENU")) {
						if (audio) audio.PlayOneShot(interactionSound);
						Application.LoadLevel(1);
					}
				}
			}
		}
	}
	
	public virtual void ApplyDamage(float amount) 
	{
		if (currentLife > 0) {
			if (currentLife > amount) {
				// The lethal check uses the undivided amount, but the subtraction divides it by
				// the shield index plus one. With shield 2, a 30 damage hit removes 10 life, yet
				// any hit of at least currentLife kills.
				currentLife -= amount / (currentShield + 1);
				playerController.RequestActionByID(ActionTypes.Hit);
			}
			else {
				currentLife = 0;
				gameObject.tag="Untagged";
				playerController.RequestActionByID(ActionTypes.Die);
				// In this method the death sound plays only when no coin is left.
				if (audio && resurectionCoins < 1) audio.PlayOneShot(deathSound);
			}
		}
		// Blood particles are switched on for every call, including hits after death.
		bloodParticles.active = true;
	}
}
