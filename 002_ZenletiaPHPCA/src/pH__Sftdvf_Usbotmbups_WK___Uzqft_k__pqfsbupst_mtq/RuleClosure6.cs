/*
 * Implements four rule bodies behind one closure type, and the id given at construction picks
 * which one runs. Id 0 reads or recomputes a cached TypeKeyword value, 1 stores its single
 * argument into TSelf, 2 returns TSelf, and 3 builds the text form of a left-shift expression.
 * apply checks the arity, adjoins a frame to the captured environment and runs the chosen body.
 * ifmethod serves the two branch labels that ExpandGoals hands to ifinternalfunction.
 */
#pragma warning disable
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.comments;
using Zenletia.Kablok.Runtime.parser.sexpressions.whitespaces;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.frames;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[Serializable]
public class RuleClosure6 : ClosureAtom {
	public override Flowable ifmethod(int label, Environment env, Globals globals) {
		Flowable result = null;
		switch(label){
		// Label 663 reads the cached TypeKeyword, and 664 recomputes it by calling CalcType with
		// no arguments and storing the result; any other label returns null.
		case 663 : result = env.lookupVariable(KnownSymbols.TypeKeyword);
		break;
		case 664 : result = env.setVariable(KnownSymbols.TypeKeyword, 
env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
		break;
		}
		return result;
	}

	/// <summary>
	/// Calls StringAppend on four pieces in this order: TostringStar of LeftSide, the shift-left
	/// token, TostringStar of RightSide, and the space text.
	/// </summary>
	public Flowable ExpandBody(Environment env, 
Globals globals) => 
			env.lookupVariable(KnownSymbols.StringAppend).apply(
				env.lookupVariable(KnownSymbols.TostringStar).apply(
					env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil),
					null, globals).crossCons(
				((Sexp)(OperatorTokens.ShiftLeftOp)).crossCons(
				env.lookupVariable(KnownSymbols.TostringStar).apply(
					env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil),
					null, globals).crossCons(
				((Sexp)(OperatorTokens.SpaceText)).crossCons(
				Compound.nil))))				
				, null, globals);

	public Flowable ReadResult(Environment env, 
Globals globals) => env.lookupVariable(KnownSymbols.TSelf);

	public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
	{
		Frame frame = PairFrame.nil;
		// Accepts exactly one argument, so (x) binds Me to x, while () or (x y) give the empty
		// stream.
		if( exp != Compound.nil && exp.cdr == Compound.nil ) {
			frame = frame.addBinding(
			new Binding(KnownSymbols.Me, exp.car));
			return frame;
		} else {
			return KStream.theEmptyStream;
		}
	}
	
	public Flowable StoreSingleArgument(Environment env, 
Globals globals) => env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));

	/// <summary>
	/// NullQuestion is applied to TypeKeyword's current value, and the flatmap passes its result to
	/// ifinternalfunction, which calls back ifmethod with label 664 or 663.
	/// </summary>
	public Flowable ExpandGoals(Environment env, 
Globals globals) => env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), 
			null, globals).flatmap(new ifinternalfunction(664, 663, this,
 env, 
globals));
	
	/* constructor method */
	int closureid = 0;
	/// <summary>
	/// The id fixed here selects the body that apply runs; ids outside 0 to 3 leave both frame and
	/// result null, so apply returns null.
	/// </summary>
	public RuleClosure6(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
	
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable result = null;
		Flowable frame = null;
		switch( closureid ) { 
		case 3 :
			// Ids 0, 2 and 3 take no arguments: an empty list adjoins an empty frame, and any
			// argument marks the call as a mismatch.
			if( args == Compound.nil ) { frame = PairFrame.nil; result = ExpandBody(env.adjoin((Frame)frame.getHead()), globals);  } else { frame = KStream.theEmptyStream; };
			break;
		case 2 :
			if( args == Compound.nil ) { frame = PairFrame.nil; result = ReadResult(env.adjoin((Frame)frame.getHead()), globals);  } else { frame = KStream.theEmptyStream; };
			break;
		case 1 :
			// Id 1 runs its body only when BindSingleArgument produced a frame, and that frame's
			// head supplies the Me binding that StoreSingleArgument reads.
			frame = BindSingleArgument(args, env, globals); if( frame != KStream.theEmptyStream ) result = StoreSingleArgument(env.adjoin((Frame)frame.getHead()), globals);
			break;
		case 0 :
			if( args == Compound.nil ) { frame = PairFrame.nil; result = ExpandGoals(env.adjoin((Frame)frame.getHead()), globals);  } else { frame = KStream.theEmptyStream; };
			break;
		}
		// On an arity mismatch the result depends on exp: CallXOperator gives the empty stream,
		// any other symbol is returned unchanged, and anything else throws
		// OutOfTheLanguageException.
		if (frame == KStream.theEmptyStream) {
			if( exp == KnownSymbols.CallXOperator ) { result = KStream.theEmptyStream; } else if ( exp is SymbolAtom ) { result = exp; }
			else throw new OutOfTheLanguageException(exp);
		}

		return result;
	}

}
}
