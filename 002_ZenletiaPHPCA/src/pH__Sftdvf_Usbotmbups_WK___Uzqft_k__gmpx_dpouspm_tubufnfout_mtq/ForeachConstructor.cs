/*
 * Defines a statement form keyed by ForeachToken and the pattern match that splits its argument
 * list. Register creates the instance, and the constructor also binds VjStatement to it. execbody
 * then installs definitions in a fixed order: append rules (which call ExpandSequence), auxiliary
 * rules, an application of Myself to Self, and finally ToType and Trans. ExpandSequence tries
 * eleven token matchers in a set order on the head of ForToken and builds a Segment list whose
 * length depends on the first matcher that succeeds. match binds the first three elements of its
 * input list and hands the rest to BindSegment as a segment.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
 
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
 
  [System.Serializable()]
  public class ForeachConstructor : TypeConstructor {
    /// <summary>
    /// Binds functor to a fresh instance and returns the Flowable from defineVariable; because the
    /// constructor also binds VjStatement to the same instance, one call leaves two names in env
    /// referring to one object.
    /// </summary>
    public static Flowable Register(SymbolAtom functor, Environment env, Globals globals) {
      return env.defineVariable(functor, new ForeachConstructor(env, globals));
    }
 
    /// <summary>
    /// Order matters: InstallAppendRules runs first and evaluates ExpandSequence, then
    /// InstallAuxiliaryRules defines Myself, and only after that is Myself looked up and applied to
    /// a one-element list built from Self, so running that lookup before InstallAuxiliaryRules
    /// would not see this definition of Myself. Each of these three results is forced with
    /// forceAllSolutions before the next step begins.
    /// </summary>
    public override void execbody(Environment env, Globals globals) {
      (InstallAppendRules(env, globals)).forceAllSolutions();
      (InstallAuxiliaryRules(env, globals)).forceAllSolutions();
      ((env.lookupVariable(TranslatorSymbols.Myself)).apply((env.lookupVariable(TranslatorSymbols.Self)).crossCons(Compound.nil), null, globals)).forceAllSolutions();
      // ToType and Trans are defined last, as FactGoal entries 0 and 1, after Myself has been
      // applied; unlike the earlier steps, their results are not forced.
      env.defineVariable(TranslatorSymbols.ToType, new FactGoal(0, env, globals));
      env.defineVariable(TranslatorSymbols.Trans, new FactGoal(1, env, globals));
    }
 
    /// <summary>
    /// Binds TSelf and MyType to the empty list and Myself and Clone to RuleGoal 2 and 3; the first
    /// three definitions are forced here, while the Clone definition is returned for execbody to
    /// force.
    /// </summary>
    public Flowable InstallAuxiliaryRules(Environment env, Globals globals) {
      (env.defineVariable(TranslatorSymbols.TSelf, Compound.nil)).forceAllSolutions();
      (env.defineVariable(TranslatorSymbols.Myself, new RuleGoal(2, env, globals))).forceAllSolutions();
      (env.defineVariable(TranslatorSymbols.MyType, Compound.nil)).forceAllSolutions();
      return env.defineVariable(TranslatorSymbols.Clone, new RuleGoal(3, env, globals));
    }
 
    /// <summary>
    /// EmbeddedComments is bound to the value of EmbeddedCommentsToken applied to the sequence from
    /// ExpandSequence appended to the empty list; SetEmbeddedComments and GetEmbeddedComments get
    /// RuleGoal 0 and 1, distinct from the 2 and 3 used in InstallAuxiliaryRules, and the last
    /// definition is returned for execbody to force.
    /// </summary>
    public Flowable InstallAppendRules(Environment env, Globals globals) {
      (env.defineVariable(TranslatorSymbols.EmbeddedComments, (env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken)).apply((ExpandSequence(env, globals)).crossAppend(Compound.nil), null, globals))).forceAllSolutions();
      (env.defineVariable(TranslatorSymbols.SetEmbeddedComments, new RuleGoal(0, env, globals))).forceAllSolutions();
      return env.defineVariable(TranslatorSymbols.GetEmbeddedComments, new RuleGoal(1, env, globals));
    }
 
    /// <summary>
    /// Tries the matchers in the order While, Try, Catch, Finally, If, Do, For, Switch, Case,
    /// ClassDecl, MethodDecl, and the first one that does not return the empty stream decides the
    /// result. Each branch adjoins the matched frame to env and applies Segment to a list of
    /// Segment() results: two for While, Finally, For and Switch; three for Catch, If and Do; one
    /// for Try, ClassDecl and MethodDecl.
    /// </summary>
    public Flowable ExpandSequence(Environment env, Globals globals) {
      // The subject is the head of ForToken cast to Sexp; the method takes no expression argument,
      // and env and globals serve only to look up and apply Segment.
      Sexp expr0 = ((Sexp)(TranslatorSymbols.ForToken)).getHead();
      Flowable _1 = null;
      Frame cframe1 = PairFrame.nil;
      // Example: if that head equals WhileToken, MatchFormEleven returns its frame unchanged, the
      // test passes, and the result is Segment applied to (Segment() Segment()).
      if ((_1 = (MatchFormEleven(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
        // The frame comes from the head of the matcher's result, so its bindings are visible when
        // Segment is looked up on the next line.
        env = env.adjoin((Frame)_1.getHead());
        return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
      } else {
   if ((_1 = (MatchFormTen(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        } else {
   if ((_1 = (MatchFormNine(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
        } else {
   if ((_1 = (MatchFormEight(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else {
   if ((_1 = (MatchFormSeven(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
        } else {
   if ((_1 = (MatchFormSix(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals);
        } else {
   if ((_1 = (MatchFormFive(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else {
   if ((_1 = (MatchFormFour(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        } else {
   if ((_1 = (MatchFormThree(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          // Unlike the other branches, Case yields Segment() itself rather than Segment applied to
          // a list.
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals);
        } else {
   if ((_1 = (MatchFormTwo(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        } else if ((_1 = (MatchFormOne(expr0, PairFrame.nil, env, globals))) != KStream.theEmptyStream) {
          env = env.adjoin((Frame)_1.getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply((env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
        } else {
          // When no matcher succeeds, the head of the empty frame is adjoined and the result is
          // plain Segment(), the same shape as the Case branch.
          env = env.adjoin((Frame)((Frame)(_1 = PairFrame.nil)).getHead());
          return (env.lookupVariable(TranslatorSymbols.Segment)).apply(Compound.nil, null, globals);
        }
      }
      }
      }
      }
      }
      }
      }
      }
      }
    }
 
    /// <summary>
    /// Succeeds when expr equals MethodDeclToken outright, or is a typed expression whose inner
    /// expression equals it, returning cframe unchanged; otherwise it returns the empty stream, the
    /// sentinel ExpandSequence compares against. MatchFormTwo through MatchFormEleven repeat this
    /// test, each for one other token.
    /// </summary>
    public Flowable MatchFormOne(Sexp expr, Frame cframe, Environment env, Globals globals) {
      // The braceless if nests the typed-expression check, so a direct equality match skips it and
      // falls through to the return.
      if (!expr.equalp(TranslatorSymbols.MethodDeclToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.MethodDeclToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormTwo(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.ClassDeclToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.ClassDeclToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormThree(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.CaseToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.CaseToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormFour(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.SwitchToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.SwitchToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormFive(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.ForToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.ForToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormSix(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.DoToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.DoToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormSeven(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.IfToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.IfToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormEight(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.FinallyToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.FinallyToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormNine(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.CatchToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.CatchToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormTen(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.TryToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.TryToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    public Flowable MatchFormEleven(Sexp expr, Frame cframe, Environment env, Globals globals) {
      if (!expr.equalp(TranslatorSymbols.WhileToken))
   if (!(expr.typedExpressionp() && (expr.getExpression()).equalp(TranslatorSymbols.WhileToken))) {
          return KStream.theEmptyStream;
        }
      return cframe;
    }
 
    /// <summary>
    /// Needs at least three list elements: the first goes to ArrayName, the second to Value and the
    /// third to Statement, and whatever remains, even nothing, goes to BindSegment. Example: (a v s
    /// c1 c2) binds ArrayName=a, Value=v, Statement=s and Comments to a segment over (c1 c2), while
    /// a two-element list returns the empty stream.
    /// </summary>
    public override Flowable match(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      // Each step checks for the end of the list before taking car, so a short list fails without
      // reading past its end.
      if (exp != Compound.nil) {
        cframe = (cframe).addBinding(new Binding(TranslatorSymbols.ArrayName, exp.car));
        exp = exp.cdr;
      } else {
        return KStream.theEmptyStream;
      }
      if (exp != Compound.nil) {
        cframe = (cframe).addBinding(new Binding(TranslatorSymbols.Value, exp.car));
        exp = exp.cdr;
      } else {
        return KStream.theEmptyStream;
      }
      if (exp != Compound.nil) {
        cframe = (cframe).addBinding(new Binding(TranslatorSymbols.Statement, exp.car));
        exp = exp.cdr;
      } else {
        return KStream.theEmptyStream;
      }
      // exp now points at the tail after the third element.
      return BindSegment(exp, exp, cframe, env, globals);
    }
 
    /// <summary>
    /// Wraps the remaining list in a SegmentAtom that ends at the empty list, binds it to Comments
    /// and returns the extended frame as the match result.
    /// </summary>
    public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      return cframe = (cframe).addBinding(new Binding(TranslatorSymbols.Comments, new SegmentAtom(exp, Compound.nil)));
    }
 
    /// <summary>
    /// Passes ForeachToken to the base constructor, stores env and globals, sets type to
    /// VjStatement and binds VjStatement in the given environment to this instance, so construction
    /// also registers the object under that name.
    /// </summary>
    public ForeachConstructor(Environment e, Globals g)
      : base(TranslatorSymbols.ForeachToken) {
      env = e;
      globals = g;
      type = TranslatorSymbols.VjStatement;
      e.defineVariable(TranslatorSymbols.VjStatement, this);
    }
  }
}
