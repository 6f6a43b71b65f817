/*
 * Eight compass directions, counter-clockwise from E at zero through SE at seven.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum GestureDirection
{
    E = 0,
    NE,
    N,
    NW,
    W,
    SW,
    S,
    SE,
}
