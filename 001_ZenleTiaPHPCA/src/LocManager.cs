using System;
using System.Resources;

namespace ZenleTia.PHPCA
{
	/// <summary>
	/// Serves the wizard's localised strings from the string resource of this assembly
	/// (Strings.resx). 028 also uses this assembly's folder to find PhpToNet.vsz.
	/// </summary>
	public class LocManager
	{
		private static LocManager m_Instance;
		private static readonly object m_Lock = new object();
		private ResourceManager m_Resources;

		private LocManager()
		{
			m_Resources = new ResourceManager("ZenleTia.PHPCA.Strings", typeof(LocManager).Assembly);
		}

		public static LocManager Instance()
		{
			lock (m_Lock)
			{
				if (m_Instance == null)
				{
					m_Instance = new LocManager();
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// Returns the string of the id, formatted with args ({0}, {1}...) when any are given.
		/// args may be null. An unknown id is returned as it stands.
		/// </summary>
		public string GetString(string id, params object[] args)
		{
			string text = m_Resources.GetString(id);
			if (text == null)
			{
				return id;
			}
			if (args == null || args.Length == 0)
			{
				return text;
			}
			return String.Format(text, args);
		}
	}
}
