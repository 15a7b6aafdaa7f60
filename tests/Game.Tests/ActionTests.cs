/*
 * Checks each button action by loading a scene with an event manager and one 100 by 40 button at
 * the top left that carries the action, then clicking it and asserting the effect. Load keeps the
 * button in a field and hands back the added action, so a test can change the action's fields
 * between clicks. Click pairs a Host.Click with one Scene.Run step and returns what that step
 * logged, so tests compare the order of analytics hits, URL openings and sounds as text.
 */
using System;
using System.Linq;
using Assets.Scripts.Application.Event;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Actions;
using Assets.Scripts.UI.Framework;
using Assets.Scripts.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ActionTests
	{
		private Button button;

		/// <summary>Loads a button at the top left with the action T on it, set up by setup.</summary>
		private T Load<T>(Action<T> setup = null, params Action[] levels) where T : ButtonAction
		{
			// Assigned inside the builder, so it holds the action only after Scene.Load has run
			// that builder.
			T action = null;
			Scene.Load(() =>
			{
				Scene.Add<EventManager>();
				button = Scene.Gui<Button>(100, 40);
				button.text = "B";
				button.upSprite = button.hoverSprite = button.downSprite = Scene.Sprite("sprite");
				action = button.gameObject.AddComponent<T>();
				if (setup != null) setup(action);
			}, 1, levels);
			return action;
		}

		/// <summary>
		/// Clicks (50, 20), the centre of the 100 by 40 button that Load places at the origin, then
		/// runs one step.
		/// </summary>
		private static string Click()
		{
			Host.Click(50, 20);
			return Scene.Log(() => Scene.Run(1));
		}

		[Fact]
		public void ChangeSceneLoadsItsLevel()
		{
			// The only extra level builder is expected to load as level 1, leaving its object
			// findable and no active object named GUIObject.
			Load<ChangeScene>(a => a.sceneIndex = 1, () => new GameObject("Level one"));
			Click();
			Assert.Equal(1, Application.loadedLevel);
			Assert.NotNull(GameObject.Find("Level one"));
			Assert.Null(GameObject.Find("GUIObject"));
		}

		[Fact]
		public void DisplayMessageShowsItsLabelForItsTimeInStepsFromTheLastClick()
		{
			Load<DisplayMessage>(a =>
			{
				a.message = "Saved";
				a.displayTime = 0.3f;
				a.rect = new Rect(0, 100, 80, 20);
				a.skin = new GUISkin();
			});
			Click();
			Assert.Contains("Label (0, 100, 80, 20) \"Saved\"", Host.Drawn);
			Scene.Run(20);
			Assert.Contains("Label (0, 100, 80, 20) \"Saved\"", Host.Drawn);
			Click();
			// Counted in steps: the label is still shown 21 steps after the first click and again
			// 21 steps after the second, 42 since the first, so the time restarts at each click;
			// 10 further steps, 31 since the second click, end it.
			Scene.Run(20);
			Assert.Contains("Label (0, 100, 80, 20) \"Saved\"", Host.Drawn);
			Scene.Run(10);
			Assert.DoesNotContain(Host.Drawn, d => d.Contains("Saved"));
		}

		[Fact]
		public void ExitQuitsTheApplication()
		{
			Load<Exit>();
			Host.Quit = false;
			Click();
			Assert.True(Host.Quit);
		}

		[Fact]
		public void ObjectActivityActivatesThenDeactivates()
		{
			GameObject on = null, off = null, both = null;
			Load<GameObjectActivity>(a =>
			{
				on = new GameObject("On");
				on.SetActive(false);
				off = new GameObject("Off");
				both = new GameObject("Both");
				a.activate = new[] { on, both };
				a.deactivate = new[] { off, both };
			});
			Click();
			// Both sits in both lists and ends inactive, so deactivation is applied after
			// activation.
			Assert.Equal((true, false, false), (on.activeSelf, off.activeSelf, both.activeSelf));
		}

		[Fact]
		public void ListMoverMovesTheSelectedItemAsSetAndNothingWithoutASelection()
		{
			ItemList from = null, to = null;
			var mover = Load<ItemListMover>(a =>
			{
				a.from = from = Scene.Gui<ItemList>(200, 200, 0, 100);
				a.to = to = Scene.Gui<ItemList>(200, 200, 300, 100);
				a.shouldAdd = true;
			});
			from.AddObject(new Item { name = "x" });
			from.AddObject(new Item { name = "y" });
			Click();
			Assert.Equal(("xy", ""), (Scene.Names(from), Scene.Names(to)));

			// From spans y 100 to 300, and with rows 55 apart as in the item-list test, y 180
			// falls in the second row (155 to 205) and selects y; the earlier click, with nothing
			// selected, copied nothing.
			Host.Click(100, 180);
			Scene.Run(1);
			Click();
			Assert.Equal(("xy", "y"), (Scene.Names(from), Scene.Names(to)));
			mover.shouldAdd = false;
			mover.shouldRemove = true;
			// With shouldRemove set and shouldAdd cleared, the click takes y out of from and
			// leaves to unchanged.
			Click();
			Assert.Equal(("x", "y"), (Scene.Names(from), Scene.Names(to)));
		}

		[Fact]
		public void OpenGameAdSendsItsHitThenOpensTheAdLink()
		{
			Load<OpenGameAd>();
			basic.Constants.adLink = "http://ads.example/1";
			Assert.Equal("analytics hit: type=Event category=Internal Advertisement screen=AdClicked session=end\nopen URL http://ads.example/1\n", Click());
		}

		[Fact]
		public void OpenUrlSendsItsHitThenOpensItsUrl()
		{
			Load<OpenURL>(a => a.URL = "http://games.example/more");
			// adLink is set too, to show that OpenURL opens its own URL and not the ad link.
			basic.Constants.adLink = "http://ads.example/1";
			Assert.Equal("analytics hit: type=Event category=More Games screen=ButtonClicked session=end\nopen URL http://games.example/more\n", Click());
		}

		[Fact]
		public void PlayAudioPlaysItsClip()
		{
			Load<PlayAudio>(a => a.clip = new AudioClip { name = "beep" });
			Assert.Equal("play beep\n", Click());
		}

		[Fact]
		public void GameStatePausesAndResumesWithTheirEvents()
		{
			var state = Load<SetGameState>(a => a.pauseTimeScale = 0.25f);
			var paused = Scene.Add<Heard<GamePaused>>();
			var resumed = Scene.Add<Heard<GameResumed>>();
			EventManager.RegisterListener(paused);
			EventManager.RegisterListener(resumed);
			// The first click pauses: the time scale takes pauseTimeScale and only GamePaused is
			// heard; setting RESUME then restores 1 and raises one GameResumed.
			Click();
			Assert.Equal((0.25f, 1, 0), (Time.timeScale, paused.events.Count, resumed.events.Count));
			state.state = GameState.RESUME;
			Click();
			Assert.Equal((1f, 1, 1), (Time.timeScale, paused.events.Count, resumed.events.Count));
		}

		[Fact]
		public void SubjectTellsEveryObserverStillAdded()
		{
			var subject = Load<Subject>(a => a.bEvent = ButtonEvent.MOUSE_CLICK);
			Observer kept = new Observer(), removed = new Observer();
			subject.AddObserver(kept);
			subject.AddObserver(removed);
			Click();
			subject.RemoveObserver(removed);
			Click();
			Assert.Equal(new[] { "click B", "click B" }, kept.heard);
			Assert.Equal(new[] { "click B" }, removed.heard);
		}

		[Fact]
		public void ToggleVolumeSwitchesBetweenOnAndOff()
		{
			Load<ToggleVolume>();
			// Starting from 0.6 shows that the first click turns a nonzero volume off and the
			// second restores full volume 1, not the earlier 0.6.
			AudioListener.volume = 0.6f;
			Click();
			Assert.Equal(0, AudioListener.volume);
			Click();
			Assert.Equal(1, AudioListener.volume);
		}

		[Fact]
		public void PauseActivitySendsAScreenHitThenSwitchesObjects()
		{
			GameObject menu = null, hud = null;
			Load<pauseActivity>(a =>
			{
				menu = new GameObject("Menu");
				menu.SetActive(false);
				hud = new GameObject("Hud");
				a.activate = new[] { menu };
				a.deactivate = new[] { hud };
			});
			// The click's step logs one Appview hit; the menu, inactive before, is then on and the
			// hud off.
			Assert.Equal("analytics hit: type=Appview screen=Pause Button Pressed\n", Click());
			Assert.Equal((true, false), (menu.activeSelf, hud.activeSelf));
		}
	}
}
