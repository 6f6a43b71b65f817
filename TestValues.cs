using System;

/// <summary>
/// Switches for testing the match.
/// </summary>
[Serializable]
public class TestValues
{
	/// <summary>
	/// When set, the match always runs at normal speed, whatever the decision bar.
	/// </summary>
	[NonSerialized]
	public static bool s_normalTime = false;
}
