/*
 * Tests the death zone's Respawn and the death menu. Build lays out a trigger zone under a player
 * tagged Player, a rock beside it and looping music. After 15 steps the tests check whether the
 * player died: the event raised, the score saved, the sound played, the music's loop cleared, time
 * stopped and the respawn label drawn. A tap on that label revives the player and reloads the
 * scene.
 */
using System.Linq;
using Assets.Scripts.Ads;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DeathTests
	{
		private Respawn respawn;

		private void Build()
		{
			Scene.Add<EventManager>();
			Scene.Add<AudioSource>("Music").loop = true;
			respawn = Scene.Body("Death Zone", new Vector2(0, -5), new Vector2(20, 1), true).AddComponent<Respawn>();
			respawn.GetComponent<BoxCollider2D>().isTrigger = true;
			respawn.textStyle = new GUIStyle { fontSize = 20 };
			respawn.clip = new AudioClip { name = "death" };
			Scene.Body("Rock", new Vector2(5, -4), Vector2.one, false);
			Scene.Body("Player", new Vector2(0, -3.9f), Vector2.one, false).tag = "Player";
		}

		[Fact]
		public void PlayerInTheZoneDiesAndATapInsideTheBoxRevivesAndReloads()
		{
			// The current 50 beats the high score of 10, so it is saved under score and becomes
			// the high score; the second test starts at 80 and saves nothing.
			basic.Constants.highScore = 10;
			basic.Constants.currentScore = 50;
			Scene.Load(Build);
			var died = Scene.Add<Heard<PlayerDied>>();
			var revived = Scene.Add<Heard<PlayerRevived>>();
			EventManager.RegisterListener(died);
			EventManager.RegisterListener(revived);
			var dying = respawn;

			var log = Scene.Log(() => Scene.Run(15));
			Assert.Single(died.events);
			Assert.Equal(50, PlayerPrefs.GetInt("score"));
			Assert.Equal(50, basic.Constants.highScore);
			Assert.Equal("play death\n", log);
			var music = GameObject.Find("Music").GetComponent<AudioSource>();
			Assert.False(music.loop);
			Assert.Equal(0, Time.timeScale);
			Assert.Contains(Host.Drawn, d => d.StartsWith("Label (220, 480, 360, 4) \"You died! Tap here to respawn!\""));

			// The label spans x 220 to 580 and y 480 to 484, so (10, 10) misses it and (400, 481)
			// lies inside.
			Host.Click(10, 10);
			Scene.Run(1);
			Assert.Empty(revived.events);
			Host.Click(400, 481);
			Scene.Run(1);
			Assert.Single(revived.events);
			Assert.Equal(1, Time.timeScale);
			// The old Respawn compares equal to null once destroyed, while the reloaded scene has
			// its own Death Zone.
			Assert.True(dying == null);
			Assert.NotNull(GameObject.Find("Death Zone"));
		}

		[Fact]
		public void OnlyAHigherScoreIsSavedAndOnlyThePlayerDies()
		{
			basic.Constants.highScore = 80;
			basic.Constants.currentScore = 50;
			Scene.Load(Build);
			// Untagged, the player reaches the zone without dying; retagged and moved back to its
			// start, it dies within the next 15 steps.
			GameObject.Find("Player").tag = "Untagged";
			Scene.Run(15);
			Assert.Equal(1, Time.timeScale);

			GameObject.Find("Player").tag = "Player";
			GameObject.Find("Player").transform.position = new Vector3(0, -3.9f);
			Scene.Run(15);
			Assert.Equal(0, Time.timeScale);
			Assert.False(PlayerPrefs.HasKey("score"));
			Assert.Equal(80, basic.Constants.highScore);
		}

		[Fact]
		public void DeathMenuShowsOnDeathAndHidesOnRevival()
		{
			InterstitialOnDeath menu = null;
			Scene.Load(() =>
			{
				Scene.Add<EventManager>();
				menu = Scene.Add<InterstitialOnDeath>();
				menu.act = new GameObject("1");
				menu.act2 = new GameObject("2");
				menu.act3 = new GameObject("3");
				menu.act4 = new GameObject("4");
				menu.act5 = new GameObject("5");
				menu.act6 = new GameObject("6");
				menu.act7 = new GameObject("7");
			});
			var acts = new[] { menu.act, menu.act2, menu.act3, menu.act4, menu.act5, menu.act6, menu.act7 };

			EventManager.Trigger(new PlayerDied());
			// The fourth object is switched the opposite way from the other six.
			Assert.Equal(new[] { true, true, true, false, true, true, true }, acts.Select(a => a.activeSelf));
			EventManager.Trigger(new PlayerRevived());
			Assert.Equal(new[] { false, false, false, true, false, false, false }, acts.Select(a => a.activeSelf));
		}
	}
}
