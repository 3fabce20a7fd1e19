/*
 * Runs four pattern-matching rules as one closure, and the closureid given to the constructor
 * picks in apply which rule handles the argument list. Each rule first matches the arguments into
 * a frame of bindings. It then adjoins that frame to the closure's environment and evaluates a
 * rule body through functions looked up by symbol there. Two bodies match a freshly built functor
 * expression against a string's character list, walking the characters to find a span that ends at
 * a marker. Further split points are kept lazily: the first result is interleaved with a
 * GenericPromise that later re-enters call with a label and saved state. Returning
 * KStream.theEmptyStream signals a failed match, and apply then falls back on its exp argument.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.lexicals.tokenizer;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.files;
using Zenletia.Kablok.Runtime.evaluator.evaluators;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using PHPTyper;
namespace PHPTyper
{
	/// <summary>
	/// The closureid set in the constructor is the only per-instance field, and the labels passed
	/// to call form a second, separate numbering for resumed searches.
	/// </summary>
	[Serializable]  
	public class MatcherClosure:ClosureAtom
	{
	    /// <summary>
	    /// Succeeds only for exactly one argument, binding it to XAtom in a fresh frame; no
	    /// arguments, or two or more, give the empty stream so apply falls back.
	    /// </summary>
	    public Flowable MatchSingleVariable(Compound exp,Environment env,Globals globals)
	    {Frame frame = PairFrame.nil;
	    if(exp != Compound.nil && exp.cdr == Compound.nil) {frame = frame.addBinding(new Binding(TyperSymbols.XAtom, (Flowable)exp.car));
	    // The frame itself is returned as the match result, and apply adjoins its head.
	    return frame;}
	    else return KStream.theEmptyStream;
	    }
	    /// <summary>
	    /// Body of closure 3: S is defined as the result of calling the TyperProjectScopeFullOwner
	    /// function with no arguments, and that result is forced to all solutions before
	    /// SolveAndContinue reads S.
	    /// </summary>
	    public Flowable ExecuteMatched(Environment env,Globals globals)
	    {((Sexp)(env).defineVariable(TyperSymbols.SAtom, env.lookupVariable(TyperSymbols.TyperProjectScopeFullOwner).apply((Compound)Compound.nil,(Flowable)null,globals))).forceAllSolutions();
	    return SolveAndContinue(env,globals);
	    }
	    public Flowable SolveAndContinue(Environment env,Globals globals)
	    {
	    
	        // Builds a Pair of the segment made from S and the original argument X, so the functor
	        // matchers below can compare X's characters against S's.
	        Sexp matched = env.lookupVariable(TyperSymbols.Pair).apply(
	        env.lookupVariable(TyperSymbols.StringToSegment).apply(
	        env.lookupVariable(TyperSymbols.SAtom)
	        .crossCons((Flowable)Compound.nil)
	        ,(Flowable)null,globals)
	        .crossCons(
	        env.lookupVariable(TyperSymbols.XAtom)
	        .crossCons((Flowable)Compound.nil)
	        )
	        ,(Flowable)null,globals
	        ).getHead();// pick the car of the stream and continue evaluation
	        Flowable stream = null;
	        Frame frame = PairFrame.nil;
	        
	        	 // Tried first; it succeeds when X's string starts with the characters of S's
	        	 // segment, then has SegmentMarker, and ends with EllipsisMarker. Only the first
	        	 // frame of the resulting stream is used.
	        	 if((stream = MatchFunctorPattern(matched,frame,env,globals)) != KStream.theEmptyStream) {
	        	 
	        	 
	        	// Adjoining the frame makes K and R visible as variables; R holds the characters
	        	// between the marker and the last element, e.g. prefix 'ab', marker, 'cd',
	        	// EllipsisMarker gives R = 'cd'.
	        	env = env.adjoin((Frame)(object)stream.getHead());
	        	
	        	return env.lookupVariable(TyperSymbols.StringSymbol)
	        	.apply(
	        	env.lookupVariable(TyperSymbols.RAtom)//segment
	        	.crossAppend((Flowable)Compound.nil)
	        	,(Flowable)null,globals);
	        	
	        	}	
	        	
	        	
	        	else if((stream = MatchSingleFunctor(matched,frame,env,globals)) != KStream.theEmptyStream) {
	        	 
	        	 
	        	// Reached only when the last element is not EllipsisMarker; R again excludes that
	        	// last element, so 'ab', marker, 'cdx' binds R to 'cd'.
	        	env = env.adjoin((Frame)(object)stream.getHead());
	        	
	        	return env.lookupVariable(TyperSymbols.StringSymbol)
	        	.apply(
	        	env.lookupVariable(TyperSymbols.RAtom)//segment
	        	.crossAppend((Flowable)Compound.nil)
	        	,(Flowable)null,globals);
	        	
	        	
	        	}
	        	else{stream = PairFrame.nil;
	        	// No match: X, the original argument, is returned unchanged.
	        	env = env.adjoin((Frame)(object)stream.getHead());
	        	return env.lookupVariable(TyperSymbols.XAtom);
	        	}

	        
	    }

	    /// <summary>
	    /// Same shape as MatchFunctorPattern, but this chain ends in MatchSegmentEnd, which accepts
	    /// only a final element other than EllipsisMarker, so the two chains never both succeed on
	    /// one list.
	    /// </summary>
	    public Flowable MatchSingleFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
	    {
	        // wfeFunctorCheckExpression yields null unless exp is headed by Pair; the cdr of the
	        // result is the argument list.
	        if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.Pair))!=null)return MatchSingleTail(((Compound)exp).cdr,cframe,env,globals);
	        else return KStream.theEmptyStream;
	        
	    }
	    public Flowable MatchSingleTail(Compound exp,Frame cframe,Environment env,Globals globals)
	    {
	        {
	        
	        
	        // The first argument is bound to K; MatchSegmentPrefix later requires it to be a
	        // SegmentAtom and throws rather than failing if it is not.
	        if(exp != Compound.nil){
	            cframe = cframe.addBinding(new Binding(TyperSymbols.KAtom,(Flowable)exp.car));
	            exp = exp.cdr;
	        }

	        else return KStream.theEmptyStream;
	        
	        }
	        // Exactly one more argument, the string to scan, must follow; any other count fails.
	        if(exp != Compound.nil && exp.cdr == Compound.nil)return MatchSingleString(exp.car,cframe,env,globals);
	        else return KStream.theEmptyStream;
	        
	    }

	    
	    
	    
	    // literal STRING_
	    
	    
	    public Flowable MatchSingleString(Sexp exp,Frame cframe,Environment env,Globals globals)
	    {
	        // A non-string fails; a string is turned into its character list for element-wise
	        // matching.
	        if(exp is StringAtom)return MatchStringCompound(((StringAtom)exp).toCharList(),cframe,env,globals);
	        else return KStream.theEmptyStream;
	        
	    }
	    public Flowable MatchStringCompound(Compound exp,Frame cframe,Environment env,Globals globals) =>	    
	    	    	MatchSegmentPrefix(exp,cframe,env,globals);
	    	    	
	    	    	
	    /// <summary>
	    /// Compares the list element by element with K's segment from its start cell up to, not
	    /// including, its end cell, stopping by reference comparison of cells. Running out of
	    /// characters or a mismatch fails, and the unmatched rest goes on to the marker check.
	    /// </summary>
	    public Flowable MatchSegmentPrefix(Compound exp,Frame cframe,Environment env,Globals globals){
            Compound segmentEnd = null;
            Compound segmentStart = null;
            // K is read from the frame built in MatchSingleTail, so this must run after that
            // binding.
            Sexp boundValue = cframe.getBinding(TyperSymbols.KAtom).firstValue();
            if(boundValue is SegmentAtom) {
            SegmentAtom segment = (SegmentAtom)boundValue;
 			segmentEnd=segment.getEnd();
 			segmentStart=segment.getStart();
            } else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
            while(segmentStart != segmentEnd) {
            	if(exp != Compound.nil) {
            		if(!exp.car.equalp(segmentStart.car)){return KStream.theEmptyStream;}
            	} else return KStream.theEmptyStream;
            segmentStart=segmentStart.cdr;
            exp=exp.cdr;
            }
	        return MatchSegmentKeyword(exp,cframe,env,globals);
	    	    	
	    }
	    /// <summary>
	    /// The element right after the prefix must equal SegmentMarker; it is consumed so R starts
	    /// after it.
	    /// </summary>
	    public Flowable MatchSegmentKeyword(Compound exp,Frame cframe,Environment env,Globals globals){
	        
	        // skip delimitor
	        if(exp != Compound.nil && exp.car.equalp(CachedConstants.SegmentMarker))exp=exp.cdr;
	        else return KStream.theEmptyStream;
	    
	    // The same cell is passed twice, once as the moving scan position and once as the fixed
	    // start of R.
	    return MatchSegmentList(exp,exp,cframe,env,globals);
	    }
		/// <summary>
		/// Scans forward to the last cell. R is a SegmentAtom from iseg to the current position
		/// that setEnd widens each step, so when MatchSegmentEnd accepts, R covers all but the last
		/// element.
		/// </summary>
		public Flowable MatchSegmentList(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) 
		{
	        // The frame from before R is bound is kept so a resumed search binds a fresh R instead
	        // of stacking on this one.
	        Frame startFrame = cframe;
	        Flowable stream = null;
	        SegmentAtom segment = new SegmentAtom(iseg,exp);
	        cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)segment));
	        while(exp != Compound.nil)
	        {
	        if((stream = MatchSegmentEnd(exp,cframe,env,globals)) != KStream.theEmptyStream){
	        // The first success is returned at once, and the promise (label 3 in call) resumes
	        // from the next cell with a new SegmentAtom, so later alternatives leave this frame's
	        // R as it is.
	        return stream.interleave(new GenericPromise(this,3,new object[]{exp,iseg,startFrame,env,globals}));}
	        exp = exp.cdr;
	        segment.setEnd(exp);
	        }
		// Reached once the list is exhausted; MatchSegmentEnd rejects an empty list, so this
		// yields the empty stream.
		return MatchSegmentEnd(exp, cframe, env, globals);}
	    public Flowable MatchSegmentEnd(Compound exp,Frame cframe,Environment env,Globals globals){
	        // ensure last
	        if(exp != Compound.nil && exp.cdr == Compound.nil){
	        // Inverted test: an EllipsisMarker as the last element makes this fail, while any
	        // other last element returns the frame.
	        if(MatchTerminalSymbol(exp.car,cframe,env,globals) != KStream.theEmptyStream)return KStream.theEmptyStream;
	    else return cframe;
	    }
	        
	        else return KStream.theEmptyStream;
	    }
	    
	    
	    
	    /// <summary>
	    /// Returns the frame when exp equals EllipsisMarker and the empty stream otherwise; callers
	    /// only test the result against the empty stream.
	    /// </summary>
	    public Flowable MatchTerminalSymbol(Sexp exp,Frame cframe,Environment env,Globals globals){
	    	if(! exp.equalp(CachedConstants.EllipsisMarker))return KStream.theEmptyStream;
	         else return cframe;
	    }
	    
	    /// <summary>
	    /// Entry of the chain for strings ending in EllipsisMarker; each step mirrors its
	    /// counterpart in the MatchSingle chain, with GenericPromise label 2 instead of 3.
	    /// </summary>
	    public Flowable MatchFunctorPattern(Sexp exp,Frame cframe,Environment env,Globals globals)
	    {
	        if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.Pair))!=null)return MatchFunctorTail(((Compound)exp).cdr,cframe,env,globals);
	        else return KStream.theEmptyStream;
	        
	    }
	    public Flowable MatchFunctorTail(Compound exp,Frame cframe,Environment env,Globals globals)
	    {
	        {
	        
	        
	        if(exp != Compound.nil){
	            cframe = cframe.addBinding(new Binding(TyperSymbols.KAtom,(Flowable)exp.car));
	            exp = exp.cdr;
	        }

	        else return KStream.theEmptyStream;
	        
	        }
	        if(exp != Compound.nil && exp.cdr == Compound.nil)return MatchFunctorString(exp.car,cframe,env,globals);
	        else return KStream.theEmptyStream;
	        
	    }

	    
	    
	    
	    // literal STRING_
	    
	    
	    public Flowable MatchFunctorString(Sexp exp,Frame cframe,Environment env,Globals globals)
	    {
	        if(exp is StringAtom)return MatchFunctorStringCompound(((StringAtom)exp).toCharList(),cframe,env,globals);
	        else return KStream.theEmptyStream;
	        
	    }
	    public Flowable MatchFunctorStringCompound(Compound exp,Frame cframe,Environment env,Globals globals) =>	    
	    	    	MatchFunctorSegment(exp,cframe,env,globals);
	    	    	
	    	    	
	    public Flowable MatchFunctorSegment(Compound exp,Frame cframe,Environment env,Globals globals){
            Compound segmentEnd = null;
            Compound segmentStart = null;
            Sexp boundValue = cframe.getBinding(TyperSymbols.KAtom).firstValue();
            if(boundValue is SegmentAtom) {
            SegmentAtom segment = (SegmentAtom)boundValue;
 			segmentEnd=segment.getEnd();
 			segmentStart=segment.getStart();
            } else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
            while(segmentStart != segmentEnd) {
            	if(exp != Compound.nil) {
            		if(!exp.car.equalp(segmentStart.car)){return KStream.theEmptyStream;}
            	} else return KStream.theEmptyStream;
            segmentStart=segmentStart.cdr;
            exp=exp.cdr;
            }
	        return MatchFunctorKeyword(exp,cframe,env,globals);
	    	    	
	    }
	    public Flowable MatchFunctorKeyword(Compound exp,Frame cframe,Environment env,Globals globals){
	        
	        // skip delimitor
	        if(exp != Compound.nil && exp.car.equalp(CachedConstants.SegmentMarker))exp=exp.cdr;
	        else return KStream.theEmptyStream;
	    
	    return MatchFunctorList(exp,exp,cframe,env,globals);
	    }
		/// <summary>
		/// Same scan as MatchSegmentList, resumed through call label 2 with the saved start frame.
		/// </summary>
		public Flowable MatchFunctorList(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) 
		{
	        Frame startFrame = cframe;
	        Flowable stream = null;
	        SegmentAtom segment = new SegmentAtom(iseg,exp);
	        cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)segment));
	        while(exp != Compound.nil)
	        {
	        if((stream = MatchFunctorEnd(exp,cframe,env,globals)) != KStream.theEmptyStream){
	        return stream.interleave(new GenericPromise(this,2,new object[]{exp,iseg,startFrame,env,globals}));}
	        exp = exp.cdr;
	        segment.setEnd(exp);
	        }
		return MatchFunctorEnd(exp, cframe, env, globals);}
	    /// <summary>
	    /// Accepts only a one-element remainder equal to EllipsisMarker, so R never includes the
	    /// marker.
	    /// </summary>
	    public Flowable MatchFunctorEnd(Compound exp,Frame cframe,Environment env,Globals globals){
	        // ensure last
	        if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(CachedConstants.EllipsisMarker))return cframe;
	        else return KStream.theEmptyStream;
	    }
	    
	    	    /// <summary>
	    	    /// Argument check for closure 2: exactly one argument, bound to S.
	    	    /// </summary>
	    	    public Flowable MatchPairFrame(Compound exp,Environment env,Globals globals)
	    	    {
	    	        Frame frame = PairFrame.nil;
	    	        if(exp != Compound.nil && exp.cdr == Compound.nil){frame=
	    	        frame.addBinding(new Binding(TyperSymbols.SAtom,
	    	        (Flowable)exp.car));
	    	        return frame;}
	    	        else return KStream.theEmptyStream;
	    	    
	    	    }
	    	    /// <summary>
	    	    /// SSeg is defined as the segment made from S and forced before SolveSecondRule
	    	    /// runs; SymbolWord must already be defined in env, since it is read before being
	    	    /// set to the rule's result.
	    	    /// </summary>
	    	    public Flowable ExecuteRuleSecond(Environment env,Globals globals)
	    	    {((Sexp)(env).defineVariable(TyperSymbols.SSeg, env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
	    	        return (env).setVariable(TyperSymbols.SymbolWord, SolveSecondRule(env,globals));
	    	    }
	    	    
	    	    public Flowable SolveSecondRule(Environment env,Globals globals)
	    	    {
	    	    
	    	        
	                // Pairs SSeg with the current SymbolWord under EPair so MatchSecondFunctor can
	                // test SymbolWord's string.
	                Sexp others = env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.SSeg).crossCons(env.lookupVariable(TyperSymbols.SymbolWord).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).getHead();// pick the car of the stream and continue evaluation
	                Flowable ast = null;
	                Frame bf = PairFrame.nil;
	                // On success SymbolWord becomes the symbol built from S2; otherwise
	                // setVariable stores its own current value back.
	                if((ast = MatchSecondFunctor(others,bf,env,globals)) != KStream.theEmptyStream) {
	                env = env.adjoin((Frame)(object)ast.getHead());// add the captured variables!
	 
	                return env.lookupVariable(TyperSymbols.StringSymbol)
	                .apply(env.lookupVariable(TyperSymbols.S2)
	                .crossAppend((Flowable)Compound.nil),(Flowable)null,globals);}
	                else {
	                ast = PairFrame.nil;
	                env = env.adjoin((Frame)(object)ast.getHead());
	                return env.lookupVariable(TyperSymbols.SymbolWord);
	                }
	    	        
	    	    }
	    	    public Flowable MatchSecondFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
	    	    {
	    	        if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.EPair))!=null)return MatchSecondTail(((Compound)exp).cdr,cframe,env,globals);
	    	        else return KStream.theEmptyStream;
	    	        
	    	    }
	    	    public Flowable MatchSecondTail(Compound exp,Frame cframe,Environment env,Globals globals)
	    	    {
	    	        {
	    	        
	    	        
	    	        if(exp != Compound.nil){
	    	            // Rebinds SSeg in the match frame to EPair's first argument;
	    	            // MatchSecondSegmentCheck reads this binding rather than the
	    	            // environment's.
	    	            cframe = cframe.addBinding(new Binding(TyperSymbols.SSeg,(Flowable)exp.car));
	    	            exp = exp.cdr;
	    	        }

	    	        else return KStream.theEmptyStream;
	    	        
	    	        }
	    	        if(exp != Compound.nil && exp.cdr == Compound.nil)return MatchSecondString(exp.car,cframe,env,globals);
	    	        else return KStream.theEmptyStream;
	    	        
	    	    }
	    
	    
	    
		// literal STRING_ 
	    	    
	    	    
	    	    public Flowable MatchSecondString(Sexp exp,Frame cframe,Environment env,Globals globals)
	    	    {
	    	        if(exp is StringAtom)return MatchSecondStringCompound(((StringAtom)exp).toCharList(),cframe,env,globals);
	    	        else return KStream.theEmptyStream;
	    	        
	    	    }
	    	    public Flowable MatchSecondStringCompound(Compound exp,Frame cframe,Environment env,Globals globals) => 	    	    
	    	    	MatchSecondSegment(exp,exp,cframe,env,globals);
	    	    
	    
	    /// <summary>
	    /// Tries SegmentMarker at each position, with S2 spanning from iseg to that position; e.g.
	    /// SSeg 'ab' and string 'foo', marker, 'ab' gives S2 = 'foo'. The label 1 promise resumes
	    /// after the successful position, so a later marker can give a longer S2.
	    /// </summary>
	    public Flowable MatchSecondSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) 
		{
	        Frame startFrame = cframe;
	        Flowable stream = null;
	        SegmentAtom segment = new SegmentAtom(iseg,exp);
	        cframe = cframe.addBinding(new Binding(TyperSymbols.S2,(Flowable)segment));
	        while(exp != Compound.nil)
	        {
	        if((stream = MatchSecondKeyword(exp,cframe,env,globals)) != KStream.theEmptyStream){
	        return stream.interleave(new GenericPromise(this,1,new object[]{exp,iseg,startFrame,env,globals}));}
	        exp = exp.cdr;
	        segment.setEnd(exp);
	        }
		// After the loop exp is empty, so MatchSecondKeyword fails on it.
		return MatchSecondKeyword(exp, cframe, env, globals);}
	    public Flowable MatchSecondKeyword(Compound exp,Frame cframe,Environment env,Globals globals){
	        
	        // skip delimitor
	        if(exp != Compound.nil && exp.car.equalp(CachedConstants.SegmentMarker))exp=exp.cdr;
	        else return KStream.theEmptyStream;
	    
	    return MatchSecondSegmentCheck(exp,cframe,env,globals);
	    }
	    /// <summary>
	    /// Unlike the prefix check of closure 3, the rest after the marker must be exactly SSeg's
	    /// characters: a mismatch, a remainder that is too short, or extra characters (rejected by
	    /// MatchSecondEnd) all fail.
	    /// </summary>
	    public Flowable MatchSecondSegmentCheck(Compound exp,Frame cframe,Environment env,Globals globals){
            Compound segmentEnd = null;
            Compound segmentStart = null;
            Sexp boundValue = cframe.getBinding(TyperSymbols.SSeg).firstValue();
            if(boundValue is SegmentAtom) {
            SegmentAtom segment = (SegmentAtom)boundValue;
 			segmentEnd=segment.getEnd();
 			segmentStart=segment.getStart();
            } else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
            while(segmentStart != segmentEnd) {
            	if(exp == Compound.nil) return KStream.theEmptyStream;
            	if(!exp.car.equalp(segmentStart.car)){return KStream.theEmptyStream;}
            segmentStart=segmentStart.cdr;
            exp=exp.cdr;
            }
	        return MatchSecondEnd(exp,cframe,env,globals);
	    }
	    public Flowable MatchSecondEnd(Compound exp,Frame cframe,Environment env,Globals globals){
	        // ensure last
	        if(exp == Compound.nil)return cframe;
	        else return KStream.theEmptyStream;
	    }
	    	    /// <summary>
	    	    /// Closure 1 needs exactly one argument, and it must be a string.
	    	    /// </summary>
	    	    public Flowable MatchThirdPattern(Compound exp,Environment env,Globals globals)
	    	    {
	    	        Frame frame = PairFrame.nil;
	    	        if(exp != Compound.nil && exp.cdr == Compound.nil)return MatchThirdString(exp.car,frame,env,globals);
	    	        else return KStream.theEmptyStream;
	    	    
	    	    }
	    	    public Flowable MatchThirdString(Sexp exp,Frame cframe,Environment env,Globals globals)
	    	    {
	    	        if(exp is StringAtom)return MatchThirdStringCompound(((StringAtom)exp).toCharList(),cframe,env,globals);
	    	        else return KStream.theEmptyStream;
	    	        
	    	    }
	    	    public Flowable MatchThirdStringCompound(Compound exp,Frame cframe,Environment env,Globals globals) => 	    	    
	    	    	MatchThirdSegmentBind(exp,exp,cframe,env,
	    	    	globals);
	    	    /// <summary>
	    	    /// S1 is bound to the whole character list as a SegmentAtom from its first cell to
	    	    /// nil, and the value of the assignment, the extended frame, is returned as the
	    	    /// match result.
	    	    /// </summary>
	    	    public Flowable MatchThirdSegmentBind(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) => 	    	        cframe= 	    	        cframe.addBinding(new Binding(TyperSymbols.S1,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil))
	    	        );
	    	
	    	/// <summary>
	    	/// Reads S1 from an environment that already has the match frame adjoined.
	    	/// </summary>
	    	public Flowable LookupSegmentBinding(Environment env,Globals globals) =>	    	
	    		env.lookupVariable(TyperSymbols.S1);
	    
	    	    /// <summary>
	    	    /// Closure 0: exactly one argument, bound to S.
	    	    /// </summary>
	    	    public Flowable MatchThirdFrame(Compound exp,Environment env,Globals globals)
	    	    {
	    	        Frame frame = PairFrame.nil;
	    	        if(exp != Compound.nil && exp.cdr == Compound.nil){frame=
	    	        frame.addBinding(new Binding(TyperSymbols.SAtom,
	    	        (Flowable)exp.car));
	    	        return frame;}
	    	        else return KStream.theEmptyStream;
	    	    }
	    	    
	    	    /// <summary>
	    	    /// Sets SymbolWord to StringAppend of its current value, ResultPrefix and S, in
	    	    /// that order, so SymbolWord must already be defined.
	    	    /// </summary>
	    	    public Flowable ExecuteRuleThird(Environment env,Globals globals)=>(env).setVariable(TyperSymbols.SymbolWord, env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons(((Sexp)CachedConstants.ResultPrefix).crossCons(env.lookupVariable(TyperSymbols.SAtom).crossCons((Flowable)Compound.nil))),(Flowable)null,globals));
	    	    
	    	    
	    	    /// <summary>
	    	    /// Read only by apply, where values 0 to 3 select a rule.
	    	    /// </summary>
	    	    private  int closureid = 0;// selects closure method to call
	    	     public MatcherClosure(int cid, Environment env, Globals globals):base(env)
	    	     {
	    	        closureid = cid;
	    	     }
	    	     
	    	     /// <summary>
	    	     /// Matches args against the selected rule; on a match the rule body runs on the
	    	     /// environment extended with the head frame of the match stream.
	    	     /// </summary>
	    	     public override Flowable apply(Compound args,Flowable exp,Globals globals)
	    	     {Flowable result = null, stream = null;
	    
	    	         switch(closureid)
	    	         {
	    	             case 3:stream = MatchSingleVariable(args,env, globals);
	    	         
	    	                if(stream != KStream.theEmptyStream) result = ExecuteMatched(env.adjoin((Frame)stream.getHead()), globals);
	    	                break;
	    	            case 2:stream = MatchPairFrame(args, env, globals);
	    	            
	    	                if(stream != KStream.theEmptyStream) result = ExecuteRuleSecond(env.adjoin((Frame)stream.getHead()), globals);
	    	                break;
	    	            case 1:stream = MatchThirdPattern(args, env, globals);
	    	            
	    	                // When exp is CallXOperator, every frame of the stream is mapped
	    	                // through call label 0 instead of using only the head frame.
	    	                if(stream != KStream.theEmptyStream) {if(exp != TyperSymbols.CallXOperator)
	    	                // normal continuation, define match tokens as variables, and keep evaluating
	    	                result = LookupSegmentBinding(env.adjoin((Frame)stream.getHead()), globals);
	    	                
	    	                else result =
	    	                stream.flatmap(new GenericInternalFunction(this,0,new object[]{globals}));
	    	                }
	    	                break;
	    	            case 0:stream = MatchThirdFrame(args,env, globals);
	    	            
	    	                if(stream != KStream.theEmptyStream) result = ExecuteRuleThird(env.adjoin((Frame)stream.getHead()), globals);
	    	                break;
	    	         }
	    	         
	    	         // Fallback when the rule did not match: CallXOperator gets the empty stream,
	    	         // a symbol is returned as itself, and anything else raises
	    	         // OutOfTheLanguageException. For a closureid outside 0 to 3, stream and
	    	         // result stay null and null is returned.
	    	         if(stream == KStream.theEmptyStream)
	    	             if (exp == TyperSymbols.CallXOperator)
	    	                 result = KStream.theEmptyStream;
	    	                 
	    	                 
	    	                 else if(exp is SymbolAtom)result = exp;
	    	                      
	    	                 else throw new OutOfTheLanguageException(exp);
	    	         
	    	         return result;    
	    	     }
	    	     /// <summary>
	    	     /// Resumes deferred work. Label 0 serves the flatmap in apply's closure 1, and
	    	     /// labels 1 to 3 restart MatchSecondSegment, MatchFunctorList and MatchSegmentList
	    	     /// from the cell after the saved position, using the saved start frame.
	    	     /// </summary>
	    	     public override Flowable  call(int label, object[] state, Sexp arg)
	    	    {
	    	        Flowable result = null;
	    	        switch (label)
	    	        {
	    	            case 0:
	    	                // The adjoined environment is stored in the static
	    	                // InternalFunction.addjoinresult before the lookup, so every caller
	    	                // shares that field.
	    	                InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
	    	                result = LookupSegmentBinding(InternalFunction.addjoinresult, (Globals)state[0]);
	    	                break;
	    	            case 1:
	    	            
	    	                // state holds exp, iseg, startFrame, env and globals, in the order the
	    	                // promise saved them.
	    	                result = MatchSecondSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2], (Environment)state[3], (Globals)state[4]);
	    	                break;
	    	            case 2:
	    	                result = MatchFunctorList(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2], (Environment)state[3], (Globals)state[4]);
	    	                break;
	    	            case 3:
	    	            
	    	                result = MatchSegmentList(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2], (Environment)state[3], (Globals)state[4]);
	    	                break;
	    	        }
	    	        return result;
	    	    }

	}
}
