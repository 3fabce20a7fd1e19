/*
 * Recognises one statement shape and sets up the environment of the type constructor it creates.
 * The shape is a list of an Inits form, a condition, an Update form and any number of trailing
 * elements. match starts a chain of lazy steps, and each step adds one binding to a frame and
 * passes that frame on through flatmap and call. The result binds ForInitExps, Condition,
 * ForUpdateExps and Block. execbody fills the constructor's environment in a fixed order, because
 * later steps look up symbols that earlier steps define. MatchAndExpand picks a list of Segment
 * results according to which keyword token ForToken's head equals.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {

  [System.Serializable()]
  public class SequenceMatcher : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {

    /// <summary>
    /// Builds a matcher over env and binds it to functor there; the returned stream is the one
    /// defineVariable yields, so the caller decides when to force it.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineIn(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Constructing the instance also binds VjStatement to it in env, so after this call the same
      // object is reachable under both functor and VjStatement.
      return env.defineVariable(functor, new SequenceMatcher( env, globals));
    }

    /// <summary>
    /// Populates env in three phases: outer bindings, core bindings, then a call to Myself followed
    /// by the rule closures. The order matters because the call to Myself needs Myself to exist,
    /// and Myself is only defined by DefineCoreBindings.
    /// </summary>
    public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Each Define method returns the unforced stream of its last definition; forceAllSolutions
      // runs it to the end here, before the next phase starts.
      DefineOuterBindings( env, globals).forceAllSolutions();
      DefineCoreBindings( env, globals).forceAllSolutions();
      // Looks up Self, conses it onto nil to form a one-element argument list, and applies the
      // AssignmentClosure bound to Myself to that list. Self is not defined in this class, so it
      // must already be visible through env when execbody runs.
      env.lookupVariable(TranslatorSymbols.Myself).apply(env.lookupVariable(TranslatorSymbols.Self).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
      // Each rule closure captures env and is told apart by its integer index; ToStringSymbol gets
      // index 0 of RuleClosure.
      env.defineVariable(TranslatorSymbols.ToStringSymbol, new RuleClosure(0, env, globals));
      // ElementToType is defined three times in a row with indices 1, 2 and 3; how repeated
      // definitions of one symbol combine is up to Environment.defineVariable, and this order is
      // the order in which they are made.
      env.defineVariable(TranslatorSymbols.ElementToType, new RuleClosure(1, env, globals));
      env.defineVariable(TranslatorSymbols.ElementToType, new RuleClosure(2, env, globals));
      env.defineVariable(TranslatorSymbols.ElementToType, new RuleClosure(3, env, globals));
      // ToType and Trans use the second closure family, RuleClosure2, with indices 0 and 1; these
      // two indices are separate from RuleClosure's indices 0–3.
      env.defineVariable(TranslatorSymbols.ToType, new RuleClosure2(0, env, globals));
      env.defineVariable(TranslatorSymbols.Trans, new RuleClosure2(1, env, globals));
    }

    /// <summary>
    /// Binds TSelf and MyType to the empty compound and binds Myself and Clone to AssignmentClosure
    /// indices 2 and 3. Every definition except the last is forced here; Clone's stream is returned
    /// for the caller to force.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineCoreBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      env.defineVariable(TranslatorSymbols.TSelf, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
      // execbody calls Myself right after this method returns, so this definition must stay ahead
      // of that call.
      env.defineVariable(TranslatorSymbols.Myself, new AssignmentClosure(2, env, globals)).forceAllSolutions();
      env.defineVariable(TranslatorSymbols.MyType, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
      // Returned unforced; execbody forces it at the call site.
      return env.defineVariable(TranslatorSymbols.Clone, new AssignmentClosure(3, env, globals));
    }

    /// <summary>
    /// Computes the EmbeddedComments value and binds the setter and getter closures,
    /// AssignmentClosure indices 0 and 1. Like DefineCoreBindings, it forces every definition but
    /// the last and returns that last one.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineOuterBindings(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // MatchAndExpand yields a stream; crossAppend with nil turns it into the argument list, and
      // the EmbeddedCommentsToken function found in env is applied to it. The resulting stream is
      // stored as the value of EmbeddedComments. EmbeddedCommentsToken must already be bound in
      // env, since nothing in this class defines it.
      env.defineVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(MatchAndExpand( env, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals)).forceAllSolutions();
      env.defineVariable(TranslatorSymbols.SetEmbeddedComments, new AssignmentClosure(0, env, globals)).forceAllSolutions();
      // Index 1 is used here and index 0 on the line above; the AssignmentClosure indices 0–3 are
      // split between this method and DefineCoreBindings.
      return env.defineVariable(TranslatorSymbols.GetEmbeddedComments, new AssignmentClosure(1, env, globals));
    }

    /// <summary>
    /// Tests ForToken's head against eleven keyword tokens in a fixed order, from
    /// MatchKeywordEleven down to MatchKeywordOne, and stops at the first match. The input is a
    /// constant token rather than an argument, so for a given set of token symbols every call takes
    /// the same branch. If the head equalled more than one token, the branch listed earlier would
    /// win.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndExpand(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The only input to every test below; env and globals do not affect which branch is chosen.
      Zenletia.Kablok.Runtime.parser.sexpressions.Sexp head = TranslatorSymbols.ForToken.getHead();
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null;
      // Each MatchKeyword method returns the frame it is given (here PairFrame.nil) on success and
      // KStream.theEmptyStream otherwise, so the branch is chosen by reference comparison with the
      // empty stream.
      if ((matched = MatchKeywordEleven(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
        // The matched head is cast to Frame and adjoined, so the Segment lookups below resolve in
        // an environment extended by that frame. Because the matched frame is PairFrame.nil, no
        // new bindings are added.
        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
        // WhileToken branch: two results of Segment applied to nil are consed into a two-element
        // list, and Segment is applied once more to that list.
        return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
      } else {
        if ((matched = MatchKeywordTen(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
          env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
          // TryToken branch: the outer Segment call receives a one-element list.
          return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        } else {
          if ((matched = MatchKeywordNine(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
            // CatchToken branch: the outer Segment call receives a three-element list.
            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
          } else {
            if ((matched = MatchKeywordEight(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
              env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
              // FinallyToken branch: the outer Segment call receives a two-element list.
              return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
            } else {
              if ((matched = MatchKeywordSeven(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                // IfToken branch: three elements, the same shape as the CatchToken branch.
                return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
              } else {
                if ((matched = MatchKeywordSix(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                  env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                  // DoToken branch: three elements as well.
                  return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
                } else {
                  if ((matched = MatchKeywordFive(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                    // ForToken branch: two elements; this is the branch taken when ForToken's head
                    // is tested against ForToken itself and no earlier token matched.
                    return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                  } else {
                    if ((matched = MatchKeywordFour(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                      env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                      // SwitchToken branch: two elements.
                      return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    } else {
                      if ((matched = MatchKeywordThree(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                        // CaseToken branch: unlike the other branches, Segment is applied to nil
                        // directly, with no outer call wrapping a list.
                        return env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                      } else {
                        if ((matched = MatchKeywordTwo(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                          env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                          // ClassDeclToken branch: a one-element list, like TryToken.
                          return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                        } else {
                          if ((matched = MatchKeywordOne(head, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                            // MethodDeclToken branch: a one-element list.
                            return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
                          } else {
                            // Fallback when no keyword matches: it adjoins the head of
                            // PairFrame.nil, just as a successful match with an empty frame would,
                            // and then returns Segment applied to nil.
                            matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                            env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead());
                            return env.lookupVariable(TranslatorSymbols.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                          };
                        };
                      };
                    };
                  };
                };
              };
            };
          };
        };
      };
    }

    /// <summary>
    /// Succeeds when expr equals MethodDeclToken, or is a typed expression whose inner expression
    /// equals it. On success it returns cframe unchanged, so the caller gets the frame it passed in
    /// as a single solution; otherwise it returns the empty stream. The ten methods that follow
    /// work the same way, each for its own token.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The second test makes a type-annotated occurrence of the token match too; typedExpressionp
      // is checked before getExpression is called.
      if (expr.equalp(TranslatorSymbols.MethodDeclToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.MethodDeclToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test as MatchKeywordOne, against ClassDeclToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTwo(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.ClassDeclToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.ClassDeclToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against CaseToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordThree(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.CaseToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.CaseToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against SwitchToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFour(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.SwitchToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.SwitchToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against ForToken, the constructor's own functor.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFive(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.ForToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.ForToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against DoToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSix(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.DoToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.DoToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against IfToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordSeven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.IfToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.IfToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against FinallyToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEight(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.FinallyToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.FinallyToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against CatchToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordNine(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.CatchToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.CatchToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against TryToken.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTen(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.TryToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.TryToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Same test against WhileToken; MatchAndExpand tries this method first.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordEleven(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (expr.equalp(TranslatorSymbols.WhileToken) || (expr.typedExpressionp() && expr.getExpression().equalp(TranslatorSymbols.WhileToken))) {
        return cframe;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
    }

    /// <summary>
    /// Entry point for matching a form's argument list. Starting from an empty frame, it runs four
    /// steps in order: the Inits element, the condition, the Update element, then the rest as the
    /// block. Example: for ((Inits a b) c (Update d) e f) the single solution binds ForInitExps to
    /// the segment a b, Condition to c, ForUpdateExps to d, and Block to e f. Any step that fails
    /// produces the empty stream, with no partial frame.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      // An empty argument list cannot hold an Inits element, so it fails at once.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // MatchHeadSegment handles the first element. For each frame it yields, flatmap calls call
        // with label 1, and the cdr, env and globals travel along in the state array;
        // BindRestOfForm then receives that cdr and frame.
        return MatchHeadSegment(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Binds Condition to the first remaining element without checking its shape, then requires a
    /// further element that is an Update form. The elements after that one go on, through call
    /// label 0, to become the block. With fewer than two remaining elements it returns the empty
    /// stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestOfForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // addBinding returns a frame that is stored back into cframe, so the frame passed to the
        // next step includes Condition.
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Condition, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp.car));
        exp = exp.cdr;
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      };
      // Example: for a form of only ((Inits) c) the cdr after c is nil, so the match fails here
      // even though the first two steps succeeded.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
        // The Update check runs on the second remaining element. The elements after it are
        // captured in the state array and bound as the block by BindSegmentForm once the check
        // succeeds.
        return MatchSegmentBody(exp.car, cframe, env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Binds everything left after the Update element as Block. An empty rest still succeeds,
    /// giving an empty segment: ((Inits) c (Update)) matches with Block bound to nothing.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return BindSegmentTail(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Wraps the remaining list in a SegmentAtom so that it binds as a sequence of elements
      // rather than as one list value. The extended frame itself is returned as the Flowable
      // result.
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Block, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    }

    /// <summary>
    /// Accepts exp only when wfeFunctorCheckExpression recognises it as an UpdateToken form;
    /// otherwise it yields the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The check returns the form as a Compound, or null when it is not an UpdateToken form.
      // Casting null to Compound is allowed in C#, so the null test after the assignment is
      // reached without an exception.
      if ((exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.UpdateToken)) != null) {
        // The cdr skips the UpdateToken head, so only the update expressions are bound.
        return MatchRestSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Passes the update expressions on to BindRestTail, which binds them.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return BindRestTail(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Binds ForUpdateExps to a SegmentAtom over the update expressions; zero expressions give an
      // empty segment and still succeed.
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.ForUpdateExps, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    }

    /// <summary>
    /// First step of match: requires an InitsToken form and binds its arguments as ForInitExps. A
    /// first element of any other shape fails the whole match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Same null-returning check as MatchSegmentBody, here with InitsToken.
      if ((exp = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.InitsToken)) != null) {
        // The cdr after the InitsToken head holds the initializer expressions.
        return MatchRemainder(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
      } else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Passes the initializer expressions on to BindRemainderTail.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return BindRemainderTail(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRemainderTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // Binds ForInitExps to a SegmentAtom over the initializers. An Inits form with no arguments
      // binds an empty segment, so the match can still go on.
      return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.ForInitExps, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
    }

    /// <summary>
    /// Continuation dispatcher for the GenericInternalFunction objects created in this class. state
    /// holds the remaining list, env and globals in that order, and arg is the frame produced by
    /// the previous step. Label 1 (created in match) continues with the condition, and label 0
    /// (created in BindRestOfForm) continues with the block.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
      switch (label) {
        case 0:
          // Label 0 runs after the Update element has matched; state[0] holds the elements after
          // it, which become the block.
          return BindSegmentForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[(0)], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[(1)], (Zenletia.Kablok.Runtime.evaluator.Globals)state[(2)]);
        case 1:
          // Label 1 runs after the Inits element has matched; state[0] holds the list starting at
          // the condition.
          return BindRestOfForm((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[(0)], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[(1)], (Zenletia.Kablok.Runtime.evaluator.Globals)state[(2)]);
      };
      // Any other label falls through and yields null rather than a stream.
      return null;
    }

    /// <summary>
    /// The base call makes ForToken this constructor's functor. The env and globals fields it fills
    /// are the ones execbody later receives as parameters when it populates an environment.
    /// </summary>
    public SequenceMatcher(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(TranslatorSymbols.ForToken) {
      env = e;
      globals = g;
      // Every instance carries VjStatement as its type.
      type = TranslatorSymbols.VjStatement;
      // This registration happens during construction, so anyone holding e can see the instance
      // under VjStatement before DefineIn binds its own functor symbol.
      e.defineVariable(TranslatorSymbols.VjStatement, this);
    }

  }

}
