/*
 * Exposes functions of the native RSObjects.dll to managed code through thin wrapper classes, each
 * of which holds one integer handle received from the library. Every wrapper method forwards to a
 * private extern declaration bound by entry-point name, and passes the stored handle as the first
 * argument where the declaration takes one. Strings are marshalled as Unicode. A method that gets
 * a handle back wraps it in a new managed object, so navigation starts at Globals (GetProject,
 * GetObjectFactory) and continues through CRSProjectInfo to the log, support, document and folder
 * wrappers. The wrappers keep nothing but the handle, so whatever state links one call to the next
 * is held by the native library.
 */
using System;
namespace RSObjects
{
    /// <summary>
    /// Carries only a handle, as returned by CRSProjectInfo.GetDocument; it binds no native
    /// function itself, so from this class the handle can only be read back through _GetProxy.
    /// </summary>
    public class CRSDocument
    {
        /// <summary>
        /// Stored exactly as given to the constructor; zero or stale values are accepted without a
        /// check and passed on unchanged.
        /// </summary>
        private int m_pObject;
        public CRSDocument(int i)
        {
            m_pObject = i;
        }
        /// <summary>
        /// Exposes the raw handle so that another wrapper can hand this object to a native call, as
        /// CRSObjectFactory does with the CRSModule and CRSProjectInfo arguments it receives.
        /// </summary>
        public int _GetProxy()
        {
            return m_pObject;
        }
    };

    /// <summary>
    /// Wraps the handle returned by CRSProjectInfo.GetMigrationLog; each public method forwards its
    /// arguments unchanged to the matching native entry point, with the handle put in front of
    /// them.
    /// </summary>
    public class CRSMigrationLog {
        /// <summary>
        /// CharSet.Unicode makes every string parameter here travel as a UTF-16 wide string, while
        /// the int error number goes by value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab138",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _Log(int pObject, int nErr, string szError, string szModule, string szFunction, string szClass);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab144",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _LogExt(int pObject, string szError, string szModule, string szFunction, string szClass, string link);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab146",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _SetCurrentObjectName(int pObject, string szName);
        /// <summary>
        /// The managed string is built by the interop marshaler from the native return value;
        /// nothing is cached on this side, so each call reports whatever the library holds at that
        /// moment.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab147",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetCurrentObjectName(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab149",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _SetCurrentObjectType(int pObject, string szType);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab150",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetCurrentObjectType(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab152",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _SetCurrentPME(int pObject, string szPME);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab153",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetCurrentPME(int pObject);
        /// <summary>
        /// The mode is declared as a plain int rather than a bool, so the caller picks the exact
        /// integer the library receives and no conversion happens here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab155",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _SetDesignTimeModeFlag(int pObject, int bMode);
        private int m_pObject;
        /// <summary>
        /// The handle is not checked; an invalid one only shows up when a forwarded call reaches
        /// the library.
        /// </summary>
        public CRSMigrationLog(int i)
        {
            m_pObject = i;
        }
        public int _GetProxy()
        {
            return m_pObject;
        }
        public void Log(int nErr, string szError, string szModule, string szFunction, string szClass)
        {
            _Log(m_pObject, nErr, szError, szModule, szFunction, szClass);
        }
        /// <summary>
        /// Unlike Log, this variant takes no error number but adds a trailing link string, and it
        /// goes to its own entry point.
        /// </summary>
        public void LogExt(string szError, string szModule, string szFunction, string szClass, string link)
        {
            _LogExt(m_pObject, szError, szModule, szFunction, szClass, link);
        }
        /// <summary>
        /// Name, type and PME each have a setter and a getter bound to separate entry points;
        /// whether a getter returns what its setter stored is decided by the library, since no
        /// field here keeps the value.
        /// </summary>
        public void SetCurrentObjectName(string szName)
        {
            _SetCurrentObjectName(m_pObject, szName);
        }
        public string GetCurrentObjectName()
        {
            return _GetCurrentObjectName(m_pObject);
        }
        public void SetCurrentObjectType(string szType)
        {
            _SetCurrentObjectType(m_pObject, szType);
        }
        public string GetCurrentObjectType()
        {
            return _GetCurrentObjectType(m_pObject);
        }
        public void SetCurrentPME(string szPME)
        {
            _SetCurrentPME(m_pObject, szPME);
        }
        public string GetCurrentPME()
        {
            return _GetCurrentPME(m_pObject);
        }
        public void SetDesignTimeModeFlag(int bMode)
        {
            _SetDesignTimeModeFlag(m_pObject, bMode);
        }
    };
    
