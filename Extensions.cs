using System;

/// <summary>
/// The script runtime's length getter, called as a method.
/// </summary>
public static class Extensions
{
	public static int get_length(this string p_string)
	{
		return p_string.Length;
	}

	public static int get_length(this System.Array p_array)
	{
		return p_array.Length;
	}
}
