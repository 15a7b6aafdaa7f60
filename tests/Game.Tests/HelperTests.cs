/*
 * Exercises the small utility extensions and helpers: rectangle, string, array and vector
 * extensions, transform search and path building, weighted random picks, attribute lookups,
 * solid-colour textures, debug markers and the Nullable-to-bool conversion. Each test builds its
 * inputs directly. The tests that create GameObjects first call Scene.Load with an empty builder,
 * so those objects go into a freshly loaded level.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Attributes;
using Assets.Scripts.SelectorSystem;
using Assets.Scripts.UI.Actions;
using Assets.Scripts.Utilities;
using Assets.Scripts.Utilities.Extensions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HelperTests
	{
		[Fact]
		public void RectStringAndArrayExtensions()
		{
			// Expand(2) doubles the rectangle about its centre (5, 5): the 10 by 10 size becomes
			// 20 by 20, and the corner moves to 5 - 10 = -5 on each axis.
			Assert.Equal("(-5, -5, 20, 20)", new Rect(0, 0, 10, 10).Expand(2).ToString());
			Assert.Equal("ababab", "ab".Multiply(3));
			// A count of zero gives the empty string.
			Assert.Equal("", "ab".Multiply(0));
			Assert.Equal(new[] { 1, 2, 3 }, new[] { 1, 2 }.Append(3));
			// ListElements writes the separator after every element, the last one included, so two
			// elements give "1,2,".
			Assert.Equal("1,2,", new[] { 1, 2 }.ListElements(","));
		}

		[Fact]
		public void TransformSearchAndPath()
		{
			Scene.Load(() => { });
			var a = new GameObject("A").transform;
			var b = new GameObject("B").transform;
			var c = new GameObject("C").transform;
			b.parent = a;
			c.parent = b;
			Assert.Same(c, a.SearchChildren("C"));
			Assert.Null(a.SearchChildren("D"));
			// The path starts at the root and puts a slash before each name down to the transform.
			Assert.Equal("/A/B/C", c.GetPath());
		}

		[Fact]
		public void VectorExtensions()
		{
			var v = new Vector3(3, 0, 4);
			// With randomness 1 the result is the plain normalised direction: (3, 0, 4) has length
			// 5, so it becomes (0.6, 0, 0.8).
			Assert.Equal("(0.6, 0, 0.8)", v.RandomizeDirection(1).ToString());
			// Twenty samples at 0.75 must stay within 0.25 of that direction on x and y.
			for (int i = 0; i < 20; i++)
			{
				var r = v.RandomizeDirection(0.75f);
				Assert.InRange(r.x, 0.35f, 0.85f);
				Assert.InRange(r.y, -0.25f, 0.25f);
			}
			Assert.Equal(v, v.Copy());
			// Each component is multiplied by its own counterpart: 1*2, 2*3, 3*4.
			Assert.Equal(new Vector3(2, 6, 12), new Vector3(1, 2, 3).MultiplyAxis(new Vector3(2, 3, 4)));
		}

		[Fact]
		public void RandomPicksFollowTheirWeights()
		{
			Assert.Equal(5, new HashSet<int> { 5 }.SelectRandom());
			// A weight of zero for "a" leaves "b" as the only possible pick.
			Assert.Equal("b", new[] { "a", "b" }.Random(s => s == "a" ? 0 : 1));
			// An empty source yields null instead of throwing.
			Assert.Null(new string[0].Random(s => 1));
			// The weights are 1 to 3, so about 3000 of the 4000 picks should be "b"; the range
			// allows for sampling noise.
			var picks = Enumerable.Range(0, 4000).Select(i => new[] { "a", "b" }.Random(s => s == "a" ? 1 : 3)).Count(s => s == "b");
			Assert.InRange(picks, 2800, 3200);
		}

		[Fact]
		public void AttributeLookups()
		{
			Assert.Equal("Manages the event system. See XML docs for more details.", AttributeUtilities.GetAttribute<MonoDocAttribute>(typeof(EventManager)).Description);
			Assert.Null(AttributeUtilities.GetAttribute<MonoDocAttribute>(typeof(HelperTests)));
			Assert.True(AttributeUtilities.HasAttribute<SelectorAttribute>(typeof(SetGameState).GetField("state")));
			// A null field reports false instead of throwing.
			Assert.False(AttributeUtilities.HasAttribute<SelectorAttribute>((System.Reflection.FieldInfo)null));
			Assert.False(AttributeUtilities.HasAttribute<MonoDocAttribute>(typeof(HelperTests)));
		}

		[Fact]
		public void TexturesMarkersAndNullables()
		{
			var texture = ColorTools.MakeTextureOfColor(4, 2, Color.red);
			Assert.Equal((4, 2), (texture.width, texture.height));

			Scene.Load(() => { });
			var marker = GameObjectUtilities.CreateMarker(new Vector3(1, 2, 3), Color.blue);
			Assert.Equal(new Vector3(1, 2, 3), marker.transform.position);
			Assert.False(marker.GetComponent<Collider>().enabled);
			Assert.Equal(Color.blue, marker.renderer.material.GetColor("_Color"));

			// Null converts to false and any instance converts to true.
			Nullable none = null;
			Assert.False(none);
			Assert.True(new Nullable());
		}
	}
}
