/*
 * Operation event codes numbered one to four in declared order.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum OperationEventType
{
    BUYENERGY = 1,
    HIREPLAYER,
    ONEFREEGOLD,
    ONEFREEDIAMOND,
}
