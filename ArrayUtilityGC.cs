/*
 * Linear searches that scan from the last element down and return the index of the last element
 * equal to the object, or -1 when none matches.
 */
using UnityEngine;

[System.Serializable]
public class ArrayUtilityGC{
	public static int indexOf(UnityScript.Lang.Array p_array, object p_object) {
		int t;
		for (t = p_array.length-1; t > -1; t--) {
			if (object.Equals(p_array[t], p_object))
				return t;
		}
		return t;
	}
	public static int indexOf(System.Collections.Generic.List<Player> p_array, object p_object) {
		int t;
		for (t = p_array.Count-1; t > -1; t--) {
			if (object.Equals(p_array[t], p_object))
				return t;
		}
		return t;
		
	}
}
