/*
 * Runs four rule procedures over symbol-table entries from one serializable closure atom, and the
 * id given to the constructor picks which one. apply binds the call's arguments into a new frame
 * with one of the Bind methods, adjoins that frame to the captured environment and runs the
 * matching SolveAndFlatmap body. If the argument count does not fit, apply decides the result from
 * exp instead. Each body defines Entry as StGetEntryInfo applied to Info, tests Entry with NullP
 * and flatmaps the result through an ifinternalfunction that holds two labels, this closure and
 * the extended env. ifmethod is the label table that those branches run through.
 */
using System;

namespace Zenletia.PHPCA.Closures7
{
[Serializable]
public class RuleClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
  /// <summary>
  /// Holds the branch arms for every conditional the bodies build; each case is one arm, and the
  /// label pairs are 1915/1916 (Primary), 1913/1914 (Secondary), 1911/1912 (Tertiary), 1909/1910
  /// (Quaternary) and 1907/1908 (SolveGoalFlatmap); an unknown label leaves t null.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable t = null;
    switch(label)
    {
      case 1915:
      // Returns the car of Entry; the argument list (Entry) is built by consing Entry onto nil, as
      // every single-argument call here is.
      t = env.lookupVariable(PredefinedSymbols.Car).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
      break;      
      case 1916:
      // The other Primary arm returns the empty list and does not look at Entry.
      t = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      break;      
      case 1913:
      // cddddr of Entry is the list left after its first four elements, e.g. (a b c d e) gives
      // (e).
      t = env.lookupVariable(PredefinedSymbols.Cddddr).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
      break;      
      case 1914:
      // Calls Segment with no arguments, since nil is an empty argument list.
      t = env.lookupVariable(PredefinedSymbols.Segment).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
      break;      
      case 1911:
      // The Tertiary arm that writes Type into Entry and then runs the entry's procedure.
      t = this.AssertThenExecute(env, globals);
      break;      
      case 1912:
      t = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
      break;      
      case 1909:
      // The Quaternary arm goes on to a second test on the tail of Entry.
      t = this.SolveGoalFlatmap(env, globals);
      break;      
      case 1910:
      t = env.lookupVariable(PredefinedSymbols.Segment).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
      break;      
      case 1907:
      // Tmp is returned as it is; this arm is paired with 1908 under the PairP test.
      t = env.lookupVariable(PredefinedSymbols.Tmp);
      break;      
      case 1908:
      // Returns the first element of Tmp.
      t = env.lookupVariable(PredefinedSymbols.Car).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Tmp))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
      break;      
    }

    return t;
  }
  /// <summary>
  /// Accepts exactly one argument: a non-nil list whose cdr is nil. For (x) it returns a frame
  /// binding Info to x; for () or (x y) it returns theEmptyStream, which apply reads as a failed
  /// match.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    // Bindings are added to an empty frame, so the new frame holds only the parameters of this
    // call.
    Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
    {
      f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, exp.car));
      return f;
    }
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for closure id 3. Entry is defined as StGetEntryInfo of Info, and the result is nil or
  /// the car of Entry, depending on the NullP test.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAndFlatmapPrimary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Info))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
    // Reads the Entry defined just above; the definition's result is forced and dropped, so only
    // the binding it leaves in env is used here.
    return env.lookupVariable(PredefinedSymbols.NullP).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1916, 1915, this, env, globals));
  }
  /// <summary>
  /// Same one-argument check and Info binding as BindSingleArgument, used by closure id 2.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
    {
      f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, exp.car));
      return f;
    }
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for closure id 2. Its arms are Segment called with no arguments (1914) and cddddr of
  /// Entry (1913).
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAndFlatmapSecondary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Info))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.NullP).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1914, 1913, this, env, globals));
  }
  /// <summary>
  /// Accepts exactly three arguments. For (e 2 t) it binds Info to e, N to 2 and Type to t in that
  /// order; any other length gives theEmptyStream.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindThreeArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if((exp.Length() == 3))
    {
      f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, exp.car));
      // Each step to the cdr moves the next argument into exp.car for the next binding.
      exp = exp.cdr;
      f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.N, exp.car));
      exp = exp.cdr;
      f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Type, exp.car));
      exp = exp.cdr;
      return f;
    }
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for closure id 1. Its arms are nil (1912) and AssertThenExecute (1911).
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAndFlatmapTertiary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Info))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.NullP).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1912, 1911, this, env, globals));
  }
  /// <summary>
  /// Needs Info, Entry, N and Type all bound, which holds in the env built for closure id 1. First
  /// it evaluates (vector-set! (cadr Entry) N Type), which stores Type at index N of the vector
  /// that is the second element of Entry, and forces and drops that result.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AssertThenExecute(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(PredefinedSymbols.VectorSetBang).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(PredefinedSymbols.Cadr).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.N))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Type))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();
    // Gets a procedure with StGetEntryProc applied to Info and calls it with two arguments:
    // the_sexecuting result for EtPropagate and StarSt, then Entry. The stream from that call is
    // the result.
    return env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Info))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.EtPropagate, env.lookupVariable(PredefinedSymbols.StarSt)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
  }
  /// <summary>
  /// Same one-argument check and Info binding as BindSingleArgument, used by closure id 0.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
    {
      f = f.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info, exp.car));
      return f;
    }
    else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
  }
  /// <summary>
  /// Body for closure id 0. Its arms are Segment called with no arguments (1910) and
  /// SolveGoalFlatmap (1909).
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveAndFlatmapQuaternary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Info))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.NullP).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1910, 1909, this, env, globals));
  }
  /// <summary>
  /// Defines Tmp as cdddr of Entry and tests it with PairP. Its arms are the car of Tmp (1908) and
  /// Tmp itself (1907). For Entry (a b c d e), Tmp is (d e) and its car is d.
  /// </summary>
  public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveGoalFlatmap(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.Cdddr).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Entry))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals))).forceAllSolutions();
    return env.lookupVariable(PredefinedSymbols.PairP).apply((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)((env.lookupVariable(PredefinedSymbols.Tmp))).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1908, 1907, this, env, globals));
  }
  /// <summary>
  /// Chooses which of the four procedures apply runs: 0 through 3 each have a case, and the field
  /// starts at 0 until the constructor sets it.
  /// </summary>
  int closureid = 0;
  /// <summary>
  /// base(env) stores the defining environment that apply extends with each new frame.
  /// </summary>
  public RuleClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
  {
    this.closureid = cid;    
  }
  /// <summary>
  /// args is the list of evaluated arguments; exp is read only when the arguments do not fit the
  /// chosen procedure.
  /// </summary>
  public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
  {
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable t = null;
    Zenletia.Kablok.Runtime.evaluator.streams.Flowable s1 = null;
    // Each case runs its Bind method and then, only if that succeeded, the matching body in env
    // extended with the new frame.
    switch(this.closureid)
    {
      case 3:
      s1 = this.BindSingleArgument(args, env, globals);
      // The frame is taken back out of s1 with getHead before it is adjoined.
      if(s1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        t = this.SolveAndFlatmapPrimary(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s1.getHead()), globals);      
      break;      
      case 2:
      s1 = this.BindSingleOperand(args, env, globals);
      if(s1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        t = this.SolveAndFlatmapSecondary(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s1.getHead()), globals);      
      break;      
      case 1:
      s1 = this.BindThreeArguments(args, env, globals);
      if(s1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        t = this.SolveAndFlatmapTertiary(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s1.getHead()), globals);      
      break;      
      case 0:
      s1 = this.BindSingleTerm(args, env, globals);
      if(s1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        t = this.SolveAndFlatmapQuaternary(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)s1.getHead()), globals);      
      break;      
    }

    // Fallback when the arguments did not match: a CallXOperator exp gives theEmptyStream, a
    // symbol exp is returned as it is, and any other exp throws OutOfTheLanguageException.
    if(s1 == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
    {
      if(exp == PredefinedSymbols.CallXOperator)
        t = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
        t=exp;
      else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
    }

    // With a closureid outside 0–3 no case runs, s1 stays null, the fallback is skipped and null
    // is returned.
    return t;
  }
}
}
