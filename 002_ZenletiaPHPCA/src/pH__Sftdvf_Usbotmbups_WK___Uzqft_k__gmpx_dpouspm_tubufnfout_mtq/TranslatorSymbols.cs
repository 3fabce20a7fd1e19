/*
 * Looks up a fixed set of names, all lowercase text, once each through
 * Kablok.Runtime.parser.SymbolTable.getSymbol and keeps each resulting SymbolAtom in a public
 * static field, so other code can use the atom without calling getSymbol again. The class has no
 * static constructor, so the runtime may run these initializers at any point before the first
 * static field is read, and they run in the order they are written. If any getSymbol call throws,
 * type initialization fails, and every later read of any field in the class throws
 * TypeInitializationException. The fields are not readonly, so an assignment anywhere replaces the
 * atom for every reader that comes after it. The Serializable attribute gives an instance nothing
 * to carry, because static fields are not written when an instance is serialized.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{
	using System;
	
	[Serializable]
	public partial class TranslatorSymbols
	{
		/// <summary>
		/// The symbol text is "condition-poststats", with no hyphen inside "poststats". PostStats
		/// further down uses "post-stats", with a hyphen. Because the lookup matches the exact
		/// text, these two fields hold different atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConditionPoststats = Kablok.Runtime.parser.SymbolTable.getSymbol("condition-poststats");
		/// <summary>
		/// The "resultant-init-exps" text has a "-block" companion on the next field. The same
		/// pairing appears for update-exps, value and condition. Each member of a pair is looked up
		/// separately, so the two atoms of a pair are distinct.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantInitExps = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-init-exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantInitExpsBlock = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-init-exps-block");
		/// <summary>
		/// Its "-block" companion, ResultantUpdateExpsBlock, is declared much further down the
		/// list, not next to it.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantUpdateExps = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-update-exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstantName = Kablok.Runtime.parser.SymbolTable.getSymbol("constant-name");
		/// <summary>
		/// UpdateExps, ForUpdateExps and UpdateToken use related texts: "update-exps",
		/// "for-update-exps" and "$$update". Each text yields its own atom, so code that mixes them
		/// up matches the wrong name.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateExpsPrestats = Kablok.Runtime.parser.SymbolTable.getSymbol("update-exps-prestats");
		/// <summary>
		/// The field is called a keyword, but its text carries the "%" prefix: "%for". ForToken
		/// holds the "$for" form. Choose between them by the prefix in the text, not by the word in
		/// the field name.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForKeyword = Kablok.Runtime.parser.SymbolTable.getSymbol("%for");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateExps = Kablok.Runtime.parser.SymbolTable.getSymbol("update-exps");
		/// <summary>
		/// The field name says marker, but the text is "$integer", with the "$" prefix. IsInteger
		/// holds the separate text "integer?".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IntegerMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("$integer");
		/// <summary>
		/// "pairtotype" is written as one word with no hyphens. ToType ("totype") and ElementToType
		/// ("elementtotype") follow the same unhyphenated spelling.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PairToType = Kablok.Runtime.parser.SymbolTable.getSymbol("pairtotype");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CloseBlock = Kablok.Runtime.parser.SymbolTable.getSymbol("close-block");
		/// <summary>
		/// The plural "blocks" is a different text from Block ("block"), BlockToken ("$block") and
		/// BlockStats ("blockstats"). Each one yields a separate atom.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Blocks = Kablok.Runtime.parser.SymbolTable.getSymbol("blocks");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrueStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("true-statement");
		/// <summary>
		/// The trailing digit is part of the text. "expression2" and "statement2" are distinct from
		/// Expression and Statement, which hold "expression" and "statement".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Expression2 = Kablok.Runtime.parser.SymbolTable.getSymbol("expression2");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Statement2 = Kablok.Runtime.parser.SymbolTable.getSymbol("statement2");
		/// <summary>
		/// The field is named as a marker, yet the text has the "$" prefix: "$else-if".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ElseIfMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("$else-if");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FalseStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("false-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SwitchStatements = Kablok.Runtime.parser.SymbolTable.getSymbol("switch-statements");
		/// <summary>
		/// "bodytype" and "currenttype" are single unhyphenated words. CurrentType is a different
		/// text from CurrentSwitchType, which is "*current-switch-type*", with asterisks and
		/// hyphens.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BodyType = Kablok.Runtime.parser.SymbolTable.getSymbol("bodytype");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentType = Kablok.Runtime.parser.SymbolTable.getSymbol("currenttype");
		/// <summary>
		/// "get-case-type" differs from the next field, "get-cases-type", by a single "s".
		/// CasesType holds yet another text, "cases-type".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCaseType = Kablok.Runtime.parser.SymbolTable.getSymbol("get-case-type");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCasesType = Kablok.Runtime.parser.SymbolTable.getSymbol("get-cases-type");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AllTypes = Kablok.Runtime.parser.SymbolTable.getSymbol("all-types");
		/// <summary>
		/// This is the bare text "case". CaseMarker holds "%case" and CaseToken holds "$case".
		/// Cases holds the plural "cases". All four are separate atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CaseKeyword = Kablok.Runtime.parser.SymbolTable.getSymbol("case");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Cases = Kablok.Runtime.parser.SymbolTable.getSymbol("cases");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemoveBreak = Kablok.Runtime.parser.SymbolTable.getSymbol("remove-break");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BuildIfElseif = Kablok.Runtime.parser.SymbolTable.getSymbol("build-if-elseif");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IfExpr = Kablok.Runtime.parser.SymbolTable.getSymbol("if-expr");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom V0 = Kablok.Runtime.parser.SymbolTable.getSymbol("v0");
		/// <summary>
		/// "switch-type" is the plain form. CurrentSwitchType ("*current-switch-type*") and
		/// PastCurrentSwitchType ("past-current-switch-type") are separate texts.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SwitchType = Kablok.Runtime.parser.SymbolTable.getSymbol("switch-type");
		/// <summary>
		/// The text is "-&gt;", a hyphen followed by a greater-than sign. ArrowToken holds
		/// "$=&gt;", which uses an equals sign, so the two arrows are different atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrow = Kablok.Runtime.parser.SymbolTable.getSymbol("->");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Joint = Kablok.Runtime.parser.SymbolTable.getSymbol("joint");
		/// <summary>
		/// The "+" in "st+remove-var" is part of the symbol text. StVarExist ("st+var-exist?") and
		/// StAddNewVar ("st+add-new-var") use the same prefix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StRemoveVar = Kablok.Runtime.parser.SymbolTable.getSymbol("st+remove-var");
		/// <summary>
		/// The "%" prefix belongs to the text: "%exp-list". Exp ("exp") and Exps ("exps") are
		/// unrelated entries.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpList = Kablok.Runtime.parser.SymbolTable.getSymbol("%exp-list");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultStats = Kablok.Runtime.parser.SymbolTable.getSymbol("result-stats");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Body = Kablok.Runtime.parser.SymbolTable.getSymbol("body");
		/// <summary>
		/// The field is called a keyword, but it holds the "%" form "%switch". SwitchToken holds
		/// "$switch".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SwitchKeyword = Kablok.Runtime.parser.SymbolTable.getSymbol("%switch");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CaseMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%case");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCompleteName = Kablok.Runtime.parser.SymbolTable.getSymbol("get-complete-name");
		/// <summary>
		/// The asterisks are part of the text "*renaming-table*". Several other entries are wrapped
		/// the same way, such as StatementsControl, FlowControlStatsStack and Newline. Each must be
		/// looked up with its asterisks included.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenamingTable = Kablok.Runtime.parser.SymbolTable.getSymbol("*renaming-table*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Blank = Kablok.Runtime.parser.SymbolTable.getSymbol("blank");
		/// <summary>
		/// "segments-union", "segments1" and "segments2" use the plural "segments". The segment
		/// helper names further down use the singular, for example "segment-first".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentsUnion = Kablok.Runtime.parser.SymbolTable.getSymbol("segments-union");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segments1 = Kablok.Runtime.parser.SymbolTable.getSymbol("segments1");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segments2 = Kablok.Runtime.parser.SymbolTable.getSymbol("segments2");
		/// <summary>
		/// "blockstats" has no hyphen. "block" and "$block" are different entries.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlockStats = Kablok.Runtime.parser.SymbolTable.getSymbol("blockstats");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TestCond = Kablok.Runtime.parser.SymbolTable.getSymbol("testcond");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Mods = Kablok.Runtime.parser.SymbolTable.getSymbol("mods");
		/// <summary>
		/// This is one of several embedded-comments texts that differ only by a leading word. The
		/// others are "translated-", "corrected-" and plain "embedded-comments-segments".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GeneratedEmbeddedCommentsSegments = Kablok.Runtime.parser.SymbolTable.getSymbol("generated-embedded-comments-segments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantValue = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-value");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantValueBlock = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-value-block");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ValuePrestats = Kablok.Runtime.parser.SymbolTable.getSymbol("value-prestats");
		/// <summary>
		/// The StatsWith entries use "stats-with-break", "stats-with-throw", "stats-with-cont" and
		/// "stats-with-ret". Two of them spell the word in full and two use a short form, so the
		/// exact text must be matched.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatsWithBreak = Kablok.Runtime.parser.SymbolTable.getSymbol("stats-with-break");
		/// <summary>
		/// "return-val" is a shortened text. ReturnValue holds "return-value", and the two are
		/// separate atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnVal = Kablok.Runtime.parser.SymbolTable.getSymbol("return-val");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatsWithThrow = Kablok.Runtime.parser.SymbolTable.getSymbol("stats-with-throw");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatsWithCont = Kablok.Runtime.parser.SymbolTable.getSymbol("stats-with-cont");
		/// <summary>
		/// The "%" prefix and the hyphen are both part of "%goto-next".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GotoNextMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%goto-next");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CSharp = Kablok.Runtime.parser.SymbolTable.getSymbol("csharp");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TranslatedEmbeddedCommentsSegments = Kablok.Runtime.parser.SymbolTable.getSymbol("translated-embedded-comments-segments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefaultSegmentIndex = Kablok.Runtime.parser.SymbolTable.getSymbol("default-segment-index");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbeddedCommentsSegments = Kablok.Runtime.parser.SymbolTable.getSymbol("embedded-comments-segments");
		/// <summary>
		/// "emb-com-segments" is an abbreviated text. It does not match EmbeddedCommentsSegments,
		/// which holds "embedded-comments-segments".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbComSegments = Kablok.Runtime.parser.SymbolTable.getSymbol("emb-com-segments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CorrectedEmbeddedComments = Kablok.Runtime.parser.SymbolTable.getSymbol("corrected-embedded-comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CorrectedCase = Kablok.Runtime.parser.SymbolTable.getSymbol("corrected-case");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Transition = Kablok.Runtime.parser.SymbolTable.getSymbol("transition");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Decl = Kablok.Runtime.parser.SymbolTable.getSymbol("decl");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatsWithRet = Kablok.Runtime.parser.SymbolTable.getSymbol("stats-with-ret");
		/// <summary>
		/// The field is called a keyword, but its text is "%while". WhileToken holds "$while".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WhileKeyword = Kablok.Runtime.parser.SymbolTable.getSymbol("%while");
		/// <summary>
		/// The field is named ArrayName, yet the text is just "array". ArrayToken ("$array"),
		/// ArrayType (":array") and NewArray ("new-array") are separate entries.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayName = Kablok.Runtime.parser.SymbolTable.getSymbol("array");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdKey = Kablok.Runtime.parser.SymbolTable.getSymbol("id-key");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom KeyValue = Kablok.Runtime.parser.SymbolTable.getSymbol("key-value");
		/// <summary>
		/// "tself" is its own text. It differs from Self ("self"), Me ("me") and Myself ("myself").
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TSelf = Kablok.Runtime.parser.SymbolTable.getSymbol("tself");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom KeyType = Kablok.Runtime.parser.SymbolTable.getSymbol("key-type");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Me = Kablok.Runtime.parser.SymbolTable.getSymbol("me");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyType = Kablok.Runtime.parser.SymbolTable.getSymbol("mytype");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Clone = Kablok.Runtime.parser.SymbolTable.getSymbol("clone");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldDecls = Kablok.Runtime.parser.SymbolTable.getSymbol("field-decls");
		/// <summary>
		/// IfMarker holds "%if" and IfToken holds "$if". They differ only in the leading character.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IfMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%if");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewKey = Kablok.Runtime.parser.SymbolTable.getSymbol("new-key");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewKeyValue = Kablok.Runtime.parser.SymbolTable.getSymbol("new-key-value");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewArray = Kablok.Runtime.parser.SymbolTable.getSymbol("new-array");
		/// <summary>
		/// The text ":bottom" starts with a colon. It is the only colon-prefixed entry whose field
		/// name does not end in "Type"; the others are ":boolean", ":array", ":empty" and ":null".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Bottom = Kablok.Runtime.parser.SymbolTable.getSymbol(":bottom");
		/// <summary>
		/// "$foreach" is spelled as one word. ForEachMarker holds "%for-each", with a hyphen, so
		/// the two differ in more than the prefix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForeachToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$foreach");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewStmt = Kablok.Runtime.parser.SymbolTable.getSymbol("new-stmt");
		/// <summary>
		/// The "%declare" and "$declare" entries are a marker/token pair that differ only in the
		/// leading character.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DeclareMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%declare");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DeclareToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$declare");
		/// <summary>
		/// This text is the single character "&gt;". Plus holds "+". Both are symbol atoms, not
		/// numeric values.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GreaterThan = Kablok.Runtime.parser.SymbolTable.getSymbol(">");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Cond = Kablok.Runtime.parser.SymbolTable.getSymbol("cond");
		/// <summary>
		/// The trailing "?" is part of "integer?". IsString, IsNull, IsEqual and IsEmptySegment
		/// follow the same spelling, as does StVarExist.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsInteger = Kablok.Runtime.parser.SymbolTable.getSymbol("integer?");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exp = Kablok.Runtime.parser.SymbolTable.getSymbol("exp");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Plus = Kablok.Runtime.parser.SymbolTable.getSymbol("+");
		/// <summary>
		/// "$fields-decl" is plural. FieldsDeclMarker holds "%fields-decl", FieldDeclMarker holds
		/// the singular "%field-decl", and FieldDecls holds "field-decls". These are four distinct
		/// texts.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldsDeclToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$fields-decl");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CasesType = Kablok.Runtime.parser.SymbolTable.getSymbol("cases-type");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S0 = Kablok.Runtime.parser.SymbolTable.getSymbol("s0");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PastCurrentSwitchType = Kablok.Runtime.parser.SymbolTable.getSymbol("past-current-switch-type");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TempBlockMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%temp-block");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UseGotosForCasesCs = Kablok.Runtime.parser.SymbolTable.getSymbol("use-gotos-for-cases-cs");
		/// <summary>
		/// The text keeps its asterisks: "*statements-control*".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StatementsControl = Kablok.Runtime.parser.SymbolTable.getSymbol("*statements-control*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Exps = Kablok.Runtime.parser.SymbolTable.getSymbol("exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dim = Kablok.Runtime.parser.SymbolTable.getSymbol("dim");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsString = Kablok.Runtime.parser.SymbolTable.getSymbol("string?");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Id = Kablok.Runtime.parser.SymbolTable.getSymbol("id");
		/// <summary>
		/// "old-iterative-structure" has no asterisks. CurrentIterativeStructure holds the wrapped
		/// "*current-iterative-structure*", so the two texts differ in their delimiters as well as
		/// their words.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldIterativeStructure = Kablok.Runtime.parser.SymbolTable.getSymbol("old-iterative-structure");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Myself = Kablok.Runtime.parser.SymbolTable.getSymbol("myself");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitNewBlock = Kablok.Runtime.parser.SymbolTable.getSymbol("init-new-block");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rest = Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Block = Kablok.Runtime.parser.SymbolTable.getSymbol("block");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ApplyChanges = Kablok.Runtime.parser.SymbolTable.getSymbol("apply-changes");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Values = Kablok.Runtime.parser.SymbolTable.getSymbol("values");
		/// <summary>
		/// "post-stats" and "pre-stats" are hyphenated. The add-post-stats and add-pre-stats
		/// entries put an "add-" prefix on them, and "condition-prestats" and "condition-poststats"
		/// drop the hyphen.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PostStats = Kablok.Runtime.parser.SymbolTable.getSymbol("post-stats");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PreStats = Kablok.Runtime.parser.SymbolTable.getSymbol("pre-stats");
		/// <summary>
		/// "fix-for-inits-exps" uses the plural "inits". ForInitExps and InitExps use "init", so
		/// the text must be matched letter for letter.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FixForInitsExps = Kablok.Runtime.parser.SymbolTable.getSymbol("fix-for-inits-exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TranslatedEmbeddedComments = Kablok.Runtime.parser.SymbolTable.getSymbol("translated-embedded-comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForceType = Kablok.Runtime.parser.SymbolTable.getSymbol("force-type");
		/// <summary>
		/// The "%default" and "$default" entries differ only in the leading character.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefaultMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%default");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefaultToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$default");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Sc = Kablok.Runtime.parser.SymbolTable.getSymbol("sc");
		/// <summary>
		/// The "%" prefix is part of the text "%or".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OrMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%or");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForUpdateExps = Kablok.Runtime.parser.SymbolTable.getSymbol("for-update-exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnValue = Kablok.Runtime.parser.SymbolTable.getSymbol("return-value");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("vj-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VjSwitchLabel = Kablok.Runtime.parser.SymbolTable.getSymbol("vj-switch-label");
		/// <summary>
		/// NullStatementMarker holds "%null-statement". NullStatementToken, declared further down,
		/// holds "$null-statement".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullStatementMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%null-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantUpdateExpsBlock = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-update-exps-block");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom KeyValueType = Kablok.Runtime.parser.SymbolTable.getSymbol("key-value-type");
		/// <summary>
		/// The texts "st+var-exist?" and "st+add-new-var" share the "st+" prefix with StRemoveVar.
		/// Only the first of the two ends in "?".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StVarExist = Kablok.Runtime.parser.SymbolTable.getSymbol("st+var-exist?");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StAddNewVar = Kablok.Runtime.parser.SymbolTable.getSymbol("st+add-new-var");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForeachStmt = Kablok.Runtime.parser.SymbolTable.getSymbol("foreach-stmt");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Stmt = Kablok.Runtime.parser.SymbolTable.getSymbol("stmt");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TranslateIfBlocks = Kablok.Runtime.parser.SymbolTable.getSymbol("translate-if-blocks");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PrintWarning = Kablok.Runtime.parser.SymbolTable.getSymbol("print-warning");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsNull = Kablok.Runtime.parser.SymbolTable.getSymbol("null?");
		/// <summary>
		/// "%for-each" is hyphenated, unlike ForeachToken's "$foreach".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForEachMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%for-each");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Key = Kablok.Runtime.parser.SymbolTable.getSymbol("key");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S = Kablok.Runtime.parser.SymbolTable.getSymbol("s");
		/// <summary>
		/// ObjectToken holds "$object". ObjectMarker, declared further down, holds "%object".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ObjectToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$object");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ContextClassification = Kablok.Runtime.parser.SymbolTable.getSymbol("context-classification");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetNewVar = Kablok.Runtime.parser.SymbolTable.getSymbol("get-new-var");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionTrans = Kablok.Runtime.parser.SymbolTable.getSymbol("expression-trans");
		/// <summary>
		/// "$==" uses two equals signs. AssignToken holds "$=", with one, so a single missing
		/// character selects a different atom.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EqualsToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$==");
		/// <summary>
		/// The asterisks are part of the text "*current-switch-type*".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentSwitchType = Kablok.Runtime.parser.SymbolTable.getSymbol("*current-switch-type*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom R = Kablok.Runtime.parser.SymbolTable.getSymbol("r");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Value = Kablok.Runtime.parser.SymbolTable.getSymbol("value");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Expression = Kablok.Runtime.parser.SymbolTable.getSymbol("expression");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Result2 = Kablok.Runtime.parser.SymbolTable.getSymbol("result2");
		/// <summary>
		/// "fixed-first-init", "first-init" and "rest-inits" are three separate texts. The last one
		/// is plural.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FixedFirstInit = Kablok.Runtime.parser.SymbolTable.getSymbol("fixed-first-init");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FirstInit = Kablok.Runtime.parser.SymbolTable.getSymbol("first-init");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestInits = Kablok.Runtime.parser.SymbolTable.getSymbol("rest-inits");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnresolvedToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Condition = Kablok.Runtime.parser.SymbolTable.getSymbol("condition");
		/// <summary>
		/// The "%" form is "%embedded-comments". EmbeddedCommentsToken holds "$embedded-comments"
		/// and EmbeddedComments holds the bare "embedded-comments".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbeddedCommentsMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%embedded-comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdKeyValue = Kablok.Runtime.parser.SymbolTable.getSymbol("id-key-value");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TrueFalseStatementOpt = Kablok.Runtime.parser.SymbolTable.getSymbol("true-false-statement-opt");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPreStats = Kablok.Runtime.parser.SymbolTable.getSymbol("add-pre-stats");
		/// <summary>
		/// The return entries are ReturnToken ("$return"), ReturnKeyword ("return"), ReturnMarker
		/// ("%return"), ReturnStatement ("return-statement") and ReturnStatementTrans
		/// ("return-statement-trans"). All of them are separate atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$return");
		/// <summary>
		/// The segment entries use three word orders: a verb before the word ("cons-segment",
		/// "append-segment", "map-segment"), the word first ("segment-first" through
		/// "segment-nth-first"), and the bare "segment". A question mark appears only in
		/// "empty-segment?".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConsSegment = Kablok.Runtime.parser.SymbolTable.getSymbol("cons-segment");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AppendSegment = Kablok.Runtime.parser.SymbolTable.getSymbol("append-segment");
		/// <summary>
		/// "%id", "$id" and "id" are separate texts that differ only by prefix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%id");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFirst = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-first");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentRest = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-rest");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEmptySegment = Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentLength = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-length");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentUnique = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-unique");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFlatten = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-flatten");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentRef = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-ref");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegment = Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
		/// <summary>
		/// "segment-nth-rest" and "segment-nth-first" are distinct from "segment-rest" and
		/// "segment-first", which have no "nth".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentNthRest = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-nth-rest");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentNthFirst = Kablok.Runtime.parser.SymbolTable.getSymbol("segment-nth-first");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AssignToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$=");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
		/// <summary>
		/// The field is named ResolveType, but the text it looks up is "get-type". Code that reads
		/// this field gets the "get-type" atom.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResolveType = Kablok.Runtime.parser.SymbolTable.getSymbol("get-type");
		/// <summary>
		/// ConstMarker holds "%const" and DotMarker holds "%dot". Both keep the "%" prefix in the
		/// text.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConstMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%const");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DotMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%dot");
		/// <summary>
		/// This is the bare text "type", with no prefix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeKeyword = Kablok.Runtime.parser.SymbolTable.getSymbol("type");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$array");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S4 = Kablok.Runtime.parser.SymbolTable.getSymbol("s4");
		/// <summary>
		/// "%blank-line" differs from Blank, which is "blank" with no prefix and no "-line".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlankLineMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%blank-line");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S3 = Kablok.Runtime.parser.SymbolTable.getSymbol("s3");
		/// <summary>
		/// "puthash" and "remhash" are single unhyphenated words.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PutHash = Kablok.Runtime.parser.SymbolTable.getSymbol("puthash");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullStatementToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$null-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RemHash = Kablok.Runtime.parser.SymbolTable.getSymbol("remhash");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnKeyword = Kablok.Runtime.parser.SymbolTable.getSymbol("return");
		/// <summary>
		/// The "-trans" texts form a set: "break-statement-trans", "continue-statement-trans",
		/// "throw-statement-trans", "break-label-statement-trans", "return-statement-trans" and
		/// "expression-trans". Each has a plain counterpart without the suffix, except
		/// "expression-trans", whose counterpart is "expression".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BreakStatementTrans = Kablok.Runtime.parser.SymbolTable.getSymbol("break-statement-trans");
		/// <summary>
		/// The text starts with two dollar signs: "$$modifiers". InitsToken ("$$inits") and
		/// UpdateToken ("$$update") use the same double prefix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ModifiersToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$$modifiers");
		/// <summary>
		/// ToStringSymbol holds "tostring". ToStringMarker holds the asterisk-wrapped "*tostring*",
		/// and the two are separate atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringSymbol = Kablok.Runtime.parser.SymbolTable.getSymbol("tostring");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("*tostring*");
		/// <summary>
		/// ":boolean" starts with a colon. BooleanToken holds "$boolean".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanType = Kablok.Runtime.parser.SymbolTable.getSymbol(":boolean");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TLiteral = Kablok.Runtime.parser.SymbolTable.getSymbol("tliteral");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ContinueStatementTrans = Kablok.Runtime.parser.SymbolTable.getSymbol("continue-statement-trans");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ThrowStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("throw-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ThrowStatementTrans = Kablok.Runtime.parser.SymbolTable.getSymbol("throw-statement-trans");
		/// <summary>
		/// BreakToken holds "$break" and BreakMarker holds "%break". The break entries also include
		/// "break-statement", "break-label-statement" and their "-trans" forms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BreakToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$break");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Label = Kablok.Runtime.parser.SymbolTable.getSymbol("label");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BreakLabelStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("break-label-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BreakStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("break-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BreakMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%break");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BreakLabelStatementTrans = Kablok.Runtime.parser.SymbolTable.getSymbol("break-label-statement-trans");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Self = Kablok.Runtime.parser.SymbolTable.getSymbol("self");
		/// <summary>
		/// "exptype" is a single unhyphenated word.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpType = Kablok.Runtime.parser.SymbolTable.getSymbol("exptype");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("return-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%return");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ReturnStatementTrans = Kablok.Runtime.parser.SymbolTable.getSymbol("return-statement-trans");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEqual = Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Comments = Kablok.Runtime.parser.SymbolTable.getSymbol("comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CorrectStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("correct-statement");
		/// <summary>
		/// "%seq-transition" and SeqMarker's "%seq" share a prefix but are separate atoms.
		/// CaseBlockTransitionToken holds "$case-block-transition" and Transition holds
		/// "transition".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SeqTransitionMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%seq-transition");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CaseBlockTransitionToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$case-block-transition");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbeddedComments = Kablok.Runtime.parser.SymbolTable.getSymbol("embedded-comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmbeddedCommentsToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$embedded-comments");
		/// <summary>
		/// The asterisks are part of the text "*flow-control-stats-stack*".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlowControlStatsStack = Kablok.Runtime.parser.SymbolTable.getSymbol("*flow-control-stats-stack*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom WhileToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$while");
		/// <summary>
		/// "$try", "$catch" and "$finally" use the "$" prefix only. None of them has a "%"
		/// counterpart among these fields.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TryToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$try");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CatchToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$catch");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FinallyToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$finally");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IfToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$if");
		/// <summary>
		/// DoToken holds "$do". DoMarker, declared further down, holds "%do".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$do");
		/// <summary>
		/// "%array-access" and ArrayAccessToken's "$array-access" differ only in the leading
		/// character.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayAccessMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%array-access");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SwitchToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$switch");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayType = Kablok.Runtime.parser.SymbolTable.getSymbol(":array");
		/// <summary>
		/// "$method-decl" and ClassDeclToken's "$class-decl" both end in "-decl" and carry the "$"
		/// prefix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MethodDeclToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$method-decl");
		/// <summary>
		/// "set-embedded-comments" and "get-embedded-comments" differ only in their first letter.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetEmbeddedComments = Kablok.Runtime.parser.SymbolTable.getSymbol("set-embedded-comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetEmbeddedComments = Kablok.Runtime.parser.SymbolTable.getSymbol("get-embedded-comments");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayAccessToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$array-access");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToType = Kablok.Runtime.parser.SymbolTable.getSymbol("totype");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Sco = Kablok.Runtime.parser.SymbolTable.getSymbol("sco");
		/// <summary>
		/// The field is called a cache, but it holds only the atom for the text "*totype*". ToType
		/// holds the unwrapped "totype".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToTypeCache = Kablok.Runtime.parser.SymbolTable.getSymbol("*totype*");
		/// <summary>
		/// ":empty" starts with a colon, like the other colon-prefixed type entries.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmptyType = Kablok.Runtime.parser.SymbolTable.getSymbol(":empty");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Scope = Kablok.Runtime.parser.SymbolTable.getSymbol("scope");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Trans = Kablok.Runtime.parser.SymbolTable.getSymbol("trans");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ClassDeclToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$class-decl");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ContinueStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("continue-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BooleanToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$boolean");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BlockToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$block");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ObjectMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%object");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Name = Kablok.Runtime.parser.SymbolTable.getSymbol("name");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CaseToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$case");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom X = Kablok.Runtime.parser.SymbolTable.getSymbol("x");
		/// <summary>
		/// The whole text, including the "logm-" prefix and the numeric suffix, must be matched
		/// exactly. LogForeachScopeDiff follows the same pattern with a different suffix.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogMemberNotSupported = Kablok.Runtime.parser.SymbolTable.getSymbol("logm-member-not-sup-1000");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldDeclMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%field-decl");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RenameIfNeeded = Kablok.Runtime.parser.SymbolTable.getSymbol("rename-if-needed");
		/// <summary>
		/// "callxoperator" is one unhyphenated word.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpressionName = Kablok.Runtime.parser.SymbolTable.getSymbol("expression-name");
		/// <summary>
		/// "$=&gt;" uses an equals sign. Arrow holds "-&gt;", which uses a hyphen.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrowToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$=>");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddPostStats = Kablok.Runtime.parser.SymbolTable.getSymbol("add-post-stats");
		/// <summary>
		/// The asterisks are part of the text. OldInsideFlowControlStatement holds the unwrapped
		/// "old-inside-flow-control-statement".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFlowControlStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-flow-control-statement*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Tl = Kablok.Runtime.parser.SymbolTable.getSymbol("tl");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$string");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom LogForeachScopeDiff = Kablok.Runtime.parser.SymbolTable.getSymbol("logm-foreach-scope-diff-1018");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Statement = Kablok.Runtime.parser.SymbolTable.getSymbol("statement");
		/// <summary>
		/// The field is called Newline, but the text is "*nl*".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Newline = Kablok.Runtime.parser.SymbolTable.getSymbol("*nl*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConditionType = Kablok.Runtime.parser.SymbolTable.getSymbol("conditiontype");
		/// <summary>
		/// ":null" is colon-prefixed. IsNull holds "null?", and the two are separate atoms.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullType = Kablok.Runtime.parser.SymbolTable.getSymbol(":null");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Result = Kablok.Runtime.parser.SymbolTable.getSymbol("result");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurrentIterativeStructure = Kablok.Runtime.parser.SymbolTable.getSymbol("*current-iterative-structure*");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantCondition = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-condition");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ResultantConditionBlock = Kablok.Runtime.parser.SymbolTable.getSymbol("resultant-condition-block");
		/// <summary>
		/// "condition-prestats" has no hyphen inside "prestats", matching "condition-poststats"
		/// near the top of the list.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ConditionPrestats = Kablok.Runtime.parser.SymbolTable.getSymbol("condition-prestats");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldInsideFlowControlStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("old-inside-flow-control-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DoMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%do");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PutBlockStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("put-block-statement");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Epair = Kablok.Runtime.parser.SymbolTable.getSymbol("epair");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OneStatement = Kablok.Runtime.parser.SymbolTable.getSymbol("one-statement");
		/// <summary>
		/// "%seq" is a shorter text than "%seq-transition". The two are looked up separately.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SeqMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%seq");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$for");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S2 = Kablok.Runtime.parser.SymbolTable.getSymbol("s2");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S1 = Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
		/// <summary>
		/// InitExps holds "init-exps", InitsToken holds "$$inits" and ForInitExps holds
		/// "for-init-exps". These are three texts with different spellings of "init".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitExps = Kablok.Runtime.parser.SymbolTable.getSymbol("init-exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InitsToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$$inits");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ForInitExps = Kablok.Runtime.parser.SymbolTable.getSymbol("for-init-exps");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$$update");
		/// <summary>
		/// The plural "%fields-decl" differs from FieldDeclMarker's singular "%field-decl" by one
		/// letter.
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FieldsDeclMarker = Kablok.Runtime.parser.SymbolTable.getSymbol("%fields-decl");
		/// <summary>
		/// The "$" prefix is part of the text "$char-value".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CharValueToken = Kablok.Runtime.parser.SymbolTable.getSymbol("$char-value");
		/// <summary>
		/// "elementtotype" is one unhyphenated word. Element, on the next line, is the plain
		/// "element".
		/// </summary>
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ElementToType = Kablok.Runtime.parser.SymbolTable.getSymbol("elementtotype");
		public static Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Element = Kablok.Runtime.parser.SymbolTable.getSymbol("element");
	}
	
}
