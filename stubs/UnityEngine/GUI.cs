// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is rendered: each draw call of
// the Repaint pass adds a line to Host.Drawn, which is the stand-in's screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, KeyDown = 4, Repaint = 7, Used = 12,
		mouseDown = 0, mouseUp = 1
	}

	public enum FocusType
	{
		Passive
	}

	public enum ScaleMode
	{
		StretchToFill, ScaleAndCrop, ScaleToFit
	}

	public class Event
	{
		public static Event current;

		public EventType type;

		/// <summary>The pointer in GUI coordinates, with its origin at the top left.</summary>
		public Vector2 mousePosition;

		/// <summary>The text typed this frame, in a KeyDown pass.</summary>
		public string character = string.Empty;

		/// <summary>
		/// Ignores controlID and returns the raw type, whereas Unity can give a control a different
		/// type, such as Ignore, when another control holds the mouse or keyboard.
		/// </summary>
		public EventType GetTypeForControl(int controlID) { return type; }
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public float fixedWidth;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			fontSize = other.fontSize;
			fixedWidth = other.fixedWidth;
		}

		/// <summary>
		/// A fontSize of 0 measures here as 12, whereas Unity takes 0 to mean the font's own size.
		/// Sizes come from fixed ratios, not real glyph widths.
		/// </summary>
		private float Size { get { return fontSize == 0 ? 12 : fontSize; } }

		/// <summary>A character is 0.6 x fontSize wide and a line 1.2 x fontSize high.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			var lines = (content.text ?? string.Empty).Split('\n');
			return new Vector2(0.6f * Size * lines.Max(l => l.Length), 1.2f * Size * lines.Length);
		}

		/// <summary>
		/// The width is ignored, so text never wraps. Unity wraps to the width when the style has
		/// word wrap on.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return CalcSize(content).y; }

		public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle textField = new GUIStyle { name = "textfield" };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar", fixedWidth = 15 };

		public GUIStyle GetStyle(string styleName)
		{
			return new[] { box, label, button, textField, verticalScrollbar }
				.First(s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
		}
	}

	public static class GUIUtility
	{
		internal static int controlCount;

		public static int GetControlID(FocusType focus) { return ++controlCount; }

		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			double r = angle * Math.PI / 180;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			var rotate = new Matrix4x4
			{
				m00 = cos, m01 = -sin, m10 = sin, m11 = cos,
				m03 = pivot.x - cos * pivot.x + sin * pivot.y,
				m13 = pivot.y - sin * pivot.x - cos * pivot.y
			};
			GUI.matrix = rotate * GUI.matrix;
		}
	}

	public static class GUI
	{
		private static GUISkin currentSkin;
		private static readonly GUISkin defaultSkin = new GUISkin();
		private static readonly Stack<Vector2> offsets = new Stack<Vector2>();

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		public static GUISkin skin
		{
			get { return currentSkin ?? defaultSkin; }
			set { currentSkin = value; }
		}

		private static Vector2 Offset { get { return offsets.Count == 0 ? Vector2.zero : offsets.Peek(); } }

		internal static void BeginPass()
		{
			offsets.Clear();
			matrix = Matrix4x4.identity;
			color = Color.white;
			currentSkin = null;
			GUIUtility.controlCount = 0;
		}

		/// <summary>
		/// Only group, area and scroll offsets apply here. GUI.matrix moves nothing and hit tests
		/// use unrotated rects, whereas Unity transforms both drawing and input by GUI.matrix.
		/// </summary>
		internal static Rect ToScreen(Rect r) { return new Rect(r.x + Offset.x, r.y + Offset.y, r.width, r.height); }

		internal static void Push(Vector2 by) { offsets.Push(Offset + by); }
		internal static void Pop() { if (offsets.Count > 0) offsets.Pop(); }

		private static string Quote(string text) { return "\"" + text + "\""; }

		/// <summary>The font size, text colour and background of a style, where they are not the defaults.</summary>
		private static string Styled(GUIStyle style)
		{
			if (style == null) return "";
			var extra = style.fontSize == 0 ? "" : " font " + style.fontSize;
			if (style.normal.textColor != Color.black) extra += " textColor " + style.normal.textColor;
			return style.normal.background == null ? extra : extra + " over " + style.normal.background.name;
		}
		private static string Name(Texture t) { return t == null ? "none" : t.name; }

		/// <summary>
		/// A click counts when MouseUp lands inside the rect, wherever the MouseDown was, whereas
		/// Unity's button also needs the press to have started on it.
		/// </summary>
		private static bool Released(Rect rect)
		{
			var e = Event.current;
			if (e.type != EventType.MouseUp || !ToScreen(rect).Contains(e.mousePosition)) return false;
			e.Use();
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style = null) { Host.Record("Label", position, Quote(text), Styled(style)); }
		public static void Box(Rect position, string text, GUIStyle style = null) { Host.Record("Box", position, Quote(text), Styled(style)); }

		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			Host.Record("Button", position, Quote(text), Styled(style));
			return Released(position);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style = null) { return Button(position, content.text, style); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			Host.Record("DrawTexture", position, Name(image), scaleMode == ScaleMode.StretchToFill ? "" : " " + scaleMode);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			bool full = texCoords.x == 0 && texCoords.y == 0 && texCoords.width == 1 && texCoords.height == 1;
			Host.Record("DrawTextureWithTexCoords", position, Name(image), full ? "" : " coords " + texCoords);
		}

		/// <summary>Returns the text with what was typed while the pointer was over it, cut to maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			text = text ?? string.Empty;
			Host.Record("TextField", position, Quote(text), Styled(style));
			var e = Event.current;
			if (e.type == EventType.KeyDown && ToScreen(position).Contains(e.mousePosition))
			{
				text += e.character;
				e.Use();
			}
			return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		/// <summary>Returns the cell under a MouseUp, else the selection given.</summary>
		public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style)
		{
			Host.Record("SelectionGrid", position, Quote(string.Join("|", contents.Select(c => c.text))), " selected " + selected);
			if (!Released(position)) return selected;
			var e = Event.current;
			int rows = (contents.Length + xCount - 1) / xCount;
			var screen = ToScreen(position);
			int column = (int)((e.mousePosition.x - screen.x) / (screen.width / xCount));
			int row = (int)((e.mousePosition.y - screen.y) / (screen.height / rows));
			int cell = row * xCount + column;
			return cell < contents.Length ? cell : selected;
		}

		/// <summary>
		/// Only shifts later rects, whereas Unity also clips drawing and input to the group.
		/// </summary>
		public static void BeginGroup(Rect position) { Push(new Vector2(position.x, position.y)); }
		public static void EndGroup() { Pop(); }

		/// <summary>
		/// No scrollbars are drawn, nothing is clipped, and the scroll position comes back
		/// unchanged, whereas Unity moves it by scrollbar drags and the wheel.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Host.Record("ScrollView", position, "view " + viewRect);
			Push(new Vector2(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y));
			return scrollPosition;
		}

		public static void EndScrollView(bool handleScrollWheel) { Pop(); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.Push(new Vector2(screenRect.x, screenRect.y)); }
		public static void EndArea() { GUI.Pop(); }
		/// <summary>
		/// Does nothing here, whereas in Unity it adds that many pixels of gap to the automatic
		/// layout. BeginArea likewise only offsets and sets no area size.
		/// </summary>
		public static void Space(float pixels) { }
	}
}
