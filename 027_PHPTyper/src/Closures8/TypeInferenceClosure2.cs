/*
 * A set of closures for a rule-based runtime, selected by an id given at construction. apply
 * matches the argument list against a pattern, adds the bindings to the captured environment, and
 * runs that id's body. Bodies read and write shared variables such as z17997, z18311, m8880 and
 * m8896. Several bodies build lazy streams and pass ifinternalfunction objects that call back into
 * ifmethod by label. forceAllSolutions is called on streams whose side effects later steps depend
 * on. When no pattern matches, the shared tail of apply maps the fallback expression to an empty
 * stream, returns it, or throws.
 */
using System; 
using Zenletia.Kablok.Runtime; 
using Zenletia.Kablok.Runtime.parser.sexpressions; 
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms; 
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds; 
using Zenletia.Kablok.Runtime.evaluator.streams; 
using Zenletia.Kablok.Runtime.evaluator.environments; 
using Zenletia.Kablok.Runtime.matcher; 
using Zenletia.Kablok.Runtime.exceptions; 
using Zenletia.Kablok.Runtime.parser; 
using Zenletia.Kablok.Runtime.evaluator; 
using Zenletia.Kablok.Tools; 
using Zenletia.Kablok.Runtime.utils; 

namespace PHPTyper.Closures8 { 
/// <summary>
/// One serializable class holds four closure bodies (ids 0 to 3). Every helper takes the
/// Environment to work in explicitly, so bindings added by one call do not leak into the closure's
/// captured environment.
/// </summary>
[System.Serializable] 
public class TypeInferenceClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom { 
    /// <summary>
    /// Called back through ifinternalfunction with one of the two labels it was built with. Each
    /// pair of labels (500/499, 498/497, 496/495) belongs to one body below. An unknown label
    /// returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null; 
         
        switch(label) { 
            
                case 499: 
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; 
                    break; 
                // Sets z18903 to FALSE and returns the stream from setVariable. RunTypeCheck
                // forces that stream, so the assignment runs.
                case 500: 
                    result = env.setVariable(SymbolTable2.z18903, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE); 
                    break; 
                case 497: 
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; 
                    break; 
                case 498: 
                    // Looks up z18893 and calls it with a one-element list holding
                    // Literals.CircularReferenceMessage.
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable _tmp1;
_tmp1 = env.lookupVariable(SymbolTable2.z18893); 
 
               Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound _tmp2;
// The one-element list is built on first use and cached in Literals.SavedCompoundOne, so later
// calls pass the same Compound object.
if(Literals.SavedCompoundOne != null) _tmp2 = Literals.SavedCompoundOne; else {
_tmp2 = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Literals.CircularReferenceMessage, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil); Literals.SavedCompoundOne = _tmp2;} 
 
                    result = _tmp1.apply(_tmp2, null, globals); 
                     
                    break; 
                case 495: 
                    // Calls m7926 with a one-element list holding what ResolveTypeResult derives
                    // from m8880.
                    result = env.lookupVariable(SymbolTable2.m7926).apply(ResolveTypeResult(env, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals); 
                    break; 
                case 496: 
                    result = env.lookupVariable(SymbolTable2.z17997); 
                    break; 
                
        } 
         
        return result; 
    } 
    
