/*
 * Match difficulty levels with explicit values one to three.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum MatchDifficult
{
    Easy = 1,
    Normal = 2,
    Hard = 3,
}
