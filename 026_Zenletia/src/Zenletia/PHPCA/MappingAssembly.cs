using System;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Marks an assembly as a mapping assembly.
	/// </summary>
	public class MappingAssembly : Attribute
	{
		/// <summary>
		/// The argument is ignored; MapManager detects this attribute by its type name only.
		/// </summary>
		public MappingAssembly(string s)
		{
		}
	}

	/// <summary>
	/// Marks an assembly as an extensible mapping assembly.
	/// </summary>
	public class ExtensibleMappingAssembly : Attribute
	{
		/// <summary>
		/// Like MappingAssembly, only the presence of the attribute is checked.
		/// </summary>
		public ExtensibleMappingAssembly(string s)
		{
		}
	}
}
