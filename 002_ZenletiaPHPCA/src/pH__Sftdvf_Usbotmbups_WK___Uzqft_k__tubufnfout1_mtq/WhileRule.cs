/*
 * Defines a rule type and three closures that rewrite a list of elements whose first two entries
 * are marker strings. WhileRule.match always succeeds and binds its whole argument list, as one
 * SegmentAtom, under z112639. execbody then installs three WhileRuleClosure instances that read
 * that binding. Closure 1 matches the head of z112639 against a segment made of an opening string
 * atom, a closing string atom and any further elements. Each matching step returns either
 * KStream.theEmptyStream or a stream of Frames, and the steps are chained through flatmap and the
 * numbered call dispatcher. On a match it stores a rebuilt value in z112639 and applies m12678 to
 * it.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq 
{
  /// <summary>
  /// One class serves three behaviours, chosen by closureid in apply. Every matcher here uses the
  /// same convention: KStream.theEmptyStream means no match, and any other Flowable is a frame (or
  /// stream of frames) of new bindings.
  /// </summary>
  [System.Serializable()] public class WhileRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
  {
    /// <summary>
    /// Matches an argument list of exactly one element that passes the m12550 type check. It
    /// returns a frame binding m12548 to that element, or the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      // Exactly one argument is required. For (x), exp is not nil and its cdr is nil; for () or (x
      // y) the method falls through to the empty stream.
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      {
        // The type test runs only after the length check, so exp.car always exists here.
        if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12550, exp.car, env, globals))
        cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12548, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car)));else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        return cframe;
      }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Body for closure 2. It calls whatever is bound to z112545 with no arguments and a null exp.
    /// The m12548 binding added by MatchTypedArgument is visible through env, but it is not passed
    /// explicitly.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyTypedBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112545).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals);
    }
    /// <summary>
    /// Accepts any single-element argument list and binds nothing. It returns the empty frame
    /// PairFrame.nil so that apply still treats the call as a match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && object.ReferenceEquals(exp.cdr, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      return cframe;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Body for closure 1. It first rewrites the head of z112639 in place, then applies m12678 to
    /// the elements of the updated z112639.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyLoopBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // RewriteHead's result is only forced here, never used, and its work must finish before
      // z112639 is read on the next line. When nothing matches, z112639 keeps its old value and
      // m12678 still runs.
      RewriteHead(env, globals).forceAllSolutions();
      // crossAppend onto nil turns the z112639 value into the argument list, so m12678 receives
      // its elements rather than one wrapped value.
      return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12678).apply((env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112639).
      crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals);
    }
    
    /// <summary>
    /// Rewrites the segment at the head of z112639. When it matches, it rebinds z112639 with
    /// setVariable and returns that call's result. Otherwise it returns Compound.nil and changes
    /// nothing.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RewriteHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Only the first element of the z112639 value is examined. That element must itself be a
      // SegmentAtom for MatchSegment to succeed.
      Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112639).getHead();
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable match = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null);
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      // The match starts from the empty frame, and all bindings come from the nested matchers. The
      // comparison is by reference with the shared empty-stream object, so matchers must return
      // that exact instance to signal failure.
      if (!object.ReferenceEquals((match = MatchSegment(exp, cframe, env, globals)), Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
      {
        // Only the first solution frame is used, even if the matcher stream could yield more.
        // Adjoining it makes z112659, m12668, m12674 and m12648 readable through env for the
        // lookups below.
        env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)match.getHead()));
        // Builds the new value in two steps. First, z112677 is applied to the two-element list
        // made of z112659 then m12668. Second, m12604 is applied to a list whose first element is
        // that result, followed by the spliced elements of m12674. For a head segment (S1 S2 e3
        // e4), this is m12604 applied to (z112677(S1 S2) e3 e4).
        return env.setVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112639, env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12604).
        apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112677).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112659).
        crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12668).
        crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals).
        crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12674).
        crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), globals));
        }else{match = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;}
    }
    
    /// <summary>
    /// Entry point of the head matcher. It unwraps a SegmentAtom into its element list, and any
    /// other kind of head fails at once.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)return MatchSegmentElements(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp)).segmentValue(), 
      cframe, env, globals);else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// An empty segment fails here. Otherwise the first element must be the opening string, and
    /// every frame produced for it is passed on with the remaining elements.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      {
        // MatchOpeningTagString may yield several frames. flatmap runs the continuation once for
        // each and concatenates the results.
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = MatchOpeningTagString(exp.car, cframe, env, globals);
        WhileRuleClosure target = this;
        // Label 3 selects MatchClosingTag in call. The state array must stay in the order {rest,
        // env, globals}, because call casts state[0], state[1] and state[2] to exactly those
        // types.
        int label = 3;
        object[] state = new object[]{exp.cdr, env, globals};
        return matches.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(target, label, state));
      }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Second stage of the segment match: the element after the opening string must be the closing
    /// string. With no element left, the match fails.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClosingTag(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
      {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = MatchClosingTagString(exp.car, cframe, env, globals);
        WhileRuleClosure target = this;
        // Label 2 continues with MatchRest on the elements after the closing string, using the
        // same three-slot state layout.
        int label = 2;
        object[] state = new object[]{exp.cdr, env, globals};
        return matches.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(target, label, state));
      }else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Final stage, which never fails. Whatever elements remain, including none, are captured. For
    /// (S1 S2 e3 e4) it receives (e3 e4); for (S1 S2) it receives nil.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return BindRest(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Adds m12674 bound to a new SegmentAtom over exp and returns the extended frame. This is the
    /// frame that flows back through each flatmap to RewriteHead.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12674, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))));
    }
    
    /// <summary>
    /// Checks one element against the closing sequence. For each resulting frame, label 1 then
    /// records the original atom rather than its character list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClosingTagString(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null);
      {
        matches = MatchClosingTagAtom(exp, cframe, env, globals);
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = matches;
        WhileRuleClosure target = this;
        // Label 1 maps to BindClosingTag in call, with state {exp, env, globals}.
        int label = 1;
        object[] state = new object[]{exp, env, globals};
        return stream.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(target, label, state));
      }
    }
    
    /// <summary>
    /// Binds m12668 to the closing atom as given, so later code sees the string atom and not its
    /// characters.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindClosingTag(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12668, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp)));
      return cframe;
    }
    
    /// <summary>
    /// Only StringAtom values are compared character by character. A symbol or compound in this
    /// position fails the match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClosingTagAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)return MatchClosingTagChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Succeeds only for a list of exactly ten characters matching, in order: LessThan, Slash,
    /// LetterS, LetterU, LetterM, LetterM, LetterA, LetterR, LetterY, GreaterThan. It adds no
    /// bindings.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClosingTagChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // The length test guarantees ten cells, so the steps below can read exp.car without nil
      // checks. An eleven-character string that begins with the same ten characters is rejected
      // here.
      if (exp.Length() == (10))
      {
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LessThan))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.Slash))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterS))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterU))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterM))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterM))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterA))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterR))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterY))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        exp = exp.cdr;
        if (!exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.GreaterThan))return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        // On success every character has been consumed, and the unchanged incoming frame is
        // returned as the single solution.
        exp = exp.cdr;
      return cframe;}else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Checks one element against the opening sequence. Label 0 then binds the whole atom for each
    /// frame produced by the character match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOpeningTagString(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null);
      {
        matches = MatchOpeningTagAtom(exp, cframe, env, globals);
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = matches;
        WhileRuleClosure target = this;
        // Label 0 maps to BindOpeningTag in call. As with the other labels, the number and the
        // switch case must stay in step.
        int label = 0;
        object[] state = new object[]{exp, env, globals};
        return stream.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(target, label, state));
      }
    }
    
    /// <summary>
    /// Binds z112659 to the opening atom itself. The frame passed in already holds m12648 from
    /// BindOpeningTagRest.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOpeningTag(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112659, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp)));
      return cframe;
    }
    
    /// <summary>
    /// As with the closing side, only a StringAtom is split into characters. Any other atom yields
    /// the empty stream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOpeningTagAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)return MatchOpeningTagChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(), cframe, env, globals);else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Unlike the closing check, this is a prefix match. The first nine characters must be
    /// LessThan, LetterS, LetterU, LetterM, LetterM, LetterA, LetterR, LetterY, GreaterThan, and
    /// any characters after them are kept.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOpeningTagChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
    Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      // Each step tests for nil before reading car. A string shorter than nine characters
      // therefore fails at the first missing position instead of reading past the end.
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LessThan))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterS))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterU))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterM))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterM))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterA))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterR))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.LetterY))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      if (!object.ReferenceEquals(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && exp.car.equalp(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.SexpLiterals.GreaterThan))
      exp = exp.cdr;else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      // exp now points just past the nine matched characters. For an eleven-character string, the
      // last two characters go on to be bound.
      return BindOpeningTagRest(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Binds m12648 to a SegmentAtom over the characters that follow the opening prefix. An exact
    /// nine-character match binds an empty segment.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOpeningTagRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12648, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))));
    }
    
    /// <summary>
    /// Body for closure 0. It always yields the empty compound, regardless of env.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyEmptyBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
    }
    
     /// <summary>
     /// Continuation dispatcher used by every flatmap in this class. arg is one solution frame from
     /// the earlier stage, and state holds the values captured when the continuation was created.
     /// </summary>
     public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null);
      switch (label)
      {
        // From MatchOpeningTagString: state[0] is the opening atom.
        case 0:
          matches = BindOpeningTag((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg), (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
          break;
        // From MatchClosingTagString: state[0] is the closing atom.
        case 1:
          matches = BindClosingTag((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg), (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
          break;
        // From MatchClosingTag: state[0] is the list of elements after the closing string.
        case 2:
          matches = MatchRest((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg), (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
          break;
        // From MatchSegmentElements: state[0] is the list of elements after the opening string.
        case 3:
          matches = MatchClosingTag((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0], ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg), (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
          break;
      }
      return matches;
    }
    
    /// <summary>
    /// Selects which argument matcher and body apply runs. It is fixed at construction by execbody.
    /// </summary>
    int closureid = 0;
    /// <summary>
    /// The environment goes to the ClosureAtom base. The globals argument is not stored, and apply
    /// uses the globals passed to each call instead.
    /// </summary>
    public WhileRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env){closureid = cid;}
    /// <summary>
    /// Matches args for the selected closure, then evaluates its body in env extended with the
    /// matched frame. If the match fails, the result depends on exp instead.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null);Zenletia.Kablok.Runtime.evaluator.streams.Flowable bound = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null);
      {switch (closureid){
          // Closure 2 takes one argument that must pass the m12550 type check.
          case 2:
          bound = MatchTypedArgument(args, env, globals);
          if (!object.ReferenceEquals(bound, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))result = ApplyTypedBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)bound.getHead())), globals);
          break;
          // Closure 1 takes any one argument and runs the z112639 rewrite.
          case 1:
          bound = MatchSingleArgument(args, env, globals);
          if (!object.ReferenceEquals(bound, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))result = ApplyLoopBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)bound.getHead())), globals);
          break;
          // Closure 0 accepts only an empty argument list. For any other list, bound is set to the
          // empty stream so that the fallback below runs.
          case 0:
          if (object.ReferenceEquals(args, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
          {bound = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;result = ApplyEmptyBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)bound.getHead())), globals);}else bound = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          break;
      }if (object.ReferenceEquals(bound, Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
      {
        // Fallback on a failed match. If exp is the very object Symbols.m12790, the result is no
        // solutions. Any other SymbolAtom is returned unchanged. Anything else, including the null
        // exp passed by the calls in this file, raises OutOfTheLanguageException.
        if (object.ReferenceEquals(exp, Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12790))result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;else
        if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)result = exp;else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
      }return result;}
    }
  }
  /// <summary>
  /// Type constructor whose match binds the full argument list and whose execbody installs the
  /// three closures into the environment it runs in.
  /// </summary>
  [System.Serializable()] public class WhileRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
  {
    /// <summary>
    /// Creates a new WhileRule in env and binds it under functor. The constructor also binds the
    /// same instance under z113929, so it ends up reachable by two names.
    /// </summary>
    public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return env.defineVariable(functor, new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.WhileRule(env, globals));
    }
    /// <summary>
    /// Installs closure 0 as m12534, closure 1 as m12538 and closure 2 as z112543, all sharing this
    /// env. Closure 1 reads z112639 from that env, so the binding made by match must be visible
    /// there.
    /// </summary>
    public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      env.defineVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12534, (new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.WhileRuleClosure(0, env, globals)));
      env.defineVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12538, (new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.WhileRuleClosure(1, env, globals)));
      env.defineVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112543, (new Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.WhileRuleClosure(2, env, globals)));
    }
    /// <summary>
    /// Always succeeds with a frame holding a single binding, starting from the empty PairFrame.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      return BindArguments(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Wraps the whole argument list, including an empty one, in a SegmentAtom bound to z112639.
    /// This is the value RewriteHead later takes the head of.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, 
    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    {
      return (cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112639, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))));
    }
    
    /// <summary>
    /// Passes z112685 to the TypeConstructor base, then records the environment and globals in
    /// inherited fields.
    /// </summary>
    public WhileRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
      : base(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112685)
    {
      env = e;
      globals = g;
      // The type is set before the instance is registered, so anything looking up z113929 finds a
      // fully initialised object.
      type = Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113929;
      e.defineVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113929, this);
    }
  }
}
