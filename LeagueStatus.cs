/*
 * League states numbered from one: Unlock, Ready, Waiting, Handing.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum LeagueStatus
{
    Unlock = 1,
    Ready,
    Waiting,
    Handing,
}
