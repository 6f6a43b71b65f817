// Stand-in for the Unity engine's frame loop: Engine.step, called by the host once a frame, advances Time, takes the input, resumes coroutines and delivers the device's queued answers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal float m_seconds;

		public WaitForSeconds(float p_seconds)
		{
			m_seconds = p_seconds;
		}
	}

	public class Coroutine
	{
		internal IEnumerator m_routine;
		internal float m_resumeTime;
		internal Coroutine m_waitFor;
		internal bool m_done;
	}

	public static class Engine
	{
		private static List<Coroutine> s_coroutines = new List<Coroutine>();
		private static List<Action> s_answers = new List<Action>();

		/// <summary>Call once a frame, before Update: sets Time.deltaTime, advances Time.time, takes the input the host set, resumes the coroutines whose wait is over, then delivers the device's answers.</summary>
		public static void step(float p_deltaTime)
		{
			Time.deltaTime = p_deltaTime;
			Time.time += p_deltaTime;
			Input.latch();
			foreach (Coroutine coroutine in s_coroutines.ToArray())
			{
				if (Time.time >= coroutine.m_resumeTime && (null == coroutine.m_waitFor || coroutine.m_waitFor.m_done))
				{
					resume(coroutine);
				}
			}
			s_coroutines.RemoveAll(delegate(Coroutine c) { return c.m_done; });
			List<Action> answers = s_answers;
			s_answers = new List<Action>();
			foreach (Action answer in answers)
			{
				try
				{
					answer();
				}
				catch (Exception e)
				{
					// As on the device, an exception in a callback is logged and the frame goes on.
					Debug.Log(e);
				}
			}
		}

		/// <summary>For a host that starts the game again in the same process: forgets every GameObject, coroutine, queued answer and held input, as a new player process would.</summary>
		public static void reset()
		{
			GameObject.s_objects.Clear();
			s_coroutines.Clear();
			s_answers.Clear();
			Input.s_keys.Clear();
			System.Array.Clear(Input.s_mouseButtons, 0, Input.s_mouseButtons.Length);
			Input.latch();
			Input.latch();
			Application.s_quit = false;
		}

		internal static Coroutine start(IEnumerator p_routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.m_routine = p_routine;
			resume(coroutine);
			if (!coroutine.m_done)
			{
				s_coroutines.Add(coroutine);
			}
			return coroutine;
		}

		private static void resume(Coroutine p_coroutine)
		{
			p_coroutine.m_waitFor = null;
			if (!p_coroutine.m_routine.MoveNext())
			{
				p_coroutine.m_done = true;
				return;
			}
			object current = p_coroutine.m_routine.Current;
			if (current is WaitForSeconds)
			{
				p_coroutine.m_resumeTime = Time.time + ((WaitForSeconds)current).m_seconds;
			}
			else if (current is Coroutine)
			{
				p_coroutine.m_waitFor = (Coroutine)current;
			}
		}

		/// <summary>Sends p_method(p_value) to the named GameObject on the next step, as the device's answers arrive.</summary>
		internal static void answer(string p_gameObjectName, string p_method, string p_value)
		{
			s_answers.Add(delegate
			{
				GameObject target = GameObject.Find(p_gameObjectName);
				if (null == target)
				{
					Debug.Log("SendMessage: no GameObject named " + p_gameObjectName);
					return;
				}
				target.SendMessage(p_method, p_value);
			});
		}
	}
}
