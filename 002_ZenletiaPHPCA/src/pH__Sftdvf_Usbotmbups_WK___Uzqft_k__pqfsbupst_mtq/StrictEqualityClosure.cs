/*
 * Holds the two closures of a strict equality operator, chosen by closureid, and both read
 * LeftSide and RightSide from the captured environment. Id 1 accepts the CSharp target and builds
 * the output expression. That expression compares both operands with PercentEqualEqual after
 * coercing them to a shared winner type, compares their type-name method calls too, and joins the
 * two tests with PercentAndWord. Id 0 takes a Scope, converts both operands to types and joins
 * those, but returns the type it stored in MyType from ColonBoolean.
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
			public class StrictEqualityClosure:ClosureAtom
			{private int closureid = 0;
			public StrictEqualityClosure(int cid, Environment env, Globals globals):base(env)
									{ closureid=cid; }
														public Flowable MatchCSharpArgs(Compound exp, Environment env, Globals globals)
										{ Frame bs=PairFrame.nil;
										// Matches one argument that is CSharp itself or a typed
										// expression whose inner expression is CSharp; nothing is
										// bound, so the frame stays empty.
										if(exp!=Compound.nil&&exp.cdr==Compound.nil)
										  {if(!exp.car.equalp(KnownSymbols.CSharp))
		    if(!exp.car.typedExpressionp()||
		       !exp.car.getExpression().equalp(KnownSymbols.CSharp))
		      return KStream.theEmptyStream;			
		return bs; }
										else return KStream.theEmptyStream; }
										public Flowable CSharpBody(Environment env, Globals globals)
													   {
	  // WinnerType comes from TypeExpQuestion on the two operands and is forced at once, so the
	  // ForceType calls below can look it up.
	  env.defineVariable(KnownSymbols.WinnerType, env.lookupVariable(KnownSymbols.TypeExpQuestion).apply(env.lookupVariable(KnownSymbols.LeftSide)
	  .crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)),
	    null,
	   globals)).forceAllSolutions();
	// For operands a and b with winner W the shape is PercentAndWord over
	// PercentParen(PercentEqualEqual(ForceType(W,a), ForceType(W,b))) and
	// PercentParen(PercentEqualEqual(GetTypeCall a, GetTypeCall b)).
	return
	env
	  .lookupVariable(KnownSymbols.PercentAndWord)
	  .apply(
	   env
	    .lookupVariable(KnownSymbols.PercentParen).apply(
	   env
	    .lookupVariable(KnownSymbols.PercentEqualEqual).apply(
	           env
	      .lookupVariable(KnownSymbols.ForceType)
	      .apply(
	      env.lookupVariable(KnownSymbols.WinnerType)
	        .crossCons(env.lookupVariable(KnownSymbols.LeftSide)
	        			.crossCons(Compound.nil)),
	    null,
	    globals)
	        .crossCons(
	    env.lookupVariable(KnownSymbols.ForceType)
	       .apply(
	       env.lookupVariable(KnownSymbols.WinnerType)
	        .crossCons(env.lookupVariable(KnownSymbols.RightSide)
	        			.crossCons(Compound.nil)),
	    null,
	    globals)
	    			.crossCons(Compound.nil)),
	    null,
	    globals)
	   .crossCons(Compound.nil),
	    null,
	    globals)
	   .crossCons(
	   env
	    .lookupVariable(KnownSymbols.PercentParen).apply(
	   env
	    .lookupVariable(KnownSymbols.PercentEqualEqual).apply(
	      GetTypeCall(KnownSymbols.LeftSide, env, globals)
	        .crossCons(GetTypeCall(KnownSymbols.RightSide, env, globals)
	        			.crossCons(Compound.nil)),
	    null,
	    globals)
	   .crossCons(Compound.nil),
	    null,
	    globals)
	   .crossCons(Compound.nil)),
	    null,
	    globals); }
	   /// <summary>
	   /// Builds a call node: PercentDot joins the Arrow form of the operand with a PercentId made
	   /// from a one-element list holding OperatorTokens.GetTypeName, and PercentCall applies it to
	   /// an empty PercentParam list. That list is created on first use, then kept in
	   /// OperatorTokens.ReservedCompoundA and reused.
	   /// </summary>
	   public Flowable GetTypeCall(SymbolAtom side, Environment env, Globals globals)
													   {
	return
	env
	  .lookupVariable(KnownSymbols.PercentCall)
	  .apply(
	   env
	    .lookupVariable(KnownSymbols.PercentDot)
	    .apply(
	     env
	      .lookupVariable(KnownSymbols.Arrow)
	      .apply(
	       env.lookupVariable(side)
	        .crossCons(Compound.nil),
	    null,
	    globals)
	      .crossCons(
	     env
	      .lookupVariable(KnownSymbols.PercentId)
	      .apply(
	       OperatorTokens.ReservedCompoundA ?? (OperatorTokens.ReservedCompoundA = new Compound(OperatorTokens.GetTypeName, Compound.nil)),
	    null,
	    globals)
	        .crossCons(Compound.nil)),
	    null,
	    globals)
	    .crossCons(
	     env
	      .lookupVariable(KnownSymbols.PercentParam)
	      .apply(
	       Compound.nil,
	    null,
	    globals)
	        .crossCons(Compound.nil)),
	    null,
	    globals); }
	   public Flowable MatchScopeArgs(Compound exp, Environment env, Globals globals)
										{ Frame bs=PairFrame.nil;
										// Same rule as ToType's matcher: exactly one Scope
										// argument bound to Sco, otherwise the empty stream.
										if(exp!=Compound.nil&&exp.cdr==Compound.nil)
										  {if(AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
		      bs = bs.addBinding(new Binding(KnownSymbols.Sco,exp.car));
		    else return KStream.theEmptyStream;
										return bs; }
										else return KStream.theEmptyStream; }
	   /// <summary>
	   /// MyType is set to the ColonBoolean result before any operand work; Tipo1 is LeftSide
	   /// converted under Sco by TotypeStar and is forced, so JoinOperandTypes can read it.
	   /// </summary>
	   public Flowable TypeBody(Environment env, Globals globals)
													   {
	      env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply(
	      Compound.nil,
	    null,
	   globals)).forceAllSolutions();
	    (env.defineVariable(KnownSymbols.Tipo1, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide)
	    	.crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)),
	    null,
	   globals))).forceAllSolutions();
	  // The join is forced only for what it does; its value is dropped, and the method answers
	  // MyType.
	  JoinOperandTypes(env,globals).forceAllSolutions();
	  return env.lookupVariable(KnownSymbols.MyType); }
	   /// <summary>
	   /// Defines Tipo2 as RightSide converted under the same Sco and forces it, then uses
	   /// MUtils.the_sexecuting to send Joint to Tipo1 with Tipo2 as the one argument.
	   /// </summary>
	   public Flowable JoinOperandTypes(Environment env, Globals globals)
													   {
	   
	   (env.defineVariable(KnownSymbols.Tipo2, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide)
	   .crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)),
	    null,
	   globals))).forceAllSolutions();
	   return
	   MUtils.the_sexecuting(KnownSymbols.Joint,env.lookupVariable(KnownSymbols.Tipo1)).apply(env.lookupVariable(KnownSymbols.Tipo2)
	  .crossCons(Compound.nil),
	    null,
	   globals); }
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result = null;Flowable frame=null;
	switch(closureid){
				case 1:
		  frame = MatchCSharpArgs(args, env, globals);
		  if(frame != KStream.theEmptyStream)
		    result = CSharpBody(env.adjoin((Frame) frame.getHead()),globals);
		  break;
		case 0:
		  frame = MatchScopeArgs(args, env, globals);
		  if(frame != KStream.theEmptyStream)
		    result = TypeBody(env.adjoin((Frame) frame.getHead()),globals);
		  break;
		}
	// A failed match gives the empty stream for CallXOperator, returns any other symbol unchanged,
	// and throws OutOfTheLanguageException otherwise; an id other than 0 or 1 leaves frame and
	// result null, so null is returned.
	if(frame == KStream.theEmptyStream) {
	  if(exp == KnownSymbols.CallXOperator) result = KStream.theEmptyStream;
	  else if(exp is SymbolAtom) result = exp;
	  else throw new OutOfTheLanguageException(exp);
		}
	return result;
}

			}
}
