/*
 * A closure object whose apply picks one of four bodies by the id given to its constructor. Before
 * running a body, it binds the call's arguments to fixed symbols in a new frame added to the
 * captured environment. Body 0 runs a chain whose results, through ifinternalfunction labels
 * dispatched in ifmethod, can reach InitializeAndRun. That step saves m13212, runs RunBody under a
 * catch for UserThrownKablokException, and restores m13212. Streams with several solutions are
 * handed out lazily through ResumeStream and call, so later throws meet the same handler.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	
	[System.Serializable()]
	public class TryClosure : ClosureAtom
	{
		/// <summary>
		/// Runs the branch chosen by a label from the pairs given to ifinternalfunction in
		/// FlatmapHeadAction, EvaluateSingleChain and RunSetupSequence. A label with no case leaves
		/// the result null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable returnResult = null;
 switch(label)
 {
  case 0x000004e5:
   returnResult = (Flowable) env.lookupVariable(Symbols.m12604).apply(Compound.nil, (Flowable)null, globals);
   break;
  case 0x000004e6:
   returnResult = (Flowable) ResolveSegmentHead(env, globals);
   break;
  case 0x000004af:
   returnResult = (Flowable) InitializeAndRun(env, globals);
   break;
  case 0x000004b0:
   // m13236 is quoted, so the callee receives the symbol itself rather than its value.
   returnResult = (Flowable) env.lookupVariable(Symbols.m13234).apply(((Sexp)new QuotedAtom((Sexp)Symbols.m13236)).crossCons(Compound.nil), (Flowable)null, globals);
   break;
  case 0x000004ad:
   returnResult = (Flowable) Globals.TRUE;
   break;
  case 0x000004ae:
   returnResult = (Flowable) RunAlternateSequence(env, globals);
   break;

 }
			return returnResult;
		}
		/// <summary>
		/// Matches exactly two arguments, binding m13660 and z113661 in order. Any other count
		/// returns the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp.Length() == 2)
			{
				frame = frame.addBinding(new Binding(Symbols.m13660,(Flowable) exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(Symbols.z113661,(Flowable) exp.car));
				exp = exp.cdr;
				return frame;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable InvokeWithPair(Environment env, Globals globals)
		{
			// Rebuilds the two bound values into a new list, so (a b) is passed on to z113659 in
			// the same order.
			return 
	env.lookupVariable(Symbols.z113659)
		.apply(
						env.lookupVariable(Symbols.m13660).
						 crossCons((Flowable)
							 env.lookupVariable(Symbols.z113661).
							 crossCons(Compound.nil)),
			(Flowable) null, 
			globals);
		}
		/// <summary>
		/// Same shape as BindTwoArguments, binding z113527 and then m13522.
		/// </summary>
		public Flowable BindHeadAndTail(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp.Length() == 2)
			{
				frame = frame.addBinding(new Binding(Symbols.z113527,(Flowable) exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(Symbols.m13522,(Flowable) exp.car));
				exp = exp.cdr;
				return frame;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable FlatmapHeadAction(Environment env, Globals globals)
		{
			// Each element of z113527's value goes through the 0x4e6/0x4e5 pair, that is
			// ResolveSegmentHead or the argument-less m12604 call.
			return 
	env.lookupVariable(Symbols.z113527).
		flatmap(new ifinternalfunction(0x4e6,0x4e5,this, env,
				 globals)
			);
		}
		public Flowable ResolveSegmentHead(Environment env, Globals globals)
		{
			// Only the head of m13522's value decides the branch.
			Sexp head = (Sexp) env.lookupVariable(Symbols.m13522).getHead();
			Flowable solution = null;
			Frame sframe = PairFrame.nil;
			// hacerle el addbinding al env, en vez del cframe
      if((solution = SegmentStreamFor((Sexp) head,sframe, env, globals)) != KStream.theEmptyStream){
        env = env.adjoin((Frame) solution.getHead());
        return  env.lookupVariable(Symbols.m13522);
      }
      else{
        solution = PairFrame.nil;
        env = env.adjoin((Frame) solution.getHead());
        // For a head that is not a segment, m13522's value becomes m12604's single argument.
        return env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13522).crossCons(Compound.nil), (Flowable)null, globals);
      }
		}
		
		public Flowable SegmentStreamFor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{

			if (exp is SegmentAtom)
			{
				return SegmentStream(((SegmentAtom) exp).segmentValue(),cframe,env,globals);
			}
			return KStream.theEmptyStream;
		}
		public Flowable SegmentStream(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegment(exp,exp,cframe,env,globals);
		}
		
		/// <summary>
		/// The returned solution is the frame itself, binding m13524 to a new SegmentAtom built
		/// from exp with an empty tail.
		/// </summary>
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			
	 return  
	cframe = 
	cframe.
		addBinding(new Binding(Symbols.m13524,
						new SegmentAtom(exp, Compound.nil)));
		}
		
		public Flowable RunAlternateSequence(Environment env, Globals globals)
		{
			Flowable function = env.lookupVariable(Symbols.m13220);
			Compound message;
			// The one-element message list is built on first use and kept in
			// SexpLiterals.FallbackCompound for later calls.
			if (SexpLiterals.FallbackCompound != null)
				message = SexpLiterals.FallbackCompound;
			else
			{
				message = new Compound((Sexp) SexpLiterals.MigrationCanceledMessage, Compound.nil);
				SexpLiterals.FallbackCompound = message;
			}
			// forceAllSolutions makes this call finish before m13234 runs; its results are
			// dropped.
			function.apply(message, (Flowable) null, globals).forceAllSolutions();
			return 
	env.lookupVariable(Symbols.m13234)
		.apply(
			env.lookupVariable(Symbols.m13230).
						 crossCons(Compound.nil),
			 (Flowable) null, globals);
		}
		
		public Flowable InitializeAndRun(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(Symbols.z113211, env.lookupVariable(Symbols.m13212))).forceAllSolutions();
			return RunWithCatch(env, globals);
		}
		/// <summary>
		/// The exception is rethrown only if CatchFrame yields the empty stream. Otherwise a new
		/// id-1 closure, whose body is RunSetupSequence, is flatmapped with a
		/// KCatchInternalFunction holding the exception.
		/// </summary>
		public Flowable HandleUserThrow(UserThrownKablokException c, Environment env, Globals globals)
		{
			if(CatchFrame(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream)
				throw c;
			return new TryClosure(1,env, globals).flatmap(new KCatchInternalFunction(c,globals));
		}
		/// <summary>
		/// Accepts exactly one element: the list is not nil and its cdr is nil. For (x) it binds
		/// z113219 to x; for () or (x y) it returns the empty stream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(Symbols.z113219,(Flowable) exp.car));
				return frame;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable RunSetupSequence(Environment env, Globals globals)
		{
			// Every step but the last ends in forceAllSolutions, so side effects happen in this
			// order.
			env.lookupVariable(Symbols.m13220)
				.apply(env.lookupVariable(Symbols.m13230).crossCons(Compound.nil),
			(Flowable) null,
			globals).forceAllSolutions();
			// Each result of z113235 on m13230's value and the quoted m13236 leads to
			// RunAlternateSequence or the true constant.
			env.lookupVariable(Symbols.z113235)
		.apply(env.lookupVariable(Symbols.m13230).
				crossCons(
			((Sexp) new QuotedAtom((Sexp)Symbols.m13236)).crossCons(Compound.nil)),
				 (Flowable) null, globals).
	flatmap(new ifinternalfunction(0x4ae,0x4ad,this, env,
				 globals)
			).forceAllSolutions();
			Flowable function = env.lookupVariable(Symbols.m13220);
			Compound message;
			// Cached like FallbackCompound, but holding UntranslatedStatement.
			if (SexpLiterals.DefaultCompound != null)
				message = SexpLiterals.DefaultCompound;
			else
			{
				message = new Compound((Sexp) SexpLiterals.UntranslatedStatement, Compound.nil);
				SexpLiterals.DefaultCompound = message;
			}
			function.apply(message, (Flowable) null, globals).forceAllSolutions();
			return 
	env.lookupVariable(Symbols.z112839)
		.apply(
			env.lookupVariable(Symbols.z113239).
						 crossCons(Compound.nil),
			 (Flowable) null, globals);
		}
		/// <summary>
		/// Same one-element rule as BindSingleArgument, binding m13230.
		/// </summary>
		public Flowable BindHeadOnly(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame = frame.addBinding(new Binding(Symbols.m13230,(Flowable) exp.car));
				return frame;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable EvaluateSingleChain(Environment env, Globals globals)
		{
			// Passes m13242's argument-less result and SexpLiterals.One to z113235. Each result
			// then chooses between the 0x4b0 call and InitializeAndRun.
			return 
	env.lookupVariable(Symbols.z113235)
		.apply(
	env.lookupVariable(Symbols.m13242).
				apply(Compound.nil,(Flowable) null, globals).
					crossCons((Flowable)
		((Sexp) SexpLiterals.One).
			crossCons(Compound.nil)),
				 (Flowable) null, globals).
	flatmap(new ifinternalfunction(0x4b0,0x4af,this, env,
				 globals)
			);
		}
		
		public Flowable ResumeStream(Flowable result, Environment env, Globals globals)
		{
			
	// Longer streams pair their head with a GenericPromise that calls call with label 0. For
	// example, with solutions a, b, c, forcing the promise takes the tail (b c), which gives b and
	// a new promise. That promise's tail (c) is a singleton and is returned unchanged.
	if (result == KStream.theEmptyStream || result.isSingletonStream())
		return result;
	else
		return result.getHead().
			interleave(
				new GenericPromise(this, 0, new object[] { result, env, globals }));
		}
		/// <summary>
		/// Only throws raised while RunBody builds its result are caught here; later tails are
		/// guarded in call.
		/// </summary>
		public Flowable RunWithCatch(Environment env, Globals globals)
		{
			Flowable value = null;
			Flowable catchValue = null;
			try
			{
				value = RunBody
				(env, globals);
			}
			catch(UserThrownKablokException c)
			{
				catchValue = HandleUserThrow
					(c, env, globals);
			}
			// A null catchValue means nothing was caught.
			if (catchValue == null)
				catchValue = ResumeStream
				(value, env, globals);
			return catchValue;
		}
		public Flowable CatchFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable outputVariable = null;
				cframe = 
	cframe.
		addBinding(new Binding(Symbols.z113217,
									(Flowable) exp));
			outputVariable = (Flowable) cframe;
			return (Flowable) outputVariable;
		}
		
		public Flowable RunBody(Environment env, Globals globals)
		{
			
	env.setVariable(Symbols.m13212, env.lookupVariable(Symbols.z113219)).forceAllSolutions();
	// Calls z113221 with nil, SexpLiterals.TildeA and z113219's value, and passes the result to
	// m13220. Then z113223, z113225 and z113227 are defined in turn, each from the previous value.
	// They come from m13224, the function MUtils.the_sexecuting gives for m13226 and m12838's
	// value, and m13228.
	env.lookupVariable(Symbols.m13220).
		apply(env.lookupVariable(Symbols.z113221).
				apply(Compound.nil.crossCons(
	((Sexp) SexpLiterals.TildeA).crossCons(
	env.lookupVariable(Symbols.z113219).crossCons(Compound.nil)))
							,(Flowable) null, globals).
					crossCons(Compound.nil), (Flowable) null, globals).forceAllSolutions();
						((Sexp) env.defineVariable(Symbols.z113223, env.lookupVariable(Symbols.m13224).apply(env.lookupVariable(Symbols.z113219).crossCons(Compound.nil),
				 (Flowable) null, globals))).forceAllSolutions();
		 ((Sexp) env.defineVariable(Symbols.z113225, MUtils. the_sexecuting(Symbols.m13226 , env.lookupVariable(Symbols.m12838)).apply(env.lookupVariable(Symbols.z113223).crossCons(Compound.nil), (Flowable) null, globals)) )
		.forceAllSolutions();
		 ((Sexp) env.defineVariable(Symbols.z113227, env.lookupVariable(Symbols.m13228).apply(env.lookupVariable(Symbols.z113225).crossCons(Compound.nil),
				 (Flowable) null, globals))).forceAllSolutions();
	// Reached only when no step above threw, so only then is m13212 restored.
	env.setVariable(Symbols.m13212, env.lookupVariable(Symbols.z113211)).forceAllSolutions();
	return env.lookupVariable(Symbols.z113227);
		}
		/// <summary>
		/// Resumes a stream deferred by ResumeStream. state holds the stream, the environment and
		/// the globals in that order, and only label 0 is handled.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable returnResult = null;
 switch(label)
 {
  case 0x00000000:
    Flowable result = null;
    Flowable catchValue = null;
    try   
    {   
      // tail() may force more evaluation, so it runs inside the try to give later solutions the
      // same handling as the first.
      result = ((Flowable) state[0]).tail();
    }
    catch( UserThrownKablokException c)
    {
      catchValue = HandleUserThrow(c, (Environment) state[1], (Globals) state[2]);
    }
    if (catchValue == null)
      catchValue = ResumeStream(result,(Environment) state[1], (Globals) state[2]);
    returnResult = (Flowable) catchValue;
   break;

 }
			return returnResult;
		}
		
		private int closureid = 0;

    /// <summary>
    /// closureid selects the binding and body that apply uses; 0 to 3 have cases.
    /// </summary>
    public TryClosure(int cid, Environment env, Globals globals) : base(env)
    {
    	closureid = cid;
    }

    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
    	
    	Flowable value = null;

        Flowable frame = null;
        switch (closureid)
        {
            case 1:
                frame = BindHeadOnly(args, env, globals);
                if (frame != KStream.theEmptyStream)
                   value = RunSetupSequence(env.adjoin((Frame) frame.getHead()), globals);
                break;
            case 3:
                frame = BindTwoArguments(args, env, globals);
                if (frame != KStream.theEmptyStream)
                   value = InvokeWithPair(env.adjoin((Frame) frame.getHead()), globals);
                break;
            case 2:
                frame = BindHeadAndTail(args, env, globals);
                if (frame != KStream.theEmptyStream)
                   value = FlatmapHeadAction(env.adjoin((Frame) frame.getHead()), globals);
                break;
            case 0:
                frame = BindSingleArgument(args, env, globals);
                if (frame != KStream.theEmptyStream)
                   value = EvaluateSingleChain(env.adjoin((Frame) frame.getHead()), globals);
                break;
            }
            // After a failed match, m12790 gives the empty stream, another SymbolAtom is returned
            // as the value, and anything else throws. An id outside 0 to 3 leaves frame null, so
            // null is returned.
            if (frame == KStream.theEmptyStream)
       if (exp == Symbols.m12790)
           value = KStream.theEmptyStream;
       else if (exp is SymbolAtom)
           value = exp;
       else
            throw new OutOfTheLanguageException(exp);
	return value;      
    }
    
 }
}
