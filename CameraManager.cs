using UnityEngine;

/// <summary>
/// The scene camera and its views: 0 looks over the whole court (idle, drill), 1 is the match view
/// that follows the ball along the court. update eases the camera toward the view; reset puts it
/// there at once.
/// </summary>
[System.Serializable]
public class CameraManager
{
	[System.NonSerialized]
	private static Camera s_camera;

	// per view: height, distance back from the court's middle line, share of the ball's run followed
	[System.NonSerialized]
	private static float[] HEIGHT = { 420f, 300f };
	[System.NonSerialized]
	private static float[] DISTANCE = { 700f, 560f };
	[System.NonSerialized]
	private static float[] FOLLOW = { 0f, 0.7f };

	private Game m_game;
	private int m_current;

	/// <summary>
	/// The camera the scene is seen through.
	/// </summary>
	public static Camera mainCamera
	{
		get { return s_camera; }
	}

	public virtual void init(Game p_game)
	{
		m_game = p_game;
		if (null == s_camera)
		{
			s_camera = new GameObject("Main Camera").AddComponent<Camera>();
		}
		selectCamera(0);
	}

	public virtual void selectCamera(int p_index)
	{
		m_current = p_index < 0 || p_index >= HEIGHT.Length ? 0 : p_index;
		resetCurrentCamera();
	}

	public virtual void resetCurrentCamera()
	{
		place(1f);
	}

	/// <summary>
	/// p_alpha is in match ticks.
	/// </summary>
	public virtual void update(float p_alpha)
	{
		place(Mathf.Min(1f, 0.05f * p_alpha));
	}

	private void place(float p_share)
	{
		if (null == s_camera)
		{
			return;
		}
		float x = 0f;
		if (null != m_game && null != m_game.getMatch() && null != m_game.getMatch().ball)
		{
			x = m_game.getMatch().ball.position2D.x * Court3D.SCALE * FOLLOW[m_current];
		}
		Transform t = s_camera.transform;
		Vector3 from = t.position;
		Vector3 to = new Vector3(x, HEIGHT[m_current], -DISTANCE[m_current]);
		t.position = from + (to - from) * p_share;
		t.eulerAngles = new Vector3(Mathf.Atan2(HEIGHT[m_current], DISTANCE[m_current]) * Mathf.Rad2Deg, 0f, 0f);
	}
}
