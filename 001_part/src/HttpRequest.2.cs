#pragma warning disable 1591

using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public enum HttpRequestMethod
{
    GET,
    POST,
}

/// <summary>
/// InProgress is 0, so an unset status reads as in progress.
/// </summary>
[Serializable]
public enum HttpRequestStatus
{
    InProgress,
    Finished,
    Error,
    Timeout,
}
