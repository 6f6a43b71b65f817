/*
 * Screen aspect-ratio choices, numbered from zero in declared order.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum Aspect
{
    Aspect16_9,
    Aspect3_2,
    Aspect3_4,
}
