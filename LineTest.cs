/*
 * A Unity behaviour whose Main method does nothing.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162
using System;
using UnityEngine;

[Serializable]
public class LineTest : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
