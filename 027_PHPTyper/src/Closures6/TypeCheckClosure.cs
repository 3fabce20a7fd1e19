/*
 * Implements four matching rules over a captured environment, chosen by closureid. Each rule
 * matches its argument list into a frame of bindings and then evaluates a body in the captured
 * environment adjoined with that frame. Id 3 accepts one expression that is not a one-item z12627
 * form and that passes a test through z12713, then runs the m2756 callable on it. Id 2 accepts one
 * z12617 or z12621 form, binds its tail as a segment, and evaluates a definition stored in m2772.
 * Ids 1 and 0 accept one argument of type z12765 and run longer evaluation sequences. Deferred
 * steps are GenericInternalFunction and GenericPromise objects that call back into call with a
 * label and a state array.
 */
namespace PHPTyper.Closures6
{
    [System.Serializable]
    public class TypeCheckClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Requires exactly one argument. The element itself goes to BindExpression with an empty
        /// frame, and CheckMatchResult then filters the resulting frame. For example, (e), where e
        /// is not (z12627 x), yields {z12761 = e} if the z12713 test passes; (e f) yields the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame11764 = 
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if((object) exp != (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return CheckMatchResult(BindExpression(exp.car,  frame11764, env, globals), env, globals);
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Keeps matchresult only if applying z12713 to the bound z12761 yields something other
        /// than FALSE. An empty test result gives the empty stream. A singleton result gives
        /// matchresult unless it is the Globals.FALSE object. A larger stream is flatmapped through
        /// label 3, which maps each FALSE element to empty and every other element to matchresult,
        /// so the frame appears once per non-FALSE solution. All comparisons are by reference.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  CheckMatchResult(Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((object) matchresult == (object)
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable save_match11802 = null;
                // matchresult is cast straight to a Frame because BindExpression returns a frame
                // on success, not a stream of frames.
                save_match11802 = ApplyToEmptyArguments(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) matchresult), globals);
                if((object) save_match11802 == (object)
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    save_match11802 = 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if(save_match11802.isSingletonStream())
                    if((object) save_match11802 != (object)
Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
                        save_match11802 = matchresult;
                    else
                        save_match11802 = 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                {
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable bexpr1 = save_match11802; 
                    PHPTyper.Closures6.TypeCheckClosure bclass = this; 
                    int bfunc = 3; 
                    object[] bstate = new object[1];
                    bstate[0] =  matchresult;
                    save_match11802 = bexpr1.flatmap(
                        new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                            bclass, bfunc, bstate));
                }
                return save_match11802;
            }
        }
        /// <summary>
        /// Looks up z12713 and applies it to a one-element list holding z12761's value, with a null
        /// expression. It has to run in the environment adjoined with the match frame, where z12761
        /// is bound.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyToEmptyArguments(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        =>        env.lookupVariable(KnownSymbols.z12713).apply(env.lookupVariable(
                        KnownSymbols.z12761).crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals);
        /// <summary>
        /// Works as a negative check. If the expression is a z12627 form with exactly one item
        /// after the functor, the match fails; otherwise z12761 is bound to the whole expression.
        /// For example, (z12627 a) gives the empty stream, while (z12627 a b) or a bare atom gives
        /// {z12761 = exp}.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindExpression(
                    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((object) CheckFunctorForm(exp,  cframe, env, globals) != (object)
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            else
            {
                cframe = cframe.addBinding(new 
Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761,  exp));
                return  cframe;
            }
        }

        /// <summary>
        /// A null result from wfeFunctorCheckExpression counts as no match. Otherwise exp is
        /// overwritten with the returned expression, cast to Compound, and its cdr (the items after
        /// the functor) must hold exactly one element.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  CheckFunctorForm(
                    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((object)(exp = 
Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,  KnownSymbols.z12627))
                != null)
                return RequireSingleItem(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,  cframe, 
                    env, globals);
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Returns cframe unchanged for a one-element list and the empty stream for anything else;
        /// it adds no binding of its own.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireSingleItem(
 Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
 Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
 Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((object) exp != (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return 
cframe;
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 3. It gets a callable from MUtils.the_sexecuting with m2756 and the value of
        /// m2644, and applies it to a one-element list holding z12761's value, with a null
        /// expression. z12761 exists only in the match frame, so the environment passed in must
        /// already be adjoined with it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunExecution(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        =>        Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals);
        /// <summary>
        /// Requires exactly one argument and hands the element to ExpandSingleExpression with an
        /// empty frame. The result can be a stream of several frames, not just one.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleExpression(
 Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
 Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame11765 = 
Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if((object) exp != (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                return ExpandSingleExpression(exp.car,  frame11765, env, globals);
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Collects candidate frames from InterleaveWithPromise and flatmaps each through label 1
        /// (BindSexpToFrame), which adds z12761 bound to the whole expression. For example, (z12617
        /// a b) yields {m2614 = segment over (a b), z12761 = (z12617 a b)}.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  ExpandSingleExpression(
                    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable save_match11766 = null;
            save_match11766 = InterleaveWithPromise(exp,  cframe, env, globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bexpr2 = save_match11766; 
            PHPTyper.Closures6.TypeCheckClosure bclass = this; 
            int bfunc = 1; 
            object[] bstate = new object[3];
            bstate[0] =  exp;
            bstate[1] =  env;
            bstate[2] =  globals;
            return bexpr2.flatmap(
                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                    bclass, bfunc, bstate));
        }
        /// <summary>
        /// Called through label 1 with the candidate frame as arg; it returns that frame extended
        /// with z12761.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSexpToFrame(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
 Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
 Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            cframe = cframe.addBinding(new 
                Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761,  exp));
            return  cframe;
        }

        /// <summary>
        /// Tries the z12617 form at once and defers the z12621 form in a GenericPromise with label
        /// 0, interleaving the two solution streams. Both alternatives start from the same incoming
        /// frame, saved as frame12780, so neither sees the other's m2614 binding. An expression
        /// matching neither form yields no frames.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  InterleaveWithPromise(
                    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame frame12780 = cframe;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable btop = null; 
                btop = CheckSegmentFunctor(exp,  cframe, env, 
                    globals);
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bexpr4 = btop; 
            PHPTyper.Closures6.TypeCheckClosure bclass = this; 
            int bfunc = 0; 
            object[] bstate = new object[4];
            bstate[0] =  exp;
            bstate[1] =  frame12780;
            bstate[2] =  env;
            bstate[3] =  globals;
            return bexpr4.interleave(
                new Zenletia.Kablok.Runtime.utils.GenericPromise(
                    bclass, bfunc, bstate));
        }
        /// <summary>
        /// Target of label 0 in call; it forwards the saved expression, frame, environment and
        /// globals to MatchFunctorBody.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryMatchFunctor(
 Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
 Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
 Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        =>       MatchFunctorBody(exp,  cframe, env, globals);
        /// <summary>
        /// Same functor test as CheckSegmentFunctor, but for z12621. A null from
        /// wfeFunctorCheckExpression means no match; otherwise the tail after the functor goes to
        /// BuildSegmentBinding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchFunctorBody(
                    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((object)(exp = 
Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,  KnownSymbols.z12621))
                != null)
                return BuildSegmentBinding(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,  cframe, 
                    env, globals);
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the tail after the functor as both exp and iseg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSegmentBinding(
 Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
 Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
 Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        =>         BindSegment(exp,  exp,  cframe, env, globals);
        /// <summary>
        /// Binds m2614 to a SegmentAtom built over the whole tail with nil as its second argument,
        /// and returns the extended frame. The tail is accepted at any length, including empty.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        => cframe = cframe.addBinding(new 
                Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, 
                    new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( exp, 
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// First alternative tried by InterleaveWithPromise. A z12617 form has its tail bound as a
        /// segment; anything else gives the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSegmentFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            if((object)(exp = 
Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,  KnownSymbols.z12617))
                != null)
                return BindSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the tail after the functor as both exp and iseg.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(
 Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
 Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
 Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
 Zenletia.Kablok.Runtime.evaluator.Globals globals)
        =>         BindSegmentAtom(exp,  exp, cframe, env, globals);
        /// <summary>
        /// Same binding as BindSegment: m2614 becomes a SegmentAtom over the whole tail, and the
        /// extended frame is returned.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentAtom(
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
                    Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
                    Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, 
                    Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
                    Zenletia.Kablok.Runtime.evaluator.Globals globals)
        => cframe = cframe.addBinding(new 
                Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, 
                    new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom( exp, 
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        /// <summary>
        /// Body for id 2. It first defines m2772 as the result of applying the callable that
        /// MUtils.the_sexecuting builds from m2766 and z12761's value to a list holding m2644's
        /// value, and forces all solutions of what defineVariable returns. That step must come
        /// first, because the next step reads m2772.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateDefinition(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.m2772, 
                Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, 
                    env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(
                        KnownSymbols.m2644).crossCons(
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals)
                )).forceAllSolutions();
            // Applies m2760 to the two-element list (m2772 value, z12761 value) and forces all
            // solutions; the stream itself is discarded. The method then returns m2772 as it
            // stands after this call.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(
                            KnownSymbols.m2772).crossCons(env.lookupVariable(
                                KnownSymbols.z12761).crossCons(
                                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }
        /// <summary>
        /// Requires exactly one argument of the type z12765, which BasicTypesModule binds to
        /// itself, and binds it to z12761. A wrong type or wrong argument count gives the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame save_match11772 =
 Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if((object) exp != (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                    save_match11772 = save_match11772.addBinding(new 
Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
                else
                    return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return  save_match11772;
            }
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 1. It applies z12617's value to (m2644 value, z12761 value), passes the
        /// result with m2678 to MUtils.the_sexecuting, and applies the resulting callable to an
        /// empty argument list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyPredicate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        =>        Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(env.lookupVariable(
                    KnownSymbols.m2644).crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), 
                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                    globals)).apply(
                        (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals);
        /// <summary>
        /// Same matcher as CheckTypeOperand, used by id 0: exactly one argument of type z12765,
        /// bound to z12761.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckTypeOperandAlt(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame save_match11768 =
 Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if((object) exp != (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object)
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
                    save_match11768 = save_match11768.addBinding(new 
Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, exp.car));
                else
                    return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return  save_match11768;
            }
            else
                return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 0. It defines m2758 as the result of applying z12759 to no arguments and
        /// forces all solutions of what defineVariable returns. The three steps that follow all
        /// read m2758, so this one must run first.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateTypeRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            ((
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) env.defineVariable(KnownSymbols.m2758, 
                env.lookupVariable(KnownSymbols.z12759).apply(
                    (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                    (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                    globals))).forceAllSolutions();
            // Applies the callable that MUtils.the_sexecuting builds from z12681 and m2758 to a
            // list holding m2650's value, then forces all solutions.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(env.lookupVariable(
                            KnownSymbols.m2650).crossCons(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals).forceAllSolutions();
            // Applies m2760 to (m2758 value, z12761 value) and forces all solutions, the same call
            // EvaluateDefinition makes with m2772.
            env.lookupVariable(KnownSymbols.m2760).apply(env.lookupVariable(
                        KnownSymbols.m2758).crossCons(env.lookupVariable(
                            KnownSymbols.z12761).crossCons(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals).forceAllSolutions();
            // The inner call builds a callable from m2690 and z12761's value and applies it with
            // no arguments. Its result, wrapped in a one-element list, is passed to the callable
            // built from z12693 and m2758, and all solutions are forced before m2758 is returned.
            Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(
                    Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting( KnownSymbols.m2690, 
                        env.lookupVariable(KnownSymbols.z12761)).apply(
                            (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                            (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                            globals).crossCons(
                                (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) 
Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                        (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, 
                        globals).forceAllSolutions();
            return  env.lookupVariable(KnownSymbols.m2758);
        }

        /// <summary>
        /// Callback for the deferred steps, where label picks the step and state holds what was
        /// saved when the step was created. Label 0 tries the z12621 alternative, and label 1 adds
        /// z12761 to the frame given as arg. Label 2 runs EvaluateDefinition, label 3 is the FALSE
        /// filter from CheckMatchResult, and label 4 runs RunExecution. A label outside 0 to 4
        /// returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, 
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
            switch(label)
            {
                case 0: _result = TryMatchFunctor(
 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0],
 (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[1], 
 (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[2],
 (Zenletia.Kablok.Runtime.evaluator.Globals) state[3]);break;
                case 1: _result = BindSexpToFrame(
 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0],
 (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, 
 (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1],
 (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);break;
                // Label 2 adjoins the head of arg to the captured environment and stores it in the
                // static InternalFunction.addjoinresult before reading it back as the environment
                // for EvaluateDefinition.
                case 2: 
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult 
                    = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    _result = EvaluateDefinition(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, 
                        (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);break;
                // Label 3 returns the frame saved in state[0] for any value other than the
                // Globals.FALSE object, compared by reference, and the empty stream for FALSE.
                case 3: 
                    if((object)arg != (object)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
                        _result = (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) state[0];
                    else
                        return 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;break;
                // Label 4 goes through InternalFunction.addjoinresult the same way as label 2,
                // then runs RunExecution with the saved globals.
                case 4: 
Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult 
                    = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                    _result = RunExecution(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, 
                        (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);break;
            }
            return _result;
        }

        /// <summary>
        /// Selects the rule apply runs. It is set once by the constructor, and a value outside 0 to
        /// 3 leaves both matchresult and _result null, so apply returns null.
        /// </summary>
        private int closureid = 0;
        public TypeCheckClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, 
            Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env)
        => closureid = cid;

        /// <summary>
        /// args is the argument list being matched. exp controls two things: when it is z12789, ids
        /// 3 and 2 evaluate every matched frame through flatmap, and a failed match gives an empty
        /// stream instead of returning exp or throwing.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, 
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, 
            Zenletia.Kablok.Runtime.evaluator.Globals globals)
        { 
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matchresult = null; 
            switch(closureid)
            {
                // When exp is not z12789, only the head frame of the possibly multi-frame match is
                // used and RunExecution runs once. With z12789, label 4 runs it for each frame.
                case 3: matchresult = ApplySingleArgument(args, env, globals);
                    if(matchresult != 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        if(exp != KnownSymbols.z12789)
                            _result = RunExecution(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
                                globals);
                        else
                        {
                            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bexpr7 = matchresult; 
                            PHPTyper.Closures6.TypeCheckClosure bclass = this; 
                            int bfunc = 4; 
                            object[] bstate = new object[1];
                            bstate[0] =  globals;
                            _result = bexpr7.flatmap(
                                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                    bclass, bfunc, bstate));
                        }
                        break;
                // As with id 3, a non-z12789 exp uses only the first frame from the interleaved
                // z12617 and z12621 matches. z12789 makes label 2 evaluate the definition for each
                // frame.
                case 2: matchresult = MatchSingleExpression(args, env, globals);
                    if(matchresult != 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        if(exp != KnownSymbols.z12789)
                            _result = EvaluateDefinition(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
                                globals);
                        else
                        {
                            Zenletia.Kablok.Runtime.evaluator.streams.Flowable bexpr8 = matchresult; 
                            PHPTyper.Closures6.TypeCheckClosure bclass = this; 
                            int bfunc = 2; 
                            object[] bstate = new object[1];
                            bstate[0] =  globals;
                            _result = bexpr8.flatmap(
                                new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(
                                    bclass, bfunc, bstate));
                        }
                        break;
                // Ids 1 and 0 have no z12789 branch, because their matchers return at most a
                // single frame.
                case 1: matchresult = CheckTypeOperand(args, env, globals);
                    if(matchresult != 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        _result = ApplyPredicate(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
                            globals);break;
                case 0: matchresult = CheckTypeOperandAlt(args, env, globals);
                    if(matchresult != 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        _result = EvaluateTypeRule(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matchresult.getHead()), 
                            globals);break;
            }

            // Applies to every id. z12789 gives the empty stream, a SymbolAtom exp is returned
            // unchanged, and any other exp, including null, throws OutOfTheLanguageException.
            if(matchresult == 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if(exp == KnownSymbols.z12789)
                    _result = 
Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else
                    if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                        _result = exp;
                    else
                        throw new 
Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return _result;
        }

    }
}
