/*
 * Target property names, numbered zero to five in declared order.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum TargetVar
{
    X,
    Y,
    alpha,
    scale,
    rotation,
    position,
}
