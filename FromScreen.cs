using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// EnhancePlayerScreenV2 is 0; Unknown (1) is the store's value when no screen sent the player there.
/// </summary>
[Serializable]
public enum FromScreen
{
    EnhancePlayerScreenV2,
    Unknown,
}
