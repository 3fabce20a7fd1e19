/*
 * Keeps the lines of a text file in a list and rewrites the whole file after each change. The
 * constructor loads the file, and Add or Remove edit the list and then save.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace ZenleTia.PHPCA.VSIntegration
{
	/// <summary>
	/// Summary description for ConvertDirManager.
	/// </summary>
	internal class ConvertDirManager
	{
		StringCollection m_Converters;
		string m_FileName;

		public ConvertDirManager(string strFileName)
		{
			m_FileName = strFileName;
			m_Converters = new StringCollection();
			Load();
		}

		public void Remove(string strId)
		{
			// Loops so that every duplicate copy of the entry is removed, not just the first.
			while (m_Converters.IndexOf(strId) != -1)
			{
				m_Converters.RemoveAt(m_Converters.IndexOf(strId));
			}
			Save();
		}

		public void Add(string strId)
		{
			// Removing first leaves the entry exactly once, at the end of the list.
			Remove(strId);
			m_Converters.Add(strId);
			Save();
		}

		private void Load()
		{
			StreamReader sr = new StreamReader(File.OpenRead(m_FileName), System.Text.Encoding.ASCII);
			sr.BaseStream.Seek(0, SeekOrigin.Begin);
			while (sr.Peek() > -1)
			{
				string line = sr.ReadLine();
				m_Converters.Add(line);
			}
			sr.Close();
		}
		
		private void Save()
		{
			// Overwrites the file with the current list.
			StreamWriter sw = new StreamWriter(m_FileName);
			
			foreach (string line in m_Converters)
			{
				sw.WriteLine(line);
			}
			sw.Close();
		}

	}
}
