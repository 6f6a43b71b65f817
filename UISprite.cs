using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A frame animation. animation names its data, Resources/UIData/Sprites/&lt;animation&gt;.json:
/// {"fps": 24, "files": ["path", ...], "images": [{"fileId", "width", "height", "imageId",
/// "offsetX", "offsetY", "anchorX", "anchorY"}, ...]}, one image per frame, each drawn from the
/// texture files[fileId] (a path under UIData/) over the sprite's box. An animation without data
/// is one frame, the texture of its own name. A sprite that does not loop stops on its last frame
/// and calls onFinish with itself. In a layout: "animation", "loop", "fps", "play".
/// </summary>
[Serializable]
public class UISprite : UIImage
{
	protected string m_animation;
	protected UnityScript.Lang.Array m_frames;
	protected UnityScript.Lang.Array m_textures;
	protected float m_fps;
	protected bool m_loop;
	protected bool m_playing;
	protected float m_startTime;
	protected int m_frame;
	protected ICallable m_onFinish;

	public UISprite()
	{
		m_frames = new UnityScript.Lang.Array();
		m_textures = new UnityScript.Lang.Array();
		m_fps = 24;
		m_loop = true;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		if (null != p_obj["animation"])
		{
			animation = p_obj["animation"].ToString();
		}
		if (null != p_obj["fps"])
		{
			m_fps = toFloat(p_obj["fps"]);
		}
		if (null != p_obj["loop"])
		{
			m_loop = toBool(p_obj["loop"]);
		}
		if (null != p_obj["play"] && toBool(p_obj["play"]))
		{
			play();
		}
	}

	/// <summary>
	/// Loads the animation of that name and shows its first frame.
	/// </summary>
	public virtual string animation
	{
		get { return m_animation; }
		set
		{
			m_animation = value;
			m_frames.Clear();
			m_textures.Clear();
			TextAsset asset = Resources.Load("UIData/Sprites/" + value) as TextAsset;
			Hashtable data = (null == asset) ? null : MiniJSON.MiniJSON.jsonDecode(asset.text) as Hashtable;
			if (null == data)
			{
				m_textures.push(Resources.Load(UIElement.assetPath() + value));
				Hashtable frame = new Hashtable();
				frame["fileId"] = 0;
				frame["width"] = 0;
				frame["height"] = 0;
				frame["imageId"] = 0;
				frame["offsetX"] = 0;
				frame["offsetY"] = 0;
				frame["anchorX"] = 0.0;
				frame["anchorY"] = 0.0;
				m_frames.push(new SpriteImage(frame));
			}
			else
			{
				if (null != data["fps"])
				{
					m_fps = toFloat(data["fps"]);
				}
				ArrayList files = data["files"] as ArrayList;
				for (int i = 0; i < files.Count; i++)
				{
					m_textures.push(Resources.Load(UIElement.assetPath() + files[i]));
				}
				ArrayList images = data["images"] as ArrayList;
				for (int i = 0; i < images.Count; i++)
				{
					m_frames.push(new SpriteImage(images[i] as Hashtable));
				}
			}
			gotoFrame(0);
		}
	}

	public virtual bool loop
	{
		get { return m_loop; }
		set { m_loop = value; }
	}

	/// <summary>
	/// Called with the sprite when an animation that does not loop ends; a delegate or an ICallable.
	/// </summary>
	public virtual object onFinish
	{
		set { m_onFinish = UIElement.toCallable(value); }
	}

	public virtual bool playing
	{
		get { return m_playing; }
	}

	/// <summary>
	/// Plays from the first frame.
	/// </summary>
	public virtual void play()
	{
		m_playing = true;
		m_startTime = Time.time;
		gotoFrame(0);
	}

	public virtual void stop()
	{
		m_playing = false;
	}

	public virtual void gotoAndStop(int p_frame)
	{
		m_playing = false;
		gotoFrame(p_frame);
	}

	protected virtual void gotoFrame(int p_frame)
	{
		m_frame = p_frame;
		if (p_frame < m_frames.length)
		{
			SpriteImage frame = m_frames[p_frame] as SpriteImage;
			m_image = (frame.fileId < m_textures.length) ? m_textures[frame.fileId] as Texture2D : null;
		}
	}

	public override void update()
	{
		base.update();
		if (!m_playing || 0 == m_frames.length)
		{
			return;
		}
		int frame = (int)Mathf.Floor((Time.time - m_startTime) * m_fps);
		if (frame < m_frames.length)
		{
			gotoFrame(frame);
		}
		else if (m_loop)
		{
			gotoFrame(frame % m_frames.length);
		}
		else
		{
			gotoFrame(m_frames.length - 1);
			m_playing = false;
			if (null != m_onFinish)
			{
				m_onFinish.Call(new object[] { this });
			}
		}
	}
}
