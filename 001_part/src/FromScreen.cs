using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Single member at 0; every other value has no name.
/// </summary>
[Serializable]
public enum FromScreen
{
    EnhancePlayerScreenV2,
}
