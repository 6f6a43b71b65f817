/*
 * Kinds of activity task, numbered from one rather than zero.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum ActivityTaskType
{
    DailyActivity = 1,
    WeekendActivity = 2,
    TimeActivity = 3,
    ChannelActivity = 4,
}
