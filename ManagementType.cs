/*
 * Management card kinds; Contract is the only value, at zero.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum ManagementType
{
    Contract,
}
