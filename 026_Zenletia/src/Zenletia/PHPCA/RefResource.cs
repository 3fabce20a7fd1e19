using System;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Summary description for RefResource.
	/// </summary>
	[Serializable]
	public class RefResource
	{

		//naming convention
		private string m_strName;
		//GUID
		private string m_strGUID;
		//Version
		private string m_strVersion;
		//Locale
		private string m_strLocale;
		//Reference type
		private int m_refKind;
		//Assembly name
		private string m_strAssembly;

		/// <summary>
		/// RefResource constructor.
		/// </summary>
		public RefResource()
		{

		}
		/// <summary>
		/// Assembly Reference type constructor.
		/// </summary>
		/// <param name="name">Reference name</param>
		/// <param name="assembly">Assembly</param>
		public RefResource(string name, string assembly)
		{
			// RefKind 0 marks an assembly reference; GUID, version and locale stay null and only
			// AssemblyName is set.
			m_strName = name;
			m_strGUID = null;
			m_strVersion = null;
			m_strLocale = null;
			m_refKind = 0;
			m_strAssembly = assembly;
		}

		/// <summary>
		/// COM reference type constructor.
		/// </summary>
		/// <param name="name">Reference name</param>
		/// <param name="kind">Reference type</param>
		/// <param name="guid">Reference GUID</param>
		/// <param name="version">Reference Version</param>
		/// <param name="locale">Reference Locale</param>
		public RefResource(string name, int kind,string guid, string version, string locale)
		{
			// The caller chooses kind; ToString treats 1 as COM and any other non-zero value as
			// AX.
			m_strName = name;
			m_strGUID = guid;
			m_strVersion = version;
			m_strLocale = locale;
			m_refKind = kind;
			m_strAssembly = null;
		}

		/// <summary>
		/// Get the Reference name
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
		}

		/// <summary>
		/// Get the Reference GUID
		/// </summary>
		public string GUID
		{
			get
			{
				return m_strGUID;
			}
		}

		/// <summary>
		/// Get the Reference Version
		/// </summary>
		public string Version
		{
			get
			{
				return m_strVersion;
			}
		}

		/// <summary>
		/// Get the Reference Locale
		/// </summary>
		public string Locale
		{
			get
			{
				return m_strLocale;
			}
		}

		/// <summary>
		/// Get the Reference type
		/// </summary>
		public int RefKind
		{
			get
			{
				return m_refKind;
			}
		}

		/// <summary>
		/// Get the Reference Microsoft.Net assembly name
		/// </summary>
		public string AssemblyName
		{
			get
			{
				return m_strAssembly;
			}
		}
		
		public override string ToString()
		{
            // Kind 0 is the assembly form from the two-argument constructor.
            if (RefKind == 0)
            {
                return string.Format("ID:{0},AssemblyName:{1}", Name, AssemblyName);
            }
            else if (RefKind == 1)
            {
                return string.Format("ID:{0},COM GUID:{1},Ver:{2},Loc:{3}", Name, GUID, Version, Locale);
            }
            else
            {
                return string.Format("ID:{0},AX GUID:{1},Ver:{2},Loc:{3}", Name, GUID, Version, Locale);
            }
		}
	}
}