    /// <summary>
    /// Serves as the wrapper for both the support-manager handle and the Win32 API manager handle
    /// returned by CRSProjectInfo, so the same two operations apply to either kind of handle.
    /// </summary>
    public class CRSSupport
    {
        /// <summary>
        /// nErr and Flag are passed through as raw integers with no range or value check.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab159",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _Add(int pObject, int nErr, int Flag);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab160",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
       extern private static string _GetSupportClassName(int pObject);
        private int m_pObject;
        /// <summary>
        /// Like the other wrappers, it takes any integer as its handle without validation.
        /// </summary>
        public CRSSupport(int i)
        {
            m_pObject = i;
        }
        public int _GetProxy()
        {
            return m_pObject;
        }
        public void Add(int nErr, int Flag)
        {
            _Add(m_pObject, nErr, Flag);
        }
        public string GetSupportClassName()
        {
            return _GetSupportClassName(m_pObject);
        }
    };
    
    /// <summary>
    /// Central navigation object, obtained from Globals.GetProject. Most getters wrap a native
    /// handle in a fresh managed object, while the rest return strings or raw ints as the library
    /// gives them.
    /// </summary>
    public class CRSProjectInfo {
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab163",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _FindSourceModule(int pObject, string ModuleName);
        /// <summary>
        /// The entry points declared to return int here yield handles, which the public methods
        /// below wrap in the matching managed class.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab164",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetSImpObject(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab165",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetSourceModuleFolder(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab166",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetTargetModuleFolder(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab167",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetDocument(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab168",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetName(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab169",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetFileName(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab170",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetDatabaseEnvironment(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab171",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetMigrationLog(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab173",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetOption(int pObject, string Name);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab175",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _SetStartupModule(int pObject, string ModuleName);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab176",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetStartupModule(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab177",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetSupportMng(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab178",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetWin32ApiMng(int pObject);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab181",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _IsKeyWordInConflict(int pObject, string Key, int Flags);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab184",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _PrettyPrintFile(int pObject, string strIn, string strOut);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab186",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GenerateRMIConfigFile(int pObject, string szClassName);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab188",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _ShowBeginConvert(int pObject, string str);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab190",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _ShowEndConvert(int pObject, string str);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab192",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _ShowPerformanceStatus(int pObject, string str);
        /// <summary>
        /// The project handle is set once in the constructor and prefixed to every native call this
        /// class makes.
        /// </summary>
        private int m_pObject;
        public CRSProjectInfo(int i)
        {
            m_pObject = i;
        }
        public int _GetProxy()
        {
            return m_pObject;
        }
        /// <summary>
        /// A wrapper is created whatever integer comes back, so a failed lookup still yields a
        /// non-null CRSModule; telling a miss from a hit depends on the handle value it carries.
        /// </summary>
        public CRSModule FindSourceModule(string ModuleName)
        {
            return new CRSModule(_FindSourceModule(m_pObject, ModuleName));
        }
        public CObject GetSImpObject()
        {
            return new CObject(_GetSImpObject(m_pObject));
        }
        /// <summary>
        /// The source and target folder getters use different entry points but produce the same
        /// wrapper type, CRSModuleFolder.
        /// </summary>
        public CRSModuleFolder GetSourceModuleFolder()
        {
            return new CRSModuleFolder(_GetSourceModuleFolder(m_pObject));
        }
        public CRSModuleFolder GetTargetModuleFolder()
        {
            return new CRSModuleFolder(_GetTargetModuleFolder(m_pObject));
        }
        public CRSDocument GetDocument()
        {
            return new CRSDocument(_GetDocument(m_pObject));
        }
        public string GetName()
        {
            return _GetName(m_pObject);
        }
        public string GetFileName()
        {
            return _GetFileName(m_pObject);
        }
        /// <summary>
        /// Returned as a raw int, not wrapped, so callers get the library's value directly.
        /// </summary>
        public int GetDatabaseEnvironment()
        {
            return _GetDatabaseEnvironment(m_pObject);
        }
        /// <summary>
        /// Each call builds a new CRSMigrationLog, so two calls give distinct managed objects that
        /// are unequal by reference even when their handles match.
        /// </summary>
        public CRSMigrationLog GetMigrationLog()
        {
            return new CRSMigrationLog(_GetMigrationLog(m_pObject));
        }
        public string GetOption(string Name)
        {
            return _GetOption(m_pObject, Name);
        }
        public void SetStartupModule(string ModuleName)
        {
            _SetStartupModule(m_pObject, ModuleName);
        }
        public string GetStartupModule()
        {
            return _GetStartupModule(m_pObject);
        }
        /// <summary>
        /// GetSupportMng and GetWin32ApiMng both return a CRSSupport, so callers tell the two
        /// managers apart only by which getter they called.
        /// </summary>
        public CRSSupport GetSupportMng()
        {
            return new CRSSupport(_GetSupportMng(m_pObject));
        }
        public CRSSupport GetWin32ApiMng()
        {
            return new CRSSupport(_GetWin32ApiMng(m_pObject));
        }
        /// <summary>
        /// Both Flags and the int result pass through without interpretation on the managed side.
        /// </summary>
        public int IsKeyWordInConflict(string Key, int Flags)
        {
            return _IsKeyWordInConflict(m_pObject, Key, Flags);
        }
        /// <summary>
        /// Both file paths are sent as Unicode strings and the int status from the library is
        /// returned untouched.
        /// </summary>
        public int PrettyPrintFile(string strIn, string strOut)
        {
            return _PrettyPrintFile(m_pObject, strIn, strOut);
        }
        public int GenerateRMIConfigFile(string szClassName)
        {
            return _GenerateRMIConfigFile(m_pObject, szClassName);
        }
        /// <summary>
        /// The three Show methods return nothing, so no outcome of these calls reaches the caller.
        /// </summary>
        public void ShowBeginConvert(string str)
        {
            _ShowBeginConvert(m_pObject, str);
        }
        public void ShowEndConvert(string str)
        {
            _ShowEndConvert(m_pObject, str);
        }
        public void ShowPerformanceStatus(string str)
        {
            _ShowPerformanceStatus(m_pObject, str);
        }
    };
    /// <summary>
    /// Creates native objects from other wrappers by unwrapping each wrapper argument with
    /// _GetProxy and wrapping the handle that comes back. A null CRSModule or CRSProjectInfo
    /// argument therefore throws NullReferenceException before any native call is made.
    /// </summary>
    public class CRSObjectFactory
    {
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab196",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _CreateFunction(int pObject, int pModule, string name);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab199",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _CreateTargetProgram(int pObject, int pProject, string ModuleFileName);
        private int m_pObject;
        public CRSObjectFactory(int i)
        {
            m_pObject = i;
        }
        public int _GetProxy()
        {
            return m_pObject;
        }
        /// <summary>
        /// For a module wrapper holding handle h, the library receives the factory handle, h and
        /// the name, and its integer result becomes the handle of the returned CRSModuleFunction.
        /// </summary>
        public CRSModuleFunction CreateFunction(CRSModule pModule, string name)
        {
            return new CRSModuleFunction(_CreateFunction(m_pObject, pModule._GetProxy(), name));
        }
        public CRSTargetModule CreateTargetProgram(CRSProjectInfo pProject, string ModuleFileName)
        {
            return new CRSTargetModule(_CreateTargetProgram(m_pObject, pProject._GetProxy(), ModuleFileName));
        }
    };

