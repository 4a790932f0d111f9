/*
 * Tests two scripts that no game scene loads by building each one into a scene of its own through
 * a callback, then running the engine and checking the result. Scene resets the engine, routes
 * every Engine.Log message into the shared list, registers the callback as the only scene and
 * loads it at once. The first test reads that log and the second only moves objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The two scripts that no scene of the game loads, each in a scene of its own.</summary>
public class LooseScriptTests : GameTest
{
	/// <summary>
	/// xUnit makes a new test-class instance for each test, so every test starts with an empty
	/// list.
	/// </summary>
	readonly List<string> log = new List<string>();

	void Scene(System.Action build)
	{
		Engine.Reset();
		Engine.Log += log.Add;
		Engine.AddScene("Test", build);
		Engine.LoadNow(0);
	}

	[Fact]
	public void TestScriptShowsTheVideoStatusAndTheReward()
	{
		TestScript ads = null;
		// The locals are assigned inside the build callback and are read only after Scene returns.
		Scene(() =>
		{
			ads = new GameObject("Ads", typeof(TestScript)).GetComponent<TestScript>();
			ads.status = Build.Text("Status", null);
		});
		// The status text is checked after one Step.
		Engine.Step();
		Assert.Equal("Ready", ads.status.text);
		ads.ShowReward();
		Assert.Contains("video rewardedVideo finished", log);
	}

	[Fact]
	public void FollowerEndsBesideATargetMovedTwice()
	{
		GameObject target = null, follower = null;
		Scene(() =>
		{
			target = new GameObject("Target");
			target.transform.position = new Vector3(10, 0, 0);
			follower = new GameObject("Follower", typeof(NavMeshAgent), typeof(FollowTarget));
			follower.GetComponent<FollowTarget>().target = target;
		});
		Engine.Run(1);
		target.transform.position = new Vector3(0, 0, 12);
		Engine.Run(2);
		// Two runs after the first move, the follower must still be more than 1 unit away, so it
		// travels gradually. After the second move and ten more runs it must be within 0.1.
		Assert.True(Vector3.Distance(follower.transform.position, target.transform.position) > 1f);
		target.transform.position = new Vector3(-6, 0, 6);
		Engine.Run(10);
		Assert.True(Vector3.Distance(follower.transform.position, target.transform.position) < 0.1f);
	}
}
