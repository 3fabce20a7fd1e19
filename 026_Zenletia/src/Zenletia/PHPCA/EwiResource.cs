using System;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// EWI representation.
	/// </summary>
	[Serializable]
	public class EwiResource
	{

		//naming convention
		private string m_strName;
		//resource description text
		private string m_strLink;
		//direct text
		private string m_strText;
		//Is localizable?
		private int m_isLocalizable;
		//resource ID
		private int m_offset;
		//dll containing resource EWI
		private string m_strDllname;

		/// <summary>
		/// EWI constructor.
		/// </summary>
		public EwiResource()
		{
		}

		/// <summary>
		/// EWI not localizable constructor.
		/// </summary>
		/// <param name="name">EWI name</param>
		/// <param name="text">EWI text</param>
		/// <param name="link">EWI link</param>
		public EwiResource(string name, string text, string link)
		{
			// Not localizable: text is held directly, so offset and dll name stay at their neutral
			// values of zero and null.
			m_strName = name;
			m_strLink = link;
			m_strText = text;
			m_isLocalizable = 0;
			m_offset = 0;
			m_strDllname = null;
		}

		/// <summary>
		/// EWI localizable constructor.
		/// </summary>
		/// <param name="name">EWI name</param>
		/// <param name="offset">resource ID</param>
		/// <param name="dllname">dll containing resource EWI</param>
		/// <param name="link">EWI link</param>
		public EwiResource(string name, string offset, string dllname, string link)
		{
			// Localizable: the text lives in the named dll at the resource ID, so Text stays null.
			m_strName = name;
			m_strLink = link;
			m_strText = null;
			m_isLocalizable = 1;
			try
			{
				// Any offset that fails to parse (null, non-numeric or outside Int32) becomes 0
				// rather than failing the load.
				m_offset = System.Convert.ToInt32(offset);
			}
			catch (Exception)
			{
				m_offset = 0;
			}
			m_strDllname = dllname;
		}

		/// <summary>
		/// Get EWI name
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
		}
		
		/// <summary>
		/// Get EWI link
		/// </summary>
		public string Link
		{
			get
			{
				return m_strLink;
			}
		}

		/// <summary>
		/// Get EWI text
		/// </summary>
		public string Text
		{
			get
			{
				return m_strText;
			}
		}

		/// <summary>
		/// Get if the EWI is localizable
		/// </summary>
		public int IsLocalizable
		{
			get
			{
				return m_isLocalizable;
			}
		}

		/// <summary>
		/// Get the resource ID
		/// </summary>
		public int Offset
		{
			get
			{
				return m_offset;
			}
		}

		/// <summary>
		/// Get the dll containing the resource EWI
		/// </summary>
		public string Dllname
		{
			get
			{
				return m_strDllname;
			}
		}

		public override string ToString()
		{
			// IsLocalizable is only ever 0 or 1 from the constructors; anything non-zero prints
			// the dll form.
			if(IsLocalizable == 0)
			{
				return string.Format("ID:{0},Text:{1},Link:{2}", Name, Text, Link);
			}
			else
			{
				return string.Format("ID:{0},Localizable Dllname:{1}({2}),Link:{3}",Name, Dllname, Offset, Link);
			}
		}

	}
}
