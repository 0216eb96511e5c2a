/*
 * Plays scripted scenarios on the example level through Program.Run and checks the text that show
 * prints. The constructor empties the world with LoadLevel(0), builds the level again and runs
 * three frames before any check. The helpers read show output, counting objects in a state or
 * taking a heading, and each fact drives frames with wait, key and click and calls script methods
 * with send.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's level and drives it as the typed commands do.
public class LevelTests {
	public LevelTests () {
		// Destroys whatever an earlier test left and sets the level back to 0.
		Application.LoadLevel(0);
		Program.Build();
		Run("wait 0.1");
	}

	static string Run (params string[] lines) { return string.Concat(lines.Select(Program.Run)); }

	/// <summary>
	/// Regex.Escape keeps the brackets of names such as MapFragment(Clone) literal; the count is of
	/// lines reading the name followed by the state, such as "Zombie active True".
	/// </summary>
	static int Count (string name, string state) { return Regex.Matches(Run("show " + name), Regex.Escape(name + " " + state)).Count; }

	/// <summary>
	/// Only the first match is read, so for a shared name the first object's heading counts.
	/// </summary>
	static float Heading (string name) { return float.Parse(Regex.Match(Run("show " + name), @"heading (\S+)").Groups[1].Value); }

	static PlayerController Controller () { return (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController)); }

	[Fact]
	public void PathFindingFacesTheTargetAndTurnsFromAWallAhead () {
		// From (0, 0, 10) toward the player at the origin, atan2(0, -10) gives a heading of 180.
		Assert.Equal(180, Heading("Enemy"));
		// At z 7 the wall at z 5 blocks the way, and half a second later the enemy is expected to
		// have turned 45 degrees off the direct heading, to two decimal places.
		Run("move Enemy 0 0 7", "wait 0.5");
		Assert.Equal(45, System.Math.Abs(Heading("Enemy") - 180), 2);
	}

	[Fact]
	public void PathFindingFlipsItsTurningSideAfterTimeToDirectionChange () {
		// The turning side is the sign of the heading minus 180; it must change between 2 s and 12
		// s.
		Run("move Enemy 0 0 7", "wait 2");
		float before = Heading("Enemy") - 180;
		Run("wait 10");
		Assert.True(before * (Heading("Enemy") - 180) < 0);
	}

	[Fact]
	public void EnemyWavesTakeTheirKindFromThePoolNearTheSpawner () {
		// Wait 3.4 runs 102 frames; the randomizePosition of (2, 0, 2) around the spawner at (-10,
		// -10) bounds each placed zombie to -12 to -8 on both axes.
		MatchCollection placed = Regex.Matches(Run("wait 3.4", "show Zombie"), @"Zombie active True tag Untagged position \((\S+), 0, (\S+)\)");
		Assert.Equal(2, placed.Count);
		Assert.All(placed, m => Assert.InRange(float.Parse(m.Groups[1].Value), -12, -8));
		Assert.All(placed, m => Assert.InRange(float.Parse(m.Groups[2].Value), -12, -8));
	}

	[Fact]
	public void ThePauseWaveTakesNothingAndTheWavesWrapToTheFirst () {
		// The waves last 3, 2 and 3 seconds, so at 4.4 s the pause holds: still two zombies and no
		// skeletons.
		Run("wait 4.4");
		Assert.Equal(2, Count("Zombie", "active True"));
		Assert.Equal(0, Count("Skeleton", "active True"));
		// At 10.4 s the schedule has wrapped to zombies again, doubling them to four, after two
		// skeletons.
		Run("wait 6");
		Assert.Equal(4, Count("Zombie", "active True"));
		Assert.Equal(2, Count("Skeleton", "active True"));
	}

	[Fact]
	public void TheMapOpensPausedWithUncoveredFragmentsAndThePlayerSign () {
		// The expected fragment at (-18, 0, -18) lies 2 units in from the corner of the 40 by 40
		// map.
		Assert.Contains("MapFragment(Clone) active True tag Untagged position (-18, 0, -18)", Run("show MapFragment(Clone)"));
		Assert.Equal(100, Count("MapFragment(Clone)", "active True"));
		// Key M opens the map and time scale 0 pauses the game; the background rectangle is
		// centred on the 1024 by 768 screen, since 152 + 720 / 2 = 512 and 9 + 750 / 2 = 384.
		string shown = Run("move Player 5 0 0", "key M", "show");
		Assert.Contains("scale 0", shown);
		Assert.Contains("texture (152, 9, 720, 750) MapBack", shown);
		Assert.Contains("texture (579, 376, 16, 16) PlayerSign", shown);
		// Covered fragments are not drawn until UncoverMap runs.
		Assert.DoesNotContain("MapFragment (", shown);
		Assert.Equal(100, Regex.Matches(Run("send GlobalMap UncoverMap", "wait 0.1", "show"), @"MapFragment \(").Count);
		// The click at (950, 10) is expected to hit the close button and bring time scale back to
		// 1.
		Assert.Contains("scale 1", Run("click 950 10", "show"));
	}

	[Fact]
	public void TheHighlightFollowsWhatTheCursorTouches () {
		// Cursor at z 2.5 spans 2 to 3 and touches the chest's box from 2.5 to 3.5, so the ring
		// moves to the chest; back at z 0 there is no overlap and the ring hides.
		Assert.Contains("HighlightRing active True tag Untagged position (-6, 0, 3)", Run("move Cursor -6 0 2.5", "wait 0.1", "show HighlightRing"));
		Assert.Contains("HighlightRing active False", Run("move Cursor -6 0 0", "wait 0.1", "show HighlightRing"));
	}

	[Fact]
	public void OnlyThePlayerAtTheExitLoadsTheNextLevel () {
		// Only the player triggers the load; the level is then rebuilt with the player back at the
		// origin.
		Assert.Contains("level 0", Run("move Enemy 10 0 0", "wait 0.1", "show"));
		Assert.Contains("level 2", Run("move Player 10 0 0", "wait 0.1", "show"));
		Assert.Contains("Player active True tag Player position (0, 0, 0)", Run("show Player"));
	}

	[Fact]
	public void AMonologPhraseShowsForItsTimeWithItsSound () {
		// Phrase 2 is the third of the list; the label shows for under 1 s.
		Assert.Contains("sound Murmur", Run("send Monolog ShowPhrase 2", "show"));
		Assert.Contains("label (212, 600, 600, 40) Something moves behind the wall.", Run("wait 0.1", "show"));
		Assert.DoesNotContain("label (212", Run("wait 1", "show"));
		// The send joins "Hello there" into one string argument.
		Assert.Contains("label (212, 600, 600, 40) Hello there", Run("send Monolog ShowCustomPhrase Hello there", "wait 0.1", "show"));
		Assert.Contains("Something moves", Run("send Monolog ShowLastPhrase", "wait 0.1", "show"));
	}

	[Fact]
	public void APhraseIdPastThePhrasesShowsNothing () {
		// ID 3 is past the three phrases, numbered 0 to 2, so no sound plays and no label appears.
		Assert.DoesNotContain("sound", Run("send Monolog ShowPhrase 3", "show"));
		Assert.DoesNotContain("label (212", Run("wait 0.1", "show"));
	}

	[Fact]
	public void ThePlayerAtTheSignShowsItsPhraseOnce () {
		Assert.Contains("A sign: the gate lies east.", Run("move Player 0 0 -5", "wait 0.1", "show"));
		// After firing once the sign no longer exists.
		Assert.Equal("no object Sign\n", Run("show Sign"));
	}

	[Fact]
	public void PickupsHealCountAndUncoverWithTheirDemonstration () {
		// The life bar is 2 pixels per point: 65 - 30 + 20 = 55 gives 110; the Life demonstration
		// is centred, (1024 - 128) / 2 = 448 and (768 - 128) / 2 = 320.
		string shown = Run("send Player ApplyDamage 30", "send Player Heal 20", "wait 0.1", "show");
		Assert.Contains("texture (68, 31, 110, 9) LifeBar", shown);
		Assert.Contains("texture (448, 320, 128, 128) Life\n", shown);
		Assert.Contains("label (0, 90, 70, 40) x 1 Coin", Run("send Player IncEXP 145", "wait 0.1", "show"));
		Assert.Contains("label (0, 130, 70, 40) x 1/5 Key", Run("send Player IncKey 1", "wait 0.1", "show"));
		Assert.Contains("texture (448, 320, 128, 128) Map\n", Run("send Player UncoverMap 1", "wait 0.1", "show"));
		Assert.Equal(100, Regex.Matches(Run("key M", "show"), @"MapFragment \(").Count);
	}

	[Fact]
	public void OneHundredFortyFiveExpMakeOneCoin () {
		// The exp bar is 1 pixel per point, 140 wide at 140; adding 10 passes 145, making a coin
		// and drawing the bar at width 0.
		string shown = Run("send Player IncEXP 140", "wait 0.1", "show");
		Assert.Contains("texture (68, 49, 140, 9) ExpBar", shown);
		Assert.DoesNotContain("Coin", shown);
		shown = Run("send Player IncEXP 10", "wait 0.1", "show");
		Assert.Contains("texture (68, 49, 0, 9) ExpBar", shown);
		Assert.Contains("label (0, 90, 70, 40) x 1 Coin", shown);
	}

	[Fact]
	public void ChangingEquipmentShowsTheNewItemAndDropsTheOld () {
		Assert.Contains("texture (448, 320, 128, 128) Axe\n", Run("send Player ChangeWeapon 1", "wait 0.1", "show"));
		PlayerController controller = Controller();
		// The attack action's reach takes the axe's 2.5.
		Assert.Equal(2.5f, controller.actions[controller.GetActionIndexByID(ActionTypes.Attack)].activationDistance);
		Run("move Player 3 0 3", "send Player ChangeWeapon 0", "wait 0.1");
		Assert.Contains("Sword active True", Run("show Sword"));
		Assert.Contains("Axe active False", Run("show Axe"));
		// The dropped item appears at the player's position with the pickup tag.
		Assert.Contains("Axe_pickup active True tag pickup position (3, 0, 3)", Run("show Axe_pickup"));
	}

	[Fact]
	public void ItemZeroIsNeverDropped () {
		Run("send Player ChangeShield 1", "send Player ChangeWeapon 1", "wait 0.1");
		Assert.Contains("IronShield active True", Run("show IronShield"));
		// Items 0, the wood shield and the sword, leave no pickup when replaced.
		Assert.Equal(0, Count("WoodShield_pickup", "active True") + Count("Sword_pickup", "active True"));
	}

	[Fact]
	public void DamageIsDividedByTheShieldAndABlowAtTheLifeLeftKills () {
		// With shield 1 a blow of 30 costs 15: the bar falls from 130 to 100, life 50.
		Assert.Contains("texture (68, 31, 100, 9) LifeBar", Run("send Player ChangeShield 1", "send Player ApplyDamage 30", "wait 0.1", "show"));
		PlayerController controller = Controller();
		Assert.Equal(ActionTypes.Hit, controller.playerDirector.currentAction.actionType);
		// A blow of 50 meets the 50 left and kills: Die disables the controller and the player
		// loses its tag.
		Assert.Contains("sound Scream", Run("send Player ApplyDamage 50", "show"));
		Assert.Equal(ActionTypes.Die, controller.playerDirector.currentAction.actionType);
		Assert.False(controller.enabled);
		Assert.Contains("Player active True tag Untagged", Run("show Player"));
	}

	[Fact]
	public void WithoutCoinsTheDeathScreenOffersToTryAgain () {
		// The death screen is expected between 1.9 and 2.1 s after dying.
		Assert.DoesNotContain("YOU ARE DEAD!", Run("send Player ApplyDamage 65", "wait 1.9", "show"));
		string shown = Run("wait 0.2", "show");
		Assert.Contains("button (256, 526, 256, 50) TRY AGAIN", shown);
		Assert.DoesNotContain("RESSURECT", shown);
		// The click at (300, 530) lies in the button at (256, 526, 256, 50); life comes back full
		// at 130.
		Assert.Contains("texture (68, 31, 130, 9) LifeBar", Run("click 300 530", "wait 0.1", "show"));
		Assert.Contains("Player active True tag Player", Run("show Player"));
	}

	[Fact]
	public void WithCoinsTheDeadResurrectOrGoToTheMainMenu () {
		// With coins the fatal blow plays no scream.
		Assert.DoesNotContain("sound Scream", Run("send Player IncCoins 2", "send Player ApplyDamage 70", "show"));
		Assert.Contains("button (256, 526, 256, 50) RESSURECT", Run("wait 2.1", "show"));
		string shown = Run("click 300 530", "wait 0.1", "show");
		Assert.Contains("texture (68, 31, 130, 9) LifeBar", shown);
		// Resurrecting spends one of the two coins.
		Assert.Contains("label (0, 90, 70, 40) x 1 Coin", shown);
		Assert.Contains("Player active True tag Player", Run("show Player"));
		Assert.True(Controller().enabled);
		Assert.Equal(ActionTypes.Idle, Controller().playerDirector.currentAction.actionType);
		// The click at (600, 530) misses the resurrect button, which ends at x 512, and reaches
		// the main menu, level 1, which is not rebuilt.
		Assert.Contains("level 1 loaded: the main menu", Run("send Player ApplyDamage 70", "wait 2.1", "click 600 530"));
	}

	[Fact]
	public void TheHudDrawsItsBackgroundAndBarsAndNoCountsAtZero () {
		string shown = Run("show");
		Assert.Contains("texture (0, 2, 256, 100) HudBack", shown);
		Assert.Contains("texture (68, 31, 130, 9) LifeBar", shown);
		Assert.Contains("texture (68, 49, 0, 9) ExpBar", shown);
		// With no coins or keys the HUD writes no labels.
		Assert.DoesNotContain("label", shown);
	}

	[Fact]
	public void DustFollowsMovingAndTheTrailFollowsAttacking () {
		// Numbers pass as ActionTypes values: 1 is Move, 2 is Attack.
		Assert.Contains("emitting True", Run("send Player RequestActionByID 1", "wait 0.1", "show Dust"));
		Assert.Contains("SwordTrail active False", Run("show SwordTrail"));
		Assert.Contains("emitting False", Run("send Player RequestActionByID 2", "wait 0.1", "show Dust"));
		Assert.Contains("SwordTrail active True", Run("show SwordTrail"));
	}

	[Fact]
	public void ARangedAttackTakesObjectZeroAtThePool () {
		// The arrow is taken from the pool at (0, 0, 1).
		Assert.Contains("Arrow active True tag Untagged position (0, 0, 1)", Run("send Player RangedAttack", "show Arrow"));
		Assert.Equal(1, Count("Arrow", "active True"));
	}

	[Fact]
	public void ASavedMasterVolumeSetsTheListenerAtStart () {
		// The saved 40 is read when the rebuilt level starts after the exit, giving volume 0.4.
		Assert.Contains("volume 0.4", Run("set MasterVolume 40", "move Player 10 0 0", "wait 0.2", "show"));
	}

	[Fact]
	public void TheShadowGoesAtQualityTwoAndAbove () {
		Assert.Contains("Shadow active True", Run("quality 1", "wait 0.1", "show Shadow"));
		Assert.Contains("Shadow active False", Run("quality 2", "wait 0.1", "show Shadow"));
		// The quality level is static and would otherwise carry into later tests.
		Run("quality 0");
	}

	[Fact]
	public void GizmosDrawEachColliderBoxInItsColour () {
		// Each gizmo draws its collider's box: the map red as a wire cube, the exit blue and the
		// sign green at half alpha.
		string shown = Run("send GlobalMap OnDrawGizmos", "send Exit OnDrawGizmos", "send Sign OnDrawGizmos", "show");
		Assert.Contains("wire cube (0, 0, 0) (40, 1, 40) RGBA(1, 0, 0, 1)", shown);
		Assert.Contains("cube (10, 0, 0) (2, 1, 2) RGBA(0, 0, 1, 0.5)", shown);
		Assert.Contains("cube (0, 0, -5) (2, 1, 2) RGBA(0, 1, 0, 0.5)", shown);
	}
}
