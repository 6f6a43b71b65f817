/*
 * Recognised touch gesture kinds, with None as the zero default.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum GestureType
{
    None,
    Swipe,
    Tap,
    Pinch,
    Zoom,
}
