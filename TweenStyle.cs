/// <summary>
/// Serializable tween curve options: standard, quadratic in, out and reverse variants, and Bezier.
/// </summary>
[System.Serializable]
public enum TweenStyle
{
	Standard,
	QuadIn,
	QuadOut,
	QuadInReverse,
	QuadOutReverse,
	QuadInOut,
	Bezier
}
