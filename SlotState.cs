/*
 * Equipment slot comparison states, with Empty as zero and the default.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum SlotState
{
    Empty,
    SimilarEquipment,
    DifferentEquipment,
}
