using System;
using System.Collections;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Struct with the index of the assembly, and the reference list.
	/// </summary>
	public struct RefInfo
	{
		/// <summary>
		/// Assembly's index
		/// </summary>
		public int Index;

		/// <summary>
		/// Reference list.
		/// </summary>
		public ArrayList ReferenceList;

		/// <summary>
		/// Index refers to a position in MapManager's resource list; the list is shared, not
		/// copied.
		/// </summary>
		public RefInfo(int i,ArrayList al)
		{
			Index = i;
			ReferenceList = al;
		}
	}
}