    /// <summary>
    /// Gives access to library-level functions whose native declarations take no object handle,
    /// along with the two entry points (GetProject, GetObjectFactory) into the wrapper graph.
    /// </summary>
    public class Globals
    {
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab202",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _RSWriteOutput(string msg);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab204",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _KTerminate(int ErrorCode);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab206",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _KTerminateFatalErrorString(string errorMsg);
        /// <summary>
        /// _GetObjectFactory and _GetProject take no arguments, so the library alone decides which
        /// factory and project handles come back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab207",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetObjectFactory();
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab208",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetProject();
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab210",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _UpdateStatus(string msg);
        /// <summary>
        /// The percentage is not clamped here; values below 0 or above 100 reach the library
        /// unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab212",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _UpdateTotalProgress(int percentage);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab213",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _RSGetEvalString();
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab214",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _RSDebugGetEvalString();
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab215",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _RSGetExitFlag();
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab217",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _IsTrueTypeFont(string FontName);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab219",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static int _GetPixelsPerInch(int direction);
        /// <summary>
        /// BeginErrorMsg, AddErrorMsgArg, GetErrorMsg and EndErrorMsg store nothing on the managed
        /// side between calls, so whatever links them is held by the library.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab221",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _BeginErrorMsg(string szErrorString);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab223",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _AddErrorMsgArg(string szArg);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab224",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _GetErrorMsg();
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab225",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _EndErrorMsg();
        /// <summary>
        /// Four string lookups bound to separate entry points: this one takes a module name and a
        /// numeric ID, and the next three take an index and a key string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab228",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _UIGetString(string szModule, int nID);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab231",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _UIGetExtString(int Index, string Key);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab234",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _UIGetExtStringNoLink(int Index, string szKey);
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab237",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static string _UIGetExtStringLink(int Index, string szKey);
        /// <summary>
        /// Takes a project name and a language string and returns nothing, so no result of the call
        /// is reported back through this binding.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("RSObjects.dll",
          EntryPoint = "Kab240",
          CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        extern private static void _KabUpgradeProject(string strProjectName, string strLang);
        private int m_pObject;
        public Globals(int i)
        {
            m_pObject = i;
        }
        public int _GetProxy()
        {
            return m_pObject;
        }
        public void RSWriteOutput(string msg)
        {
            _RSWriteOutput(msg);
        }
        /// <summary>
        /// The managed method does nothing after the native call, so whether execution continues
        /// past it is decided by the library.
        /// </summary>
        public void KTerminate(int ErrorCode)
        {
            _KTerminate(ErrorCode);
        }
        public void KTerminateFatalErrorString(string errorMsg)
        {
            _KTerminateFatalErrorString(errorMsg);
        }
        /// <summary>
        /// Each call wraps the returned handle in a new CRSObjectFactory rather than reusing an
        /// earlier one.
        /// </summary>
        public CRSObjectFactory GetObjectFactory()
        {
            return new CRSObjectFactory(_GetObjectFactory());
        }
        public CRSProjectInfo GetProject()
        {
            return new CRSProjectInfo(_GetProject());
        }
        public void UpdateStatus(string msg)
        {
            _UpdateStatus(msg);
        }
        public void UpdateTotalProgress(int percentage)
        {
            _UpdateTotalProgress(percentage);
        }
        public string RSGetEvalString()
        {
            return _RSGetEvalString();
        }
        public string RSDebugGetEvalString()
        {
            return _RSDebugGetEvalString();
        }
        public int RSGetExitFlag()
        {
            return _RSGetExitFlag();
        }
        public int IsTrueTypeFont(string FontName)
        {
            return _IsTrueTypeFont(FontName);
        }
        /// <summary>
        /// The direction selector is passed as a raw int, and the returned pixel count is not
        /// adjusted here.
        /// </summary>
        public int GetPixelsPerInch(int direction)
        {
            return _GetPixelsPerInch(direction);
        }
        public void BeginErrorMsg(string szErrorString)
        {
            _BeginErrorMsg(szErrorString);
        }
        public void AddErrorMsgArg(string szArg)
        {
            _AddErrorMsgArg(szArg);
        }
        public string GetErrorMsg()
        {
            return _GetErrorMsg();
        }
        public void EndErrorMsg()
        {
            _EndErrorMsg();
        }
        public string UIGetString(string szModule, int nID)
        {
            return _UIGetString(szModule, nID);
        }
        public string UIGetExtString(int Index, string Key)
        {
            return _UIGetExtString(Index, Key);
        }
        public string UIGetExtStringNoLink(int Index, string szKey)
        {
            return _UIGetExtStringNoLink(Index, szKey);
        }
        public string UIGetExtStringLink(int Index, string szKey)
        {
            return _UIGetExtStringLink(Index, szKey);
        }
        public void KabUpgradeProject(string strProjectName, string strLang)
        {
            _KabUpgradeProject(strProjectName, strLang);
        }
    };
}
