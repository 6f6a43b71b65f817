/*
 * Equipment slots HEAD, ARMS, SHOES, numbered one to three.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum EquipmentType
{
    HEAD = 1,
    ARMS,
    SHOES,
}
