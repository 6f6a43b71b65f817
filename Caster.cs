using System;
using System.Collections;

/// <summary>
/// Casts for the values the script runtime hands around as object.
/// </summary>
public static class Caster
{
	/// <summary>
	/// An entry met while enumerating a Hashtable.
	/// </summary>
	public static DictionaryEntry toDictionaryEntry(object p_item)
	{
		return (DictionaryEntry)p_item;
	}
}
