using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using Zenletia.PHPCA;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Resource loader.
	/// </summary>
	[Guid("8C407444-D430-4d4b-9A76-1E341D5530F2")]
	[ProgId("Zenletia.PHPCA.AssemblyResourceLoader_7_1")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class AssemblyResourceLoader : _AssemblyResources
	{
		/// <summary>
		/// The last GetEwi or GetRef result is kept as per-instance state that the getters below
		/// read, so calls from one caller must not interleave.
		/// </summary>
		private EwiResource m_currentEwi;
		private RefResource m_currentRes;
		private EwiResource currentEwi 
		{ 
			set 
			{
				m_currentEwi = value; 
			}
			get
			{ 
				return m_currentEwi; 
			}
		}
		private RefResource currentRef 
		{ 
			set 
			{
				m_currentRes = value; 
			}
			get
			{ 
				return m_currentRes; 
			}
		}
		
		/// <summary>
		/// Get number of EWI's.
		/// </summary>
		/// <param name="i">assembly index</param>
		/// <returns></returns>
		public int GetNumEwi(int i)
		{
			return MapManager.GetNumEwi(i);
		}
		/// <summary>
		/// Get EWI by it's ID, and assembly.
		/// </summary>
		/// <param name="i">assembly index</param>
		/// <param name="ID">EWI's ID</param>
		/// <returns></returns>
		public bool GetEwi(int i,string ID)
		{
			// A failed lookup clears the previous EWI, so the getters return their defaults
			// afterwards.
			currentEwi = MapManager.GetEwiByKey(i,ID);
			return (currentEwi != null);
		}
		/// <summary>
		/// Get EWI type.
		/// </summary>
		/// <returns>EWI type</returns>
		public int GetEwiType()
		{
			// With no current EWI this returns 0, the same value as non-localizable.
			if (currentEwi == null)
				return 0;
			return currentEwi.IsLocalizable;
		}

		/// <summary>
		/// Get EWI text.
		/// </summary>
		/// <returns></returns>
		public string GetEwiText()
		{
			if (currentEwi == null)
				return null;
			return currentEwi.Text;
		}
		/// <summary>
		/// Get EWI link.
		/// </summary>
		/// <returns></returns>
		public string GetEwiLink()
		{
			if (currentEwi == null)
				return null;
			return currentEwi.Link;
		}

		/// <summary>
		/// GetResource ID.
		/// </summary>
		/// <returns></returns>
		public int GetEwiOffset()
		{
			// 0 is also what a localizable EWI with an unparsable offset holds.
			if (currentEwi == null)
				return 0;
			return currentEwi.Offset;
		}
		/// <summary>
		/// Get dll containing EWI.
		/// </summary>
		/// <returns></returns>
		public string GetEwiDll()
		{
			if (currentEwi == null)
				return null;
			return currentEwi.Dllname;
		}

		/// <summary>
		/// Get number of references.
		/// </summary>
		/// <param name="i">assembly index</param>
		/// <returns></returns>
		public int GetNumRef(int i)
		{
			return MapManager.GetNumRef(i);
		}

		/// <summary>
		/// Get reference.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="ID">reference ID</param>
		/// <returns></returns>
		public bool GetRef(int i, string ID)
		{
			// Also replaces any earlier reference with null when the lookup fails.
			currentRef =MapManager.GetRefByKey(i,ID);
			return (currentRef != null);
		}

		/// <summary>
		/// Get number of assemblys.
		/// </summary>
		/// <returns></returns>
		public int GetNumAssemblys()
		{
			return MapManager.GetNumAssemblys();
		}

		/// <summary>
		/// Get reference type.
		/// </summary>
		/// <returns>COM/AX/Assembly</returns>
		public int GetRefType()
		{
			// With no current reference this returns 0, the same value as the assembly kind.
			if (currentRef == null)
				return 0;
			return currentRef.RefKind;
		}

		/// <summary>
		/// Get reference name.
		/// </summary>
		/// <returns></returns>
		public string GetRefName()
		{
			if (currentRef == null)
				return null;
			return currentRef.Name;
		}
		/// <summary>
		/// Get reference GUID.
		/// </summary>
		/// <returns></returns>
		public string GetRefGUID()
		{
			if (currentRef == null)
				return null;
			return currentRef.GUID;
		}
		/// <summary>
		/// Get reference version.
		/// </summary>
		/// <returns></returns>
		public string GetRefVersion()
		{
			if (currentRef == null)
				return null;
			return currentRef.Version;
		}
		/// <summary>
		/// Get reference LCID.
		/// </summary>
		/// <returns></returns>
		public string GetRefLCID()
		{
			if (currentRef == null)
				return null;
			return currentRef.Locale;
		}

		/// <summary>
		/// Get assembly name of an assembly reference.
		/// </summary>
		/// <returns></returns>
		public string GetRefAssemblyName()
		{
			if (currentRef == null)
				return null;
			return currentRef.AssemblyName;
		}


	}
}
