// Does the engine's part for the scripts in src/: builds each scene in code, sets what the editor
// would set, presses the buttons, pushes the joystick, runs frames and prints what the scripts did.
using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

GameObject obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
{
	var g = new GameObject(name);
	g.transform.position = new Vector3(x, y, z);
	// SetParent keeps the world position, so the coordinates given here are world coordinates,
	// also for a child.
	g.transform.SetParent(parent);
	return g;
}
void run(int frames)
{
	// At 0.02 s a frame, run(50) is one second of game time.
	for (int i = 0; i < frames; i++) Engine.Frame(0.02f);
}
void show(string what) => Console.WriteLine($"{what} (scene {SceneManager.GetActiveScene().name})");
GameStarter menu()
{
	SceneManager.LoadScene("Menu");
	var starter = obj("menu").AddComponent<GameStarter>();
	starter.SKUdoKupienia = "kampania";
	starter.winCountText = obj("wygrane").AddComponent<Text>();
	var misje = obj("misje").AddComponent<selectMission>();
	// Only the middle toggle of three is ticked.
	for (int i = 0; i < 3; i++) obj("misja" + i, parent: misje.transform).AddComponent<Toggle>().isOn = i == 1;
	run(1);
	show(starter.winCountText.text);
	return starter;
}

var starter = menu();
// With wlaczInAppAmazon left as it is, the scene stays Menu, as the test for the purchase shows.
starter.sprawdzCzyKupiono();
show("campaign, item not bought");
starter.rozpocznijMultiplayer();
show("multiplayer");
// Multiplayer loaded another scene and destroyed the first menu, so a second menu is built for the
// single-player button.
menu().singlePlayer();
show("single player, mission ticked: " + PlayerPrefs.GetInt("cLvl"));

// No scene is loaded here, so the level is built in the scene singlePlayer loaded.
var dane = obj("globalData").AddComponent<globalData>();
dane.ponizejPowierzchni = -10;
dane.hpWartosc = 100;
obj("kamera", 0, 5, -10).AddComponent<Camera>().gameObject.tag = "MainCamera";
// The ground's top is at y = 0, where the player stands. The isGrounded ray runs from y = 0.1 down
// to y = -0.1 and meets it.
obj("ziemia", -100, -0.5f, -100).AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
var gracz = obj("gracz", -100, 0, -100);
gracz.AddComponent<CharacterController>();
dane.animatorGlownejPostaci = gracz.AddComponent<Animator>();
var ctrl = gracz.AddComponent<mainCharacterCtrl>();
ctrl.skok = obj("skok");
var drzewo = obj("drzewo", 0, -50, 0);
// The prefab lies far below the level. Its collider is inactive, so rays pass it by.
obj("widok", 0, -49.5f, 0, drzewo.transform).AddComponent<BoxCollider>().gameObject.SetActive(false);
obj("skala", 0, 1, 20).AddComponent<BoxCollider>();
var gen = obj("generator").AddComponent<generator>();
gen.objects.Add(drzewo);
gen.objectsToCreate = 5;
gen.randomize = false;
void player(string what) => show($"{what}: player at {gracz.transform.position}, biegnie {dane.animatorGlownejPostaci.GetBool("biegnie")}, jump button {ctrl.skok.activeSelf}, hp {dane.hpWartosc}");
CnInputManager.SetAxis("Vertical", 1);
run(50);
show("trees, a rock on cell 0,20: " + string.Join(" ", Engine.objects.Where(g => g.name == "drzewo" && g != drzewo).Select(g => g.transform.position)));
player("joystick pushed 1 s");
CnInputManager.SetAxis("Vertical", 0);
ctrl.podskok();
run(50);
player("jump");
ctrl.jetpack();
run(50);
player("jetpack on");
ctrl.jetpack();
// y = -20 is below ponizejPowierzchni (-10), so the next frame takes all health.
gracz.transform.position = new Vector3(-100, -20, -100);
run(1);
player("jetpack off, fallen below the surface");

SceneManager.LoadScene("Stats");
PlayerPrefs.SetInt("killedEnemies", 4);
PlayerPrefs.SetInt("expGained", 120);
PlayerPrefs.SetInt("coinsEarned", 100);
var stats = obj("stats").AddComponent<statsEnd>();
stats.kwota = 25;
stats.txt = Enumerable.Range(0, 4).Select(i => obj("txt" + i).AddComponent<Text>()).ToArray();
run(1);
show(string.Join(", ", stats.txt.Select(t => t.text)) + ", coins " + PlayerPrefs.GetInt("coins"));

SceneManager.LoadScene("Beach");
var morze = obj("morze", 0, 0, 30);
morze.tag = "sea";
var woda = morze.AddComponent<BoxCollider>();
woda.isTrigger = true;
woda.size = new Vector3(60, 4, 20);
obj("cel0", -20, 0, 30, morze.transform);
obj("cel1", 20, 0, 30, morze.transform);
var swim = morze.AddComponent<cywilsSwim>();
var grupa = obj("grupa").AddComponent<galvevioCtrl>();
var ryby = obj("ryby", 0, -1, 30).AddComponent<fishesCtrl>();
obj("ryba", 0, -1, 30, ryby.transform);
var cywile = Enumerable.Range(0, 3).Select(i => obj("cywil" + i, i * 3, 0, 0, grupa.transform)).ToList();
foreach (var c in cywile)
{
	c.layer = 13;
	c.AddComponent<Animator>();
	c.AddComponent<Rigidbody>();
	var b = c.AddComponent<BoxCollider>();
	b.center = new Vector3(0, 1, 0);
	b.size = new Vector3(1, 2, 1);
	c.AddComponent<randomizeAnimatorSpeed>();
}
// 1500 frames of 0.02 s is 30 s.
for (int i = 0; i < 1500; i++)
{
	run(1);
	// The walk and swim animations' root motion carries a civilian forward.
	foreach (var c in cywile.Where(c => c.GetComponent<Animator>().GetBool("swim"))) c.transform.position += c.transform.forward * 0.04f;
}
foreach (var a in cywile.Select(c => c.GetComponent<Animator>()))
	show($"{a.name}: speed {a.speed:0.00}, swim {a.GetBool("swim")}, playing {a.playing}, at {a.transform.position}");
show($"in the sea: {string.Join(" ", swim.cywilsInTheSea.Select(t => t.name))}; fish at {ryby.transform.GetChild(0).position}");
