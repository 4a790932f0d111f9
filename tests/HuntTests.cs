/*
 * Plays whole hunts through the Session text console: each test stores choices and money in
 * PlayerPrefs, opens a scene through GameTest.Open, then sends commands such as drag, wait, slide
 * or a named call like PlayerControl.Shoot, and checks the printed lines, the saved values and the
 * live objects. Hunt sets up the loadout and starts the hunt, while AimAt and ShootRunner turn a
 * point in the world into a drag. The results depend on the base class clearing the saved file and
 * seeding Random with 7 before every test, so positions and timings repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests : GameTest
{
	// Drags that put the crosshair on each part of an animal 30 units ahead (28.6 pixels a degree).
	const string Head = "drag 0 65", Body = "drag 25 0", Leg = "drag 0 -55";

	/// <summary>
	/// Stores the loadout before Open so the values are already saved when the scene starts;
	/// CampaignLoaded is 1 only for names starting with Level, so Challenge2 gets 0. Returns the
	/// opening text and the start text together, so a check can match either one.
	/// </summary>
	string Hunt(string scene, int gun = 0, int magazine = 0, int zoom = 0, int thermal = 0)
	{
		PlayerPrefs.SetInt("Gun", gun);
		PlayerPrefs.SetInt("Magazine", magazine);
		PlayerPrefs.SetInt("Zoom", zoom);
		PlayerPrefs.SetInt("Thermal", thermal);
		PlayerPrefs.SetInt("CampaignLoaded", scene.StartsWith("Level") ? 1 : 0);
		string shown = Open(scene);
		return shown + "\n" + Do("GameplayControl.StartGame");
	}

	/// <summary>Drags so that the crosshair comes onto that point.</summary>
	void AimAt(Vector3 target)
	{
		Transform arms = Find<GunControl>().arms;
		Vector3 d = target - arms.position;
		// Yaw is the heading about the vertical axis and pitch the elevation, negated to match the
		// x Euler angle; 57.29578 turns radians into degrees. A target 30 ahead and 30 to the
		// right gives a yaw of 45.
		float yaw = (float)System.Math.Atan2(d.x, d.z) * 57.29578f, pitch = -(float)System.Math.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * 57.29578f;
		// Euler angles come back in 0 to 360, so values over 180 are shifted below zero to take
		// the short way round; 340 becomes -20.
		float x = arms.localEulerAngles.x > 180 ? arms.localEulerAngles.x - 360 : arms.localEulerAngles.x;
		float y = arms.localEulerAngles.y > 180 ? arms.localEulerAngles.y - 360 : arms.localEulerAngles.y;
		// One drag unit is taken as 0.035 degrees, so 1 degree needs about 28.6 units, the rate
		// the Head, Body and Leg drags assume. The invariant culture keeps '.' as the decimal
		// point in the command.
		Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1}", (yaw - y) / 0.035f, (x - pitch) / 0.035f));
	}

	[Fact]
	public void GunSelectionBillsWhatIsLockedAndEquips()
	{
		// These prices add up to 9500, so 9000 is short, and 10000 leaves the 500 checked after
		// equipping.
		PlayerPrefs.SetInt("SpecialSniperPrice", 5000);
		PlayerPrefs.SetInt("Zoomx2Price", 2000);
		PlayerPrefs.SetInt("ThermalPrice", 2500);
		PlayerPrefs.SetInt("MyMoney", 9000);
		string poor = Open("Level3");
		Assert.Contains("GunSelection/GunSelectionPanel/NotEnoughMoney text: NOT ENOUGH MONEY", poor);
		Assert.Contains("refused: GunSelection.Equip", Do("GunSelection.Equip"));
		PlayerPrefs.SetInt("MyMoney", 10000);
		string bill = Open("Level3");
		Assert.Contains("GunSelectionPanel/Total text: 9500", bill);
		Assert.Contains("GunSelectionPanel/Gun text: Special Sniper", bill);
		// Once the hunt has started, Equip is expected to be refused, so the scene is opened again
		// before buying.
		Do("GameplayControl.StartGame");
		Assert.Contains("refused: GunSelection.Equip", Do("GunSelection.Equip"));
		Open("Level3");
		Do("GunSelection.Equip");
		Assert.Equal(500, PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.Equal(1, PlayerPrefs.GetInt("GunsUnlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("ZoomUnlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedThermalVision"));
		// With everything bought, Level1 is expected to skip the selection panel entirely.
		Assert.DoesNotContain("GunSelectionPanel", Open("Level1"));
	}

	[Fact]
	public void HuntStartShowsTheLevelAndMakesTheGun()
	{
		PlayerPrefs.SetInt("LanguageSelection", 3);
		PlayerPrefs.SetInt("Shadows", 0);
		// Magazine 1 and zoom 2 are expected to show up as a magazine total of 3 and a narrowest
		// field of view of 10. Shadows 0 is expected to give no shadows, and language 3 the
		// Spanish objective.
		string start = Hunt("Level2", magazine: 1, zoom: 2);
		Assert.Contains("StartMenu/Objective text: Disparo a la cabeza a tiempo", start);
		Assert.Contains("StartMenu/Reward text: 500", start);
		Assert.Contains("shadows: None", start);
		Assert.Contains("GameplayMenu/Timer text: 00:59", start);
		Assert.Contains("GameplayMenu/MagazineTotal text: 3", start);
		Assert.Contains("hidden MenuCamera", start);
		Assert.Equal(10f, Find<GunControl>().minFOV);
		Assert.Equal("ZoomSniper(Clone)", Find<GunControl>().name);
		Assert.Contains("GameplayMenu/Timer text: 00:5", Do("wait 2"));
	}

	[Fact]
	public void MenuCameraCirclesTheAnimalWithSnowOnSnowLevels()
	{
		Open("Level3");
		Assert.True(Find<StartGameCamera>().snowParticle.activeSelf);
		Transform cam = Camera.main.transform;
		Vector3 bear = Find<AnimalAI>().transform.position;
		// The start camera must point within a degree of a spot five units above the bear.
		Assert.True(Vector3.Angle(cam.forward, bear + Vector3.up * 5 - cam.position) < 1f);
		Open("Level1");
		Assert.False(Find<StartGameCamera>().snowParticle.activeSelf);
	}

	[Fact]
	public void SpecialSniperHasHeatVisionAndTheShotgunItsCrosshair()
	{
		string start = Hunt("Level1", gun: 1, zoom: 1, thermal: 1);
		Assert.Contains("shown GameplayMenu", start);
		Assert.True(Find<PlayerControl>().heatVisionButton.activeSelf);
		Assert.Contains("shown Arms/MainCamera/HeatCamera", Do("PlayerControl.ToggleHeatVision"));
		Assert.Contains("hidden Arms/MainCamera/HeatCamera", Do("PlayerControl.ToggleHeatVision"));
		// Gun 2, the shotgun in this test's name, is expected to have no heat vision button and a
		// crosshair 20 units wide.
		Hunt("Level1", gun: 2);
		Assert.False(Find<PlayerControl>().heatVisionButton.activeSelf);
		Assert.Equal(20f, Find<PlayerControl>().crossHair.GetComponent<RectTransform>().sizeDelta.x);
	}

	[Fact]
	public void AimingIsClampedAndFiringCountsTheMagazine()
	{
		Hunt("Level1", magazine: 1);
		// Drags far past the limits pin the pitch at 340 (that is, -20) and the yaw at 300 (that
		// is, -60).
		Do("drag 0 5000");
		Assert.Equal(340f, Find<GunControl>().arms.localEulerAngles.x, 1);
		Do("drag -9000 0");
		Assert.Equal(300f, Find<GunControl>().arms.localEulerAngles.y, 1);
		Assert.Contains("MagazineCurrent text: 2", Do("PlayerControl.Shoot"));
		// A second shot with no time passing is expected to change nothing; after half a second
		// the next shot counts again.
		Assert.DoesNotContain("MagazineCurrent", Do("PlayerControl.Shoot"));
		Do("wait 0.5");
		Assert.Contains("MagazineCurrent text: 1", Do("PlayerControl.Shoot"));
		Do("wait 0.5");
		// The third round empties the magazine: the count is expected to read 3 again and the
		// crosshair to hide.
		string last = Do("PlayerControl.Shoot");
		Assert.Contains("MagazineCurrent text: 3", last);
		Assert.Contains("hidden GameplayMenu/Crosshair", last);
		Do("PlayerControl.ToggleZoom");
		// During the reload, both the shot and the zoom request are expected to do nothing: the
		// scope is still absent 2.5 seconds later, and then firing works again.
		Assert.DoesNotContain("MagazineCurrent", Do("PlayerControl.Shoot"));
		Assert.DoesNotContain("Scope", Do("wait 2.5"));
		Assert.Contains("MagazineCurrent text: 2", Do("PlayerControl.Shoot"));
	}

	[Fact]
	public void ZoomShowsTheScopeAndTheSliderSetsTheView()
	{
		Hunt("Level1", zoom: 2);
		Assert.Contains("refused: no zoom slider shown", Do("slide 740 460"));
		Do("PlayerControl.ToggleZoom");
		string zoomed = Do("wait 0.5");
		Assert.Contains("shown GameplayMenu/Scope", zoomed);
		Assert.Contains("shown GameplayMenu/ZoomSlider", zoomed);
		// With the scope up, slider y 460 is expected to give a field of view of 10 and y 360 to
		// give 35.
		Assert.Contains("view: field of view 10", Do("slide 740 460"));
		Do("GameplayControl.Pause");
		// Resuming is expected to report the unzoomed 60 until the slider sets the view again.
		Assert.Contains("view: field of view 60", Do("GameplayControl.Resume"));
		Assert.Contains("view: field of view 35", Do("slide 740 360"));
		Do("PlayerControl.ToggleZoom");
		string back = Do("wait 0.5");
		Assert.Contains("hidden GameplayMenu/Scope", back);
		Assert.Contains("view: field of view 60", back);
	}

	[Fact]
	public void ZoomedLastRoundReloadsAndZoomsBackIn()
	{
		Hunt("Level1", zoom: 1);
		// Aiming straight up keeps the shot off the animals. With the default magazine this single
		// shot is expected to start a reload that drops the scope.
		Do("drag 0 5000");
		Do("PlayerControl.ToggleZoom");
		Do("wait 0.5");
		Assert.Contains("sound shootFX", Do("PlayerControl.Shoot"));
		string reload = Do("wait 1.2");
		Assert.Contains("hidden GameplayMenu/Scope", reload);
		// A zoom requested during the reload is expected to leave the animator's Zoom flag off,
		// yet the scope is expected to return once the reload ends.
		Do("PlayerControl.ToggleZoom");
		Assert.False(Find<GunControl>().GetComponent<Animator>().GetBool("Zoom"));
		Assert.Contains("shown GameplayMenu/Scope", Do("wait 2"));
	}

	[Fact]
	public void PlayerMovesWithinFiveUnitsOfTheStart()
	{
		Hunt("Level1");
		Do("PlayerControl.MovePlayer true");
		// Four seconds would carry the player past five units, so x stopping at 5 shows the limit.
		// One second back then moves it 2 units, to 3.
		Do("wait 4");
		Assert.InRange(Find<GunControl>().transform.position.x, 5f, 5.1f);
		Do("PlayerControl.StopPlayer true");
		Do("PlayerControl.MovePlayer false");
		Do("wait 1");
		Do("PlayerControl.StopPlayer false");
		Assert.InRange(Find<GunControl>().transform.position.x, 2.9f, 3.1f);
	}

	[Fact]
	public void ABodyHitWoundsAndWakesTheAnimals()
	{
		Hunt("Level1");
		Do(Body);
		string hit = Do("PlayerControl.Shoot");
		Assert.Contains("sound chaseSFX", hit);
		Assert.Contains("shown GameplayMenu/BodyShot(Clone)", hit);
		Assert.Contains("GameplayMenu/HealthBar/Fill fill: 0.5", hit);
		Assert.True(Find<PlayerControl>().healthRectTrans.GetComponent<Animator>().GetBool("On"));
		// A wound is not a kill, so no objective progress is expected to show.
		Assert.DoesNotContain("(1/1)", hit);
		Assert.Contains("Deer enters Run", Do("wait 2"));
		Do("wait 1.5");
		// The health bar's On flag is expected to clear 3.5 seconds after the hit.
		Assert.False(Find<PlayerControl>().healthRectTrans.GetComponent<Animator>().GetBool("On"));
	}

	[Theory]
	[InlineData("wait 0", "LungShot", 0)]
	[InlineData("drag 0 102", "NeckShot", 0)]
	[InlineData("drag 61 0", "BodyShot", 50)]
	[InlineData("drag 0 -136", "LegShot", 100)]
	public void EachAreaTakesItsDamage(string aim, string popup, float health)
	{
		Hunt("Level2");
		Do(aim);
		string hit = Do("PlayerControl.Shoot");
		Assert.Contains("shown GameplayMenu/" + popup + "(Clone)", hit);
		Assert.Equal(health, Find<AnimalAI>().health);
		string after = Do("wait 3");
		// Only aims that bring health to 0 should make the stag die within 3 seconds; a leg hit is
		// expected to leave health at 100. Even a kill is not expected to clear the level.
		Assert.Equal(health <= 0, (hit + after).Contains("Stag enters Die"));
		Assert.DoesNotContain("LevelClearMenu", after);
	}

	[Fact]
	public void AShotWakesEveryAnimal()
	{
		Hunt("Level1");
		// A shot aimed straight up hits nothing, yet within five seconds the deer is expected to
		// check, play its check sound and then run.
		Do("drag 0 5000");
		Do("PlayerControl.Shoot");
		string woken = Do("wait 5");
		Assert.Contains("Deer enters Check", woken);
		Assert.Contains("sound checkSound", woken);
		Assert.Contains("Deer enters Run", woken);
	}

	[Fact]
	public void TheFinalShotFollowsTheBulletInSlowMotion()
	{
		Hunt("Level1");
		Do(Head);
		string shot = Do("PlayerControl.Shoot");
		Assert.Contains("shown BulletCamera", shot);
		Assert.Contains("time scale: 0.05", shot);
		Assert.Contains("hidden GameplayMenu", shot);
		// The animal's first child's animator is expected to be frozen at speed 0 while the bullet
		// flies.
		Assert.Equal(0f, Find<AnimalAI>().transform.GetChild(0).GetComponent<Animator>().speed);
		string landed = Do("wait 20");
		Assert.Contains("sound hitSFX", landed);
		Assert.Contains("Deer enters Die", landed);
		Assert.Contains("shown LevelClearMenu", landed);
	}

	[Fact]
	public void ANearFinalShotGivesHalfASecondOfSlowMotion()
	{
		Hunt("Level2");
		// This drag is expected to land a head shot on the Level2 stag. It should bring slow
		// motion at 0.2 without the bullet camera, back to normal speed within 2.5 seconds.
		Do("drag 0 163");
		string shot = Do("PlayerControl.Shoot");
		Assert.Contains("time scale: 0.2", shot);
		Assert.Contains("shown GameplayMenu/HeadShot(Clone)", shot);
		Assert.DoesNotContain("BulletCamera", shot);
		Assert.Contains("time scale: 1", Do("wait 2.5"));
	}

	[Fact]
	public void RunningAnimalsFallAsRagdolls()
	{
		Hunt("Level1");
		Do(Body);
		Do("PlayerControl.Shoot");
		Do("wait 2");
		Assert.True(Find<AnimalAI>().running);
		Do("wait 0.5");
		// Aiming 1.5 units above the running deer's position puts the crosshair on it; the kill is
		// expected to leave a DeerRagdoll clone.
		AimAt(Find<AnimalAI>().transform.position + Vector3.up * 1.5f);
		Do("PlayerControl.Shoot");
		Do("wait 20");
		Assert.Contains(Engine.Objects, o => o.name == "DeerRagdoll(Clone)");
	}

	[Fact]
	public void IdleAnimalsSitAndWalkBetweenPoints()
	{
		// Seed 2 replaces the base class's 7, so that within 60 seconds the idle deer both walks
		// and sits.
		UnityEngine.Random.InitState(2);
		Open("Level1");
		string life = Do("wait 60");
		Assert.Contains("Deer enters Walk0", life);
		Assert.Contains("Deer enters Sit", life);
		Assert.DoesNotContain("Deer enters Run", life);
	}

	[Fact]
	public void FleeingAnimalsLeaveAndTheLevelIsLost()
	{
		Hunt("Level1");
		Do(Leg);
		Do("PlayerControl.Shoot");
		string gone = Do("wait 40");
		Assert.Contains("Deer enters Run", gone);
		Assert.Contains("shown GameOverMenu", gone);
		Assert.Contains("sound levelFailedSFX", gone);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Deer");
	}

	[Fact]
	public void TheCrocodileSwimsInWater()
	{
		Open("Level5");
		Assert.Contains("Crocodile enters Swim", Do("wait 90"));
	}

	[Fact]
	public void AnAttackerBitesAndTheGameIsOver()
	{
		Hunt("Level3");
		AnimalAttack chase = Find<AnimalAttack>();
		// Turning the chase script on and off must still leave the bear not running 1.5 seconds
		// later.
		chase.enabled = true;
		chase.enabled = false;
		Do("wait 1.5");
		Assert.False(Find<AnimalAI>().running);
		Do(Leg);
		Do("PlayerControl.Shoot");
		string bite = Do("wait 25");
		Assert.Contains("Bear enters Attack", bite);
		Assert.Contains("sound playerDeathSFX", bite);
		Assert.Contains("shown Bite", bite);
		Assert.True(Find<GunControl>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Shake"));
		Assert.Contains("shown GameOverMenu", bite);
	}

	[Fact]
	public void AClearPaysAndUnlocks()
	{
		PlayerPrefs.SetInt("MyMoney", 100);
		// Starting from 100, the expected 1600 is the 1000 head shot bonus plus another 500 from
		// the clear.
		Hunt("Level1");
		Do(Head);
		Do("PlayerControl.Shoot");
		string clear = Do("wait 20");
		Assert.Contains("LevelClearMenu/headShotBonusText text: 1000", clear);
		Assert.Contains("sound levelCompleteSFX", clear);
		Assert.Equal(1600, PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal(2, PlayerPrefs.GetInt("Campaign"));
		Assert.Equal(1, PlayerPrefs.GetInt("ZoomUnlocked"));
		Do("GameplayControl.Next");
		Assert.Equal(1, PlayerPrefs.GetInt("Panel"));
		Assert.Equal("MainMenu", Engine.loadedLevelName);
		// Challenge2 is unlocked by hand, and clearing it is expected to raise ChallengeUnlocked
		// to 3.
		PlayerPrefs.SetInt("ChallengeUnlocked", 2);
		Hunt("Challenge2");
		Do("drag 0 163");
		Do("PlayerControl.Shoot");
		Do("wait 5");
		Assert.Equal(3, PlayerPrefs.GetInt("ChallengeUnlocked"));
		Do("GameplayControl.MainMenu");
		Assert.Equal(0, PlayerPrefs.GetInt("Panel"));
	}

	[Fact]
	public void TimeRunningOutEndsTheLevel()
	{
		Hunt("Level2");
		// The timer starts at 00:59, so nothing ends in the first 59 seconds, but the game is
		// expected to be over 1.5 seconds later.
		Assert.DoesNotContain("GameOverMenu", Do("wait 59"));
		string over = Do("wait 1.5");
		Assert.Contains("shown GameOverMenu", over);
		Assert.Contains("scene Level2", Do("GameplayControl.Restart"));
	}

	[Fact]
	public void PauseResumeAndTheShadowsToggle()
	{
		PlayerPrefs.SetInt("Shadows", 1);
		Hunt("Level1");
		string paused = Do("GameplayControl.Pause");
		Assert.Contains("shown PauseMenu", paused);
		Assert.Contains("time scale: 0", paused);
		// With Shadows saved as 1, the pause menu is expected to offer to disable them, and the
		// toggle is expected to save 0.
		Assert.Contains("PauseMenu/Shadows/Label text: DISABLE SHADOWS", paused);
		string off = Do("GameplayControl.ToggleShadows");
		Assert.Contains("shadows: None", off);
		Assert.Equal(0, PlayerPrefs.GetInt("Shadows"));
		string resumed = Do("GameplayControl.Resume");
		Assert.Contains("shown GameplayMenu", resumed);
		Assert.Contains("time scale: 1", resumed);
		Do("GameplayControl.Pause");
		Assert.Contains("scene Credits", Do("GameplayControl.Credits"));
	}

	[Fact]
	public void StampedeSpawnsUntilTheFinalShot()
	{
		Hunt("Level4");
		Do("wait 5");
		// Five seconds in, exactly two buffalo clones are expected to have spawned.
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "Buffalo(Clone)"));
		string passing = Do("wait 6");
		Assert.Contains("Buffalo(Clone) enters Run", passing);
		Assert.DoesNotContain("GameOverMenu", passing);
	}

	[Fact]
	public void TheStampedeStopsAtTheFinalShot()
	{
		Hunt("Level4");
		Do("wait 4");
		Assert.Contains("Objective text: Kill two buffalo (1/2)", ShootRunner());
		Do("wait 3.5");
		Transform fallen = Engine.Objects.Select(o => o.GetComponent<AnimalAI>()).First(a => a && a.dead).transform;
		Vector3 fell = fallen.position;
		Assert.Contains("shown BulletCamera", ShootRunner());
		// Every buffalo alive at the final shot is recorded, so a clone appearing later fails the
		// last check.
		var before = new System.Collections.Generic.HashSet<GameObject>(Engine.Objects.Where(o => o.name == "Buffalo(Clone)"));
		Assert.Contains("shown LevelClearMenu", Do("wait 25"));
		// Exact equality: the buffalo killed first must not have moved at all after it fell.
		Assert.True(fallen.position == fell);
		Assert.All(Engine.Objects.Where(o => o.name == "Buffalo(Clone)"), o => Assert.Contains(o, before));
	}

	/// <summary>Shoots the running buffalo nearest the middle, leading it by the frames the drag takes.</summary>
	string ShootRunner()
	{
		// Picks the living animal nearest x = 0. The check a && !a.dead also skips objects that
		// have no AnimalAI.
		AnimalAI runner = Engine.Objects.Select(o => o.GetComponent<AnimalAI>()).Where(a => a && !a.dead).OrderBy(a => System.Math.Abs(a.transform.position.x)).First();
		// The lead is 8 × 3 / 60 = 0.4 units along +x, added to a point 1.5 units above the
		// runner.
		AimAt(runner.transform.position + Vector3.up * 1.5f + Vector3.right * 8f * 3f / 60f);
		return Do("PlayerControl.Shoot");
	}

	[Fact]
	public void TutorialHintsFollowTheClock()
	{
		Hunt("Level1");
		// Hint1 is expected by 3 seconds, then swapped for Hint2 by 10, and Hint2 hidden by 17.
		Assert.Contains("shown Hint1", Do("wait 3"));
		string second = Do("wait 7");
		Assert.Contains("hidden Hint1", second);
		Assert.Contains("shown Hint2", second);
		Assert.Contains("hidden Hint2", Do("wait 7"));
	}
}
