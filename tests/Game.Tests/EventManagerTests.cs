/*
 * Tests event dispatch by context: a listener registered with a context hears only triggers that
 * carry it, one registered without a context hears triggers except those that also pass the
 * listener itself, and unregistering stops delivery. Build adds two PlatformScoreIncrement
 * objects, A and B, both mapped to the jumpLanded entry worth 5, and a Heard listener for
 * ScoreIncrement.
 */
using Assets.Scripts.Application.Event;
using Assets.Scripts.Platforms;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EventManagerTests
	{
		private ScoreAmmounts amounts;
		private GameObject a, b;
		private Heard<ScoreIncrement> scores;

		private void Build()
		{
			Scene.Add<EventManager>();
			amounts = Scene.Add<ScoreAmmounts>();
			amounts.jumpLanded = new ScoreEntry { ammount = 5 };
			a = Scene.Add<PlatformScoreIncrement>("A").gameObject;
			b = Scene.Add<PlatformScoreIncrement>("B").gameObject;
			a.GetComponent<PlatformScoreIncrement>().variableName = b.GetComponent<PlatformScoreIncrement>().variableName = "jumpLanded";
			scores = Scene.Add<Heard<ScoreIncrement>>();
		}

		[Fact]
		public void ContextListenerHearsOnlyTriggersWithItsContext()
		{
			Scene.Load(Build);
			EventManager.RegisterListener(scores);

			// Only the trigger carrying A's object makes A's component raise a ScoreIncrement;
			// another object or no context reaches neither A nor B.
			EventManager.Trigger(new PlayerGroundedOnMe(null), a);
			EventManager.Trigger(new PlayerGroundedOnMe(null), new object());
			EventManager.Trigger(new PlayerGroundedOnMe(null));

			Assert.Single(scores.events);
			Assert.Same(amounts.jumpLanded, scores.events[0].Entry);
		}

		[Fact]
		public void ListenerWithoutContextHearsEveryTriggerButDontCallSelfAndNothingAfterUnregistering()
		{
			Scene.Load(Build);
			EventManager.RegisterListener(scores);
			var entry = new ScoreEntry();

			EventManager.Trigger(new ScoreIncrement(entry));
			EventManager.Trigger(new ScoreIncrement(entry), a);
			// The third and fourth triggers also pass scores itself, so it skips them and counts 2
			// of 4.
			EventManager.Trigger(new ScoreIncrement(entry), (IEventListener)scores);
			EventManager.Trigger(new ScoreIncrement(entry), a, scores);
			Assert.Equal(2, scores.events.Count);

			EventManager.UnregisterListener(scores);
			// Unregistering a listener that was never registered is expected to pass quietly.
			EventManager.UnregisterListener<PlayerGrounded>(new Heard<PlayerGrounded>());
			EventManager.Trigger(new ScoreIncrement(entry));
			Assert.Equal(2, scores.events.Count);
		}

		[Fact]
		public void RegisteringAgainAddsContextsAndANullContextKeepsThem()
		{
			Scene.Load(Build);
			var entry = new ScoreEntry();
			EventManager.RegisterListener(scores, a);
			EventManager.RegisterListener(scores, b);
			// The null context is logged and ignored, so only a and b reach scores and the trigger
			// without a context does not.
			var log = Scene.Log(() => EventManager.RegisterListener(scores, null));

			EventManager.Trigger(new ScoreIncrement(entry), a);
			EventManager.Trigger(new ScoreIncrement(entry), b);
			EventManager.Trigger(new ScoreIncrement(entry));

			Assert.Equal(2, scores.events.Count);
			Assert.Contains("null context", log);
		}
	}
}
