/*
 * Gear slot kinds, with Unknown as the zero default value.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum GearType
{
    Unknown,
    Head,
    Arm,
    Feet,
}
