/*
 * Kinds of shader property value, FLOAT first at zero.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum ShaderPropType
{
    FLOAT,
    COLOR,
    VECTOR,
    TEXTURE,
    OFFSET,
    SCALE,
    MATRIX,
}
