/*
 * Interns a fixed vocabulary of names as SymbolAtom values, one public static field per name, in
 * the PHPTyper.Closures8 namespace with PHPCA imported inside PHPTyper. Each field is set once by
 * calling SymbolTable.getSymbol with a literal string, so other code can use the field instead of
 * passing the string at every use. The class shares these atoms only through static state: no code
 * here reads or writes them after initialization. They are filled in textual order during type
 * initialization, which has no static constructor and so may run any time before the first static
 * field access.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.exceptions.primitives;
using Zenletia.Kablok.Runtime.parser.sexpressions.procedures;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.callback;
using Kablok.Runtime.main;
using Kablok.Runtime.logic;
using Kablok.Runtime.logic.plugin.base_class;
using Zenletia.Kablok;
using System.Security;
using System.Resources;
using Kablok.Runtime.logic.plugin.mutable.recursiveResolver;
using Zenletia;
namespace PHPTyper
{	
using PHPCA;
namespace Closures8 {
[Serializable]
public partial class SymbolTable2 {
/// <summary>
/// A field initializer that throws, for example if SymbolTable.getSymbol rejects a name, fails the
/// whole type initializer, and every later access to any field of this class then throws
/// TypeInitializationException. [Serializable] does not carry static fields, so these atoms are
/// fetched again from SymbolTable whenever the type initializes in a new process. "&lt;-*" is a
/// separate string from "&lt;-" at the AssignSymbol field further down.
/// </summary>
public static SymbolAtom AssignStarSymbol = SymbolTable.getSymbol("<-*");
public static SymbolAtom TidSymbol = SymbolTable.getSymbol("tid");
public static SymbolAtom FrameSymbol = SymbolTable.getSymbol("frame");
public static SymbolAtom FailSymbol = SymbolTable.getSymbol("fail");
/// <summary>
/// Every name starting with a colon is held in a field whose name ends in Keyword, and every
/// Keyword field holds such a name; keep that pairing when adding one.
/// </summary>
public static SymbolAtom InstanceKeyword = SymbolTable.getSymbol(":instance");
public static SymbolAtom RestKeyword = SymbolTable.getSymbol(":rest");
public static SymbolAtom RSymbol = SymbolTable.getSymbol("r");
public static SymbolAtom BangKeyword = SymbolTable.getSymbol(":!");
public static SymbolAtom CSymbol = SymbolTable.getSymbol("c");
/// <summary>
/// Names wrapped in asterisks are held in fields ending in Var; this one pairs with
/// "*ext-symboltable-env*" in ExtSymbolTableEnvVar.
/// </summary>
public static SymbolAtom ExtSymbolTableTypeVar = SymbolTable.getSymbol("*ext-symboltable-type*");
public static SymbolAtom VSymbol = SymbolTable.getSymbol("v");
public static SymbolAtom ObjSymbol = SymbolTable.getSymbol("obj");
/// <summary>
/// "eq?", "equal?", "equivalent?" and "same?" are four separate strings, each in its own field, so
/// code must pick the field whose exact name it means.
/// </summary>
public static SymbolAtom EqPredicateSymbol = SymbolTable.getSymbol("eq?");
public static SymbolAtom ToSegSymbol = SymbolTable.getSymbol("->seg");
public static SymbolAtom EqualPredicateSymbol = SymbolTable.getSymbol("equal?");
public static SymbolAtom NewObjSymbol = SymbolTable.getSymbol("newobj");
public static SymbolAtom ToStringSymbol = SymbolTable.getSymbol("tostring");
/// <summary>
/// "setvbtable", "vbtable", "vbclasstable", "vbclass", "vbtype" and "vbvisibility" are all distinct
/// strings; "vbvisibility" is not "visibility" at VisibilitySymbol.
/// </summary>
public static SymbolAtom SetVbTableSymbol = SymbolTable.getSymbol("setvbtable");
public static SymbolAtom AddBindingSymbol = SymbolTable.getSymbol("add-binding!");
public static SymbolAtom VbVisibilitySymbol = SymbolTable.getSymbol("vbvisibility");
public static SymbolAtom PublicKeyword = SymbolTable.getSymbol(":public");
public static SymbolAtom PrivateKeyword = SymbolTable.getSymbol(":private");
public static SymbolAtom VisibilitySymbol = SymbolTable.getSymbol("visibility");
public static SymbolAtom MemberKeyword = SymbolTable.getSymbol(":member");
/// <summary>
/// The string ends in a question mark but the field name does not say Predicate, as with several
/// later fields, so search by the string rather than the field name.
/// </summary>
public static SymbolAtom AllAreMembersSymbol = SymbolTable.getSymbol("all-are-members?");
public static SymbolAtom VbClassTableSymbol = SymbolTable.getSymbol("vbclasstable");
public static SymbolAtom DefaultPropSymbol = SymbolTable.getSymbol("defaultprop");
public static SymbolAtom FlagPredicateSymbol = SymbolTable.getSymbol("flag?");
public static SymbolAtom ConcretePredicateSymbol = SymbolTable.getSymbol("concrete?");
public static SymbolAtom DefaultValueSymbol = SymbolTable.getSymbol("defaultvalue");
public static SymbolAtom InstancesSymbol = SymbolTable.getSymbol("instances");
public static SymbolAtom VbClassSymbol = SymbolTable.getSymbol("vbclass");
/// <summary>
/// "new", "newobj" and "new-abstract" are separate strings held in separate fields.
/// </summary>
public static SymbolAtom NewSymbol = SymbolTable.getSymbol("new");
public static SymbolAtom PropSymbol = SymbolTable.getSymbol("prop");
public static SymbolAtom BindingsSymbol = SymbolTable.getSymbol("bindings");
public static SymbolAtom SetDynamicSymbol = SymbolTable.getSymbol("setdynamic");
public static SymbolAtom TableSymbol = SymbolTable.getSymbol("table");
public static SymbolAtom AbstractClassKeyword = SymbolTable.getSymbol(":abstractclass");
public static SymbolAtom NewValueSymbol = SymbolTable.getSymbol("newvalue");
public static SymbolAtom AddPublicMemberSymbol = SymbolTable.getSymbol("add-public-member");
public static SymbolAtom MemSymbol = SymbolTable.getSymbol("mem");
public static SymbolAtom ConcreteSymbol = SymbolTable.getSymbol("concrete");
public static SymbolAtom AbstractSymbol = SymbolTable.getSymbol("abstract");
public static SymbolAtom InstToUpdateSymbol = SymbolTable.getSymbol("insttoupdate");
public static SymbolAtom NoAbsClassSymbol = SymbolTable.getSymbol("noabsclass");
public static SymbolAtom OtherVtSymbol = SymbolTable.getSymbol("othervt");
public static SymbolAtom BTypeSymbol = SymbolTable.getSymbol("btype");
public static SymbolAtom OTypeSymbol = SymbolTable.getSymbol("otype");
public static SymbolAtom RBindingSymbol = SymbolTable.getSymbol("rbinding");
/// <summary>
/// The string is "resul", not "result"; ResultSymbol further down holds "result", and the two are
/// separate lookups.
/// </summary>
public static SymbolAtom ResulSymbol = SymbolTable.getSymbol("resul");
public static SymbolAtom ValValueSymbol = SymbolTable.getSymbol("valvalue");
/// <summary>
/// "ref-count" here and "count-ref" in CountRefSymbol use the same words in opposite order and are
/// different strings.
/// </summary>
public static SymbolAtom RefCountSymbol = SymbolTable.getSymbol("ref-count");
public static SymbolAtom DeepValSymbol = SymbolTable.getSymbol("deep-val");
public static SymbolAtom CheckSymbol = SymbolTable.getSymbol("check");
public static SymbolAtom NValSymbol = SymbolTable.getSymbol("nval");
public static SymbolAtom UpdateSymbol = SymbolTable.getSymbol("update");
public static SymbolAtom ForceValSymbol = SymbolTable.getSymbol("force-val");
public static SymbolAtom CloneNewSymbol = SymbolTable.getSymbol("clonenew");
public static SymbolAtom CountRefSymbol = SymbolTable.getSymbol("count-ref");
/// <summary>
/// "ref-marki" and "ref-markf" on the next line differ only in their last letter.
/// </summary>
public static SymbolAtom RefMarkISymbol = SymbolTable.getSymbol("ref-marki");
public static SymbolAtom RefMarkFSymbol = SymbolTable.getSymbol("ref-markf");
public static SymbolAtom InnerJointSymbol = SymbolTable.getSymbol("innerjoint");
public static SymbolAtom EquivalentPredicateSymbol = SymbolTable.getSymbol("equivalent?");
/// <summary>
/// "deepjoint", "deepjoint2", "joint" and "innerjoint" are four distinct strings.
/// </summary>
public static SymbolAtom DeepJointSymbol = SymbolTable.getSymbol("deepjoint");
public static SymbolAtom DeepJoint2Symbol = SymbolTable.getSymbol("deepjoint2");
public static SymbolAtom IsRefRefSymbol = SymbolTable.getSymbol("isrefref");
public static SymbolAtom RootSymbol = SymbolTable.getSymbol("root");
public static SymbolAtom NewAbstractSymbol = SymbolTable.getSymbol("new-abstract");
/// <summary>
/// "&gt;", "=", "+", "number-&gt;string", "string-append", "car", "cdr" and "null?" follow the
/// Scheme spelling of those standard procedures.
/// </summary>
public static SymbolAtom GreaterThanSymbol = SymbolTable.getSymbol(">");
public static SymbolAtom NumEqualSymbol = SymbolTable.getSymbol("=");
/// <summary>
/// This name is spelled with an underscore while the other asterisk names use hyphens, so
/// "*min-strength*" would be a different string.
/// </summary>
public static SymbolAtom MinStrengthVar = SymbolTable.getSymbol("*min_strength*");
public static SymbolAtom DeepRefValVar = SymbolTable.getSymbol("*deep-ref-val*");
public static SymbolAtom RefDepthCalculatedVar = SymbolTable.getSymbol("*ref-depth-calculated*");
public static SymbolAtom EnableOptimRefToStringVar = SymbolTable.getSymbol("*enable-optim-ref-tostring*");
public static SymbolAtom MarkedRefVar = SymbolTable.getSymbol("*marked-ref*");
public static SymbolAtom NumberToStringSymbol = SymbolTable.getSymbol("number->string");
public static SymbolAtom PlusSymbol = SymbolTable.getSymbol("+");
/// <summary>
/// Both "set-is-library-class?" and "is-library-class?" in IsLibraryClassSymbol end in a question
/// mark, including the setter name.
/// </summary>
public static SymbolAtom SetIsLibraryClassSymbol = SymbolTable.getSymbol("set-is-library-class?");
public static SymbolAtom NullVar = SymbolTable.getSymbol("*null*");
/// <summary>
/// The one-letter names "x", "y", "z", "a", "b", "c", "e", "m", "n", "p", "r", "s", "t" and "v" are
/// spread across the class; each has its own field.
/// </summary>
public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
/// <summary>
/// The question mark sits inside the asterisks here, and the field still follows the Var rule
/// rather than the Predicate one.
/// </summary>
public static SymbolAtom ProcessingSubVar = SymbolTable.getSymbol("*processing-sub?*");
public static SymbolAtom TSymbol = SymbolTable.getSymbol("t");
public static SymbolAtom AdjustContextSymbol = SymbolTable.getSymbol("adjust-context");
public static SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
public static SymbolAtom TStringSymbol = SymbolTable.getSymbol("tstring");
public static SymbolAtom TIntegerSymbol = SymbolTable.getSymbol("tinteger");
public static SymbolAtom ReferencesVar = SymbolTable.getSymbol("*references*");
public static SymbolAtom StringAppendSymbol = SymbolTable.getSymbol("string-append");
public static SymbolAtom VariantKeyword = SymbolTable.getSymbol(":variant");
public static SymbolAtom TClassSymbol = SymbolTable.getSymbol("tclass");
public static SymbolAtom DynamicSymbol = SymbolTable.getSymbol("dynamic");
public static SymbolAtom GetClassTypeSymbol = SymbolTable.getSymbol("getclasstype");
public static SymbolAtom TClassBasedSymbol = SymbolTable.getSymbol("tclassbased");
public static SymbolAtom BoundPredicateSymbol = SymbolTable.getSymbol("bound?");
public static SymbolAtom SetContextSymbol = SymbolTable.getSymbol("setcontext");
public static SymbolAtom ClassNameSymbol = SymbolTable.getSymbol("class-name");
public static SymbolAtom NSymbol = SymbolTable.getSymbol("n");
public static SymbolAtom SSymbol = SymbolTable.getSymbol("s");
public static SymbolAtom TrimRSymbol = SymbolTable.getSymbol("trimr");
public static SymbolAtom CarSymbol = SymbolTable.getSymbol("car");
public static SymbolAtom BreakSymbol = SymbolTable.getSymbol("break");
public static SymbolAtom EndSymbol = SymbolTable.getSymbol("end");
public static SymbolAtom S1Symbol = SymbolTable.getSymbol("s1");
public static SymbolAtom OutputSymbol = SymbolTable.getSymbol("output");
public static SymbolAtom CdrSymbol = SymbolTable.getSymbol("cdr");
public static SymbolAtom SetDefaultValueSymbol = SymbolTable.getSymbol("set-defaultvalue");
public static SymbolAtom NullPredicateSymbol = SymbolTable.getSymbol("null?");
public static SymbolAtom SomeInSegmentSymbol = SymbolTable.getSymbol("some-in-segment?");
/// <summary>
/// "myself", "myself-upper", "self" and "me" are four separate strings in four fields.
/// </summary>
public static SymbolAtom MyselfSymbol = SymbolTable.getSymbol("myself");
public static SymbolAtom YSymbol = SymbolTable.getSymbol("y");
public static SymbolAtom MemberSymbol = SymbolTable.getSymbol("member");
public static SymbolAtom ZSymbol = SymbolTable.getSymbol("z");
public static SymbolAtom ResultSymbol = SymbolTable.getSymbol("result");
public static SymbolAtom CloneSymbol = SymbolTable.getSymbol("clone");
public static SymbolAtom FlatSymbol = SymbolTable.getSymbol("flat");
public static SymbolAtom NameSymbol = SymbolTable.getSymbol("name");
public static SymbolAtom SamePredicateSymbol = SymbolTable.getSymbol("same?");
public static SymbolAtom ExtSymbolTableEnvVar = SymbolTable.getSymbol("*ext-symboltable-env*");
public static SymbolAtom SetLocalsSymbol = SymbolTable.getSymbol("setlocals");
public static SymbolAtom CacheSymbol = SymbolTable.getSymbol("cache");
public static SymbolAtom HasBindingSymbol = SymbolTable.getSymbol("has-binding?");
public static SymbolAtom SelfSymbol = SymbolTable.getSymbol("self");
public static SymbolAtom S2Symbol = SymbolTable.getSymbol("s2");
public static SymbolAtom MeSymbol = SymbolTable.getSymbol("me");
public static SymbolAtom ClassSymbol = SymbolTable.getSymbol("class");
public static SymbolAtom VariantVar = SymbolTable.getSymbol("*variant*");
public static SymbolAtom EmptyKeyword = SymbolTable.getSymbol(":empty");
public static SymbolAtom GetContextSymbol = SymbolTable.getSymbol("getcontext");
/// <summary>
/// "&amp;id" starts with an ampersand, not a colon, so it is not the ":&amp;" keyword held by
/// AmpKeyword.
/// </summary>
public static SymbolAtom AmpIdSymbol = SymbolTable.getSymbol("&id");
/// <summary>
/// "setstrength", "getstrength", "incstrength" and "strength" are distinct strings, as are the
/// getcontext and setcontext pair and the getsource, setsource and newsource group.
/// </summary>
public static SymbolAtom SetStrengthSymbol = SymbolTable.getSymbol("setstrength");
public static SymbolAtom ASymbol = SymbolTable.getSymbol("a");
public static SymbolAtom BSymbol = SymbolTable.getSymbol("b");
public static SymbolAtom DerefSymbol = SymbolTable.getSymbol("deref");
public static SymbolAtom ConvertedSymbol = SymbolTable.getSymbol("converted");
public static SymbolAtom ExternalGetMemberTypeSymbol = SymbolTable.getSymbol("external-getmembertype");
public static SymbolAtom StrengthSymbol = SymbolTable.getSymbol("strength");
public static SymbolAtom MSymbol = SymbolTable.getSymbol("m");
public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("type");
public static SymbolAtom ValSymbol = SymbolTable.getSymbol("val");
public static SymbolAtom PSymbol = SymbolTable.getSymbol("p");
public static SymbolAtom JointSymbol = SymbolTable.getSymbol("joint");
/// <summary>
/// The segment names "segment", "segment-first", "segment-rest", "cons-segment", "map-segment",
/// "-&gt;seg", "empty-segment?", "segment-includes?" and "some-in-segment?" each have their own
/// field.
/// </summary>
public static SymbolAtom SegmentFirstSymbol = SymbolTable.getSymbol("segment-first");
public static SymbolAtom SetConvertedSymbol = SymbolTable.getSymbol("setconverted");
public static SymbolAtom EmptySegmentSymbol = SymbolTable.getSymbol("empty-segment?");
public static SymbolAtom IsLibraryClassSymbol = SymbolTable.getSymbol("is-library-class?");
public static SymbolAtom ConsSegmentSymbol = SymbolTable.getSymbol("cons-segment");
public static SymbolAtom MapSegmentSymbol = SymbolTable.getSymbol("map-segment");
public static SymbolAtom PlusKeyword = SymbolTable.getSymbol(":+");
public static SymbolAtom AmpKeyword = SymbolTable.getSymbol(":&");
public static SymbolAtom DominantTypeSymbol = SymbolTable.getSymbol("dominanttype");
public static SymbolAtom SegmentIncludesSymbol = SymbolTable.getSymbol("segment-includes?");
public static SymbolAtom MyselfUpperSymbol = SymbolTable.getSymbol("myself-upper");
public static SymbolAtom SourceSymbol = SymbolTable.getSymbol("source");
public static SymbolAtom ContextSymbol = SymbolTable.getSymbol("context");
public static SymbolAtom NullablePredicateSymbol = SymbolTable.getSymbol("nullable?");
public static SymbolAtom GetSourceSymbol = SymbolTable.getSymbol("getsource");
public static SymbolAtom SetSourceSymbol = SymbolTable.getSymbol("setsource");
public static SymbolAtom NewSourceSymbol = SymbolTable.getSymbol("newsource");
public static SymbolAtom ValueSymbol = SymbolTable.getSymbol("value");
public static SymbolAtom TheSymbol = SymbolTable.getSymbol("the");
public static SymbolAtom BottomKeyword = SymbolTable.getSymbol(":bottom");
public static SymbolAtom GetStrengthSymbol = SymbolTable.getSymbol("getstrength");
public static SymbolAtom IncStrengthSymbol = SymbolTable.getSymbol("incstrength");
public static SymbolAtom InPredicateSymbol = SymbolTable.getSymbol("in?");
public static SymbolAtom DerefContSymbol = SymbolTable.getSymbol("derefcont");
/// <summary>
/// The caret is part of the string, so "^aref" and "aref" are different names.
/// </summary>
public static SymbolAtom CaretARefSymbol = SymbolTable.getSymbol("^aref");
public static SymbolAtom RefCheckSymbol = SymbolTable.getSymbol("refcheck");
public static SymbolAtom BoldPredicateSymbol = SymbolTable.getSymbol("bold?");
public static SymbolAtom BoldSymbol = SymbolTable.getSymbol("bold");
public static SymbolAtom AddSymbol = SymbolTable.getSymbol("add");
public static SymbolAtom OtherSymbol = SymbolTable.getSymbol("other");
public static SymbolAtom ArrayKeyword = SymbolTable.getSymbol(":array");
public static SymbolAtom SegmentRestSymbol = SymbolTable.getSymbol("segment-rest");
public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
/// <summary>
/// Plain "&lt;-" is separate from "&lt;-*" in AssignStarSymbol.
/// </summary>
public static SymbolAtom AssignSymbol = SymbolTable.getSymbol("<-");
public static SymbolAtom EvalSymbol = SymbolTable.getSymbol("eval");
public static SymbolAtom NothingKeyword = SymbolTable.getSymbol(":nothing");
public static SymbolAtom BoundToSymbol = SymbolTable.getSymbol("bound-to");
public static SymbolAtom ClassKeyword = SymbolTable.getSymbol(":class");
public static SymbolAtom ErrorSymbol = SymbolTable.getSymbol("error");
public static SymbolAtom SetDefaultPropSymbol = SymbolTable.getSymbol("setdefaultprop");
public static SymbolAtom VbTableSymbol = SymbolTable.getSymbol("vbtable");
public static SymbolAtom InitialSymbol = SymbolTable.getSymbol("initial");
public static SymbolAtom ToRefSymbol = SymbolTable.getSymbol("toref");
public static SymbolAtom RefInDynamicSymbol = SymbolTable.getSymbol("refindynamic?");
public static SymbolAtom VbTypeSymbol = SymbolTable.getSymbol("vbtype");
/// <summary>
/// New fields can go anywhere in the list, because order only sets initialization order. The
/// exception is an initializer that reads another static field of this class: it must come
/// textually after that field, or it reads null.
/// </summary>
public static SymbolAtom ESymbol = SymbolTable.getSymbol("e");

}
}
}
