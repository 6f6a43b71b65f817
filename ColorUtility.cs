using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's colours: hex text to Color, the colour of each card tier and the team colours a
/// player can pick (entry 0 is no colour; a colour id n is entry n).
/// </summary>
[Serializable]
public class ColorUtility
{
	/// <summary>By tier, 1 to 6 in the order of CardConstants.TIER_COLORS; entry 0 is no tier.</summary>
	public static Color[] TIER_COLOR = new Color[] {
		HexToRGB("0xFFFFFF"), HexToRGB("0x3CB043"), HexToRGB("0x2F7FD8"), HexToRGB("0xD83A2F"),
		HexToRGB("0xCD7F32"), HexToRGB("0xC0C0C0"), HexToRGB("0xFFD700")
	};

	public static UnityScript.Lang.Array USER_TEAM_COLOR_MAIN = new UnityScript.Lang.Array(
		"0x000000", "0xC8102E", "0x1D428A", "0xFDB927", "0x006BB6", "0x007A33", "0x552583",
		"0xF58426", "0x000000", "0xFFFFFF", "0x862633", "0x00788C", "0xC4CED4");

	/// <summary>"0xRRGGBB" (or "#RRGGBB") to an opaque Color.</summary>
	public static Color HexToRGB(string p_hex)
	{
		int rgb = int.Parse(p_hex.Replace("0x", string.Empty).Replace("#", string.Empty), NumberStyles.HexNumber);
		return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
	}
}
