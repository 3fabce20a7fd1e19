/*
 * Implements two one-argument closures that split a string at its last DotChar: id 1 returns the
 * text after it and id 0 the text before it. apply binds the single argument under CompleteName,
 * and the body then turns a StringAtom into a character list and searches it by backtracking. The
 * segment scan tries every DotChar position and binds S1Symbol to the prefix; the sequence scan
 * binds RightSide to the rest and fails if the rest holds another DotChar. Branches left for later
 * are resumed through call by label, and the Alt methods mirror the main ones except for which
 * binding they return.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures5
{
    [Serializable]
    	public class ScopedClosure:ClosureAtom{
    		/// <summary>
    		/// Succeeds only for exactly one argument. For (x) it returns a frame binding
    		/// CompleteName to x; for () or (x y) it returns the empty stream, which makes apply
    		/// fall back.
    		/// </summary>
    		public Flowable BindSingleArgument( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Frame cframe = PairFrame.nil; /* Frame */
                    if( exp != (Compound)Compound.nil && ((Compound)exp).cdr == (Compound)Compound.nil ){
                    cframe = cframe.addBinding( new Binding( TyperSymbols.CompleteName, (Flowable)((Compound)exp).car ));
                    return cframe;
                    }
                    return KStream.theEmptyStream;
                }

    		public Flowable EvaluateBody( Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ return EvaluateBodyWithArgs(env, globals);}
    		public Flowable EvaluateBodyWithArgs( Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    // Reads back the argument that BindSingleArgument bound; apply has already
                    // adjoined that frame to env.
                    Sexp exp =  (Sexp)env.lookupVariable(TyperSymbols.CompleteName).getHead() ; /* Sexp */
                    Flowable result = null;  /* Flowable */
                    Frame formals =  (Frame)PairFrame.nil ; /* Frame */
                    // Only the head of the match stream is used. For a string the first successful
                    // split is at the last DotChar, because every earlier split fails in
                    // ExpandSequence. For a, DotChar, b, DotChar, c the frame binds S1Symbol to a,
                    // DotChar, b and RightSide to c.
                    if ((result =  ExpandStringAtom(exp, formals, env, globals)) != KStream.theEmptyStream){
                	env = env.adjoin((PairFrame)result.getHead());
                	// The result is whatever the function bound to StringSymbol returns for the
                	// RightSide segment joined by crossAppend with nil. In the example above that
                	// is the segment c.
                	return 
			env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.RightSide).crossAppend(Compound.nil), null, globals);
                	    }
                    else{
    	                // Non-string arguments and strings with no DotChar land here. Adjoining
    	                // the empty frame adds no bindings, so the argument comes back as it was;
    	                // for example, abc stays abc.
    	                formals = (Frame) PairFrame.nil;
                        env = env.adjoin((PairFrame)(formals.getHead()));
			                  return env.lookupVariable(TyperSymbols.CompleteName);
			             }
                }

    		/// <summary>
    		/// Non-string expressions give the empty stream, so EvaluateBodyWithArgs returns them
    		/// unchanged.
    		/// </summary>
    		public Flowable ExpandStringAtom( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){
                    if(exp is StringAtom ) return ExpandCompound(((StringAtom)exp).toCharList() , cframe , env , globals);
                    return KStream.theEmptyStream;
                }
    		/// <summary>
    		/// The same list is passed as the current position and as the segment start, so the
    		/// S1Symbol segment begins empty.
    		/// </summary>
    		public Flowable ExpandCompound( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ return InterleaveSegments(exp , exp , cframe , env , globals);}
    		public Flowable InterleaveSegments( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    // patcframe keeps the frame without the S1Symbol binding, so a search resumed
                    // by label 3 binds S1Symbol afresh.
                    Frame patcframe =  cframe ; /* Frame */
                    Flowable result = null;  /* Flowable */
                    // q is shared by the binding and the loop. setEnd in the loop step moves its
                    // end forward with exp, so S1Symbol covers the characters from iseg up to the
                    // current position.
                    SegmentAtom q = (SegmentAtom) new SegmentAtom(iseg ,  exp); /* SegmentAtom */
                    cframe = (Frame) cframe.addBinding( new Binding (TyperSymbols.S1Symbol , (Flowable) q) );
                    for(; exp != Compound.nil ; exp = (Compound) exp.cdr , q.setEnd(exp)){
                    // On a DotChar whose remainder matches, this result comes first. A promise for
                    // label 3 resumes the search one character later, and interleave merges the
                    // two streams lazily.
                    if ((result =  StripLeadingKeyword(exp , cframe , env , globals)) != KStream.theEmptyStream) return result.interleave(new GenericPromise(this , 3 ,  
				     new  Object [] {  exp,  iseg,  patcframe,  env,  globals}) );}
                     // Reached with exp at nil, where StripLeadingKeyword returns the empty
                     // stream, so a list with no matching DotChar yields no frames.
                     return  StripLeadingKeyword(exp , cframe , env , globals);
                }

    		public Flowable StripLeadingKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){
                    // Only a DotChar at the current position is a split point. It is skipped so
                    // that it belongs to neither segment.
                    if(exp != Compound.nil && ((Compound)exp).car.equalp((Atom)AtomConstants.DotChar)) exp = (Compound) exp.cdr;
                    else return KStream.theEmptyStream;
                    return ExpandSequence(exp , exp , cframe , env , globals);
                }

    		public Flowable ExpandSequence( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Flowable result = null;  /* Flowable */
                    Frame patcframe =  cframe ; /* Frame */
                    // RightSide starts empty at the character after the DotChar and grows through
                    // setEnd as characters are accepted.
                    SegmentAtom q = (SegmentAtom) new SegmentAtom(iseg ,  exp); /* SegmentAtom */
                    cframe = (Frame) cframe.addBinding( new Binding (TyperSymbols.RightSide , (Flowable) q) );
                    for(; exp != Compound.nil ; q.setEnd(exp)){
                    // Each character is tested against patcframe, the frame without RightSide. The
                    // frame that carries RightSide is returned only by FinishIfEmpty.
                    if ((result =  FrameIfNotKeyword((exp).car , patcframe , env, globals)) != KStream.theEmptyStream) {
			exp = (Compound) exp.cdr;
			// FrameIfNotKeyword yields a single frame here, so the loop normally just advances. If
			// a stream of several frames came back, flatmap with label 2 would continue the scan
			// for each frame.
			if(result.isSingletonStream())
				patcframe = (Frame)result.getHead();
			else return result.flatmap( new GenericInternalFunction(this , 2 , 
		    		new  Object [] {  exp,  iseg,  env,  globals}) );
		    }
		    else return  FinishIfEmpty(exp , cframe , env , globals);}
                     // An exhausted list succeeds with RightSide bound. For a trailing DotChar the
                     // loop never runs, and RightSide is empty.
                     return  FinishIfEmpty(exp , cframe , env , globals);
                }

    		/// <summary>
    		/// Inverts MatchKeyword: DotChar gives the empty stream, meaning reject, and any other
    		/// character passes cframe through.
    		/// </summary>
    		public Flowable FrameIfNotKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ if(MatchKeyword(exp, cframe, env, globals)!= KStream.theEmptyStream) return KStream.theEmptyStream;
                    return cframe;}
    		public Flowable FinishIfEmpty( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ if( exp == Compound.nil ) return cframe; return KStream.theEmptyStream;}
    		public Flowable MatchKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ if( !exp.equalp((Atom)AtomConstants.DotChar) ) return KStream.theEmptyStream; return cframe;}
    		/// <summary>
    		/// Same one-argument rule as BindSingleArgument, used for closure id 0.
    		/// </summary>
    		public Flowable BindSingleValue( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Frame cframe = PairFrame.nil; /* Frame */
                    if( exp != (Compound)Compound.nil && ((Compound)exp).cdr == (Compound)Compound.nil ){
                    cframe = cframe.addBinding( new Binding( TyperSymbols.CompleteName, (Flowable)((Compound)exp).car ));
                    return cframe;
                    }
                    return KStream.theEmptyStream;
                }

    		public Flowable EvaluateAltBody( Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ return EvaluateAltBodyWithArgs(env, globals);}
    		/// <summary>
    		/// Same flow as EvaluateBodyWithArgs, but the result is built from the S1Symbol prefix.
    		/// For a, DotChar, b, DotChar, c that prefix is a, DotChar, b; with a leading DotChar
    		/// and no other, it is empty.
    		/// </summary>
    		public Flowable EvaluateAltBodyWithArgs( Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Sexp exp =  (Sexp)env.lookupVariable(TyperSymbols.CompleteName).getHead() ; /* Sexp */
                    Flowable result = null;  /* Flowable */
                    Frame formals =  (Frame)PairFrame.nil ; /* Frame */
                    if ((result =  MatchAltStringAtom(exp, formals, env, globals)) != KStream.theEmptyStream){
                	env = env.adjoin((PairFrame)result.getHead());
                	return 
			env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.S1Symbol).crossAppend(Compound.nil), null, globals);
                	    }
                    else{
    	                formals = (Frame) PairFrame.nil;
                        env = env.adjoin((PairFrame)(formals.getHead()));
			                  return env.lookupVariable(TyperSymbols.CompleteName);
			             }
                }

    		/// <summary>
    		/// Mirror of ExpandStringAtom that feeds the Alt chain, whose suspended branches use
    		/// labels 1 and 0.
    		/// </summary>
    		public Flowable MatchAltStringAtom( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Frame cframe ,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){
                    if(exp is StringAtom ) return ExpandAltCharList(((StringAtom)exp).toCharList() , cframe , env , globals);
                    return KStream.theEmptyStream;
                }
    		public Flowable ExpandAltCharList( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ return InterleaveAltSegments(exp , exp , cframe , env , globals);}
    		/// <summary>
    		/// Same as InterleaveSegments, except that it resumes with label 1 and strips through
    		/// StripAltKeyword.
    		/// </summary>
    		public Flowable InterleaveAltSegments( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Frame patcframe =  cframe ; /* Frame */
                    Flowable result = null;  /* Flowable */
                    SegmentAtom q = (SegmentAtom) new SegmentAtom(iseg ,  exp); /* SegmentAtom */
                    cframe = (Frame) cframe.addBinding( new Binding (TyperSymbols.S1Symbol , (Flowable) q) );
                    for(; exp != Compound.nil ; exp = (Compound) exp.cdr , q.setEnd(exp)){
                    if ((result =  StripAltKeyword(exp , cframe , env , globals)) != KStream.theEmptyStream) return result.interleave(new GenericPromise(this , 1 ,  
				     new  Object [] {  exp,  iseg,  patcframe,  env,  globals}) );}
                     return  StripAltKeyword(exp , cframe , env , globals);
                }

    		public Flowable StripAltKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){
                    if(exp != Compound.nil && ((Compound)exp).car.equalp((Atom)AtomConstants.DotChar)) exp = (Compound) exp.cdr;
                    else return KStream.theEmptyStream;
                    return ExpandAltSequence(exp , exp , cframe , env , globals);
                }

    		/// <summary>
    		/// Same as ExpandSequence, except that it resumes with label 0 and tests characters
    		/// through FrameIfNotAltKeyword.
    		/// </summary>
    		public Flowable ExpandAltSequence( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Flowable result = null;  /* Flowable */
                    Frame patcframe =  cframe ; /* Frame */
                    SegmentAtom q = (SegmentAtom) new SegmentAtom(iseg ,  exp); /* SegmentAtom */
                    cframe = (Frame) cframe.addBinding( new Binding (TyperSymbols.RightSide , (Flowable) q) );
                    for(; exp != Compound.nil ; q.setEnd(exp)){
                    if ((result =  FrameIfNotAltKeyword((exp).car , patcframe , env, globals)) != KStream.theEmptyStream) {
			exp = (Compound) exp.cdr;
			if(result.isSingletonStream())
				patcframe = (Frame)result.getHead();
			else return result.flatmap( new GenericInternalFunction(this , 0 , 
		    		new  Object [] {  exp,  iseg,  env,  globals}) );
		    }
		    else return  FinishAltIfEmpty(exp , cframe , env , globals);}
                     return  FinishAltIfEmpty(exp , cframe , env , globals);
                }

    		public Flowable FrameIfNotAltKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ if(MatchAltKeyword(exp, cframe, env, globals)!= KStream.theEmptyStream) return KStream.theEmptyStream;
                    return cframe;}
    		public Flowable FinishAltIfEmpty( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ if( exp == Compound.nil ) return cframe; return KStream.theEmptyStream;}
    		public Flowable MatchAltKeyword( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp , Frame cframe , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ if( !exp.equalp((Atom)AtomConstants.DotChar) ) return KStream.theEmptyStream; return cframe;}
		/// <summary>
		/// Resumes suspended branches, so each label's state layout must match the Object[] built
		/// where its promise or function was created. Labels 0 and 2 restart a sequence scan at the
		/// saved position, using the frame passed as arg. Labels 1 and 3 restart segment
		/// interleaving one character past the saved DotChar, using the saved frame that lacks
		/// S1Symbol.
		/// </summary>
		public override Flowable call( int label, object [] state, Sexp arg){
			Flowable result = null;
			switch(label){
case 0:
					result =	ExpandAltSequence( (Compound) state[0] ,
						(Compound) state[1] ,
						(Frame) arg ,
						(Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] ,
						(Globals) state[3] );	break;
case 1:
					result =	InterleaveAltSegments( ((Compound) state[0]).cdr ,
						(Compound) state[1] ,
						(Frame) state[2] ,
						(Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] ,
						(Globals) state[4] );	break;
case 2:
					result =	ExpandSequence( (Compound) state[0] ,
						(Compound) state[1] ,
						(Frame) arg ,
						(Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2] ,
						(Globals) state[3] );	break;
case 3:
					result =	InterleaveSegments( ((Compound) state[0]).cdr ,
						(Compound) state[1] ,
						(Frame) state[2] ,
						(Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] ,
						(Globals) state[4] );	break;
}
return result;}
/// <summary>
/// cid chooses the body in apply: 1 runs the right-side extraction and 0 the left-side one.
/// </summary>
public	ScopedClosure(int cid , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Globals globals ) : base(env)
	{
		closureid = cid;
	}
private int closureid = 0;
		/// <summary>
		/// exp serves only as a fallback, used when the argument list does not hold exactly one
		/// element.
		/// </summary>
		public override Flowable apply(Compound args , Flowable exp , Globals globals){
			Flowable cond = null;
			Flowable result = null;
			switch(closureid){
case 1:
 cond = BindSingleArgument(args , env , globals);
		// The argument frame is adjoined onto the closure's own env, so the body sees CompleteName
		// alongside that environment's bindings.
		if(cond != KStream.theEmptyStream) result = EvaluateBody( env.adjoin((PairFrame) cond.getHead()) , globals );	break;
case 0:
 cond = BindSingleValue(args , env , globals);
		if(cond != KStream.theEmptyStream) result = EvaluateAltBody( env.adjoin((PairFrame) cond.getHead()) , globals );	break;
}
			// Without a single argument, a nil exp makes the call fail with the empty stream. A
			// symbol exp is returned as the result, and any other exp raises
			// OutOfTheLanguageException.
			if(cond == KStream.theEmptyStream)
			if(exp == (Compound) Compound.nil) result = KStream.theEmptyStream;
			else if(exp is SymbolAtom)
				result = exp;
			else throw new OutOfTheLanguageException(exp);
			return result;}

    }
}
