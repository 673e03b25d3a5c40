// Stand-in for the Unity engine: immediate-mode GUI calls that record what they draw and answer clicks.
namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUISkin : Object { }

	public enum ScaleMode { ScaleAndCrop }

	public static class GUI
	{
		internal static Vector2? click;
		static GUISkin currentSkin;
		static Rect area;

		/// <summary>Each script's OnGUI starts with the default skin.</summary>
		internal static void BeginScript() { currentSkin = null; }

		public static GUISkin skin
		{
			set
			{
				currentSkin = value;
				Record("Skin", default(Rect), null, null, null);
			}
		}

		public static int depth { get; set; }

		public static Color contentColor { get; set; }

		internal static void Record(string kind, Rect rect, string text, GUIStyle style, Texture texture)
		{
			Host.Drawn.Add(new Drawn { kind = kind, rect = rect, text = text, style = style?.name, texture = texture, skin = currentSkin ? currentSkin.name : null, depth = depth, color = contentColor });
		}

		public static void Box(Rect position, string text) { Record("Box", position, text, null, null); }

		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style, null); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text, style, null);
			// True on every frame the pending click falls inside the rect; Unity's Button is true
			// on the mouse release over it.
			return click.HasValue && position.Contains(click.Value);
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null, null); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, null, image); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Record("Texture", position, null, null, image);
		}

		internal static void BeginArea(Rect rect) { area = rect; }

		/// <summary>
		/// Draws the box over the whole area and ignores layout options; Unity's GUILayout stacks
		/// boxes one after another inside the area.
		/// </summary>
		internal static void LayoutBox(string text) { Record("Box", area, text, null, null); }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.BeginArea(screenRect); }

		public static void Box(string text, params GUILayoutOption[] options) { GUI.LayoutBox(text); }

		public static void EndArea() { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.Record("Rotate", new Rect(pivotPoint.x, pivotPoint.y, 0, 0), angle.ToString(System.Globalization.CultureInfo.InvariantCulture), null, null);
		}
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
