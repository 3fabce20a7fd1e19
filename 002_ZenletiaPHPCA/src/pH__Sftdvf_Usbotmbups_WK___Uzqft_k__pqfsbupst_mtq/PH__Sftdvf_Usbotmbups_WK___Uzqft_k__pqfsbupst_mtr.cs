/*
 * Defines a two-operand type constructor and a pattern-matching closure, and both pass their work
 * through environment variables. ObjectTypeConstructor.match binds the two operands to LeftSide
 * and RightSide. execbody then defines, in a fixed order, the variables and closures that read and
 * write TSelf, MyType and TypeKeyword. PatternClosure3 acts as two closures chosen by id. One
 * accepts a single CSharp marker and compares both operands after a cast check. The other accepts
 * a single scope type and joins the operand types converted in that scope.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
[System.Serializable]
public class PatternClosure3 : ClosureAtom
{
	/// <summary>
	/// Callback for the ifinternalfunction in ExpandMatchResults: label 811 returns Casted as it
	/// is, and 812 computes the operand comparison in BuildExpansionCall.
	/// </summary>
	public override Flowable ifmethod(int label, Environment env, Globals globals)
	{
		Flowable s1 = null;
		switch (label)

{
	case (811):
		s1 = env.lookupVariable(KnownSymbols.Casted);
		break;
	case (812):
		s1 = BuildExpansionCall(env, globals);
		break;
}
		return s1;
	}

	/// <summary>
	/// Accepts one argument equal to CSharp, either directly or as the expression inside a typed
	/// expression. On success it returns an empty frame, since nothing needs binding.
	/// </summary>
	public Flowable MatchLiteralPattern(Compound exp, Environment env, Globals globals)
	{
		Frame s1 = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil)
	{
	if(!exp.car.equalp(KnownSymbols.CSharp))
	    if(!exp.car.typedExpressionp()|| !exp.car.getExpression().equalp(KnownSymbols.CSharp))
	        return
            (
	        Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream
	        );
	return s1;
	}
	else return
        Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	public Flowable ExpandMatchResults(Environment env, Globals globals)
{
	// Casted is defined and forced here so that the NullQuestion test below can read it.
	env.defineVariable(KnownSymbols.Casted, env.lookupVariable(KnownSymbols.CastRelationalOperator).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals)).forceAllSolutions();
	return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.Casted).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(812, 811, this, env, globals))
	;
}
	/// <summary>
	/// Computes WinnerType from both operands with TypeExpQuestion, converts each operand to that
	/// type with ForceType, and passes the two results to PercentNotEqual.
	/// </summary>
	public Flowable BuildExpansionCall(Environment env, Globals globals)
	{
		env.defineVariable(KnownSymbols.WinnerType, env.lookupVariable(KnownSymbols.TypeExpQuestion).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		return
			env.lookupVariable(KnownSymbols.PercentNotEqual).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)), null, globals).crossCons(
				   env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(
				   Compound.nil
				   ))
				   , null, globals)
				   ;
	}
	/// <summary>
	/// Binds the single argument to Sco only when AMHelper.isType finds that it is a Scope. Other
	/// values, or any argument count other than one, give the empty stream.
	/// </summary>
	public Flowable MatchTypedPattern(Compound exp, Environment env, Globals globals)
	{
		Frame s1 = PairFrame.nil;
	if (exp != Compound.nil && exp.cdr == Compound.nil)
	{
		if(AMHelper.isType(KnownSymbols.Scope,exp.car,env,globals))
		s1 = s1.addBinding(new Binding(KnownSymbols.Sco, exp.car));
		else return
            (
	        Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream
	        );
		return s1;
	}
	else return
        Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}

	/// <summary>
	/// MyType is reset from ColonBoolean before the matcher runs. Tipo1 must be defined before
	/// ExecuteMatcher reads it.
	/// </summary>
	public Flowable RegisterMatcherBindings(Environment env, Globals globals)
{
	env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
	env.defineVariable(KnownSymbols.Tipo1, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();

	// The matcher result is forced only for its effects and then discarded, so callers receive
	// MyType.
	ExecuteMatcher(env, globals).forceAllSolutions();
	return
			 env.lookupVariable(KnownSymbols.MyType)
			;
}
	public 
	
	
	
	Flowable ExecuteMatcher(Environment env, Globals globals)
	{
		// Converts RightSide in the Sco scope the same way LeftSide was converted for Tipo1, then
		// applies the Joint matcher built from Tipo1 to Tipo2.
		env.defineVariable(KnownSymbols.Tipo2, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
		return
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.Tipo1)).apply(env.lookupVariable(KnownSymbols.Tipo2).crossCons(Compound.nil), null, globals)
			;
	}


private int closureid = 0;
	public PatternClosure3(int cid, Environment env, Globals globals) : base(env)
	{
		this.closureid = cid;
	}
	/// <summary>
	/// Id 1 dispatches to the CSharp-marker pattern and id 0 to the scope pattern. The frame from
	/// the match is adjoined to the closure environment, so Sco is visible to the helpers. A failed
	/// match is handled the same way as in BindingClosure2.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp,Globals globals)
	{
		Flowable p1 = null;
		Flowable s1a = null;

		switch (this.closureid)
                    {
			case
            1: 
                s1a = MatchLiteralPattern(args, env, globals);
				if( s1a != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) p1 = ExpandMatchResults(env.adjoin(s1a.getHead()), globals);

				break;
			case
            0: 
                s1a = MatchTypedPattern(args, env, globals);
				if( s1a != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) p1 = RegisterMatcherBindings(env.adjoin(s1a.getHead()), globals);

				break;
}

		if(s1a == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
	if(exp == KnownSymbols.CallXOperator)
	p1 = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	else if(exp is SymbolAtom) p1 = exp;
	else throw new OutOfTheLanguageException(exp);
	return p1;
	}
}
/// <summary>
/// Type constructor registered under VjExpression. Its instances take two operands and set up the
/// closures in execbody.
/// </summary>
[System.Serializable]
public class ObjectTypeConstructor : TypeConstructor
	{
	/// <summary>
	/// Binds functor to a new instance. The constructor also defines VjExpression in the same
	/// environment, so one call creates two bindings to the same object.
	/// </summary>
	public static
	
	
	
	Flowable
	DefineConstructor(SymbolAtom functor,Environment env, Globals globals)
{
	
	
	
	return env.defineVariable(functor, new ObjectTypeConstructor(env, globals))
	
	;
}
		/// <summary>
		/// The order matters. RegisterConstructorMethods defines TSelf and Myself before
		/// RegisterInstanceMethods calls Myself. RegisterInitializer defines TypeKeyword as nil
		/// before the setVariable below overwrites it with the DollarBoolean result.
		/// </summary>
		public override void execbody(Environment env, Globals globals)
	{
		
		
		
		RegisterInitializer(env, globals)
		
		.
		forceAllSolutions();
		RegisterConstructorMethods(env, globals)
		
		
		.
		forceAllSolutions();
		RegisterInstanceMethods(env, globals)
		
		
		.
		forceAllSolutions();
		env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
		env.defineVariable(KnownSymbols.Trans, new OperandTypeClosure(1,env, globals));
	}
	public Flowable RegisterInstanceMethods(Environment env, Globals globals)
	{
		// Calls the id-1 closure with Self, which stores Self in TSelf, so Clone (id 2) returns
		// it.
		env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
		env.defineVariable(KnownSymbols.TostringName, new BindingClosure2(3, env, globals)).forceAllSolutions();
		return
            env.defineVariable(KnownSymbols.ToType, new OperandTypeClosure(0, env, globals))
			;
	}
	
	/// <summary>
	/// TSelf and MyType start as nil. Myself writes TSelf and Clone reads it.
	/// </summary>
	public Flowable RegisterConstructorMethods(Environment env, Globals globals)
{
	env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
	env.defineVariable(KnownSymbols.Myself, new BindingClosure2(1, env, globals)).forceAllSolutions();
	env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
	return
			 env.defineVariable(KnownSymbols.Clone, new BindingClosure2(2, env, globals))
			;
}
	public 
	
	
	
	Flowable RegisterInitializer(Environment env, Globals globals)
	{
		// TypeKeyword must exist before GetExpType (id 0) reads or sets it.
		env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
		return
			 env.defineVariable(KnownSymbols.GetExpType, new BindingClosure2(0, env, globals))
			;
	}

/// <summary>
/// Accepts exactly two operands. For (a b), LeftSide is bound to a and RightSide to b, and any
/// other length gives the empty stream.
/// </summary>
public override Flowable match(Compound exp,Environment env, Globals globals)
	{
		Frame s1 = PairFrame.nil;

	if(exp.Length() == 2)
	{
		s1 = s1.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));

		exp =  exp.cdr;
		s1 = s1.addBinding(new Binding(KnownSymbols.RightSide, exp.car));

		exp =  exp.cdr;

	return s1;
	}
	else
	return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}


	/// <summary>
	/// Uses DollarEqualEqual as the base symbol and VjExpression as the type, then defines
	/// VjExpression as this instance in the given environment.
	/// </summary>
	public ObjectTypeConstructor(Environment e, Globals g) : base(KnownSymbols.DollarEqualEqual)
	{
		this.env = e;
		this.globals = g;

		this.type = KnownSymbols.VjExpression;

		e.defineVariable(KnownSymbols.VjExpression, this);
	}
	}
}
