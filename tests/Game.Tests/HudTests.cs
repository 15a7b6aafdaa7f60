/*
 * Checks HUD pieces by reading what the test host logs as drawn (Host.Drawn) or by reading
 * transforms: the tutorial panel, the padded high score, the unpadded current score, and the
 * background that scales to the screen and frames the effects camera. Components are configured
 * inside Scene.Load builders, so they are in place before the first frame runs.
 */
using System.Linq;
using Assets.Scripts.Player;
using Assets.Scripts.UI.Framework;
using Assets.Scripts.UI.Menus;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HudTests
	{
		/// <summary>
		/// Each Tutorial call overwrites this field, so after level 1 loads it refers to that
		/// level's panel rather than the first one.
		/// </summary>
		private GameObject tutorial;

		/// <summary>
		/// Builds a 100 by 20 pixel panel whose text holds the "[jump]" placeholder; the test
		/// expects it drawn as the bound key.
		/// </summary>
		private void Tutorial()
		{
			var panel = Scene.Gui<Panel>(100, 20);
			panel.background = Scene.Tex("panel", 1, 1);
			var text = panel.gameObject.AddComponent<Text>();
			text.text = "Press [jump]!";
			text.skin = panel.skin;
			panel.gameObject.AddComponent<TutorialInfo>();
			tutorial = panel.gameObject;
		}

		[Fact]
		public void TutorialShowsTheJumpInputOnTheFirstRunUntilAJump()
		{
			// Level 0 and level 1 both use this builder, and two frames run after loading.
			Scene.Load(Tutorial, 2, Tutorial);
			var panel = Object.FindObjectsOfType<Panel>().Single();
			Assert.Contains(Host.Drawn, d => d.StartsWith("Label (0, 0, 100, 20) \"Press Space!\""));
			Host.Press("Jump");
			Scene.Run(1);
			Assert.False(panel.gameObject.activeSelf);

			// Level 1 builds a fresh panel, and it is inactive after one frame, so the jump made
			// on level 0 still counts on the new level.
			Application.LoadLevel(1);
			Scene.Run(1);
			Assert.False(tutorial.activeSelf);
		}

		[Fact]
		public void HighScoreIsDrawnAsSevenPaddedDigitsWithEdges()
		{
			Scene.Load(() =>
			{
				// 4521 is drawn padded to seven digits as 0004521.
				PlayerPrefs.SetInt("score", 4521);
				var font = Scene.Gui<spriteFont>(40, 50);
				font.background = Scene.Tex("digits", 400, 50);
				font.edge = Scene.Tex("edge", 8, 4);
				font.corner = Scene.Tex("corner", 4, 4);
			});
			var cells = Host.Drawn.Where(d => d.StartsWith("DrawTextureWithTexCoords")).ToList();
			// Each cell takes a tenth of the 400 pixel digit strip: cell 0 shows digit 0 (u 0),
			// cell 3 digit 4 (u 0.4) and cell 6 digit 1 (u 0.1). Cells step 28 pixels apart, so
			// cell 3 sits at 84 and cell 6 at 168.
			Assert.Equal(7, cells.Count);
			Assert.Equal("DrawTextureWithTexCoords (0, 0, 40, 50) digits coords (0, 0, 0.1, 1)", cells[0]);
			Assert.Equal("DrawTextureWithTexCoords (84, 0, 40, 50) digits coords (0.4, 0, 0.1, 1)", cells[3]);
			Assert.Equal("DrawTextureWithTexCoords (168, 0, 40, 50) digits coords (0.1, 0, 0.1, 1)", cells[6]);
			// The edge is drawn four times, once per quarter turn, and the corner texture is also
			// drawn four times.
			Assert.Equal(new[] { "", " rotation 90", " rotation 180", " rotation 270" },
				Host.Drawn.Where(d => d.Contains(" edge")).Select(d => d.Substring(d.IndexOf(" edge") + 5)));
			Assert.Equal(4, Host.Drawn.Count(d => d.Contains(" corner")));
		}

		[Fact]
		public void CurrentScoreIsDrawnUnpadded()
		{
			// currentScore is static, so it is set before loading and stays visible to the font
			// during the level.
			basic.Constants.currentScore = 305;
			Scene.Load(() => Scene.Gui<spriteFont2>(40, 50, 10).background = Scene.Tex("digits", 400, 50));
			// 305 gives three cells with no padding, starting at the x offset of 10 and stepping
			// 28 pixels: 10, 38, 66, showing digits 3, 0, 5.
			Assert.Equal(new[] { "(10, 0, 40, 50) digits coords (0.3, 0, 0.1, 1)", "(38, 0, 40, 50) digits coords (0, 0, 0.1, 1)", "(66, 0, 40, 50) digits coords (0.5, 0, 0.1, 1)" },
				Host.Drawn.Select(d => d.Substring(d.IndexOf(' ') + 1)));
		}

		[Fact]
		public void BackgroundFillsTheScreenWidthAgainAfterAResizeAndFitsTheEffectsCamera()
		{
			Background background = null;
			Camera effects = null;
			Scene.Load(() =>
			{
				var cam = Scene.Add<Camera>();
				effects = Scene.Add<EffectsCam>().GetComponent<Camera>();
				effects.GetComponent<EffectsCam>().sizeTestCam = cam;
				background = Scene.Add<Background>();
				background.GetComponent<MeshRenderer>().material.mainTexture = new Texture2D(1024, 512);
				background.cam = cam;
				background.effects = effects.GetComponent<EffectsCam>();
			});
			Assert.Equal("(6.67, 13.33, 13.33)", background.transform.localScale.ToString());
			// The effects camera spans the full width and 0.67 of the height, centred vertically
			// with 0.17 above and below.
			Assert.Equal("(0, 0.17, 1, 0.67)", effects.rect.ToString());
			// The finally block restores 800 by 600 so later tests start from the default
			// resolution.
			try
			{
				Screen.SetResolution(1000, 600, false);
				Scene.Run(1);
				// Widening the screen from 800 to 1000 scales the background by 1.25: 6.67 becomes
				// 8.33 and 13.33 becomes 16.67.
				Assert.Equal("(8.33, 16.67, 16.67)", background.transform.localScale.ToString());
			}
			finally
			{
				Screen.SetResolution(800, 600, false);
			}
		}
	}
}
