/*
 * Four small typer closures sit behind one ClosureAtom, and the id given to the constructor
 * chooses which one apply runs. They are a member-type lookup over three arguments, a
 * string-or-nil check on a type word, a string completion to a dotted type name, and setting the
 * symbol source. Each closure first matches its argument list into a Frame or the empty stream,
 * adjoins that frame to the captured environment, and evaluates its body through lookups of
 * TyperSymbols variables. Lazy continuations re-enter the object by integer label: ifmethod holds
 * branches chosen by ifinternalfunction, and call holds steps resumed by GenericInternalFunction
 * and GenericPromise, so the numbers passed here must stay in step with those cases.
 */
using System;

using Zenletia.Kablok.Runtime.aterms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.Generator;
using Zenletia.Kablok.Runtime.parser;

using Zenletia.Kablok.Runtime.Library;


namespace PHPTyper.Closures
{
    /// <summary>
    /// One instance stands for one lifted closure, fixed by closureid and the Environment given to
    /// the base constructor; apply and call label 1 adjoin match frames onto that env.
    /// </summary>
    [Serializable]
    public class ArityStream :ClosureAtom
    {
        /// <summary>
        /// Chooses the body in apply: 3 is the member type, 2 the string type or nil, 1 string
        /// completion, 0 the symbol source.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Lifted closure constructor
        ///
        /// </summary>
        public ArityStream(int cid,Environment env,Globals globals)
            : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Runs the chosen closure on args. A failed match is signalled by returning the
        /// KStream.theEmptyStream object, so each check below compares by identity. On failure exp
        /// decides the outcome: the Callxoperator marker gets the empty stream (no solutions), a
        /// SymbolAtom is returned unevaluated, and anything else raises OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args,Flowable exp, Globals globals)
        {
            Flowable ret = null;
            Flowable matchresult = null;

            switch(closureid){
                case 3:
                    // Needs exactly three arguments; for example (m c nf) binds Memb=m,
                    // ClassWord=c, NotFound=nf, which ComputeMemberType then reads from the
                    // adjoined environment.
                    matchresult = MatchMemberArgs(args, env, globals);
                    if(!ReferenceEquals(matchresult,KStream.theEmptyStream))
                        ret = ComputeMemberType(env.adjoin((Frame)matchresult.getHead()), globals);
                    break;
                case 2:
                    matchresult = MatchTypeWordArg(args, env, globals);
                    if(!ReferenceEquals(matchresult,KStream.theEmptyStream))
                        ret = ComputeStringType(env.adjoin((Frame)matchresult.getHead()), globals);
                    break;
                case 1:
                    matchresult = MatchStrArg(args, env, globals);
                    // Normally only the first matching frame is used; under Callxoperator every
                    // frame is completed through flatmap, so a multi-valued IsString test gives
                    // one CompleteStrType result per surviving frame.
                    if(!ReferenceEquals(matchresult,KStream.theEmptyStream))
                        if(!ReferenceEquals(exp,TyperSymbols.Callxoperator))
                        ret = CompleteStrType(env.adjoin((Frame)matchresult.getHead()), globals);
                        else{
                            Flowable __tmp1__ = matchresult;
                            ArityStream self = this;
                            int lbl = 1;
                            object[] globalss = new object[] {globals};

                            // Label 1 sends each frame to call, which adjoins it onto env and runs
                            // CompleteStrType with the saved globals.
                            ret =  __tmp1__.flatmap(new GenericInternalFunction(self, lbl, globalss));}
                    break;
                case 0:
                    matchresult = MatchStArg(args, env, globals);
                    if(!ReferenceEquals(matchresult,KStream.theEmptyStream))
                        ret = SetSymbolSource(env.adjoin((Frame)matchresult.getHead()), globals);
                    break;
                }

            if(ReferenceEquals(matchresult,KStream.theEmptyStream))
                if(ReferenceEquals(exp,TyperSymbols.Callxoperator))
                    ret = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ret = exp;
                else throw new OutOfTheLanguageException(exp);

            return ret;
        }


        /// <summary>
        /// If method
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            // Branch bodies for ifinternalfunction continuations: each names two labels here, and
            // the value flowing into it picks one. The constant TRUE/FALSE branches turn a test
            // into a boolean that the next chained ifinternalfunction consumes.
            Flowable ret = null;

