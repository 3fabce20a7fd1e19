/*
 * Declares a table of shared, preallocated string, character and integer atoms, plus nine Compound
 * slots, and a file initializer that registers a fixed series of constructors in an evaluator
 * environment. ConstructsFile.initialize runs Prepare first. It then calls each installer in a set
 * order, passing the same env and globals, and forces every returned Flowable before starting the
 * next step. All but the last registration use SymbolConstants.CallMarker. The Markers fields are
 * static and public, so every user of the type shares one copy of each.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using int_VarPHP = System.Int64;

using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.collections;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.activations;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
[Serializable]
public partial class Markers
{
    /// <summary>
    /// Every member is static, so an instance carries no state of its own.
    /// </summary>
    public Markers(){}

	/// <summary>
	/// Each atom is built once, when the type is first initialized. The fields are not readonly, so
	/// any code can replace one, and every later reader then sees the replacement.
	/// </summary>
	public static IntegerAtom Zero = new IntegerAtom(0);
	public static IntegerAtom One = new IntegerAtom(1);
	public static StringAtom HashIncludeString = new StringAtom("#include");
	public static StringAtom ExitString = new StringAtom("exit");
	public static StringAtom IncludeFileEndString = new StringAtom("\" -->");
	public static StringAtom VariableFunctionString = new StringAtom("Variable function");
	public static StringAtom RequireOnceString = new StringAtom("require_once");
	public static CharacterAtom CharC = new CharacterAtom('c');
	public static StringAtom LanguageElementString = new StringAtom("Language element");
	public static CharacterAtom CharA = new CharacterAtom('a');
	public static CharacterAtom CharH = new CharacterAtom('h');
	public static CharacterAtom CharI = new CharacterAtom('i');
	public static StringAtom EndJavaMarkerString = new StringAtom("$$jsp@endjava");
	public static StringAtom AspxExtensionString = new StringAtom(".aspx");
	public static CharacterAtom CharN = new CharacterAtom('n');
	public static StringAtom FunctionString = new StringAtom("function");
	public static CharacterAtom CharP = new CharacterAtom('p');
	public static CharacterAtom CharS = new CharacterAtom('s');
	public static CharacterAtom CharT = new CharacterAtom('t');
	public static StringAtom DefineString = new StringAtom("define");
	public static StringAtom IncludeUpperString = new StringAtom("INCLUDE");
	public static CharacterAtom CharX = new CharacterAtom('x');
	public static StringAtom RequireUpperString = new StringAtom("REQUIRE");
	public static StringAtom EmptyString = new StringAtom("");
	public static StringAtom IncludeOnceString = new StringAtom("include_once");
	public static StringAtom AstSymExtensionString = new StringAtom(".ast.sym");
	public static CharacterAtom CharOpenBrace = new CharacterAtom('{');
	/// <summary>
	/// The Compound slots have no initializer, so each holds null until some code assigns it.
	/// </summary>
	public static Compound CompoundSlot1;
	public static Compound CompoundSlot2;
	/// <summary>
	/// Together with IncludeFileStartString, IncludeFileEndString and CommentEndString, this holds
	/// fragments of HTML comment markup.
	/// </summary>
	public static StringAtom ConversionWarningStartString = new StringAtom("<!--CONVERSION_WARNING: ");
	public static StringAtom IncludeFileStartString = new StringAtom("<!-- #include file = \"");
	public static Compound CompoundSlot3;
	public static Compound CompoundSlot4;
	public static StringAtom LanguageConstructTitleString = new StringAtom("Language Construct");
	public static Compound CompoundSlot5;
	public static StringAtom ResponseEndCallString = new StringAtom("HttpContext.Current.Response.End");
	public static CharacterAtom CharW = new CharacterAtom('w');
	public static CharacterAtom CharDot = new CharacterAtom('.');
	public static CharacterAtom CharSlash = new CharacterAtom('/');
	public static StringAtom IncludeOnceUpperString = new StringAtom("INCLUDE_ONCE");
	public static CharacterAtom CharOpenParen = new CharacterAtom('(');
	public static CharacterAtom CharThree = new CharacterAtom('3');
	public static StringAtom LanguageConstructString = new StringAtom("Language construct");
	public static StringAtom CurrentString = new StringAtom("Current");
	public static StringAtom BeginJavaMarkerString = new StringAtom("$$jsp@beginjava");
	public static CharacterAtom CharColon = new CharacterAtom(':');
	public static StringAtom RequireOnceUpperString = new StringAtom("REQUIRE_ONCE");
	public static StringAtom HashDollarString = new StringAtom("#$");
	public static StringAtom CommentEndString = new StringAtom("-->");
	public static Compound CompoundSlot6;
	public static StringAtom MiscSupportString = new StringAtom("MiscSupport");
	public static Compound CompoundSlot7;
	public static StringAtom RequireString = new StringAtom("require");
	public static StringAtom HttpContextString = new StringAtom("HttpContext");
	public static Compound CompoundSlot8;
	public static StringAtom DollarString = new StringAtom("$");
	public static StringAtom IncludeString = new StringAtom("include");
	public static StringAtom EndString = new StringAtom("End");
	public static StringAtom HtmlMarkerString = new StringAtom("$$jsp@html");
	public static StringAtom ResponseString = new StringAtom("Response");
	public static StringAtom DefineUpperString = new StringAtom("DEFINE");
	public static Compound CompoundSlot9;
}

[Serializable]
public class ConstructsFile: FileBase
{
	/// <summary>
	/// Every call's result is forced with forceAllSolutions before the next line runs, so each
	/// installer sees the environment as the previous steps left it. The steps are Prepare, seven
	/// installers on CallMarker, a direct binding, one more installer on CallMarker, and finally
	/// one on ExitMarker.
	/// </summary>
	public override int initialize(Environment env,Globals globals)
	{
		// Prepare is forced first, so all of its work finishes before any registration begins.
		Prepare(env, globals).forceAllSolutions();
		RuleConstructor3.DefineConstructor(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		ChoiceForm.Install(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		RuleConstructor.Install(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		PatternConstructor.Define(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		RuleConstructor2.Install(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		SequenceConstructor.Install(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		SolutionCollector.Install(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		// Unlike the calls around it, this binds CallMarker directly to a new FunctionClosure
		// built from the same env and globals. It runs after SolutionCollector and before
		// DirectiveConstructor, so only DirectiveConstructor and the final registration run after
		// this binding exists.
		env.defineVariable(SymbolConstants.CallMarker, new FunctionClosure(0, env, globals)).forceAllSolutions();
		DirectiveConstructor.Install(SymbolConstants.CallMarker, env, globals).forceAllSolutions();
		// This is the only registration keyed on ExitMarker instead of CallMarker.
		SegmentPatternConstructor.RegisterConstructor(SymbolConstants.ExitMarker, env, globals).forceAllSolutions();
		// The result is the constant 1 whatever the calls above did.
		return 1;
	}
	/// <summary>
	/// Forces Compound.nil 38 times and then returns Compound.nil itself. Because initialize calls
	/// forceAllSolutions on that result, nil is forced 39 times in all during initialization.
	/// </summary>
	public Flowable Prepare(Environment env, Globals globals)
	{
		for (int i = 0; i < 38; i++)
			Compound.nil.forceAllSolutions(); 
		return Compound.nil; }
}}
