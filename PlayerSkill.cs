/*
 * Player skill kinds numbered from zero, Shoot first, Speed last.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum PlayerSkill
{
    Shoot,
    Dunk,
    Defense,
    Rebound,
    Pass,
    Awareness,
    Speed,
}