             switch(label){
                case 585:
                    // Tests whether NotFound is an empty segment; through 575/576 it stores as the
                    // external symbol-table type either the first element of NotFound or a rest
                    // form built from VariantKeyword and its GetInitial.
                    ret =  env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.NotFound).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(576, 575, this, env, globals));
                    break;
                case 586:
                    ret =  ConvertMemberType(env, globals);
                    break;
                case 583:
                    ret =  Globals.FALSE;
                    break;
                case 584:
                    // Compares Tipo with a fresh AmpersandUnresolvedType value and turns the
                    // answer into TRUE or FALSE through labels 579/580.
                    ret =  env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.Tipo).crossCons(env.lookupVariable(TyperSymbols.AmpersandUnresolvedType).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(580, 579, this, env, globals));
                    break;
                case 581:
                    ret =  Globals.TRUE;
                    break;
                case 582:
                    ret =  Globals.FALSE;
                    break;
                case 579:
                    ret =  Globals.TRUE;
                    break;
                case 580:
                    ret =  Globals.FALSE;
                    break;
                case 577:
                    // The two branches after IsClassOrInstance: 577 stores RestKeyword of
                    // ConvertedType and its GetInitial, while 578 stores ConvertedType as it is.
                    ret =  env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.ConvertedType).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.ConvertedType).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
                    break;
                case 578:
                    ret =  env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.ConvertedType).crossCons(Compound.nil), null, globals);
                    break;
                case 575:
                    ret =  env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.NotFound).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
                    break;
                case 576:
                    ret =  env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
                    break;
                case 573:
                    ret =  Globals.TRUE;
                    break;
                case 574:
                    // Assigns Tipo from the symbol table's GetDotType2. It passes an AmpersandType
                    // built from the right side of ClassWord (via the typer utilities), an &id of
                    // Memb, and FALSE. Its partner 573 only yields TRUE and leaves Tipo as it was.
                    ret =  env.setVariable(TyperSymbols.Tipo, MUtils.the_sexecuting(TyperSymbols.GetDotType2, env.lookupVariable(TyperSymbols.SymbolTableValue)).apply(env.lookupVariable(TyperSymbols.AmpersandType).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.ClassWord).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.Memb).crossCons(Compound.nil), null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil))), null, globals));
                    break;
                }
            return ret;
            }

        /// <summary>
        /// Returns the frame itself as the single solution, or the empty stream when the list does
        /// not hold exactly three elements.
        /// </summary>
        public Flowable MatchMemberArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp.Length() != 3)
                return KStream.theEmptyStream;

            frame = frame.addBinding(new Binding(TyperSymbols.Memb, (Flowable)exp.car));
            exp = exp.cdr;
            frame = frame.addBinding(new Binding(TyperSymbols.ClassWord, (Flowable)exp.car));
            exp = exp.cdr;
            frame = frame.addBinding(new Binding(TyperSymbols.NotFound, (Flowable)exp.car));
            return frame;
        }

        /// <summary>
        /// Body of closure 3, run for its effects on the environment; it returns EmptyText. Tipo is
        /// defined as nil first so the later IsNull test finds a binding even when no symbol-table
        /// lookup happens.
        /// </summary>
        public Flowable ComputeMemberType(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.Tipo, Compound.nil)).forceAllSolutions();

            object[] state = new object[] { env, globals };
            // The condition is: NotFound is empty, or its first element is an &id form, reduced by
            // label 4. Its outcome picks 574 or 573. forceAllSolutions drains the lazy stream so
            // any write to Tipo has happened before Tipo is read below.
            env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.NotFound).crossCons(Compound.nil), null, globals)
                .flatmap(new GenericInternalFunction(this, 4, state))
                .flatmap(new ifinternalfunction(574, 573, this, env, globals))
                .forceAllSolutions();

            // Tests Tipo with IsNull, combines that with the AmpersandUnresolvedType comparison
            // through 581 to 584, and ends in either ConvertMemberType or the NotFound fallback in
            // 585. Forcing is needed because these branches act through SetExtSymboltableType and
            // their values are dropped.
            env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Tipo).crossCons(Compound.nil), null, globals)
                .flatmap(new ifinternalfunction(582, 581, this, env, globals))
                .flatmap(new ifinternalfunction(584, 583, this, env, globals))
                .flatmap(new ifinternalfunction(586, 585, this, env, globals))
                .forceAllSolutions();

            return ConstantAtoms.EmptyText;
        }

        public Flowable ConvertMemberType(Environment env, Globals globals)
        {
            // ConvertedType must be defined before IsClassOrInstance and labels 577/578 read it,
            // so this order matters.
            Flowable converted = env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.Tipo).crossCons(Compound.nil), null, globals);
            ((Sexp)env.defineVariable(TyperSymbols.ConvertedType, converted)).forceAllSolutions();
            return IsClassOrInstance(env, globals).flatmap(new ifinternalfunction(578, 577, this, env, globals));
        }

        /// <summary>
        /// TRUE when the head of ConvertedType is a compound whose functor is ClassKeyword or
        /// InstanceKeyword, FALSE otherwise.
        /// </summary>
        public Flowable IsClassOrInstance(Environment env, Globals globals)
        {
            Sexp converted = env.lookupVariable(TyperSymbols.ConvertedType).getHead();
            if (!ReferenceEquals(MatchClassOrInstance(converted, PairFrame.nil, env, globals), KStream.theEmptyStream))
                return Globals.TRUE;
            return Globals.FALSE;
        }

        public Flowable MatchClassOrInstance(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            object[] state = new object[] { exp, cframe, env, globals };
            // The class match runs first; the instance match is wrapped in a GenericPromise (label
            // 5), so it is deferred until interleave asks for it.
            return MatchClassFunctor(exp, cframe, env, globals).interleave(new GenericPromise(this, 5, state));
        }

        public Flowable MatchInstanceDelayed(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchInstanceFunctor(exp, cframe, env, globals);
        }

        public Flowable MatchInstanceFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // wfeFunctorCheckExpression yields the matched compound or null; its cdr, the
            // arguments, is passed on.
            Sexp matched = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.InstanceKeyword);
            if (matched != null)
                return MatchInstanceArgs(((Compound)matched).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchInstanceArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindInstanceSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindInstanceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(TyperSymbols.I, new SegmentAtom(exp, Compound.nil)));
        }

        public Flowable MatchClassFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp matched = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.ClassKeyword);
            if (matched != null)
                return MatchClassArgs(((Compound)matched).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable MatchClassArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindClassSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindClassSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Binds C the same way, to a segment of every argument of the class functor.
            return cframe.addBinding(new Binding(TyperSymbols.C, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// Label 4 for ComputeMemberType's first condition. A symbolic value cannot be decided here
        /// and raises UnknownErrorException. FALSE means NotFound is not empty, so the answer falls
        /// back to whether its first element is an &amp;id form; any other value passes through as
        /// true.
        /// </summary>
        public Flowable ReduceNotFoundCondition(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");

            if (ReferenceEquals(arg, Globals.FALSE))
            {
                object[] state = new object[] { env, globals };
                return IsAmpersandIdFound(env, globals).flatmap(new GenericInternalFunction(this, 3, state));
            }
            return arg;
        }

        public Flowable IsAmpersandIdFound(Environment env, Globals globals)
        {
            // Only the head solution of SegmentFirst applied to NotFound is matched.
            Sexp first = env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.NotFound).crossCons(Compound.nil), null, globals).getHead();
            if (!ReferenceEquals(MatchAmpersandIdFunctor(first, PairFrame.nil, env, globals), KStream.theEmptyStream))
                return Globals.TRUE;
            return Globals.FALSE;
        }

        public Flowable MatchAmpersandIdFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp matched = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.AmpersandId);
            if (matched != null)
                return BindAmpersandIdArg(((Compound)matched).cdr, cframe, env, globals);
            return KStream.theEmptyStream;
        }

        public Flowable BindAmpersandIdArg(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            // Requires exactly one argument: &id(x) binds X, while &id() or &id(x y) give the
            // empty stream.
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return cframe.addBinding(new Binding(TyperSymbols.X, (Flowable)exp.car));
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Label 3 repeats the symbolic check, then returns the &amp;id test's boolean unchanged.
        /// </summary>
        public Flowable ReduceConstantCondition(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");

            if (ReferenceEquals(arg, Globals.FALSE))
                return Globals.FALSE;
            return arg;
        }

        public Flowable MatchTypeWordArg(Compound exp, Environment env, Globals globals)
        {
            // Exactly one argument, bound to TypeWord; zero or two arguments fail the match.
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return PairFrame.nil.addBinding(new Binding(TyperSymbols.TypeWord, (Flowable)exp.car));
            return KStream.theEmptyStream;
        }

        public Flowable ComputeStringType(Environment env, Globals globals)
        {
            return StringTypeOrNil(env, globals);
        }

        /// <summary>
        /// Yields TypeWord itself when IsString accepts it, otherwise nil; only the first passing
        /// frame is used.
        /// </summary>
        public Flowable StringTypeOrNil(Environment env, Globals globals)
        {
            Sexp typeWord = env.lookupVariable(TyperSymbols.TypeWord).getHead();
            Flowable matched = FilterIsString(BindS(typeWord, PairFrame.nil, env, globals), env, globals);
            if (ReferenceEquals(matched, KStream.theEmptyStream))
                return Compound.nil;

            env = env.adjoin((Frame)matched.getHead());
            return env.lookupVariable(TyperSymbols.S);
        }

        /// <summary>
        /// Keeps matchresult only where IsString holds. An empty test fails. A single-valued test
        /// is decided at once: FALSE drops the frame and anything else keeps it. A multi-valued
        /// test goes through label 2, which returns the frame once for each non-FALSE value.
        /// </summary>
        public Flowable FilterIsString(Flowable matchresult, Environment env, Globals globals)
        {
            if (ReferenceEquals(matchresult, KStream.theEmptyStream))
                return KStream.theEmptyStream;

            // The cast works because BindS returns the frame itself as its singleton stream.
            Flowable test = TestIsString(env.adjoin((Frame)matchresult), globals);
            if (ReferenceEquals(test, KStream.theEmptyStream))
                return KStream.theEmptyStream;
            if (test.isSingletonStream())
            {
                if (ReferenceEquals(test, Globals.FALSE))
                    return KStream.theEmptyStream;
                return matchresult;
            }
            return test.flatmap(new GenericInternalFunction(this, 2, new object[] { matchresult }));
        }

        public Flowable TestIsString(Environment env, Globals globals)
        {
            return env.lookupVariable(TyperSymbols.IsString).apply(env.lookupVariable(TyperSymbols.S).crossCons(Compound.nil), null, globals);
        }

        public Flowable BindS(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(TyperSymbols.S, exp));
        }

        public Flowable MatchStrArg(Compound exp, Environment env, Globals globals)
        {
            // One argument, bound to Str, kept only if IsString(Str) holds.
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return FilterStrIsString(BindStr(exp.car, PairFrame.nil, env, globals), env, globals);
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same filter as FilterIsString but for Str, continuing at label 0.
        /// </summary>
        public Flowable FilterStrIsString(Flowable matchresult, Environment env, Globals globals)
        {
            if (ReferenceEquals(matchresult, KStream.theEmptyStream))
                return KStream.theEmptyStream;

            Flowable test = TestStrIsString(env.adjoin((Frame)matchresult), globals);
            if (ReferenceEquals(test, KStream.theEmptyStream))
                return KStream.theEmptyStream;
            if (test.isSingletonStream())
            {
                if (ReferenceEquals(test, Globals.FALSE))
                    return KStream.theEmptyStream;
                return matchresult;
            }
            return test.flatmap(new GenericInternalFunction(this, 0, new object[] { matchresult }));
        }

        public Flowable TestStrIsString(Environment env, Globals globals)
        {
            return env.lookupVariable(TyperSymbols.IsString).apply(env.lookupVariable(TyperSymbols.Str).crossCons(Compound.nil), null, globals);
        }

        public Flowable BindStr(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding(TyperSymbols.Str, exp));
        }

        public Flowable CompleteStrType(Environment env, Globals globals)
        {
            // Passes Str to CompleteNameToTypeDot and returns its result stream.
            return env.lookupVariable(TyperSymbols.CompleteNameToTypeDot).apply(env.lookupVariable(TyperSymbols.Str).crossCons(Compound.nil), null, globals);
        }

        public Flowable MatchStArg(Compound exp, Environment env, Globals globals)
        {
            // One argument, bound to St.
            if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
                return PairFrame.nil.addBinding(new Binding(TyperSymbols.St, (Flowable)exp.car));
            return KStream.theEmptyStream;
        }

        public Flowable SetSymbolSource(Environment env, Globals globals)
        {
            // Body of closure 0: copies St into SymbolSource, and the setVariable result becomes
            // apply's result.
            return env.setVariable(TyperSymbols.SymbolSource, env.lookupVariable(TyperSymbols.St));
        }

        /// <summary>
        /// Delayed method
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            // Continuations resumed from flatmap and GenericPromise. The casts must match the
            // arrays packed at each site: [matchresult] for 0 and 2, [globals] for 1, [env,
            // globals] for 3 and 4, and [exp, cframe, env, globals] for 5.
            Flowable ret = null;

             switch(label){
                case 0:
                    // Filter step: a FALSE test value drops this solution with the empty stream;
                    // otherwise the saved frame passes.
                    if(!ReferenceEquals(arg,Globals.FALSE))
                        ret =  (Flowable)state[0];
                    else return KStream.theEmptyStream;
                break;
                case 1:
                    // Adjoins the frame onto the closure's own env and stores it in the static
                    // InternalFunction.addjoinresult before completing Str.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    ret =  CompleteStrType(InternalFunction.addjoinresult, (Globals)state[0]);
                break;
                case 2:
                    if(!ReferenceEquals(arg,Globals.FALSE))
                        ret =  (Flowable)state[0];
                    else return KStream.theEmptyStream;
                break;
                case 3:
                    ret =  ReduceConstantCondition(arg, (Environment)state[0], (Globals)state[1]);
                break;
                case 4:
                    ret =  ReduceNotFoundCondition(arg, (Environment)state[0], (Globals)state[1]);
                break;
                // Runs the deferred instance match that MatchClassOrInstance wrapped in a promise.
                case 5:
                    ret =  MatchInstanceDelayed((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]);
                break;
                }
            return ret;
            }
    }
}
