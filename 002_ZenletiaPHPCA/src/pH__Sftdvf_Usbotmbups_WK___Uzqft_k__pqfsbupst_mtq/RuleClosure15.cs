/*
 * Runs the rule bodies for the ids that RelationConstructor4 assigns. apply dispatches on
 * closureid, matches the arguments, adjoins the resulting frame to the captured env and evaluates
 * one body method. Id 0 tests TypeKeyword and, by labels 759 and 760, reads it or sets it through
 * CalcType. Id 1 stores its single argument in TSelf, id 2 returns TSelf, and id 3 builds text
 * from LeftSide and RightSide. When the arguments do not match, a fallback keyed on exp decides
 * the result.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[Serializable]
public class RuleClosure15 : ClosureAtom
{
	 /// <summary>
	 /// These are the branch labels handed to ifinternalfunction in ApplyToEachElement: 759 returns
	 /// the current TypeKeyword, and 760 sets it to CalcType applied to no arguments. Any other
	 /// label yields null.
	 /// </summary>
	 public override Flowable ifmethod(int label, Environment env, Globals globals)
	 {
		Flowable result = null;

		  switch(label) {
		   case 759:
		       result = env.lookupVariable(KnownSymbols.TypeKeyword);
		       break;
		   case 760:
		       result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
		       break;
		    default:
		       break;
		   }

		  return result;
    }
	

	public Flowable ExpandNested(Environment env,Globals globals)
	{
	   // Passes StringAppend a four-item list: TostringStar of LeftSide, the bitwise-xor token,
	   // TostringStar of RightSide, then the space token.
	   return env.lookupVariable(KnownSymbols.StringAppend)
	             .apply(env.lookupVariable(KnownSymbols.TostringStar)
	                    .apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals)
	                    .crossCons((OperatorTokens.BitwiseXorOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons((OperatorTokens.SpaceText).crossCons(Compound.nil)))), null, globals);
	}
	public Flowable LookupOutput(Environment env,Globals globals)
	{
	   return env.lookupVariable(KnownSymbols.TSelf);
	}
	public Flowable MatchSingleArgument(Compound exp, Environment env,Globals globals)
	{

	  Frame newenv = PairFrame.nil;


	// Succeeds only for exactly one argument: (x) binds Me to x, while () or (x y) give the empty
	// stream.
	if((exp!=Compound.nil)&&(exp.cdr==Compound.nil))
	{
	   newenv = newenv.addBinding(new Binding(KnownSymbols.Me, exp.car));
	   return newenv;
	}
	else
	    return KStream.theEmptyStream; 
	}
	public Flowable BindSingleArgument(Environment env,Globals globals)
	{
	     return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
	}
	public Flowable ApplyToEachElement(Environment env,Globals globals)
	{
	   // Tests TypeKeyword with NullQuestion and hands the outcome to ifinternalfunction with
	   // labels 760 and 759, which ifmethod handles.
	   return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(760,759,this,env,globals));
	}

	
	
	
	private int closureid = 0;

	
	public RuleClosure15(int cid, Environment env,Globals globals) : base(env)
	{
	    closureid = cid;

	}

	
	public override Flowable apply(Compound args, Flowable exp,Globals globals)
	{
	
	  
	   Flowable result = null;
	   Flowable bindings = null;
	  
		    switch(closureid) {
		    case 3:
		      // Ids 0, 2 and 3 accept only an empty argument list; any argument makes bindings the
		      // empty stream and sends control to the fallback below.
		      if( args==Compound.nil )
		       { 

		         bindings = PairFrame.nil;
		         result = ExpandNested(env.adjoin(bindings.getHead()),globals);
		       }
		       else    
		         bindings = KStream.theEmptyStream; 
		       break;

		    case 2:
		       if( args == Compound.nil )
		       { 
		         bindings = PairFrame.nil;

		         result = LookupOutput(env.adjoin(bindings.getHead()),globals);
		       }
		       else    
		         bindings = KStream.theEmptyStream;
		       break;     

		    case 1:
		       
		       bindings = MatchSingleArgument((Compound) args, env,globals);
		      
		       if( bindings != (KStream.theEmptyStream) )
		           result = BindSingleArgument(env.adjoin(bindings.getHead()),globals);
		       break;

		    case 0:
		        if( args == Compound.nil )
		       { 
		         bindings = PairFrame.nil;

		         result = ApplyToEachElement(env.adjoin(bindings.getHead()),globals);
		       }
		       else    
		         bindings = KStream.theEmptyStream; 
		        break;


		   default:
		      break;
		   }

		   
		   // On a failed match, a CallXOperator exp yields the empty stream, any other symbol is
		   // returned as it is, and anything else raises OutOfTheLanguageException.
		   if( bindings == KStream.theEmptyStream)
		     if (exp == KnownSymbols.CallXOperator)
		          result = KStream.theEmptyStream;
		     else if( exp is SymbolAtom)
		       result = exp;
		     else
		        throw new OutOfTheLanguageException(exp);
		   return result;  
	}
	


}
}
