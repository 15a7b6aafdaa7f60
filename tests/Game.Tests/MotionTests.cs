/*
 * Checks per-frame followers and movers: a tail piece closing on its parent, a follower easing
 * each axis at its own speed, and a platform mover whose locked axis keeps its start value. Each
 * test reads positions after the frames Scene.Load runs, which is one unless a count is given.
 */
using Assets.Scripts.Platforms;
using Assets.Scripts.Player;
using Assets.Scripts.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MotionTests
	{
		[Fact]
		public void TailClosesItsShareOfTheGapBehindItsParent()
		{
			TailPiece tail = null;
			Scene.Load(() =>
			{
				tail = Scene.Add<TailPiece>();
				tail.parent = new GameObject("Parent").transform;
				tail.parent.position = new Vector3(5, 2);
				tail.followDistance = 1;
				tail.speed = 6;
			});
			Assert.Equal("(0.4, 0.2, 0)", tail.transform.position.ToString());
		}

		[Fact]
		public void FollowerClosesEachAxisByItsSpeedAndASlowAxisStays()
		{
			FollowTransform follower = null;
			Scene.Load(() =>
			{
				follower = Scene.Add<FollowTransform>();
				follower.target = new GameObject("Target").transform;
				follower.target.position = new Vector3(10, 10, 10);
				follower.speeds = new Vector3(6, 0.005f, 3);
			});
			// In one 1/60 s frame x closes 6/60 of its 10 unit gap, reaching 1, and z closes 3/60,
			// reaching 0.5. The y axis, with speed 0.005, stays at 0.
			Assert.Equal("(1, 0, 0.5)", follower.transform.position.ToString());
		}

		[Fact]
		public void LockedAxesKeepTheirStartValues()
		{
			MovePlatforms mover = null;
			Scene.Load(() =>
			{
				// The body is not kinematic, so gravity pulls it down over the 30 frames while the
				// lock holds x at its start value of 1.
				mover = Scene.Body("Locked", new Vector2(1, 2), Vector2.one, false).AddComponent<MovePlatforms>();
				mover.velocity = 6;
				mover.gameObject.AddComponent<LockTransformAxis>().x = true;
			}, 30);
			Assert.Equal(1, mover.transform.position.x);
			Assert.True(mover.transform.position.y < 1);
		}
	}
}
