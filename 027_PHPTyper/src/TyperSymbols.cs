/*
 * Builds a fixed set of 431 public static SymbolAtom fields, so C# code can refer to a runtime
 * symbol by a field name instead of repeating its text. Each field is filled by calling
 * SymbolTable.getSymbol with one string and casting the result to SymbolAtom. The class declares
 * no constructor or method, so the only shared state is these fields and the SymbolTable they read
 * from. The first access to any field runs every getSymbol call in the type initializer, in
 * declaration order. None of the fields is const or readonly, so if any code reassigns one, every
 * later reader sees the new value.
 */
using System;
using System.IO;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.pairs;
using KC = Zenletia.Kablok.Runtime.parser.sexpressions.symbols.KablokSymbols;
namespace PHPTyper
{
	/// <summary>
	/// Every field is static, so an instance of this class holds no state. Serializing an instance
	/// writes no symbol values. Each process gets its symbols from its own run of the type
	/// initializer, not from serialized data.
	/// </summary>
	[Serializable()]
	public class TyperSymbols
	{
		/// <summary>
		/// Pattern shared by every field below: getSymbol receives the exact text, and the explicit
		/// cast throws InvalidCastException if the returned object is not a SymbolAtom. That
		/// exception would escape the type initializer, so every later access to any field of this
		/// class fails with TypeInitializationException, not just access to the field that failed.
		/// When adding a symbol, copy this form and keep the string spelled exactly as the runtime
		/// side uses it.
		/// </summary>
		public static SymbolAtom IdsUpdatingMsg = (SymbolAtom)SymbolTable.getSymbol("ids-updating-msg");
		public static SymbolAtom CorrectSkeleton = (SymbolAtom)SymbolTable.getSymbol("correctskeleton");
		public static SymbolAtom CorrectAst = (SymbolAtom)SymbolTable.getSymbol("correctast");
		public static SymbolAtom ChangeSubDecl = (SymbolAtom)SymbolTable.getSymbol("changesubdecl");
		public static SymbolAtom ChangeEventDecl = (SymbolAtom)SymbolTable.getSymbol("changeeventdecl");
		public static SymbolAtom TyperProjectScopeFullOwner = (SymbolAtom)SymbolTable.getSymbol("typer-project-scope-fullowner");
		public static SymbolAtom ChangeTypeDecl = (SymbolAtom)SymbolTable.getSymbol("changetypedecl");
		/// <summary>
		/// The field name and its text do not match one to one: this field passes
		/// solved-types-solved-types-table, with the repeated part included. When tracing where a
		/// symbol is used outside C#, search for the string in the quotes, not for the field name.
		/// </summary>
		public static SymbolAtom SolvedTypesTable = (SymbolAtom)SymbolTable.getSymbol("solved-types-solved-types-table");
		public static SymbolAtom AddPublicVars = (SymbolAtom)SymbolTable.getSymbol("addpublicvars");
		/// <summary>
		/// Here too the field name is not the symbol text. BubbleSort passes burbuja, and Lattice,
		/// on the next line, passes latice. A search for bubble or lattice in the runtime's own
		/// text will not find these two symbols. Search for the quoted strings as they stand.
		/// </summary>
		public static SymbolAtom BubbleSort = (SymbolAtom)SymbolTable.getSymbol("burbuja");
		public static SymbolAtom Lattice = (SymbolAtom)SymbolTable.getSymbol("latice");
		/// <summary>
		/// XSt, YSt and Res are bound to the plain texts xst, yst and res. Nothing else in this
		/// class gives them further meaning.
		/// </summary>
		public static SymbolAtom XSt = (SymbolAtom)SymbolTable.getSymbol("xst");
		public static SymbolAtom YSt = (SymbolAtom)SymbolTable.getSymbol("yst");
		public static SymbolAtom Res = (SymbolAtom)SymbolTable.getSymbol("res");
		public static SymbolAtom GetTypeCategory = (SymbolAtom)SymbolTable.getSymbol("gettypecategory");
		/// <summary>
		/// Five fields share the tcat- prefix: tcat-scalar, tcat-object, tcat-generic, tcat-nil and
		/// tcat-other. They are interleaved with TypeKeyword and VoidKeyword, so they are not in
		/// one block. Keep any new tcat- entry spelled with the same prefix so it sits in the same
		/// family by text.
		/// </summary>
		public static SymbolAtom TcatScalar = (SymbolAtom)SymbolTable.getSymbol("tcat-scalar");
		/// <summary>
		/// The leading colon is part of the text passed to getSymbol. For example, TypeKeyword
		/// passes :type, TypeSymbol passes type and TypeMarker passes &amp;type. That makes three
		/// separate calls with three different strings, so choosing the wrong one of these fields
		/// hands code a different symbol.
		/// </summary>
		public static SymbolAtom TypeKeyword = (SymbolAtom)SymbolTable.getSymbol(":type");
		public static SymbolAtom TcatObject = (SymbolAtom)SymbolTable.getSymbol("tcat-object");
		public static SymbolAtom TcatGeneric = (SymbolAtom)SymbolTable.getSymbol("tcat-generic");
		public static SymbolAtom VoidKeyword = (SymbolAtom)SymbolTable.getSymbol(":void");
		public static SymbolAtom TcatNil = (SymbolAtom)SymbolTable.getSymbol("tcat-nil");
		public static SymbolAtom TcatOther = (SymbolAtom)SymbolTable.getSymbol("tcat-other");
		public static SymbolAtom GetTypePriorities = (SymbolAtom)SymbolTable.getSymbol("gettypepriorities");
		public static SymbolAtom TypeCat = (SymbolAtom)SymbolTable.getSymbol("typecat");
		/// <summary>
		/// The question mark belongs to the text categoryconflict?. Most fields whose text ends in
		/// ? are named with an Is or Has prefix, such as IsBody for body? and HasType for hastype?.
		/// This one is not, and neither are SegmentIncludes and IsEmptySegment's neighbours in the
		/// segment- group. So the naming does not reliably show which texts end in ?.
		/// </summary>
		public static SymbolAtom CategoryConflict = (SymbolAtom)SymbolTable.getSymbol("categoryconflict?");
		public static SymbolAtom Cat = (SymbolAtom)SymbolTable.getSymbol("cat");
		public static SymbolAtom TypeCategory = (SymbolAtom)SymbolTable.getSymbol("typecategory");
		/// <summary>
		/// The asterisks are part of the text *totype*. Other fields whose text is wrapped in
		/// asterisks include TyperCorrector, TyperApi, CommandLineArguments, TypeDeclInfo, StVar,
		/// ListModuleNames, FileNames, TyperProjectScope and TyperUtils. For example, StVar passes
		/// *st* while St passes st, so those two fields bind different strings.
		/// </summary>
		public static SymbolAtom ToTypeVar = (SymbolAtom)SymbolTable.getSymbol("*totype*");
		public static SymbolAtom SeekElem = (SymbolAtom)SymbolTable.getSymbol("seekelem");
		public static SymbolAtom OrigType = (SymbolAtom)SymbolTable.getSymbol("origtype");
		public static SymbolAtom ResolveSameStrength = (SymbolAtom)SymbolTable.getSymbol("resolvesamestrength");
		public static SymbolAtom ResTypes = (SymbolAtom)SymbolTable.getSymbol("restypes");
		public static SymbolAtom FoundE = (SymbolAtom)SymbolTable.getSymbol("founde");
		/// <summary>
		/// VariantKeyword passes :variant, and VariantMarker further down passes &amp;variant.
		/// EmptyKeyword and the other colon-prefixed entries follow the same rule: the prefix
		/// character is part of the text and picks a different symbol.
		/// </summary>
		public static SymbolAtom VariantKeyword = (SymbolAtom)SymbolTable.getSymbol(":variant");
		public static SymbolAtom EmptyKeyword = (SymbolAtom)SymbolTable.getSymbol(":empty");
		public static SymbolAtom Dynamic = (SymbolAtom)SymbolTable.getSymbol("dynamic");
		public static SymbolAtom ResolveMultiType = (SymbolAtom)SymbolTable.getSymbol("resolvemultitype");
		/// <summary>
		/// UnresolvedKeyword passes :unresolved, and UnresolvedTypeName passes $unresolved. These
		/// are two distinct texts that differ only in their first character.
		/// </summary>
		public static SymbolAtom UnresolvedKeyword = (SymbolAtom)SymbolTable.getSymbol(":unresolved");
		public static SymbolAtom RemoveArraysTypes = (SymbolAtom)SymbolTable.getSymbol("removearraystypes");
		public static SymbolAtom FirstElem = (SymbolAtom)SymbolTable.getSymbol("firstelem");
		public static SymbolAtom DeepDeref = (SymbolAtom)SymbolTable.getSymbol("deepderef");
		public static SymbolAtom NewRes = (SymbolAtom)SymbolTable.getSymbol("newres");
		/// <summary>
		/// Five array-like texts live in this class: arrt here, arr in Arr, &amp;array in
		/// ArrayMarker, :array in ArrayKeyword and $array in ArrayTypeName. ArrType and Arr differ
		/// by one trailing letter in their text, so check the string before swapping one field for
		/// the other.
		/// </summary>
		public static SymbolAtom ArrType = (SymbolAtom)SymbolTable.getSymbol("arrt");
		public static SymbolAtom ResolveMultiTypeArray = (SymbolAtom)SymbolTable.getSymbol("resolvemultitypearray");
		public static SymbolAtom DeepType = (SymbolAtom)SymbolTable.getSymbol("deeptype");
		public static SymbolAtom Types = (SymbolAtom)SymbolTable.getSymbol("types");
		public static SymbolAtom Ts = (SymbolAtom)SymbolTable.getSymbol("ts");
		public static SymbolAtom AddTypes = (SymbolAtom)SymbolTable.getSymbol("addtypes");
		public static SymbolAtom AdjustStrength = (SymbolAtom)SymbolTable.getSymbol("adjuststrength");
		public static SymbolAtom Arr = (SymbolAtom)SymbolTable.getSymbol("arr");
		/// <summary>
		/// The class texts come in four forms: class in ClassSymbol, &amp;class in ClassMarker,
		/// :class in ClassKeyword and classtype in ClassType. ClassSymbol carries the Symbol suffix
		/// because a field named Class would clash with nothing in C# but reads like the keyword.
		/// Only the suffix, not the text, differs from the plain word.
		/// </summary>
		public static SymbolAtom ClassSymbol = (SymbolAtom)SymbolTable.getSymbol("class");
		public static SymbolAtom InstanceType = (SymbolAtom)SymbolTable.getSymbol("instancetype");
		public static SymbolAtom NewComposedType = (SymbolAtom)SymbolTable.getSymbol("newcomposedt");
		public static SymbolAtom CompType = (SymbolAtom)SymbolTable.getSymbol("comptype");
		/// <summary>
		/// The field suffix mostly tells the text's first character: Keyword means a colon,
		/// TypeName means a dollar sign and Marker means an ampersand. For example, BooleanKeyword
		/// passes :boolean and BooleanTypeName passes $boolean. The exceptions are StaticKeyword,
		/// which passes static, VarKeyword, which passes var, and TypeName, which passes type-name
		/// with no dollar sign.
		/// </summary>
		public static SymbolAtom BooleanKeyword = (SymbolAtom)SymbolTable.getSymbol(":boolean");
		/// <summary>
		/// Fields ending in TypeName with a dollar-prefixed text are $double, $boolean, $long,
		/// $byte, $integer, $void, $string, $array, $id, $object and $unresolved. They are
		/// scattered through the class rather than grouped, so search by suffix to find them all.
		/// </summary>
		public static SymbolAtom DoubleTypeName = (SymbolAtom)SymbolTable.getSymbol("$double");
		public static SymbolAtom SetContextClassification = (SymbolAtom)SymbolTable.getSymbol("set-context-classification");
		public static SymbolAtom BooleanTypeName = (SymbolAtom)SymbolTable.getSymbol("$boolean");
		public static SymbolAtom LongTypeName = (SymbolAtom)SymbolTable.getSymbol("$long");
		public static SymbolAtom TrLang = (SymbolAtom)SymbolTable.getSymbol("trlang");
		public static SymbolAtom ByteTypeName = (SymbolAtom)SymbolTable.getSymbol("$byte");
		public static SymbolAtom SaveFile = (SymbolAtom)SymbolTable.getSymbol("save-file");
		public static SymbolAtom FileName = (SymbolAtom)SymbolTable.getSymbol("file-name");
		public static SymbolAtom Port = (SymbolAtom)SymbolTable.getSymbol("port");
		public static SymbolAtom VarDim = (SymbolAtom)SymbolTable.getSymbol("vardim");
		/// <summary>
		/// Dimension-related texts: &amp;dim, &amp;dim-new and &amp;dim-array here, &amp;dim-list
		/// in DimListMarker, and the unprefixed vardim and dims. Each one is a separate getSymbol
		/// call. DimMarker and DimListMarker are not the same text even though both start with
		/// &amp;dim.
		/// </summary>
		public static SymbolAtom DimMarker = (SymbolAtom)SymbolTable.getSymbol("&dim");
		public static SymbolAtom DimNewMarker = (SymbolAtom)SymbolTable.getSymbol("&dim-new");
		public static SymbolAtom DimArrayMarker = (SymbolAtom)SymbolTable.getSymbol("&dim-array");
		public static SymbolAtom Msgs = (SymbolAtom)SymbolTable.getSymbol("msgs");
		public static SymbolAtom LogEwi = (SymbolAtom)SymbolTable.getSymbol("logewi");
		public static SymbolAtom AdjustContext = (SymbolAtom)SymbolTable.getSymbol("adjust-context");
		public static SymbolAtom SetContext = (SymbolAtom)SymbolTable.getSymbol("setcontext");
		/// <summary>
		/// T1 passes the text t1. Like the other one- and two-letter field names in this class, it
		/// is bound only to the string shown.
		/// </summary>
		public static SymbolAtom T1 = (SymbolAtom)SymbolTable.getSymbol("t1");
		public static SymbolAtom GetContext = (SymbolAtom)SymbolTable.getSymbol("getcontext");
		public static SymbolAtom OriginalType = (SymbolAtom)SymbolTable.getSymbol("originaltype");
		public static SymbolAtom ArrayMarker = (SymbolAtom)SymbolTable.getSymbol("&array");
		public static SymbolAtom GetTypeClassFrame = (SymbolAtom)SymbolTable.getSymbol("gettypeclassframe");
		public static SymbolAtom SeqMarker = (SymbolAtom)SymbolTable.getSymbol("&seq");
		public static SymbolAtom Seq = (SymbolAtom)SymbolTable.getSymbol("seq");
		public static SymbolAtom Vars = (SymbolAtom)SymbolTable.getSymbol("vars");
		public static SymbolAtom ClassMarker = (SymbolAtom)SymbolTable.getSymbol("&class");
		public static SymbolAtom ClassType = (SymbolAtom)SymbolTable.getSymbol("classtype");
		/// <summary>
		/// VbAttributeMarker passes &amp;vb-attribute, while VbAttribute further down passes
		/// vb-attribute. VbPropMarker and VbObjectMarker follow the ampersand form. VbDeclaration,
		/// VbModifier, VbType and VbAccessModifier use the unprefixed form.
		/// </summary>
		public static SymbolAtom VbAttributeMarker = (SymbolAtom)SymbolTable.getSymbol("&vb-attribute");
		public static SymbolAtom Prev = (SymbolAtom)SymbolTable.getSymbol("prev");
		public static SymbolAtom Name1 = (SymbolAtom)SymbolTable.getSymbol("name1");
		public static SymbolAtom VbPropMarker = (SymbolAtom)SymbolTable.getSymbol("&vb-prop");
		public static SymbolAtom VbObjectMarker = (SymbolAtom)SymbolTable.getSymbol("&vb-object");
		public static SymbolAtom Skeleton = (SymbolAtom)SymbolTable.getSymbol("skeleton");
		public static SymbolAtom InternalExps = (SymbolAtom)SymbolTable.getSymbol("internalexps");
		public static SymbolAtom FileFunctor = (SymbolAtom)SymbolTable.getSymbol("filefunctor");
		public static SymbolAtom FileDecls = (SymbolAtom)SymbolTable.getSymbol("filedecls");
		/// <summary>
		/// The Change...DeclType fields pass texts ending in type, such as changetypedecltype and
		/// changesubdecltype. The shorter ChangeTypeDecl, ChangeSubDecl and ChangeEventDecl near
		/// the top, and ChangeVarDecl later, pass the same words without that ending. Each pair is
		/// two symbols, not one.
		/// </summary>
		public static SymbolAtom ChangeTypeDeclType = (SymbolAtom)SymbolTable.getSymbol("changetypedecltype");
		public static SymbolAtom ChangeEventDeclType = (SymbolAtom)SymbolTable.getSymbol("changeeventdecltype");
		public static SymbolAtom MemberCompleteName = (SymbolAtom)SymbolTable.getSymbol("membercompletename");
		public static SymbolAtom ChangePropType = (SymbolAtom)SymbolTable.getSymbol("changeproptype");
		public static SymbolAtom ChangeSubDeclType = (SymbolAtom)SymbolTable.getSymbol("changesubdecltype");
		/// <summary>
		/// SymbName passes symbname, which is a different text from SymbolNameKey's symb-name
		/// further down. The only difference is the hyphen.
		/// </summary>
		public static SymbolAtom SymbName = (SymbolAtom)SymbolTable.getSymbol("symbname");
		public static SymbolAtom PropPart = (SymbolAtom)SymbolTable.getSymbol("proppart");
		public static SymbolAtom ArgNames = (SymbolAtom)SymbolTable.getSymbol("argnames");
		public static SymbolAtom SolvedArgs = (SymbolAtom)SymbolTable.getSymbol("solvedargs");
		public static SymbolAtom SolvedArgType = (SymbolAtom)SymbolTable.getSymbol("solvedargtype");
		public static SymbolAtom PrevMsgs = (SymbolAtom)SymbolTable.getSymbol("prevmsgs");
		public static SymbolAtom ChangedType = (SymbolAtom)SymbolTable.getSymbol("changedtype");
		public static SymbolAtom VoidMarker = (SymbolAtom)SymbolTable.getSymbol("&void");
		public static SymbolAtom Nt = (SymbolAtom)SymbolTable.getSymbol("nt");
		public static SymbolAtom SubRet = (SymbolAtom)SymbolTable.getSymbol("subret");
		public static SymbolAtom IsBody = (SymbolAtom)SymbolTable.getSymbol("body?");
		public static SymbolAtom ChangedArgs = (SymbolAtom)SymbolTable.getSymbol("changedargs");
		public static SymbolAtom ArgDef = (SymbolAtom)SymbolTable.getSymbol("argdef");
		/// <summary>
		/// Argument marker texts: &amp;arg here, &amp;void-arg in VoidArgMarker,
		/// &amp;arg-paramarray in ParamArrayArgMarker and &amp;arg-list in ArgListMarker. The plain
		/// texts arg-name, argnames, argdef and args are separate symbols in their own fields.
		/// </summary>
		public static SymbolAtom ArgMarker = (SymbolAtom)SymbolTable.getSymbol("&arg");
		public static SymbolAtom TLang = (SymbolAtom)SymbolTable.getSymbol("tlang");
		public static SymbolAtom ByValMarker = (SymbolAtom)SymbolTable.getSymbol("&byval");
		public static SymbolAtom TType = (SymbolAtom)SymbolTable.getSymbol("ttype");
		public static SymbolAtom DefaultValue = (SymbolAtom)SymbolTable.getSymbol("default-value");
		/// <summary>
		/// VariantMarker passes &amp;variant, the ampersand counterpart of VariantKeyword's
		/// :variant.
		/// </summary>
		public static SymbolAtom VariantMarker = (SymbolAtom)SymbolTable.getSymbol("&variant");
		public static SymbolAtom IsByVal = (SymbolAtom)SymbolTable.getSymbol("byval?");
		public static SymbolAtom IsOptional = (SymbolAtom)SymbolTable.getSymbol("optional?");
		public static SymbolAtom VoidArgMarker = (SymbolAtom)SymbolTable.getSymbol("&void-arg");
		public static SymbolAtom SubArg = (SymbolAtom)SymbolTable.getSymbol("subarg");
		public static SymbolAtom ParamArrayArgMarker = (SymbolAtom)SymbolTable.getSymbol("&arg-paramarray");
		public static SymbolAtom Clone = (SymbolAtom)SymbolTable.getSymbol("clone");
		public static SymbolAtom ChangedStatements = (SymbolAtom)SymbolTable.getSymbol("changedstatements");
		public static SymbolAtom Body = (SymbolAtom)SymbolTable.getSymbol("body");
		public static SymbolAtom TmpNewVarDecls = (SymbolAtom)SymbolTable.getSymbol("tmpnewvardecls");
		public static SymbolAtom ResultSymbName = (SymbolAtom)SymbolTable.getSymbol("resultsymbname");
		public static SymbolAtom SubBodyVars = (SymbolAtom)SymbolTable.getSymbol("subbodyvars");
		public static SymbolAtom OrigFunc = (SymbolAtom)SymbolTable.getSymbol("origfunc");
		public static SymbolAtom Attributes = (SymbolAtom)SymbolTable.getSymbol("attributes");
		public static SymbolAtom IsDefault = (SymbolAtom)SymbolTable.getSymbol("default?");
		/// <summary>
		/// Property texts exist in four shapes. There are the markers &amp;prop-let, &amp;prop-set
		/// and &amp;prop-get here, the prefixes proplet-prefix, propset-prefix and propget-prefix
		/// in the PropLetPrefix group, and the predicates typerisaproplet?, typerisapropset? and
		/// typerisapropget? in the IsTyperProp group. DefaultPropMarker adds &amp;default-prop.
		/// </summary>
		public static SymbolAtom PropLetMarker = (SymbolAtom)SymbolTable.getSymbol("&prop-let");
		public static SymbolAtom PropSetMarker = (SymbolAtom)SymbolTable.getSymbol("&prop-set");
		public static SymbolAtom PropGetMarker = (SymbolAtom)SymbolTable.getSymbol("&prop-get");
		public static SymbolAtom VbAttribute = (SymbolAtom)SymbolTable.getSymbol("vb-attribute");
		public static SymbolAtom DefaultPropMarker = (SymbolAtom)SymbolTable.getSymbol("&default-prop");
		public static SymbolAtom GetMsgs = (SymbolAtom)SymbolTable.getSymbol("get-msgs");
		public static SymbolAtom ChangedElements = (SymbolAtom)SymbolTable.getSymbol("changedelements");
		public static SymbolAtom Dims = (SymbolAtom)SymbolTable.getSymbol("dims");
		public static SymbolAtom TypeDeclMarker = (SymbolAtom)SymbolTable.getSymbol("&type-decl");
		public static SymbolAtom Elems = (SymbolAtom)SymbolTable.getSymbol("elems");
		public static SymbolAtom FunctionMarker = (SymbolAtom)SymbolTable.getSymbol("&function");
		public static SymbolAtom VbDeclaration = (SymbolAtom)SymbolTable.getSymbol("vb-declaration");
		public static SymbolAtom Statements = (SymbolAtom)SymbolTable.getSymbol("statements");
		public static SymbolAtom EventDeclMarker = (SymbolAtom)SymbolTable.getSymbol("&event-decl");
		public static SymbolAtom VbModifier = (SymbolAtom)SymbolTable.getSymbol("vb-modifier");
		public static SymbolAtom Params = (SymbolAtom)SymbolTable.getSymbol("params");
		public static SymbolAtom IsType = (SymbolAtom)SymbolTable.getSymbol("type?");
		public static SymbolAtom SubDeclMarker = (SymbolAtom)SymbolTable.getSymbol("&sub-decl");
		public static SymbolAtom LabelStatements = (SymbolAtom)SymbolTable.getSymbol("label-statements");
		public static SymbolAtom Srch = (SymbolAtom)SymbolTable.getSymbol("srch");
		public static SymbolAtom RestDims = (SymbolAtom)SymbolTable.getSymbol("restdims");
		public static SymbolAtom PrevDim = (SymbolAtom)SymbolTable.getSymbol("prevdim");
		public static SymbolAtom RestDim = (SymbolAtom)SymbolTable.getSymbol("restdim");
		/// <summary>
		/// ConstDeclMarker passes &amp;const-decl. The other declaration markers are
		/// &amp;type-decl, &amp;event-decl and &amp;sub-decl, each in its own field declared
		/// nearby.
		/// </summary>
		public static SymbolAtom ConstDeclMarker = (SymbolAtom)SymbolTable.getSymbol("&const-decl");
		public static SymbolAtom IsDimDecl = (SymbolAtom)SymbolTable.getSymbol("isdimdecl?");
		public static SymbolAtom Decl = (SymbolAtom)SymbolTable.getSymbol("decl");
		public static SymbolAtom IsNew = (SymbolAtom)SymbolTable.getSymbol("new?");
		public static SymbolAtom ArraySize = (SymbolAtom)SymbolTable.getSymbol("array-size");
		public static SymbolAtom CorrectedDecl = (SymbolAtom)SymbolTable.getSymbol("correcteddecl");
		public static SymbolAtom WithEventsMarker = (SymbolAtom)SymbolTable.getSymbol("&with-events");
		public static SymbolAtom IsWithEvents = (SymbolAtom)SymbolTable.getSymbol("with-events?");
		public static SymbolAtom NewVarMarker = (SymbolAtom)SymbolTable.getSymbol("&new-var");
		public static SymbolAtom VbType = (SymbolAtom)SymbolTable.getSymbol("vb-type");
		public static SymbolAtom HasType = (SymbolAtom)SymbolTable.getSymbol("hastype?");
		public static SymbolAtom DeclType = (SymbolAtom)SymbolTable.getSymbol("decltype");
		public static SymbolAtom DeclName = (SymbolAtom)SymbolTable.getSymbol("declname");
		/// <summary>
		/// IntegerMarker passes &amp;integer and LongMarker passes &amp;long. They are distinct
		/// from IntegerKeyword's :integer and IntegerTypeName's $integer, and from LongKeyword's
		/// :long and LongTypeName's $long.
		/// </summary>
		public static SymbolAtom IntegerMarker = (SymbolAtom)SymbolTable.getSymbol("&integer");
		public static SymbolAtom LongMarker = (SymbolAtom)SymbolTable.getSymbol("&long");
		public static SymbolAtom RemoveVirtual = (SymbolAtom)SymbolTable.getSymbol("remove-virtual");
		public static SymbolAtom ParamsV = (SymbolAtom)SymbolTable.getSymbol("paramsv");
		/// <summary>
		/// TipoCorreccion passes tipocorreccion and Tipo later passes tipo. Both names are used
		/// exactly as written in the string.
		/// </summary>
		public static SymbolAtom TipoCorreccion = (SymbolAtom)SymbolTable.getSymbol("tipocorreccion");
		/// <summary>
		/// Five texts share the logm- prefix. The first is logm-get-num, and the other four begin
		/// logm-typer-. LogmScalarToArray passes logm-typer-scalar-to-array, which differs from
		/// ScalarToArray's scalar-to-array further down.
		/// </summary>
		public static SymbolAtom LogmGetNum = (SymbolAtom)SymbolTable.getSymbol("logm-get-num");
		public static SymbolAtom LogmVarCorrection = (SymbolAtom)SymbolTable.getSymbol("logm-typer-var-correction");
		public static SymbolAtom LogmSubargCorrection = (SymbolAtom)SymbolTable.getSymbol("logm-typer-subarg-correction");
		public static SymbolAtom LogmSubretCorrection = (SymbolAtom)SymbolTable.getSymbol("logm-typer-subret-correction");
		public static SymbolAtom LogmScalarToArray = (SymbolAtom)SymbolTable.getSymbol("logm-typer-scalar-to-array");
		public static SymbolAtom RemMarker = (SymbolAtom)SymbolTable.getSymbol("&rem");
		public static SymbolAtom CorrectorMarker = (SymbolAtom)SymbolTable.getSymbol("&corrector");
		public static SymbolAtom CorrectorVbNumericType = (SymbolAtom)SymbolTable.getSymbol("corrector-vb-numeric-type");
		public static SymbolAtom TyperCorrector = (SymbolAtom)SymbolTable.getSymbol("*typer-corrector*");
		public static SymbolAtom TyperApi = (SymbolAtom)SymbolTable.getSymbol("*typerapi*");
		public static SymbolAtom CommandLineArguments = (SymbolAtom)SymbolTable.getSymbol("*command-line-arguments*");
		public static SymbolAtom TypeCorrector = (SymbolAtom)SymbolTable.getSymbol("typecorrector");
		/// <summary>
		/// List passes list and ListStar passes list*. Several nearby texts match standard Scheme
		/// procedure names, such as car, cdr, eval, load, write, vector, equal?, null?,
		/// string-append and call-with-output-file. Each is still just the symbol getSymbol returns
		/// for that string.
		/// </summary>
		public static SymbolAtom List = (SymbolAtom)SymbolTable.getSymbol("list");
		public static SymbolAtom IsAccess = (SymbolAtom)SymbolTable.getSymbol("access?");
		public static SymbolAtom VbAccessModifier = (SymbolAtom)SymbolTable.getSymbol("vb-access-modifier");
		public static SymbolAtom StringAppend = (SymbolAtom)SymbolTable.getSymbol("string-append");
		public static SymbolAtom IsNull = (SymbolAtom)SymbolTable.getSymbol("null?");
		public static SymbolAtom SetModules = (SymbolAtom)SymbolTable.getSymbol("setmodules");
		public static SymbolAtom IntegerTypeName = (SymbolAtom)SymbolTable.getSymbol("$integer");
		public static SymbolAtom StaticRetType = (SymbolAtom)SymbolTable.getSymbol("staticrettype");
		public static SymbolAtom VoidTypeName = (SymbolAtom)SymbolTable.getSymbol("$void");
		public static SymbolAtom GenerateAstDim = (SymbolAtom)SymbolTable.getSymbol("generateastdim");
		public static SymbolAtom NewType = (SymbolAtom)SymbolTable.getSymbol("newtype");
		public static SymbolAtom StringSymbol = (SymbolAtom)SymbolTable.getSymbol("string");
		/// <summary>
		/// Operator texts: :+ in PlusKeyword, and the unprefixed +, -, &lt; and ^ in PlusOp,
		/// MinusOp, LessOp and PowerOp. PlusKeyword and PlusOp are two different texts.
		/// </summary>
		public static SymbolAtom PlusKeyword = (SymbolAtom)SymbolTable.getSymbol(":+");
		public static SymbolAtom IsStringAndArray = (SymbolAtom)SymbolTable.getSymbol("isstringandarray?");
		public static SymbolAtom Exp = (SymbolAtom)SymbolTable.getSymbol("exp");
		public static SymbolAtom TypePrio = (SymbolAtom)SymbolTable.getSymbol("typeprio");
		public static SymbolAtom OptionalMarker = (SymbolAtom)SymbolTable.getSymbol("&optional");
		/// <summary>
		/// GetStr passes getstr, while GetStrText passes get-str. The names look interchangeable,
		/// but the texts differ by a hyphen.
		/// </summary>
		public static SymbolAtom GetStr = (SymbolAtom)SymbolTable.getSymbol("getstr");
		public static SymbolAtom Car = (SymbolAtom)SymbolTable.getSymbol("car");
		public static SymbolAtom Source = (SymbolAtom)SymbolTable.getSymbol("source");
		public static SymbolAtom ScalarToArray = (SymbolAtom)SymbolTable.getSymbol("scalar-to-array");
		public static SymbolAtom NextT = (SymbolAtom)SymbolTable.getSymbol("nextt");
		public static SymbolAtom IsDefaultValue = (SymbolAtom)SymbolTable.getSymbol("default-value?");
		public static SymbolAtom DimListMarker = (SymbolAtom)SymbolTable.getSymbol("&dim-list");
		public static SymbolAtom SetFile = (SymbolAtom)SymbolTable.getSymbol("setfile");
		public static SymbolAtom Value = (SymbolAtom)SymbolTable.getSymbol("value");
		public static SymbolAtom GetCurrentTable = (SymbolAtom)SymbolTable.getSymbol("get-current-table");
		public static SymbolAtom Declarations = (SymbolAtom)SymbolTable.getSymbol("declarations");
		public static SymbolAtom GetStrength = (SymbolAtom)SymbolTable.getSymbol("getstrength");
		public static SymbolAtom PlusOp = (SymbolAtom)SymbolTable.getSymbol("+");
		public static SymbolAtom TypeDeclInfo = (SymbolAtom)SymbolTable.getSymbol("*type-decl-info*");
		public static SymbolAtom CallWithOutputFile = (SymbolAtom)SymbolTable.getSymbol("call-with-output-file");
		public static SymbolAtom Write = (SymbolAtom)SymbolTable.getSymbol("write");
		public static SymbolAtom MinusOp = (SymbolAtom)SymbolTable.getSymbol("-");
		public static SymbolAtom LessOp = (SymbolAtom)SymbolTable.getSymbol("<");
		public static SymbolAtom Load = (SymbolAtom)SymbolTable.getSymbol("load");
		/// <summary>
		/// The colon-prefixed texts :number, :ulong, :date, :uint32, :uinteger, :decimal, :nothing
		/// and :object form a block here. More of the same form, such as :double, :integer,
		/// :string, :byte, :long, :currency and :single, appear further down.
		/// </summary>
		public static SymbolAtom NumberKeyword = (SymbolAtom)SymbolTable.getSymbol(":number");
		public static SymbolAtom UlongKeyword = (SymbolAtom)SymbolTable.getSymbol(":ulong");
		public static SymbolAtom DateKeyword = (SymbolAtom)SymbolTable.getSymbol(":date");
		public static SymbolAtom Uint32Keyword = (SymbolAtom)SymbolTable.getSymbol(":uint32");
		public static SymbolAtom UintegerKeyword = (SymbolAtom)SymbolTable.getSymbol(":uinteger");
		public static SymbolAtom DecimalKeyword = (SymbolAtom)SymbolTable.getSymbol(":decimal");
		public static SymbolAtom NothingKeyword = (SymbolAtom)SymbolTable.getSymbol(":nothing");
		public static SymbolAtom ObjectKeyword = (SymbolAtom)SymbolTable.getSymbol(":object");
		/// <summary>
		/// Segment texts are segment-first, segment-rest, empty-segment?, segment-length,
		/// segment-flatten, append-segment, segment-ref, map-segment, segment-iterate,
		/// segment-minus, segment, segment-includes?, cons-segment and string-&gt;segment. They are
		/// spread across the following declarations rather than kept together.
		/// </summary>
		public static SymbolAtom SegmentFirst = (SymbolAtom)SymbolTable.getSymbol("segment-first");
		public static SymbolAtom SegmentRest = (SymbolAtom)SymbolTable.getSymbol("segment-rest");
		public static SymbolAtom IsEmptySegment = (SymbolAtom)SymbolTable.getSymbol("empty-segment?");
		public static SymbolAtom SegmentLength = (SymbolAtom)SymbolTable.getSymbol("segment-length");
		public static SymbolAtom GivenArgs = (SymbolAtom)SymbolTable.getSymbol("givenargs");
		public static SymbolAtom SegmentFlatten = (SymbolAtom)SymbolTable.getSymbol("segment-flatten");
		public static SymbolAtom AppendSegment = (SymbolAtom)SymbolTable.getSymbol("append-segment");
		public static SymbolAtom SegmentRef = (SymbolAtom)SymbolTable.getSymbol("segment-ref");
		public static SymbolAtom MapSegment = (SymbolAtom)SymbolTable.getSymbol("map-segment");
		public static SymbolAtom RemoveProject = (SymbolAtom)SymbolTable.getSymbol("remove-project");
		public static SymbolAtom GetVVal = (SymbolAtom)SymbolTable.getSymbol("getvval");
		public static SymbolAtom SegmentIterate = (SymbolAtom)SymbolTable.getSymbol("segment-iterate");
		public static SymbolAtom TypePriorities = (SymbolAtom)SymbolTable.getSymbol("typepriorities");
		public static SymbolAtom ObjectMarker = (SymbolAtom)SymbolTable.getSymbol("&object");
		public static SymbolAtom SegmentMinus = (SymbolAtom)SymbolTable.getSymbol("segment-minus");
		public static SymbolAtom IsProcessingSkeleton = (SymbolAtom)SymbolTable.getSymbol("processingskeleton?");
		public static SymbolAtom Segment = (SymbolAtom)SymbolTable.getSymbol("segment");
		public static SymbolAtom ChangeVarDecl = (SymbolAtom)SymbolTable.getSymbol("changevardecl");
		public static SymbolAtom SegmentIncludes = (SymbolAtom)SymbolTable.getSymbol("segment-includes?");
		public static SymbolAtom ArgName = (SymbolAtom)SymbolTable.getSymbol("arg-name");
		public static SymbolAtom SourceDir = (SymbolAtom)SymbolTable.getSymbol("sourcedir");
		public static SymbolAtom ListStar = (SymbolAtom)SymbolTable.getSymbol("list*");
		public static SymbolAtom ConsSegment = (SymbolAtom)SymbolTable.getSymbol("cons-segment");
		public static SymbolAtom ArrayTypeName = (SymbolAtom)SymbolTable.getSymbol("$array");
		public static SymbolAtom R1 = (SymbolAtom)SymbolTable.getSymbol("r1");
		public static SymbolAtom SystemEnvironment = (SymbolAtom)SymbolTable.getSymbol("system-environment");
		public static SymbolAtom BuildSum = (SymbolAtom)SymbolTable.getSymbol("buildsum");
		public static SymbolAtom Obj = (SymbolAtom)SymbolTable.getSymbol("obj");
		public static SymbolAtom Eval = (SymbolAtom)SymbolTable.getSymbol("eval");
		public static SymbolAtom Cdr = (SymbolAtom)SymbolTable.getSymbol("cdr");
		/// <summary>
		/// The plus sign is part of the text for the st+ group: st+set-param-type,
		/// st+get-function-type, st+set-function-type, st+set-symbol-type and st+get-symbol-type.
		/// St alone passes st, which is a different text.
		/// </summary>
		public static SymbolAtom StSetParamType = (SymbolAtom)SymbolTable.getSymbol("st+set-param-type");
		public static SymbolAtom SetRecordTypes = (SymbolAtom)SymbolTable.getSymbol("setrecordtypes");
		public static SymbolAtom Exps = (SymbolAtom)SymbolTable.getSymbol("exps");
		public static SymbolAtom Elem = (SymbolAtom)SymbolTable.getSymbol("elem");
		/// <summary>
		/// Hash texts include makehash, makehash-equal, puthash, gethash, maphash, hash,
		/// hashinitial and hashinitialframe-of. MakeHash and MakeHashEqual are separate calls.
		/// </summary>
		public static SymbolAtom MakeHash = (SymbolAtom)SymbolTable.getSymbol("makehash");
		public static SymbolAtom StaticKeyword = (SymbolAtom)SymbolTable.getSymbol("static");
		public static SymbolAtom PutHash = (SymbolAtom)SymbolTable.getSymbol("puthash");
		public static SymbolAtom GetHash = (SymbolAtom)SymbolTable.getSymbol("gethash");
		public static SymbolAtom SymbDeclsToIgnore = (SymbolAtom)SymbolTable.getSymbol("symbdeclstoignore");
		public static SymbolAtom GetAllSameStrength = (SymbolAtom)SymbolTable.getSymbol("getallsamestrength");
		public static SymbolAtom MakeHashEqual = (SymbolAtom)SymbolTable.getSymbol("makehash-equal");
		public static SymbolAtom MapHash = (SymbolAtom)SymbolTable.getSymbol("maphash");
		public static SymbolAtom PowerOp = (SymbolAtom)SymbolTable.getSymbol("^");
		public static SymbolAtom ExtendsMarker = (SymbolAtom)SymbolTable.getSymbol("&extends");
		public static SymbolAtom IsConcrete = (SymbolAtom)SymbolTable.getSymbol("concrete?");
		public static SymbolAtom RsUpdateStatus = (SymbolAtom)SymbolTable.getSymbol("rs-update-status");
		public static SymbolAtom Vector = (SymbolAtom)SymbolTable.getSymbol("vector");
		public static SymbolAtom StringTypeName = (SymbolAtom)SymbolTable.getSymbol("$string");
		public static SymbolAtom Modifiers = (SymbolAtom)SymbolTable.getSymbol("modifiers");
		public static SymbolAtom IsEqual = (SymbolAtom)SymbolTable.getSymbol("equal?");
		public static SymbolAtom MyEnvM = (SymbolAtom)SymbolTable.getSymbol("myenvm");
		public static SymbolAtom Init = (SymbolAtom)SymbolTable.getSymbol("init");
		public static SymbolAtom St = (SymbolAtom)SymbolTable.getSymbol("st");
		public static SymbolAtom PropGetPrefix = (SymbolAtom)SymbolTable.getSymbol("propget-prefix");
		public static SymbolAtom PropSetPrefix = (SymbolAtom)SymbolTable.getSymbol("propset-prefix");
		public static SymbolAtom PropLetPrefix = (SymbolAtom)SymbolTable.getSymbol("proplet-prefix");
		/// <summary>
		/// Fields ending in Atom mostly hold a one-letter text, for example XAtom for x, TAtom for
		/// t and DAtom for d. GetAtom breaks that rule by passing get.
		/// </summary>
		public static SymbolAtom Tipo = (SymbolAtom)SymbolTable.getSymbol("tipo");
		public static SymbolAtom XAtom = (SymbolAtom)SymbolTable.getSymbol("x");
		public static SymbolAtom IdTypeName = (SymbolAtom)SymbolTable.getSymbol("$id");
		public static SymbolAtom Symb = (SymbolAtom)SymbolTable.getSymbol("symb");
		public static SymbolAtom TAtom = (SymbolAtom)SymbolTable.getSymbol("t");
		public static SymbolAtom FName = (SymbolAtom)SymbolTable.getSymbol("fname");
		public static SymbolAtom CallXOperator = (SymbolAtom)SymbolTable.getSymbol("callxoperator");
		public static SymbolAtom IdName = (SymbolAtom)SymbolTable.getSymbol("idname");
		public static SymbolAtom DAtom = (SymbolAtom)SymbolTable.getSymbol("d");
		/// <summary>
		/// TypeName passes type-name with no dollar sign, unlike the other fields ending in
		/// TypeName.
		/// </summary>
		public static SymbolAtom TypeName = (SymbolAtom)SymbolTable.getSymbol("type-name");
		public static SymbolAtom IsExternalUserClass = (SymbolAtom)SymbolTable.getSymbol("external-isuserclass?");
		public static SymbolAtom Project = (SymbolAtom)SymbolTable.getSymbol("project");
		public static SymbolAtom SourceFiles = (SymbolAtom)SymbolTable.getSymbol("sourcefiles");
		public static SymbolAtom TmpDir = (SymbolAtom)SymbolTable.getSymbol("tmpdir");
		public static SymbolAtom ProjectName = (SymbolAtom)SymbolTable.getSymbol("projectname");
		public static SymbolAtom StVar = (SymbolAtom)SymbolTable.getSymbol("*st*");
		/// <summary>
		/// Filename passes filename, while FileName passes file-name. The two C# names differ only
		/// in letter case, so a slip in capitalization compiles and silently picks the other
		/// symbol. FName (fname), File (file) and FileNames (*file-names*) are further distinct
		/// texts.
		/// </summary>
		public static SymbolAtom Filename = (SymbolAtom)SymbolTable.getSymbol("filename");
		public static SymbolAtom NAtom = (SymbolAtom)SymbolTable.getSymbol("n");
		public static SymbolAtom SAtom = (SymbolAtom)SymbolTable.getSymbol("s");
		public static SymbolAtom KAtom = (SymbolAtom)SymbolTable.getSymbol("k");
		/// <summary>
		/// ToCorrectSymbolTable passes tocorrectsymboltable. CorrectSymbolTable passes
		/// correctsymboltable and ToCorrect passes tocorrect, so the three texts overlap as words
		/// but are three different strings.
		/// </summary>
		public static SymbolAtom ToCorrectSymbolTable = (SymbolAtom)SymbolTable.getSymbol("tocorrectsymboltable");
		public static SymbolAtom TString = (SymbolAtom)SymbolTable.getSymbol("tstring");
		public static SymbolAtom S1 = (SymbolAtom)SymbolTable.getSymbol("s1");
		public static SymbolAtom GAtom = (SymbolAtom)SymbolTable.getSymbol("g");
		public static SymbolAtom FAtom = (SymbolAtom)SymbolTable.getSymbol("f");
		public static SymbolAtom PhpPrjName = (SymbolAtom)SymbolTable.getSymbol("phpprjname");
		public static SymbolAtom UnresolvedTypeName = (SymbolAtom)SymbolTable.getSymbol("$unresolved");
		public static SymbolAtom Result = (SymbolAtom)SymbolTable.getSymbol("result");
		public static SymbolAtom Name = (SymbolAtom)SymbolTable.getSymbol("name");
		public static SymbolAtom File = (SymbolAtom)SymbolTable.getSymbol("file");
		public static SymbolAtom Hash = (SymbolAtom)SymbolTable.getSymbol("hash");
		public static SymbolAtom GetRightSide = (SymbolAtom)SymbolTable.getSymbol("get-right-side");
		public static SymbolAtom ListModuleNames = (SymbolAtom)SymbolTable.getSymbol("*list-module-names*");
		public static SymbolAtom StringToSegment = (SymbolAtom)SymbolTable.getSymbol("string->segment");
		public static SymbolAtom RemoveVal = (SymbolAtom)SymbolTable.getSymbol("remove-val");
		public static SymbolAtom RenamesToMarker = (SymbolAtom)SymbolTable.getSymbol("&renames-to");
		public static SymbolAtom Pair = (SymbolAtom)SymbolTable.getSymbol("pair");
		public static SymbolAtom S2 = (SymbolAtom)SymbolTable.getSymbol("s2");
		public static SymbolAtom IsRenames = (SymbolAtom)SymbolTable.getSymbol("renames?");
		public static SymbolAtom EPair = (SymbolAtom)SymbolTable.getSymbol("epair");
		public static SymbolAtom Rest = (SymbolAtom)SymbolTable.getSymbol("rest");
		public static SymbolAtom YAtom = (SymbolAtom)SymbolTable.getSymbol("y");
		public static SymbolAtom IdMarker = (SymbolAtom)SymbolTable.getSymbol("&id");
		/// <summary>
		/// More colon-prefixed texts: :double here, then :integer, :string, :byte, :long, :currency
		/// and :single below. DoubleValueKeyword's :double-value is a different text from :double.
		/// </summary>
		public static SymbolAtom DoubleKeyword = (SymbolAtom)SymbolTable.getSymbol(":double");
		public static SymbolAtom SetStrength = (SymbolAtom)SymbolTable.getSymbol("setstrength");
		public static SymbolAtom AAtom = (SymbolAtom)SymbolTable.getSymbol("a");
		public static SymbolAtom IntegerKeyword = (SymbolAtom)SymbolTable.getSymbol(":integer");
		public static SymbolAtom BAtom = (SymbolAtom)SymbolTable.getSymbol("b");
		public static SymbolAtom TyperHighestNumericType = (SymbolAtom)SymbolTable.getSymbol("typer-highest-numeric-type");
		public static SymbolAtom Deref = (SymbolAtom)SymbolTable.getSymbol("deref");
		public static SymbolAtom TyperMarker = (SymbolAtom)SymbolTable.getSymbol("&typer");
		public static SymbolAtom StringKeyword = (SymbolAtom)SymbolTable.getSymbol(":string");
		public static SymbolAtom Strength = (SymbolAtom)SymbolTable.getSymbol("strength");
		public static SymbolAtom TypeSymbol = (SymbolAtom)SymbolTable.getSymbol("type");
		public static SymbolAtom ByteKeyword = (SymbolAtom)SymbolTable.getSymbol(":byte");
		public static SymbolAtom LongKeyword = (SymbolAtom)SymbolTable.getSymbol(":long");
		public static SymbolAtom CurrencyKeyword = (SymbolAtom)SymbolTable.getSymbol(":currency");
		public static SymbolAtom SingleKeyword = (SymbolAtom)SymbolTable.getSymbol(":single");
		public static SymbolAtom ArgListMarker = (SymbolAtom)SymbolTable.getSymbol("&arg-list");
		/// <summary>
		/// TyperProjectScope passes *typer-project-scope*, with asterisks.
		/// TyperProjectScopeFullOwner, near the top, passes typer-project-scope-fullowner, with no
		/// asterisks.
		/// </summary>
		public static SymbolAtom TyperProjectScope = (SymbolAtom)SymbolTable.getSymbol("*typer-project-scope*");
		public static SymbolAtom Val = (SymbolAtom)SymbolTable.getSymbol("val");
		public static SymbolAtom RemTyperMarker = (SymbolAtom)SymbolTable.getSymbol("&remtyper");
		/// <summary>
		/// The IsTyperProp group passes typerisaprop?, typerisaproplet?, typerisapropget? and
		/// typerisapropset?. Note that each field name leaves out the isa that appears in its text.
		/// </summary>
		public static SymbolAtom IsTyperProp = (SymbolAtom)SymbolTable.getSymbol("typerisaprop?");
		public static SymbolAtom IsTyperPropLet = (SymbolAtom)SymbolTable.getSymbol("typerisaproplet?");
		public static SymbolAtom ProcessFile = (SymbolAtom)SymbolTable.getSymbol("processfile");
		public static SymbolAtom IsTyperPropGet = (SymbolAtom)SymbolTable.getSymbol("typerisapropget?");
		public static SymbolAtom FileNames = (SymbolAtom)SymbolTable.getSymbol("*file-names*");
		public static SymbolAtom IsTyperPropSet = (SymbolAtom)SymbolTable.getSymbol("typerisapropset?");
		public static SymbolAtom VAtom = (SymbolAtom)SymbolTable.getSymbol("v");
		public static SymbolAtom Args = (SymbolAtom)SymbolTable.getSymbol("args");
		public static SymbolAtom TyperEnv = (SymbolAtom)SymbolTable.getSymbol("typerenv");
		public static SymbolAtom ClassKeyword = (SymbolAtom)SymbolTable.getSymbol(":class");
		public static SymbolAtom GetStrText = (SymbolAtom)SymbolTable.getSymbol("get-str");
		public static SymbolAtom RestKeyword = (SymbolAtom)SymbolTable.getSymbol(":rest");
		public static SymbolAtom ArrowKeyword = (SymbolAtom)SymbolTable.getSymbol(":-->");
		public static SymbolAtom RAtom = (SymbolAtom)SymbolTable.getSymbol("r");
		public static SymbolAtom ArrayKeyword = (SymbolAtom)SymbolTable.getSymbol(":array");
		public static SymbolAtom EAtom = (SymbolAtom)SymbolTable.getSymbol("e");
		/// <summary>
		/// CurrentFile, CurrentAst and CurrentSkeleton pass currentfile, currentast and
		/// currentskeleton. The similar CorrectAst and CorrectSkeleton at the top, and the plain
		/// Skeleton, are distinct texts.
		/// </summary>
		public static SymbolAtom CurrentFile = (SymbolAtom)SymbolTable.getSymbol("currentfile");
		public static SymbolAtom CurrentAst = (SymbolAtom)SymbolTable.getSymbol("currentast");
		public static SymbolAtom CurrentSkeleton = (SymbolAtom)SymbolTable.getSymbol("currentskeleton");
		public static SymbolAtom DoubleValueKeyword = (SymbolAtom)SymbolTable.getSymbol(":double-value");
		/// <summary>
		/// Environment-related texts are parentenv, penv, tenv, typerenv and myenvm, each in its
		/// own field.
		/// </summary>
		public static SymbolAtom ParentEnv = (SymbolAtom)SymbolTable.getSymbol("parentenv");
		public static SymbolAtom Mod = (SymbolAtom)SymbolTable.getSymbol("mod");
		public static SymbolAtom TypeMarker = (SymbolAtom)SymbolTable.getSymbol("&type");
		public static SymbolAtom IsProcessingEvents = (SymbolAtom)SymbolTable.getSymbol("processingevents?");
		public static SymbolAtom IsLastTypeArray = (SymbolAtom)SymbolTable.getSymbol("islasttypearray?");
		public static SymbolAtom IsLastTypeInstance = (SymbolAtom)SymbolTable.getSymbol("islasttypeinstance?");
		public static SymbolAtom ExtSymbTable = (SymbolAtom)SymbolTable.getSymbol("extsymbtable");
		public static SymbolAtom IsLastTypeArrow = (SymbolAtom)SymbolTable.getSymbol("islasttypearrow?");
		public static SymbolAtom NewVarDecls = (SymbolAtom)SymbolTable.getSymbol("newvardecls");
		public static SymbolAtom CurrentModuleName = (SymbolAtom)SymbolTable.getSymbol("currentmodulename");
		public static SymbolAtom Modules = (SymbolAtom)SymbolTable.getSymbol("modules");
		public static SymbolAtom RecordTypes = (SymbolAtom)SymbolTable.getSymbol("recordtypes");
		public static SymbolAtom SymbolWord = (SymbolAtom)SymbolTable.getSymbol("symbol");
		public static SymbolAtom HashInitial = (SymbolAtom)SymbolTable.getSymbol("hashinitial");
		public static SymbolAtom CurrExternalTable = (SymbolAtom)SymbolTable.getSymbol("curr-external-table");
		/// <summary>
		/// VarKeyword passes var with no colon, just as StaticKeyword passes static. So these two
		/// Keyword fields do not follow the colon form.
		/// </summary>
		public static SymbolAtom VarKeyword = (SymbolAtom)SymbolTable.getSymbol("var");
		public static SymbolAtom TmpDirArg = (SymbolAtom)SymbolTable.getSymbol("tmpdirarg");
		public static SymbolAtom SourceFilesArg = (SymbolAtom)SymbolTable.getSymbol("sourcefilesarg");
		public static SymbolAtom PEnv = (SymbolAtom)SymbolTable.getSymbol("penv");
		public static SymbolAtom TEnv = (SymbolAtom)SymbolTable.getSymbol("tenv");
		public static SymbolAtom TyperUtils = (SymbolAtom)SymbolTable.getSymbol("*typer-utils*");
		public static SymbolAtom SetSymbol = (SymbolAtom)SymbolTable.getSymbol("setsymbol");
		/// <summary>
		/// ArrowStar passes &lt;-*, ArrowKeyword passes :--&gt; and ToSeg passes -&gt;seg. These
		/// are three unrelated texts that each contain an arrow shape.
		/// </summary>
		public static SymbolAtom ArrowStar = (SymbolAtom)SymbolTable.getSymbol("<-*");
		public static SymbolAtom Sym = (SymbolAtom)SymbolTable.getSymbol("sym");
		public static SymbolAtom AddSymbol = (SymbolAtom)SymbolTable.getSymbol("addsymbol");
		public static SymbolAtom RemoveSymbol = (SymbolAtom)SymbolTable.getSymbol("removesymbol");
		public static SymbolAtom SSeg = (SymbolAtom)SymbolTable.getSymbol("sseg");
		public static SymbolAtom ToSeg = (SymbolAtom)SymbolTable.getSymbol("->seg");
		public static SymbolAtom InstanceKeyword = (SymbolAtom)SymbolTable.getSymbol(":instance");
		public static SymbolAtom IsChangedByTyper = (SymbolAtom)SymbolTable.getSymbol("changebytyper?");
		public static SymbolAtom RefV = (SymbolAtom)SymbolTable.getSymbol("refv");
		public static SymbolAtom HashInitialFrameOf = (SymbolAtom)SymbolTable.getSymbol("hashinitialframe-of");
		public static SymbolAtom FrameOf = (SymbolAtom)SymbolTable.getSymbol("frame-of");
		public static SymbolAtom BangKeyword = (SymbolAtom)SymbolTable.getSymbol(":!");
		public static SymbolAtom ToCorrect = (SymbolAtom)SymbolTable.getSymbol("tocorrect");
		public static SymbolAtom CAtom = (SymbolAtom)SymbolTable.getSymbol("c");
		public static SymbolAtom IAtom = (SymbolAtom)SymbolTable.getSymbol("i");
		public static SymbolAtom CorrectSymbolTable = (SymbolAtom)SymbolTable.getSymbol("correctsymboltable");
		/// <summary>
		/// SegLength passes seg-lenght and ArgsLength passes args-lenght, spelled exactly as shown.
		/// Any lookup of these symbols by text has to match that spelling. SegLength is not the
		/// same text as SegmentLength's segment-length.
		/// </summary>
		public static SymbolAtom SegLength = (SymbolAtom)SymbolTable.getSymbol("seg-lenght");
		public static SymbolAtom CorrectSymbTableElem = (SymbolAtom)SymbolTable.getSymbol("correctsymbtableelem");
		/// <summary>
		/// The symb-cat- prefix covers symb-cat-func, symb-cat-var and symb-cat-cons. SymbCat
		/// passes symbcat with no hyphens, so it is a separate text from that group.
		/// </summary>
		public static SymbolAtom SymbCatFunc = (SymbolAtom)SymbolTable.getSymbol("symb-cat-func");
		public static SymbolAtom ContainerPrefix = (SymbolAtom)SymbolTable.getSymbol("containerprefix");
		public static SymbolAtom SymbCatVar = (SymbolAtom)SymbolTable.getSymbol("symb-cat-var");
		public static SymbolAtom CorrectSymbTableClass = (SymbolAtom)SymbolTable.getSymbol("correctsymbtableclass");
		public static SymbolAtom LeftSideFrame = (SymbolAtom)SymbolTable.getSymbol("leftsideframe");
		public static SymbolAtom ClsElementsSeg = (SymbolAtom)SymbolTable.getSymbol("clselementsseg");
		public static SymbolAtom FType = (SymbolAtom)SymbolTable.getSymbol("ftype");
		public static SymbolAtom IdType = (SymbolAtom)SymbolTable.getSymbol("idtype");
		public static SymbolAtom SymbCat = (SymbolAtom)SymbolTable.getSymbol("symbcat");
		public static SymbolAtom SymbolNameKey = (SymbolAtom)SymbolTable.getSymbol("symb-name");
		public static SymbolAtom SymbCatCons = (SymbolAtom)SymbolTable.getSymbol("symb-cat-cons");
		public static SymbolAtom NotFound = (SymbolAtom)SymbolTable.getSymbol("not-found");
		public static SymbolAtom Lookup = (SymbolAtom)SymbolTable.getSymbol("lookup");
		public static SymbolAtom ArgsLength = (SymbolAtom)SymbolTable.getSymbol("args-lenght");
		public static SymbolAtom NullKeyword = (SymbolAtom)SymbolTable.getSymbol(":null");
		public static SymbolAtom GetAstType = (SymbolAtom)SymbolTable.getSymbol("getasttype");
		public static SymbolAtom FuncType = (SymbolAtom)SymbolTable.getSymbol("func-type");
		public static SymbolAtom StGetFunctionType = (SymbolAtom)SymbolTable.getSymbol("st+get-function-type");
		public static SymbolAtom StSetFunctionType = (SymbolAtom)SymbolTable.getSymbol("st+set-function-type");
		public static SymbolAtom ObjectTypeName = (SymbolAtom)SymbolTable.getSymbol("$object");
		public static SymbolAtom SymbolPrefix = (SymbolAtom)SymbolTable.getSymbol("symbolprefix");
		/// <summary>
		/// SecureUpcase passes secure-upcase, used as it stands.
		/// </summary>
		public static SymbolAtom SecureUpcase = (SymbolAtom)SymbolTable.getSymbol("secure-upcase");
		public static SymbolAtom GetAtom = (SymbolAtom)SymbolTable.getSymbol("get");
		public static SymbolAtom IsConstant = (SymbolAtom)SymbolTable.getSymbol("is-constant?");
		public static SymbolAtom StSetSymbolType = (SymbolAtom)SymbolTable.getSymbol("st+set-symbol-type");
		public static SymbolAtom StGetSymbolType = (SymbolAtom)SymbolTable.getSymbol("st+get-symbol-type");
		/// <summary>
		/// This is the last initializer in the class. No initializer reads another field, so
		/// reordering the declarations changes only the order of the getSymbol calls. Removing any
		/// field breaks every C# reference to its name at compile time.
		/// </summary>
		public static SymbolAtom IsGlobalDefined = (SymbolAtom)SymbolTable.getSymbol("is-global-defined?");
	}
}
