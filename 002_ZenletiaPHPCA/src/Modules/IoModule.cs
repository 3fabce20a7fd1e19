using System;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.SpecialForms
{
    /// <summary>
    /// Host procedure names: the RSObjects/VJSLD natives of NativeFunctionBindings.cs and NativeHandleBindings.cs under the
    /// names their callers look up (wrapper class and method, lower case, joined by '-'), and the
    /// host calls that no native class of this module covers.
    /// </summary>
    public class HostSymbols
    {
        public static SymbolAtom ShowEndConvert = SymbolTable.getSymbol("crsprojectinfo-showendconvert");
        public static SymbolAtom ShowBeginConvert = SymbolTable.getSymbol("crsprojectinfo-showbeginconvert");
        public static SymbolAtom GenerateRmiConfigFile = SymbolTable.getSymbol("crsprojectinfo-generatermiconfigfile");
        public static SymbolAtom PrettyPrintFile = SymbolTable.getSymbol("crsprojectinfo-prettyprintfile");
        public static SymbolAtom IsKeywordInConflict = SymbolTable.getSymbol("crsprojectinfo-iskeywordinconflict");
        public static SymbolAtom GetWin32ApiMng = SymbolTable.getSymbol("crsprojectinfo-getwin32apimng");
        public static SymbolAtom GetSupportMng = SymbolTable.getSymbol("crsprojectinfo-getsupportmng");
        public static SymbolAtom GetStartupModule = SymbolTable.getSymbol("crsprojectinfo-getstartupmodule");
        public static SymbolAtom SetStartupModule = SymbolTable.getSymbol("crsprojectinfo-setstartupmodule");
        public static SymbolAtom GetOption = SymbolTable.getSymbol("crsprojectinfo-getoption");
        public static SymbolAtom GetMigrationLog = SymbolTable.getSymbol("crsprojectinfo-getmigrationlog");
        public static SymbolAtom GetDatabaseEnvironment = SymbolTable.getSymbol("crsprojectinfo-getdatabaseenvironment");
        public static SymbolAtom GetFileName = SymbolTable.getSymbol("crsprojectinfo-getfilename");
        public static SymbolAtom GetName = SymbolTable.getSymbol("crsprojectinfo-getname");
        public static SymbolAtom GetDocument = SymbolTable.getSymbol("crsprojectinfo-getdocument");
        public static SymbolAtom GetTargetModuleFolder = SymbolTable.getSymbol("crsprojectinfo-gettargetmodulefolder");
        public static SymbolAtom GetSourceModuleFolder = SymbolTable.getSymbol("crsprojectinfo-getsourcemodulefolder");
        public static SymbolAtom GetSimpObject = SymbolTable.getSymbol("crsprojectinfo-getsimpobject");
        public static SymbolAtom FindSourceModule = SymbolTable.getSymbol("crsprojectinfo-findsourcemodule");
        public static SymbolAtom GetSupportClassName = SymbolTable.getSymbol("crssupport-getsupportclassname");
        public static SymbolAtom SupportAdd = SymbolTable.getSymbol("crssupport-add");
        public static SymbolAtom ConvertUrl = SymbolTable.getSymbol("cvjproject-converturl");
        public static SymbolAtom GetWebXmlPath = SymbolTable.getSymbol("cvjproject-getwebxmlpath");
        public static SymbolAtom GetAppletsParams = SymbolTable.getSymbol("cvjproject-getappletsparams");
        public static SymbolAtom GetTypeLibName = SymbolTable.getSymbol("cvjproject-gettypelibname");
        public static SymbolAtom GenerateStrongNameKey = SymbolTable.getSymbol("cvjproject-generatestrongnamekey");
        public static SymbolAtom AddAssemblyInfo = SymbolTable.getSymbol("cvjproject-addassemblyinfo");
        public static SymbolAtom AddReference = SymbolTable.getSymbol("cvjproject-addreference");
        public static SymbolAtom AddExtReference = SymbolTable.getSymbol("cvjproject-addextreference");
        public static SymbolAtom UsingWin32 = SymbolTable.getSymbol("cvjproject-usingwin32");
        public static SymbolAtom KabUpgradeProject = SymbolTable.getSymbol("kabupgradeproject");
        public static SymbolAtom UiGetExtStringLink = SymbolTable.getSymbol("uigetextstringlink");
        // Bound to the 026 wrappers (HostCalls.cs).
        public static SymbolAtom GetProject = SymbolTable.getSymbol("getproject");
        public static SymbolAtom UpdateStatus = SymbolTable.getSymbol("updatestatus");
        public static SymbolAtom UpdateTotalProgress = SymbolTable.getSymbol("updatetotalprogress");
        public static SymbolAtom RsGetExitFlag = SymbolTable.getSymbol("rsgetexitflag");
        public static SymbolAtom BeginErrorMsg = SymbolTable.getSymbol("beginerrormsg");
        public static SymbolAtom AddErrorMsgArg = SymbolTable.getSymbol("adderrormsgarg");
        public static SymbolAtom GetErrorMsg = SymbolTable.getSymbol("geterrormsg");
        public static SymbolAtom EndErrorMsg = SymbolTable.getSymbol("enderrormsg");
        public static SymbolAtom UiGetString = SymbolTable.getSymbol("uigetstring");
        public static SymbolAtom UiGetExtString = SymbolTable.getSymbol("uigetextstring");
        public static SymbolAtom UiGetExtStringNoLink = SymbolTable.getSymbol("uigetextstringnolink");
        public static SymbolAtom MigrationLogLog = SymbolTable.getSymbol("crsmigrationlog-log");
        public static SymbolAtom MigrationLogLogExt = SymbolTable.getSymbol("crsmigrationlog-logext");
        public static SymbolAtom ShowPerformanceStatus = SymbolTable.getSymbol("crsprojectinfo-showperformancestatus");
    }

    /// <summary>
    /// Initializer of the SpecialForms module: installs its type constructors (each under the functor
    /// its constructor passes to base) and binds the host procedures.
    /// </summary>
    [System.Serializable()]
    public class IoModule : FileBase
    {
        public override int initialize(Environment env, Globals globals)
        {
            ((Sexp)PairTypeConstructor.DefineListType(SymbolTable2.z1697, env, globals)).forceAllSolutions();
            ((Sexp)ValueTypeConstructor.DefineValueType(SymbolTable2.z1679, env, globals)).forceAllSolutions();
            ((Sexp)NumberTypeConstructor.DefineNumberType(SymbolTable2.z1671, env, globals)).forceAllSolutions();
            ((Sexp)BooleanTypeConstructor.DefineBooleanType(SymbolTable2.z1663, env, globals)).forceAllSolutions();
            ((Sexp)PlainTypeD.Register(SymbolTable2.z1705, env, globals)).forceAllSolutions();
            ((Sexp)PlainTypeC.Register(SymbolTable2.z1713, env, globals)).forceAllSolutions();
            ((Sexp)NullaryOperationType.Register(SymbolTable2.m728, env, globals)).forceAllSolutions();
            ((Sexp)PlainTypeB.Register(SymbolTable2.m736, env, globals)).forceAllSolutions();
            ((Sexp)SingleOperationType.Register(SymbolTable2.m750, env, globals)).forceAllSolutions();
            ((Sexp)PlainTypeA.Register(SymbolTable2.m758, env, globals)).forceAllSolutions();
            ((Sexp)ThreeOperationType.Register(SymbolTable2.m782, env, globals)).forceAllSolutions();
            ((Sexp)PairTypeConstructor2.Define(SymbolTable2.m798, env, globals)).forceAllSolutions();
            ((Sexp)SecondEmptyTypeConstructor.Define(SymbolTable2.m806, env, globals)).forceAllSolutions();
            ((Sexp)FirstEmptyTypeConstructor.Define(SymbolTable2.m814, env, globals)).forceAllSolutions();
            ((Sexp)FormTypeConstructor.Define(SymbolTable2.m870, env, globals)).forceAllSolutions();
            ((Sexp)BinaryNullaryTypeConstructor.Define(SymbolTable2.z1887, env, globals)).forceAllSolutions();
            ((Sexp)CallClosureTypeConstructor.Define(SymbolTable2.z1981, env, globals)).forceAllSolutions();
            ((Sexp)PairConstructor.DefineConstructor(SymbolTable2.m1000, env, globals)).forceAllSolutions();
            ((Sexp)OperatorConstructor.DefineConstructor(SymbolTable2.m1088, env, globals)).forceAllSolutions();
            // RSObjects natives (NativeFunctionBindings.cs), by export number.
            ((Sexp)env.defineVariable(HostSymbols.ShowEndConvert, new VoidIntStringActionFirst())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.ShowBeginConvert, new VoidIntStringActionSecond())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GenerateRmiConfigFile, new IntIntStringFunction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.PrettyPrintFile, new IntStringStringFunction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.IsKeywordInConflict, new IntIntStringIntFunction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetWin32ApiMng, new IntIntFunction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetSupportMng, new IntIntFunctionSecond())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetStartupModule, new StringIntFunction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.SetStartupModule, new VoidIntStringActionThird())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetOption, new StringIntStringFunction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetMigrationLog, new IntIntFunctionThird())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetDatabaseEnvironment, new IntIntFunctionFourth())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetFileName, new StringIntFunctionSecond())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetName, new StringIntFunctionThird())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetDocument, new IntIntFunctionFifth())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetTargetModuleFolder, new IntIntFunctionSixth())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetSourceModuleFolder, new IntIntFunctionSeventh())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetSimpObject, new IntIntFunctionEighth())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.FindSourceModule, new IntIntStringFunctionSecond())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetSupportClassName, new StringIntFunctionFourth())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.SupportAdd, new VoidIntIntIntAction())).forceAllSolutions();
            // VJSLD natives and the two RSObjects ones of NativeHandleBindings.cs.
            ((Sexp)env.defineVariable(HostSymbols.ConvertUrl, new NativeHandleAndKeyToString())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetWebXmlPath, new NativeHandleToString())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetAppletsParams, new NativeHandleAndTextToString())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetTypeLibName, new NativeHandleToText())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GenerateStrongNameKey, new NativeHandleAndTextToInt())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.AddAssemblyInfo, new NativeHandleTextPairToInt())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.AddReference, new NativeTextHandleToInt())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.AddExtReference, new NativeTwoHandlesAndTextToInt())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UsingWin32, new NativeHandleRelease())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.KabUpgradeProject, new NativeTextPairAction())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UiGetExtStringLink, new NativeHandleAndTextToText())).forceAllSolutions();
            // Host calls with no native class here: through the 026 RSObjects wrappers.
            ((Sexp)env.defineVariable(HostSymbols.GetProject, new HostGetProject())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UpdateStatus, new HostUpdateStatus())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UpdateTotalProgress, new HostUpdateTotalProgress())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.RsGetExitFlag, new HostGetExitFlag())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.BeginErrorMsg, new HostErrorMsgText(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.AddErrorMsgArg, new HostErrorMsgText(1))).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.GetErrorMsg, new HostErrorMsgNoArgs(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.EndErrorMsg, new HostErrorMsgNoArgs(1))).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UiGetString, new HostUiGetString())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UiGetExtString, new HostUiGetExtString(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.UiGetExtStringNoLink, new HostUiGetExtString(1))).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.MigrationLogLog, new HostMigrationLogLog())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.MigrationLogLogExt, new HostMigrationLogLogExt())).forceAllSolutions();
            ((Sexp)env.defineVariable(HostSymbols.ShowPerformanceStatus, new HostShowPerformanceStatus())).forceAllSolutions();
            // The target languages that entry-point's first argument names and init-migration and
            // the grammar rules compare *target-language* with by value: each names itself.
            ((Sexp)env.defineVariable(Zenletia.PHPCA.MigrationSymbols.Vb7, Zenletia.PHPCA.MigrationSymbols.Vb7)).forceAllSolutions();
            ((Sexp)env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Csharp, Zenletia.PHPCA.Closures6.WellKnownSymbols.Csharp)).forceAllSolutions();
            // init-migration writes the maps linker mode to the log; nothing in the project turns the
            // linker on, so it starts off.
            ((Sexp)env.defineVariable(Zenletia.PHPCA.MigrationSymbols.MapsLinkerActive, Globals.FALSE)).forceAllSolutions();
            // The host's resource ids (idr-*, looked up only, e.g. by the supp-* pairs of Prelude):
            // the host stand-in resolves a key to itself, so each id is its own name as the key.
            foreach (System.Reflection.FieldInfo f in typeof(Zenletia.PHPCA.Prelude.MessageSymbols).GetFields())
                if (f.Name.StartsWith("Idr"))
                    ((Sexp)env.defineVariable((SymbolAtom)f.GetValue(null), new StringAtom(((SymbolAtom)f.GetValue(null)).name))).forceAllSolutions();
            return 1;
        }
    }
}
