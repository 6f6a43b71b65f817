// Stands in for UnityScript.Lang.UnityBuiltins of Unity's script runtime (UnityScript.Lang.dll):
// the global functions of UnityScript.
using System.Globalization;

namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		/// <summary>Reads a whole number written in decimal digits; anything else throws.</summary>
		public static int parseInt(string p_value)
		{
			return int.Parse(p_value, CultureInfo.InvariantCulture);
		}

		public static int parseInt(float p_value)
		{
			return (int)p_value;
		}

		public static int parseInt(double p_value)
		{
			return (int)p_value;
		}

		public static int parseInt(int p_value)
		{
			return p_value;
		}

		/// <summary>Reads a number with a '.' decimal point, whatever the machine's culture.</summary>
		public static float parseFloat(string p_value)
		{
			return float.Parse(p_value, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(float p_value)
		{
			return p_value;
		}

		public static float parseFloat(double p_value)
		{
			return (float)p_value;
		}

		public static float parseFloat(int p_value)
		{
			return p_value;
		}
	}
}
