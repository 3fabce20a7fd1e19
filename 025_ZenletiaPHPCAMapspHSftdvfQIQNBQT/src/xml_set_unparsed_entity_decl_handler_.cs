/*
 * Rewrites a `$call` expression with exactly three arguments (b, p1, p2) into a member call on p1
 * that sets an unparsed entity handler. apply binds the incoming arguments to the expression
 * variable. ProcessExpression then checks the functor and arity through BindCallArguments and
 * AddArgumentBindings. When the match succeeds, RegisterXmlHandlers runs with the new bindings: it
 * first records several XML SAX support entries and a warning, then returns the built %call form.
 * An expression that does not match yields the empty list.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_YNMQbstfsGvodujpot_Sfmfbtf_YNMQbstfsGvodujpot_nmtq;

namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_YNMQbstfsGvodujpot_Sfmfbtf_YNMQbstfsGvodujpot_nmtq 
{


/// <summary>
/// Interned symbols used as keys into the environment; every lookupVariable in the closure fetches
/// the value bound to one of these names.
/// </summary>
[System.Serializable()]

public class SymbolNames
{
	public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
	public static SymbolAtom LogDifferentBehaviorWarning = SymbolTable.getSymbol("logm-different-behavior-1001");
	public static SymbolAtom XmlSaxDocumentManagerSupport = SymbolTable.getSymbol("supp-xmlsaxdocumentmanager");
	public static SymbolAtom XmlSaxReflectionHandlerSupport = SymbolTable.getSymbol("supp-xmlsaxreflectionhandler");
	public static SymbolAtom XmlSaxErrorHandlerSupport = SymbolTable.getSymbol("supp-xmlsaxerrorhandler");
	public static SymbolAtom XmlSaxLocatorImplSupport = SymbolTable.getSymbol("supp-xmlsaxlocatorimpl");
	public static SymbolAtom XmlSaxLexicalHandlerSupport = SymbolTable.getSymbol("supp-xmlsaxlexicalhandler");
	public static SymbolAtom XmlSaxAttributesSupport = SymbolTable.getSymbol("supp-xmlsaxattributessupport");
	public static SymbolAtom RemoveExpression = SymbolTable.getSymbol("remove-expression");
	public static SymbolAtom NewKeyword = SymbolTable.getSymbol("%new");
	public static SymbolAtom TrueKeyword = SymbolTable.getSymbol("%true");
	public static SymbolAtom LogReturnDiffValue = SymbolTable.getSymbol("logm-return-diff-value-1007");
	public static SymbolAtom LogExpressionUsedMoreThanOnce = SymbolTable.getSymbol("logm-expression-used-more-than-once-1016");
	public static SymbolAtom IsSecondaryEffectsExp = SymbolTable.getSymbol("is-secondary-effects-exp?");
	public static SymbolAtom StringAppend = SymbolTable.getSymbol("string-append");
	public static SymbolAtom Expression = SymbolTable.getSymbol("expression");
	public static SymbolAtom IdKeyword = SymbolTable.getSymbol("%id");
	public static SymbolAtom CallKeyword = SymbolTable.getSymbol("$call");
	/// <summary>
	/// Bound to the first call argument by AddArgumentBindings; the expression built in
	/// RegisterXmlHandlers reads only p1 and p2.
	/// </summary>
	public static SymbolAtom FirstArgumentSymbol = SymbolTable.getSymbol("b");
	public static SymbolAtom SingleParam = SymbolTable.getSymbol("p");
	public static SymbolAtom AddPreStats = SymbolTable.getSymbol("maps-add-pre-stats");
	public static SymbolAtom AddSupport = SymbolTable.getSymbol("add-support");
	public static SymbolAtom XmlParserSupport = SymbolTable.getSymbol("supp-xmlparsersupport");
	public static SymbolAtom CallExpression = SymbolTable.getSymbol("%call");
	public static SymbolAtom DotExpression = SymbolTable.getSymbol("%dot");
	public static SymbolAtom GetSupportClassName = SymbolTable.getSymbol("get-support-classname");
	public static SymbolAtom ParamExpression = SymbolTable.getSymbol("%param");
	public static SymbolAtom Arrow = SymbolTable.getSymbol("->");
	public static SymbolAtom NotMap = SymbolTable.getSymbol("not-map");
	public static SymbolAtom FirstParam = SymbolTable.getSymbol("p1");
	public static SymbolAtom SecondParam = SymbolTable.getSymbol("p2");
	public static SymbolAtom ThirdParam = SymbolTable.getSymbol("p3");
	public static SymbolAtom FourthParam = SymbolTable.getSymbol("p4");

}
/// <summary>
/// Static string atoms and lazily filled compounds, shared by every instance of the closure.
/// </summary>
[System.Serializable()]

public class StringAtomCache
{
	/// <summary>
	/// Filled on first use by RegisterXmlHandlers with the one-element list ("this") and reused on
	/// every later call.
	/// </summary>
	public static Compound CachedThisCompound = null;
	public static Compound CachedCompoundOne = null;
	public static Compound CachedCompoundTwo = null;
	public static Compound CachedCompoundThree = null;
	public static Compound CachedCompoundFour = null;
	public static StringAtom ParseName = new StringAtom("Parse");
	public static StringAtom QualifiedParseName = new StringAtom(".XmlSaxDocumentManager.Parse");
	public static StringAtom XmlSaxDocumentManagerName = new StringAtom("XmlSaxDocumentManager");
	public static StringAtom SetUnparsedEntityHandlerName = new StringAtom("setUnparsedEntityHandler");
	public static StringAtom SetStartElementHandlerName = new StringAtom("setStartElementHandler");
	public static StringAtom Utf8DecodeName = new StringAtom("UTF8Decode");
	public static StringAtom GetLineNumberName = new StringAtom("getLineNumber");
	public static StringAtom ContentHandlerName = new StringAtom("ContentHandler");
	public static StringAtom Utf8EncodeName = new StringAtom("UTF8Encode");
	public static StringAtom SetProcessingInstructionHandlerName = new StringAtom("setProcessingInstructionHandler");
	public static StringAtom LocatorName = new StringAtom("Locator");
	public static StringAtom QualifiedDocumentManagerName = new StringAtom(".XmlSaxDocumentManager");
	public static StringAtom XmlParserSupportName = new StringAtom("XMLParserSupport");
	public static StringAtom SetCharactersHandlerName = new StringAtom("setCharactersHandler");
	public static StringAtom TargetName = new StringAtom("dummytarget");
	public static StringAtom GetColumnNumberName = new StringAtom("getColumnNumber");
	public static StringAtom ThisName = new StringAtom("this");
	public static StringAtom SetEndElementHandlerName = new StringAtom("setEndElementHandler");

}
}

namespace Zenletia.PHPCA.Maps
{

/// <summary>
/// Closure applied to a single call form; its environment supplies the helper functions and the
/// pattern variables bound during matching.
/// </summary>
[System.Serializable()]

public class dummypackage_dummyclass_xml_set_unparsed_entity_decl_handler : ClosureAtom
{

	public dummypackage_dummyclass_xml_set_unparsed_entity_decl_handler(Environment env) 
		: base(env) 
	{
	}


	public override Flowable apply(Compound args, Flowable exp, Globals globals) 
	{
		Environment env2 = null;
		// mmpat matches the argument list against the expression variable; ProcessExpression reads
		// that variable from the environment returned here, not from the closure's own env.
		env2 = MUtils.mmpat(SymbolNames.Expression,(Sexp) args,env); 
		return ProcessExpression(env2,globals);
	}


	public Flowable ProcessExpression(Environment env,Globals globals) 
	{
		// The matched value is a list, so its head is the actual call form, e.g. ($call b p1 p2).
		Sexp exp1 = env.lookupVariable(SymbolNames.Expression).getHead();
		Flowable test1 = null;
		Frame fail1 = PairFrame.nil;
		// The empty stream signals a failed match; anything else carries the frame of argument
		// bindings.
		if (( test1 = BindCallArguments(exp1,fail1,env,globals) ) != KStream.theEmptyStream)
		{
			// Adjoining the frame makes b, p1 and p2 visible to RegisterXmlHandlers through
			// lookupVariable.
			env = env.adjoin((Frame) test1.getHead());
			return RegisterXmlHandlers(env,globals);
		}
		else
		{
			test1 = PairFrame.nil;
			// Failure returns the empty list, not the empty stream, so the caller sees an empty
			// result rather than a failed match.
			return Compound.nil;
		}

	}

	public Flowable RegisterXmlHandlers(Environment env,Globals globals) 
	{
		// Each add-support call receives a one-element list holding one support symbol's value,
		// and crossCons prepends each result. The six support results plus the print-warning
		// result form the argument list for add-pre-stats. forceAllSolutions evaluates it eagerly,
		// and its result is discarded: only the side effects matter before the expression is
		// built.
		env.lookupVariable(SymbolNames.AddPreStats).apply(env.lookupVariable(SymbolNames.AddSupport).apply(env.lookupVariable(SymbolNames.XmlSaxDocumentManagerSupport).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.AddSupport).apply(env.lookupVariable(SymbolNames.XmlSaxReflectionHandlerSupport).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.AddSupport).apply(env.lookupVariable(SymbolNames.XmlSaxErrorHandlerSupport).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.AddSupport).apply(env.lookupVariable(SymbolNames.XmlSaxLocatorImplSupport).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.AddSupport).apply(env.lookupVariable(SymbolNames.XmlSaxLexicalHandlerSupport).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.AddSupport).apply(env.lookupVariable(SymbolNames.XmlSaxAttributesSupport).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.PrintWarning).apply(env.lookupVariable(SymbolNames.LogReturnDiffValue).crossCons(Compound.nil),null,globals).crossCons(Compound.nil))))))),null,globals).forceAllSolutions();
		Flowable fail8 = env.lookupVariable(SymbolNames.CallExpression);
		// Builds the callee in two nested %dot steps: first (-> p1) dotted with "ContentHandler",
		// then that result dotted with "setUnparsedEntityHandler".
		Flowable fail9 = env.lookupVariable(SymbolNames.DotExpression).apply(env.lookupVariable(SymbolNames.DotExpression).apply(env.lookupVariable(SymbolNames.Arrow).apply(env.lookupVariable(SymbolNames.FirstParam).crossCons(Compound.nil),null,globals).crossCons(((Sexp) StringAtomCache.ContentHandlerName).crossCons(Compound.nil)),null,globals).crossCons(((Sexp) StringAtomCache.SetUnparsedEntityHandlerName).crossCons(Compound.nil)),null,globals);
		Flowable fail10 = env.lookupVariable(SymbolNames.ParamExpression);
		Flowable fail11 = env.lookupVariable(SymbolNames.IdKeyword);
		Compound exp1;
		// Reuses the cached ("this") list when present, so the compound is allocated only once
		// across all calls.
		if ( StringAtomCache.CachedThisCompound != null) exp1 = StringAtomCache.CachedThisCompound;
			else exp1 = StringAtomCache.CachedThisCompound = new Compound(StringAtomCache.ThisName,Compound.nil);
		// The result is %call applied to two items: the callee, and one %param. That %param is
		// built from (%id ("this")) followed by (-> p2). So the handler p2 is passed together with
		// a reference to "this".
		return fail8.apply(fail9.crossCons(fail10.apply(fail11.apply(exp1,null,globals).crossCons(env.lookupVariable(SymbolNames.Arrow).apply(env.lookupVariable(SymbolNames.SecondParam).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals);
	}

	/// <summary>
	/// Succeeds only when the expression's functor is $call. The non-null value is then treated as
	/// a compound whose cdr is the argument list.
	/// </summary>
	public Flowable BindCallArguments(Sexp exp,Frame cframe,Environment env,Globals globals) 
	{
		if (( exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp) SymbolNames.CallKeyword) ) != null)
			return AddArgumentBindings(((Compound) exp).cdr,cframe,env,globals);
		else
			return KStream.theEmptyStream;
	}

	public Flowable AddArgumentBindings(Compound exp,Frame cframe,Environment env,Globals globals) 
	{
		// Arity is checked after the functor is removed. For ($call x y z) the cdr (x y z) has
		// length 3, and x, y and z bind to b, p1 and p2. Any other count, including zero, gives
		// the empty stream.
		if (exp.Length() == 3)
		{
			// Each addBinding returns a new frame, so cframe is reassigned; exp advances one cell
			// per binding to keep argument order.
			cframe = cframe.addBinding(new Binding(SymbolNames.FirstArgumentSymbol, (Flowable) exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(SymbolNames.FirstParam, (Flowable) exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(SymbolNames.SecondParam, (Flowable) exp.car));
			exp = exp.cdr;
			return cframe;
		}
		else
			return KStream.theEmptyStream;
	}


}
} // package
