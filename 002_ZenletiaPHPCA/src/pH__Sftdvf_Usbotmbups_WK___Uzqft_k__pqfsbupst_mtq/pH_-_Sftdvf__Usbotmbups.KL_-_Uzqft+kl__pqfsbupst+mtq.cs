/*
 * Builds an expression object whose text joins two operands with the bitwise-and operator token.
 * PrimitiveRule17 matches a two-element operand list into LeftSide and RightSide, and its body
 * defines variables whose values are RuleClosure1 instances, told apart by a numeric id, or
 * ConditionalClosure instances. RuleClosure1.apply picks a body by that id, checks the argument
 * list, and runs the body in the environment extended with the bound frame. The bodies store and
 * read a self value, compute a type through CalcType and store it in TypeKeyword, and render the
 * expression as text. execbody must define the self section before the translation section,
 * because the translation section calls Myself at once.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
//////////////////////////////////////////////////////////////////////////////
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
//////////////////////////////////////////////////////////////////////////////
// [Serializable] class RuleClosure
//////////////////////////////////////////////////////////////////////////////
[Serializable]
public class RuleClosure1 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{

	/// <summary>
	/// Target for CalculateType's conditional. Label 723 returns the stored TypeKeyword value.
	/// Label 724 calls CalcType with no arguments and stores the result in TypeKeyword. Any other
	/// label yields null.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable resp = null;
		switch(label)
		{
		case 723:
			resp =(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.TypeKeyword);
			break;
		case 724:
			resp =(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals));
			break;
		}
		return resp;
	}
	/// <summary>
	/// Renders the expression as one string by applying StringAppend to a four-element list:
	/// tostring* of LeftSide, the BitwiseAndOp token, tostring* of RightSide, then SpaceText. The
	/// list is built back to front with crossCons onto nil, which keeps that order. LeftSide and
	/// RightSide must be reachable from env, as match binds them.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	TranslateExpression(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{return
		env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(((Sexp)OperatorTokens.BitwiseAndOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);}
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	GetSelf(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{return
		env.lookupVariable(KnownSymbols.TSelf);}
	/// <summary>
	/// Accepts exactly one argument, meaning a non-nil list whose cdr is nil. For (x) it returns a
	/// frame binding Me to x. For () or (x y) it returns the empty stream, which apply treats as a
	/// failed match.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		Zenletia.Kablok.Runtime.evaluator.environments.Frame resp = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil))
		{
			resp = resp.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.Me,(Flowable)exp.car));
			return resp;
		}
		else return KStream.theEmptyStream;
	}
	/// <summary>
	/// Copies the argument bound to Me into TSelf. Myself runs this body, so when
	/// DefineTranslationSection calls Myself with Self, TSelf takes Self's value.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	SetSelf(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{return
		env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));}
	/// <summary>
	/// Tests TypeKeyword with NullQuestion and flatmaps the result into an ifinternalfunction. That
	/// object carries this closure and the two ifmethod labels: 724, which computes the type and
	/// stores it through CalcType, and 723, which reads the stored value.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	CalculateType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{return
		env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(724,723,this,env,globals));}
	/// <summary>
	/// Selects the body apply runs: 0 runs CalculateType, 1 runs SetSelf, 2 runs GetSelf and 3 runs
	/// TranslateExpression. PrimitiveRule17 binds these ids to GetExpType, Myself, Clone and
	/// TostringName respectively.
	/// </summary>
	private int closureid = 0;
	//------------------------------------------------------------------------
	// constructor
	//------------------------------------------------------------------------
	public RuleClosure1(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
		: base(env)
	{
		closureid = cid;
	}
	//------------------------------------------------------------------------
	// applymethod
	//------------------------------------------------------------------------
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
	Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable resp =null;
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable args2 = null;
		// Ids 0, 2 and 3 accept only an empty argument list and run with an empty frame adjoined.
		// Id 1 needs exactly one argument. A mismatch leaves args2 as the empty stream.
		switch(closureid)
		{
		case 3:
			if (args == Compound.nil)
			{
				args2 = PairFrame.nil;
				resp = TranslateExpression(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()),globals);
			}
			else args2 = KStream.theEmptyStream;
			break;
		case 2:
			if (args == Compound.nil)
			{
				args2 = PairFrame.nil;
				resp = GetSelf(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()),globals);
			}
			else args2 = KStream.theEmptyStream;
			break;
		case 1:
			args2 = MatchSingleArgument(args,env,globals);
			if (args2 != KStream.theEmptyStream)
			resp = SetSelf(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()),globals);
			break;
		case 0:
			if (args == Compound.nil)
			{
				args2 = PairFrame.nil;
				resp = CalculateType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)args2.getHead()),globals);
			}
			else args2 = KStream.theEmptyStream;
			break;
		}
		// On a failed match, CallXOperator yields the empty stream, a symbol exp is returned as
		// the result, and anything else throws. Calls made in this file pass exp as null, so a
		// wrong argument count there throws OutOfTheLanguageException with null.
		if (args2 == KStream.theEmptyStream)
		if (exp == KnownSymbols.CallXOperator) resp = KStream.theEmptyStream; else
		if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
		resp = exp;
		else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		return resp;
	}
}
//////////////////////////////////////////////////////////////////////////////
// [Serializable] class PrimitiveRule17
//////////////////////////////////////////////////////////////////////////////
[Serializable]
public class PrimitiveRule17 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
{
	/// <summary>
	/// Defines functor in env as a new instance. The constructor also defines VjExpression as that
	/// same instance.
	/// </summary>
	public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	Register(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{return
		(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.defineVariable(functor,new PrimitiveRule17(env,globals));}
	//------------------------------------------------------------------------
	// executemethod
	//------------------------------------------------------------------------
	public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
		Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Order matters here: DefineTranslationSection looks up Myself, which
			// DefineSelfSection defines. Each section returns its last definition unforced, so it
			// is forced here, while the sections force their earlier definitions themselves.
			DefineTypeSection(env,globals).forceAllSolutions();
			DefineSelfSection(env,globals).forceAllSolutions();
			DefineTranslationSection(env,globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.CalcType,(Flowable)new ConditionalClosure(2,env,globals));
			env.defineVariable(KnownSymbols.Trans,(Flowable)new ConditionalClosure(3,env,globals));
		}
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	DefineTranslationSection(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		// Calls Myself with the value of Self, so TSelf holds that value before the translation
		// closures are defined.
		env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).forceAllSolutions();
		((Sexp)env.defineVariable(KnownSymbols.TostringName,(Flowable)new RuleClosure1(3,env,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(KnownSymbols.UpdateOper,(Flowable)new ConditionalClosure(0,env,globals))).forceAllSolutions();
		return env.defineVariable(KnownSymbols.ToType,(Flowable)new ConditionalClosure(1,env,globals));}
	/// <summary>
	/// TSelf and MyType start as nil. Myself (id 1) later sets TSelf, and Clone (id 2) reads it.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	DefineSelfSection(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		((Sexp)env.defineVariable(KnownSymbols.TSelf,(Flowable)Compound.nil)).forceAllSolutions();
		((Sexp)env.defineVariable(KnownSymbols.Myself,(Flowable)new RuleClosure1(1,env,globals))).forceAllSolutions();
		((Sexp)env.defineVariable(KnownSymbols.MyType,(Flowable)Compound.nil)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.Clone,(Flowable)new RuleClosure1(2,env,globals));}
	/// <summary>
	/// Starts TypeKeyword as nil, so the first CalculateType finds nothing stored. Binds GetExpType
	/// to the id-0 closure.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable
	DefineTypeSection(
	Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
	Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		((Sexp)env.defineVariable(KnownSymbols.TypeKeyword,(Flowable)Compound.nil)).forceAllSolutions();
		return env.defineVariable(KnownSymbols.GetExpType,(Flowable)new RuleClosure1(0,env,globals));}
	//------------------------------------------------------------------------
	// matchmethod
	//------------------------------------------------------------------------
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(
		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
		Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
		Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame resp = PairFrame.nil;
			// Succeeds only for a two-element list. For (a b) it gives a frame with LeftSide = a
			// and RightSide = b, which TranslateExpression reads. Any other length gives the empty
			// stream.
			if ((exp.Length() == 2))
			{
				resp = resp.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.LeftSide,(Flowable)exp.car));
				exp = exp.cdr;
				resp = resp.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.RightSide,(Flowable)exp.car));
				exp = exp.cdr;
				return resp;
			}
			else return KStream.theEmptyStream;
		}
	//------------------------------------------------------------------------
	// Constructor
	//------------------------------------------------------------------------
	public PrimitiveRule17(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
		 : base(
		KnownSymbols.DollarEqualBitAnd)
	{
		// Keeps the environment and globals the closures are built with, sets type to
		// VjExpression, and defines VjExpression in e as this instance.
		env = e;
		globals = g;
		type = KnownSymbols.VjExpression;
		e.defineVariable(KnownSymbols.VjExpression, this);
	}
}
//////////////////////////////////////////////////////////////////////////////
}
