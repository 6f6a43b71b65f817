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
/// InProgress is 0, so an unset status reads as in progress. The values are ints because they are
/// compared with HttpRequest.status, an int; COMPLETE is the name the states use for Finished.
/// </summary>
public static class HttpRequestStatus
{
    public const int InProgress = 0;
    public const int Finished = 1;
    public const int Error = 2;
    public const int Timeout = 3;
    public const int COMPLETE = Finished;
}
