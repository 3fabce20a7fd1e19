/*
 * Holds a set of shared SymbolAtom values, each fetched from SymbolTable.getSymbol by its exact
 * text while the class is being initialized, so other code can refer to a symbol through a static
 * field. The fields are public and static and the constructor assigns nothing, so every instance
 * and every caller reads the same values. C# runs these initializers in textual order, once per
 * application domain, before the first access to any static member. What a field holds is set only
 * by its string literal, not by its name: TypeKeyword holds "type", and ArrayKeyword holds
 * ":array".
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
[Serializable]
public partial class SymbolConstants
{
            /// <summary>
            /// The constructor sets no state, so a new instance changes nothing about the symbols
            /// below. They are static, which keeps them out of any serialized instance data. After
            /// deserialization, code still reads the atoms this class obtained at initialization in
            /// the running process.
            /// </summary>
            public SymbolConstants() {
            }

      /// <summary>
      /// Each initializer calls getSymbol exactly once. If any call throws, the runtime raises a
      /// TypeInitializationException. From then on, every access to any field of this class fails
      /// in that application domain, including fields whose own lookup would have worked.
      /// </summary>
      static public SymbolAtom Params = SymbolTable.getSymbol(@"params");
      static public SymbolAtom MethodRef = SymbolTable.getSymbol(@"method-ref");
      static public SymbolAtom SetContextClassification = SymbolTable.getSymbol(@"set-context-classification");
      static public SymbolAtom MethodName = SymbolTable.getSymbol(@"method-name");
      static public SymbolAtom SetParametersList = SymbolTable.getSymbol(@"set-parameters-list");
      /// <summary>
      /// The name says Keyword, but the text is plain "type" with no leading colon. Compare
      /// ArrayKeyword and BooleanMarker, which do carry the colon. Check the literal, not the field
      /// name, before using a field in a comparison or when building an expression.
      /// </summary>
      static public SymbolAtom TypeKeyword = SymbolTable.getSymbol(@"type");
      static public SymbolAtom GetExpType = SymbolTable.getSymbol(@"get-exp-type");
      static public SymbolAtom CalcType = SymbolTable.getSymbol(@"calc-type");
      static public SymbolAtom IsNull = SymbolTable.getSymbol(@"null?");
      static public SymbolAtom TSelf = SymbolTable.getSymbol(@"tself");
      static public SymbolAtom Myself = SymbolTable.getSymbol(@"myself");
      static public SymbolAtom Me = SymbolTable.getSymbol(@"me");
      static public SymbolAtom MyType = SymbolTable.getSymbol(@"mytype");
      static public SymbolAtom Clone = SymbolTable.getSymbol(@"clone");
      static public SymbolAtom Self = SymbolTable.getSymbol(@"self");
      static public SymbolAtom ToType = SymbolTable.getSymbol(@"totype");
      /// <summary>
      /// IsVariableFunc and IsVariableFunction are looked up with two different strings,
      /// "variable-func?" and "variable-function?". Code that matches on one of these fields does
      /// not match the other by name. Keep both when either one is used.
      /// </summary>
      static public SymbolAtom IsVariableFunc = SymbolTable.getSymbol(@"variable-func?");
      static public SymbolAtom IsVariableFunction = SymbolTable.getSymbol(@"variable-function?");
      /// <summary>
      /// The '$', ':' and '%' prefixes in these literals are part of the string handed to
      /// getSymbol. So "$id" here and the "id" in IdSymbol are separate lookups. PercentId adds a
      /// third text, "%id".
      /// </summary>
      static public SymbolAtom IdMarker = SymbolTable.getSymbol(@"$id");
      static public SymbolAtom Proc = SymbolTable.getSymbol(@"proc");
      static public SymbolAtom FunType = SymbolTable.getSymbol(@"funtype");
      static public SymbolAtom Sco = SymbolTable.getSymbol(@"sco");
      static public SymbolAtom FunTypeDeref = SymbolTable.getSymbol(@"funtypederef");
      static public SymbolAtom DerefCont = SymbolTable.getSymbol(@"derefcont");
      static public SymbolAtom Args = SymbolTable.getSymbol(@"args");
      static public SymbolAtom RSymbol = SymbolTable.getSymbol(@"r");
      /// <summary>
      /// StarMarker and PlusMarker differ from the bare "+" in Plus only by the leading colon. That
      /// colon makes a different lookup text. Mixing up Plus and PlusMarker means asking the table
      /// for a different name.
      /// </summary>
      static public SymbolAtom StarMarker = SymbolTable.getSymbol(@":*");
      /// <summary>
      /// A, T and S hold the one-letter texts "a", "t" and "s". Any rename of these fields leaves
      /// the text unchanged, and changing the text changes which symbol every user of the field
      /// sees.
      /// </summary>
      static public SymbolAtom A = SymbolTable.getSymbol(@"a");
      static public SymbolAtom T = SymbolTable.getSymbol(@"t");
      static public SymbolAtom S = SymbolTable.getSymbol(@"s");
      static public SymbolAtom PlusMarker = SymbolTable.getSymbol(@":+");
      static public SymbolAtom SetArgs = SymbolTable.getSymbol(@"setargs");
      static public SymbolAtom ArgsType = SymbolTable.getSymbol(@"argstype");
      static public SymbolAtom GetArgsTypes = SymbolTable.getSymbol(@"getargstypes");
      static public SymbolAtom GivenArgs = SymbolTable.getSymbol(@"givenargs");
      static public SymbolAtom FillArgs = SymbolTable.getSymbol(@"fill-args");
      static public SymbolAtom ExpLastArray = SymbolTable.getSymbol(@"explastarray");
      static public SymbolAtom IsEqual = SymbolTable.getSymbol(@"equal?");
      static public SymbolAtom SegmentLength = SymbolTable.getSymbol(@"segment-length");
      static public SymbolAtom CallType = SymbolTable.getSymbol(@"calltype");
      /// <summary>
      /// The text is ":--&gt;", a colon followed by three characters. Arrow further down holds the
      /// two-character "-&gt;". The two fields are looked up with unrelated strings even though
      /// their names suggest a pair.
      /// </summary>
      static public SymbolAtom ArrowMarker = SymbolTable.getSymbol(@":-->");
      static public SymbolAtom BangOperator = SymbolTable.getSymbol(@":!");
      static public SymbolAtom Variant = SymbolTable.getSymbol(@"*variant*");
      static public SymbolAtom CallJoint = SymbolTable.getSymbol(@"calljoint");
      static public SymbolAtom Joint = SymbolTable.getSymbol(@"joint");
      static public SymbolAtom Obj = SymbolTable.getSymbol(@"obj");
      static public SymbolAtom EmptyMarker = SymbolTable.getSymbol(@":empty");
      static public SymbolAtom MapSegment = SymbolTable.getSymbol(@"map-segment");
      /// <summary>
      /// ToTypeStar wraps "totype" in asterisks, so its text differs from ToType's plain "totype".
      /// Variant, InsideCall, StatementsControl and the other names wrapped in asterisks likewise
      /// include the asterisks in the string passed to getSymbol.
      /// </summary>
      static public SymbolAtom ToTypeStar = SymbolTable.getSymbol(@"*totype*");
      static public SymbolAtom XVariable = SymbolTable.getSymbol(@"x");
      static public SymbolAtom LongMarker = SymbolTable.getSymbol(@":long");
      /// <summary>
      /// Three array-related texts are in play here: ":array" here, "$array" in ArrayMarker and
      /// "a-type" in AType. The same colon-or-dollar split separates BooleanMarker from
      /// BooleanType. Each is a separate string passed to getSymbol.
      /// </summary>
      static public SymbolAtom ArrayKeyword = SymbolTable.getSymbol(@":array");
      static public SymbolAtom StIsVariable = SymbolTable.getSymbol(@"st+is-variable");
      static public SymbolAtom CalcHandle = SymbolTable.getSymbol(@"calc-handle");
      static public SymbolAtom ContextClassification = SymbolTable.getSymbol(@"context-classification");
      static public SymbolAtom ConstructorName = SymbolTable.getSymbol(@"constructor-name");
      static public SymbolAtom Scope = SymbolTable.getSymbol(@"scope");
      static public SymbolAtom NotFound = SymbolTable.getSymbol(@"not-found");
      static public SymbolAtom Unresolved = SymbolTable.getSymbol(@"$unresolved");
      static public SymbolAtom FailedSeg = SymbolTable.getSymbol(@"failed-seg");
      static public SymbolAtom Trans = SymbolTable.getSymbol(@"trans");
      static public SymbolAtom WithoutMap = SymbolTable.getSymbol(@"without-map");
      static public SymbolAtom OriginalTypes = SymbolTable.getSymbol(@"original-types");
      static public SymbolAtom Segment = SymbolTable.getSymbol(@"segment");
      static public SymbolAtom SelfToMap = SymbolTable.getSymbol(@"self-to-map");
      static public SymbolAtom RefParams = SymbolTable.getSymbol(@"ref-params");
      static public SymbolAtom OutParams = SymbolTable.getSymbol(@"out-params");
      static public SymbolAtom StGetRefParams = SymbolTable.getSymbol(@"st+get-ref-params");
      static public SymbolAtom GetHandle = SymbolTable.getSymbol(@"get-handle");
      static public SymbolAtom StGetOriginalParamTypes = SymbolTable.getSymbol(@"st+get-original-param-types");
      static public SymbolAtom SegmentIterate = SymbolTable.getSymbol(@"segment-iterate");
      static public SymbolAtom I = SymbolTable.getSymbol(@"i");
      static public SymbolAtom FailingSeg = SymbolTable.getSymbol(@"failing-seg");
      static public SymbolAtom InsideCall = SymbolTable.getSymbol(@"*inside-call*");
      static public SymbolAtom AddPreStats = SymbolTable.getSymbol(@"add-pre-stats");
      static public SymbolAtom StatementsControl = SymbolTable.getSymbol(@"*statements-control*");
      static public SymbolAtom PrintWarning = SymbolTable.getSymbol(@"print-warning");
      /// <summary>
      /// The whole literal, including the trailing hyphen and digits, is the lookup text. Changing
      /// any character, the number included, changes which symbol this field holds. The same holds
      /// for every other literal starting with "logm-" in this class.
      /// </summary>
      static public SymbolAtom MemberNotSupportedLog = SymbolTable.getSymbol(@"logm-member-not-sup-1000");
      static public SymbolAtom StringAppend = SymbolTable.getSymbol(@"string-append");
      static public SymbolAtom SegmentFirst = SymbolTable.getSymbol(@"segment-first");
      static public SymbolAtom SegmentReverse = SymbolTable.getSymbol(@"segment-reverse");
      static public SymbolAtom RetType = SymbolTable.getSymbol(@"ret-type");
      static public SymbolAtom GetType = SymbolTable.getSymbol(@"get-type");
      static public SymbolAtom VoidFunctionExpressionLog = SymbolTable.getSymbol(@"logm-void-function-as-expression-1019");
      /// <summary>
      /// VoidMarker holds "$void". Like ObjectMarker, CastMarker and RefMarker, its dollar sign is
      /// part of the text, not a separator.
      /// </summary>
      static public SymbolAtom VoidMarker = SymbolTable.getSymbol(@"$void");
      static public SymbolAtom CurrentStatement = SymbolTable.getSymbol(@"*current-statement*");
      static public SymbolAtom IsBuiltin = SymbolTable.getSymbol(@"is-builtin?");
      static public SymbolAtom StSymbol = SymbolTable.getSymbol(@"*st*");
      static public SymbolAtom Result = SymbolTable.getSymbol(@"result");
      static public SymbolAtom Temp = SymbolTable.getSymbol(@"temp");
      static public SymbolAtom MtMap = SymbolTable.getSymbol(@"mt+map");
      static public SymbolAtom UseNewname = SymbolTable.getSymbol(@"use-newname");
      static public SymbolAtom Newname = SymbolTable.getSymbol(@"newname");
      /// <summary>
      /// The text begins with two '&gt;' characters before "without-map". WithoutMap, a few lines
      /// up, holds "without-map" alone, so the two fields are looked up with different strings.
      /// </summary>
      static public SymbolAtom WithoutMapArrow = SymbolTable.getSymbol(@">>without-map");
      static public SymbolAtom MtLastMapStatus = SymbolTable.getSymbol(@"mt+last-map-status");
      static public SymbolAtom NotMap = SymbolTable.getSymbol(@"not-map");
      static public SymbolAtom DotMarker = SymbolTable.getSymbol(@"$dot");
      static public SymbolAtom Rest = SymbolTable.getSymbol(@"rest");
      static public SymbolAtom SegmentNthFirst = SymbolTable.getSymbol(@"segment-nth-first");
      /// <summary>
      /// The field holds the one-character text "&gt;". Plus holds "+" the same way, as a symbol,
      /// not as a C# operator or a number.
      /// </summary>
      static public SymbolAtom GreaterThan = SymbolTable.getSymbol(@">");
      static public SymbolAtom GetDefaultArgs = SymbolTable.getSymbol(@"get-default-args");
      static public SymbolAtom StGetNamesParams = SymbolTable.getSymbol(@"st+get-names-params");
      static public SymbolAtom SegmentNthRest = SymbolTable.getSymbol(@"segment-nth-rest");
      static public SymbolAtom StBuiltin = SymbolTable.getSymbol(@"st+builtin?");
      static public SymbolAtom ObjectMarker = SymbolTable.getSymbol(@"$object");
      static public SymbolAtom ParamsMovedLog = SymbolTable.getSymbol(@"logm-params-moved-1015");
      static public SymbolAtom AstToString = SymbolTable.getSymbol(@"ast->string");
      static public SymbolAtom SegmentIncludes = SymbolTable.getSymbol(@"segment-includes?");
      static public SymbolAtom VariableArgsFunc = SymbolTable.getSymbol(@"*variable-args-func*");
      static public SymbolAtom PercentCall = SymbolTable.getSymbol(@"%call");
      static public SymbolAtom Arrow = SymbolTable.getSymbol(@"->");
      static public SymbolAtom PercentParam = SymbolTable.getSymbol(@"%param");
      static public SymbolAtom Param = SymbolTable.getSymbol(@"param");
      /// <summary>
      /// S0, S1 and S2 hold "s0", "s1" and "s2". They sit apart in the list, so their declaration
      /// order does not follow the digits. Since the initializers only read a string literal, their
      /// order has no bearing on the values they get.
      /// </summary>
      static public SymbolAtom S1 = SymbolTable.getSymbol(@"s1");
      static public SymbolAtom CastMarker = SymbolTable.getSymbol(@"$cast");
      static public SymbolAtom RefMarker = SymbolTable.getSymbol(@"$ref");
      static public SymbolAtom ForceType = SymbolTable.getSymbol(@"force-type");
      static public SymbolAtom OriginalType = SymbolTable.getSymbol(@"original-type");
      static public SymbolAtom Ref = SymbolTable.getSymbol(@"ref");
      static public SymbolAtom Ps = SymbolTable.getSymbol(@"ps");
      static public SymbolAtom MapVariableParams = SymbolTable.getSymbol(@"$map-variable-params");
      static public SymbolAtom PercentMapVariableParams = SymbolTable.getSymbol(@"%map-variable-params");
      static public SymbolAtom P = SymbolTable.getSymbol(@"p");
      /// <summary>
      /// The field name spells out ExpressionPair, but the text is the short "epair". Lookups go by
      /// the text, so the field name alone cannot be used to search for the symbol's spelling.
      /// </summary>
      static public SymbolAtom ExpressionPair = SymbolTable.getSymbol(@"epair");
      static public SymbolAtom AType = SymbolTable.getSymbol(@"a-type");
      static public SymbolAtom Dims = SymbolTable.getSymbol(@"dims");
      static public SymbolAtom ArrayMarker = SymbolTable.getSymbol(@"$array");
      static public SymbolAtom PercentRefParam = SymbolTable.getSymbol(@"%ref-param");
      static public SymbolAtom PercentValInArray = SymbolTable.getSymbol(@"%valinarray");
      static public SymbolAtom PercentParen = SymbolTable.getSymbol(@"%paren");
      static public SymbolAtom TheType = SymbolTable.getSymbol(@"thetype");
      static public SymbolAtom PercentOutParam = SymbolTable.getSymbol(@"%out-param");
      static public SymbolAtom Outp = SymbolTable.getSymbol(@"outp");
      static public SymbolAtom S0 = SymbolTable.getSymbol(@"s0");
      static public SymbolAtom M = SymbolTable.getSymbol(@"m");
      static public SymbolAtom Tl = SymbolTable.getSymbol(@"tl");
      static public SymbolAtom CallMarker = SymbolTable.getSymbol(@"$call");
      static public SymbolAtom IsCaseInsensitive = SymbolTable.getSymbol(@"case-insensitive?");
      static public SymbolAtom HasCaseSensitive = SymbolTable.getSymbol(@"has-case-sensitive?");
      static public SymbolAtom InitialValue = SymbolTable.getSymbol(@"initial-value");
      static public SymbolAtom ConstantId = SymbolTable.getSymbol(@"constant-id");
      static public SymbolAtom ValType = SymbolTable.getSymbol(@"valtype");
      static public SymbolAtom IdType = SymbolTable.getSymbol(@"idtype");
      static public SymbolAtom Name = SymbolTable.getSymbol(@"name");
      static public SymbolAtom K = SymbolTable.getSymbol(@"k");
      static public SymbolAtom ConstantName = SymbolTable.getSymbol(@"constant-name");
      static public SymbolAtom CharValue = SymbolTable.getSymbol(@"$char-value");
      static public SymbolAtom CharValueToString = SymbolTable.getSymbol(@"char-value->string");
      static public SymbolAtom UConstantId = SymbolTable.getSymbol(@"uconstant-id");
      /// <summary>
      /// The strings containing '+' between words, such as "st+remove-var" and "mt+map", keep the
      /// '+' as an ordinary character of the name. They are not split into parts before the lookup.
      /// </summary>
      static public SymbolAtom SecureUpcase = SymbolTable.getSymbol(@"secure-upcase");
      static public SymbolAtom SetConstantAsDefined = SymbolTable.getSymbol(@"set-constant-as-defined");
      static public SymbolAtom ScriptSegment = SymbolTable.getSymbol(@"*script-segment*");
      static public SymbolAtom AppendSegment = SymbolTable.getSymbol(@"append-segment");
      static public SymbolAtom ConstantConflictLog = SymbolTable.getSymbol(@"logm-constant-conflict-1005");
      static public SymbolAtom IsConstantDefined = SymbolTable.getSymbol(@"is-constant-defined?");
      static public SymbolAtom PercentFieldsDecl = SymbolTable.getSymbol(@"%fields-decl");
      static public SymbolAtom PercentPublic = SymbolTable.getSymbol(@"%public");
      static public SymbolAtom PercentStatic = SymbolTable.getSymbol(@"%static");
      static public SymbolAtom PercentFieldDecl = SymbolTable.getSymbol(@"%field-decl");
      /// <summary>
      /// The text is "%=", two characters. Verbatim string syntax keeps it as written, as it does
      /// for every literal here, since none contains a backslash or quote that could be read
      /// differently.
      /// </summary>
      static public SymbolAtom PercentAssign = SymbolTable.getSymbol(@"%=");
      static public SymbolAtom PercentId = SymbolTable.getSymbol(@"%id");
      static public SymbolAtom VjLiteral = SymbolTable.getSymbol(@"vj-literal");
      static public SymbolAtom FloatValue = SymbolTable.getSymbol(@"$float-value");
      static public SymbolAtom IsVariableString = SymbolTable.getSymbol(@"is-variable-string?");
      static public SymbolAtom BooleanMarker = SymbolTable.getSymbol(@":boolean");
      static public SymbolAtom BooleanType = SymbolTable.getSymbol(@"$boolean");
      static public SymbolAtom PreProcess = SymbolTable.getSymbol(@"pre-process");
      static public SymbolAtom PutHash = SymbolTable.getSymbol(@"puthash");
      static public SymbolAtom RenamingTable = SymbolTable.getSymbol(@"*renaming-table*");
      static public SymbolAtom NumberToString = SymbolTable.getSymbol(@"number->string");
      static public SymbolAtom ConstantsRenamingCounter = SymbolTable.getSymbol(@"*constants-renaming-counter*");
      /// <summary>
      /// The counter symbol above and this "+" are unrelated lookups. Plus holds the single
      /// character, while PlusMarker further up holds ":+".
      /// </summary>
      static public SymbolAtom Plus = SymbolTable.getSymbol(@"+");
      static public SymbolAtom IsGlobalDefined = SymbolTable.getSymbol(@"is-global-defined?");
      static public SymbolAtom PercentConst = SymbolTable.getSymbol(@"%const");
      static public SymbolAtom RenameIfNeeded = SymbolTable.getSymbol(@"rename-if-needed");
      static public SymbolAtom PercentTrue = SymbolTable.getSymbol(@"%true");
      static public SymbolAtom PercentTempBlock = SymbolTable.getSymbol(@"%temp-block");
      static public SymbolAtom IsEmptySegment = SymbolTable.getSymbol(@"empty-segment?");
      static public SymbolAtom ConstantDefinitionLog = SymbolTable.getSymbol(@"logm-constant-definition-1004");
      /// <summary>
      /// The text "add-$" ends with a dollar sign, which is part of the name passed to getSymbol,
      /// just as in the '$'-prefixed markers.
      /// </summary>
      static public SymbolAtom AddDollar = SymbolTable.getSymbol(@"add-$");
      static public SymbolAtom CallXOperator = SymbolTable.getSymbol(@"callxoperator");
      static public SymbolAtom IdSymbol = SymbolTable.getSymbol(@"id");
      static public SymbolAtom IdName = SymbolTable.getSymbol(@"id-name");
      static public SymbolAtom StRemoveVar = SymbolTable.getSymbol(@"st+remove-var");
      static public SymbolAtom IncludedFile = SymbolTable.getSymbol(@"included-file");
      static public SymbolAtom IsString = SymbolTable.getSymbol(@"string?");
      static public SymbolAtom ImportIncludedFiles = SymbolTable.getSymbol(@"importincludedfiles");
      static public SymbolAtom File = SymbolTable.getSymbol(@"file");
      static public SymbolAtom FixIncludePath = SymbolTable.getSymbol(@"fix-include-path");
      static public SymbolAtom CurrentFileName = SymbolTable.getSymbol(@"*current-file-name*");
      static public SymbolAtom FileName = SymbolTable.getSymbol(@"filename");
      static public SymbolAtom GetHash = SymbolTable.getSymbol(@"gethash");
      static public SymbolAtom MapAstNames = SymbolTable.getSymbol(@"*map-ast-names*");
      static public SymbolAtom AlreadyLoaded = SymbolTable.getSymbol(@"already-loaded");
      static public SymbolAtom ConsSegment = SymbolTable.getSymbol(@"cons-segment");
      static public SymbolAtom Includes = SymbolTable.getSymbol(@"includes");
      static public SymbolAtom GetFilesIncluded = SymbolTable.getSymbol(@"get-files-included");
      static public SymbolAtom ImportFile = SymbolTable.getSymbol(@"importfile");
      static public SymbolAtom TyperApi = SymbolTable.getSymbol(@"*typerapi*");
      static public SymbolAtom TmpFile = SymbolTable.getSymbol(@"tmp-file");
      static public SymbolAtom Path = SymbolTable.getSymbol(@"path");
      static public SymbolAtom Letter = SymbolTable.getSymbol(@"letter");
      static public SymbolAtom Url = SymbolTable.getSymbol(@"url");
      static public SymbolAtom StringType = SymbolTable.getSymbol(@"string");
      static public SymbolAtom AddIncludesSymbols = SymbolTable.getSymbol(@"add-includes-symbols");
      static public SymbolAtom S2 = SymbolTable.getSymbol(@"s2");
      static public SymbolAtom IncludeFile = SymbolTable.getSymbol(@"include-file");
      static public SymbolAtom DifferentBehaviorLog = SymbolTable.getSymbol(@"logm-different-behavior-1001");
      static public SymbolAtom CommentOpen = SymbolTable.getSymbol(@"%/*");
      static public SymbolAtom PercentBlankLine = SymbolTable.getSymbol(@"%blank-line");
      static public SymbolAtom GetEwiString = SymbolTable.getSymbol(@"get-ewi-string");
      static public SymbolAtom AddSupport = SymbolTable.getSymbol(@"add-support");
      static public SymbolAtom SuppOrderedMap = SymbolTable.getSymbol(@"supp-orderedmap");
      static public SymbolAtom SuppMiscSupport = SymbolTable.getSymbol(@"supp-miscsupport");
      static public SymbolAtom PercentDot = SymbolTable.getSymbol(@"%dot");
      static public SymbolAtom GetSupportClassname = SymbolTable.getSymbol(@"get-support-classname");
      static public SymbolAtom IntegerType = SymbolTable.getSymbol(@"$integer");
      static public SymbolAtom ExitMarker = SymbolTable.getSymbol(@"$exit");
      /// <summary>
      /// This is the last initializer in textual order. All fields above, this one included, have
      /// their values by the time any static member of the class is first used, because C# finishes
      /// the static initialization before that access.
      /// </summary>
      static public SymbolAtom VjStatementExpression = SymbolTable.getSymbol(@"vj-statement-expression");
}
}