    /// <summary>
    /// Pattern for closure 3. It matches only a list of exactly one element whose element passes
    /// AMHelper.isType for z17993. The result is a frame binding m8896 to that element. Any other
    /// shape, or a failed type test, yields KStream.theEmptyStream, which apply treats as no match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	    
        Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      
        // Non-nil with a nil cdr means exactly one element. For example, (x) matches, while () and
        // (x y) do not.
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
		if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals))
		    frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m8896, exp.car));
		else
		    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		return frame;
	} else {
	    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	}/*end method MatchSingleArgument */
	
	/// <summary>
	/// Body of closure 3. The steps run in order, and each is forced so its side effects finish
	/// before the next line.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunTypeCheck(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
 
        // Calls z18891 with the bound argument as a one-element list and forces every solution.
        // Only the side effects are kept; the result is dropped.
        env.lookupVariable(SymbolTable2.z18891).apply(env.lookupVariable(SymbolTable2.m8896).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions(); 
        // Flatmaps the stream held in m8904 through labels 500/499 of ifmethod. Case 500 writes
        // FALSE into z18903.
        env.lookupVariable(SymbolTable2.m8904).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(500, 499, this, env, globals)).forceAllSolutions(); 
        // Stores the argument in z18311, which closure 1 later reads.
        env.setVariable(SymbolTable2.z18311, env.lookupVariable(SymbolTable2.m8896)).forceAllSolutions(); 
        return env.lookupVariable(SymbolTable2.z17997);
	}/*end method RunTypeCheck */
	
	/// <summary>
	/// Pattern for closure 2. It is the same single-element shape as MatchSingleArgument but has no
	/// type test: any one argument is bound to m8896.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	    
        Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
 
        if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
		    frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m8896, exp.car));
		    return frame;
	} else {
	    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	}/*end method BindSingleArgument */
	
	/// <summary>
	/// Body of closure 2. It applies the callable MUtils.the_sexecuting gives for m8074 and the
	/// argument to a one-element list holding z17997. It then flatmaps the result through labels
	/// 498/497.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyAndCollect(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolTable2.m8074, env.lookupVariable(SymbolTable2.m8896)).apply(env.lookupVariable(SymbolTable2.z17997).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(498, 497, this, env, globals));
	}/*end method ApplyAndCollect */
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateCurrent(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return ResolveExpression(env, globals);
	}/*end method EvaluateCurrent */
	
	/// <summary>
	/// Dispatches on the head of z18311 by trying two functor patterns in order. The first to
	/// return a non-empty stream wins, and its frame is adjoined to a local env. A match on z18367
	/// or on z18341 returns the m8020 callable applied with no arguments. When neither matches, it
	/// falls through to DefineAndApply.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveExpression(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
 
        Sexp exp = env.lookupVariable(SymbolTable2.z18311).getHead();
        Flowable result = null;
        Frame frame = PairFrame.nil;
        // The rest pattern is tried before the segment pattern. An expression passing both checks
        // therefore takes the first branch, with z18621 bound rather than z18625.
        if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = CheckRestExpression(exp, frame, env, globals))) {
		    // Set alternative 1; Set new environment
		    env = env.adjoin((Frame) result.getHead());
		    return MUtils.the_sexecuting(SymbolTable2.m8020, env.lookupVariable(SymbolTable2.z18311))
			    .apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		    }
	    else if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = CheckSegmentExpression(exp, frame, env, globals))) {
		    // Set alternative 2; Set new environment
		    env = env.adjoin((Frame) result.getHead());
		    return MUtils.the_sexecuting(SymbolTable2.m8020, env.lookupVariable(SymbolTable2.z18311))
			    .apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
		    }
	    else {
		    // No bindings are needed here, so an empty frame is adjoined.
		    result = PairFrame.nil;
		    // Set alternative 3; Set new environment
		    env = env.adjoin((Frame) result.getHead());
		    return DefineAndApply(env,globals);
		}
	}/*end method ResolveExpression */
	
	/// <summary>
	/// Stores the m8020 result for z18311 in m8880. It then calls the z17943 callable for m8880
	/// with z18311 as its single argument. The result is flatmapped through labels 496/495.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineAndApply(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
 
        // defineVariable is forced before the next line, because that line reads m8880.
        env.defineVariable(SymbolTable2.m8880, MUtils.the_sexecuting(SymbolTable2.m8020, env.lookupVariable(SymbolTable2.z18311)).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals)).forceAllSolutions(); 
        return MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.m8880)).apply(env.lookupVariable(SymbolTable2.z18311).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(496, 495, this, env, globals));
	}/*end method DefineAndApply */
	
	/// <summary>
	/// Derives a value from the head of m8880. If that head passes the m8640 functor check with
	/// exactly two arguments, the second argument (bound as m8378) is returned. Otherwise the
	/// expression itself is returned through the m8066 binding.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTypeResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
 
        Sexp exp = env.lookupVariable(SymbolTable2.m8880).getHead();
        Flowable result = null;  
        if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = CheckFunctorExpression(exp, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals))) { 
		    // Set alternative 1; Set new environment
		    env = env.adjoin((Frame) result.getHead());
		    return env.lookupVariable(SymbolTable2.m8378);
		    }
	    else if (Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream != (result = AddTypeBinding(exp, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals))) { 
		    // Set alternative 2; Set new environment
		    env = env.adjoin((Frame) result.getHead());
		    // AddTypeBinding bound m8066 to exp, so this lookup yields the head of m8880
		    // unchanged.
		    return env.lookupVariable(SymbolTable2.m8066);
		    } else  
		   {
		   return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
	}/*end method ResolveTypeResult */
	
	/// <summary>
	/// Binds m8066 to the expression without any test and returns the extended frame.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddTypeBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		 
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m8066, expr));
		 
		return cframe;
		
	}/*end method AddTypeBinding */
	
	/// <summary>
	/// wfeFunctorCheckExpression returns null when exp does not pass its check for m8640. Otherwise
	/// the result's cdr, the elements after the head, goes on to BindTwoArguments.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		 
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null ){
			return BindTwoArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
		}
		 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
	}/*end method CheckFunctorExpression */
	
	/// <summary>
	/// Needs exactly two elements. For example, (a b) binds z18883 to a and m8378 to b. Both (a)
	/// and (a b c) give the empty stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		 
		if (exp.Length() == 2){
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z18883, exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m8378, exp.car));
			exp = exp.cdr;
			return cframe;
		 }
		 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
	}/*end method BindTwoArguments */
	
	/// <summary>
	/// Same shape as CheckFunctorExpression but for z18341. The elements after the head are bound
	/// as a segment.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSegmentExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		 
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18341)) != null ){
			return BindSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
		}
		 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
	}/*end method CheckSegmentExpression */
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    	
    	return BindSegmentAtom(exp, exp, cframe, env, globals);
    	
    }/*end method BindSegmentTail */
    
    /// <summary>
    /// Binds z18625 to a SegmentAtom over the whole argument list. For any list, including nil, the
    /// result is a frame and never the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    	
    	cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z18625, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); 
		return cframe; 
		
    }/*end method BindSegmentAtom */
    
    /// <summary>
    /// Same shape as CheckSegmentExpression but for z18367. The tail is bound as z18621 by
    /// BindRestAtom.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRestExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		 
		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367)) != null ){
			return BindRestTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals);
		}
		 return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		
	}/*end method CheckRestExpression */
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    	
    	return BindRestAtom(exp, exp, cframe, env, globals);
    	
    }/*end method BindRestTail */
    
    /// <summary>
    /// Counterpart of BindSegmentAtom that binds z18621 to a SegmentAtom over the argument list and
    /// always succeeds.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestAtom(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
    	
    	cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z18621, new SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))); 
		return cframe; 
		
    }/*end method BindRestAtom */
	
	/// <summary>
	/// Body of closure 0, which returns the current value of z17997.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable LookupResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
	return env.lookupVariable(SymbolTable2.z17997);
	}/*end method LookupResult */
	
	/// <summary>
	/// Chooses which body apply runs. Only 0 to 3 have a case.
	/// </summary>
	private int closureid = 0;
	/// <summary>
	/// The environment goes to the base ClosureAtom. That captured env is the one apply later
	/// extends.
	/// </summary>
	public TypeInferenceClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
	    closureid = cid;
	}
	
	/// <summary>
	/// Matches args against the pattern of the closure selected by closureid. On a match, the frame
	/// is adjoined to the captured env and that body runs. exp is used only when the pattern fails.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
	    
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable _tmp = null;
        switch (closureid) {
			
		    // Closure 3 takes one argument that must pass the type test, then runs RunTypeCheck.
		    case 3:
			/* alt 1 */
			_tmp = MatchSingleArgument(args, env, globals);
			if (KStream.theEmptyStream != _tmp) 
			    result = RunTypeCheck(env.adjoin((Frame) _tmp.getHead()),  globals);
			break;
			
		    // Closure 2 takes one argument of any kind, then runs ApplyAndCollect.
		    case 2:
			/* alt 1 */
			_tmp = BindSingleArgument(args, env, globals);
			if (KStream.theEmptyStream != _tmp) 
			    result = ApplyAndCollect(env.adjoin((Frame) _tmp.getHead()),  globals);
			break;
			
		    // Closures 1 and 0 take no arguments. Any non-nil args marks a failed match.
		    case 1:
			/* alt 1 */
			if (args == Compound.nil) {
				_tmp = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				result = EvaluateCurrent(env.adjoin((Frame) _tmp.getHead()), globals);
			} else _tmp = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			break;
				
		    case 0:
			/* alt 1 */
			if (args == Compound.nil) {
				_tmp = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				result = LookupResult(env.adjoin((Frame) _tmp.getHead()), globals);
			} else _tmp = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			break;
		}
		
		// A failed match maps to the empty stream when exp is m7956. If exp is another symbol,
		// that symbol is returned. Any other value throws OutOfTheLanguageException. With an id
		// outside 0 to 3, _tmp stays null, so this check is skipped.
		if (_tmp == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
			if (exp == SymbolTable2.m7956) 
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
			else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
        
        // On a successful match, this is the body's stream. For an unknown id, result is null.
        return result;
    }/*end Apply*/
}; 
}; 
