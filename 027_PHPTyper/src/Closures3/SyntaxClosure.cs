/*
 * Implements a family of interpreter closures selected by a numeric id. apply matches the argument
 * list against that id's parameter pattern, builds a frame of bindings, adjoins it to the captured
 * environment and evaluates the matching body method. The bodies call runtime procedures looked up
 * by name, so their results depend on what those names are bound to when the call runs. Closure 3
 * creates closure 4 over its own extended environment, so the inner closure sees the Type bound by
 * the outer call. ifmethod holds the bodies for labels 227 and 228, which ExpandInternalFunction
 * passes to the ifinternalfunction it builds, together with this closure.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions.notfounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

using Zenletia.Kablok.Runtime.exceptions 
;	using Zenletia.Kablok.Runtime.parser.mparser 
;	using Zenletia.Kablok.Runtime.parser.mparser.compoundparsers 
;


namespace 
PHPTyper.Closures3 
{


	[System.Serializable]
 	public class 
SyntaxClosure 
: ClosureAtom {



/// <summary>
/// Evaluates one of two labelled bodies in env, and any other label returns null. Label 227 appends
/// an opening literal, the string forms of Local and Parent, and a closing literal. Label 228 calls
/// Format with nil, a literal pattern and the ToStringNl result for the LeftMargin of Globals.
/// </summary>
public override Flowable 
ifmethod( int label
		,
 Environment env, Globals globals) { 
Flowable result = null
; switch(label) {
            case 227: result = env.lookupVariable(SymbolNames.StringAppend).apply(((Sexp)LiteralAtoms.OpenBraceString).crossCons(MUtils.the_sexecuting(SymbolNames.ToStringName, env.lookupVariable(SymbolNames.Local)).apply((Compound)Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(SymbolNames.ToStringName, env.lookupVariable(SymbolNames.Parent)).apply((Compound)Compound.nil, null, globals).crossCons(((Sexp)LiteralAtoms.CloseBraceSpace).crossCons((Flowable)Compound.nil))))		
, null, globals
);
		break;
	case 228: result = env.lookupVariable(SymbolNames.Format).apply(((Sexp)Compound.nil).crossCons(((Sexp)LiteralAtoms.NewlineFormat).crossCons(env.lookupVariable(SymbolNames.ToStringNl).apply(MUtils.the_sexecuting(SymbolNames.LeftMargin, env.lookupVariable(SymbolNames.Globals)).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil))), null, globals
)		
;
break;

}
			return result; 
		}


	/// <summary>
	/// Pattern for closure 3. It succeeds only when exp has exactly two elements, binding the first
	/// to Letters and the second to Type; for example, (a b) gives Letters=a and Type=b. Any other
	/// length returns the empty stream, which apply treats as a failed match.
	/// </summary>
	public Flowable BindTwoOperands(Compound exp,Environment env, Globals globals) { 
   	 Frame result = PairFrame.nil; 	if (exp.Length() == 2) { 
		result = result.addBinding(new Binding( SymbolNames.Letters,
		 exp.car));
		exp = exp.cdr;
		result = result.addBinding(new Binding( SymbolNames.Type,
		 exp.car));
		exp = exp.cdr;
		 return result; 
		} else return KStream.theEmptyStream; }

	/// <summary>
	/// Body of closure 3. It maps a new closure 4 over Letters; that closure is built on this env,
	/// so it sees the bound Type. It then appends the current LetterTypeModifier after the mapped
	/// list and stores the result under that name. For Letters (x y), each letter becomes an EPair
	/// of itself and Type, placed ahead of the older entries.
	/// </summary>
	public Flowable DefineLambdaBinding(Environment env, Globals globals) { 
 return  env.setVariable(SymbolNames.LetterTypeModifier, env.lookupVariable(SymbolNames.AppendSegment).apply(env.lookupVariable(SymbolNames.MapSegment).apply(new SyntaxClosure(4, env, globals).crossCons((Flowable)env.lookupVariable(SymbolNames.Letters).crossCons(
  (Flowable)Compound.nil)), null, globals).crossCons((Flowable)env.lookupVariable(SymbolNames.LetterTypeModifier).crossCons(
  (Flowable)Compound.nil)), null, globals));
}

	/// <summary>
	/// Pattern for closure 4. It matches only a list of exactly one element and binds that element
	/// to SymbolE. Nil and longer lists return the empty stream.
	/// </summary>
	public Flowable BindSingleOperand(Compound exp,Environment env, Globals globals) { 
   	 Frame result = PairFrame.nil; 	if (!System.Object.ReferenceEquals(exp, Compound.nil) && System.Object.ReferenceEquals(exp.cdr, Compound.nil)) { 
		result = result.addBinding(new Binding( SymbolNames.SymbolE,
		 exp.car));
		return result; 
		} else return KStream.theEmptyStream; }

	/// <summary>
	/// Body of closure 4. Type is not bound here; it resolves through the environment captured by
	/// the closure 3 call that created this closure.
	/// </summary>
	public Flowable ReduceWithOperand(Environment env, Globals globals) { 
 return  env.lookupVariable(SymbolNames.EPair).apply(env.lookupVariable(SymbolNames.SymbolE).crossCons((Flowable)env.lookupVariable(SymbolNames.Type).crossCons(
  (Flowable)Compound.nil)), null, globals
);
}

	/// <summary>
	/// Body of closure 2. It applies ArrowDoubleStar to clones of Local and Parent, each made by
	/// calling its Clone member with no arguments.
	/// </summary>
	public Flowable ComputeOperandPairs(Environment env, Globals globals) { 
 return  env.lookupVariable(SymbolNames.ArrowDoubleStar).apply(MUtils.the_sexecuting(SymbolNames.Clone, env.lookupVariable(SymbolNames.Local)).apply((Compound)Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(SymbolNames.Clone, env.lookupVariable(SymbolNames.Parent)).apply((Compound)Compound.nil, null, globals).crossCons(
  (Flowable)Compound.nil)), null, globals);
}

	/// <summary>
	/// Pattern for closure 1. It uses the same single-element rule as BindSingleOperand but binds
	/// SymbolK.
	/// </summary>
	public Flowable BindSingleTerm(Compound exp,Environment env, Globals globals) { 
   	 Frame result = PairFrame.nil; 	if (!System.Object.ReferenceEquals(exp, Compound.nil) && System.Object.ReferenceEquals(exp.cdr, Compound.nil)) { 
		result = result.addBinding(new Binding( SymbolNames.SymbolK,
		 exp.car));
		return result; 
		} else return KStream.theEmptyStream; }

	/// <summary>
	/// Body of closure 1. It formats three values with a literal pattern: the string form of Local,
	/// MakeString of K plus Tabbing, and Parent rendered by ToStringNl with K plus the Tabbing of
	/// Globals. K therefore offsets both the local and the global tabbing.
	/// </summary>
	public Flowable BuildQuotedCall(Environment env, Globals globals) { 
 return  env.lookupVariable(SymbolNames.Format).apply(((Sexp)Compound.nil).crossCons(((Sexp)LiteralAtoms.ThreeArgFormat).crossCons(MUtils.the_sexecuting(SymbolNames.ToStringName, env.lookupVariable(SymbolNames.Local)).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.MakeString).apply(env.lookupVariable(SymbolNames.Plus).apply(env.lookupVariable(SymbolNames.SymbolK).crossCons((Flowable)env.lookupVariable(SymbolNames.Tabbing).crossCons(
  (Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil), null, globals).crossCons(MUtils.the_sexecuting(SymbolNames.ToStringNl, env.lookupVariable(SymbolNames.Parent)).apply(env.lookupVariable(SymbolNames.Plus).apply(env.lookupVariable(SymbolNames.SymbolK).crossCons(MUtils.the_sexecuting(SymbolNames.Tabbing, env.lookupVariable(SymbolNames.Globals)).crossCons(
  (Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil), null, globals).crossCons(
  (Flowable)Compound.nil))))), null, globals);
}

	public Flowable ExpandInternalFunction(Environment env, Globals globals) { 
 return  env.lookupVariable(SymbolNames.WithNewline).flatmap(new ifinternalfunction(228,227, this,env,globals)
);
}
	

	/// <summary>
	/// Chooses which pattern and body apply runs.
	/// </summary>
	int closureid = 0; 
public SyntaxClosure(int cid, Environment env, Globals globals) : base(env) { 
 closureid = cid; 
	
}

	public override Flowable 
	apply(Compound args, Flowable exp, Globals globals) { 
Flowable result = null; 
 Flowable cenv = null;
 	
	  // An id with no case leaves cenv null, which is not the empty stream, so apply returns null.
	  switch(closureid) {
    		case 4: 	cenv = BindSingleOperand(args,env,globals);
    		    if (!System.Object.ReferenceEquals(KStream.theEmptyStream, cenv))  result = ReduceWithOperand(env.adjoin((Frame)cenv.getHead()),globals); break;
		case 3: 	cenv = BindTwoOperands(args,env,globals);
		    if (!System.Object.ReferenceEquals(KStream.theEmptyStream, cenv))  result = DefineLambdaBinding(env.adjoin((Frame)cenv.getHead()),globals); break;
		// Closures 2 and 0 take no arguments: only nil matches, and an empty frame is adjoined.
		case 2: 	if (System.Object.ReferenceEquals(args,Compound.nil)) {
		    cenv = PairFrame.nil;
		    result = ComputeOperandPairs(env.adjoin((Frame)cenv.getHead()),globals); } else cenv = KStream.theEmptyStream;
		break;
		case 1: 	cenv = BindSingleTerm(args,env,globals);
		    if (!System.Object.ReferenceEquals(KStream.theEmptyStream, cenv))  result = BuildQuotedCall(env.adjoin((Frame)cenv.getHead()),globals); break;
		case 0: 	if (System.Object.ReferenceEquals(args,Compound.nil)) {
		    cenv = PairFrame.nil;
		    result = ExpandInternalFunction(env.adjoin((Frame)cenv.getHead()),globals); } else cenv = KStream.theEmptyStream;
		break;

		}

		// On a failed match, CallXOperator yields the empty stream and any other symbol atom is
		// returned as is. Every other exp throws OutOfTheLanguageException.
		if (System.Object.ReferenceEquals(cenv, KStream.theEmptyStream))	if (System.Object.ReferenceEquals(exp, SymbolNames.CallXOperator)) result = KStream.theEmptyStream; else
if (exp is SymbolAtom) result = exp;
		else throw new OutOfTheLanguageException(exp);
		return result; 
}
}
}
