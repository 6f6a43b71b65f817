/*
 * Screen size classes numbered zero to three, smallest to largest.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum ScreenSize
{
    Size480,
    Size960,
    Size1024,
    Size2048,
}
