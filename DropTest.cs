/*
 * A `MonoBehaviour` whose `Main` does nothing.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class DropTest : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
