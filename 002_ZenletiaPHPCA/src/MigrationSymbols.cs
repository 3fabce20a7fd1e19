/*
 * Holds a fixed set of SymbolAtom values, each got once by passing a name string to
 * SymbolTable.getSymbol, so C# code can reach those names through static fields instead of
 * repeating the strings. Each field has its own initializer, and C# runs these in declaration
 * order when the type is initialized. The class declares no methods or constructors, so callers
 * have no call order to keep. The fields are public, static and not readonly, so any code may
 * replace one, and every later reader then sees the replacement. Some using aliases name the same
 * target twice, such as Role and Rol, p4 and p15, or p67 and p88, and ArrayList here means
 * List<object>, which takes precedence over the non-generic ArrayList imported from
 * System.Collections.
 */
using System;
using System.Collections;
using System.IO;
using Role = Zenletia.Kablok.Runtime.Role;
using Rol = Zenletia.Kablok.Runtime.Role;
using ArrayList = System.Collections.Generic.List<object>;

using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.builtInTypes;
using p1=Zenletia.Kablok.Runtime;
using p3=Zenletia.Kablok.Runtime.builtInFunctions.numbers;
using p4=Zenletia.Kablok.Runtime.builtInFunctions.booleans;
using p5=Zenletia.Kablok.Runtime.builtInFunctions.symbols;
using p6=Zenletia.Kablok.Runtime.builtInFunctions.strings;
using p7=Zenletia.Kablok.Runtime.builtInFunctions.converters;
using p8=Zenletia.Kablok.Runtime.builtInFunctions.chars;
using p9=Zenletia.Kablok.Runtime.builtInFunctions.lists;
using p15=Zenletia.Kablok.Runtime.builtInFunctions.booleans;
using p23=Zenletia.Kablok.Runtime.builtInFunctions.dates;
using p24=Zenletia.Kablok.Runtime.builtInFunctions.vectors;
using p35=Zenletia.Kablok.Runtime.builtInFunctions.hashtables;
using p51=Zenletia.Kablok.Runtime.builtInFunctions.queues;
using p58=Zenletia.Kablok.Runtime.builtInFunctions.structs;
using p59=Zenletia.Kablok.Runtime.builtInFunctions.objects;
using p65=Zenletia.Kablok.Runtime.builtInFunctions.objects;
using p67=Zenletia.Kablok.Runtime.parser.sexpressions;
using p70=Zenletia.Kablok.Runtime.builtInTypes;
using p82=Zenletia.Kablok.Runtime.program;
using p83=Zenletia.Kablok.Runtime.builtInTypes.literals.argumentLists.IMutableList;
using p88=Zenletia.Kablok.Runtime.parser.sexpressions;
using p90=Zenletia.Kablok.Runtime.notifiers;
using p100=Zenletia.Kablok.Runtime.notifiers.BaseNotifier;
using p102=Zenletia.Kablok.Runtime.notifiers.ConsoleNotifier;
using p106=Zenletia.Kablok.Runtime.notifiers.LogNotifier;

