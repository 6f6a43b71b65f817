// Stand-in for the Unity engine: IMGUI (GUI, GUIUtility, GUIStyle, Event); the draws of each Repaint pass are recorded in GUI.s_drawn, in screen coordinates, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		Repaint = 7,
		Layout = 8,
		Used = 12,
		mouseDown = 0,
		mouseUp = 1,
	}

	/// <summary>The event of the current OnGUI pass; the host sets Event.current before each pass.</summary>
	public class Event
	{
		private static Event s_current;

		/// <summary>Setting it starts a new GUI pass: matrix, color, enabled and groups are reset, as Unity does before each OnGUI.</summary>
		public static Event current
		{
			get { return s_current; }
			set
			{
				s_current = value;
				GUI.reset();
			}
		}

		public EventType type;
		public int button;
		public KeyCode keyCode;
		private Vector2 m_mousePosition;

		/// <summary>Set in screen pixels (top left origin); read in the current GUI space (groups and GUI.matrix undone), as Unity gives it.</summary>
		public Vector2 mousePosition
		{
			get { return GUI.toGuiSpace(m_mousePosition); }
			set { m_mousePosition = value; }
		}

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; }
		}
	}

	/// <summary>One draw of a Repaint pass: kind is "label", "texture" or "button"; text is the label or button text, or the texture's name.</summary>
	public class GUIDrawn
	{
		public string kind;
		public string text;
		public Rect rect;
		public Color color;

		public override string ToString() { return kind + " " + rect + " " + text; }
	}

	public static class GUI
	{
		/// <summary>Every draw of the Repaint passes since the host last cleared it.</summary>
		public static List<GUIDrawn> s_drawn = new List<GUIDrawn>();

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static bool enabled = true;

		/// <summary>Each open group's origin and its visible part (the group's rect cut by the enclosing groups), before the matrix.</summary>
		private static List<Vector2> s_groups = new List<Vector2>();
		private static List<Rect> s_clips = new List<Rect>();

		internal static void reset()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
			s_groups.Clear();
			s_clips.Clear();
		}

		internal static Vector2 groupOffset
		{
			get { return s_groups.Count > 0 ? s_groups[s_groups.Count - 1] : Vector2.zero; }
		}

		public static void BeginGroup(Rect p_position)
		{
			Rect rect = new Rect(groupOffset.x + p_position.x, groupOffset.y + p_position.y, p_position.width, p_position.height);
			s_groups.Add(new Vector2(rect.x, rect.y));
			s_clips.Add(s_clips.Count > 0 ? clip(rect, s_clips[s_clips.Count - 1]) : rect);
		}

		public static void EndGroup()
		{
			s_groups.RemoveAt(s_groups.Count - 1);
			s_clips.RemoveAt(s_clips.Count - 1);
		}

		/// <summary>The part of p_rect inside p_clip (width or height 0 or less when none is).</summary>
		private static Rect clip(Rect p_rect, Rect p_clip)
		{
			float x = Math.Max(p_rect.x, p_clip.x);
			float y = Math.Max(p_rect.y, p_clip.y);
			return new Rect(x, y, Math.Min(p_rect.xMax, p_clip.xMax) - x, Math.Min(p_rect.yMax, p_clip.yMax) - y);
		}

		internal static Vector2 toGuiSpace(Vector2 p_screen)
		{
			// Undoes the 2D part of the matrix, then the group offset.
			float det = matrix.m00 * matrix.m11 - matrix.m01 * matrix.m10;
			float x = p_screen.x - matrix.m03;
			float y = p_screen.y - matrix.m13;
			Vector2 local = new Vector2((matrix.m11 * x - matrix.m01 * y) / det, (matrix.m00 * y - matrix.m10 * x) / det);
			// As in Unity, outside the visible part of the open groups the mouse is far away, so what
			// a group clips takes no input.
			if (s_clips.Count > 0 && !s_clips[s_clips.Count - 1].Contains(local))
			{
				return new Vector2(-10000f, -10000f);
			}
			return local - groupOffset;
		}

		/// <summary>The rect on screen: placed in its groups, cut to them, then through the matrix.</summary>
		private static Rect toScreen(Rect p_rect)
		{
			Rect rect = new Rect(groupOffset.x + p_rect.x, groupOffset.y + p_rect.y, p_rect.width, p_rect.height);
			if (s_clips.Count > 0)
			{
				rect = clip(rect, s_clips[s_clips.Count - 1]);
			}
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = matrix.MultiplyPoint3x4(new Vector3(
					rect.x + (i % 2 == 0 ? 0f : rect.width),
					rect.y + (i < 2 ? 0f : rect.height), 0f));
				minX = Math.Min(minX, corner.x);
				minY = Math.Min(minY, corner.y);
				maxX = Math.Max(maxX, corner.x);
				maxY = Math.Max(maxY, corner.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		/// <summary>Draws wholly outside the open groups are not shown, so not recorded.</summary>
		private static void record(string p_kind, string p_text, Rect p_rect)
		{
			if (null == Event.current || Event.current.type != EventType.Repaint)
			{
				return;
			}
			if (s_clips.Count > 0)
			{
				Rect visible = clip(new Rect(groupOffset.x + p_rect.x, groupOffset.y + p_rect.y, p_rect.width, p_rect.height), s_clips[s_clips.Count - 1]);
				if (visible.width <= 0f || visible.height <= 0f)
				{
					return;
				}
			}
			GUIDrawn drawn = new GUIDrawn();
			drawn.kind = p_kind;
			drawn.text = p_text;
			drawn.rect = toScreen(p_rect);
			drawn.color = color;
			s_drawn.Add(drawn);
		}

		public static void Label(Rect p_position, string p_text)
		{
			record("label", p_text, p_position);
		}

		public static void Label(Rect p_position, string p_text, GUIStyle p_style)
		{
			record("label", p_text, p_position);
		}

		public static void DrawTexture(Rect p_position, Texture p_image)
		{
			record("texture", null == p_image ? null : p_image.name, p_position);
		}

		/// <summary>True when the current event is a mouse-up inside the button (the event is then used).</summary>
		public static bool Button(Rect p_position, string p_text, GUIStyle p_style)
		{
			string text = p_text;
			if (string.IsNullOrEmpty(text) && null != p_style.normal.background)
			{
				text = p_style.normal.background.name;
			}
			record("button", text, p_position);
			Event e = Event.current;
			if (enabled && null != e && e.type == EventType.MouseUp && p_position.Contains(e.mousePosition))
			{
				e.type = EventType.Used;
				return true;
			}
			return false;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float p_angle, Vector2 p_pivotPoint)
		{
			aroundPivot(Quaternion.Euler(0f, 0f, p_angle), Vector3.one, p_pivotPoint);
		}

		public static void ScaleAroundPivot(Vector2 p_scale, Vector2 p_pivotPoint)
		{
			aroundPivot(Quaternion.identity, new Vector3(p_scale.x, p_scale.y, 1f), p_pivotPoint);
		}

		private static void aroundPivot(Quaternion p_rotation, Vector3 p_scale, Vector2 p_pivotPoint)
		{
			Vector2 pivot = p_pivotPoint + GUI.groupOffset;
			GUI.matrix = Matrix4x4.TRS(pivot, p_rotation, p_scale) * Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight,
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic,
	}

	public class Font : Object
	{
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();
		public RectOffset overflow = new RectOffset();
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle = FontStyle.Normal;
	}
}
