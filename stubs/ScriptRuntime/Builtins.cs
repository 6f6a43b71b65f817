// Stands in for Boo.Lang.Builtins of Unity's script runtime (Boo.Lang.dll): the built-in
// functions of compiled scripts.
using System;

namespace Boo.Lang
{
	public class Builtins
	{
		/// <summary>Writes the value and a line end to the standard output.</summary>
		public static void print(object p_value)
		{
			Console.WriteLine(p_value);
		}
	}
}
