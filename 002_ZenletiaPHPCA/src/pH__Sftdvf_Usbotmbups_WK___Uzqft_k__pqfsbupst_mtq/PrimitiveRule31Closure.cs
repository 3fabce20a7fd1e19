/*
 * Runs the four closures installed by PrimitiveRule31, with closureid choosing which one. Id 0
 * returns the type kept in TypeKeyword, computing it when needed. Id 1 calls GetType on
 * Expression, id 2 passes Expression through Arrow and PercentAt, and id 3 converts Expression
 * under a Scope with TotypeStar. Each apply matches its arguments into a frame, runs the body in
 * the captured environment extended by that frame, and on a failed match falls back on a shared
 * rule.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
			[System.Serializable]
			public class PrimitiveRule31Closure:ClosureAtom
			{public override Flowable ifmethod(int label, Environment env, Globals globals)
	{ Flowable result=null;
	// Label 821 reads back the stored TypeKeyword; label 822 runs CalcType with no arguments and
	// stores the result into TypeKeyword with setVariable, so later reads see it.
	switch(label){case 821:result=env.lookupVariable(KnownSymbols.TypeKeyword);
	break;
	case 822:result=env.setVariable(KnownSymbols.TypeKeyword,env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
	break;
}
	return result;
	}
	/// <summary>
	/// Set once in the constructor: 0 GetExpType, 1 CalcType, 2 Trans, 3 ToType; any other value
	/// matches no case in apply.
	/// </summary>
	private int closureid = 0;
public PrimitiveRule31Closure(int cid, Environment env, Globals globals):base(env)
									{ closureid=cid; }
														public Flowable MatchToTypeArgs(Compound exp, Environment env, Globals globals)
										{ Frame bs=PairFrame.nil;
										// Accepts exactly one argument that AMHelper.isType
										// reports as a Scope and binds it to Sco; a non-Scope
										// argument or a list of another length gives the empty
										// stream.
										if(exp!=Compound.nil&&exp.cdr==Compound.nil)
										  {if(AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
		      bs = bs.addBinding(new Binding(KnownSymbols.Sco,exp.car));
		    else return KStream.theEmptyStream;
										return bs; }
										else return KStream.theEmptyStream; }
										public Flowable ToTypeBody(Environment env, Globals globals)
													   {
	return
	env
	  .lookupVariable(KnownSymbols.TotypeStar)
	  .apply(
	       env
	        .lookupVariable(KnownSymbols.Expression)
	        .crossCons(
		  env
		    .lookupVariable(KnownSymbols.Sco)
		    .crossCons(Compound.nil)),
	    null,
	   globals); }
	   public Flowable MatchTransArgs(Compound exp, Environment env, Globals globals)
										{ Frame bs=PairFrame.nil;
										// Binds the single argument to Tl; TransBody never reads
										// Tl and works only from Expression.
										if(exp!=Compound.nil&&exp.cdr==Compound.nil)
										  { bs = bs.addBinding(new Binding(KnownSymbols.Tl,exp.car));
										return bs; }
										else return KStream.theEmptyStream; }
										public Flowable TransBody(Environment env, Globals globals)
													   {
	return
	env
	  .lookupVariable(KnownSymbols.PercentAt)
	  .apply(
	       env
	        .lookupVariable(KnownSymbols.Arrow)
	        .apply(
		  env
	           .lookupVariable(KnownSymbols.Expression)
	           .crossCons(Compound.nil),
	        null,
	       globals)
	         .crossCons(Compound.nil),
	    null,
	   globals); }
	   public Flowable CalcTypeBody(Environment env, Globals globals)
													   {
	return
	env
	  .lookupVariable(KnownSymbols.GetType)
	  .apply(
	       env
	        .lookupVariable(KnownSymbols.Expression)
	        .crossCons(Compound.nil),
	    null,
	   globals); }
	   /// <summary>
	   /// Tests TypeKeyword with NullQuestion and flatmaps that result into ifinternalfunction,
	   /// which dispatches to ifmethod label 822 or 821, so the type is either computed through
	   /// CalcType or read from TypeKeyword.
	   /// </summary>
	   public Flowable GetExpTypeBody(Environment env, Globals globals)
													   {
	return
	env
	  .lookupVariable(KnownSymbols.NullQuestion)
	  .apply(
	       env
	        .lookupVariable(KnownSymbols.TypeKeyword)
	        .crossCons(Compound.nil),
	    null,
	   globals)
	   .flatmap(new ifinternalfunction(822, 821, this, env, globals)); }
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result = null;Flowable frame=null;
	switch(closureid){
				case 3:
		  frame = MatchToTypeArgs(args, env, globals);
		  if(frame != KStream.theEmptyStream)
		    result = ToTypeBody(env.adjoin((Frame) frame.getHead()),globals);
		  break;
		case 2:
		  frame = MatchTransArgs(args, env, globals);
		  if(frame != KStream.theEmptyStream)
		    result = TransBody(env.adjoin((Frame) frame.getHead()),globals);
		  break;
		case 1:
		  // CalcType and GetExpType take no arguments: an empty list gets a singleton empty
		  // binding as its frame, and any other list counts as a failed match.
		  if(args== Compound.nil)
		    {frame = KStream.singleton(Binding.nil);
		     result = CalcTypeBody(env.adjoin((Frame) frame.getHead()),globals);}
		  else frame=KStream.theEmptyStream;
		  break;
		case 0:
		  if(args== Compound.nil)
		    {frame = KStream.singleton(Binding.nil);
		     result = GetExpTypeBody(env.adjoin((Frame) frame.getHead()),globals);}
		  else frame=KStream.theEmptyStream;
		  break;
		}
	// On a failed match, CallXOperator as exp gives the empty stream, any other symbol is returned
	// as is, and anything else throws OutOfTheLanguageException.
	if(frame == KStream.theEmptyStream) {
	  if(exp == KnownSymbols.CallXOperator) result = KStream.theEmptyStream;
	  else if(exp is SymbolAtom) result = exp;
	  else throw new OutOfTheLanguageException(exp);
		}
	return result;
}

			}
}
