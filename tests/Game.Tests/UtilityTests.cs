/*
 * Tests for utility components: ad listeners kept across level loads that log callbacks and send
 * analytics hits, XML config lookup, numbered icon loading, per-frame and game-start update
 * workers, the queued coroutine starter, the global parent hierarchy and the selection attribute.
 * Counter is a component that records each update event it receives, so tests can check which
 * updates arrived and how many.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Application;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Attributes;
using Assets.Scripts.SelectorSystem;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Actions;
using Assets.Scripts.Utilities;
using Assets.Scripts.Utilities.Updates;
using MELRATEC;
using MELRATEC.Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A test's Updatable, as a component so that the scene holds it.</summary>
	public class Counter : MonoBehaviour, Updatable
	{
		/// <summary>
		/// Events are kept in arrival order, so assertions can compare whole sequences.
		/// </summary>
		public readonly List<UpdateEvent> events = new List<UpdateEvent>();

		public void Update(UpdateEvent updateEvent) { events.Add(updateEvent); }
	}

	public class UtilityTests
	{
		[Fact]
		public void AdmobListenerIsKeptAcrossLevelsLogsCallbacksAndSendsHits()
		{
			AdmobAdListener first = null;
			// The level-1 builder adds a second listener. After loading that level, only the first
			// instance remains.
			Scene.Load(() => first = Scene.Add<AdmobAdListener>(), 1, () => Scene.Add<AdmobAdListener>());
			Application.LoadLevel(1);
			Assert.Same(first, Object.FindObjectsOfType<AdmobAdListener>().Single());

			var log = Scene.Log(() =>
			{
				AdmobAdAgent.OnReceiveAd();
				AdmobAdAgent.OnFailedToReceiveAd("timeout");
				AdmobAdAgent.OnPresentScreenInterstitial();
				AdmobAdAgent.OnDismissScreenInterstitial();
			});
			// With debug on, every callback logs a "Fired" line. Only the interstitial present and
			// dismiss callbacks are followed by an analytics hit.
			Assert.Equal(new[]
			{
				"AdmobAdListener - OnReceiveAd() Fired.",
				"AdmobAdListener - OnFailedToReceiveAd() Fired. Error: timeout",
				"AdmobAdListener - OnPresentScreenInterstitial() Fired.",
				"analytics hit: type=Event category=External Advertisement screen=AdShown session=end",
				"AdmobAdListener - OnDismissScreenInterstitial() Fired.",
				"analytics hit: type=Event category=External Advertisement screen=AdDismissed session=end"
			}, log.TrimEnd().Split('\n'));

			// With debug off, the "Fired" lines disappear and only the hits are logged. These
			// callbacks use the "External Adverts" category.
			first.debug = false;
			log = Scene.Log(() =>
			{
				AdmobAdAgent.OnLeaveApplicationInterstitial();
				AdmobAdAgent.OnAdShown();
				AdmobAdAgent.OnAdHidden();
			});
			Assert.Equal("analytics hit: type=Event category=External Adverts screen=AdClicked session=end\nanalytics hit: type=Event category=External Adverts screen=AdShown session=end\n", log);
		}

		[Fact]
		public void IasListenerIsKeptAcrossLevelsAndLogsUntilDisabled()
		{
			IASListener first = null;
			Scene.Load(() => first = Scene.Add<IASListener>(), 1, () => Scene.Add<IASListener>());
			Application.LoadLevel(1);
			Assert.Same(first, Object.FindObjectsOfType<IASListener>().Single());
			// m_debug is private, so reflection turns logging on.
			typeof(IASListener).GetField("m_debug", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(first, true);

			var log = Scene.Log(() =>
			{
				IAS.OnAdReceived(null, new EventAdArgs { AdInfo = new AdInfo { Description = "game" } });
				IAS.OnAdFailedToLoad(null, null);
				IAS.OnAdShown(null, null);
				IAS.OnAdHidden(null, null);
			});
			Assert.Equal("Ad received: game\nAd failed to load\nAd shown\nAd hidden\n", log);

			first.enabled = false;
			// Once the listener is disabled, the handler may be null, hence the guard. Nothing is
			// logged.
			Assert.Empty(Scene.Log(() => { if (IAS.OnAdShown != null) IAS.OnAdShown(null, null); }));
		}

		[Fact]
		public void ConfigReadsTheGameFileAndReportsBadValues()
		{
			// This key holds the text "Icons". The numeric reads give -1 and the bool read gives
			// false for it.
			const string icons = "gui/numbered_spell_icons_directory";
			Assert.Equal("Icons", Config.GetString(icons));
			Assert.Equal(-1, Config.GetInt(icons));
			Assert.Equal(-1, Config.GetFloat(icons));
			Assert.False(Config.GetBool(icons));
			// Preset to non-null so the assertion proves an unknown path returns null. The logged
			// error shows the path prefixed with "config/".
			string missing = "";
			Assert.Contains("Invalid xPath to XML config file: 'config/gui/none'", Scene.Log(() => missing = Config.GetString("gui/none")));
			Assert.Null(missing);
		}

		[Fact]
		public void NumberedIconsComeFromTheConfiguredFolder()
		{
			Assert.Equal("2", UIUtilities.GetNumberedIcon(2).name);
			// Preset to a placeholder so the null check proves the lookup itself returned null.
			Texture2D icon = Scene.Tex("placeholder");
			Assert.Contains("No numbered icon for 99 found", Scene.Log(() => icon = UIUtilities.GetNumberedIcon(99)));
			Assert.Null(icon);

			// The icon cache is static. It is cleared so the folder is read again with the extra
			// "1a.png" present, and with that copy present a lookup of 2 throws. The finally block
			// deletes the copy and clears the cache, so later tests read the real folder.
			var cache = typeof(UIUtilities).GetField("cachedIcons", BindingFlags.NonPublic | BindingFlags.Static);
			var icons = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Icons");
			File.Copy(Path.Combine(icons, "1.png"), Path.Combine(icons, "1a.png"));
			cache.SetValue(null, null);
			try
			{
				Assert.Throws<System.NullReferenceException>(() => UIUtilities.GetNumberedIcon(2));
			}
			finally
			{
				File.Delete(Path.Combine(icons, "1a.png"));
				cache.SetValue(null, null);
			}
		}

		[Fact]
		public void FrameWorkerUpdatesItsUpdatablesEveryFrame()
		{
			FrameUpdateWorker worker = null;
			Scene.Load(() =>
			{
				worker = Scene.Add<FrameUpdateWorker>();
				worker.Constructor("Worker");
			});
			Counter kept = new Counter(), removed = new Counter();
			worker.AddUpdatable(kept);
			worker.AddUpdatable(removed);
			// The worker's name carries its current object count.
			Assert.Equal("Worker (2 objects)", worker.name);
			Scene.Run(2);
			worker.RemoveUpdatabe(removed);
			Scene.Run(1);
			Assert.Equal("Worker (1 objects)", worker.name);
			// The kept counter gets all three frame updates. The removed one gets only the two
			// from before its removal.
			Assert.Equal(Enumerable.Repeat(UpdateEvent.FRAME_UPDATE, 3), kept.events);
			Assert.Equal(2, removed.events.Count);
		}

		[Fact]
		public void GameStartAlertsEveryUpdatableOnceALevel()
		{
			Counter first = null, second = null, hidden = null;
			var log = Scene.Log(() => Scene.Load(() =>
			{
				Scene.Add<GameStartWorker>();
				Scene.Add<GameStartWorker>();
				first = Scene.Add<Counter>();
			}, 2, () =>
			{
				Scene.Add<GameStartWorker>();
				second = Scene.Add<Counter>();
				hidden = Scene.Add<Counter>();
				hidden.gameObject.SetActive(false);
			}));
			// Two workers in the first level log a duplicate error, yet the counter still receives
			// exactly one GAME_START.
			Assert.Contains("Error: GameStartWorker has been instantiated multiple times", log);
			Assert.Equal(new[] { UpdateEvent.GAME_START }, first.events);

			Application.LoadLevel(1);
			Scene.Run(1);
			Assert.Equal(new[] { UpdateEvent.GAME_START }, second.events);
			// The inactive counter receives no GAME_START.
			Assert.Empty(hidden.events);
		}

		/// <summary>
		/// The name is added on the coroutine's first step, and then the coroutine ends.
		/// </summary>
		private static IEnumerator Note(List<string> notes, string name)
		{
			notes.Add(name);
			yield break;
		}

		[Fact]
		public void CoroutineCreatorStartsOneQueuedCoroutineAFrameNewestFirst()
		{
			Scene.Load(() => Scene.Add<CoroutineCreator>());
			var notes = new List<string>();
			CoroutineCreator.CreateCoroutine(Note(notes, "old"));
			CoroutineCreator.CreateCoroutine(Note(notes, "new"));
			// Only the newest queued coroutine starts on the first frame, and "old" starts on the
			// next. One starts per frame, last in first out.
			Scene.Run(1);
			Assert.Equal(new[] { "new" }, notes);
			Scene.Run(1);
			Assert.Equal(new[] { "new", "old" }, notes);
		}

		[Fact]
		public void GlobalParentMakesEachSubParentOnce()
		{
			GlobalParent global = null;
			Scene.Load(() => global = Scene.Add<GlobalParent>());
			var effects = GlobalParent.GetSubParent("Effects");
			Assert.Same(effects, GlobalParent.GetSubParent("Effects"));
			Assert.Same(global.transform, effects.parent);
			Assert.Equal("Miscellaneous", GlobalParent.GetMiscellaneousParent().name);
			// The two children are the Effects and Miscellaneous sub-parents, each created once.
			Assert.Equal(2, global.transform.childCount);

			Scene.Load(() => { });
			// Loading an empty scene removes the global parent. The getter then logs an error and
			// returns null.
			Assert.Contains("Global Parent was not yet loaded", Scene.Log(() => Assert.True(GlobalParent.GetGlobalParent() == null)));
		}

		[Fact]
		public void SelectionAttributeMatchesAndListsItsIds()
		{
			var pause = AttributeUtilities.GetAttribute<ShowOnSelectionAttribute>(typeof(SetGameState).GetField("pauseTimeScale"));
			Assert.True(pause.MatchesSelection((int)GameState.PAUSE));
			Assert.False(pause.MatchesSelection((int)GameState.RESUME));
			// ToString lists the ids separated by commas, or "No Selections" when there are none.
			Assert.Equal("1, 2", new ShowOnSelectionAttribute(1, 2).ToString());
			Assert.Equal("No Selections", new ShowOnSelectionAttribute().ToString());
		}
	}
}
