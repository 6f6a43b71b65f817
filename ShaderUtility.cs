using UnityEngine;

/// <summary>
/// Switches the look of a scene object's renderers: the normal look has every renderer drawn.
/// </summary>
[System.Serializable]
public class ShaderUtility
{
	/// <summary>
	/// Puts every renderer of the object and its children back to the normal look.
	/// </summary>
	public static void normal(GameObject p_object)
	{
		Component[] renderers = p_object.GetComponentsInChildren(typeof(Renderer));
		for (int i = 0; i < renderers.Length; i++)
		{
			(renderers[i] as Renderer).enabled = true;
		}
	}
}
