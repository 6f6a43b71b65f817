// Stands in for Boo.Lang.Hash of Unity's script runtime (Boo.Lang.dll): the hash literal type, a
// Hashtable.
using System;
using System.Collections;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable
	{
		public Hash()
		{
		}
	}
}
