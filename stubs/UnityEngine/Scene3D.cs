// Stand-in for the Unity engine: the 3D scene types (Transform, Camera, Renderer, SkinnedMeshRenderer, Animation, AnimationState, TextMesh) hold their values and render nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> m_children = new List<Transform>();
		private Transform m_parent;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			// This setter only moves the link and the children lists, while localPosition,
			// localRotation and localScale keep their values, so the world pose follows the new
			// parent. Unity instead keeps the world position, rotation and scale and changes the
			// local values.
			set
			{
				if (null != m_parent)
				{
					m_parent.m_children.Remove(this);
				}
				m_parent = value;
				if (null != m_parent)
				{
					m_parent.m_children.Add(this);
				}
			}
		}

		public Quaternion rotation
		{
			get { return null == m_parent ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = null == m_parent ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		private Vector3 lossyScale
		{
			get { return null == m_parent ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return null == m_parent ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition); }
			set
			{
				if (null == m_parent)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
				Vector3 scale = m_parent.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public float GetScreenWidth() { return Screen.width; }

		public float GetScreenHeight() { return Screen.height; }

		/// <summary>Perspective projection over the whole screen: x, y in pixels from the bottom left, z the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p_position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p_position - transform.position);
			float focal = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float aspect = (float)Screen.width / Screen.height;
			float x = local.x * focal / aspect / local.z;
			float y = local.y * focal / local.z;
			return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, local.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public bool updateWhenOffscreen;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;

		public static implicit operator bool(AnimationState p_state)
		{
			return null != p_state;
		}
	}

	/// <summary>Holds its clips' states by name; enumerating it gives the states.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState>();

		public AnimationState this[string p_name]
		{
			get
			{
				foreach (AnimationState state in m_states)
				{
					if (state.name == p_name)
					{
						return state;
					}
				}
				return null;
			}
		}

		/// <summary>Nothing plays here.</summary>
		public bool IsPlaying(string p_name)
		{
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			return m_states.GetEnumerator();
		}
	}
}
