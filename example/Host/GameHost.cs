// The host example: does Unity's part for the game and no more. It creates the GameObject with the
// game component, runs Start as a coroutine, then steps frames (Engine.step, Update, the OnGUI
// passes of the frame's events, a Repaint pass) with the input it is given.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GameHost
{
	public const float FRAME_TIME = 1f / 30f;

	/// <summary>Real milliseconds each frame lasts, so that the server's answers arrive as the frames go by.</summary>
	public int m_frameMilliseconds = 33;

	private Game m_game;
	private List<Event> m_events = new List<Event>();
	private List<GUIDrawn> m_screen = new List<GUIDrawn>();
	private Vector2 m_mouse;

	public GameHost(string p_dataPath)
	{
		Application.persistentDataPath = p_dataPath;
		GameObject gameObject = new GameObject("Game");
		m_game = gameObject.AddComponent<Game>();
		m_game.StartCoroutine(m_game.Start());
	}

	public Game game
	{
		get { return m_game; }
	}

	/// <summary>What the last Repaint pass drew.</summary>
	public List<GUIDrawn> drawn
	{
		get { return m_screen; }
	}

	public bool quit
	{
		get { return Application.s_quit; }
	}

	/// <summary>Steps p_count frames.</summary>
	public void wait(int p_count)
	{
		for (int i = 0; i < p_count && !quit; i++)
		{
			frame();
		}
	}

	public void tap(float p_x, float p_y)
	{
		mouse(EventType.MouseDown, p_x, p_y, true);
		frame();
		mouse(EventType.MouseUp, p_x, p_y, false);
		frame();
	}

	/// <summary>A swipe: the press, ten moves along the line, the release.</summary>
	public void drag(float p_x1, float p_y1, float p_x2, float p_y2)
	{
		mouse(EventType.MouseDown, p_x1, p_y1, true);
		frame();
		for (int i = 1; i <= 10; i++)
		{
			mouse(EventType.MouseDrag, p_x1 + (p_x2 - p_x1) * i / 10f, p_y1 + (p_y2 - p_y1) * i / 10f, true);
			frame();
		}
		mouse(EventType.MouseUp, p_x2, p_y2, false);
		frame();
	}

	/// <summary>A key pressed for one frame and released on the next.</summary>
	public void key(KeyCode p_key)
	{
		Input.s_keys.Add(p_key);
		m_events.Add(keyEvent(EventType.KeyDown, p_key));
		frame();
		Input.s_keys.Remove(p_key);
		m_events.Add(keyEvent(EventType.KeyUp, p_key));
		frame();
	}

	/// <summary>Answers the open text input; false when none is open.</summary>
	public bool text(string p_text)
	{
		bool answered = AndroidJavaObject.answerTextInput(p_text);
		frame();
		return answered;
	}

	/// <summary>What the last Repaint pass drew, a line each: kind, rect, text or image name.</summary>
	public string screen()
	{
		StringBuilder text = new StringBuilder();
		foreach (GUIDrawn drawn in m_screen)
		{
			text.AppendLine(string.Format("{0} ({1:0},{2:0} {3:0}x{4:0}) {5}", drawn.kind, drawn.rect.x, drawn.rect.y, drawn.rect.width, drawn.rect.height, drawn.text));
		}
		return text.ToString();
	}

	private void mouse(EventType p_type, float p_x, float p_y, bool p_down)
	{
		m_mouse = new Vector2(p_x, p_y);
		Input.s_mouseButtons[0] = p_down;
		Event e = new Event();
		e.type = p_type;
		e.mousePosition = m_mouse;
		m_events.Add(e);
	}

	private Event keyEvent(EventType p_type, KeyCode p_key)
	{
		Event e = new Event();
		e.type = p_type;
		e.keyCode = p_key;
		e.mousePosition = m_mouse;
		return e;
	}

	private void frame()
	{
		System.Threading.Thread.Sleep(m_frameMilliseconds);
		Engine.step(FRAME_TIME);
		run(m_game.Update);
		// Unity sends a Layout event before each input event and the Repaint.
		List<Event> events = m_events;
		m_events = new List<Event>();
		foreach (Event e in events)
		{
			onGUI(EventType.Layout);
			Event.current = e;
			run(m_game.OnGUI);
		}
		onGUI(EventType.Layout);
		GUI.s_drawn.Clear();
		onGUI(EventType.Repaint);
		m_screen = new List<GUIDrawn>(GUI.s_drawn);
	}

	private void onGUI(EventType p_type)
	{
		Event e = new Event();
		e.type = p_type;
		e.mousePosition = m_mouse;
		Event.current = e;
		run(m_game.OnGUI);
	}

	/// <summary>As Unity does, an exception in a script is logged and the frame goes on.</summary>
	private static void run(System.Action p_method)
	{
		try
		{
			p_method();
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
	}
}
