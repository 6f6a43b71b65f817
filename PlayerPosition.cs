/*
 * Court positions PG through C, with Unknown as the zero default.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum PlayerPosition
{
    Unknown,
    PG,
    SG,
    SF,
    PF,
    C,
}
