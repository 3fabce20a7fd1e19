/*
 * Wraps a native project object from VJSLD.dll behind an int handle given to the constructor; each
 * public method forwards that handle and its arguments to one named export and returns the native
 * result unchanged, with strings marshaled as UTF-16.
 */
using System;
using System.Runtime.InteropServices;

namespace VJSLD {
	public class CVJProject {
		private int m_pObject;

		public CVJProject(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}

		[DllImport("VJSLD.dll", EntryPoint="Kab2502", CharSet=CharSet.Unicode)]
		private static extern void _UsingWin32(int pObject);
		/// <summary>
		/// AddExtReference passes an int index alongside the name; in MapManager.SearchReference
		/// that index comes from RefInfo.Index and the name is a GUID string from the reference
		/// list.
		/// </summary>
		[DllImport("VJSLD.dll", EntryPoint="Kab2505", CharSet=CharSet.Unicode)]
		private static extern int _AddExtReference(int pObject, int Index, string Name);
		[DllImport("VJSLD.dll", EntryPoint="Kab2507", CharSet=CharSet.Unicode)]
		private static extern int _AddReference(int pObject, string Name);
		[DllImport("VJSLD.dll", EntryPoint="Kab2510", CharSet=CharSet.Unicode)]
		private static extern int _AddAssemblyInfo(int pObject, string Name, string Value);
		[DllImport("VJSLD.dll", EntryPoint="Kab2512", CharSet=CharSet.Unicode)]
		private static extern int _GenerateStrongNameKey(int pObject, string FileName);
		[DllImport("VJSLD.dll", EntryPoint="Kab2513", CharSet=CharSet.Unicode)]
		private static extern string _GetTypeLibName(int pObject);
		[DllImport("VJSLD.dll", EntryPoint="Kab2515", CharSet=CharSet.Unicode)]
		private static extern string _GetAppletsParams(int pObject, string AppletName);
		[DllImport("VJSLD.dll", EntryPoint="Kab2516", CharSet=CharSet.Unicode)]
		private static extern string _GetWebXMLpath(int pObject);
		[DllImport("VJSLD.dll", EntryPoint="Kab2518", CharSet=CharSet.Unicode)]
		private static extern string _ConvertUrl(int pObject, string Url);

		/// <summary>
		/// UsingWin32 takes nothing beyond the handle and returns nothing, so the caller gets no
		/// result to check.
		/// </summary>
		public void UsingWin32() {
			_UsingWin32(m_pObject);
		}

		public int AddExtReference(int Index, string Name) {
			return _AddExtReference(m_pObject, Index, Name);
		}

		public int AddReference(string Name) {
			return _AddReference(m_pObject, Name);
		}

		public int AddAssemblyInfo(string Name, string Value) {
			return _AddAssemblyInfo(m_pObject, Name, Value);
		}

		/// <summary>
		/// The file name is passed through as is; the int returned is the native result with no
		/// translation here.
		/// </summary>
		public int GenerateStrongNameKey(string FileName) {
			return _GenerateStrongNameKey(m_pObject, FileName);
		}

		public string GetTypeLibName() {
			return _GetTypeLibName(m_pObject);
		}

		public string GetAppletsParams(string AppletName) {
			return _GetAppletsParams(m_pObject, AppletName);
		}

		public string GetWebXMLpath() {
			return _GetWebXMLpath(m_pObject);
		}

		public string ConvertUrl(string Url) {
			return _ConvertUrl(m_pObject, Url);
		}
	}
}
