/*
 * Declares a Unity component whose constructor and Main method do nothing.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using MiniJSON;
using UnityEngine;

[Serializable]
public class TestHUD : MonoBehaviour
{
	public TestHUD()
	{
	}

	public virtual void Main()
	{
	}
}
