/*
 * Tests the UI framework by reading back, as text, what each control draws in a step: Host.Drawn
 * lists the draw calls with their rectangles, and the assertions compare it after Scene.Run.
 * Observer records button notifications, Item is a list entry that can draw its own label, and
 * Combo draws a ComboBox over three entries on each GUI pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Actions;
using Assets.Scripts.UI.Framework;
using Assets.Scripts.UI.Other;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A test's observer: keeps what it hears of a button.</summary>
	public class Observer : ButtonObserver
	{
		public readonly List<string> heard = new List<string>();

		public void Clicked(Button button) { heard.Add("click " + button.text); }
		public void MouseEnter(Button button) { heard.Add("enter " + button.text); }
		public void MouseExit(Button button) { heard.Add("exit " + button.text); }
	}

	public class Item : Listable, SelfDrawingListable
	{
		public string name;
		public bool started;

		public Color GetIconTint() { return Color.green; }
		/// <summary>
		/// Named after the item plus " icon", which is how the list assertions see the icons.
		/// </summary>
		public Texture2D GetIcon() { return Scene.Tex(name + " icon"); }
		public string GetName() { return name; }
		public void Start() { started = true; }
		/// <summary>
		/// Draws at (0, 0); the self-drawing list test sees it at (10, 10), its list's corner.
		/// </summary>
		public void Draw() { GUI.Label(new Rect(0, 0, 50, 20), name); }
	}

	public class Combo : MonoBehaviour
	{
		public readonly ComboBox box = new ComboBox(0);
		public Rect rect;
		private readonly GUIContent[] items = { new GUIContent("one"), new GUIContent("two"), new GUIContent("three") };

		private void OnGUI()
		{
			// ComboBox(0) starts on the first entry, so a closed box shows one.
			box.List(rect, items[box.GetSelectedItemIndex()].text, items, new GUIStyle { fontSize = 10 });
		}
	}

	public class GuiTests
	{
		private static void Sprites(Button button)
		{
			button.upSprite = Scene.Sprite("up");
			button.hoverSprite = Scene.Sprite("hover");
			button.downSprite = Scene.Sprite("down");
		}

		/// <summary>An action on an object whose own control runs it; the Button the action requires stays off.</summary>
		private static void Act<T>(GUIObject on) where T : ButtonAction
		{
			on.gameObject.AddComponent<T>();
			on.GetComponent<Button>().enabled = false;
		}

		[Fact]
		public void LayoutPlacesRootsOnTheScreenAndChildrenInTheirParentEveryFrame()
		{
			Rectangle root = null;
			Scene.Load(() =>
			{
				root = Scene.Add<Rectangle>();
				root.texture = Scene.Tex("root");
				var t = root.GTransform;
				t.screenAnchor = t.objectAnchor = Anchor.CENTRE;
				t.userDimensions = new Vector2(0.5f, 0.5f);
				var child = Scene.Gui<Rectangle>(0.5f, 0.5f, -10, -20);
				child.texture = Scene.Tex("child");
				child.transform.parent = root.transform;
				var c = child.GTransform;
				c.screenAnchor = c.objectAnchor = Anchor.SOUTH_EAST;
				c.dimensionsMode = Mode.Percentage;
			}, 2);
			// The numbers fit an 800 by 600 screen: the centred root at half size is (200, 150,
			// 400, 300); the child, half of that at 200 by 150, sits at the root's bottom-right
			// corner (600, 450) less its size, (400, 300), moved by (-10, -20) to (390, 280).
			Assert.Equal(new[] { "DrawTexture (200, 150, 400, 300) root", "DrawTexture (390, 280, 200, 150) child" }, Host.Drawn);

			// A userPosition of 0.1 moves the root 80 pixels across the 800-wide screen and the
			// child follows: 200 to 280, 390 to 470.
			root.GTransform.userPosition = new Vector2(0.1f, 0);
			Scene.Run(1);
			Assert.Equal(new[] { "DrawTexture (280, 150, 400, 300) root", "DrawTexture (470, 280, 200, 150) child" }, Host.Drawn);
		}

		[Fact]
		public void RectangleDrawsItsTextureInItsScaleMode()
		{
			Scene.Load(() =>
			{
				var rectangle = Scene.Gui<Rectangle>(30, 20, 5, 5);
				rectangle.texture = Scene.Tex("box");
				rectangle.scaleMode = ScaleMode.ScaleAndCrop;
			});
			Assert.Equal(new[] { "DrawTexture (5, 5, 30, 20) box ScaleAndCrop" }, Host.Drawn);
		}

		[Fact]
		public void ButtonRunsTheActionsOfEachPointerEventAndItsHotkey()
		{
			Button button = null;
			Scene.Load(() =>
			{
				button = Scene.Gui<Button>(100, 40);
				button.text = "Go";
				button.hotkey = KeyCode.Space;
				Sprites(button);
				// One Subject per ButtonEvent value, so the observer hears every kind of event.
				foreach (ButtonEvent e in Enum.GetValues(typeof(ButtonEvent))) button.gameObject.AddComponent<Subject>().bEvent = e;
			});
			var observer = new Observer();
			foreach (var subject in button.GetComponents<Subject>()) subject.AddObserver(observer);
			Assert.Equal("DrawTextureWithTexCoords (0, 0, 100, 40) up", Host.Drawn[0]);

			Host.Click(50, 20);
			Scene.Run(1);
			// Clicking inside gives the click before the enter, and the hover sprite stays while
			// the pointer rests there.
			Assert.Equal(new[] { "click Go", "enter Go" }, observer.heard);
			Assert.Equal("DrawTextureWithTexCoords (0, 0, 100, 40) hover", Host.Drawn[0]);
			Host.Click(500, 500);
			Host.PressKey(KeyCode.Space);
			Scene.Run(1);
			// Clicking at (500, 500) moves the pointer out, giving exit, and the hotkey clicks
			// although the pointer is outside.
			Assert.Equal(new[] { "click Go", "enter Go", "exit Go", "click Go" }, observer.heard);
			Assert.Equal("DrawTextureWithTexCoords (0, 0, 100, 40) up", Host.Drawn[0]);
		}

		[Fact]
		public void PanelDrawsItsRoundedBackgroundAndFourTurnedEdges()
		{
			Panel panel = null;
			Scene.Load(() =>
			{
				panel = Scene.Gui<Panel>(100.2f, 50, 10.4f, 20.6f);
				panel.background = Scene.Tex("background");
			});
			// The fractional rectangle is rounded: 10.4 to 10, 20.6 to 21, 100.2 to 100.
			Assert.Equal(new[] { "DrawTexture (10, 21, 100, 50) background" }, Host.Drawn);

			panel.edge = Scene.Tex("edge", 8, 4);
			panel.corner = Scene.Tex("corner", 4, 4);
			Scene.Run(1);
			// The top edge sits just above the background, its height taken from the 4-pixel edge
			// texture: 21 less 4 is 17.
			Assert.Equal("DrawTexture (10, 17, 100, 4) edge", Host.Drawn[1]);
			Assert.Equal(new[] { "", " rotation 90", " rotation 180", " rotation 270" },
				Host.Drawn.Where(d => d.Contains(" edge")).Select(d => d.Substring(d.IndexOf(" edge") + 5)));
			Assert.Equal(4, Host.Drawn.Count(d => d.Contains(" corner")));
		}

		[Fact]
		public void ImageDrawsItsTintedImageAndNothingWithoutOne()
		{
			Image image = null;
			Scene.Load(() =>
			{
				image = Scene.Gui<Image>(50, 50);
				image.tint = Color.red;
				image.scaleMode = ScaleMode.ScaleToFit;
			});
			// Without an image nothing is drawn, tint or not.
			Assert.Empty(Host.Drawn);
			image.image = Scene.Tex("picture");
			Scene.Run(1);
			Assert.Equal(new[] { "DrawTexture (0, 0, 50, 50) picture ScaleToFit color RGBA(1, 0, 0, 1)" }, Host.Drawn);
		}

		[Fact]
		public void TextIsDrawnAtItsSizeAndColourOverItsTexture()
		{
			Scene.Load(() =>
			{
				var text = Scene.Gui<Text>(200, 40);
				text.text = "Hello";
				text.fontSizeRatio = 0.5f;
				text.textColor = Color.blue;
				text.textureOverride = Scene.Tex("paper");
			});
			// The font size is the height times fontSizeRatio: 40 times 0.5 is 20.
			Assert.Equal(new[] { "Label (0, 0, 200, 40) \"Hello\" font 20 textColor RGBA(0, 0, 1, 1) over paper" }, Host.Drawn);
		}

		[Fact]
		public void TextFieldKeepsTypedTextUpToItsLengthThroughItsFilters()
		{
			TextField field = null;
			Scene.Load(() =>
			{
				field = Scene.Gui<TextField>(200, 40);
				field.maxLength = 5;
			});
			Host.Click(10, 10);
			Host.Type("abcdefg");
			Scene.Run(1);
			// Seven typed characters are cut to the maximum of five.
			Assert.Equal("abcde", field.text);
			Assert.StartsWith("TextField (0, 0, 200, 40) \"abcde\"", Host.Drawn[0]);

			field.text = "";
			field.useAllowRegex = true;
			field.allowRegex = "^[a-z]*$";
			Host.Type("ab1");
			Scene.Run(1);
			Host.Type("xy");
			Scene.Run(1);
			// The step that typed ab1 adds nothing, not even ab, so a change that fails the filter
			// is dropped whole.
			Assert.Equal("xy", field.text);

			field.useAllowRegex = false;
			field.useBanRegex = true;
			field.banRegex = "bad";
			Host.Type("bad");
			Scene.Run(1);
			Host.Type("z");
			Scene.Run(1);
			// The ban filter works the same way: bad is rejected and z is kept.
			Assert.Equal("xyz", field.text);
		}

		[Fact]
		public void ItemListShowsSelectsAndKeepsItsItemsWithinItsLimit()
		{
			ItemList list = null;
			Scene.Load(() =>
			{
				list = Scene.Gui<ItemList>(200, 100);
				list.maxItems = 3;
				list.highlight = Scene.Tex("highlight");
				list.clickAudio = new AudioClip { name = "click" };
				list.tooManyItemsAudio = new AudioClip { name = "full" };
			});
			list.AddObject(new Item { name = "a" });
			list.AddObject(new Item { name = "b" });
			Scene.Run(1);
			// Rows are 55 apart, each a 50 by 50 icon and a 150-wide button, so two items give a
			// 110-high view.
			Assert.Equal(new[]
			{
				"ScrollView (0, 0, 200, 100) view (0, 0, 200, 110)",
				"DrawTexture (0, 0, 50, 50) a icon color RGBA(0, 1, 0, 1)", "Button (50, 0, 150, 50) \"a\"",
				"DrawTexture (0, 55, 50, 50) b icon color RGBA(0, 1, 0, 1)", "Button (50, 55, 150, 50) \"b\""
			}, Host.Drawn);

			// (100, 80) falls in the second row, 55 to 105, so b is selected with the click sound.
			Host.Click(100, 80);
			Assert.Equal("play click\n", Scene.Log(() => Scene.Run(1)));
			Assert.Equal("b", list.GetSelected().GetName());
			Assert.Contains("DrawTexture (50, 55, 150, 50) highlight", Host.Drawn);

			list.AddObject(new Item { name = "c" });
			// The list already holds its maximum of three, so a fourth plays the full sound.
			Assert.Equal("play full\n", Scene.Log(() => list.AddObject(new Item { name = "d" })));
			list.RemoveObject(1);
			// Removing the selected b at index 1 leaves the selection on index 0.
			Assert.Equal(0, list.GetSelectedIndex());
			list.AddObjectAt(new Item { name = "d" }, 1, true);
			list.AddObjectAt(new Item { name = "e" }, 0, false);
			Assert.Equal("ead", Scene.Names(list));
			// This click selects a, now at index 1; removing e at index 0 keeps a selected.
			Host.Click(100, 80);
			Scene.Run(1);
			list.RemoveObject(0);
			Assert.Equal("a", list.GetSelected().GetName());

			list.Clear();
			list.AddObject(new Item { name = "a" });
			Scene.Run(1);
			// After Clear and a new item the selection is -1.
			Assert.Equal(-1, list.GetSelectedIndex());
			Assert.Equal(2, Host.Drawn.Count);
		}

		[Fact]
		public void SelfDrawingListStartsEachItemAndLetsItDrawItself()
		{
			SelfDrawingItemList list = null;
			Scene.Load(() =>
			{
				list = Scene.Gui<SelfDrawingItemList>(200, 100, 10, 10);
				list.maxItemSize = 60;
			});
			var a = new Item { name = "a" };
			list.AddObject(a);
			list.AddObject(new Item { name = "b" });
			// AddObject starts an item at once, before any step runs.
			Assert.True(a.started);
			Scene.Run(1);
			// Two items make the view 130 high, 65 per item with maxItemSize 60, and each item
			// draws at the list's corner.
			Assert.Equal(new[] { "ScrollView (10, 10, 200, 100) view (10, 10, 200, 130)", "Label (10, 10, 50, 20) \"a\"", "Label (10, 10, 50, 20) \"b\"" }, Host.Drawn);

			list.RemoveObject(0);
			Scene.Run(1);
			Assert.Equal(new[] { "Label (10, 10, 50, 20) \"b\"" }, Host.Drawn);
			list.Clear();
			Scene.Run(1);
			Assert.Empty(Host.Drawn);
		}

		[Fact]
		public void ComboBoxOpensOnAClickSelectsAnItemAndClosesWhenAnotherOpens()
		{
			Combo first = null, second = null;
			Scene.Load(() =>
			{
				first = Scene.Add<Combo>();
				first.rect = new Rect(0, 0, 100, 20);
				second = Scene.Add<Combo>();
				second.rect = new Rect(200, 0, 100, 20);
			});
			Assert.Equal("Button (0, 0, 100, 20) \"one\"", Host.Drawn[0]);

			Host.Click(50, 10);
			Scene.Run(1);
			// Clicking the closed box opens a three-row grid 36 high, 12 per row, with the first
			// entry selected.
			Assert.Equal("SelectionGrid (0, 0, 100, 36) \"one|two|three\" selected 0", Host.Drawn[1]);
			// y 30 lies in the third row, 24 to 36, so index 2, three, is picked and the box shows
			// it closed.
			Host.Click(50, 30);
			Scene.Run(1);
			Assert.Equal(2, first.box.GetSelectedItemIndex());
			Assert.Equal("Button (0, 0, 100, 20) \"three\"", Host.Drawn[0]);

			Host.Click(50, 10);
			Scene.Run(1);
			Host.Click(250, 10);
			Scene.Run(1);
			Assert.False(first.box.IsClicked);
			Assert.True(second.box.IsClicked);
			// Opening the second box closes the first, which goes back to its button while the
			// second draws its box.
			Assert.Equal(new[] { "Button (0, 0, 100, 20) \"three\"", "Box (200, 0, 100, 36) \"\"" }, Host.Drawn.Take(2));
		}

		[Fact]
		public void AdvertDrawsItsFramedSpriteAndRunsItsActions()
		{
			Advert advert = null;
			Scene.Load(() =>
			{
				advert = Scene.Gui<Advert>(100, 50, 50, 50);
				advert.posAd = advert.GTransform;
				advert.upSprite = advert.hoverSprite = advert.downSprite = Scene.Sprite("sprite");
				advert.adBackground = Scene.Tex("frame");
				Act<OpenGameAd>(advert);
			});
			// The frame is drawn 25 pixels beyond the advert's (50, 50, 100, 50) on each side.
			Assert.Equal(new[] { "DrawTexture (25, 25, 150, 100) frame", "DrawTextureWithTexCoords (50, 50, 100, 50) sprite" }, Host.Drawn.Take(2));
			// Loading sets the ad link to the advert's default.
			Assert.Equal("http://www.arcade-hub.example/tag/unity", basic.Constants.adLink);

			advert.adTexture = Scene.Tex("loaded", 400, 200);
			Host.Click(100, 75);
			var log = Scene.Log(() => Scene.Run(1));
			// Once adTexture is set it replaces the sprite.
			Assert.Equal("DrawTextureWithTexCoords (50, 50, 100, 50) loaded", Host.Drawn[1]);
			Assert.Contains("open URL http://www.arcade-hub.example/tag/unity", log);
		}

		[Fact]
		public void BreakAdAsksForAnAdvertAndShowsTheLoadedOneWhileAdsAreShown()
		{
			IAS ias = null;
			int failed = 0, hidden = 0;
			EventHandler onFailed = (s, e) => failed++, onHidden = (s, e) => hidden++;
			IAS.OnAdFailedToLoad += onFailed;
			IAS.OnAdHidden += onHidden;
			try
			{
				Scene.Load(() =>
				{
					ias = Scene.Add<IAS>("IAS");
					var ad = Scene.Gui<breakAd>(100, 50);
					ad.upSprite = ad.hoverSprite = ad.downSprite = Scene.Sprite("sprite");
					ad.hotkey = KeyCode.Return;
					Act<OpenGameAd>(ad);
				});
				// Each handler runs once during the load.
				Assert.Equal((1, 1), (failed, hidden));
				ias.LoadedAdTexture = Scene.Tex("ias advert", 400, 200);
				ias.LoadedAdInfo = new AdInfo { Description = "http://ads.example/game" };
				Scene.Run(1);
				// While showAd is false the button keeps its sprite though an advert is loaded.
				Assert.Equal("DrawTextureWithTexCoords (0, 0, 100, 50) sprite", Host.Drawn[0]);

				basic.Constants.showAd = true;
				Scene.Run(1);
				Host.Click(50, 25);
				var log = Scene.Log(() => Scene.Run(1));
				Assert.Equal("DrawTextureWithTexCoords (0, 0, 100, 50) ias advert", Host.Drawn[0]);
				// With showAd on, the loaded advert is drawn and a click opens the URL from its
				// Description.
				Assert.Contains("open URL http://ads.example/game", log);
				Host.PressKey(KeyCode.Return);
				Host.Click(500, 500);
				// The Return hotkey and a click outside in the same step open just one URL.
				Assert.Single(Scene.Log(() => Scene.Run(1)).Split('\n'), l => l.StartsWith("open URL"));
			}
			finally
			{
				// The handlers and showAd are static, so they are restored even when an assertion
				// fails, leaving later tests unaffected.
				IAS.OnAdFailedToLoad -= onFailed;
				IAS.OnAdHidden -= onHidden;
				basic.Constants.showAd = false;
			}
		}
	}
}
