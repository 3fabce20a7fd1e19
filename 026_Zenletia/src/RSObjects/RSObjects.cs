/*
 * Wraps native objects exposed by RSObjects.dll as thin managed classes that each hold one int
 * handle, set once in the constructor. _GetProxy returns that handle so one wrapper can pass
 * another's handle to a native export. Methods that get a handle back from native code wrap it in
 * a new wrapper object. Every export is bound by entry-point name with CharSet.Unicode, so string
 * arguments are marshaled as UTF-16. The wrappers hold no other state and never release the native
 * object themselves.
 */
using System.Runtime.InteropServices;

namespace RSObjects {
	public class CObject {
		private int m_pObject;

		public CObject(int i) {
			m_pObject = i;
		}

		/// <summary>
		/// Returns the raw handle unchanged; this is how the other wrappers in this namespace
		/// unwrap an argument before a native call.
		/// </summary>
		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CRSDriverInterface {
		private int m_pObject;

		public CRSDriverInterface(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CSLDInterface {
		private int m_pObject;

		public CSLDInterface(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CSLDProjectInfo {
		private int m_pObject;

		public CSLDProjectInfo(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}

		/// <summary>
		/// Both imports take the project handle first and the lookup name second; the returned text
		/// comes back from the native side as a managed string.
		/// </summary>
		[DllImport("RSObjects.dll", EntryPoint="Kab106", CharSet=CharSet.Unicode)]
		private static extern string _GetClassTitle(int pObject, string name);

		[DllImport("RSObjects.dll", EntryPoint="Kab108", CharSet=CharSet.Unicode)]
		private static extern string _GetNamespaceToCodeBehind(int pObject, string name);

		public string GetClassTitle(string name) {
			return _GetClassTitle(m_pObject, name);
		}

		public string GetNamespaceToCodeBehind(string name) {
			return _GetNamespaceToCodeBehind(m_pObject, name);
		}
	}

	public class CTLDInterface {
		private int m_pObject;

		public CTLDInterface(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CRSCmdTarget {
		private int m_pObject;

		public CRSCmdTarget(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CRSObject {
		private int m_pObject;

		[DllImport("RSObjects.dll", EntryPoint="Kab112", CharSet=CharSet.Unicode)]
		private static extern int _GetSImpObject(int pObject);
		[DllImport("RSObjects.dll", EntryPoint="Kab113", CharSet=CharSet.Unicode)]
		private static extern int _GetTImpObject(int pObject);

		public CRSObject(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}

		/// <summary>
		/// Each call wraps the returned handle in a fresh CObject, so two calls give two distinct
		/// wrappers even when the handle is the same.
		/// </summary>
		public CObject GetSImpObject() {
			return new CObject(_GetSImpObject(m_pObject));
		}

		public CObject GetTImpObject() {
			return new CObject(_GetTImpObject(m_pObject));
		}
	}

	public class CRSModuleDef {
		private int m_pObject;

		public CRSModuleDef(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CRSModuleFunction {
		private int m_pObject;

		public CRSModuleFunction(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}

		/// <summary>
		/// The stored handle of the wrapper is passed, not the wrapper object itself.
		/// </summary>
		[DllImport("RSObjects.dll", EntryPoint="Kab117", CharSet=CharSet.Unicode)]
		private static extern void _AddFunCall(int pObject, int pFuntion);

		/// <summary>
		/// pFuntion must be non-null, since its handle is read before the native call.
		/// </summary>
		public void AddFunCall(CRSModuleFunction pFuntion) {
			_AddFunCall(m_pObject, pFuntion._GetProxy());
		}
	}

	public class CIRSModule {
		private int m_pObject;

		public CIRSModule(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}

	public class CRSModule {
		private int m_pObject;

		public CRSModule(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}

		/// <summary>
		/// AddFuncDef and AddDependency pass the handle from _GetProxy.
		/// </summary>
		[DllImport("RSObjects.dll", EntryPoint="Kab121", CharSet=CharSet.Unicode)]
		private static extern int _AddFuncDef(int pObject, int pDef);
		[DllImport("RSObjects.dll", EntryPoint="Kab123", CharSet=CharSet.Unicode)]
		private static extern void _AddDependency(int pObject, int pModule);
		[DllImport("RSObjects.dll", EntryPoint="Kab125", CharSet=CharSet.Unicode)]
		private static extern int _FindFunction(int pObject, string FuncName);

		/// <summary>
		/// Returns the native int result directly; the wrapper gives it no meaning.
		/// </summary>
		public int AddFuncDef(CRSModuleDef pDef) {
			return _AddFuncDef(m_pObject, pDef._GetProxy());
		}

		public void AddDependency(CRSModule pModule) {
			_AddDependency(m_pObject, pModule._GetProxy());
		}

		/// <summary>
		/// The handle from the lookup is wrapped without any check, so a search that finds nothing
		/// still yields a CRSModuleFunction holding whatever value the native call returned.
		/// </summary>
		public CRSModuleFunction FindFunction(string FuncName) {
			return new CRSModuleFunction(_FindFunction(m_pObject, FuncName));
		}
	}

	public class CRSModuleFolder {
		private int m_pObject;

		public CRSModuleFolder(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}

		[DllImport("RSObjects.dll", EntryPoint="Kab128", CharSet=CharSet.Unicode)]
		private static extern int _AddProgram(int pObject, int pModule);
		[DllImport("RSObjects.dll", EntryPoint="Kab129", CharSet=CharSet.Unicode)]
		private static extern void _Delete(int pObject);

		/// <summary>
		/// Takes a CIRSModule rather than a CRSModule; only its handle is forwarded.
		/// </summary>
		public int AddProgram(CIRSModule pModule) {
			return _AddProgram(m_pObject, pModule._GetProxy());
		}

		/// <summary>
		/// m_pObject is left as is after the native delete, so this wrapper still returns the same
		/// handle from _GetProxy.
		/// </summary>
		public void Delete() {
			_Delete(m_pObject);
		}
	}

	public class CRSTargetModule {
		private int m_pObject;

		public CRSTargetModule(int i) {
			m_pObject = i;
		}

		public int _GetProxy() {
			return m_pObject;
		}
	}
}
