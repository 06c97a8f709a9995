using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test for each job the scripts do, each on a scene built on the engine stand-in. The engine's
// state is static, so all stay in this one class, whose tests xunit runs one at a time.
public class JobTests
{
	public JobTests()
	{
		// Engine state is static, so each test starts from an empty scene, empty prefs and a
		// centred joystick.
		SceneManager.LoadScene("test");
		PlayerPrefs.DeleteAll();
		CnInputManager.SetAxis("Vertical", 0);
	}

	static GameObject obj(float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		var g = new GameObject("obj");
		g.transform.position = new Vector3(x, y, z);
		g.transform.SetParent(parent);
		return g;
	}

	static void frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(seconds);
	}

	/// <summary>
	/// The unit direction to the target minus forward has a squared length under 1e-4, so the two
	/// directions differ by under 0.01.
	/// </summary>
	static bool facing(Transform who, Transform target) =>
		((target.position - who.position) * (1 / Vector3.Distance(target.position, who.position)) - who.forward).sqrMagnitude < 1e-4f;

	static string scene() => SceneManager.GetActiveScene().name;

	static GameStarter menu(params bool[] ticked)
	{
		var starter = obj().AddComponent<GameStarter>();
		starter.winCountText = obj().AddComponent<Text>();
		var missions = obj().AddComponent<selectMission>();
		foreach (var on in ticked) obj(parent: missions.transform).AddComponent<Toggle>().isOn = on;
		frames(1);
		return starter;
	}

	[Fact]
	public void MenuShowsBattlesWon()
	{
		Assert.Equal("TOTAL BATTELES WON: 0", menu().winCountText.text);
		// The first menu stores "won" when the key is missing.
		Assert.True(PlayerPrefs.HasKey("won"));
		PlayerPrefs.SetInt("won", 7);
		Assert.Equal("TOTAL BATTELES WON: 7", menu().winCountText.text);
	}

	[Fact]
	public void CampaignStaysBehindThePurchase()
	{
		var starter = menu();
		starter.SKUdoKupienia = "kampania";
		starter.sprawdzCzyKupiono();
		Assert.Equal("test", scene());
		starter.wlaczInAppAmazon = false;
		starter.sprawdzCzyKupiono();
		Assert.Equal("Prison Scene", scene());
	}

	[Fact]
	public void MultiplayerButtonLoadsMultiplayer()
	{
		menu().rozpocznijMultiplayer();
		Assert.Equal("Multiplayer", scene());
	}

	[Fact]
	public void SinglePlayerStoresTheFirstTickedMission()
	{
		menu(false, true, true).singlePlayer();
		Assert.Equal(1, PlayerPrefs.GetInt("cLvl"));
		Assert.Equal("Lvl1", scene());
		SceneManager.LoadScene("test");
		// With no mission ticked, cLvl is still 1.
		menu(false, false).singlePlayer();
		Assert.Equal(1, PlayerPrefs.GetInt("cLvl"));
		Assert.Equal("Lvl1", scene());
	}

	[Fact]
	public void StatsShowTheBattleAndPayForKills()
	{
		PlayerPrefs.SetInt("killedEnemies", 4);
		PlayerPrefs.SetInt("expGained", 120);
		PlayerPrefs.SetInt("coinsEarned", 30);
		PlayerPrefs.SetInt("coins", 5);
		var stats = obj().AddComponent<statsEnd>();
		stats.kwota = 25;
		stats.txt = Enumerable.Range(0, 4).Select(i => obj().AddComponent<Text>()).ToArray();
		frames(1);
		// The second text is left unset.
		Assert.Equal(new[] { "ENEMIES KILLED: 4", null, "EXP GAINED: 120", "COINS EARNED: 30" }, stats.txt.Select(t => t.text));
		// Coins are 5 + 4 kills × 25 (kwota) = 105. coinsEarned is only shown.
		Assert.Equal(105, PlayerPrefs.GetInt("coins"));
	}

	// The level: ground at y = 0, a camera facing -x, the player at height y.
	static mainCharacterCtrl player(float y = 0)
	{
		var dane = obj().AddComponent<globalData>();
		dane.ponizejPowierzchni = -10;
		dane.hpWartosc = 100;
		var camera = obj();
		camera.tag = "MainCamera";
		// The camera at the origin looks at (-1, 0, 0), so it faces -x. Forward on the joystick
		// moves the player that way.
		camera.AddComponent<Camera>().transform.LookAt(obj(-1).transform);
		obj(0, -0.5f).AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		var body = obj(0, y);
		body.AddComponent<CharacterController>();
		dane.animatorGlownejPostaci = body.AddComponent<Animator>();
		var ctrl = body.AddComponent<mainCharacterCtrl>();
		ctrl.skok = obj();
		frames(1);
		return ctrl;
	}

	static bool running() => globalData.dane.animatorGlownejPostaci.GetBool("biegnie");

	[Fact]
	public void PlayerRunsWithTheJoystick()
	{
		var counters = new[] { "expGained", "coinsEarned", "killedEnemies" };
		foreach (var key in counters) PlayerPrefs.SetInt(key, 9);
		var ctrl = player();
		// Starting the level zeroes the battle counters.
		Assert.All(counters, key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
		CnInputManager.SetAxis("Vertical", 1);
		frames(2);
		Assert.True(running());
		// Two frames of forward input move the player 0.5 along -x.
		Assert.Equal("(-0.50, 0.00, 0.00)", ctrl.transform.position.ToString());
		CnInputManager.SetAxis("Vertical", 0);
		frames(2);
		Assert.False(running());
		Assert.Equal("(-0.50, 0.00, 0.00)", ctrl.transform.position.ToString());
	}

	[Fact]
	public void JumpRisesFromTheGroundOnly()
	{
		var ctrl = player();
		ctrl.podskok();
		frames(5);
		var rising = ctrl.transform.position.y;
		frames(100);
		var top = ctrl.transform.position.y;
		// After 5 frames the player has risen at least 0.01, and the top is at least 1 higher.
		Assert.InRange(rising, 0.01f, top - 1);
		ctrl.podskok();
		frames(10);
		// A second jump in the air leaves the height unchanged.
		Assert.Equal(top, ctrl.transform.position.y);
	}

	[Fact]
	public void JetpackLiftsAndSwapsTheJumpButton()
	{
		var ctrl = player();
		ctrl.jetpack();
		frames(100);
		Assert.True(ctrl.transform.position.y > 1);
		Assert.False(ctrl.skok.activeSelf);
		CnInputManager.SetAxis("Vertical", 1);
		frames(2);
		Assert.True(running());
		// With the jetpack on, the joystick sets the run flag but does not move the player.
		Assert.Equal(0, ctrl.transform.position.x);
		ctrl.jetpack();
		Assert.True(ctrl.skok.activeSelf);
	}

	[Fact]
	public void FallingBelowTheSurfaceTakesAllHealth()
	{
		player(-20);
		Assert.Equal(0, globalData.dane.hpWartosc);
	}

	[Fact]
	public void GeneratorFillsFreeCellsInOrder()
	{
		var prefab = obj(0, -50);
		obj(0, -49.5f, 0, prefab.transform).AddComponent<BoxCollider>().gameObject.SetActive(false);
		obj(20, 1, -10).AddComponent<BoxCollider>();
		var gen = obj().AddComponent<generator>();
		gen.objects.Add(prefab);
		gen.objectsToCreate = 4;
		// On a 2 × 2 grid the cells sit 20 apart: x and z are 0 or 20.
		gen.sizeOfGrid.x = 2;
		gen.sizeOfGrid.z = 2;
		gen.randomize = false;
		frames(1);
		// Copies are found as the objects with a child, other than the prefab.
		var copies = Engine.objects.Where(g => g.transform.childCount > 0 && g != prefab).ToList();
		// Four were asked for, but three were placed, and (20, 0, 0) stays empty.
		Assert.Equal("(0.00, 0.00, 0.00) (0.00, 0.00, 20.00) (20.00, 0.00, 20.00)", string.Join(" ", copies.Select(g => g.transform.position)));
		Assert.All(copies, g => Assert.True(g.transform.GetChild(0).gameObject.activeSelf));
	}

	[Fact]
	public void FishSwimForwardAndTurn()
	{
		var school = obj().AddComponent<fishesCtrl>();
		obj(0, 0, 0, school.transform);
		obj(5, 0, 0, school.transform);
		// One frame of 1 s moves each fish 1 to 5 along z and turns it by 1° about y.
		frames(1, 1);
		for (int i = 0; i < 2; i++)
		{
			Assert.InRange(school.transform.GetChild(i).position.z, 1, 5);
			Assert.Equal(System.MathF.Sin(System.MathF.PI / 180), school.transform.GetChild(i).forward.x, 4);
		}
	}

	// The beach: a sea at z = 30 with two targets, and a civilians' group.
	static cywilsSwim sea(out Transform group)
	{
		var water = obj(0, 0, 30);
		water.tag = "sea";
		var box = water.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(60, 4, 20);
		obj(-20, 0, 30, water.transform);
		obj(20, 0, 30, water.transform);
		group = obj().AddComponent<galvevioCtrl>().transform;
		return water.AddComponent<cywilsSwim>();
	}

	static randomizeAnimatorSpeed civilian(float x, Transform group)
	{
		var c = obj(x, 0, 0, group);
		c.layer = 13;
		c.AddComponent<Animator>();
		c.AddComponent<Rigidbody>();
		var box = c.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1, 2, 1);
		return c.AddComponent<randomizeAnimatorSpeed>();
	}

	[Fact]
	public void CivilianLooksAtTheSea()
	{
		sea(out _);
		var c = civilian(0, null);
		frames(1);
		Assert.InRange(c.GetComponent<Animator>().speed, 1, 1.5f);
		Assert.True(c.lookingAtSea);
		c.transform.LookAt(obj(0, 0, -10).transform);
		frames(1);
		Assert.False(c.lookingAtSea);
	}

	[Fact]
	public void CiviliansWalkIntoTheSeaOneByOne()
	{
		var water = sea(out var group);
		civilian(0, group);
		civilian(3, group);
		frames(2);
		// After two frames, one civilian has left the group and walks toward the sea.
		Assert.Equal(1, group.childCount);
		var walker = Engine.objects.First(g => g.layer == 13 && g.transform.parent == null);
		Assert.True(walker.GetComponent<Animator>().GetBool("swim"));
		Assert.Equal("HumanoidWalk", walker.GetComponent<Animator>().playing);
		Assert.True(facing(walker.transform, water.transform));
		frames(4, 1);
		Assert.Equal(1, group.childCount);
		frames(7, 1);
		// Over the next 7 s the second civilian leaves as well.
		Assert.Equal(0, group.childCount);
	}

	[Fact]
	public void SwimmerEntersTheSeaOnceAndSwimsBetweenTargets()
	{
		var water = sea(out var group);
		// Both civilians face away from the sea at the start.
		civilian(0, group).transform.LookAt(obj(0, 0, -10).transform);
		var swimmer = civilian(10, null);
		swimmer.transform.LookAt(obj(10, 0, -10).transform);
		frames(2, 1);
		Assert.Equal(group.GetChild(0), water.cywilsInTheSea.Single());
		// (0, 0, 25) lies inside the sea box, which spans x -30..30 and z 20..40.
		swimmer.transform.position = new Vector3(0, 0, 25);
		frames(1);
		Assert.True(swimmer.swimming);
		Assert.Equal("swimAround", swimmer.GetComponent<Animator>().playing);
		Assert.True(swimmer.GetComponent<Rigidbody>().isKinematic);
		var targets = new[] { water.transform.GetChild(0), water.transform.GetChild(1) };
		var target = targets.Single(t => facing(swimmer.transform, t));
		swimmer.transform.position = new Vector3(0, 0, 0);
		frames(1);
		swimmer.transform.position = target.position + new Vector3(1, 0, 0);
		// A pick of the same target waits a frame and picks again.
		frames(40);
		// Leaving the water and coming back did not add the swimmer twice.
		Assert.Equal(new[] { group.GetChild(0), swimmer.transform }, water.cywilsInTheSea);
		var other = targets.Single(t => t != target);
		Assert.True(facing(swimmer.transform, other));
		// With one child left, the pick near the swimmer is the same one, frame after frame.
		target.SetParent(null);
		swimmer.transform.position = other.position + new Vector3(0, 0, 1);
		frames(2);
		Assert.True(facing(swimmer.transform, other));
	}
}
