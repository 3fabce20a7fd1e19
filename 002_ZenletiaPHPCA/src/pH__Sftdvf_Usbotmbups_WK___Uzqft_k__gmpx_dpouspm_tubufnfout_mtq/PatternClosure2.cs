/*
 * Rewrites control-statement forms by pattern matching. apply picks one of four rules by the
 * closure id, builds a Frame of bindings from the argument list, and returns
 * KStream.theEmptyStream when the match fails. On success the frame is adjoined to the closure's
 * environment, and a rule method builds the result by looking up the bound variables and applying
 * the looked-up operator closures. When the caller passes CallXOperator, work after the first step
 * is deferred: GenericInternalFunction or GenericPromise objects carry a label and a state array
 * back into call, which routes each label to the matching continuation.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq{

/// <summary>
/// The closure id passed to the constructor selects which of the four match-and-rewrite rules apply
/// runs (0 define, 1 functor, 2 empty segment, 3 join).
/// </summary>
[System.Serializable]
public class PatternClosure2 : ClosureAtom
{
 //closure identificator.
    private int closureid = 0;

    /// <summary>
    /// Only cid is kept; globals is not stored, and env is handed to the base class, where apply
    /// and call read it.
    /// </summary>
    public PatternClosure2(int cid,Environment env,Globals globals)
        : base(env)
    {
      closureid = cid;
    }
 
    /// <summary>
    /// Rule 3 match: the first argument is bound to Expression and the second to TrueStatement. The
    /// third must be an ElseIfMarker functor with exactly two arguments. Any arguments after it
    /// become Rest through label 4. Fewer than three arguments yields the empty stream.
    /// </summary>
    public Flowable BindLeadingArguments(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;

		if (exp != Compound.nil)
		{
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.Expression, (Flowable)exp.car));
			exp = exp.cdr;
		}
		else return KStream.theEmptyStream;

		if (exp != Compound.nil)
		{
			cframe = cframe.addBinding(new Binding(TranslatorSymbols.TrueStatement, (Flowable)exp.car));
			exp = exp.cdr;
		}
		else return KStream.theEmptyStream;

		if (exp != Compound.nil)
		{
			Flowable o = MatchFunctorBody(exp.car, cframe, env, globals);
			// Each frame produced by the ElseIfMarker match is passed through call label 4,
			// together with the arguments that follow the third one.
			return o.flatmap(new GenericInternalFunction(this, 4, new object[] { exp.cdr, env, globals }));
		}
		else
			return KStream.theEmptyStream;
    }



    /// <summary>
    /// The iseg argument of AddSegmentBinding is not read, so the Rest segment simply spans from
    /// exp to the end of the list. An empty exp gives an empty segment, not a failure.
    /// </summary>
    public Flowable MatchSegmentPattern(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      return AddSegmentBinding(exp,exp,cframe,env,globals);

    }

      



    public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
    {
      return cframe = cframe.addBinding(new Binding(TranslatorSymbols.Rest, (Flowable)new SegmentAtom(exp,Compound.nil)));
    }



    /// <summary>
    /// wfeFunctorCheckExpression returning null is treated as "not an ElseIfMarker functor".
    /// Otherwise its cdr, the functor's arguments, must hold exactly two items.
    /// </summary>
    public Flowable MatchFunctorBody(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
      exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.ElseIfMarker);
      if (exp != null) return MatchTwoElements(((Compound)exp).cdr,cframe,env,globals);
      else return KStream.theEmptyStream;

    }

    /// <summary>
    /// The arity check comes first, so a functor with one or three arguments binds nothing and
    /// fails. With exactly two, the first becomes Expression2 and the second Statement2.
    /// </summary>
    public Flowable MatchTwoElements(Compound exp,Frame cframe,Environment env,Globals globals)
    {

       if (exp.Length() == 2)
       {

          cframe = cframe.addBinding(new Binding(TranslatorSymbols.Expression2, (Flowable) exp.car));

          exp = exp.cdr;

          cframe = cframe.addBinding(new Binding(TranslatorSymbols.Statement2, (Flowable) exp.car));

          exp = exp.cdr;

          return cframe;
       } else
         {
           return KStream.theEmptyStream;
         }


    }


    /// <summary>
    /// Builds the nested form: an IfToken application over Expression and TrueStatement, followed
    /// by an inner IfToken application over Expression2, Statement2 and the Rest items. The inner
    /// list is assembled with crossCons/crossAppend ending in Compound.nil.
    /// </summary>
    public Flowable ApplyJoinRule(Environment env,Globals globals)
    {
      return env.lookupVariable(TranslatorSymbols.IfToken).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.TrueStatement).crossCons(env.lookupVariable(TranslatorSymbols.IfToken).apply(env.lookupVariable(TranslatorSymbols.Expression2).crossCons(env.lookupVariable(TranslatorSymbols.Statement2).crossCons(env.lookupVariable(TranslatorSymbols.Rest).crossAppend(Compound.nil))),null,globals).crossCons(Compound.nil))),null,globals);
	
    }





    /// <summary>
    /// Rule 2 match: exactly one argument, and it must be an empty SegmentAtom. On success an empty
    /// frame is returned, since the rule needs no variables.
    /// </summary>
    public Flowable MatchEmptySegment(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;

      if(exp != Compound.nil && exp.cdr == Compound.nil)

	 if (exp.car is SegmentAtom && ((SegmentAtom) exp.car).isEmpty())

	     return cframe;
	 else
	    return KStream.theEmptyStream;

      else

	    return KStream.theEmptyStream;

    }



    /// <summary>
    /// The empty segment is rewritten as a Segment application with no arguments.
    /// </summary>
    public Flowable ApplyEmptySegmentRule(Environment env,Globals globals)
    {
      return env.lookupVariable(TranslatorSymbols.Segment).apply(Compound.nil,null,globals);
	
    }





    /// <summary>
    /// Rule 1 match: exactly one argument, which must be a SegmentAtom.
    /// </summary>
    public Flowable MatchSingleElement(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;

      if (exp != Compound.nil && exp.cdr == Compound.nil)

	 return MatchSegmentElement(exp.car,cframe,env,globals);

      else

	    return KStream.theEmptyStream;


    }

      



    public Flowable MatchSegmentElement(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
       // code for segment declaration with a segment value
       // on the Rhs;
       if (exp is SegmentAtom)
	   return MatchLastElement(((SegmentAtom) exp).segmentValue(),cframe,env,globals);  
       else

	  return KStream.theEmptyStream;


    }


    /// <summary>
    /// The segment must hold exactly one element. For example, a two-statement segment fails here
    /// even if its first element is a TempBlockMarker.
    /// </summary>
    public Flowable MatchLastElement(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      // code for one segment decl;
      if (exp != Compound.nil && exp.cdr == Compound.nil)

	return MatchFunctorElement(exp.car,cframe,env,globals);

      else

	return KStream.theEmptyStream;
    
    }
      



    public Flowable MatchFunctorElement(Sexp exp,Frame cframe,Environment env,Globals globals)
    {

      // code for functor check;
      exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.TempBlockMarker);
      // The TempBlockMarker functor's arguments, possibly none, are all bound as InitExps.
      if (exp != null) return MatchFunctorArguments(((Compound)exp).cdr,cframe,env,globals);
      else return KStream.theEmptyStream;
    }


    public Flowable MatchFunctorArguments(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      // code to build a new frame corresponding to arg list;
      return AddSegmentFrame(exp,exp,cframe,env,globals);
    }


    public Flowable AddSegmentFrame(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
    {

      // The iseg argument is unused; the segment runs from exp to the end of the argument list.
      return cframe = cframe.addBinding(new Binding(TranslatorSymbols.InitExps, (Flowable)new SegmentAtom(exp,Compound.nil)));
    }


    /// <summary>
    /// Wraps the InitExps items in a Segment, passes that to FixForInitsExps, places the result as
    /// the arguments of a TempBlockMarker form, and wraps the whole in one more Segment.
    /// </summary>
    public Flowable ApplyFunctorRule(Environment env,Globals globals)
    {
      return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.TempBlockMarker).apply(env.lookupVariable(TranslatorSymbols.FixForInitsExps).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.InitExps).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);	
    }

 



    /// <summary>
    /// Rule 0 match: exactly one argument, a SegmentAtom whose value is split into its first
    /// element and the rest.
    /// </summary>
    public Flowable MatchHeadElement(Compound exp,Environment env,Globals globals)
    {
      Frame cframe = PairFrame.nil;

      if(exp != Compound.nil && exp.cdr == Compound.nil)

	 return MatchHeadSegment(exp.car,cframe,env,globals);

      else

	    return KStream.theEmptyStream;

    }



    public Flowable MatchHeadSegment(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
       // code for segment declaration with a segment value
       // on the Rhs;
       if (exp is SegmentAtom)
	   return MatchHeadRest(((SegmentAtom) exp).segmentValue(),cframe,env,globals);  
       else

	  return KStream.theEmptyStream;


    }

      

    /// <summary>
    /// An empty segment fails. Otherwise the first element becomes FirstInit and the remaining
    /// elements, possibly none, become the RestInits segment.
    /// </summary>
    public Flowable MatchHeadRest(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      if (exp != Compound.nil)
      {

	 cframe = cframe.addBinding(new Binding(TranslatorSymbols.FirstInit, (Flowable) exp.car));

	 exp = exp.cdr;

      }else
	 return KStream.theEmptyStream;
      
	   
      return AddHeadSegmentFrame(exp,exp,cframe,env,globals);

    }


    public Flowable AddHeadSegmentFrame(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
    {

      return cframe = cframe.addBinding(new Binding(TranslatorSymbols.RestInits, (Flowable)new SegmentAtom(exp,Compound.nil)));

    }


    /// <summary>
    /// FixedFirstInit is defined in env before the lookup below, so it must be defined first.
    /// forceAllSolutions is called on the defined value, so that value is fully evaluated before it
    /// is used. The result appends a Segment holding FixedFirstInit to FixForInitsExps applied to a
    /// Segment of the RestInits items.
    /// </summary>
    public Flowable ApplyDefineRule(Environment env,Globals globals)
    {
      ((Sexp) env.defineVariable(TranslatorSymbols.FixedFirstInit,EvaluateDefinition(env,globals))).forceAllSolutions();

      return env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.FixedFirstInit).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TranslatorSymbols.FixForInitsExps).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.RestInits).crossAppend(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);


    }

      




    /// <summary>
    /// Rewrites the first initializer. If it is a FieldsDeclMarker functor containing an
    /// argument-less ConstMarker item, the result is FieldsDeclMarker applied to the items before
    /// (S1) and after (S2) that item, which drops the ConstMarker. Otherwise the expression is
    /// returned unchanged through the X binding.
    /// </summary>
    public Flowable EvaluateDefinition(Environment env,Globals globals)
    {
      Sexp expr = env.lookupVariable(TranslatorSymbols.FirstInit).getHead();
      Flowable cframe =  null;
      Frame tframe = PairFrame.nil;
      // control code for the unification code;
      if ((cframe = this.MatchHeadFunctor((Sexp) expr,tframe,env,globals)) != KStream.theEmptyStream)
      {

	 // Only the first frame of the match stream is used, so only the first ConstMarker found is
	 // removed.
	 env = env.adjoin((Frame) cframe.getHead());

	 return env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.S1).crossAppend(env.lookupVariable(TranslatorSymbols.S2).crossAppend(Compound.nil)),null,globals);
      }
      else

	    if ((cframe  = this.MakeSingleBinding((Sexp) expr,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
	      {

		 env = env.adjoin((Frame) cframe.getHead());

		 return  env.lookupVariable(TranslatorSymbols.X);

	      }
	    else

	    return  Globals.FALSE;

    }


    /// <summary>
    /// addBinding returns a frame rather than the empty stream here, so the fallback through X is
    /// taken whenever the FieldsDeclMarker match fails.
    /// </summary>
    public Flowable MakeSingleBinding(Sexp expr,Frame cframe,Environment env,Globals globals)
    {

      return cframe.addBinding(new Binding(TranslatorSymbols.X, (Flowable) expr));

    }

    public Flowable MatchHeadFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
    {

      
      exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.FieldsDeclMarker);
      
      if (exp != null) return MatchRestArguments(((Compound) exp).cdr,cframe,env,globals);
      else return KStream.theEmptyStream;

    }

    public Flowable MatchRestArguments(Compound exp,Frame cframe,Environment env,Globals globals)
    {

      return MatchSequence(exp,exp,cframe,env,globals);
    }

      


    /// <summary>
    /// Scans for a position whose item matches a ConstMarker functor. The segment from iseg to exp
    /// is bound to S1. Its end is moved forward with setEnd at each step so that it covers the
    /// items skipped so far. For example, with (a (const) b), 'a' fails, S1 is extended to (a),
    /// then (const) matches and S2 becomes (b).
    /// </summary>
    public Flowable MatchSequence(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
    {
      Frame savedframe = cframe;
      Flowable cresult = null;

      SegmentAtom currentsegment = new SegmentAtom(iseg,exp);

      cframe = cframe.addBinding(new Binding(TranslatorSymbols.S1, (Flowable)currentsegment));

      while(exp != Compound.nil)
	{
	  if ((cresult = this.MatchSequenceItem(exp,cframe,env,globals)) != KStream.theEmptyStream)
	    {
			Flowable o = cresult;
		    // The first match is returned at once. The promise (label 1) resumes the scan one
		    // position later, starting from savedframe, so that any later ConstMarker items are
		    // offered as alternatives by interleaving.
		    return o.interleave(new GenericPromise(this, 1, new object[] { exp, iseg, savedframe, env, globals }));
		}
	exp = exp.cdr;

	currentsegment.setEnd(exp);
	}

      // When the loop ends, exp is Compound.nil, so this call yields the empty stream.
      return this.MatchSequenceItem(exp,cframe,env,globals);
    }



    /// <summary>
    /// Each frame from the functor check is passed through call label 0, together with the items
    /// after the matched one, which then become the S2 segment.
    /// </summary>
    public Flowable MatchSequenceItem(Compound exp, Frame cframe, Environment env, Globals globals)
    {
		if (exp != Compound.nil)
		{
			Flowable o = MatchSequenceFunctor(exp.car, cframe, env, globals);
			return o.flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
		}
		else
			return KStream.theEmptyStream;
    }


    public Flowable MatchSequenceTail(Compound exp,Frame cframe,Environment env,Globals globals)
    {
      return AddSequenceSegment(exp, exp, cframe, env, globals);
    }

    public Flowable AddSequenceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {

      return cframe = cframe.addBinding(new Binding(TranslatorSymbols.S2, (Flowable)new SegmentAtom(exp, Compound.nil)));
    }

    public Flowable MatchSequenceFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      // The item must be a ConstMarker functor, and CheckEmptyTail then requires it to have no
      // arguments.
      exp = (Sexp) WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.ConstMarker);
      if (exp != null) return CheckEmptyTail(((Compound)exp).cdr,cframe,env,globals);
      else return KStream.theEmptyStream;

    }



    public Flowable CheckEmptyTail(Compound exp,Frame cframe,Environment env,Globals globals)
    {
    if (exp == Compound.nil) return cframe;
    else return KStream.theEmptyStream;
    
    }


/// <summary>
/// Continuation dispatcher for the labels used in this class. Labels 0, 1 and 4 continue matching
/// with the frame passed in arg. Labels 2, 3 and 5 adjoin arg's head frame to the closure's env,
/// record that environment in InternalFunction.addjoinresult, and run the define, functor or join
/// rule respectively.
/// </summary>
public override Flowable call(int label,object[] state,Sexp arg)
       {
           Flowable result = null;
		   switch (label)
		   {

			case 0:
				result = MatchSequenceTail((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
                    break;
       
            
			case 1:
				// Resumes MatchSequence after the item at state[0], keeping the original segment
				// start and the frame saved before S1 was bound.
				result = MatchSequence(((Compound)state[0]).cdr,(Compound) state[1],(Frame) state[2],(Environment) state[3],(Globals) state[4]);
                    break;
            
           
		   case 2:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			        result = ApplyDefineRule(InternalFunction.addjoinresult,(Globals) state[0]);
                break;
            
			case 3:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
			        result = ApplyFunctorRule(InternalFunction.addjoinresult,(Globals) state[0]);
               break;
            
			case 4:
				result = MatchSegmentPattern((Compound) state[0],(Frame) arg,(Environment) state[1],(Globals) state[2]);
                 break;
            
			case 5:
				InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
				result = ApplyJoinRule(InternalFunction.addjoinresult,(Globals) state[0]);
                 break;
		   }

	      return result;
       }


/// <summary>
/// Without CallXOperator, only the first matching frame (t.getHead()) is rewritten. With it, every
/// frame in t is flatmapped through labels 5, 3 or 2. An id outside 0–3 leaves both t and result
/// null, so null is returned.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {

      Flowable result = null;
      Flowable t = null;

      switch (this.closureid)
      {
		case 3: 
				t = this.BindLeadingArguments(args,env,globals);	
                if (t != KStream.theEmptyStream)			
		       if (exp != TranslatorSymbols.CallXOperator )

			   result = ApplyJoinRule(env.adjoin((Frame) t.getHead()),globals);
		       else

			   result = t.flatmap(new GenericInternalFunction(this, 5, new object[] { globals }));

	    break;

		case 2: 
				t = this.MatchEmptySegment(args,env,globals);
                if (t != KStream.theEmptyStream)
		       result = (ApplyEmptySegmentRule(env.adjoin((Frame) t.getHead()),globals));
	    break;



		case 1: 
				t = this.MatchSingleElement(args,env,globals);
                if (t != KStream.theEmptyStream)
		       if (exp != TranslatorSymbols.CallXOperator )

			   result = ApplyFunctorRule(env.adjoin((Frame) t.getHead()),globals);
		       else

			   result = t.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));

	    break;
	   

		case 0: 
				t = this.MatchHeadElement(args,env,globals);
                if (t != KStream.theEmptyStream)
		       if (exp != TranslatorSymbols.CallXOperator )

			   result = ApplyDefineRule(env.adjoin((Frame) t.getHead()),globals);
		       else

			   result = t.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));

	    break;
	    }
		// On a failed match, a CallXOperator call gets the empty stream, a symbol is returned as
		// it is, and any other expression raises OutOfTheLanguageException.
		if (t == KStream.theEmptyStream) {
                   if (exp == TranslatorSymbols.CallXOperator )
		     result =   KStream.theEmptyStream;
                   else if (exp is SymbolAtom)
		     result = (Flowable) exp;
                   else throw new OutOfTheLanguageException(exp);
               }
               return result;
    }
}

}
