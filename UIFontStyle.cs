using System;
using UnityEngine;

/// <summary>
/// A font, colour, size and weight given to a label at once (UILabel.style).
/// </summary>
[Serializable]
public class UIFontStyle
{
	public string font;
	public Color color;
	public int fontSize;
	public bool bold;

	public UIFontStyle(string p_font, Color p_color)
	{
		font = p_font;
		color = p_color;
		fontSize = 20;
	}
}
