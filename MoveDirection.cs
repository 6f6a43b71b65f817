/*
 * Move directions; Left, Right and Stop alias LEFT, RIGHT and NONE.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum MoveDirection
{
    LEFT,
    RIGHT,
    NONE,
    Left = LEFT,
    Right = RIGHT,
    Stop = NONE,
}
