/*
 * Pattern-matching closures, one class dispatched by an id: apply uses closureid to pick a matcher
 * and an evaluator. The matcher checks args against a pattern and builds a frame of bindings. The
 * evaluator then runs with that frame adjoined to the closure's environment. Closure 0 searches a
 * string's characters for a prefix, slash-asterisk, any dollar signs, LetterJ, LetterS, LetterP,
 * AtSign, a body, asterisk-slash and a suffix, and binds the prefix, body and suffix segments.
 * Other split points are kept as deferred retries that call resumes by label, and apply falls back
 * on its exp argument when nothing matches.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
  [System.Serializable]
  public class DirectiveClosures : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
    /// <summary>
    /// Succeeds only for a list of exactly one element that AMHelper.isType accepts under
    /// Symbols.m12550. The result is a frame binding Symbols.m12548 to that element; otherwise it
    /// is the empty stream, which apply reads as no match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame aux_frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
      {

        if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m12550, exp.car, env, globals))
          aux_frame = aux_frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12548, exp.car));
        else
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

        return aux_frame;
      }
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    /// <summary>
    /// Looks up Symbols.z112545 in the environment that apply built from the match frame, and
    /// applies it to an empty argument list with null as exp.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypedArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return env.lookupVariable(Symbols.z112545).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
    }

    /// <summary>
    /// Accepts any one-element list and binds nothing. The empty frame is still a non-empty result,
    /// so apply treats it as a match. Lists of zero, two or more elements give the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame aux_frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
      {
        return aux_frame;
      }
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSingleArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // This call is run only for its effect: forceAllSolutions drains its stream and the value is
      // dropped. It applies the_sexecuting, built from z112837 and m12838's value, to a
      // one-element list holding z112839's result for m12840's value.
      Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Symbols.z112837, env.lookupVariable(Symbols.m12838)).apply(env.lookupVariable(Symbols.z112839).apply(env.lookupVariable(Symbols.m12840).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();

      // Runs after the forced call has finished. The returned stream is z112841 applied to what
      // z112779 returns for z112775's value.
      return env.lookupVariable(Symbols.z112841).apply(env.lookupVariable(Symbols.z112779).apply(env.lookupVariable(Symbols.z112775).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
    }

    /// <summary>
    /// Requires exactly one argument and starts from an empty frame, so every binding of closure 0
    /// comes from the string match below.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame aux_frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil )
      {
        return MatchStringAtom(exp.car, aux_frame, env, globals);
      }
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Only a StringAtom matches; any other atom or compound yields the empty stream. The string
      // becomes a character list so each later step compares one character per cell.
      if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
      {
        return MatchCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);
      }
      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // The list is passed as both cursor and segment start, so the prefix begins at the first
      // character.
      return MatchPrefixSegment(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPrefixSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Retries start from this frame, which is taken before the m12798 binding. Resuming with
      // cframe would stack a second prefix binding on the first.
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_orig = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable e_envholder = null;

      // One SegmentAtom is created per call and moved by setEnd in the loop, so the binding added
      // below sees the current end.
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom the_seg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);

      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798, the_seg));


      // The iterator advances exp before setEnd, so the segment's end is the cell being tested. On
      // the first pass start and end are the same cell, giving an empty prefix.
      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ; exp = exp.cdr, the_seg.setEnd(exp))
      {
        if ( (e_envholder = MatchCommentOpen(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
           // The first successful split is returned at once, interleaved with a deferred retry
           // under label 2. Call turns that retry into MatchPrefixSegment from exp.cdr, so longer
           // prefixes are tried only as the stream is consumed.
           return e_envholder.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new System.Object[] { exp
, iseg
, cframe_orig
, env
, globals
 }));
        }
      }
      // Reached only with exp nil. MatchCommentOpen rejects nil, so a string without
      // slash-asterisk gives the empty stream.
      return MatchCommentOpen(exp, cframe, env, globals);
    }

    /// <summary>
    /// Needs a slash and then an asterisk at the head of exp; a different character or the end of
    /// the list at either step returns the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCommentOpen(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.Slash))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.Asterisk))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      // Cursor and segment start are both the cell after the asterisk.
      return MatchDollarSigns(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDollarSigns(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable e_envholder = null;
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_loop = cframe;

      while (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
      {
        // MatchDollar yields the frame itself for a dollar sign, and that frame counts as a
        // one-element stream, so the singleton branch continues the loop.
        if ( (e_envholder = MatchDollar(exp.car, cframe_loop, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
          exp = exp.cdr;

          if (e_envholder.isSingletonStream())
          {
            // The frame is taken from the stream's head so further dollar matches build on it.
            cframe_loop = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)e_envholder.getHead();
            continue;
          }

          // If a dollar match produced several frames, each would continue the loop through call
          // label 1 with that frame as arg. Exp has already moved past the dollar sign.
          return e_envholder.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new System.Object[] { exp
, iseg
, env
, globals
 }));
        }

        // First non-dollar character: the rest, starting at that character, must match the four
        // literals in MatchJspTag.
        return MatchJspTag(exp, cframe, env, globals);
      }
      // Reached when the string ends right after the dollar signs; MatchJspTag then fails on nil.
      return MatchJspTag(exp, cframe, env, globals);
    }

    /// <summary>
    /// Compares a single atom, not a list cell. A match returns cframe unchanged and adds no
    /// bindings.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDollar(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (!exp.equalp(SexpLiterals.Dollar))
      {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      return cframe;
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJspTag(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // LetterJ, LetterS, LetterP and AtSign must follow in this order. Any mismatch or the end of
      // the list returns the empty stream with nothing bound.
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.LetterJ))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.LetterS))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.LetterP))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.AtSign))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      // The body segment starts right after the at sign.
      return MatchCommentBody(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCommentBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Retries resume from this frame so the body binding is not added twice.
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_orig = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable e_envholder = null;
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom the_seg = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);

      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819, the_seg));


      for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ; exp = exp.cdr, the_seg.setEnd(exp))
      {
        if ( (e_envholder = MatchCommentClose(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
        {
           return e_envholder.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new System.Object[] { exp
, iseg
, cframe_orig
, env
, globals
 }));
        }
      }
      // Only exp nil reaches here, and MatchCommentClose rejects nil, so an unclosed comment fails
      // this split.
      return MatchCommentClose(exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCommentClose(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.Asterisk))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp(SexpLiterals.Slash))
      {
        exp = exp.cdr;
      }else{
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }

      // Whatever follows asterisk-slash, possibly nothing, becomes the suffix.
      return BindSuffixSegment(exp, exp, cframe, env, globals);
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSuffixSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // The suffix runs from exp to the end of the list and is bound to z112799. This step always
      // succeeds, so the returned frame is a whole match with m12798, z112819 and z112799 bound.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112799, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));

      return cframe;
    }

    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateStrippedString(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return env.lookupVariable(Symbols.z112779).apply(env.lookupVariable(Symbols.z112797).apply(env.lookupVariable(Symbols.m12798).crossAppend(env.lookupVariable(Symbols.z112799).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
    }

    /// <summary>
    /// Selects which matcher and evaluator pair apply runs: 0 string, 1 single argument, 2 typed
    /// argument.
    /// </summary>
    private int closureid = 0;

    public DirectiveClosures(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
    {
      closureid = cid;
    }

    /// <summary>
    /// Resumes deferred work by label. State holds the values captured when the promise or internal
    /// function was created, and arg is the value arriving from the stream.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, System.Object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;

      // Labels other than 0 to 3 leave result null.
      switch (label)
      {
        case 0:
          // Label 0 moves one cell past the tried closing position and rebinds the body from the
          // saved frame.
          result = MatchCommentBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
          break;
        case 1:
          // Label 1 continues the dollar loop from the captured cursor, using the frame delivered
          // as arg.
          result = MatchDollarSigns((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          break;
        case 2:
          // Label 2 is the prefix retry one cell further on.
          result = MatchPrefixSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3], (Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
          break;
        case 3:
          // Label 3 evaluates one match in closure 0's all-solutions mode. The frame at arg's head
          // is adjoined to the closure's environment, and the result is stored in the shared
          // static InternalFunction.addjoinresult before use.
          Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
          result = EvaluateStrippedString(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
          break;
      }
      return result;
    }

    /// <summary>
    /// Args is the list to match; exp is only compared, never matched. Symbols.m12790 asks for
    /// every match as a stream, and any other value takes only the first match's frame.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultado = null;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable aux_envholder = null;

      // An id outside 0 to 2 leaves aux_envholder null, so neither a match branch nor the fallback
      // runs and null is returned.
      switch (closureid)
      {
        case 2:
          // Only the head frame is used, so a single solution is evaluated.
          if ((aux_envholder = MatchTypedArgument(args, env, globals)) !=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            resultado = EvaluateTypedArgument(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux_envholder.getHead()), globals);
          break;
        case 1:
          if ((aux_envholder = MatchSingleArgument(args, env, globals)) !=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            resultado = EvaluateSingleArgument(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux_envholder.getHead()), globals);
          break;
        case 0:
          if ((aux_envholder = MatchStringArgument(args, env, globals)) !=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
          {
            if (exp == Symbols.m12790)
            {
              // Every frame in the match stream is evaluated through call label 3, and flatmap
              // combines the results.
              resultado = aux_envholder.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3, new System.Object[] { globals
 }));
            }
            else
            {
              // Without m12790 only the first split found is evaluated, which has the shortest
              // prefix and then the shortest body.
              resultado = EvaluateStrippedString(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)aux_envholder.getHead()), globals);
            }
          }
          break;
      }

      // With no match, m12790 gives the empty stream, meaning no solutions. A SymbolAtom exp is
      // returned as the result itself, and any other exp raises OutOfTheLanguageException.
      if(aux_envholder == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
      {
        if (exp == Symbols.m12790)
          resultado = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
          resultado = exp;
        else
          throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
      }
      return resultado;
    }
  }
}
