/*
 * Checks the single rules that the job tests rest on: the rifle's fire rate, which bears may
 * strike, head-shot kill cameras, soldier health, the wave timer and level unlocking. Each test
 * opens a level and sets state directly on scripts, Constants or EventBroadcaster where a player
 * could not. It then reads the outcome through Play.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules
{
	[Fact]
	public void TheRifleLetsOneShotThroughPerSecond()
	{
		Open("Level2");
		// Right after loading, a shot is refused. After 1.1 s one fires, and 0.5 s later another
		// is refused while Shoot still plays. One second after the shot that fired, firing works
		// again.
		Assert.DoesNotContain("Firing bullet new", Run("send Gun Fire"));
		Assert.Contains("Firing bullet new", Run("wait 1.1", "send Gun Fire"));
		Assert.DoesNotContain("Firing bullet new", Run("wait 0.5", "send Gun Fire"));
		Assert.True(Find("Gun").GetComponent<Animation>().IsPlaying("Shoot"));
		Assert.Contains("Firing bullet new", Run("wait 0.5", "send Gun Fire"));
	}

	[Fact]
	public void OnlyAnAlertedLivingBearStrikes()
	{
		Open("Level2");
		GameObject[] bears = GameObject.FindGameObjectsWithTag("Bear");
		BearMovementScript dead = bears[0].GetComponent<BearMovementScript>();
		// The first bear gets all three flags and the second only isStartFiring. Neither is
		// expected to cost any health within 10.5 s.
		dead.isStartFiring = dead.fireOn = dead.isDestroyed = true;
		bears[1].GetComponent<BearMovementScript>().isStartFiring = true;
		Run("wait 10.5");
		Assert.Equal(100f, Constants.PlayerHealth);
		Assert.Equal(1f, Find("HealthBar").transform.localScale.x);
		Assert.False(Find("onScreenBlood"));
	}

	[Fact]
	public void BearHeadShotsKillAtOnceWithOneOfThreeKillCameras()
	{
		HashSet<string> cameras = new HashSet<string>();
		// The kill camera varies between head shots. The test runs up to three loads of twelve
		// kills until all three names have appeared.
		for (int load = 0; load < 3 && cameras.Count < 3; load++)
		{
			Open("Level10");
			Run("look 0 2", "wait 1.1");
			for (int kill = 1; kill <= 12 && cameras.Count < 3; kill++)
			{
				Run("send Gun Fire");
				Assert.Equal(kill + "/12", Kills());
				// Each head shot is expected to slow time to 0.3, hide ZoomLayer and show exactly
				// one kill camera until 3.5 s later.
				Assert.Equal(0.3f, Time.timeScale);
				Assert.False(Find("ZoomLayer"));
				List<string> active = new List<string>();
				foreach (string name in new[] { "KillCamera", "KillCamera1", "KillCamera2" })
					if (Find(name))
						active.Add(name);
				Assert.Single(active);
				cameras.Add(active[0]);
				Run("wait 3.5");
				Assert.Equal(1f, Time.timeScale);
				Assert.True(Find("ZoomLayer"));
			}
		}
		Assert.Equal(3, cameras.Count);
	}

	[Fact]
	public void ASoldierTakesTwoShotsAndCountsAsAKill()
	{
		Open("Level2");
		// The soldier is built by hand: the script sits on the parent and the BoxCollider on a
		// child tagged EnemySoldierBody. The first hit is expected to leave 50 health and no kill.
		// The second hit kills, counts 1/2 and removes the soldier within 5 s.
		GameObject soldier = new GameObject("Soldier");
		soldier.transform.position = new Vector3(0, 1.5f, 10);
		CivilFighterEnemyScript script = soldier.AddComponent<CivilFighterEnemyScript>();
		GameObject body = new GameObject("SoldierBody");
		body.tag = "EnemySoldierBody";
		body.transform.SetParent(soldier.transform);
		body.AddComponent<BoxCollider>();

		Run("wait 1.1", "send Gun Fire");
		Assert.Equal(50f, script.SoldierHealth);
		Assert.False(script.isDestroyed);
		Assert.Equal("0/2", Kills());

		Run("wait 1.1", "send Gun Fire");
		Assert.True(script.isDestroyed);
		Assert.Equal("1/2", Kills());
		Assert.Equal(1f, Time.timeScale);
		Run("wait 5");
		Assert.False(Find("Soldier"));
	}

	[Fact]
	public void TheWaveRunningOutLosesTheLevelAndAnotherHitHidesTheHealthBar()
	{
		Open("Level3");
		// With a 1 s wave, 0.4 s of waiting is not yet game over, but 0.6 s more is.
		Constants.TimeForWave = 1;
		Run("wait 0.4");
		Assert.False(Find("GameOverLayer"));
		Run("wait 0.2");
		Assert.True(Find("GameOverLayer"));
		Assert.Equal(0f, Time.timeScale);

		// A player hit after game over is expected to hide the health bar.
		EventBroadcaster.SoldierBulletCollidingPlayer();
		Assert.False(Find("HealthBar"));
	}

	[Fact]
	public void OnlyTheHighestUnlockedLevelUnlocksTheNext()
	{
		// Winning Level4 while six levels are unlocked leaves LevelsUnlocked at 6. Only a win on
		// the highest unlocked level raises it.
		Open("Level4", levelsUnlocked: 6);
		for (int i = 0; i < 6; i++)
			EventBroadcaster.EnemySoldierDestroyed();
		Run("wait 4");
		Assert.Equal("6/6", Kills());
		Assert.Equal(6, PlayerPrefs.GetInt("LevelsUnlocked"));
		Near(new Vector3(0, -1000, -0.3f), Find("LevelCompleteLayer").transform.position);
	}
}
