/*
 * Implements a callable closure whose apply picks one of four bodies by the id given at
 * construction. Each body first binds the argument list to named variables in a fresh frame, and
 * apply falls back to the call expression when the arity does not match. Id 3 looks up an entry in
 * the StarSt table, using a key built from its prefix and the SecureDowncase of Name. If an entry
 * is found, it reads the entry's symbol type and checks whether that type is a DollarId form with
 * one operand. Ids 0, 1 and 2 only check arity and return ZeroInteger, and branching runs through
 * ifinternalfunction stages whose labels ifmethod resolves.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Closures7 {
  /// <summary>
  /// A closure atom whose behaviour is fixed by closureid and whose variables are read from the
  /// environment captured by the base constructor.
  /// </summary>
  [global::System.Serializable]
  public class QueryClosure : ClosureAtom {
    /// <summary>
    /// Resolves the branch labels passed to ifinternalfunction in this class: 1587/1588 and
    /// 1583/1584 give TRUE/FALSE, 1589 and 1585 return Name, 1586 returns N, and 1590 continues
    /// into CollectAndEvaluate. Any other label yields null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable localf = null;
      switch (label)
      { 
      case 1589:
        localf = env.lookupVariable(PredefinedSymbols.Name);
        break;
      case 1590:
        localf = CollectAndEvaluate(env, globals);
        break;
      case 1587:
        localf = Globals.TRUE;
        break;
      case 1588:
        localf = Globals.FALSE;
        break;
      case 1585:
        localf = env.lookupVariable(PredefinedSymbols.Name);
        break;
      case 1586:
        localf = env.lookupVariable(PredefinedSymbols.N);
        break;
      case 1583:
        localf = Globals.TRUE;
        break;
      case 1584:
        localf = Globals.FALSE;
        break;
      }
      return localf;
    }
    /// <summary>
    /// Binds Name only when args holds exactly one element; an empty or longer list yields
    /// theEmptyStream, which apply treats as an arity mismatch.
    /// </summary>
    public Flowable BindSingleValue(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
      frame = frame.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      return frame;
      }
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// Builds the key by appending the StarSt prefix to the SecureDowncase of Name, fetches it with
    /// Get and defines the result as ClassEntry, forced so it exists before the NullP test reads
    /// it.
    /// </summary>
    public Flowable EnumerateSolutions(Environment env, Globals globals)
    {
      ((Sexp)env.defineVariable(PredefinedSymbols.ClassEntry, MUtils.the_sexecuting(PredefinedSymbols.Get, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(MUtils.the_sexecuting(PredefinedSymbols.GetPrefix, env.lookupVariable(PredefinedSymbols.StarSt)).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(PredefinedSymbols.SecureDowncase).apply(env.lookupVariable(PredefinedSymbols.Name).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();
      // The NullP test on ClassEntry is mapped through labels 1588/1587 to FALSE or TRUE, and that
      // value picks between CollectAndEvaluate (1590) and returning Name unchanged (1589).
      return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ClassEntry).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(1588, 1587, this, env, globals)).flatmap(new ifinternalfunction(1590, 1589, this, env, globals));
      
    }
    
    /// <summary>
    /// Defines TmpType as the symbol type of ClassEntry and forces it, so ProcessNextMatch, which
    /// reads TmpType, must run after this step.
    /// </summary>
    public Flowable CollectAndEvaluate(Environment env, Globals globals)
    {
      ((Sexp)env.defineVariable(PredefinedSymbols.TmpType, env.lookupVariable(PredefinedSymbols.StGetSymbolType).apply(env.lookupVariable(PredefinedSymbols.ClassEntry).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions();
      return ProcessNextMatch(env, globals);
    }
    
    public Flowable ProcessNextMatch(Environment env, Globals globals)
    {
      
    // Only the first solution of TmpType is inspected.
    Sexp exp = env.lookupVariable(PredefinedSymbols.TmpType).getHead();
    Flowable aux = null;
    Frame frame = PairFrame.nil;
    // A match yields a frame binding N to the single operand of a DollarId form; adjoining it lets
    // IsBuiltinP read N next to TypeName.
    if ((aux = MatchFunctorArguments(exp, frame, env, globals)) != KStream.theEmptyStream)
    {
      env = env.adjoin((Frame)aux.getHead());
      // IsBuiltinP on N and TypeName is mapped to FALSE/TRUE (1584/1583), which then selects
      // returning N (1586) or Name (1585).
      return MUtils.the_sexecuting(PredefinedSymbols.IsBuiltinP, env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.N).crossCons(env.lookupVariable(PredefinedSymbols.TypeName).crossCons((Flowable)Compound.nil)), null, globals).flatmap(new ifinternalfunction(1584, 1583, this, env, globals)).flatmap(new ifinternalfunction(1586, 1585, this, env, globals));
    }
    else {
      // When the type is not a one-operand DollarId form, Name is returned as is.
      aux = PairFrame.nil;
      env = env.adjoin((Frame)aux.getHead());
      return env.lookupVariable(PredefinedSymbols.Name);
    }
      
    }
    /// <summary>
    /// Succeeds only when wfeFunctorCheckExpression accepts exp as a DollarId form; the operands
    /// after the functor are then handed to BindRestOperand.
    /// </summary>
    public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Sexp wfeexp;
      if ((wfeexp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)PredefinedSymbols.DollarId)) != null)
      return BindRestOperand(((Compound)wfeexp).cdr, cframe, env, globals);
      return KStream.theEmptyStream;
    }
    public Flowable BindRestOperand(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      // For (DollarId x) the operand list is (x) and N is bound to x; (DollarId) or (DollarId x y)
      // fail with theEmptyStream.
      if (exp != Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
      cframe = cframe.addBinding(new Binding(PredefinedSymbols.N, (Flowable)exp.car));
      return cframe;
      }
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// Requires exactly two arguments, bound in order to Handle and Name; for example (h n) gives
    /// Handle=h and Name=n.
    /// </summary>
    public Flowable BindTwoArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp.Length() == 2)
      {
      frame = frame.addBinding(new Binding(PredefinedSymbols.Handle, (Flowable)exp.car));
      exp = exp.cdr;
      frame = frame.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      exp = exp.cdr;
      return frame;
      }
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// Returns ZeroInteger without reading the bindings, so id 2 only checks arity.
    /// </summary>
    public Flowable ReturnSentinel(Environment env, Globals globals) => WellKnownAtoms.ZeroInteger;
    
    /// <summary>
    /// Same one-argument rule as BindSingleValue, binding Name, used by id 1.
    /// </summary>
    public Flowable BindSingleOperand(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil && exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
      frame = frame.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      return frame;
      }
      return KStream.theEmptyStream;
    }
    public Flowable ReturnSentinelForSingle(Environment env, Globals globals) => WellKnownAtoms.ZeroInteger;
    
    /// <summary>
    /// Requires exactly three arguments, bound in order to Handle, Name and ParamList.
    /// </summary>
    public Flowable BindThreeArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Environment env, Globals globals)
    {
      Frame frame = PairFrame.nil;
      if (exp.Length() == 3)
      {
      frame = frame.addBinding(new Binding(PredefinedSymbols.Handle, (Flowable)exp.car));
      exp = exp.cdr;
      frame = frame.addBinding(new Binding(PredefinedSymbols.Name, (Flowable)exp.car));
      exp = exp.cdr;
      frame = frame.addBinding(new Binding(PredefinedSymbols.ParamList, (Flowable)exp.car));
      exp = exp.cdr;
      return frame;
      }
      return KStream.theEmptyStream;
    }
    public Flowable ReturnSentinelForThree(Environment env, Globals globals) => WellKnownAtoms.ZeroInteger;
    
    
    /// <summary>
    /// Set once by the constructor and read by apply to pick a body; apply handles ids 0 to 3.
    /// </summary>
    private int closureid = 0;
    public QueryClosure(int cid, Environment env, Globals globals) : base(env)
    {
      closureid = cid;
    }

    /// <summary>
    /// Each case binds args first and runs its body only when the binder returns a frame. With id 2
    /// and args (a b) the result is ZeroInteger, while (a) leaves aux as theEmptyStream and the
    /// fallback below decides.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
      Flowable aux = null;
      switch (closureid)
        {
        	case 3:
            aux = BindSingleValue(args, env, globals);
            if (aux != KStream.theEmptyStream)
            result = EnumerateSolutions(env.adjoin((Frame)aux.getHead()), globals);
		        break;
        case 2:
            aux = BindTwoArguments(args, env, globals);
            if (aux != KStream.theEmptyStream)
            result = ReturnSentinel(env.adjoin((Frame)aux.getHead()), globals);
		        break;
	      case 1:
            aux = BindSingleOperand(args, env, globals);
            if (aux != KStream.theEmptyStream)
            result = ReturnSentinelForSingle(env.adjoin((Frame)aux.getHead()), globals);
		        break;
	      case 0:
            aux = BindThreeArguments(args, env, globals);
            if (aux != KStream.theEmptyStream)
            result = ReturnSentinelForThree(env.adjoin((Frame)aux.getHead()), globals);
		        break;
    	  }
      // On arity mismatch, CallXOperator as exp gives theEmptyStream, a symbol exp is returned
      // itself, and anything else throws OutOfTheLanguageException. An id outside 0 to 3 leaves
      // aux null, skips this and returns null.
      if (aux == KStream.theEmptyStream)
        if (exp == PredefinedSymbols.CallXOperator)
        result = KStream.theEmptyStream;
        else if (exp is SymbolAtom)
        result = exp;
        else
        throw new OutOfTheLanguageException(exp);
      return result;
    }
  } // end of package Zenletia.PHPCA.Closures7
}
