/*
 * Covers the platform system: generation from weighted prefabs into a fixed pool, jump-over
 * scoring, tiling from a shared tile pool, decoration, the global speed settings and their boost,
 * landing scores and the plain mover. Base adds the scene-wide parts every platform test needs,
 * and NewPlatform builds a kinematic platform with a tiler. Tests then check positions, pools and
 * the ScoreIncrement events collected by the Heard listener once they register it.
 */
using System;
using System.Linq;
using Assets.Scripts.Application;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Platforms;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlatformTests
	{
		private ScoreAmmounts amounts;
		/// <summary>
		/// Base creates this listener but does not register it, so only events raised after a test
		/// registers it are counted.
		/// </summary>
		private Heard<ScoreIncrement> scores;

		/// <summary>The parts every platform needs: events, the global parent, speed, scores and tiles.</summary>
		private void Base(float velocity)
		{
			Scene.Add<EventManager>();
			Scene.Add<GlobalParent>();
			Scene.Add<GlobalPlatformSettings>().velocity = velocity;
			amounts = Scene.Add<ScoreAmmounts>();
			amounts.jumpOver = new ScoreEntry { message = "over" };
			amounts.waterPlatform = new ScoreEntry { message = "water" };
			amounts.jumpLanded = new ScoreEntry();
			amounts.jumpLandedMultiplier = new ScoreEntry();
			scores = Scene.Add<Heard<ScoreIncrement>>();
			// A tile prefab and a pool that starts with two tiles under the "Tile Pool"
			// sub-parent.
			var tile = Scene.Add<SpriteRenderer>("Tile");
			Host.Prefab(tile.gameObject);
			var pool = Scene.Add<PlatformTilePool>();
			pool.prefab = tile.gameObject;
			pool.startPoolSize = 2;
		}

		/// <summary>
		/// The default offScreen and pastPlayer values of -100 are far out of reach, so a platform
		/// is neither recycled nor scored unless a test lowers them.
		/// </summary>
		private static Platform NewPlatform(string name, float offScreen = -100)
		{
			// Kinematic, so the platform is not moved by gravity.
			var platform = Scene.Body(name, Vector2.zero, Vector2.one, true).AddComponent<Platform>();
			platform.offScreen = offScreen;
			platform.pastPlayer = -100;
			var tiler = platform.gameObject.AddComponent<PlatformTiler>();
			// Sprites of 100 by 100 pixels at the default 100 pixels per unit are one unit wide,
			// which matches the one-unit tile spacing checked later.
			tiler.leftTile = Scene.Sprite("left", 100, 100);
			tiler.centreTile = Scene.Sprite("centre", 100, 100);
			tiler.rightTile = Scene.Sprite("right", 100, 100);
			tiler.target = platform.gameObject;
			return platform;
		}

		[Fact]
		public void GenerationKeepsPlatformsWithinReachAndReusesThosePastTheScreen()
		{
			PlatformGeneration generation = null;
			Scene.Load(() =>
			{
				Base(-3);
				var initial = NewPlatform("Initial");
				initial.loadOnStart = true;
				initial.lengthOnStart = 3;
				var heavy = NewPlatform("Heavy", -4);
				var never = NewPlatform("Never", -4);
				Host.Prefab(heavy.gameObject);
				Host.Prefab(never.gameObject);
				generation = Scene.Add<PlatformGeneration>();
				// Only "Heavy" is given a spawn weight, and every pooled clone turns out to be a
				// Heavy clone.
				generation.prefabs = new[] { new PlatformProperties { prefab = never.gameObject }, new PlatformProperties { prefab = heavy.gameObject, spawnWeight = 1 } };
				generation.poolSize = 5;
				generation.minPlatforms = 3;
				generation.minLength = 2;
				generation.maxLength = 5;
				generation.initialPlatform = initial;
				generation.maxDepth = 1;
				generation.maxPlayerJump = new Vector2(2, 1);
			});

			// The pool holds exactly poolSize platforms under the "Platforms" sub-parent.
			var pooled = GlobalParent.GetSubParent("Platforms").Cast<Transform>().Select(t => t.GetComponent<Platform>()).ToList();
			Assert.Equal(5, pooled.Count);
			Assert.All(pooled, p => Assert.Equal("Heavy(Clone)", p.name));
			var active = pooled.Where(p => p.IsActive()).OrderBy(p => p.PosX).ToList();
			// minPlatforms 3 keeps three pooled platforms active ahead of the initial one.
			Assert.Equal(3, active.Count);
			var last = GameObject.Find("Initial").GetComponent<Platform>();
			foreach (var p in active)
			{
				// The test accepts lengths from 2 to 4, and the collider width must equal the
				// length.
				Assert.InRange(p.Length, 2, 4);
				Assert.Equal(p.Length, p.GetComponent<BoxCollider2D>().size.x);
				// Each platform's left edge, PosX - 0.5, starts after the previous end point by at
				// most the jump reach of 2 plus a slack of 3 * 0.46. Its height stays within 1 of
				// the previous platform's height.
				Assert.InRange(p.PosX - 0.5f, last.EndPoint.x, last.EndPoint.x + 2 + 3 * 0.46f);
				Assert.InRange(p.PosY, last.PosY - 1, last.PosY + 1);
				last = p;
			}

			var first = active[0];
			float x = first.PosX;
			Scene.Run(1);
			// One 1/60 s frame at speed -3 moves the platform 0.05 to the left.
			Assert.Equal(x - 3 / 60f, first.PosX, 3);

			// 300 frames is 5 s, or 15 units at -3. The first platform ending up right of x - 15
			// shows it was recycled ahead, while all five stay pooled and at least three stay
			// active.
			Scene.Run(300);
			Assert.Equal(5, pooled.Count(p => p.transform.parent.name == "Platforms"));
			Assert.True(pooled.Count(p => p.IsActive()) >= 3);
			Assert.True(first.PosX > x - 3 * 5);
		}

		[Fact]
		public void PlatformScoresAJumpOverOnceUnlessLandedOnAndAgainWhenReused()
		{
			Platform platform = null;
			Scene.Load(() =>
			{
				// At -30 the platform moves 0.5 units per frame and soon passes pastPlayer 0,
				// which counts as one jump over.
				Base(-30);
				platform = NewPlatform("Platform");
				platform.pastPlayer = 0;
				platform.loadOnStart = true;
				platform.lengthOnStart = 2;
				platform.transform.position = new Vector3(1, 0);
			});
			EventManager.RegisterListener(scores);
			Scene.Run(30);
			Assert.Single(scores.events);
			Assert.Same(amounts.jumpOver, scores.events[0].Entry);

			// Reloading resets the platform, so passing again scores a second time.
			platform.Load(new Vector2(1, 0), 2);
			Scene.Run(30);
			Assert.Equal(2, scores.events.Count);

			// The player box's bottom at 0.49 meets the platform's top at 0.5. Counted as landed
			// on, the reloaded platform no longer scores a jump over.
			var player = Scene.Body("Player", new Vector2(1.5f, 0.99f), Vector2.one, false);
			player.tag = "Player";
			platform.Load(new Vector2(1, 0), 2);
			Scene.Run(30);
			Assert.Equal(2, scores.events.Count);
		}

		[Fact]
		public void TilerLaysLeftCentreAndRightTilesFromAGrowingPool()
		{
			Platform platform = null, other = null;
			Scene.Load(() =>
			{
				Base(0);
				var prefab = NewPlatform("Platform");
				Host.Prefab(prefab.gameObject);
				platform = UnityEngine.Object.Instantiate(prefab);
				other = UnityEngine.Object.Instantiate(prefab);
			});
			var pool = GlobalParent.GetSubParent("Tile Pool");
			Assert.Equal(2, pool.childCount);

			// Length 4 at x 3 gives one left tile, two centre tiles and one right tile, centred
			// half a unit in: 3.5 to 6.5. It needs four tiles, so it takes both pooled tiles and
			// the pool has to grow.
			platform.Load(new Vector2(3, 1), 4);

			var tiles = platform.transform.Cast<Transform>().ToList();
			Assert.Equal(new[] { "left", "centre", "centre", "right" }, tiles.Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
			Assert.Equal(new[] { 3.5f, 4.5f, 5.5f, 6.5f }, tiles.Select(t => t.position.x));
			Assert.Equal(0, pool.childCount);

			// Reloaded shorter from the pool: the earlier tiles are freed and two of them reused,
			// each clone of the prefab freeing only its own.
			other.Load(new Vector2(10, 1), 3);
			platform.Load(new Vector2(0, 1), 2);
			var active = platform.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
			Assert.Equal(new[] { "left", "right" }, active.Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
			Assert.Equal(4, platform.transform.childCount);
			// Even at length 1, the other platform keeps two active tiles.
			other.Load(new Vector2(10, 1), 1);
			Assert.Equal(2, other.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		}

		[Fact]
		public void DecorationScattersSpritesInsideThePlatform()
		{
			Platform platform = null;
			Scene.Load(() =>
			{
				Base(0);
				platform = NewPlatform("Platform");
				platform.loadOnStart = true;
				platform.lengthOnStart = 4;
				var sprite = Scene.Add<SpriteRenderer>("Sprite");
				Host.Prefab(sprite.gameObject);
				var decoration = platform.gameObject.AddComponent<PlatformDecoration>();
				decoration.tilePrefab = sprite.gameObject;
				decoration.sprites = new[] { Scene.Sprite("grass", 50, 50) };
				// 0.5 sprites per unit on a platform of length 4 gives exactly 2 decorations.
				decoration.minCountPerUnit = decoration.maxCountPerUnit = 0.5f;
				decoration.parent = new GameObject("Decorations").transform;
				decoration.orderInLayer = 3;
			});

			var sprites = GameObject.Find("Decorations").transform.Cast<Transform>().ToList();
			Assert.Equal(2, sprites.Count);
			Assert.All(sprites, s =>
			{
				// Decorations sit at local height 0.5, on top of the one-unit-high box, and within
				// 0 to 3.5 along the platform, using the configured sorting order.
				Assert.Equal(0.5f, s.localPosition.y);
				Assert.InRange(s.localPosition.x, 0, 3.5f);
				Assert.Equal(3, s.GetComponent<SpriteRenderer>().sortingOrder);
			});
		}

		[Fact]
		public void SettingsBoostTheSpeedForATimeAndAllowOneInstance()
		{
			GlobalPlatformSettings settings = null;
			Scene.Load(() => settings = Scene.Add<GlobalPlatformSettings>());
			settings.velocity = -2;
			// A second level brings a new settings object, so the live one is fetched again
			// through instance.
			Scene.Load(() => Scene.Add<GlobalPlatformSettings>().velocity = -2);
			settings = GlobalPlatformSettings.instance;
			Assert.Equal(-2, Platform.velocity);

			// Boosting by 3 gives -2 * 3 = -6. Calling Boost again while boosted keeps -6 rather
			// than -10, but the boost then lasts past the first call's 30 frames: it is still -6
			// at frame 40 and back to -2 by frame 50.
			settings.Boost(3, 0.5f);
			Scene.Run(15);
			settings.Boost(5, 0.5f);
			Assert.Equal(-6, Platform.velocity);
			Scene.Run(25);
			Assert.Equal(-6, Platform.velocity);
			Scene.Run(10);
			Assert.Equal(-2, Platform.velocity);

			// Two settings objects in the same level make loading throw.
			Assert.Throws<Exception>(() => Scene.Load(() =>
			{
				Scene.Add<GlobalPlatformSettings>();
				Scene.Add<GlobalPlatformSettings>();
			}));
		}

		[Fact]
		public void LandingOnAScoringPlatformAddsItsEntry()
		{
			PlatformScoreIncrement water = null, wrong = null;
			Scene.Load(() =>
			{
				Base(0);
				// A 4 by 1 kinematic water platform at the origin; the player starts 1.5 above it
				// and falls onto it over the 40 frames.
				water = Scene.Body("Water", Vector2.zero, new Vector2(4, 1), true).AddComponent<PlatformScoreIncrement>();
				water.variableName = "waterPlatform";
				wrong = Scene.Add<PlatformScoreIncrement>();
				wrong.variableName = "noSuchEntry";
				Scene.Body("Player", new Vector2(0, 1.5f), Vector2.one, false).AddComponent<GroundDetect>();
			});
			EventManager.RegisterListener(scores);
			Scene.Run(40);
			Assert.Contains(scores.events, e => e.Entry == amounts.waterPlatform);

			// An entry name that matches no ScoreAmmounts field makes the handler throw
			// NullReferenceException when that object is landed on.
			Assert.Throws<NullReferenceException>(() => EventManager.Trigger(new PlayerGroundedOnMe(null), wrong.gameObject));
		}

		[Fact]
		public void MoverMovesAlongXByItsVelocity()
		{
			MovePlatforms mover = null;
			Scene.Load(() => mover = Scene.Add<MovePlatforms>());
			mover.velocity = 6;
			Scene.Run(30);
			// 30 frames at 6 units per second move the mover 3 along x. y stays 0.
			Assert.Equal(3, mover.transform.position.x, 3);
			Assert.Equal(0, mover.transform.position.y);
		}
	}
}
