// The engine's part: the hunt scenes "Level1" to "Level50" and "Challenge1" to "Challenge20",
// built in code. The number picks the variant: 1, 6, 11... the tutorial deer; 2, 7... a timed
// head-shot level; 3, 8... snow with a bear that attacks; 4, 9... a stampede; 5, 10... a
// crocodile whose route crosses water. The player stands at the origin looking along +z.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void RegisterHunts()
	{
		// Copying n into k gives each lambda its own number, because a C# for-loop variable is
		// shared by all iterations. Without the copy, every scene would build Hunt(51) or
		// Hunt(21). Challenge scenes call the same Hunt, so "Challenge3" builds the same variant
		// as "Level3".
		for (int n = 1; n <= 50; n++) { int k = n; Engine.AddScene("Level" + k, () => Hunt(k)); }
		for (int n = 1; n <= 20; n++) { int k = n; Engine.AddScene("Challenge" + k, () => Hunt(k)); }
	}

	/// <summary>
	/// Builds a transition to the named state. Each (name, value) pair requires that bool parameter
	/// to hold that value, and a repeated name keeps the last value given.
	/// </summary>
	static AnimatorTransition To(string state, bool atEnd = false, params (string, bool)[] conditions)
	{
		var t = new AnimatorTransition { to = state, atEnd = atEnd };
		foreach (var c in conditions) t.conditions[c.Item1] = c.Item2;
		return t;
	}

	/// <summary>
	/// Copies the given transitions into a new list so callers can append more later, as
	/// AnimalController does for Idle0, Sit and Walk0.
	/// </summary>
	static AnimatorState State(string name, float length, bool loop, params AnimatorTransition[] transitions)
	{
		return new AnimatorState { name = name, length = length, loop = loop, transitions = new List<AnimatorTransition>(transitions) };
	}

	/// <summary>
	/// Appends (time, event name) pairs to the state and returns the same state, so it chains after
	/// State(...).
	/// </summary>
	static AnimatorState Events(this AnimatorState s, params (float, string)[] events)
	{
		foreach (var e in events) s.events.Add(new KeyValuePair<float, string>(e.Item1, e.Item2));
		return s;
	}

	/// <summary>The gun's controller: shooting, reloading, zooming and the shake of a bite.</summary>
	static RuntimeAnimatorController GunController()
	{
		var c = new RuntimeAnimatorController { name = "Gun" };
		// Idle leaves for Shoot or Zoom when that bool is true. Zoomed states are left only
		// through Unzoom.
		c.states.Add(State("Idle", 1f, true, To("Shoot", false, ("Shoot", true)), To("Zoom", false, ("Zoom", true))));
		// After a shot, the Reload transition is listed before the unconditional return to Idle.
		// Both are built with atEnd set.
		c.states.Add(State("Shoot", 0.5f, false, To("Reload", true, ("Reload", true)), To("Idle", true)).Events((0.1f, "EndShoot"), (0.4f, "AllowShootTimed")));
		c.states.Add(State("Reload", 1.5f, false, To("Idle", true)).Events((0.1f, "PlayReloadSound"), (1.3f, "AllowShoot"), (1.4f, "AllowShootTimed")));
		c.states.Add(State("Zoom", 0.4f, false, To("ZoomIdle", true)).Events((0.35f, "ToggleGunVisibility")));
		// ZoomIdle leaves for Unzoom once the "Zoom" bool goes false, not when some other bool
		// turns true.
		c.states.Add(State("ZoomIdle", 1f, true, To("ZoomShoot", false, ("ZoomShoot", true)), To("Unzoom", false, ("Zoom", false))));
		c.states.Add(State("ZoomShoot", 0.5f, false, To("ZoomIdle", true)).Events((0.1f, "EndShoot"), (0.4f, "AllowShootTimed")));
		// Unzoom ends the same way Shoot does, going to Reload if the Reload bool is set and
		// otherwise to Idle.
		c.states.Add(State("Unzoom", 0.4f, false, To("Reload", true, ("Reload", true)), To("Idle", true)).Events((0.1f, "ToggleGunVisibility"), (0.35f, "AllowShootTimed")));
		c.states.Add(State("Shake", 1f, true));
		// From any state, the "Shake" bool switches to the looping Shake state, which has no
		// transitions of its own.
		c.anyState.Add(To("Shake", false, ("Shake", true)));
		// One GunAnimatorState object is shared by every state, so any data it keeps is common to
		// all of them.
		var behaviour = new GunAnimatorState();
		foreach (AnimatorState s in c.states) s.behaviours.Add(behaviour);
		return c;
	}

	/// <summary>The animal's controller: idle, sit and walk, the check before running, swimming, the attack and death.</summary>
	static RuntimeAnimatorController AnimalController()
	{
		var c = new RuntimeAnimatorController { name = "Animal" };
		// A Func rather than an array, so each of the three resting states gets its own new
		// transition objects for Check, Run and Swim.
		Func<AnimatorTransition[]> wake = () => new[] { To("Check", false, ("Check", true)), To("Run", false, ("Run", true)), To("Swim", false, ("Swim", true)) };
		// The PlayWalkAnimation event is placed at 2f, which equals the state's length of 2, so it
		// comes at the end of each loop. Sit does the same at 3.
		var idle = State("Idle0", 2f, true).Events((2f, "PlayWalkAnimation"));
		idle.transitions.AddRange(wake());
		idle.transitions.Add(To("Walk0", false, ("Walk0", true)));
		// Sit is entered through the "Idle1" bool; there is no state named Idle1.
		idle.transitions.Add(To("Sit", false, ("Idle1", true)));
		var sit = State("Sit", 3f, true).Events((3f, "PlayWalkAnimation"));
		sit.transitions.AddRange(wake());
		sit.transitions.Add(To("Walk0", false, ("Walk0", true)));
		// Going back from Sit to Idle0 needs "Idle1" false and "Idle0" true together.
		sit.transitions.Add(To("Idle0", false, ("Idle1", false), ("Idle0", true)));
		var walk = State("Walk0", 1f, true);
		walk.transitions.AddRange(wake());
		// When "Walk0" turns false, the walk goes to Sit if "Idle1" is set. The Sit transition
		// comes first in the list, and the Idle0 transition after it has no other condition.
		walk.transitions.Add(To("Sit", false, ("Walk0", false), ("Idle1", true)));
		walk.transitions.Add(To("Idle0", false, ("Walk0", false)));
		c.states.Add(idle);
		c.states.Add(sit);
		c.states.Add(walk);
		// Check does not loop: it plays for 1.5 units and then goes to Run, with the check sound
		// at 0.1.
		c.states.Add(State("Check", 1.5f, false, To("Run", true)).Events((0.1f, "PlayCheckSound")));
		// Run returns to Idle0 only when both "Run" and "Check" are false, so a Check still set
		// keeps the animal running.
		c.states.Add(State("Run", 0.8f, true, To("Swim", false, ("Swim", true)), To("Idle0", false, ("Run", false), ("Check", false))));
		// Each way out of Swim requires "Swim" false. It then picks Run if "Run" or "Check" is
		// set, Walk0 if "Walk0" is set, and Idle0 otherwise.
		c.states.Add(State("Swim", 1f, true, To("Run", false, ("Swim", false), ("Run", true)), To("Run", false, ("Swim", false), ("Check", true)),
			To("Walk0", false, ("Swim", false), ("Walk0", true)), To("Idle0", false, ("Swim", false))));
		// Attack and Die have no outgoing transitions. They are reached only through the anyState
		// entries below.
		c.states.Add(State("Attack", 1f, false).Events((0.3f, "PlayAttackSound")));
		c.states.Add(State("Die", 2f, false));
		// The Die entry is added to anyState before the Attack entry.
		c.anyState.Add(To("Die", false, ("Die", true)));
		c.anyState.Add(To("Attack", false, ("Attack", true)));
		// As with the gun, one AnimalAnimator object is attached to every state.
		var behaviour = new AnimalAnimator();
		foreach (AnimatorState s in c.states) s.behaviours.Add(behaviour);
		return c;
	}

	/// <summary>
	/// A root-level object at ground height (y = 0). It is used for spawn, walk, run and stampede
	/// points.
	/// </summary>
	static Transform Point(string name, float x, float z)
	{
		Transform t = Build.Obj(name).transform;
		t.position = new Vector3(x, 0, z);
		return t;
	}

	/// <summary>
	/// Adds a sphere collider child that is named and tagged with the same word, centred y units up
	/// the root's vertical axis. Session reports this tag under "aim", for example "Deer Head".
	/// </summary>
	static void Collider(Transform parent, string tag, float y, float radius)
	{
		// Passing tag as the object's name makes the child's name match its tag.
		GameObject go = Build.Obj(tag, parent, typeof(SphereCollider));
		go.tag = tag;
		go.transform.localPosition = new Vector3(0, y, 0);
		var c = go.GetComponent<SphereCollider>();
		c.radius = radius;
	}

	/// <summary>An animal: AnimalAI on the root, the model with its Animator first, then colliders on the body's axis.</summary>
	static AnimalAI Animal(string name, Vector3 position, float yaw, RuntimeAnimatorController controller)
	{
		// The root carries the AI, the attack, navigation and sound, so these scripts can be
		// fetched from the animal's root.
		GameObject root = Build.Obj(name, null, typeof(AnimalAI), typeof(AnimalAttack), typeof(NavMeshAgent), typeof(AudioSource));
		root.transform.position = position;
		root.transform.eulerAngles = new Vector3(0, yaw, 0);
		// The Animator sits on the "Model" child, not the root. Session names the animal by
		// anim.transform.root, so state changes print as "Deer enters Run".
		GameObject model = Build.Obj("Model", root.transform, typeof(Animator), typeof(AnimalAnimationEvents));
		model.GetComponent<Animator>().runtimeAnimatorController = controller;
		// Hit zones stacked up the axis: head 2.7 (r 0.3), neck 2.25 (r 0.15), body and lung both
		// at 1.5 with lung the smaller sphere (0.3 inside 0.6), and leg 0.5.
		Collider(root.transform, "Head", 2.7f, 0.3f);
		Collider(root.transform, "Neck", 2.25f, 0.15f);
		Collider(root.transform, "Body", 1.5f, 0.6f);
		Collider(root.transform, "Lung", 1.5f, 0.3f);
		Collider(root.transform, "Leg", 0.5f, 0.3f);
		var ai = root.GetComponent<AnimalAI>();
		ai.idleAnims = 2;
		// Blood and the ragdoll are turned into prefabs; the ragdoll's Rigidbody gets mass 100.
		ai.blood = Engine.MakePrefab(Build.Obj("Blood"));
		ai.ragdoll = Engine.MakePrefab(Build.Obj(name + "Ragdoll", null, typeof(Rigidbody)));
		ai.ragdoll.GetComponent<Rigidbody>().mass = 100f;
		// Runs after the explicit assignments, and Fill skips fields that already have a value.
		// Only the AI's still-empty public fields get new root-level objects.
		Build.Fill(ai, null);
		return ai;
	}

	/// <summary>A gun prefab: GunControl and its Animator on the root, the arms with the camera under them.</summary>
	static GameObject Gun(string name, float minFOV, bool hideWhileZoom, bool heat, GameObject bullet, GameObject particle)
	{
		// GunControl, PlayerMove, sound and the gun Animator all share one root. GunController()
		// builds a new controller for each gun.
		GameObject root = Build.Obj(name, null, typeof(GunControl), typeof(PlayerMove), typeof(AudioSource), typeof(Animator));
		root.GetComponent<Animator>().runtimeAnimatorController = GunController();
		var gun = root.GetComponent<GunControl>();
		// The camera is a child of the arms, 1.5 up, so aiming the arms also turns the view.
		gun.arms = Build.Obj("Arms", root.transform).transform;
		gun.arms.localPosition = new Vector3(0, 1.5f, 0);
		GameObject cam = Build.Obj("MainCamera", gun.arms, typeof(Camera));
		cam.tag = "MainCamera";
		gun.mainCamera = cam.GetComponent<Camera>();
		// A heat camera is made only when heat is true. Of the four guns Hunt builds, only
		// SpecialSniper passes true.
		if (heat) gun.heatCamera = Build.Obj("HeatCamera", cam.transform, typeof(Camera), typeof(HeatCamera)).GetComponent<Camera>();
		gun.bulletInstantiationPoint = Build.Obj("BulletPoint", gun.arms).transform;
		// The bullet spawns 1 unit in front of the arms along their local z axis.
		gun.bulletInstantiationPoint.localPosition = new Vector3(0, 0, 1f);
		gun.shootP = Build.Obj("ShootParticles", gun.arms, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		gun.smokeP = Build.Obj("Smoke", gun.arms, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		// Snow particles are built for every gun but start inactive.
		gun.snowParticle = Build.Obj("Snow", root.transform);
		gun.snowParticle.SetActive(false);
		gun.actionCameraBullet = bullet;
		gun.actionCamParticle = particle;
		gun.minFOV = minFOV;
		gun.hideWhileZoom = hideWhileZoom;
		// Aim limits: 20 degrees either way on x and 60 either way on y.
		gun.minAngleX = -20; gun.maxAngleX = 20;
		gun.minAngleY = -60; gun.maxAngleY = 60;
		// -1 has every bit set; 1 << 8 is 256, which has only bit 8 set.
		gun.gunONMask = -1;
		gun.gunOFFMask = 1 << 8;
		Build.Fill(gun, null);
		return Engine.MakePrefab(root);
	}

	/// <summary>The bullet the action camera follows; its mass makes the shot fly 20 units a second.</summary>
	static GameObject ActionBullet()
	{
		// One prefab holds the camera logic, physics, animation, sound and a renderer.
		GameObject root = Build.Obj("ActionBullet", null, typeof(ActionCamera), typeof(Rigidbody), typeof(Animator), typeof(AudioSource), typeof(MeshRenderer));
		root.GetComponent<Rigidbody>().mass = 0.005f;
		var ac = root.GetComponent<ActionCamera>();
		// The follow camera sits 0.3 right, 0.2 up and 1 behind the bullet.
		ac.myCamera = Build.Obj("BulletCamera", root.transform, typeof(Camera));
		ac.myCamera.transform.localPosition = new Vector3(0.3f, 0.2f, -1f);
		ac.finalActionPoint = Build.Obj("FinalActionPoint", root.transform).transform;
		ac.finalActionPoint.localPosition = new Vector3(1f, 0.5f, 2f);
		// The visible "Bullet" child has its own Animator and renderer, separate from the root's.
		ac.bullet = Build.Obj("Bullet", root.transform, typeof(Animator), typeof(MeshRenderer));
		ac.snowParticle = Build.Obj("Snow", root.transform);
		ac.snowParticle.SetActive(false);
		Build.Fill(ac, null);
		return Engine.MakePrefab(root);
	}

	/// <summary>
	/// A root-level text prefab with a fixed caption, used for the hit-zone banners.
	/// </summary>
	static GameObject Popup(string name, string text)
	{
		GameObject go = Build.Text(name, null, text).gameObject;
		return Engine.MakePrefab(go);
	}

	/// <summary>
	/// Builds one hunt scene. The shared parts (control object, menus, guns, shop, tutorial, menu
	/// camera) come first, then the variant's animal and objective.
	/// </summary>
	static void Hunt(int number)
	{
		// Maps the scene number to its variant, for example 7 → 6 % 5 = 1 (timed head shot) and 13
		// → 12 % 5 = 2 (snow and bear). Challenge numbers use the same formula.
		int kind = (number - 1) % 5;
		bool snow = kind == 2;
		// GameplayControl and PlayerControl share one object. Their buttons are typed by type
		// name, for example "GameplayControl.StartGame" or "PlayerControl.Shoot".
		GameObject ctrl = Build.Obj("GameplayControl", null, typeof(AudioSource), typeof(GameplayControl), typeof(PlayerControl));
		var play = ctrl.GetComponent<GameplayControl>();
		var player = ctrl.GetComponent<PlayerControl>();
		play.directionalLight = Build.Obj("DirectionalLight", null, typeof(Light)).GetComponent<Light>();

		Transform canvas = Build.Ui("Canvas", null).transform;
		play.menuManager = Build.Ui("MenuManager", canvas, typeof(GameMenuManager)).GetComponent<GameMenuManager>();
		// All six menus are direct, so Build.Menu deactivates them. Session treats them as hidden
		// until a script activates one.
		Transform start = (play.menuManager.defaultMenu = Build.Menu("StartMenu", canvas, true)).transform;
		Transform gameplay = (play.gameplayMenu = Build.Menu("GameplayMenu", canvas, true)).transform;
		Transform over = (play.gameOverMenu = Build.Menu("GameOverMenu", canvas, true)).transform;
		Transform clear = (play.levelClearMenu = Build.Menu("LevelClearMenu", canvas, true)).transform;
		Transform pause = (play.pauseMenu = Build.Menu("PauseMenu", canvas, true)).transform;
		play.loadingMenu = Build.Menu("LoadingMenu", canvas, true);

		Build.Button("Start", start, play, "StartGame");
		play.objectiveText = Build.Text("Objective", start);
		play.rewardText = Build.Text("Reward", start);
		play.gameplayObjectiveText = Build.Text("Objective", gameplay);
		play.levelTimeText = Build.Text("Timer", gameplay);
		Build.Button("Shoot", gameplay, player, "Shoot");
		Build.Button("Zoom", gameplay, player, "ToggleZoom");
		Build.Button("Move", gameplay, player, "MovePlayer");
		Build.Button("Stop", gameplay, player, "StopPlayer");
		Build.Button("Pause", gameplay, play, "Pause");
		player.heatVisionButton = Build.Button("HeatVision", gameplay, player, "ToggleHeatVision").gameObject;
		player.magazineCurrent = Build.Text("MagazineCurrent", gameplay);
		player.magazineTotal = Build.Text("MagazineTotal", gameplay);
		player.crossHair = Build.Ui("Crosshair", gameplay, typeof(Image));
		// The scope is 600 by 600, and the zoom slider keeps a reference to the scope's
		// RectTransform.
		RectTransform scope = (RectTransform)Build.Ui("Scope", gameplay, typeof(Image)).transform;
		scope.sizeDelta = new Vector2(600, 600);
		player.scope = scope.gameObject;
		player.zoomSlider = Build.Ui("ZoomSlider", gameplay, typeof(ZoomSlider));
		player.zoomSlider.GetComponent<ZoomSlider>().scope = scope;
		Build.Ui("Knob", player.zoomSlider.transform, typeof(Image));
		player.zoomSlider.SetActive(false);
		// The bite overlay sits directly under the canvas, not under the gameplay menu, so hiding
		// that menu does not hide it. It starts inactive.
		player.biteImage = Build.Ui("Bite", canvas, typeof(Image));
		player.biteImage.SetActive(false);
		// The health bar carries an Animator. Its "Fill" child is a Filled image, so Session
		// prints its fill amount.
		player.healthRectTrans = (RectTransform)Build.Ui("HealthBar", gameplay, typeof(Animator)).transform;
		Build.Bar("Fill", player.healthRectTrans);
		play.objectiveText2 = Build.Text("Objective", clear);
		play.rewardText2 = Build.Text("Reward", clear);
		play.myMoneyText = Build.Text("Money", clear);
		Build.Button("Next", clear, play, "Next");
		Build.Button("MainMenu", clear, play, "MainMenu");
		play.objectiveText3 = Build.Text("Objective", over);
		play.myMoneyText2 = Build.Text("Money", over);
		Build.Button("Restart", over, play, "Restart");
		Build.Button("MainMenu", over, play, "MainMenu");
		play.objectiveText4 = Build.Text("Objective", pause);
		play.rewardText3 = Build.Text("Reward", pause);
		play.myMoneyText3 = Build.Text("Money", pause);
		Build.Button("Resume", pause, play, "Resume");
		Build.Button("Restart", pause, play, "Restart");
		Build.Button("MainMenu", pause, play, "MainMenu");
		Build.Button("Credits", pause, play, "Credits");
		// The shadows label is a Text nested inside the Shadows button.
		play.shadowsText = Build.Text("Label", Build.Button("Shadows", pause, play, "ToggleShadows").transform);
		// The shot banners are prefabs without a parent, not children of the canvas.
		play.headShotText = Popup("HeadShot", "HEAD SHOT");
		play.neckShotText = Popup("NeckShot", "NECK SHOT");
		play.lungShotText = Popup("LungShot", "LUNG SHOT");
		play.bodyShotText = Popup("BodyShot", "BODY SHOT");
		play.legShotText = Popup("LegShot", "LEG SHOT");
		// Remaining empty UI fields of GameplayControl are created under the level clear menu.
		// They are shown only while that menu is active.
		Build.Fill(play, clear);

		// One action bullet and one muzzle-flash prefab are shared by all four guns.
		GameObject bullet = ActionBullet();
		GameObject particle = Engine.MakePrefab(Build.Obj("MuzzleFlash"));
		// Gun order and settings: Sniper 50, ZoomSniper 35, SpecialSniper 35 with thermal camera,
		// Shotgun 60 as minimum field of view. Only the Shotgun stays visible while zoomed.
		player.players = new[] {
			Gun("Sniper", 50f, true, false, bullet, particle),
			Gun("ZoomSniper", 35f, true, false, bullet, particle),
			Gun("SpecialSniper", 35f, true, true, bullet, particle),
			Gun("Shotgun", 60f, false, false, bullet, particle) };
		// The player spawns at the origin.
		player.instantiationPoint = Point("PlayerPoint", 0, 0);
		player.snowScene = snow;
		Build.Fill(player, gameplay);

		GameObject bgm = Build.Obj("BGM", null, typeof(AudioSource), typeof(BGM));
		Build.Fill(bgm.GetComponent<BGM>(), null);

		// The loadout the level asks for, by variant: gun, magazine, zoom, thermal.
		int[][] loadouts = { new[] { 0, 0, 0, 0 }, new[] { 0, 0, 1, 0 }, new[] { 1, 0, 1, 1 }, new[] { 2, 1, 0, 0 }, new[] { 0, 1, 0, 0 } };
		// The gun selection sits on the start menu, so its controls can only be used while that
		// menu is shown.
		GameObject selection = Build.Ui("GunSelection", start, typeof(AudioSource), typeof(GunSelection));
		var sel = selection.GetComponent<GunSelection>();
		// Copies the variant's row. For kind 2 that is gun 1, magazine 0, zoom 1 and thermal true,
		// since only the value 1 turns thermal on.
		sel.gun = loadouts[kind][0]; sel.magazine = loadouts[kind][1]; sel.zoom = loadouts[kind][2]; sel.thermal = loadouts[kind][3] == 1;
		Transform panel = (sel.gunSelectionPanel = Build.Ui("GunSelectionPanel", selection.transform)).transform;
		// The selection panel starts hidden.
		sel.gunSelectionPanel.SetActive(false);
		sel.myMoneyText = Build.Text("Money", panel);
		sel.gunText = Build.Text("Gun", panel);
		// Each price Text gets its own holder object so the paths differ, for example
		// ".../GunPrice/Price" and ".../ZoomPrice/Price".
		sel.gunPriceText = Build.Text("Price", Build.Ui("GunPrice", panel).transform);
		sel.magazineText = Build.Text("Magazine", panel);
		sel.magazinePriceText = Build.Text("Price", Build.Ui("MagazinePrice", panel).transform);
		sel.zoomText = Build.Text("Zoom", panel);
		sel.zoomPriceText = Build.Text("Price", Build.Ui("ZoomPrice", panel).transform);
		sel.thermalVisionText = Build.Text("Thermal", panel);
		sel.thermalPriceText = Build.Text("Price", Build.Ui("ThermalPrice", panel).transform);
		sel.totalBillText = Build.Text("Total", panel);
		sel.notEnoughMoney = Build.Text("NotEnoughMoney", panel, "NOT ENOUGH MONEY").gameObject;
		sel.equipButton = Build.Button("Equip", panel, sel, "Equip").gameObject;
		Build.Fill(sel, panel);

		// The tutorial is built in every variant but disabled with both hints hidden. Only kind 0
		// hands it to GameplayControl.
		var tutorial = Build.Obj("Tutorial", null, typeof(Tutorial)).GetComponent<Tutorial>();
		tutorial.tutorial1 = Build.Text("Hint1", canvas, "DRAG TO AIM").gameObject;
		tutorial.tutorial2 = Build.Text("Hint2", canvas, "PRESS SHOOT").gameObject;
		tutorial.tutorial1.SetActive(false);
		tutorial.tutorial2.SetActive(false);
		tutorial.enabled = false;

		// Tagged MainCamera like each gun prefab's camera, so Session's Camera.main can find a
		// camera before and during play.
		GameObject menuCamera = Build.Obj("MenuCamera", null, typeof(Camera), typeof(StartGameCamera));
		menuCamera.tag = "MainCamera";
		var startCamera = menuCamera.GetComponent<StartGameCamera>();
		startCamera.snowScene = snow;
		startCamera.snowParticle = Build.Obj("Snow", menuCamera.transform);
		startCamera.snowParticle.SetActive(false);

		// One animal controller serves the single animal that each variant creates.
		RuntimeAnimatorController animal = AnimalController();
		// Every variant pays a reward of 500.
		play.reward = 500;
		if (kind == 0)
		{
			play.tutorial = tutorial;
			// The deer stands 30 units ahead at yaw 90. It walks between (0, 30) and (6, 32) and
			// flees away along +x to (40, 70).
			AnimalAI deer = Animal("Deer", new Vector3(0, 0, 30), 90, animal);
			deer.walkPoints = new[] { Point("Walk1", 0, 30), Point("Walk2", 6, 32) };
			deer.runPoints = new[] { Point("Run1", 20, 45), Point("Run2", 40, 70) };
			startCamera.animal = deer.transform;
			SetObjective(play, "Kill the deer", "猎杀鹿", "Tuez le cerf", "Mata al ciervo", "Mate o cervo");
		}
		else if (kind == 1)
		{
			// A 60-unit level time with one required head shot. The stag is closer, at 12 units,
			// and flees toward −x.
			play.timedLevel = true;
			play.levelTime = 60;
			play.headShots = 1;
			AnimalAI deer = Animal("Stag", new Vector3(0, 0, 12), 90, animal);
			deer.walkPoints = new[] { Point("Walk1", 0, 12), Point("Walk2", -4, 14) };
			deer.runPoints = new[] { Point("Run1", -20, 30), Point("Run2", -40, 60) };
			startCamera.animal = deer.transform;
			SetObjective(play, "Head shot the stag in time", "限时爆头", "Tir à la tête à temps", "Disparo a la cabeza a tiempo", "Tiro na cabeça a tempo");
		}
		else if (kind == 2)
		{
			// The bear faces −90, has 200 health and runs at 4. Its run route comes toward the
			// player, ending at (2, 8), about 8.2 units from the origin.
			AnimalAI bear = Animal("Bear", new Vector3(0, 0, 30), -90, animal);
			bear.Attacker = true;
			bear.health = 200;
			bear.runSpeed = 4;
			// Attack distance is 4, which is less than the 8.2 units at the end of the run route.
			bear.GetComponent<AnimalAttack>().attackDistance = 4;
			bear.walkPoints = new[] { Point("Walk1", 0, 30), Point("Walk2", -5, 31) };
			bear.runPoints = new[] { Point("Run1", 6, 18), Point("Run2", 2, 8) };
			startCamera.animal = bear.transform;
			SetObjective(play, "Kill the bear", "猎杀熊", "Tuez l'ours", "Mata al oso", "Mate o urso");
		}
		else if (kind == 3)
		{
			// A stampede needing two kills, matching the "two buffalo" objective. Runs pass
			// between points at x −40 and x 40 at z 40, every 4 units of time.
			play.stampede = true;
			play.animals = 2;
			var stampede = ctrl.AddComponent<Stampede>();
			stampede.point1 = Point("Point1", -40, 40);
			stampede.point2 = Point("Point2", 40, 40);
			stampede.interval = 4;
			AnimalAI buffalo = Animal("Buffalo", new Vector3(0, 0, 40), 0, animal);
			buffalo.walkPoints = new[] { Point("Walk", 0, 40) };
			buffalo.runSpeed = 8;
			// The configured buffalo, at run speed 8, is made into the stampede's prefab.
			stampede.animal = new[] { Engine.MakePrefab(buffalo.gameObject) };
			// With no single animal, the menu camera looks at the stampede's first point.
			startCamera.animal = stampede.point1;
			SetObjective(play, "Kill two buffalo", "猎杀两头水牛", "Tuez deux buffles", "Mata dos búfalos", "Mate dois búfalos");
		}
		else
		{
			// The crocodile walks from x −12 to x 12 along z 35. The trigger water sphere at (0,
			// 0, 35) with radius 4 covers x −4 to 4 on that line, so each walk crosses it.
			AnimalAI croc = Animal("Crocodile", new Vector3(-12, 0, 35), 90, animal);
			croc.crocodile = true;
			croc.walkPoints = new[] { Point("Walk1", -12, 35), Point("Walk2", 12, 35) };
			croc.runPoints = new[] { Point("Run1", 30, 50), Point("Run2", 50, 80) };
			GameObject water = Build.Obj("Water", null, typeof(WaterScript), typeof(SphereCollider));
			water.transform.position = new Vector3(0, 0, 35);
			water.GetComponent<SphereCollider>().radius = 4f;
			water.GetComponent<SphereCollider>().isTrigger = true;
			startCamera.animal = croc.transform;
			SetObjective(play, "Kill the crocodile", "猎杀鳄鱼", "Tuez le crocodile", "Mata al cocodrilo", "Mate o crocodilo");
		}
	}

	/// <summary>
	/// Copies the five objective texts into GameplayControl's per-language fields.
	/// </summary>
	static void SetObjective(GameplayControl play, string uk, string zh, string fr, string es, string pt)
	{
		play.objective_UK = uk;
		play.objective_Chineese = zh;
		play.objective_French = fr;
		play.objective_Spanish = es;
		play.objective_Portuguese = pt;
	}
}
