/*
 * Gives other code named C# fields for a long, fixed list of symbol names, so callers can refer to
 * `TyperSymbols.Field` instead of repeating the name strings. Each field is a public static
 * `SymbolAtom` set by passing one literal string to `SymbolTable.getSymbol` and casting the
 * result. The class has no methods and no instance state; its only shared state is these static
 * fields. The type initializer assigns them in the order written, and the first access to any one
 * field runs every `getSymbol` call before that field's value is returned. Field names mostly
 * follow the strings in PascalCase, with suffixes marking colon, question-mark and one-letter
 * names, as noted beside the first field of each kind.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.nil;
using Zenletia.Kablok.Runtime.parser.sexpressions.pairs;
using Zenletia.Kablok.Runtime.parser.sexpressions.procs;
using Zenletia.Kablok.Runtime.parser.sexpressions.values;
using Zenletia.Kablok.Runtime.parser.sexpressions.values.@bool;
using Zenletia.Kablok.Runtime.parser.sexpressions.values.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.values.numeric;
using Zenletia.Kablok.Runtime.parser.sexpressions.values.segments;
using Zenletia.Kablok.Runtime.parser.sexpressions.values.strings;
using Zenletia.Kablok.Runtime.sexpression;

namespace PHPTyper.Closures5
{
/// <summary>
/// The serializable mark covers instances only. The class declares no instance fields, so a
/// serialized instance carries no data, and the static symbol fields are never part of the
/// serialized form. The fields are public and writable rather than readonly, so a reader sees
/// whatever was last assigned; nothing in this class assigns them again after initialization.
/// </summary>
[Serializable]
public class TyperSymbols
{

/// <summary>
/// Every initializer uses one pattern: look the name up with `SymbolTable.getSymbol` and cast to
/// `SymbolAtom`. The cast is checked at run time. If `getSymbol` returns an object of another type
/// for any name, the `InvalidCastException` escapes the type initializer as a
/// `TypeInitializationException`, and every later use of `TyperSymbols` fails the same way for the
/// lifetime of the application domain. New fields should copy the pattern exactly, cast included.
/// </summary>
public static SymbolAtom SetTyperTmpdir = (SymbolAtom)SymbolTable.getSymbol("set-typer-tmpdir");
/// <summary>
/// Many names come in pairs like this one: a `set-` prefixed string beside a string with the same
/// stem wrapped in asterisks, here `set-typer-tmpdir` and `*typer-tmpdir*`. The field names take a
/// `Set` prefix for the first and drop the asterisks for the second, so `TyperTmpdir` holds the
/// asterisk name, not the setter.
/// </summary>
public static SymbolAtom TyperTmpdir = (SymbolAtom)SymbolTable.getSymbol("*typer-tmpdir*");
public static SymbolAtom SetTyperCurrentFileName = (SymbolAtom)SymbolTable.getSymbol("set-typer-current-file-name");
public static SymbolAtom TyperCurrentFileName = (SymbolAtom)SymbolTable.getSymbol("*typer-current-file-name*");
public static SymbolAtom SetModuleName = (SymbolAtom)SymbolTable.getSymbol("set-module-name");
public static SymbolAtom ModuleName = (SymbolAtom)SymbolTable.getSymbol("*module-name*");
public static SymbolAtom SetTyperProjectName = (SymbolAtom)SymbolTable.getSymbol("set-typer-project-name");
public static SymbolAtom TyperProjectName = (SymbolAtom)SymbolTable.getSymbol("*typer-project-name*");
public static SymbolAtom SetExtSymboltableEnv = (SymbolAtom)SymbolTable.getSymbol("set-ext-symboltable-env");
/// <summary>
/// `SetExtSymboltableEnv` is followed here by the bare name `env`, not by an asterisk name with its
/// stem. The asterisk form `*ext-symboltable-env*` is declared much further down, as
/// `ExtSymboltableEnvStar`.
/// </summary>
public static SymbolAtom EnvSymbol = (SymbolAtom)SymbolTable.getSymbol("env");
public static SymbolAtom SetExtSymboltableType = (SymbolAtom)SymbolTable.getSymbol("set-ext-symboltable-type");
public static SymbolAtom ExtSymboltableType = (SymbolAtom)SymbolTable.getSymbol("*ext-symboltable-type*");
/// <summary>
/// `ValueSymbol` holds the one-letter name `v`. It is the only single-letter string whose field
/// breaks the letter-plus-`Symbol` naming that `RSymbol`, `ESymbol`, `CSymbol` and the other
/// one-letter fields follow.
/// </summary>
public static SymbolAtom ValueSymbol = (SymbolAtom)SymbolTable.getSymbol("v");
/// <summary>
/// `AddPrimitives`, `LoadTable` and `Primitives` are declared together. `Primitives` holds the
/// asterisk name `*primitives*` and has no `set-` partner here. `Load` further down holds the bare
/// `load`, a different string from `LoadTable`'s `load-table`.
/// </summary>
public static SymbolAtom AddPrimitives = (SymbolAtom)SymbolTable.getSymbol("add-primitives");
public static SymbolAtom LoadTable = (SymbolAtom)SymbolTable.getSymbol("load-table");
public static SymbolAtom Primitives = (SymbolAtom)SymbolTable.getSymbol("*primitives*");
public static SymbolAtom ArgsSymbol = (SymbolAtom)SymbolTable.getSymbol("args");
public static SymbolAtom AddGlobalBinding = (SymbolAtom)SymbolTable.getSymbol("add-global-binding");
/// <summary>
/// The string ends in an exclamation mark, which a C# identifier cannot carry, so the field name
/// `AddBinding` drops it. It is a different symbol from `AddGlobalBinding` just above and from
/// `AddModuleBinding`, `AddModuleBindingWithClass` and `AddModuleFrameBinding` elsewhere, even
/// though the field names look alike.
/// </summary>
public static SymbolAtom AddBinding = (SymbolAtom)SymbolTable.getSymbol("add-binding!");
public static SymbolAtom BindingSymbol = (SymbolAtom)SymbolTable.getSymbol("binding");
public static SymbolAtom Moddefkey = (SymbolAtom)SymbolTable.getSymbol("moddefkey");
public static SymbolAtom SetListModuleNames = (SymbolAtom)SymbolTable.getSymbol("set-list-module-names");
public static SymbolAtom AddModuleBindingWithClass = (SymbolAtom)SymbolTable.getSymbol("add-module-binding-with-class");
/// <summary>
/// `LeftArrow` holds the two-character name `&lt;-`, `LeftArrowStar` holds `&lt;-*` and
/// `LeftArrowDoubleStar` holds `&lt;-**`. None of these characters can appear in an identifier, so
/// the field names describe them in words. The three are distinct symbols that differ by one or two
/// trailing asterisks.
/// </summary>
public static SymbolAtom LeftArrow = (SymbolAtom)SymbolTable.getSymbol("<-");
public static SymbolAtom IdSymbol = (SymbolAtom)SymbolTable.getSymbol("id");
public static SymbolAtom PrevEvaluatedType = (SymbolAtom)SymbolTable.getSymbol("prev-evaluated-type");
public static SymbolAtom LocalSymbol = (SymbolAtom)SymbolTable.getSymbol("local");
public static SymbolAtom BoundTo = (SymbolAtom)SymbolTable.getSymbol("bound-to");
/// <summary>
/// Strings with a leading colon get fields ending in `Keyword`, as `:class` becomes `ClassKeyword`.
/// This keeps them apart from bare words such as `class` in `ClassSymbol`. The only colon string
/// here that breaks this naming is `:same-as-func-return`, held in `SameAsFuncReturn`.
/// </summary>
public static SymbolAtom ClassKeyword = (SymbolAtom)SymbolTable.getSymbol(":class");
public static SymbolAtom PrevClass = (SymbolAtom)SymbolTable.getSymbol("prevclass");
/// <summary>
/// `SetVbtable` and `Vbtable` pair `setvbtable` with `vbtable`. Neither has the hyphen or the
/// asterisks the other setter pairs use, so the usual `set-`/asterisk naming does not apply to
/// them. `GenerateVbtableCollection` and `GenerateVbtableControlArray` hold further strings
/// containing `vbtable`.
/// </summary>
public static SymbolAtom SetVbtable = (SymbolAtom)SymbolTable.getSymbol("setvbtable");
public static SymbolAtom Vbtable = (SymbolAtom)SymbolTable.getSymbol("vbtable");
/// <summary>
/// Every name ending in a question mark is stored in a field ending in `P`, as `free?` becomes
/// `FreeP`. To find the field for such a name, capitalize each word of the stem, drop the hyphens
/// and append `P`. For example, `is-a-library-class?` becomes `IsALibraryClassP`.
/// </summary>
public static SymbolAtom FreeP = (SymbolAtom)SymbolTable.getSymbol("free?");
public static SymbolAtom AddModuleBinding = (SymbolAtom)SymbolTable.getSymbol("add-module-binding");
public static SymbolAtom RestKeyword = (SymbolAtom)SymbolTable.getSymbol(":rest");
public static SymbolAtom ArrowKeyword = (SymbolAtom)SymbolTable.getSymbol(":-->");
/// <summary>
/// `RSymbol` holds the single-letter name `r`. A `Symbol` suffix appears on the one-letter names
/// and on many short bare words such as `local`, `class` and `string`. The suffix belongs to the
/// field name only; the string passed to `getSymbol` never contains it.
/// </summary>
public static SymbolAtom RSymbol = (SymbolAtom)SymbolTable.getSymbol("r");
public static SymbolAtom ArrayKeyword = (SymbolAtom)SymbolTable.getSymbol(":array");
public static SymbolAtom ESymbol = (SymbolAtom)SymbolTable.getSymbol("e");
public static SymbolAtom AddModuleFrameBinding = (SymbolAtom)SymbolTable.getSymbol("add-module-frame-binding");
/// <summary>
/// `ClassType` holds the hyphenated `class-type`, while `ClassTypeSymbol` further down holds
/// `classtype` with no hyphen. Picking one field over the other passes a different name, so the
/// string, not the field name, decides which symbol code receives.
/// </summary>
public static SymbolAtom ClassType = (SymbolAtom)SymbolTable.getSymbol("class-type");
public static SymbolAtom TypeOfClass = (SymbolAtom)SymbolTable.getSymbol("type-of-class");
public static SymbolAtom ModuleSymbol = (SymbolAtom)SymbolTable.getSymbol("module");
public static SymbolAtom ClassResult = (SymbolAtom)SymbolTable.getSymbol("class-result");
public static SymbolAtom ModSymbol = (SymbolAtom)SymbolTable.getSymbol("mod");
/// <summary>
/// `AmpType` holds `&amp;type`, `AmpTypeDot` holds `&amp;type-dot` and `AmpId` holds `&amp;id`. An
/// ampersand cannot appear in an identifier, so all three field names spell it as `Amp`.
/// </summary>
public static SymbolAtom AmpType = (SymbolAtom)SymbolTable.getSymbol("&type");
public static SymbolAtom ClassDef = (SymbolAtom)SymbolTable.getSymbol("class-def");
/// <summary>
/// The field names `DestScope`, `SourceScope` and `TargetScope` are longer than the strings they
/// hold (`destsco`, `sourcesco` and `targetsco`), and `ScoSymbol` holds `sco`. Searching the code
/// for a field name will therefore not find the string, and the reverse.
/// </summary>
public static SymbolAtom DestScope = (SymbolAtom)SymbolTable.getSymbol("destsco");
public static SymbolAtom SourceScope = (SymbolAtom)SymbolTable.getSymbol("sourcesco");
public static SymbolAtom SetDefaultProp = (SymbolAtom)SymbolTable.getSymbol("setdefaultprop");
public static SymbolAtom NamePropDef = (SymbolAtom)SymbolTable.getSymbol("name-prop-def");
public static SymbolAtom GetInitial = (SymbolAtom)SymbolTable.getSymbol("getinitial");
/// <summary>
/// `RestType` holds `restype`, a different string from `:rest` in `RestKeyword` and `rest` in
/// `Rest`. Three fields share the stem `rest`, and each passes a different name.
/// </summary>
public static SymbolAtom RestType = (SymbolAtom)SymbolTable.getSymbol("restype");
public static SymbolAtom InitialSymbol = (SymbolAtom)SymbolTable.getSymbol("initial");
public static SymbolAtom IntegerP = (SymbolAtom)SymbolTable.getSymbol("integer?");
public static SymbolAtom RefInDynamicP = (SymbolAtom)SymbolTable.getSymbol("refindynamic?");
public static SymbolAtom NumberP = (SymbolAtom)SymbolTable.getSymbol("number?");
public static SymbolAtom UpdateGlobalBinding = (SymbolAtom)SymbolTable.getSymbol("update-global-binding");
public static SymbolAtom VarSymbol = (SymbolAtom)SymbolTable.getSymbol("var");
public static SymbolAtom ModuleId = (SymbolAtom)SymbolTable.getSymbol("moduleid");
public static SymbolAtom ModuleFrame = (SymbolAtom)SymbolTable.getSymbol("moduleframe");
public static SymbolAtom LeftSymbol = (SymbolAtom)SymbolTable.getSymbol("left");
public static SymbolAtom RightSymbol = (SymbolAtom)SymbolTable.getSymbol("right");
public static SymbolAtom TyperUtils = (SymbolAtom)SymbolTable.getSymbol("*typer-utils*");
public static SymbolAtom LessThan = (SymbolAtom)SymbolTable.getSymbol("<");
public static SymbolAtom GreaterThan = (SymbolAtom)SymbolTable.getSymbol(">");
public static SymbolAtom Tid = (SymbolAtom)SymbolTable.getSymbol("tid");
public static SymbolAtom LessOrEqual = (SymbolAtom)SymbolTable.getSymbol("<=");
public static SymbolAtom FrameSymbol = (SymbolAtom)SymbolTable.getSymbol("frame");
public static SymbolAtom TargetScope = (SymbolAtom)SymbolTable.getSymbol("targetsco");
public static SymbolAtom ToSeg = (SymbolAtom)SymbolTable.getSymbol("->seg");
/// <summary>
/// `InstanceKeyword` (`:instance`) and `InstanceSymbol` (`instance`) are separate symbols whose
/// strings differ only by the leading colon.
/// </summary>
public static SymbolAtom InstanceKeyword = (SymbolAtom)SymbolTable.getSymbol(":instance");
public static SymbolAtom TyperBuildFunc = (SymbolAtom)SymbolTable.getSymbol("typerbuildfunc");
public static SymbolAtom RetType = (SymbolAtom)SymbolTable.getSymbol("rettype");
public static SymbolAtom ConvertType = (SymbolAtom)SymbolTable.getSymbol("converttype");
public static SymbolAtom ArgsTypes = (SymbolAtom)SymbolTable.getSymbol("argstypes");
public static SymbolAtom BangKeyword = (SymbolAtom)SymbolTable.getSymbol(":!");
public static SymbolAtom ArgType = (SymbolAtom)SymbolTable.getSymbol("argtype");
public static SymbolAtom CSymbol = (SymbolAtom)SymbolTable.getSymbol("c");
public static SymbolAtom ISymbol = (SymbolAtom)SymbolTable.getSymbol("i");
/// <summary>
/// `SameAsFuncReturn` has no `Keyword` suffix even though its string starts with a colon; the colon
/// is still part of the name it holds.
/// </summary>
public static SymbolAtom SameAsFuncReturn = (SymbolAtom)SymbolTable.getSymbol(":same-as-func-return");
public static SymbolAtom StarKeyword = (SymbolAtom)SymbolTable.getSymbol(":*");
public static SymbolAtom ExtendableArg = (SymbolAtom)SymbolTable.getSymbol("extendablearg");
public static SymbolAtom BuildUtFrame = (SymbolAtom)SymbolTable.getSymbol("buildutframe");
public static SymbolAtom Exp = (SymbolAtom)SymbolTable.getSymbol("exp");
public static SymbolAtom Fields = (SymbolAtom)SymbolTable.getSymbol("fields");
public static SymbolAtom ResultEval = (SymbolAtom)SymbolTable.getSymbol("result-eval");
public static SymbolAtom TyperBuildUtClass = (SymbolAtom)SymbolTable.getSymbol("typerbuildutclass");
public static SymbolAtom Members = (SymbolAtom)SymbolTable.getSymbol("members");
public static SymbolAtom UtClass = (SymbolAtom)SymbolTable.getSymbol("utclass");
public static SymbolAtom FieldName = (SymbolAtom)SymbolTable.getSymbol("fieldname");
public static SymbolAtom FieldType = (SymbolAtom)SymbolTable.getSymbol("fieldtype");
public static SymbolAtom GetUtClass = (SymbolAtom)SymbolTable.getSymbol("getutclass");
public static SymbolAtom FieldToSeek = (SymbolAtom)SymbolTable.getSymbol("fieldtoseek");
public static SymbolAtom FieldSymbol = (SymbolAtom)SymbolTable.getSymbol("field");
public static SymbolAtom ModToSeek = (SymbolAtom)SymbolTable.getSymbol("modtoseek");
public static SymbolAtom ClassToSeek = (SymbolAtom)SymbolTable.getSymbol("classtoseek");
public static SymbolAtom NullKeyword = (SymbolAtom)SymbolTable.getSymbol(":null");
/// <summary>
/// `SetTyperLastEvaluatedType` shares its stem with `*typer-last-evaluated-type*`, which is
/// declared far below in `TyperLastEvaluatedType` next to `TyperLastEvaluatedFunc`. Declaration
/// order only sets the order of the `getSymbol` calls during initialization, not which field holds
/// which name.
/// </summary>
public static SymbolAtom SetTyperLastEvaluatedType = (SymbolAtom)SymbolTable.getSymbol("set-typer-last-evaluated-type");
/// <summary>
/// `TyperProjectRecordLocal`, `RecordLocal`, `TyperRecordLocalCurrentModuleScope` and
/// `LibraryProjectRecordLocal` all contain "record local" in different forms. `RecordLocal` alone
/// holds the unhyphenated `recordlocal`; the other three use hyphens.
/// </summary>
public static SymbolAtom TyperProjectRecordLocal = (SymbolAtom)SymbolTable.getSymbol("typer-project-record-local");
public static SymbolAtom RecordLocal = (SymbolAtom)SymbolTable.getSymbol("recordlocal");
public static SymbolAtom StringP = (SymbolAtom)SymbolTable.getSymbol("string?");
public static SymbolAtom TyperLibraryScope = (SymbolAtom)SymbolTable.getSymbol("*typer-library-scope*");
public static SymbolAtom SolvedTypesToString = (SymbolAtom)SymbolTable.getSymbol("solved-types-tostring");
public static SymbolAtom ToStringSymbol = (SymbolAtom)SymbolTable.getSymbol("tostring");
public static SymbolAtom SolvedTypes = (SymbolAtom)SymbolTable.getSymbol("*solved-types*");
public static SymbolAtom ScoSymbol = (SymbolAtom)SymbolTable.getSymbol("sco");
public static SymbolAtom LeftArrowDoubleStar = (SymbolAtom)SymbolTable.getSymbol("<-**");
public static SymbolAtom SetOwner = (SymbolAtom)SymbolTable.getSymbol("setowner");
/// <summary>
/// `SetTyperCurrentModuleScopeModuleName` holds `set-typer-current-module-scope-module-name`. It
/// begins like `SetTyperCurrentModuleScope` near the end of the class but is a longer, separate
/// name, and no asterisk partner for it is declared here.
/// </summary>
public static SymbolAtom SetTyperCurrentModuleScopeModuleName = (SymbolAtom)SymbolTable.getSymbol("set-typer-current-module-scope-module-name");
/// <summary>
/// `TyperCurrentProcScope` holds `*typer-current-proc-scope*`, and unlike most asterisk names here
/// it has no `set-` counterpart declared in this class.
/// </summary>
public static SymbolAtom TyperCurrentProcScope = (SymbolAtom)SymbolTable.getSymbol("*typer-current-proc-scope*");
public static SymbolAtom NullEnv = (SymbolAtom)SymbolTable.getSymbol("nullenv");
public static SymbolAtom TyperProjectScopeAddBinding = (SymbolAtom)SymbolTable.getSymbol("typer-project-scope-add-binding");
public static SymbolAtom TyperRecordLocalCurrentModuleScope = (SymbolAtom)SymbolTable.getSymbol("typer-record-local-current-module-scope");
public static SymbolAtom ToType = (SymbolAtom)SymbolTable.getSymbol("totype");
public static SymbolAtom TyperProjectScopeFullOwner = (SymbolAtom)SymbolTable.getSymbol("typer-project-scope-fullowner");
public static SymbolAtom FullOwner = (SymbolAtom)SymbolTable.getSymbol("fullowner");
/// <summary>
/// `SolvedTypesSolvedTypesTable` holds `solved-types-solved-types-table` and `SolvedTypesTable`
/// holds `solved-types-table`. Both differ from `SolvedTypes` (`*solved-types*`) and from
/// `SolvedTypesToString`.
/// </summary>
public static SymbolAtom SolvedTypesSolvedTypesTable = (SymbolAtom)SymbolTable.getSymbol("solved-types-solved-types-table");
public static SymbolAtom SolvedTypesTable = (SymbolAtom)SymbolTable.getSymbol("solved-types-table");
public static SymbolAtom ImplementsClassP = (SymbolAtom)SymbolTable.getSymbol("implements-class?");
public static SymbolAtom ImpSymbol = (SymbolAtom)SymbolTable.getSymbol("imp");
public static SymbolAtom ImplementsTable = (SymbolAtom)SymbolTable.getSymbol("*implements-table*");
public static SymbolAtom GetAllValues = (SymbolAtom)SymbolTable.getSymbol("getallvalues");
public static SymbolAtom ResSymbol = (SymbolAtom)SymbolTable.getSymbol("res");
public static SymbolAtom KeySymbol = (SymbolAtom)SymbolTable.getSymbol("key");
public static SymbolAtom SegSymbol = (SymbolAtom)SymbolTable.getSymbol("seg");
public static SymbolAtom GetImplementsClass = (SymbolAtom)SymbolTable.getSymbol("get-implements-class");
public static SymbolAtom GetEventName = (SymbolAtom)SymbolTable.getSymbol("geteventname");
/// <summary>
/// `EvName` (`evname`) and `EvenName` (`even-name`) have near-identical field names but pass
/// different strings. A typo between them still compiles and quietly hands the caller the other
/// symbol.
/// </summary>
public static SymbolAtom EvName = (SymbolAtom)SymbolTable.getSymbol("evname");
public static SymbolAtom EvenName = (SymbolAtom)SymbolTable.getSymbol("even-name");
public static SymbolAtom ComName = (SymbolAtom)SymbolTable.getSymbol("com-name");
public static SymbolAtom GetEventModuleName = (SymbolAtom)SymbolTable.getSymbol("geteventmodulename");
public static SymbolAtom GetTypeId = (SymbolAtom)SymbolTable.getSymbol("gettypeid");
public static SymbolAtom AmpTypeDot = (SymbolAtom)SymbolTable.getSymbol("&type-dot");
public static SymbolAtom LibSymbol = (SymbolAtom)SymbolTable.getSymbol("lib");
public static SymbolAtom TypeAndJoin = (SymbolAtom)SymbolTable.getSymbol("typeandjoin");
public static SymbolAtom EType = (SymbolAtom)SymbolTable.getSymbol("etype");
/// <summary>
/// Where a bare name and its asterisk form both appear, the asterisk field gets a `Star` suffix so
/// the two field names do not clash. `ToType` holds `totype` and `TotypeStar` holds `*totype*`;
/// `ToStringSymbol` holds `tostring` and `TostringStar` holds `*tostring*`.
/// </summary>
public static SymbolAtom TotypeStar = (SymbolAtom)SymbolTable.getSymbol("*totype*");
public static SymbolAtom Joint = (SymbolAtom)SymbolTable.getSymbol("joint");
public static SymbolAtom OrigType = (SymbolAtom)SymbolTable.getSymbol("origtype");
public static SymbolAtom TyperCurrentStatement = (SymbolAtom)SymbolTable.getSymbol("*typer-current-statement*");
public static SymbolAtom ViewDot = (SymbolAtom)SymbolTable.getSymbol("viewdot");
public static SymbolAtom GenerateVbtableCollection = (SymbolAtom)SymbolTable.getSymbol("generate-vbtable-collection");
public static SymbolAtom VariantKeyword = (SymbolAtom)SymbolTable.getSymbol(":variant");
public static SymbolAtom EmptyKeyword = (SymbolAtom)SymbolTable.getSymbol(":empty");
public static SymbolAtom Dynamic = (SymbolAtom)SymbolTable.getSymbol("dynamic");
public static SymbolAtom CreateControlArrayType = (SymbolAtom)SymbolTable.getSymbol("create-control-array-type");
public static SymbolAtom VirtualControl = (SymbolAtom)SymbolTable.getSymbol("virtual-control");
public static SymbolAtom InstanceSymbol = (SymbolAtom)SymbolTable.getSymbol("instance");
public static SymbolAtom GenerateVbtableControlArray = (SymbolAtom)SymbolTable.getSymbol("generate-vbtable-control-array");
public static SymbolAtom SetIsLibraryClassP = (SymbolAtom)SymbolTable.getSymbol("set-is-library-class?");
public static SymbolAtom SetDefaultValue = (SymbolAtom)SymbolTable.getSymbol("set-defaultvalue");
public static SymbolAtom ArrayType = (SymbolAtom)SymbolTable.getSymbol("arraytype");
public static SymbolAtom IsWrapClassP = (SymbolAtom)SymbolTable.getSymbol("iswrapclass?");
/// <summary>
/// `ClassName` holds `classname` with no hyphen, and `ClassNameDashed` holds `class-name`. The
/// `Dashed` suffix is how the class tells the hyphenated form apart.
/// </summary>
public static SymbolAtom ClassName = (SymbolAtom)SymbolTable.getSymbol("classname");
public static SymbolAtom BuildInstance = (SymbolAtom)SymbolTable.getSymbol("buildinstance");
public static SymbolAtom IsALibraryClassP = (SymbolAtom)SymbolTable.getSymbol("is-a-library-class?");
public static SymbolAtom IsSymbol = (SymbolAtom)SymbolTable.getSymbol("is");
public static SymbolAtom ExternalGetTypeCompleteName = (SymbolAtom)SymbolTable.getSymbol("external-gettypecompletename");
public static SymbolAtom ClassNameDashed = (SymbolAtom)SymbolTable.getSymbol("class-name");
/// <summary>
/// `ClassSymbol` holds the bare word `class`. It is separate from `ClassKeyword` (`:class`),
/// `ClassDef`, `ClassResult` and `TClass`, each of which passes its own string.
/// </summary>
public static SymbolAtom ClassSymbol = (SymbolAtom)SymbolTable.getSymbol("class");
public static SymbolAtom IsLibraryClassP = (SymbolAtom)SymbolTable.getSymbol("is-library-class?");
public static SymbolAtom IsLibraryPatchP = (SymbolAtom)SymbolTable.getSymbol("is-library-patch?");
public static SymbolAtom ValName = (SymbolAtom)SymbolTable.getSymbol("valname");
public static SymbolAtom BooleanKeyword = (SymbolAtom)SymbolTable.getSymbol(":boolean");
public static SymbolAtom ElseSymbol = (SymbolAtom)SymbolTable.getSymbol("else");
public static SymbolAtom InvalidLiteral = (SymbolAtom)SymbolTable.getSymbol("invalid-literal");
public static SymbolAtom ScopeSymbol = (SymbolAtom)SymbolTable.getSymbol("scope");
public static SymbolAtom Excep = (SymbolAtom)SymbolTable.getSymbol("excep");
public static SymbolAtom Trlang = (SymbolAtom)SymbolTable.getSymbol("trlang");
public static SymbolAtom TostringStar = (SymbolAtom)SymbolTable.getSymbol("*tostring*");
public static SymbolAtom SaveFile = (SymbolAtom)SymbolTable.getSymbol("save-file");
public static SymbolAtom FileName = (SymbolAtom)SymbolTable.getSymbol("file-name");
public static SymbolAtom Port = (SymbolAtom)SymbolTable.getSymbol("port");
public static SymbolAtom AdjustSegSize = (SymbolAtom)SymbolTable.getSymbol("adjustsegsize");
public static SymbolAtom PadElem = (SymbolAtom)SymbolTable.getSymbol("padelem");
public static SymbolAtom Size = (SymbolAtom)SymbolTable.getSymbol("size");
public static SymbolAtom SmallerSegFill = (SymbolAtom)SymbolTable.getSymbol("smallersegfill");
public static SymbolAtom Seg1 = (SymbolAtom)SymbolTable.getSymbol("seg1");
public static SymbolAtom Seg2 = (SymbolAtom)SymbolTable.getSymbol("seg2");
public static SymbolAtom AdjustContext = (SymbolAtom)SymbolTable.getSymbol("adjust-context");
/// <summary>
/// `SetContext` and `GetContext` hold `setcontext` and `getcontext`, while `AdjustContext` holds
/// the hyphenated `adjust-context`.
/// </summary>
public static SymbolAtom SetContext = (SymbolAtom)SymbolTable.getSymbol("setcontext");
/// <summary>
/// `T1Symbol`, `T2Symbol` and `T11Symbol` hold `t1`, `t2` and `t11`, and `S1Symbol` and `S2Symbol`
/// follow the same letter-digit pattern. `T11Symbol` is the three-character `t11`, not a second
/// copy of `t1`.
/// </summary>
public static SymbolAtom T1Symbol = (SymbolAtom)SymbolTable.getSymbol("t1");
public static SymbolAtom GetContext = (SymbolAtom)SymbolTable.getSymbol("getcontext");
public static SymbolAtom T2Symbol = (SymbolAtom)SymbolTable.getSymbol("t2");
public static SymbolAtom T11Symbol = (SymbolAtom)SymbolTable.getSymbol("t11");
public static SymbolAtom GetTypeClassFrame = (SymbolAtom)SymbolTable.getSymbol("gettypeclassframe");
public static SymbolAtom ObjrType = (SymbolAtom)SymbolTable.getSymbol("objrtype");
public static SymbolAtom TClass = (SymbolAtom)SymbolTable.getSymbol("tclass");
public static SymbolAtom GetAncestorForMember = (SymbolAtom)SymbolTable.getSymbol("getancestorformember");
public static SymbolAtom FrameForSearch = (SymbolAtom)SymbolTable.getSymbol("frameforsearch");
public static SymbolAtom ClassTypeSymbol = (SymbolAtom)SymbolTable.getSymbol("classtype");
public static SymbolAtom GetClassType = (SymbolAtom)SymbolTable.getSymbol("getclasstype");
public static SymbolAtom AncestorName = (SymbolAtom)SymbolTable.getSymbol("ancestorname");
public static SymbolAtom ExternalGetAncestor = (SymbolAtom)SymbolTable.getSymbol("external-getancestor");
public static SymbolAtom InitialClass = (SymbolAtom)SymbolTable.getSymbol("initialclass");
public static SymbolAtom Ancestor = (SymbolAtom)SymbolTable.getSymbol("ancestor");
public static SymbolAtom TClassBased = (SymbolAtom)SymbolTable.getSymbol("tclassbased");
public static SymbolAtom Memb = (SymbolAtom)SymbolTable.getSymbol("memb");
public static SymbolAtom BoundP = (SymbolAtom)SymbolTable.getSymbol("bound?");
public static SymbolAtom GetArgsTypes = (SymbolAtom)SymbolTable.getSymbol("getargstypes");
public static SymbolAtom TmpEnableDefPropExtraction = (SymbolAtom)SymbolTable.getSymbol("tmp-enable-def-prop-extraction");
public static SymbolAtom Actuals = (SymbolAtom)SymbolTable.getSymbol("actuals");
public static SymbolAtom FormalArgs = (SymbolAtom)SymbolTable.getSymbol("formalargs");
public static SymbolAtom FillArgs = (SymbolAtom)SymbolTable.getSymbol("fill-args");
public static SymbolAtom TyperUtilsClass = (SymbolAtom)SymbolTable.getSymbol("typerutilsclass");
public static SymbolAtom LibraryProjectRecordLocal = (SymbolAtom)SymbolTable.getSymbol("library-project-record-local");
public static SymbolAtom ListStar = (SymbolAtom)SymbolTable.getSymbol("list*");
public static SymbolAtom StringSymbol = (SymbolAtom)SymbolTable.getSymbol("string");
public static SymbolAtom Substring = (SymbolAtom)SymbolTable.getSymbol("substring");
public static SymbolAtom NullP = (SymbolAtom)SymbolTable.getSymbol("null?");
public static SymbolAtom MakeString = (SymbolAtom)SymbolTable.getSymbol("make-string");
public static SymbolAtom CallWithOutputFile = (SymbolAtom)SymbolTable.getSymbol("call-with-output-file");
public static SymbolAtom Write = (SymbolAtom)SymbolTable.getSymbol("write");
public static SymbolAtom StringAppend = (SymbolAtom)SymbolTable.getSymbol("string-append");
public static SymbolAtom VbType = (SymbolAtom)SymbolTable.getSymbol("vbtype");
public static SymbolAtom Format = (SymbolAtom)SymbolTable.getSymbol("format");
public static SymbolAtom Load = (SymbolAtom)SymbolTable.getSymbol("load");
/// <summary>
/// `Minus`, `LessThan`, `GreaterThan`, `LessOrEqual` and `GreaterOrEqual` hold `-`, `&lt;`, `&gt;`,
/// `&lt;=` and `&gt;=`. They are named after the characters because operator characters cannot form
/// identifiers.
/// </summary>
public static SymbolAtom Minus = (SymbolAtom)SymbolTable.getSymbol("-");
public static SymbolAtom GreaterOrEqual = (SymbolAtom)SymbolTable.getSymbol(">=");
public static SymbolAtom StringLength = (SymbolAtom)SymbolTable.getSymbol("string-length");
public static SymbolAtom LeftArrowStar = (SymbolAtom)SymbolTable.getSymbol("<-*");
public static SymbolAtom ConsSegment = (SymbolAtom)SymbolTable.getSymbol("cons-segment");
/// <summary>
/// `AppendSegment` holds `append-segment` and `SegmentAppend` holds `segment-append`. Both word
/// orders are present, and the word order in the field name, matching the string, is the only way
/// to tell them apart.
/// </summary>
public static SymbolAtom AppendSegment = (SymbolAtom)SymbolTable.getSymbol("append-segment");
public static SymbolAtom SegmentFirst = (SymbolAtom)SymbolTable.getSymbol("segment-first");
public static SymbolAtom SegmentRest = (SymbolAtom)SymbolTable.getSymbol("segment-rest");
public static SymbolAtom EmptySegmentP = (SymbolAtom)SymbolTable.getSymbol("empty-segment?");
public static SymbolAtom SegmentLength = (SymbolAtom)SymbolTable.getSymbol("segment-length");
public static SymbolAtom SegmentUnique = (SymbolAtom)SymbolTable.getSymbol("segment-unique");
public static SymbolAtom MapSegment = (SymbolAtom)SymbolTable.getSymbol("map-segment");
public static SymbolAtom SegmentNthRest = (SymbolAtom)SymbolTable.getSymbol("segment-nth-rest");
public static SymbolAtom SegmentNthFirst = (SymbolAtom)SymbolTable.getSymbol("segment-nth-first");
public static SymbolAtom SegmentReverse = (SymbolAtom)SymbolTable.getSymbol("segment-reverse");
public static SymbolAtom SegmentIncludesP = (SymbolAtom)SymbolTable.getSymbol("segment-includes?");
public static SymbolAtom UpdateScopeGlobalRef = (SymbolAtom)SymbolTable.getSymbol("update-scope-global-ref");
public static SymbolAtom SegmentSymbol = (SymbolAtom)SymbolTable.getSymbol("segment");
public static SymbolAtom ToRef = (SymbolAtom)SymbolTable.getSymbol("toref");
public static SymbolAtom ConvFields = (SymbolAtom)SymbolTable.getSymbol("convfields");
public static SymbolAtom Eval = (SymbolAtom)SymbolTable.getSymbol("eval");
public static SymbolAtom Throw = (SymbolAtom)SymbolTable.getSymbol("throw");
public static SymbolAtom Error = (SymbolAtom)SymbolTable.getSymbol("error");
public static SymbolAtom Defs = (SymbolAtom)SymbolTable.getSymbol("defs");
public static SymbolAtom MapHash = (SymbolAtom)SymbolTable.getSymbol("maphash");
public static SymbolAtom Fail = (SymbolAtom)SymbolTable.getSymbol("fail");
public static SymbolAtom EqualP = (SymbolAtom)SymbolTable.getSymbol("equal?");
public static SymbolAtom BooleanP = (SymbolAtom)SymbolTable.getSymbol("boolean?");
/// <summary>
/// `TypePrefix`, `IdPrefix`, `FuncPrefix`, `PropgetPrefix`, `PropsetPrefix` and `PropletPrefix`
/// hold six hyphenated names ending in `-prefix`. By contrast, `Prefix`, `PrefixSeg`,
/// `RemovePrefix` and `RemovePropPrefix` hold `prefix`, `prefixseg`, `removeprefix` and
/// `removepropprefix`, with no hyphens.
/// </summary>
public static SymbolAtom TypePrefix = (SymbolAtom)SymbolTable.getSymbol("type-prefix");
public static SymbolAtom IdPrefix = (SymbolAtom)SymbolTable.getSymbol("id-prefix");
public static SymbolAtom FuncPrefix = (SymbolAtom)SymbolTable.getSymbol("func-prefix");
public static SymbolAtom PropgetPrefix = (SymbolAtom)SymbolTable.getSymbol("propget-prefix");
public static SymbolAtom PropsetPrefix = (SymbolAtom)SymbolTable.getSymbol("propset-prefix");
public static SymbolAtom PropletPrefix = (SymbolAtom)SymbolTable.getSymbol("proplet-prefix");
public static SymbolAtom XSymbol = (SymbolAtom)SymbolTable.getSymbol("x");
/// <summary>
/// `EnableDefPropExtraction` holds `*enable-def-prop-extraction*`, while
/// `TmpEnableDefPropExtraction` holds `tmp-enable-def-prop-extraction`, which has the `tmp-` start
/// and no asterisks.
/// </summary>
public static SymbolAtom EnableDefPropExtraction = (SymbolAtom)SymbolTable.getSymbol("*enable-def-prop-extraction*");
public static SymbolAtom TyperLastEvaluatedType = (SymbolAtom)SymbolTable.getSymbol("*typer-last-evaluated-type*");
public static SymbolAtom TyperLastEvaluatedFunc = (SymbolAtom)SymbolTable.getSymbol("*typer-last-evaluated-func*");
public static SymbolAtom TSymbol = (SymbolAtom)SymbolTable.getSymbol("t");
public static SymbolAtom CallXOperator = (SymbolAtom)SymbolTable.getSymbol("callxoperator");
public static SymbolAtom TString = (SymbolAtom)SymbolTable.getSymbol("tstring");
/// <summary>
/// `Newline` does not follow the spelling of its string `*nl*`, so searching field names for that
/// stem will not find it. The asterisks are dropped as for the other asterisk names.
/// </summary>
public static SymbolAtom Newline = (SymbolAtom)SymbolTable.getSymbol("*nl*");
public static SymbolAtom Pad = (SymbolAtom)SymbolTable.getSymbol("pad");
public static SymbolAtom NSymbol = (SymbolAtom)SymbolTable.getSymbol("n");
public static SymbolAtom SSymbol = (SymbolAtom)SymbolTable.getSymbol("s");
public static SymbolAtom KSymbol = (SymbolAtom)SymbolTable.getSymbol("k");
public static SymbolAtom Tab = (SymbolAtom)SymbolTable.getSymbol("tab");
public static SymbolAtom TrimR = (SymbolAtom)SymbolTable.getSymbol("trimr");
public static SymbolAtom TrimL = (SymbolAtom)SymbolTable.getSymbol("triml");
public static SymbolAtom Break = (SymbolAtom)SymbolTable.getSymbol("break");
public static SymbolAtom End = (SymbolAtom)SymbolTable.getSymbol("end");
public static SymbolAtom SegmentAppend = (SymbolAtom)SymbolTable.getSymbol("segment-append");
public static SymbolAtom S1Symbol = (SymbolAtom)SymbolTable.getSymbol("s1");
public static SymbolAtom MapFilterSegment = (SymbolAtom)SymbolTable.getSymbol("map-filter-segment");
public static SymbolAtom Output = (SymbolAtom)SymbolTable.getSymbol("output");
public static SymbolAtom GSymbol = (SymbolAtom)SymbolTable.getSymbol("g");
public static SymbolAtom FSymbol = (SymbolAtom)SymbolTable.getSymbol("f");
public static SymbolAtom SelectUniqueFromSegment = (SymbolAtom)SymbolTable.getSymbol("select-unique-from-segment");
public static SymbolAtom AllInSegmentP = (SymbolAtom)SymbolTable.getSymbol("all-in-segment?");
public static SymbolAtom Ok = (SymbolAtom)SymbolTable.getSymbol("ok");
public static SymbolAtom SomeInSegmentP = (SymbolAtom)SymbolTable.getSymbol("some-in-segment?");
public static SymbolAtom InSegmentP = (SymbolAtom)SymbolTable.getSymbol("in-segment?");
public static SymbolAtom YSymbol = (SymbolAtom)SymbolTable.getSymbol("y");
public static SymbolAtom PackSegment = (SymbolAtom)SymbolTable.getSymbol("pack-segment");
public static SymbolAtom ZSymbol = (SymbolAtom)SymbolTable.getSymbol("z");
/// <summary>
/// The arrow `-&gt;` inside `hashtableobj-&gt;segment` and `string-&gt;segment` becomes `To` in
/// `HashtableObjToSegment` and `StringToSegment`, as it does in `ToSeg` for `-&gt;seg`.
/// </summary>
public static SymbolAtom HashtableObjToSegment = (SymbolAtom)SymbolTable.getSymbol("hashtableobj->segment");
public static SymbolAtom ResultSymbol = (SymbolAtom)SymbolTable.getSymbol("result");
public static SymbolAtom IsVbPrimitiveLibraryP = (SymbolAtom)SymbolTable.getSymbol("is-vb-primitive-library?");
public static SymbolAtom IsLibraryActivexP = (SymbolAtom)SymbolTable.getSymbol("is-library-activex?");
public static SymbolAtom NameSymbol = (SymbolAtom)SymbolTable.getSymbol("name");
public static SymbolAtom TyperIsActivexP = (SymbolAtom)SymbolTable.getSymbol("typer-is-activex?");
public static SymbolAtom AliasesActivexTable = (SymbolAtom)SymbolTable.getSymbol("*aliases-activex-table*");
/// <summary>
/// `ExtSymboltableEnvStar` carries a `Star` suffix even though no bare `ext-symboltable-env` is
/// declared. Its stem matches `SetExtSymboltableEnv` near the top of the class.
/// </summary>
public static SymbolAtom ExtSymboltableEnvStar = (SymbolAtom)SymbolTable.getSymbol("*ext-symboltable-env*");
public static SymbolAtom GetMostLeftSide = (SymbolAtom)SymbolTable.getSymbol("get-most-left-side");
public static SymbolAtom CompleteName = (SymbolAtom)SymbolTable.getSymbol("complete-name");
public static SymbolAtom LeftSide = (SymbolAtom)SymbolTable.getSymbol("left-side");
public static SymbolAtom GetLeftSide = (SymbolAtom)SymbolTable.getSymbol("get-left-side");
public static SymbolAtom RightSide = (SymbolAtom)SymbolTable.getSymbol("right-side");
public static SymbolAtom GetRightSide = (SymbolAtom)SymbolTable.getSymbol("get-right-side");
/// <summary>
/// `TyperUtilsArrow` holds `&gt;&gt;typerutils`, with the leading `&gt;&gt;` spelled as `Arrow`.
/// `TyperUtils` holds `*typer-utils*` and `TyperUtilsClass` holds `typerutilsclass`, so three
/// different strings share this stem.
/// </summary>
public static SymbolAtom TyperUtilsArrow = (SymbolAtom)SymbolTable.getSymbol(">>typerutils");
public static SymbolAtom IsModuleNameP = (SymbolAtom)SymbolTable.getSymbol("is-module-name?");
/// <summary>
/// `ListModuleNames` (`*list-module-names*`) and `SetListModuleNames` (`set-list-module-names`)
/// follow the setter/asterisk pairing but are declared far apart. `IsModuleNameP` holds a third
/// name with the same stem.
/// </summary>
public static SymbolAtom ListModuleNames = (SymbolAtom)SymbolTable.getSymbol("*list-module-names*");
public static SymbolAtom StringToSegment = (SymbolAtom)SymbolTable.getSymbol("string->segment");
public static SymbolAtom RemoveVal = (SymbolAtom)SymbolTable.getSymbol("remove-val");
public static SymbolAtom Retorno = (SymbolAtom)SymbolTable.getSymbol("retorno");
public static SymbolAtom Pair = (SymbolAtom)SymbolTable.getSymbol("pair");
public static SymbolAtom S2Symbol = (SymbolAtom)SymbolTable.getSymbol("s2");
public static SymbolAtom RemovePrefix = (SymbolAtom)SymbolTable.getSymbol("removeprefix");
public static SymbolAtom PrefixSeg = (SymbolAtom)SymbolTable.getSymbol("prefixseg");
public static SymbolAtom Prefix = (SymbolAtom)SymbolTable.getSymbol("prefix");
public static SymbolAtom EPair = (SymbolAtom)SymbolTable.getSymbol("epair");
public static SymbolAtom Str = (SymbolAtom)SymbolTable.getSymbol("str");
public static SymbolAtom Rest = (SymbolAtom)SymbolTable.getSymbol("rest");
public static SymbolAtom IsPropNameP = (SymbolAtom)SymbolTable.getSymbol("ispropname?");
public static SymbolAtom RemovePropPrefix = (SymbolAtom)SymbolTable.getSymbol("removepropprefix");
public static SymbolAtom IsALibraryPmeP = (SymbolAtom)SymbolTable.getSymbol("is-a-library-pme?");
public static SymbolAtom ExternalBoundP = (SymbolAtom)SymbolTable.getSymbol("external-bound?");
public static SymbolAtom AmpId = (SymbolAtom)SymbolTable.getSymbol("&id");
/// <summary>
/// `TyperHighestNumericType2` is declared before `TyperHighestNumericType`. The trailing 2 is part
/// of the string `typer-highest-numeric-type2`, so the two fields hold different symbols.
/// `TyperHighestAdditionableType` is a third related name.
/// </summary>
public static SymbolAtom TyperHighestNumericType2 = (SymbolAtom)SymbolTable.getSymbol("typer-highest-numeric-type2");
public static SymbolAtom Ret = (SymbolAtom)SymbolTable.getSymbol("ret");
/// <summary>
/// `DoubleKeyword`, `IntegerKeyword`, `StringKeyword`, `ByteKeyword`, `LongKeyword`,
/// `CurrencyKeyword` and `SingleKeyword` hold colon names. With `BooleanKeyword` and
/// `VariantKeyword` declared earlier, they stay distinct from bare words such as `string` in
/// `StringSymbol`.
/// </summary>
public static SymbolAtom DoubleKeyword = (SymbolAtom)SymbolTable.getSymbol(":double");
public static SymbolAtom SetStrength = (SymbolAtom)SymbolTable.getSymbol("setstrength");
public static SymbolAtom ASymbol = (SymbolAtom)SymbolTable.getSymbol("a");
public static SymbolAtom IntegerKeyword = (SymbolAtom)SymbolTable.getSymbol(":integer");
public static SymbolAtom BSymbol = (SymbolAtom)SymbolTable.getSymbol("b");
public static SymbolAtom TyperHighestNumericType = (SymbolAtom)SymbolTable.getSymbol("typer-highest-numeric-type");
public static SymbolAtom Deref = (SymbolAtom)SymbolTable.getSymbol("deref");
/// <summary>
/// `Type1`, `Type2` and `Type3` hold `type1` through `type3`, and `NewType1` and `NewType2` hold
/// `new-type1` and `new-type2`. They are unrelated to `TypeSymbol`, which holds the bare `type`.
/// </summary>
public static SymbolAtom Type1 = (SymbolAtom)SymbolTable.getSymbol("type1");
public static SymbolAtom Type2 = (SymbolAtom)SymbolTable.getSymbol("type2");
public static SymbolAtom Type3 = (SymbolAtom)SymbolTable.getSymbol("type3");
public static SymbolAtom TyperHighestAdditionableType = (SymbolAtom)SymbolTable.getSymbol("typer-highest-additionable-type");
public static SymbolAtom StringKeyword = (SymbolAtom)SymbolTable.getSymbol(":string");
public static SymbolAtom Strength = (SymbolAtom)SymbolTable.getSymbol("strength");
public static SymbolAtom NewType1 = (SymbolAtom)SymbolTable.getSymbol("new-type1");
public static SymbolAtom NewType2 = (SymbolAtom)SymbolTable.getSymbol("new-type2");
public static SymbolAtom TyperGetNextNumtype = (SymbolAtom)SymbolTable.getSymbol("typer-get-next-numtype");
public static SymbolAtom TypeSymbol = (SymbolAtom)SymbolTable.getSymbol("type");
public static SymbolAtom ByteKeyword = (SymbolAtom)SymbolTable.getSymbol(":byte");
public static SymbolAtom LongKeyword = (SymbolAtom)SymbolTable.getSymbol(":long");
public static SymbolAtom CurrencyKeyword = (SymbolAtom)SymbolTable.getSymbol(":currency");
public static SymbolAtom SingleKeyword = (SymbolAtom)SymbolTable.getSymbol(":single");
/// <summary>
/// The class ends with four setter/asterisk pairs: `typer-project-scope`, `typer-temporary-scope`,
/// `typer-current-module-scope` and `typer-current-module`. `ValSymbol`, holding `val`, sits
/// between the first two pairs.
/// </summary>
public static SymbolAtom SetTyperProjectScope = (SymbolAtom)SymbolTable.getSymbol("set-typer-project-scope");
public static SymbolAtom TyperProjectScope = (SymbolAtom)SymbolTable.getSymbol("*typer-project-scope*");
public static SymbolAtom ValSymbol = (SymbolAtom)SymbolTable.getSymbol("val");
public static SymbolAtom SetTyperTemporaryScope = (SymbolAtom)SymbolTable.getSymbol("set-typer-temporary-scope");
public static SymbolAtom TyperTemporaryScope = (SymbolAtom)SymbolTable.getSymbol("*typer-temporary-scope*");
/// <summary>
/// `SetTyperCurrentModuleScope` and `SetTyperCurrentModule` differ only by the scope ending, as do
/// their asterisk partners below. Copying one declaration to make the other requires changing both
/// the field name and the string.
/// </summary>
public static SymbolAtom SetTyperCurrentModuleScope = (SymbolAtom)SymbolTable.getSymbol("set-typer-current-module-scope");
public static SymbolAtom TyperCurrentModuleScope = (SymbolAtom)SymbolTable.getSymbol("*typer-current-module-scope*");
public static SymbolAtom SetTyperCurrentModule = (SymbolAtom)SymbolTable.getSymbol("set-typer-current-module");
public static SymbolAtom TyperCurrentModule = (SymbolAtom)SymbolTable.getSymbol("*typer-current-module*");
}
}
