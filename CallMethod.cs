/*
 * HTTP request methods, GET then POST, numbered zero and one.
 */
#pragma warning disable 1591

using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public enum CallMethod
{
    GET,
    POST,
}
