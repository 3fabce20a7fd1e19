/*
 * Resolves a fixed list of names through SymbolTable.getSymbol and keeps each resulting SymbolAtom
 * in a public static field, so other code can refer to these symbols by field rather than by
 * literal string. The initializers run in textual order, before any of the fields is first read.
 * TypeLiteralRule reads five of them: its own type and variable name, the three predicates it
 * applies in turn, and the variable it binds the matched expression to. The class holds no
 * instance state.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.given;
using ASTNode = Zenletia.Kablok.Runtime.utils.ASTNode;
using MatchableUnparser = Zenletia.Kablok.Runtime.utils.MatchableUnparser;
using SymbolTable = Zenletia.Kablok.Runtime.parser.SymbolTable;
using actinstance = Zenletia.Kablok.Runtime.evaluator.actinstance;
using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using BooleanAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using InternalSymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.InternalSymbolAtom;
using IntegerAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom;
using DecimalAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.DecimalAtom;
using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using Cons = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Cons;
using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using KStream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using Property = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property;
using Arity = Zenletia.Kablok.Runtime.evaluator.environments.Arity;
using UnknownArityException = Zenletia.Kablok.Runtime.evaluator.environments.UnknownArityException;
using ArityVerifier = Zenletia.Kablok.Runtime.evaluator.environments.ArityVerifier;
using VerifyResult = Zenletia.Kablok.Runtime.evaluator.environments.VerifyResult;
using DynamicFunction = Zenletia.Kablok.Runtime.evaluator.streams.DynamicFunction;
using GenericInternalFunction = Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
using Callcc = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Callcc;
using Dynamicwind = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Dynamicwind;
using Continuation = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Continuation;
using UnknownVariableException = Zenletia.Kablok.Runtime.exceptions.UnknownVariableException;
using UnknownErrorException = Zenletia.Kablok.Runtime.exceptions.UnknownErrorException;
using ArgumentException = Zenletia.Kablok.Runtime.exceptions.ArgumentException;
using RuntimeException = Zenletia.Kablok.Runtime.exceptions.RuntimeException;
using Evaluator = Zenletia.Kablok.Runtime.evaluator.Evaluator;
using evalInfo = Zenletia.Kablok.Runtime.evaluator.evalInfo;
using Evaluable = Zenletia.Kablok.Runtime.evaluator.Evaluable;
using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using Corefuncs = Zenletia.Kablok.Runtime.evaluator.Corefuncs;
using AnnotationAPI = Zenletia.Kablok.Runtime.evaluator.AnnotationAPI;
using PrimitiveFunction = Zenletia.Kablok.Runtime.evaluator.PrimitiveFunction;
using PrimitiveProcedure = Zenletia.Kablok.Runtime.evaluator.PrimitiveProcedure;

namespace PHPTyper.PairTypes
{
    /// <summary>
    /// Serializable has no effect on these symbols, because static fields are not part of an
    /// instance's serialized state.
    /// </summary>
    [Serializable()]
    public class KnownSymbols
    {
    /// <summary>
    /// Each getSymbol call runs once, during type initialization. If any call throws,
    /// initialization of the type fails and every later access to any field of KnownSymbols throws
    /// TypeInitializationException. The fields are not readonly, so reassigning one changes the
    /// symbol seen by every later reader.
    /// </summary>
    public static SymbolAtom TypeStringSymbol = SymbolTable.getSymbol("tstring");
    public static SymbolAtom ToStringNameSymbol = SymbolTable.getSymbol("tostring");
    /// <summary>
    /// TypeLiteralRule uses this symbol twice: it sets it as its own type, and it defines itself
    /// under this name as a variable in the environment it is given.
    /// </summary>
    public static SymbolAtom TypeLiteralSymbol = SymbolTable.getSymbol("tliteral");
    public static SymbolAtom ExpressionsSymbol = SymbolTable.getSymbol("exps");
    /// <summary>
    /// Names with asterisks around them, a leading ampersand or colon, or a trailing question mark
    /// or bang are passed verbatim. The string argument is the only key given to getSymbol, and the
    /// field name is not derived from it.
    /// </summary>
    public static SymbolAtom ExtSymbolTableEnvSymbol = SymbolTable.getSymbol("*ext-symboltable-env*");
    public static SymbolAtom ToTypeSymbol = SymbolTable.getSymbol("*totype*");
    public static SymbolAtom ToStringMarkerSymbol = SymbolTable.getSymbol("*tostring*");
    public static SymbolAtom LastEvaluatedTypeSymbol = SymbolTable.getSymbol("*typer-last-evaluated-type*");
    /// <summary>
    /// TypeLiteralRule looks this predicate up first in its matched environment and applies it to
    /// the bound expression. Any result other than FALSE ends its checks at once.
    /// </summary>
    public static SymbolAtom NumberQuerySymbol = SymbolTable.getSymbol("number?");
    public static SymbolAtom IsTypeSymbol = SymbolTable.getSymbol("&istype");
    public static SymbolAtom ClassKeywordSymbol = SymbolTable.getSymbol(":class");
    public static SymbolAtom SameQuerySymbol = SymbolTable.getSymbol("same?");
    public static SymbolAtom BooleanKeywordSymbol = SymbolTable.getSymbol(":boolean");
    public static SymbolAtom ExternalGetMemberTypeSymbol = SymbolTable.getSymbol("external-getmembertype");
    public static SymbolAtom ExternalGetTypeCompleteNameSymbol = SymbolTable.getSymbol("external-gettypecompletename");
    public static SymbolAtom VjCommentStatementSymbol = SymbolTable.getSymbol("vj-comment-statement");
    public static SymbolAtom VjControlStatementSymbol = SymbolTable.getSymbol("vj-control-statement");
    public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
    public static SymbolAtom VjBlockSymbol = SymbolTable.getSymbol("vj-block");
    public static SymbolAtom VjClassDeclSymbol = SymbolTable.getSymbol("vj-class-decl");
    public static SymbolAtom VjExpressionSymbol = SymbolTable.getSymbol("vj-expression");
    public static SymbolAtom TargetLangSymbol = SymbolTable.getSymbol("tlang");
    public static SymbolAtom VjBodyDeclSymbol = SymbolTable.getSymbol("vj-body-decl");
    public static SymbolAtom VjParamDeclSymbol = SymbolTable.getSymbol("vj-param-decl");
    public static SymbolAtom VjEwiCommentSymbol = SymbolTable.getSymbol("vj-ewi-comment");
    public static SymbolAtom VjTypeSymbol = SymbolTable.getSymbol("vj-type");
    public static SymbolAtom VjSwitchLabelSymbol = SymbolTable.getSymbol("vj-switch-label");
    public static SymbolAtom ValSymbol = SymbolTable.getSymbol("val");
    public static SymbolAtom ValNameSymbol = SymbolTable.getSymbol("valname");
    /// <summary>
    /// This and BooleanQuerySymbol on the next line are the second and third predicates
    /// TypeLiteralRule tries. Each is reached only when the one before it yielded FALSE.
    /// </summary>
    public static SymbolAtom StringQuerySymbol = SymbolTable.getSymbol("string?");
    public static SymbolAtom BooleanQuerySymbol = SymbolTable.getSymbol("boolean?");
    public static SymbolAtom StringAppendSymbol = SymbolTable.getSymbol("string-append");
    public static SymbolAtom ParamsSymbol = SymbolTable.getSymbol("params");
    public static SymbolAtom VjErrorStatementSymbol = SymbolTable.getSymbol("vj-error-statement");
    public static SymbolAtom VjStatementSymbol = SymbolTable.getSymbol("vj-statement");
    /// <summary>
    /// Short names such as "sco", "s", "p", "c", "tt", "x" and "y" are passed to getSymbol in the
    /// same way as the longer ones. The string literal is the only link between a field and its
    /// symbol, so editing the text changes which symbol every user of the field refers to, and the
    /// compiler cannot catch it.
    /// </summary>
    public static SymbolAtom ScopeAbbrevSymbol = SymbolTable.getSymbol("sco");
    public static SymbolAtom TrLangSymbol = SymbolTable.getSymbol("trlang");
    public static SymbolAtom NewClassSymbol = SymbolTable.getSymbol("newclass");
    public static SymbolAtom ConvertClassSymbol = SymbolTable.getSymbol("convert-class");
    public static SymbolAtom CloneSymbol = SymbolTable.getSymbol("clone");
    public static SymbolAtom SelfSymbol = SymbolTable.getSymbol("self");
    public static SymbolAtom MySelfSymbol = SymbolTable.getSymbol("myself");
    public static SymbolAtom MeSymbol = SymbolTable.getSymbol("me");
    public static SymbolAtom TypeMarkerSymbol = SymbolTable.getSymbol("&type");
    public static SymbolAtom MyTypeSymbol = SymbolTable.getSymbol("mytype");
    public static SymbolAtom BoundToSymbol = SymbolTable.getSymbol("bound-to");
    public static SymbolAtom BoundQuerySymbol = SymbolTable.getSymbol("bound?");
    /// <summary>
    /// AssignSymbol here and AssignAllSymbol further down differ only by the trailing asterisk in
    /// their text, so they are two separate names passed to getSymbol.
    /// </summary>
    public static SymbolAtom AssignSymbol = SymbolTable.getSymbol("<-");
    public static SymbolAtom SetConvertedSymbol = SymbolTable.getSymbol("setconverted");
    public static SymbolAtom CaretSymbol = SymbolTable.getSymbol("^");
    public static SymbolAtom StateSymbol = SymbolTable.getSymbol("s");
    public static SymbolAtom TypeIdSymbol = SymbolTable.getSymbol("tid");
    public static SymbolAtom PairSymbol = SymbolTable.getSymbol("p");
    public static SymbolAtom CaseSymbol = SymbolTable.getSymbol("c");
    public static SymbolAtom EqualQuerySymbol = SymbolTable.getSymbol("equal?");
    public static SymbolAtom ConvertedSymbol = SymbolTable.getSymbol("converted");
    public static SymbolAtom ExternalIsUserClassSymbol = SymbolTable.getSymbol("external-isuserclass?");
    public static SymbolAtom IdSymbol = SymbolTable.getSymbol("id");
    public static SymbolAtom EvalSymbol = SymbolTable.getSymbol("eval");
    public static SymbolAtom GetPropDefSymbol = SymbolTable.getSymbol("get-prop-def");
    public static SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
    public static SymbolAtom FailSymbol = SymbolTable.getSymbol("fail");
    public static SymbolAtom ATypeSymbol = SymbolTable.getSymbol("a-type");
    public static SymbolAtom AssignAllSymbol = SymbolTable.getSymbol("<-*");
    public static SymbolAtom RestKeywordSymbol = SymbolTable.getSymbol(":rest");
    public static SymbolAtom LibraryScopeSymbol = SymbolTable.getSymbol("*typer-library-scope*");
    public static SymbolAtom LocalClassSymbol = SymbolTable.getSymbol("lclass");
    public static SymbolAtom UserDefTypeFieldSymbol = SymbolTable.getSymbol("userdeftypefield");
    public static SymbolAtom AddBindingSymbol = SymbolTable.getSymbol("add-binding!");
    public static SymbolAtom UpdateBindingSymbol = SymbolTable.getSymbol("update-binding!");
    public static SymbolAtom SetIsLibraryClassSymbol = SymbolTable.getSymbol("set-is-library-class?");
    public static SymbolAtom PropDefSymbol = SymbolTable.getSymbol("propdef");
    public static SymbolAtom MyFrameSymbol = SymbolTable.getSymbol("myframe");
    public static SymbolAtom TempTypeSymbol = SymbolTable.getSymbol("tt");
    /// <summary>
    /// Field names and symbol texts do not follow one pattern. SecondSymbol holds "y" and
    /// FrameVariableSymbol holds "x", so code must reach these symbols through the fields and not
    /// by guessing the text from the field name.
    /// </summary>
    public static SymbolAtom SecondSymbol = SymbolTable.getSymbol("y");
    public static SymbolAtom GetMostLeftSideSymbol = SymbolTable.getSymbol("get-most-left-side");
    public static SymbolAtom ExternClassSymbol = SymbolTable.getSymbol("extern-class");
    public static SymbolAtom UserDefTypeModSymbol = SymbolTable.getSymbol("userdeftypemod");
    public static SymbolAtom UserDefTypeQuerySymbol = SymbolTable.getSymbol("userdeftype?");
    /// <summary>
    /// TypeLiteralRule binds the matched expression under this symbol in a fresh frame. Every
    /// predicate call there reads the expression back by looking this symbol up in the adjoined
    /// environment.
    /// </summary>
    public static SymbolAtom FrameVariableSymbol = SymbolTable.getSymbol("x");
    public static SymbolAtom IsWrapClassSymbol = SymbolTable.getSymbol("iswrapclass?");
    public static SymbolAtom NullQuerySymbol = SymbolTable.getSymbol("null?");
    public static SymbolAtom ScopeSymbol = SymbolTable.getSymbol("scope");
    /// <summary>
    /// "bound", "bound?" and "bound-to" are three distinct texts held in three fields. Across all
    /// ninety fields of this class, no two pass the same string.
    /// </summary>
    public static SymbolAtom BoundSymbol = SymbolTable.getSymbol("bound");
    public static SymbolAtom ExtSymbolTableTypeSymbol = SymbolTable.getSymbol("*ext-symboltable-type*");
    public static SymbolAtom TyperDeclaredWithNewSymbol = SymbolTable.getSymbol("typer-declared-with-new?");
    /// <summary>
    /// ToTypeNameSymbol and ToTypeSymbol differ only by the surrounding asterisks, as do
    /// ToStringNameSymbol and ToStringMarkerSymbol. Each pair is two different strings and so two
    /// separate getSymbol lookups.
    /// </summary>
    public static SymbolAtom ToTypeNameSymbol = SymbolTable.getSymbol("totype");
    public static SymbolAtom TypePrefixSymbol = SymbolTable.getSymbol("type-prefix");
    public static SymbolAtom ValForTableSymbol = SymbolTable.getSymbol("valfortable");
    /// <summary>
    /// IdMarkerSymbol and IdSymbol differ only by the leading ampersand, and the same holds for
    /// TypeMarkerSymbol against the plain type-related names.
    /// </summary>
    public static SymbolAtom IdMarkerSymbol = SymbolTable.getSymbol("&id");
    /// <summary>
    /// The constructor is empty; instances carry no data, so every use goes through the static
    /// fields.
    /// </summary>
    public KnownSymbols() {
    }
    }
}
