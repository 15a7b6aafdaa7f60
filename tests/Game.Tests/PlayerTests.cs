/*
 * Covers the player's Jump and ground detection. Holding jump follows the velocity curve times the
 * multiplier, but only when starting from the ground. Extra control holds back a fall for a set
 * time or until landing. Landing on a kinematic body grounds and scores, while static ground only
 * grounds. A landing near a platform's left edge starts a perfect-landing booster. Player builds
 * the scene, DropAt places the player and lets it fall for 40 frames, and Hold sets a vertical
 * speed, presses jump and runs frames. Grounding comes either from real collisions through
 * GroundDetect or from triggering the events directly.
 */
using Assets.Scripts.Application.Event;
using Assets.Scripts.Platforms;
using Assets.Scripts.Player;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlayerTests
	{
		private ScoreAmmounts amounts;
		private Jump jump;

		private void Player(Vector2 position, float gravityScale = 1)
		{
			Scene.Add<EventManager>();
			amounts = Scene.Add<ScoreAmmounts>();
			amounts.jumpLanded = new ScoreEntry();
			amounts.jumpLandedMultiplier = new ScoreEntry();
			amounts.perfectLanding = new ScoreEntry();
			amounts.perfectLandingBooster = new ScoreEntry();
			var player = Scene.Body("Player", position, Vector2.one, false);
			player.rigidbody2D.gravityScale = gravityScale;
			jump = player.AddComponent<Jump>();
			// The curve runs from 5 at time 0 to 1 at 0.1 s. With multiplier 2, the first jump
			// frame gives 10.
			jump.velocityCurve = new AnimationCurve(new Keyframe(0, 5), new Keyframe(0.1f, 1));
			jump.multiplier = 2;
			jump.extraControlSpeedLimit = -2;
		}

		private Rigidbody2D Body { get { return jump.rigidbody2D; } }

		private void DropAt(float x, float y)
		{
			jump.transform.position = new Vector3(x, y);
			Body.velocity = Vector2.zero;
			Scene.Run(40);
		}

		private void Hold(int frames, float startVelocity)
		{
			Body.velocity = new Vector2(0, startVelocity);
			Host.Press("Jump");
			Scene.Run(frames);
		}

		[Fact]
		public void JumpFollowsTheCurveWhileHeldAndOnlyFromTheGround()
		{
			// With zero gravity, only Jump changes the vertical velocity.
			Scene.Load(() => Player(Vector2.zero, 0));
			Hold(1, 0);
			Assert.Equal(10, Body.velocity.y);
			// Once airborne and still holding jump, the velocity keeps following twice the curve
			// at the elapsed time.
			EventManager.Trigger(new PlayerUnGrounded());
			Scene.Run(3);
			Assert.Equal(2 * jump.velocityCurve.Evaluate(3 / 60f), Body.velocity.y, 3);
			// After 8 frames, about 0.13 s and past the curve's 0.1 s end, the jump no longer
			// drives the velocity.
			Scene.Run(4);
			Body.velocity = Vector2.zero;
			Scene.Run(1);
			Assert.Equal(0, Body.velocity.y);

			// Releasing jump and pressing again in the air does not start a new jump.
			Host.Release("Jump");
			Scene.Run(1);
			Hold(1, 0);
			Assert.Equal(0, Body.velocity.y);

			// Landing while jump is pressed starts a new jump on the next frame.
			EventManager.Trigger(new PlayerGrounded(null));
			Scene.Run(1);
			Assert.Equal(10, Body.velocity.y);
			Host.Release("Jump");
			Scene.Run(1);
			Body.velocity = Vector2.zero;
			Scene.Run(1);
			Assert.Equal(0, Body.velocity.y);
		}

		[Fact]
		public void ExtraControlHoldsTheFallUntilItsTimeOrTheLanding()
		{
			Scene.Load(() => Player(Vector2.zero, 0));
			EventManager.Trigger(new PlayerUnGrounded());
			// 0.5 s of extra control that does not end on landing.
			jump.ExtraControl(0.5f, false);
			// A -1 fall is slower than the -2 limit and is left alone, while a -5 fall is turned
			// into 1.9 with no x speed.
			Hold(1, -1);
			Assert.Equal(-1, Body.velocity.y);
			Hold(1, -5);
			Assert.Equal(new Vector2(0, 1.9f), Body.velocity);
			// After 30 more frames the 0.5 s has run out, and the -5 fall stays.
			Scene.Run(30);
			Hold(1, -5);
			Assert.Equal(-5, Body.velocity.y);

			Host.Release("Jump");
			// With endOnLand true, an endless extra control ends at the landing.
			jump.ExtraControl(float.PositiveInfinity, true);
			EventManager.Trigger(new PlayerGrounded(null));
			EventManager.Trigger(new PlayerUnGrounded());
			Hold(1, -5);
			Assert.Equal(-5, Body.velocity.y);
		}

		[Fact]
		public void LandingOnAKinematicBodyGroundsAndScoresButStaticGroundOnlyGrounds()
		{
			GameObject platform = null, ground = null;
			Scene.Load(() =>
			{
				Player(new Vector2(0, 1.5f));
				jump.gameObject.AddComponent<GroundDetect>();
				// A kinematic platform, static ground tagged StaticGround, and a loose
				// non-kinematic body with no gravity, spaced 10 units apart.
				platform = Scene.Body("Platform", Vector2.zero, new Vector2(4, 1), true);
				ground = Scene.Body("Ground", new Vector2(10, 0), new Vector2(4, 1), true);
				ground.tag = "StaticGround";
				Scene.Body("Loose", new Vector2(20, 0), new Vector2(4, 1), false).rigidbody2D.gravityScale = 0;
			});
			var grounded = Scene.Add<Heard<PlayerGrounded>>();
			var onMe = Scene.Add<Heard<PlayerGroundedOnMe>>();
			var ungrounded = Scene.Add<Heard<PlayerUnGrounded>>();
			var scores = Scene.Add<Heard<ScoreIncrement>>();
			var multipliers = Scene.Add<Heard<ScoreMultiplierIncrement>>();
			EventManager.RegisterListener(grounded);
			// PlayerGroundedOnMe is heard only on the platform object.
			EventManager.RegisterListener(onMe, platform);
			EventManager.RegisterListener(ungrounded);
			EventManager.RegisterListener(scores);
			EventManager.RegisterListener(multipliers);

			Scene.Run(40);
			Assert.Single(grounded.events);
			Assert.Same(platform, onMe.events[0].Collision.gameObject);
			Assert.Same(amounts.jumpLanded, scores.events[0].Entry);
			Assert.Same(amounts.jumpLandedMultiplier, multipliers.events[0].Entry);

			Body.velocity = new Vector2(0, 5);
			Scene.Run(2);
			Assert.Single(ungrounded.events);

			// Static ground adds a grounded event but no landing score.
			DropAt(10, 1.5f);
			Assert.Equal(2, grounded.events.Count);
			Assert.Single(scores.events);

			// Landing on the loose, non-kinematic body does not ground the player.
			DropAt(20, 1.5f);
			Assert.Equal(2, grounded.events.Count);

			// Rising into the platform from below does not count as grounding.
			jump.transform.position = new Vector3(0, -1.2f);
			Body.velocity = new Vector2(0, 5);
			Scene.Run(2);
			Assert.Equal(2, grounded.events.Count);
		}

		[Fact]
		public void LandingNearTheLeftEdgeIsPerfectUntilALandingAwayFromIt()
		{
			Scene.Load(() =>
			{
				Player(new Vector2(-1.2f, 1.5f));
				jump.gameObject.AddComponent<GroundDetect>();
				jump.gameObject.AddComponent<PerfectLandingCheck>().leftMargin = 0.3f;
				// Platform.velocity is static; setting it to 0 keeps the platform still.
				Platform.velocity = 0;
				var platform = Scene.Body("Platform", Vector2.zero, Vector2.one, true).AddComponent<Platform>();
				platform.loadOnStart = true;
				platform.lengthOnStart = 4;
				platform.transform.position = new Vector3(-1, 0);
			});
			var scores = Scene.Add<Heard<ScoreIncrement>>();
			var boosters = Scene.Add<Heard<ScoreBoosterIncrement>>();
			var ends = Scene.Add<Heard<ScoreBoosterEnd>>();
			EventManager.RegisterListener(scores);
			EventManager.RegisterListener(boosters);
			EventManager.RegisterListener(ends);

			Scene.Run(40);
			Assert.Contains(scores.events, e => e.Entry == amounts.perfectLanding);
			Assert.Same(amounts.perfectLandingBooster, boosters.events[0].Entry);
			Assert.Empty(ends.events);

			// A landing at x 2, away from the left edge, ends the booster.
			DropAt(2, 1.5f);
			Assert.Single(boosters.events);
			Assert.Same(amounts.perfectLandingBooster, ends.events[0].Entry);

			// A second ordinary landing sends no further end event while no booster is running.
			DropAt(1, 1.5f);
			Assert.Single(ends.events);
		}
	}
}