namespace Zenletia.PHPCA
{
/// <summary>
/// The attribute affects only instances, and the class declares no instance fields, so a serialized
/// instance carries none of these symbols; static fields are never part of serialized state.
/// </summary>
[System.Serializable]
public class MigrationSymbols
{
	/// <summary>
	/// All initializers below run together during type initialization, so an exception from any
	/// getSymbol call becomes a TypeInitializationException on first use of any field of this
	/// class, not only the failing one.
	/// </summary>
	public static SymbolAtom CompareSegments = SymbolTable.getSymbol("compare-segments");
	public static SymbolAtom WorkingDirectory = SymbolTable.getSymbol("wd");
	/// <summary>
	/// Source0, Source1 and Source2 request the separate names s0, s1 and s2; the digit in each
	/// field name matches the digit in its string.
	/// </summary>
	public static SymbolAtom Source1 = SymbolTable.getSymbol("s1");
	public static SymbolAtom Source2 = SymbolTable.getSymbol("s2");
	public static SymbolAtom Rest = SymbolTable.getSymbol("rest");
	public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
	public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
	public static SymbolAtom ResolveConflicts = SymbolTable.getSymbol("resolve-conflicts");
	public static SymbolAtom ChildInfo = SymbolTable.getSymbol("child-info");
	public static SymbolAtom ChildProperty = SymbolTable.getSymbol("child-property");
	public static SymbolAtom Format = SymbolTable.getSymbol("format");
	public static SymbolAtom Load = SymbolTable.getSymbol("load");
	public static SymbolAtom ParentProperty = SymbolTable.getSymbol("parent-property");
	public static SymbolAtom ThisPairFailed = SymbolTable.getSymbol("this-pair-failed");
	public static SymbolAtom EPair = SymbolTable.getSymbol("epair");
	public static SymbolAtom ChildMods = SymbolTable.getSymbol("child-mods");
	public static SymbolAtom LoadCompiled = SymbolTable.getSymbol("load-compiled");
	public static SymbolAtom ChildGet = SymbolTable.getSymbol("child-get");
	public static SymbolAtom ChildSet = SymbolTable.getSymbol("child-set");
	public static SymbolAtom ParentMods = SymbolTable.getSymbol("parent-mods");
	public static SymbolAtom ParentType = SymbolTable.getSymbol("parent-type");
	public static SymbolAtom ParentGet = SymbolTable.getSymbol("parent-get");
	public static SymbolAtom ParentSet = SymbolTable.getSymbol("parent-set");
	/// <summary>
	/// This string uses an underscore where most strings here use hyphens; getSymbol receives it
	/// exactly as written, so no-prop would be a different request.
	/// </summary>
	public static SymbolAtom NoProp = SymbolTable.getSymbol("no_prop");
	/// <summary>
	/// The asterisks are part of the string passed to getSymbol, so this request differs from one
	/// for conflicts-changed without them.
	/// </summary>
	public static SymbolAtom ConflictsChanged = SymbolTable.getSymbol("*conflicts-changed*");
	public static SymbolAtom ResolvePropertyConflictsRec = SymbolTable.getSymbol("resolve-property-conflicts-rec");
	public static SymbolAtom Conflicts = SymbolTable.getSymbol("conflicts");
	public static SymbolAtom NewConflicts = SymbolTable.getSymbol("new-conflicts");
	public static SymbolAtom PreProcessObject = SymbolTable.getSymbol("pre-process-object");
	public static SymbolAtom PreProcess = SymbolTable.getSymbol("pre-process");
	public static SymbolAtom MapSegment = SymbolTable.getSymbol("map-segment");
	/// <summary>
	/// ESymbol, ExceptionSymbol and Ex request three different strings (e, excep and ex), so
	/// substituting one field for another changes which name the code uses.
	/// </summary>
	public static SymbolAtom ESymbol = SymbolTable.getSymbol("e");
	public static SymbolAtom CancelMigration = SymbolTable.getSymbol("cancel-migration");
	public static SymbolAtom LineCommentMarker = SymbolTable.getSymbol("$//");
	public static SymbolAtom BlockCommentMarker = SymbolTable.getSymbol("$/*");
	public static SymbolAtom Content = SymbolTable.getSymbol("content");
	/// <summary>
	/// Like the two comment markers above, $block starts with a dollar sign that is part of the
	/// requested name.
	/// </summary>
	public static SymbolAtom BlockMarker = SymbolTable.getSymbol("$block");
	public static SymbolAtom PreProcessFiles = SymbolTable.getSymbol("pre-process-files");
	/// <summary>
	/// The requested name includes the surrounding asterisks, so it differs from any request for
	/// current-ast-filepath without them.
	/// </summary>
	public static SymbolAtom CurrentAstFilePath = SymbolTable.getSymbol("*current-ast-filepath*");
	public static SymbolAtom Source = SymbolTable.getSymbol("source");
	public static SymbolAtom Reset = SymbolTable.getSymbol("reset");
	public static SymbolAtom StateMarker = SymbolTable.getSymbol("*st*");
	public static SymbolAtom AddSymbols = SymbolTable.getSymbol("add-symbols");
	public static SymbolAtom ExceptionSymbol = SymbolTable.getSymbol("excep");
	public static SymbolAtom Ast = SymbolTable.getSymbol("ast");
	public static SymbolAtom AdvanceBlock = SymbolTable.getSymbol("advance-block");
	public static SymbolAtom AdvanceControl = SymbolTable.getSymbol("*advance-control*");
	public static SymbolAtom Save = SymbolTable.getSymbol("save");
	public static SymbolAtom SourceFileNames = SymbolTable.getSymbol("source-file-names");
	public static SymbolAtom PropertiesConflicts = SymbolTable.getSymbol("*properties-conflicts*");
	/// <summary>
	/// The field name and the requested string differ in length and spelling, so a search for this
	/// symbol by its string must look for tl.
	/// </summary>
	public static SymbolAtom TailList = SymbolTable.getSymbol("tl");
	public static SymbolAtom GetCurrentFileName = SymbolTable.getSymbol("get-current-file-name");
	public static SymbolAtom SSymbol = SymbolTable.getSymbol("s");
	public static SymbolAtom MapAstNames = SymbolTable.getSymbol("*map-ast-names*");
	public static SymbolAtom NSymbol = SymbolTable.getSymbol("n");
	public static SymbolAtom FileName = SymbolTable.getSymbol("fname");
	public static SymbolAtom Source0 = SymbolTable.getSymbol("s0");
	public static SymbolAtom GetInternalFileName = SymbolTable.getSymbol("get-internal-file-name");
	public static SymbolAtom TranslateFiles = SymbolTable.getSymbol("translate-files");
	public static SymbolAtom PrettyPrinterAdditionalInfo = SymbolTable.getSymbol("pretty-printer-additional-info");
	public static SymbolAtom Init = SymbolTable.getSymbol("init");
	public static SymbolAtom TypeRapi = SymbolTable.getSymbol("*typerapi*");
	public static SymbolAtom PhpProjectName = SymbolTable.getSymbol("phpprjname");
	/// <summary>
	/// Result and Res below request result and res, two different strings, so the fields are not
	/// interchangeable.
	/// </summary>
	public static SymbolAtom Result = SymbolTable.getSymbol("result");
	public static SymbolAtom CrsProjectInfoShowBeginConvert = SymbolTable.getSymbol("crsprojectinfo-showbeginconvert");
	public static SymbolAtom GetProject = SymbolTable.getSymbol("getproject");
	public static SymbolAtom SourceName = SymbolTable.getSymbol("source-name");
	public static SymbolAtom TName = SymbolTable.getSymbol("t-name");
	public static SymbolAtom RsUpdateStatus = SymbolTable.getSymbol("rs-update-status");
	public static SymbolAtom SegmentLength = SymbolTable.getSymbol("segment-length");
	public static SymbolAtom ToType = SymbolTable.getSymbol("totype");
	public static SymbolAtom Res = SymbolTable.getSymbol("res");
	/// <summary>
	/// The arrow string cannot be a C# identifier, which is why a descriptive field name stands in
	/// for it in C# code.
	/// </summary>
	public static SymbolAtom Arrow = SymbolTable.getSymbol("->");
	public static SymbolAtom Exp = SymbolTable.getSymbol("exp");
	public static SymbolAtom GetHash = SymbolTable.getSymbol("gethash");
	public static SymbolAtom WriteDebug = SymbolTable.getSymbol("write-debug");
	public static SymbolAtom ChildType = SymbolTable.getSymbol("child-type");
	public static SymbolAtom Segment = SymbolTable.getSymbol("segment");
	public static SymbolAtom CrsProjectInfoPrettyPrintFile = SymbolTable.getSymbol("crsprojectinfo-prettyprintfile");
	public static SymbolAtom TargetFileNames = SymbolTable.getSymbol("target-file-names");
	public static SymbolAtom PropertyTable = SymbolTable.getSymbol("*property-table*");
	public static SymbolAtom MakeHash = SymbolTable.getSymbol("makehash");
	public static SymbolAtom AppendSegment = SymbolTable.getSymbol("append-segment");
	public static SymbolAtom PutHash = SymbolTable.getSymbol("puthash");
	public static SymbolAtom Throw = SymbolTable.getSymbol("throw");
	public static SymbolAtom TargetLanguage = SymbolTable.getSymbol("*target-language*");
	public static SymbolAtom ParentInfo = SymbolTable.getSymbol("parent-info");
	public static SymbolAtom MapsLinkerActive = SymbolTable.getSymbol("*maps-linker-active*");
	public static SymbolAtom InitSupportManager = SymbolTable.getSymbol("init-support-manager");
	public static SymbolAtom InitWin32ApiManager = SymbolTable.getSymbol("init-win32api-manager");
	public static SymbolAtom InitErrorManager = SymbolTable.getSymbol("init-error-manager");
	public static SymbolAtom EntryPoint = SymbolTable.getSymbol("entry-point");
	/// <summary>
	/// Because string is a C# keyword, a field with that exact lowercase name would need an @
	/// prefix, so this one is named StringKeyword.
	/// </summary>
	public static SymbolAtom StringKeyword = SymbolTable.getSymbol("string");
	public static SymbolAtom Eval = SymbolTable.getSymbol("eval");
	public static SymbolAtom CurrentProjectName = SymbolTable.getSymbol("*current-project-name*");
	public static SymbolAtom ProjectName = SymbolTable.getSymbol("project-name");
	/// <summary>
	/// The arrow inside this string is part of the single name passed to getSymbol; the string is
	/// not split into parts before the call.
	/// </summary>
	public static SymbolAtom HashtableToSegment = SymbolTable.getSymbol("hashtable->segment");
	public static SymbolAtom Bag = SymbolTable.getSymbol("bag");
	public static SymbolAtom TmpName = SymbolTable.getSymbol("tmpname");
	public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
	/// <summary>
	/// SourcePath and GlobalSourcePath below request source-path and *source-path*; only the
	/// asterisks differ, and each string is a separate getSymbol request.
	/// </summary>
	public static SymbolAtom SourcePath = SymbolTable.getSymbol("source-path");
	public static SymbolAtom GlobalSourcePath = SymbolTable.getSymbol("*source-path*");
	public static SymbolAtom WholeSourceFileNames = SymbolTable.getSymbol("whole-source-file-names");
	public static SymbolAtom File = SymbolTable.getSymbol("file");
	public static SymbolAtom FSymbol = SymbolTable.getSymbol("f");
	public static SymbolAtom InitBlock = SymbolTable.getSymbol("init-block");
	public static SymbolAtom CrsProjectInfoShowPerformanceStatus = SymbolTable.getSymbol("crsprojectinfo-showperformancestatus");
	/// <summary>
	/// The trailing question mark is part of the requested name, as it is for typed? and
	/// use-extensibility? further down.
	/// </summary>
	public static SymbolAtom EqualP = SymbolTable.getSymbol("equal?");
	public static SymbolAtom GetOrderMigrationFile = SymbolTable.getSymbol("get-order-migration-file");
	public static SymbolAtom WholeTargetFileNames = SymbolTable.getSymbol("whole-target-file-names");
	public static SymbolAtom TypedP = SymbolTable.getSymbol("typed?");
	public static SymbolAtom WriteFormatFile = SymbolTable.getSymbol("write-format-file");
	public static SymbolAtom OutDirectoryName = SymbolTable.getSymbol("out-directory-name");
	public static SymbolAtom ValueTypes = SymbolTable.getSymbol("valuetypes");
	public static SymbolAtom CommandLineArguments = SymbolTable.getSymbol("*command-line-arguments*");
	public static SymbolAtom InitMigration = SymbolTable.getSymbol("init-migration");
	public static SymbolAtom SrcName = SymbolTable.getSymbol("srcname");
	public static SymbolAtom TargetPath = SymbolTable.getSymbol("target-path");
	public static SymbolAtom ForCSharp = SymbolTable.getSymbol("for-csharp");
	public static SymbolAtom Vb7 = SymbolTable.getSymbol("vb7");
	public static SymbolAtom Ex = SymbolTable.getSymbol("ex");
	public static SymbolAtom EmbeddedCommentsEnvironment = SymbolTable.getSymbol("*embedded-comments-environment*");
	public static SymbolAtom FinishBlock = SymbolTable.getSymbol("finish-block");
	/// <summary>
	/// UsingExtensibility and UseExtensibilityP request different strings, one wrapped in asterisks
	/// and one ending in a question mark, so each field needs its exact string.
	/// </summary>
	public static SymbolAtom UsingExtensibility = SymbolTable.getSymbol("*using-extensibility*");
	public static SymbolAtom UseExtensibilityP = SymbolTable.getSymbol("use-extensibility?");
	public static SymbolAtom MapsCounter = SymbolTable.getSymbol("*maps-counter*");
	public static SymbolAtom TmpSourceNames = SymbolTable.getSymbol("tmp-source-names");
	public static SymbolAtom SourceFiles = SymbolTable.getSymbol("source-files");
	public static SymbolAtom IdsTypingMsg = SymbolTable.getSymbol("ids-typing-msg");
	public static SymbolAtom CrsProjectInfoShowEndConvert = SymbolTable.getSymbol("crsprojectinfo-showendconvert");
	public static SymbolAtom WriteFile = SymbolTable.getSymbol("write-file");
	public static SymbolAtom Target = SymbolTable.getSymbol("target");
	/// <summary>
	/// As the last initializer, this call runs last during type initialization; a field added after
	/// it leaves the order of the existing getSymbol calls unchanged.
	/// </summary>
	public static SymbolAtom InitDebug = SymbolTable.getSymbol("init-debug");
}
}
