/*
 * Runs one of four closure bodies, chosen by the id given to the constructor, for a rule-matching
 * runtime whose frames and results are Flowable streams. Id 3 checks that its single argument
 * passes the functor check for KnownSymbols.m2624, binds it to KnownSymbols.z12761 by flatmapping
 * frames through call, then runs DefineResultVariable in the extended environment. Id 2 binds a
 * single argument that passes a type test, ids 1 and 0 take no arguments, and non-matching
 * arguments fall back on exp. The state arrays built for GenericInternalFunction must match the
 * casts in call for each label.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6 {

[System.Serializable]
public class RuleMatchClosure : ClosureAtom {
    /// <summary>
    /// Applies only when there is exactly one argument. That argument goes through the functor
    /// check and binding, and any other arity gives the empty stream.
    /// </summary>
    public Flowable MatchSingleClause(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return MatchAndFlatmap(exp.car, cframe, env, globals);
        else 
            return KStream.theEmptyStream;
    }

    /// <summary>
    /// CheckFunctorExpression yields either the starting frame or the empty stream, and flatmap
    /// sends each frame to call with label 0, carrying exp, env and globals in that order.
    /// </summary>
    public Flowable MatchAndFlatmap(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Flowable theFrames = null;
        theFrames = CheckFunctorExpression(exp, cframe, env, globals);

        return theFrames.flatmap(new GenericInternalFunction(this, 0, new object[]{exp, env, globals}));
    }

    /// <summary>
    /// The frame returned by addBinding is the one returned, serving as a single-frame result
    /// holding z12761 bound to exp.
    /// </summary>
    public Flowable BindSymbolToFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
        cframe = cframe.addBinding(new Binding(KnownSymbols.z12761,exp));
        return cframe;
    }

    public Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // The assignment replaces exp with the checked form; null means the check failed.
        // Otherwise its operands (cdr) must hold exactly one element.
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null)
            
        return ExpectSingleArgument(((Compound)exp).cdr,cframe,env,globals);
        return KStream.theEmptyStream;
    }

    public Flowable ExpectSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp != Compound.nil && exp.cdr == Compound.nil)
            return cframe;
        else 
            return KStream.theEmptyStream;
    }

    /// <summary>
    /// First defines m2772 as the result of executing m2766 on the z12761 value, applied to the
    /// list (value of m2644), with all solutions forced. Then it applies m2760 to (m2772 value,
    /// z12761 value), forces that too, and returns the m2772 value.
    /// </summary>
    public Flowable DefineResultVariable(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals))).forceAllSolutions();
        env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(KnownSymbols.m2772).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
        return env.lookupVariable(KnownSymbols.m2772);
    }

    public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        {
            // The argument is bound to z12761 only if it is of type z12765; otherwise the match
            // fails with the empty stream.
            if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
            else 
                return KStream.theEmptyStream;
            return cframe;
        }
        else 
            return KStream.theEmptyStream;
    }

    public Flowable ReturnArgumentVariable(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.m2644);
    }

    public Flowable ReturnTrue(Environment env, Globals globals) {
        return Globals.TRUE;
    }

    public Flowable ApplyPredicateToArgument(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
    }

    /// <summary>
    /// Callback target for GenericInternalFunction. Label 0 expects state {exp, env, globals} and a
    /// frame as arg, label 1 expects state {globals}, and any other label returns null.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
        Flowable res = null;
        switch(label) {
            case 0: 
                res = BindSymbolToFrame((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
            break;
            case 1: 
                // The adjoined environment is stored in the static InternalFunction.addjoinresult
                // before the body runs in it.
                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                res = DefineResultVariable(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        }
        return res;
    }
    private int closureid = 0;

    public RuleMatchClosure(int cid, Environment env, Globals globals) : base(env) {
    closureid = cid;
}

    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
    Flowable result = null;
    Flowable cframe = null;
      switch (closureid)
      {
        case 3: 
            cframe = MatchSingleClause(args, env, globals);
            if(cframe != KStream.theEmptyStream)
            {
              // For most exp values only the first matched frame is used; when exp is z12789,
              // every frame is flatmapped through call label 1, which runs the body once per
              // frame.
              if (exp != KnownSymbols.z12789) result = DefineResultVariable(env.adjoin((Frame)cframe.getHead()), globals);
              else result = cframe.flatmap(new GenericInternalFunction(this, 1, new object[]{globals}));
            }
          break;
        case 2: 
            cframe = MatchTypedArgument(args, env, globals);
            // The body returns the m2644 value, not the z12761 binding just added.
            if(cframe != KStream.theEmptyStream) result = ReturnArgumentVariable(env.adjoin((Frame)cframe.getHead()), globals);
          break;
        case 1: 
            if(args == Compound.nil)
            {
              cframe = PairFrame.nil;
              result = ReturnTrue(env.adjoin((Frame)cframe.getHead()), globals);
            }
            else cframe = KStream.theEmptyStream;
          break;
        case 0: 
            if(args == Compound.nil)
            {
              cframe = PairFrame.nil;
              result = ApplyPredicateToArgument(env.adjoin((Frame)cframe.getHead()), globals);
            }
            else cframe = KStream.theEmptyStream;
          break;
      }
    if (cframe == KStream.theEmptyStream) {
        if (exp == KnownSymbols.z12789) {
            result = KStream.theEmptyStream;
        }
        else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
            result = exp;
        }
        else {
            throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
        }
    }
        return result;
  }
}
}
