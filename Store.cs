using System;

/// <summary>
/// Store categories a screen can open the store on.
/// </summary>
[Serializable]
public class Store
{
	/// <summary>
	/// The category that sells coins.
	/// </summary>
	public const int CATEGORY_IGC = 11;
}
