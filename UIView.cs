using System;

/// <summary>
/// Anything the UI shows: the root of the UI elements, what getView hands back.
/// </summary>
[Serializable]
public class UIView
{
}
