// Stands in for the share SDK's Unity binding (SeAgent): the share sheet records the request and
// answers at once, as if the user had shared, by sending the callback to the named GameObject.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeAgent
{
	/// <summary>The code the share sheet answers with; 200 is a successful share.</summary>
	public static int s_code = 200;

	/// <summary>Every share sheet shown so far: text, image path, platforms, object and callback names.</summary>
	public static List<object[]> s_calls = new List<object[]>();

	/// <summary>
	/// Shows the share sheet for the text (and image, if the path is not empty) on the given
	/// platforms; the answer is sent as p_callbackName on the GameObject named p_gameObjectName
	/// with the JSON {"code":N}.
	/// </summary>
	public static void _presentSnsIconSheetView(string p_text, string p_imagePath, ArrayList p_platforms, string p_gameObjectName, string p_callbackName)
	{
		s_calls.Add(new object[] { p_text, p_imagePath, p_platforms, p_gameObjectName, p_callbackName });
		GameObject target = GameObject.Find(p_gameObjectName);
		if (null != target)
		{
			target.SendMessage(p_callbackName, "{\"code\":" + s_code + "}");
		}
	}
}
