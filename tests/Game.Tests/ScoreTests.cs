/*
 * Tests for the score components, driven through EventManager events inside the Scene test
 * harness. Each test builds a scene, triggers score, booster or milestone events, runs frames, and
 * then checks the logged sound plays, the totals, the text, the particle state and the GUI calls
 * in Host.Drawn.
 */
using System.Linq;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Score;
using Assets.Scripts.Score.Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ScoreTests
	{
		private static ScoreEntry Entry(int amount, string clip = null)
		{
			// A null clip name gives an entry with no sound effect. A named clip appears in the
			// log as "play <name>".
			return new ScoreEntry { ammount = amount, soundEffect = clip == null ? null : new AudioClip { name = clip } };
		}

		[Fact]
		public void KeeperAddsAmountTimesMultiplierTimesBoosterAndShowsIt()
		{
			ScoreKeeper keeper = null;
			Scene.Load(() =>
			{
				Scene.Add<EventManager>();
				Scene.Add<Camera>().tag = "MainCamera";
				keeper = Scene.Add<ScoreKeeper>();
				keeper.scoreText = Scene.Add<GUIText>();
				keeper.boosterText = Scene.Add<GUIText>();
				keeper.boosterEffects = Scene.Add<ParticleSystem>();
			});
			var newScores = Scene.Add<Heard<NewScoreSet>>();
			EventManager.RegisterListener(newScores);
			// The same booster entry is used for both increments and for ScoreBoosterEnd below, so
			// the end event refers to the exact entry that was added.
			var booster = Entry(2);

			var log = Scene.Log(() => EventManager.Trigger(new ScoreIncrement(Entry(10, "coin"))));
			EventManager.Trigger(new ScoreMultiplierIncrement(Entry(1)));
			EventManager.Trigger(new ScoreBoosterIncrement(booster));
			EventManager.Trigger(new ScoreBoosterIncrement(booster));
			EventManager.Trigger(new ScoreIncrement(Entry(10)));
			Scene.Run(1);

			Assert.Contains("play coin", log);
			// The expected values assume a multiplier and booster that each start at 1. The first
			// 10 scores 10×1×1. After +1 multiplier and two +2 boosters, the second 10 scores
			// 10×2×5 = 100, for 110.
			Assert.Equal(110, basic.Constants.currentScore);
			Assert.Equal(new[] { 10, 110 }, newScores.events.Select(e => e.NewScore));
			Assert.Equal("110", keeper.scoreText.text);
			Assert.Equal("5", keeper.boosterText.text);
			Assert.True(keeper.boosterEffects.isPlaying);

			// Ending the booster drops it back to 1, so the next 10 adds 10×2×1 = 20, giving 130.
			// It also clears the booster text and stops the effect.
			EventManager.Trigger(new ScoreBoosterEnd(booster));
			EventManager.Trigger(new ScoreIncrement(Entry(10)));
			Scene.Run(1);
			Assert.Equal("130", keeper.scoreText.text);
			Assert.Equal("", keeper.boosterText.text);
			Assert.False(keeper.boosterEffects.isPlaying);
		}

		/// <summary>
		/// The alpha curve fades from 1 to 0 by 0.5, while the height curve falls to -60 at 1. The
		/// height curve is therefore the longer one and sets how long the popup lives.
		/// </summary>
		private static ScorePopup Popup(bool background)
		{
			var popup = Scene.Add<ScorePopup>();
			popup.heightCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, -60));
			popup.alphaCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0));
			popup.style = new GUIStyle { fontSize = 10 };
			popup.background = background;
			popup.backgroundColor = Color.red;
			popup.backgroundMultiplier = 2;
			return popup;
		}

		[Fact]
		public void MilestonesFireOnceEachWithTheirClipsColourAndPopup()
		{
			ScoreMilestones milestones = null;
			Scene.Load(() =>
			{
				Scene.Add<EventManager>();
				milestones = Scene.Add<ScoreMilestones>();
				var popup = Popup(false);
				Host.Prefab(popup.gameObject);
				milestones.popupPrefab = popup.gameObject;
				milestones.clip = new AudioClip { name = "cheer" };
				milestones.popupPosition = new Vector2(0.5f, 0.5f);
				milestones.milestones = new[]
				{
					new Milestone { score = 10, message = "Ten", color = Color.red, specificClip = new AudioClip { name = "ten" } },
					new Milestone { score = 20, message = "Twenty", color = Color.blue },
					new Milestone { score = 30, message = "Thirty", color = Color.green }
				};
			});

			var log = Scene.Log(() => EventManager.Trigger(new NewScoreSet(10)));
			Scene.Run(1);
			// Reaching 10 plays the shared "cheer" clip first, then the milestone's own "ten"
			// clip.
			Assert.Equal("cheer\nten\n", log.Replace("play ", ""));
			Assert.Equal(Color.red, milestones.particleSystem.startColor);
			Assert.True(milestones.particleSystem.isPlaying);
			Assert.Contains(Host.Drawn, d => d.StartsWith("Label") && d.Contains("\"Ten\""));

			// 15 crosses no new milestone, so nothing is logged. 35 passes both 20 and 30, which
			// have no clips of their own, giving two cheers and the colour of the last one.
			Assert.Empty(Scene.Log(() => EventManager.Trigger(new NewScoreSet(15))));
			log = Scene.Log(() => EventManager.Trigger(new NewScoreSet(35)));
			Scene.Run(1);
			Assert.Equal("cheer\ncheer\n", log.Replace("play ", ""));
			Assert.Equal(Color.green, milestones.particleSystem.startColor);
			Assert.Contains(Host.Drawn, d => d.Contains("\"Thirty\""));
		}

		[Fact]
		public void PopupRisesAndFadesCentredOnItsPointUntilTheLongerCurveEnds()
		{
			ScorePopup popup = null;
			Scene.Load(() => popup = Popup(true));
			popup.Popup("Hi", new Vector2(0.5f, 0.5f));

			Scene.Run(1);
			// Box and label share one centre. The box is twice the label's 12-pixel size because
			// backgroundMultiplier is 2.
			Assert.Equal("Box (388, 294, 24, 24) \"\" font 10 color RGBA(1, 0, 0, 1)", Host.Drawn[0]);
			Assert.Equal("Label (394, 300, 12, 12) \"Hi\" font 10", Host.Drawn[1]);
			Scene.Run(15);
			// Fifteen frames later, the expected label is 15 pixels higher and at half alpha.
			Assert.Equal("Label (394, 285, 12, 12) \"Hi\" font 10 textColor RGBA(0, 0, 0, 0.5)", Host.Drawn[1]);
			Scene.Run(45);
			Assert.Empty(Host.Drawn);
		}
	}
}
