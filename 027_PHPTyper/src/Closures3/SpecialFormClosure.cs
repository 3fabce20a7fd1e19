/*
 * Implements four special forms as one serializable closure type, with a numeric id choosing which
 * one a call runs. Each call first matches the argument list against a fixed shape, either one
 * argument or exactly two. It builds a frame binding SymbolB, or SymbolV and Val, and adjoins that
 * frame to the captured environment. The body then adds or updates a binding, either directly
 * through Local or, in the expanded forms, after a runtime test that ifmethod turns into one of
 * two calls. Every body forces its results and returns what Self names.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.base_;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.numbers;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures3
{
	[System.Serializable]
	public class SpecialFormClosure: ClosureAtom
	{
		/// <summary>
		/// Selects the form run by apply: 3 and 2 are the tested one- and two-argument forms, 1 and
		/// 0 the direct ones.
		/// </summary>
		private int closureid=0;
        /// <summary>
        /// The captured environment goes to the base class, where apply later reads it as this.env.
        /// </summary>
        public SpecialFormClosure (int cid, Environment env, Globals globals): base (env) => closureid = cid;


/// <summary>
/// Holds the branch bodies reached through ifinternalfunction, keyed by the labels passed in
/// ExpandSingleArg (218, 217) and ExpandDoubleArgs (216, 215); an unknown label returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals) { Flowable toret = null; switch (label) {
// Adds a global binding for SymbolB through the value of Parent.
case 217: {toret = MUtils.the_sexecuting(SymbolNames.AddGlobalBinding, env.lookupVariable(SymbolNames.Parent)).apply((Compound)env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil),  null, globals);}
break;
// Calls whatever AddBinding names in the environment, not the AddBinding of Local.
case 218: {toret = (env.lookupVariable(SymbolNames.AddBinding)).apply((Compound)env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil),  null, globals);}
break;
// Calls UpdateBindingBang on Parent with SymbolV and Val.
case 215: {toret = MUtils.the_sexecuting(SymbolNames.UpdateBindingBang, env.lookupVariable(SymbolNames.Parent)).apply((Compound)env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.Val).crossCons(Compound.nil)),  null, globals);}
break;
// Performs the same update as ExecuteDoubleArgs, through Local.
case 216: {toret = MUtils.the_sexecuting(SymbolNames.UpdateBinding, env.lookupVariable(SymbolNames.Local)).apply((Compound)env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.Val).crossCons(Compound.nil)),  null, globals);}
break;
}
return toret;}
  /// <summary>
  /// Accepts exactly one argument: (x) binds SymbolB to x, while () or (x y) yields the empty
  /// stream that apply treats as no match.
  /// </summary>
  public  Flowable MatchSingleArgStrict(Compound exp,Environment env,Globals globals) { 
{ //generated code
Frame frame = PairFrame.nil; 
   if (exp!=Compound.nil&&exp.cdr==Compound.nil) { 
{frame = frame.addBinding(new Binding(SymbolNames.SymbolB, exp.car)); return frame; } 
   } 
   else return KStream.theEmptyStream;
}
} 
/// <summary>
/// Compares Parent with the result of NullEnv called with no arguments. Each IsEq result goes to
/// ifinternalfunction, which runs label 218 or 217, and forcing makes that binding happen before
/// Self is returned.
/// </summary>
public  
Flowable ExpandSingleArg(Environment env,Globals globals) { 
  
(env.lookupVariable(SymbolNames.IsEq)).apply((Compound)env.lookupVariable(SymbolNames.Parent).crossCons((env.lookupVariable(SymbolNames.NullEnv)).apply(Compound.nil,  null, globals).crossCons(Compound.nil)),  null, globals).flatmap(new ifinternalfunction(218, 217, this, env, globals)).forceAllSolutions(); return env.lookupVariable(SymbolNames.Self);}


  /// <summary>
  /// Needs exactly two elements: (a b) binds SymbolV to a and Val to b; any other length fails.
  /// </summary>
  public  Flowable MatchDoubleArgsExpanded(Compound exp,Environment env,Globals globals) { 
{ //generated code
Frame frame = PairFrame.nil; 
   if (exp.Length ()==2) { 
{frame = frame.addBinding(new Binding(SymbolNames.SymbolV, exp.car)); exp = exp.cdr; frame = frame.addBinding(new Binding(SymbolNames.Val, exp.car)); exp = exp.cdr; return frame; } 
   } 
   else return KStream.theEmptyStream;
}
} 
/// <summary>
/// Asks IsLocallyBound about SymbolV, then label 216 updates through Local or label 215 through
/// Parent.
/// </summary>
public  
Flowable ExpandDoubleArgs(Environment env,Globals globals) { 
  
(env.lookupVariable(SymbolNames.IsLocallyBound)).apply((Compound)env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil),  null, globals).flatmap(new ifinternalfunction(216, 215, this, env, globals)).forceAllSolutions(); return env.lookupVariable(SymbolNames.Self);}


  /// <summary>
  /// Matches the same shape as MatchDoubleArgsExpanded but feeds the direct body.
  /// </summary>
  public  Flowable MatchDoubleArgs(Compound exp,Environment env,Globals globals) { 
{ //generated code
Frame frame = PairFrame.nil; 
   if (exp.Length ()==2) { 
{frame = frame.addBinding(new Binding(SymbolNames.SymbolV, exp.car)); exp = exp.cdr; frame = frame.addBinding(new Binding(SymbolNames.Val, exp.car)); exp = exp.cdr; return frame; } 
   } 
   else return KStream.theEmptyStream;
}
} 
public  
Flowable ExecuteDoubleArgs(Environment env,Globals globals) { 
  
// The stream is forced only for its effect; its results are discarded.
MUtils.the_sexecuting(SymbolNames.UpdateBinding, env.lookupVariable(SymbolNames.Local)).apply((Compound)env.lookupVariable(SymbolNames.SymbolV).crossCons(env.lookupVariable(SymbolNames.Val).crossCons(Compound.nil)),  null, globals).forceAllSolutions(); return env.lookupVariable(SymbolNames.Self);}


  /// <summary>
  /// Matches the same one-argument shape as MatchSingleArgStrict.
  /// </summary>
  public  Flowable MatchSingleArg(Compound exp,Environment env,Globals globals) { 
{ //generated code
Frame frame = PairFrame.nil; 
   if (exp!=Compound.nil&&exp.cdr==Compound.nil) { 
{frame = frame.addBinding(new Binding(SymbolNames.SymbolB, exp.car)); return frame; } 
   } 
   else return KStream.theEmptyStream;
}
} 
public  
Flowable ExecuteSingleArg(Environment env,Globals globals) { 
  
// Adds SymbolB through the AddBinding of Local, with no test first.
MUtils.the_sexecuting(SymbolNames.AddBinding, env.lookupVariable(SymbolNames.Local)).apply((Compound)env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil),  null, globals).forceAllSolutions(); return env.lookupVariable(SymbolNames.Self);}



		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable bindings = null; Flowable toret = null;

			switch (this.closureid)
			{
				// The head of the match result is the bindings frame; adjoining it lets the body
				// look up SymbolB, SymbolV and Val.
				case 3: bindings = this.MatchSingleArgStrict(args, this.env, globals); if(bindings!=KStream.theEmptyStream) toret = this.ExpandSingleArg(this.env.adjoin((Frame)bindings.getHead()), globals); break;
				case 2: bindings = this.MatchDoubleArgsExpanded(args, this.env, globals); if(bindings!=KStream.theEmptyStream) toret = this.ExpandDoubleArgs(this.env.adjoin((Frame)bindings.getHead()), globals); break;
				case 1: bindings = this.MatchDoubleArgs(args, this.env, globals); if(bindings!=KStream.theEmptyStream) toret = this.ExecuteDoubleArgs(this.env.adjoin((Frame)bindings.getHead()), globals); break;
				case 0: bindings = this.MatchSingleArg(args, this.env, globals); if(bindings!=KStream.theEmptyStream) toret = this.ExecuteSingleArg(this.env.adjoin((Frame)bindings.getHead()), globals); break;
			}
			// On no match, the CallXOperator marker gives an empty stream, a symbol is returned
			// unchanged, and anything else throws. An id outside 0 to 3 leaves bindings null, so
			// null is returned.
			if (bindings == KStream.theEmptyStream)
				if (exp == SymbolNames.CallXOperator) toret = KStream.theEmptyStream;
				else if ( exp is SymbolAtom ) toret = exp;
				else  throw new OutOfTheLanguageException(exp);

			return toret;
		}
		
		
	}
}
