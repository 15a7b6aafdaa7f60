/*
 * Covers pickups placed by a platform's PickupPlacer and what collecting them does. Jump boosts
 * launch the player and give extra control, and nitro boosts speed up platforms, start a score
 * booster and widen the player for a time. Build assembles the shared scene, Pickup registers a
 * pickup prefab, Placed activates the platform so the placer spawns one pickup, and Touch moves
 * the player onto a pickup for one frame. Tests register Heard listeners after loading and then
 * count the events they catch.
 */
using System.Linq;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Pickups;
using Assets.Scripts.Pickups.Types;
using Assets.Scripts.Platforms;
using Assets.Scripts.Player;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using Assets.Scripts.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PickupTests
	{
		private ScoreAmmounts amounts;
		private GameObject platform;
		private Jump jump;

		/// <summary>A platform whose placer rolls the given pickups, and a player away from it.</summary>
		private void Build(params (float chance, Pickup pickup)[] pickups)
		{
			Scene.Add<EventManager>();
			Scene.Add<CoroutineCreator>();
			// -2 is the base platform speed that the nitro boost multiplies.
			Scene.Add<GlobalPlatformSettings>().velocity = -2;
			amounts = Scene.Add<ScoreAmmounts>();
			amounts.jumpBoostPickup = new ScoreEntry();
			amounts.nitroBoostBooster = new ScoreEntry { ammount = 2 };
			// The player starts at x -20, clear of the pickups, and has no gravity, so it stays
			// wherever it is moved.
			var player = Scene.Body("Player", new Vector2(-20, 0), Vector2.one, false);
			player.rigidbody2D.gravityScale = 0;
			jump = player.AddComponent<Jump>();
			jump.velocityCurve = new AnimationCurve(new Keyframe(0, 5));
			jump.extraControlSpeedLimit = -2;
			platform = new GameObject("Platform");
			// The platform starts inactive, so the placer runs only when Placed activates it.
			platform.SetActive(false);
			var placer = platform.AddComponent<PickupPlacer>();
			placer.height = new MinMaxSlider(1, 2, 0, 10);
			placer.pickups = pickups.Select(p => new PickupProperties { spawnChance = p.chance, prefab = p.pickup.gameObject }).ToArray();
		}

		/// <summary>
		/// Makes a trigger pickup whose alpha curve falls from 1 to 0 over 0.5 s and whose scale
		/// curve grows from 1 to 3 over 1 s, then registers it as a prefab.
		/// </summary>
		private static T Pickup<T>(string name) where T : Pickup
		{
			var pickup = Scene.Add<T>(name);
			pickup.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			pickup.alphaCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0));
			pickup.scaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 3));
			pickup.gameObject.AddComponent<SpriteRenderer>();
			Host.Prefab(pickup.gameObject);
			return pickup;
		}

		private T Placed<T>() where T : Pickup
		{
			platform.SetActive(true);
			// Single requires the placer to have spawned exactly one pickup of that type.
			return Object.FindObjectsOfType<T>().Single();
		}

		private void Touch(Pickup pickup)
		{
			jump.transform.position = pickup.transform.position;
			Scene.Run(1);
		}

		[Fact]
		public void PlacerPutsTheFirstHitOverThePlatformAndThePlayerCollectsItOnce()
		{
			// The zero-chance entry is never placed. "Boost" is the first entry that hits, and no
			// NitroBoost appears.
			Scene.Load(() => Build((0, Pickup<NitroBoost>("Never")), (1, Pickup<JumpBoost>("Boost")), (1, Pickup<NitroBoost>("Later"))));
			var boost = Placed<JumpBoost>();
			Assert.InRange(boost.transform.position.y, 1, 2);
			Assert.InRange(boost.transform.position.x, 0, 1);
			// The pickup moves with the platform: shifting the platform by 3 puts the pickup at x
			// 3 to 4.
			platform.transform.position = new Vector3(3, 0);
			Scene.Run(1);
			Assert.InRange(boost.transform.position.x, 3, 4);

			var scores = Scene.Add<Heard<ScoreIncrement>>();
			EventManager.RegisterListener(scores);
			Touch(boost);
			jump.transform.position = new Vector3(-20, 0);
			// The player is moved away and then back onto the pickup; the second touch must not
			// score again.
			Scene.Run(14);
			Touch(boost);
			Assert.Single(scores.events);
			// After collection the pickup follows its curves; by this frame the alpha reads 0.5
			// and the x scale reads 1.5.
			Assert.Equal(0.5f, boost.renderer.material.color.a, 2);
			Assert.Equal(1.5f, boost.transform.localScale.x, 2);
			Scene.Run(45);
			// The pickup has been destroyed. Unity's == overload reports a destroyed object as
			// null even though the reference itself is not null.
			Assert.True(boost == null);

			// Reactivating places a new boost, and deactivating the platform again removes that
			// uncollected pickup.
			platform.SetActive(false);
			var unused = Placed<JumpBoost>();
			platform.SetActive(false);
			Assert.True(unused == null);
		}

		[Fact]
		public void JumpBoostLaunchesThePlayerWithExtraControlUntilLanding()
		{
			Scene.Load(() => Build((1, Pickup<JumpBoost>("Boost"))));
			var boost = Placed<JumpBoost>();
			boost.velocity = new Vector2(0, 12);
			var scores = Scene.Add<Heard<ScoreIncrement>>();
			EventManager.RegisterListener(scores);
			// The player is made airborne first, so extra control can act after the boost.
			EventManager.Trigger(new PlayerUnGrounded());

			Touch(boost);
			// Touching sets the vertical velocity to exactly the boost's 12 and reports the
			// jumpBoostPickup entry.
			Assert.Equal(12, jump.rigidbody2D.velocity.y);
			Assert.Same(amounts.jumpBoostPickup, scores.events.Single().Entry);
			jump.rigidbody2D.velocity = new Vector2(0, -5);
			Host.Press("Jump");
			Scene.Run(1);
			// Holding jump during extra control turns the -5 fall into 1.9.
			Assert.Equal(1.9f, jump.rigidbody2D.velocity.y);

			// Landing ends the extra control. Jump is still pressed, yet the next -5 fall is left
			// unchanged.
			EventManager.Trigger(new PlayerGrounded(null));
			EventManager.Trigger(new PlayerUnGrounded());
			jump.rigidbody2D.velocity = new Vector2(0, -5);
			Scene.Run(1);
			Assert.Equal(-5, jump.rigidbody2D.velocity.y);
		}

		[Fact]
		public void NitroBoostSpeedsPlatformsBoostsTheScoreAndWidensThePlayerForItsTime()
		{
			Scene.Load(() => Build((1, Pickup<NitroBoost>("Nitro"))));
			var nitro = Placed<NitroBoost>();
			// A 0.5 s boost at three times the speed: the base -2 becomes -6.
			nitro.time = 0.5f;
			nitro.ammountMultiplier = 3;
			var nitroPlayer = jump.gameObject.AddComponent<PlayerNitroBoost>();
			var boosters = Scene.Add<Heard<ScoreBoosterIncrement>>();
			var ends = Scene.Add<Heard<ScoreBoosterEnd>>();
			EventManager.RegisterListener(boosters);
			EventManager.RegisterListener(ends);
			// One frame runs before the events so the new components are set up to receive them.
			Scene.Run(1);
			EventManager.Trigger(new PlayerUnGrounded());

			Touch(nitro);
			Scene.Run(1);
			Assert.Equal(-6, Platform.velocity);
			Assert.Same(amounts.nitroBoostBooster, boosters.events.Single().Entry);
			// While boosted, the player's collider widens from 1 to 1.5.
			Assert.Equal(1.5f, jump.GetComponent<BoxCollider2D>().size.x);
			jump.rigidbody2D.velocity = new Vector2(0, -5);
			Host.Press("Jump");
			Scene.Run(1);
			Assert.Equal(1.9f, jump.rigidbody2D.velocity.y);

			// After the 0.5 s boost time, the platform speed returns to -2 and a booster end event
			// arrives for the same entry.
			Scene.Run(30);
			Assert.Equal(-2, Platform.velocity);
			Assert.Same(amounts.nitroBoostBooster, ends.events.Single().Entry);
			// The player stays wide just after the end, and the width returns to 1 only six frames
			// later.
			Assert.Equal(1.5f, jump.GetComponent<BoxCollider2D>().size.x);
			jump.rigidbody2D.velocity = new Vector2(0, -5);
			Scene.Run(1);
			// Extra control ends with the boost: the held jump no longer changes the -5 fall.
			Assert.Equal(-5, jump.rigidbody2D.velocity.y);
			Scene.Run(6);
			Assert.Equal(1, jump.GetComponent<BoxCollider2D>().size.x);
		}
	}
}
