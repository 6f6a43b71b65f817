using System;

/// <summary>
/// Loop counts for SoundManager.play.
/// </summary>
[Serializable]
public class LoopType
{
	/// <summary>
	/// Loops until stopped.
	/// </summary>
	public const int INFINITE = -1;
}
