/*
 * Implements four rules as one closure chosen by closure id. Ids 3 and 1 take no arguments and
 * return Self. Id 2 takes one or more arguments, and id 0 takes exactly one argument that passes a
 * Binding type check. For ids 2 and 0, the bindings B and S are adjoined to the closure's env. The
 * body then derives a value from Self through ArrowDoubleStar and ArrowStar, calls a local method
 * on it with the bound arguments, and returns that value. Under CallXOperator, id 2 runs its body
 * per solution by way of flatmap and call, and a failed match falls back on the shape of the call
 * expression.
 */
namespace PHPTyper.Closures3 {
  using System;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.tables;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.types;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.types.primitives;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.util;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.utils;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.snapshot;

  [System.Serializable]
  public class SegmentRuleAtom : ClosureAtom {
    public SegmentRuleAtom(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid = cid;}

    /// <summary>
    /// Set by the constructor and read by the switch in apply. Ids outside 0 to 3 leave fValue and
    /// res null, so apply returns null.
    /// </summary>
    private int closureid = 0;

    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable fValue = null;
      switch (closureid)
      {
      case 3:
			// Zero-argument rule: any argument fails the match with theEmptyStream.
			if (args == Compound.nil) {
			 fValue = PairFrame.nil;
			 res = ReturnCurrentSegment(env.adjoin(fValue.getHead()), globals);
			}
			else {
				fValue = KStream.theEmptyStream;
			}
			break;
      case 2:
			fValue = BindFirstArgument(args, env, globals);
			if (fValue != KStream.theEmptyStream) {
			 // Outside CallXOperator, the frame's head is adjoined directly. Under CallXOperator,
			 // the frame is treated as a stream, and flatmap hands each solution to call with
			 // label 0, carrying globals in the state array.
			 if (exp != SymbolNames.CallXOperator)
			 {
			 res = DefineSegmentMatch(env.adjoin(fValue.getHead()), globals);
			 } else {
			 res = fValue.flatmap(new GenericInternalFunction(this, 0, new Object[] { globals}));
			 }
			}
			break;
      case 1:
			if (args == Compound.nil) {
			 fValue = PairFrame.nil;
			 res = ReturnSourceValue(env.adjoin(fValue.getHead()), globals);
			}
			else {
				fValue = KStream.theEmptyStream;
			}
			break;
      case 0:
			fValue = BindTypedArgument(args, env, globals);
			if (fValue != KStream.theEmptyStream) {
			 res = DefineTypedMatch(env.adjoin(fValue.getHead()), globals);
			}
			break;
      }

      // On a failed match, a call through CallXOperator yields no solutions, a symbol expression
      // is returned as is, and anything else raises OutOfTheLanguageException.
      if (fValue == KStream.theEmptyStream) {
				if (exp == SymbolNames.CallXOperator) {
      res = KStream.theEmptyStream;
      } else if (exp is SymbolAtom) {
      res = exp;
      }  else throw new OutOfTheLanguageException(exp);     
      }
      return res;
    }

    /// <summary>
    /// Callback used by the flatmap in rule 2. Label 0 rebuilds the environment from the solution's
    /// head and runs DefineSegmentMatch with the globals stored in state[0]. Any other label
    /// returns null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable fValue = null;
      int _tag_ = label;
      switch(_tag_)
      {
        case 0:
          // The adjoined environment is written to the static InternalFunction.addjoinresult
          // before use, so the value is shared across instances.
          InternalFunction.addjoinresult = env.adjoin(arg.getHead());
          fValue = DefineSegmentMatch(InternalFunction.addjoinresult , (Globals)state[0]);
          break;
        default:
        break;
      }
      return fValue;
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnCurrentSegment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(SymbolNames.Self);
    }
    /// <summary>
    /// Needs at least one argument. B binds the first one and AddSegmentBinding takes the rest. For
    /// example, (x y z) gives B = x and S over (y z), (x) gives S over an empty list, and () fails
    /// with theEmptyStream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame P_Binding = PairFrame.nil;
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        P_Binding = P_Binding.addBinding(new Binding(SymbolNames.SymbolB,(Flowable)exp.car));
        exp = exp.cdr;
      } else return KStream.theEmptyStream;
      return AddSegmentBinding(exp, exp, P_Binding, env, globals);
    }
    /// <summary>
    /// Binds S to a SegmentAtom spanning exp up to Compound.nil, which covers every remaining
    /// argument. iseg is not read.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      cframe = cframe.addBinding(new Binding(SymbolNames.SymbolS, (Flowable)(new SegmentAtom(exp, Compound.nil))));
      return cframe;
    }
    /// <summary>
    /// Defines R in env by applying ArrowDoubleStar to ArrowStar's result and Self, then forces
    /// that definition before the call below reads R.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSegmentMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      ((Sexp)env.defineVariable(SymbolNames.SymbolR, env.lookupVariable(SymbolNames.ArrowDoubleStar).apply(env.lookupVariable(SymbolNames.ArrowStar).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.Self).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      // crossAppend splices the elements of S after B, so with B = x and S over (y z) the local
      // AddBindings on R receives (x y z).
      MUtils.theexecuting((new Compound(SymbolNames.Local, (Compound)(new Compound(SymbolNames.AddBindings, Compound.nil)))), env.lookupVariable(SymbolNames.SymbolR)).apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(env.lookupVariable(SymbolNames.SymbolS).crossAppend(Compound.nil)), null, globals).forceAllSolutions();
      return env.lookupVariable(SymbolNames.SymbolR);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnSourceValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(SymbolNames.Self);
    }
    /// <summary>
    /// Accepts exactly one argument, and only if AMHelper.isType reports it as a Binding. A
    /// one-argument list whose element fails the check, or a list of any other length, returns
    /// theEmptyStream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame P_Binding = PairFrame.nil;
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        if (AMHelper.isType(SymbolNames.Binding, exp.car, env, globals)) P_Binding = P_Binding.addBinding(new Binding(SymbolNames.SymbolB,(Flowable)exp.car)); else {
        return KStream.theEmptyStream;
        }
        return P_Binding;
      }
      return KStream.theEmptyStream;
    }
    /// <summary>
    /// Builds S from Self the same way DefineSegmentMatch builds R. Rule 0 binds only B, so S is
    /// defined fresh here.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypedMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      ((Sexp)env.defineVariable(SymbolNames.SymbolS, env.lookupVariable(SymbolNames.ArrowDoubleStar).apply(env.lookupVariable(SymbolNames.ArrowStar).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolNames.Self).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      // Unlike AddBindings in DefineSegmentMatch, the local AddBinding on S receives only the
      // one-element list (B).
      MUtils.theexecuting((new Compound(SymbolNames.Local, (Compound)(new Compound(SymbolNames.AddBinding, Compound.nil)))), env.lookupVariable(SymbolNames.SymbolS)).apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(Compound.nil), null, globals).forceAllSolutions();
      return env.lookupVariable(SymbolNames.SymbolS);
    }
}
}
