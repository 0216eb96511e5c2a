// Does the Unity engine's part for one level of the game's scripts and plays it from typed commands.
// There is no scene file, so the level is made here in code from the real scripts, with blank named
// placeholders for textures and sounds.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Set by Build and cleared once the world is found empty, so a level load is handled only
	/// once.
	/// </summary>
	static bool built;
	/// <summary>
	/// Text gathered during one command: Run clears it, Frame appends to it, and Main prints it
	/// ahead of an error message.
	/// </summary>
	static string said;

	public static void Main () {
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Console.Write(Run(line));
			}
			catch (Exception e) {
				// A method reached through SendMessage's reflection throws wrapped, so the
				// innermost exception gives the message; a bad command, such as wait with no
				// number, ends here and the loop goes on.
				Console.WriteLine(said + e.GetBaseException().Message);
			}
		}
	}

	public static string Run (string line) {
		said = "";
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return said;
		// The first object with the second word as its name, active or not.
		GameObject named = word.Length > 1 ? Engine.objects.Find(o => o.name == word[1]) : null;
		// Only move, send and show need the object; a bare show has one word and falls through to
		// the summary.
		if (!named && word.Length > 1 && new[] { "move", "send", "show" }.Contains(word[0])) return "no object " + word[1] + "\n";
		switch (word[0]) {
			case "wait":
				// Seconds become frames of 1/30 s: wait 0.1 runs 3 frames, wait 3.4 runs 102, and
				// zero or less runs none.
				for (int frame = (int)Math.Round(Number(word[1]) * 30); frame > 0; frame--) Frame();
				return said;
			case "key":
				// Set before the frame so that Input.GetKeyUp sees the key during it.
				Engine.keyUp = Enum.Parse<KeyCode>(word[1]);
				Frame();
				return said;
			case "click":
				// Set before the frame so a GUI.Button drawn in it can test whether the point lies
				// in its rectangle.
				Engine.click = new Vector2(Number(word[1]), Number(word[2]));
				Frame();
				return said;
			case "move":
				// No frame runs; triggers and pathfinding react on the next wait.
				named.transform.position = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
				return said;
			case "send":
				object arg = null;
				if (word.Length > 3) {
					// The type of the first parameter of the first MonoBehaviour method with that
					// name; if no component has one, First throws and Main reports it.
					Type type = named.GetComponents(typeof(MonoBehaviour)).Select(c => c.GetType().GetMethod(word[2])).First(m => m != null).GetParameters()[0].ParameterType;
					double number;
					// A number becomes that enum or numeric type, so RequestActionByID 1 passes
					// ActionTypes.Move; any other word names an object, or else the remaining
					// words form one string, as in ShowCustomPhrase Hello there.
					if (double.TryParse(word[3], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						arg = type.IsEnum ? Enum.ToObject(type, (int)number) : Convert.ChangeType(number, type);
					else arg = Engine.objects.Find(o => o.name == word[3]) ?? (object)string.Join(" ", word.Skip(3));
				}
				named.SendMessage(word[2], arg);
				return said;
			case "set":
				PlayerPrefs.SetInt(word[1], (int)Number(word[2]));
				return said;
			case "quality":
				QualitySettings.SetQualityLevel((int)Number(word[1]));
				return said;
			case "show":
				// Every object of that name gets a line, since pooled copies share their
				// template's name.
				if (named) return string.Concat(Engine.objects.Where(o => o.name == word[1]).Select(o =>
					$"{o.name} active {o.active} tag {o.tag} position {o.transform.position} heading {o.transform.rotation.heading:0.##}"
					+ (o.GetComponent(typeof(ParticleSystem)) is ParticleSystem p ? $" emitting {p.enableEmission}\n" : "\n")));
				// A bare show gives the clock, time scale, level, volume and quality, then one
				// line per draw call in Engine.drawn.
				return $"time {Time.time:0.##} scale {Time.timeScale} level {Application.loadedLevel} volume {AudioListener.volume} quality {QualitySettings.GetQualityLevel()}\n"
					+ string.Concat(Engine.drawn.Select(d => d + "\n"));
		}
		return "unknown command " + word[0] + "\n";
	}

	/// <summary>
	/// Invariant culture, so "0.1" parses the same under any locale.
	/// </summary>
	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// One frame of 1/30 s; an enemy's AI would call PathFinding each frame. A loaded level is built again,
	// but for level 1, the main menu.
	static void Frame () {
		Engine.Frame(1 / 30f);
		GameObject player = GameObject.Find("Player");
		// A copy is walked so calls that add or remove objects cannot break the loop.
		foreach (GameObject o in Engine.objects.ToArray())
			if (o.active && player) (o.GetComponent(typeof(Dynamic_PathFinding)) as Dynamic_PathFinding)?.PathFinding(player);
		// After a build the world empties when Application.LoadLevel has destroyed every object;
		// for any level but 1 the same level is built again.
		if (built && Engine.objects.Count == 0) {
			built = false;
			if (Application.loadedLevel == 1) said += "level 1 loaded: the main menu\n";
			else Build();
		}
	}

	/// <summary>
	/// Objects stand at height 0; a positive width also adds a box collider of width by 1 by depth,
	/// since Collider.bounds is taken from the scale.
	/// </summary>
	static GameObject Thing (string name, float x, float z, float width = 0, float depth = 0, bool trigger = false) {
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, 0, z);
		if (width > 0) {
			thing.transform.localScale = new Vector3(width, 1, depth);
			thing.AddComponent<Collider>().isTrigger = trigger;
		}
		return thing;
	}

	/// <summary>
	/// Inactive, so GameObject.Find and raycasts pass it by; it serves only as a source for copies.
	/// </summary>
	static GameObject Template (string name) {
		GameObject template = Thing(name, 0, 0);
		template.active = false;
		return template;
	}

	/// <summary>
	/// Templates keep their order as PoolManager.objects; the copies appear when the pool's Start
	/// runs.
	/// </summary>
	static PoolManager Pool (string name, float x, float z, params string[] templates) {
		PoolManager pool = Thing(name, x, z).AddComponent<PoolManager>();
		pool.objects = templates.Select(Template).ToArray();
		return pool;
	}

	static Texture Art (string name) { return new Texture { name = name }; }

	static AudioClip Sound (string name) { return new AudioClip { name = name }; }

	static Weapon Weapon (string name, float attackDistance) {
		Weapon weapon = Thing(name, 0, 0).AddComponent<Weapon>();
		weapon.attackDistance = attackDistance;
		weapon.weaponTrail = Thing(name + "Trail", 0, 0);
		return weapon;
	}

	public static void Build () {
		built = true;
		GameObject player = Thing("Player", 0, 0, 1, 1);
		player.tag = "Player";
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.inputManager = player.AddComponent<InputManager>();
		// One action per ActionTypes value, so RequestActionByID finds each type; activation
		// distances start at 0.
		controller.actions = Enum.GetValues<ActionTypes>().Select(t => new PlayerAction { actionType = t }).ToArray();
		player.AddComponent<CodeCard>();
		PlayerParameters parameters = player.AddComponent<PlayerParameters>();
		parameters.life = 65;
		player.AddComponent<AudioSource>();
		parameters.interactionSound = Sound("Click");
		parameters.deathSound = Sound("Scream");
		parameters.weapons = new[] { Weapon("Sword", 1.5f), Weapon("Axe", 2.5f) };
		parameters.shields = new[] { Thing("WoodShield", 0, 0), Thing("IronShield", 0, 0) };
		parameters.weaponLinkPoint = parameters.shieldLinkPoint = player.transform;
		parameters.equipmentPool = Pool("EquipmentPool", 0, 0, "Sword_pickup", "Axe_pickup", "WoodShield_pickup", "IronShield_pickup");
		parameters.pickupDemonstration = player.AddComponent<DemonstratePickup>();
		// Ten textures in the order DemonstratePickup expects: weapons 0 to 3, shields at ID plus
		// 4, then life, coin, key and map, so index 6 is Life.
		parameters.pickupDemonstration.demoTextures = "Sword Axe Weapon2 Weapon3 WoodShield IronShield Life Coin Key Map".Split(' ').Select(Art).ToArray();
		parameters.lifePickupDemoID = 6;
		parameters.bloodParticles = Template("Blood");
		parameters.dust = Thing("Dust", 0, 0).AddComponent<ParticleSystem>();
		parameters.guiBGTexture = Art("HudBack");
		parameters.lifeBarTexture = Art("LifeBar");
		parameters.expBarTexture = Art("ExpBar");
		parameters.coinGUITexture = Art("Coin");
		parameters.keyGUITexture = Art("Key");
		parameters.deathGUITexture = Art("Death");
		player.AddComponent<RangedWeapon>().weaponPool = Pool("ProjectilePool", 0, 1, "Arrow");

		// The cursor's 1 by 1 trigger starts at z 0, clear of the chest's box from z 2.5 to 3.5.
		GameObject cursor = Thing("Cursor", -6, 0, 1, 1, true);
		cursor.AddComponent<PlayerCursor>();
		cursor.AddComponent<Highlight>().highlightObject = Template("HighlightRing");
		Thing("Chest", -6, 3, 1, 1);

		GlobalMap map = Thing("GlobalMap", 0, 0, 40, 40, true).AddComponent<GlobalMap>();
		map.mapFragmentTemplate = Template("MapFragment");
		map.mapFragmentTemplate.AddComponent<Collider>().isTrigger = true;
		map.playerTransform = player.transform;
		map.mapBack = Art("MapBack");
		map.aTexture = Art("MapFragment");
		map.playerSign = Art("PlayerSign");
		map.buttonMap = Art("MapButton");
		map.closeButtonMap = Art("CloseMapButton");
		map.gameObject.AddComponent<AudioSource>();
		map.interactionSound = Sound("Page");

		Monolog monolog = Thing("Monolog", 0, 0).AddComponent<Monolog>();
		monolog.window = monolog.gameObject.AddComponent<MenuWindow>();
		// The one place phrases are written; the window starts disabled.
		monolog.window.Elements = new[] { new MenuElement { rect = new Rect(212, 600, 600, 40) } };
		monolog.window.enabled = false;
		monolog.phrases = new[] { "Where am I?", "A sign: the gate lies east.", "Something moves behind the wall." };
		monolog.gameObject.AddComponent<AudioSource>();
		monolog.interactionSound = Sound("Murmur");
		MonologTrigger sign = Thing("Sign", 0, -5, 2, 2, true).AddComponent<MonologTrigger>();
		sign.monologObject = monolog;
		sign.phraseID = 1;
		Thing("Exit", 10, 0, 2, 2, true).AddComponent<LoadLevelOnCollision>().loadLevelID = 2;

		EnemySpawner spawner = Thing("Spawner", -10, -10).AddComponent<EnemySpawner>();
		// One template per enemyNames name except the first; the copies wait at (-20, 0, -20), far
		// from the spawner.
		spawner.pool = Pool("EnemyPool", -20, -20, Enum.GetNames<enemyNames>().Skip(1).ToArray());
		spawner.randomizePosition = new Vector3(2, 0, 2);
		spawner.waves = new[] {
			new Wave { caption = "Zombies", timeBetweenSpawns = 1, waveDuration = 3, enemyName = enemyNames.Zombie },
			new Wave { caption = "Pause", timeBetweenSpawns = 1, waveDuration = 2, enemyName = enemyNames.NONE },
			new Wave { caption = "Skeletons", timeBetweenSpawns = 1, waveDuration = 3, enemyName = enemyNames.Skeleton } };

		// Spans z 4.5 to 5.5, between the enemy at z 10 and the player at the origin.
		Thing("Wall", 0, 5, 4, 1);
		Thing("Enemy", 0, 10, 1, 1).AddComponent<Dynamic_PathFinding>();
		Thing("Volume", 0, 0).AddComponent<SetVolume>();
		Thing("Shadow", 0, 0).AddComponent<Shadow>();
	}
}
