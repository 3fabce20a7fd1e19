/*
 * Implements a serializable closure whose apply runs one of four clause bodies chosen by
 * closureid: an entry-building clause, a type-resolving clause, a one-argument typed clause and a
 * no-argument default. Each clause first matches its argument list against a pattern, which yields
 * a Frame of bindings or KStream.theEmptyStream, and then runs its body in env extended with that
 * frame. Bodies are chains of Flowable streams whose continuations re-enter this same object by
 * integer label: GenericInternalFunction and GenericPromise come back through call, and
 * ifinternalfunction comes back through ifmethod, so those labels must stay in step with the
 * switches. The type path runs one of two loops over the list held in m7916, with m8378 as the
 * current element. Each loop advances on every pass, ends only when a UserThrownKablokException of
 * quoted type m8694 is thrown, and adds its results to the shared variable z18685.
 */
using @System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures8
{
    /// <summary>
    /// One instance serves as the target of every continuation it creates, and the environment it
    /// closes over is handed to ClosureAtom, so the label numbers in ifmethod and call act as this
    /// class's internal calling convention.
    /// </summary>
    [Serializable]
    public class ClauseClosure : ClosureAtom
    {
        /// <summary>
        /// Holds the branch bodies for ifinternalfunction continuations made in this class, which
        /// hand out labels in pairs, one pair per branch point: 494/493 in ResolveType, 468/467,
        /// 470/469, 490/489 and 492/491 in BuildType, 486/485 and 488/487 in ProcessItems, 482/481
        /// and 484/483 in IterateItems, 478/477 and 480/479 in ProcessItem, 474/473 and 476/475 in
        /// IterateFields, and 472/471 in NextField. A label outside these leaves result null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                // Applies z17919 to the two-element list (z17997 z18109). Every argument list here
                // is built by consing each value onto Compound.nil, so
                // a.crossCons(b.crossCons(nil)) gives (a b).
                case 493:
                    result =
                        env.lookupVariable(SymbolTable2.z17919).apply(
                        env.lookupVariable(SymbolTable2.z17997).crossCons(
                        env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals);
                    break;
                // This is the other branch at ResolveType's branch point, and it builds the type
                // through BuildType in the same environment.
                case 494:
                    result = BuildType(env, globals);
                    break;
                // Pair 492/491 comes from BuildType, which passes in the TestListValue result. One
                // branch passes m8680 through unchanged and the other passes the z18207 result of
                // it.
                case 491:
                    result =
                        env.lookupVariable(SymbolTable2.m8680);
                    break;
                case 492:
                    result =
                        MUtils.the_sexecuting(SymbolTable2.z18207,
                            env.lookupVariable(SymbolTable2.m8680));
                    break;
                // Pair 490/489 comes from BuildType, which passes in the m8308 result of m8680.
                // That value decides whether the field loop (ProcessFields) or the item loop
                // (ProcessItems) runs.
                case 489:
                    result = ProcessFields(env, globals);
                    break;
                case 490:
                    result = ProcessItems(env, globals);
                    break;
                // Pairs 486/485 and 488/487 are chained in ProcessItems. 486/485 turn the z18719
                // result into FALSE or TRUE, and 488/487 then either yield TRUE or add one more
                // value to z18685.
                case 487:
                    result = Globals.TRUE;
                    break;
                case 488:
                    // Sets z18685 to m8342 applied to (m8698 of X, old z18685), where X is the
                    // result of calling the (m8210 m8194) form of m8680 with no arguments. The old
                    // z18685 is read before the write, so the new value is built on top of it.
                    result =
                        env.setVariable(SymbolTable2.z18685,
                            env.lookupVariable(SymbolTable2.m8342).apply(
                            env.lookupVariable(SymbolTable2.m8698).apply(
                            MUtils.theexecuting(new Compound(SymbolTable2.m8210,
                            new Compound(SymbolTable2.m8194, Compound.nil)),
                            env.lookupVariable(SymbolTable2.m8680)).apply(
                            Compound.nil, null, globals).crossCons(
                            Compound.nil),
                            null,
                            globals).crossCons(env.lookupVariable(SymbolTable2.z18685)
                            .crossCons(
                            Compound.nil)), null, globals));
                    break;
                case 485:
                    result = Globals.TRUE;
                    break;
                case 486:
                    result = Globals.FALSE;
                    break;
                // Pair 484/483 is the second branch in IterateItems: either m8696 is applied to no
                // arguments or NextItem advances the loop by one element.
                case 483:
                    result =
                        env.lookupVariable(SymbolTable2.m8696).apply(Compound.nil, null, globals);
                    break;
                case 484:
                    result = NextItem(env, globals);
                    break;
                // Pair 482/481 is the first branch in IterateItems. It only turns the z18719 test
                // on m7916 into a plain TRUE or FALSE for the next branch.
                case 481:
                    result = Globals.TRUE;
                    break;
                case 482:
                    result = Globals.FALSE;
                    break;
                // Pairs 478/477 and 480/479 are chained in ProcessItem, and the last branch either
                // yields TRUE or records the current element through AppendItemEntry.
                case 479:
                    result = Globals.TRUE;
                    break;
                case 480:
                    result = AppendItemEntry(env, globals);
                    break;
                case 477:
                    result = Globals.TRUE;
                    break;
                case 478:
                    result = Globals.FALSE;
                    break;
                // Pair 476/475 does for IterateFields what 484/483 do for IterateItems, with
                // NextField as the advancing branch.
                case 475:
                    result =
                        env.lookupVariable(SymbolTable2.m8696).apply(Compound.nil, null, globals);
                    break;
                case 476:
                    result = NextField(env, globals);
                    break;
                // Pair 474/473 turns the z18719 test in IterateFields into TRUE or FALSE.
                case 473:
                    result = Globals.TRUE;
                    break;
                case 474:
                    result = Globals.FALSE;
                    break;
                // Pair 472/471 comes from NextField. This branch pushes the current element m8378
                // onto z18685 through m8342, element first and old z18685 second, while 472 builds
                // a full entry instead.
                case 471:
                    result =
                        env.setVariable(SymbolTable2.z18685,
                        env.lookupVariable(SymbolTable2.m8342).apply(
                        env.lookupVariable(SymbolTable2.m8378).crossCons(
                        env.lookupVariable(SymbolTable2.z18685).crossCons(
                        Compound.nil))
                        , null, globals));
                    break;
                case 472:
                    result = AppendFieldEntry(env, globals);
                    break;
                // Pairs 470/469 and 468/467 come from BuildType and are mirrored: 469 yields
                // z17997 where 467 yields z18109. Because both are fed the same test value, m8680
                // and z18675 receive different ones of the two operands.
                case 469:
                    result = env.lookupVariable(SymbolTable2.z17997);
                    break;
                case 470:
                    result = env.lookupVariable(SymbolTable2.z18109);
                    break;
                case 467:
                    result = env.lookupVariable(SymbolTable2.z18109);
                    break;
                case 468:
                    result = env.lookupVariable(SymbolTable2.z17997);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The entry clause accepts exactly one argument. For args (a), the pattern is matched
        /// against a, starting from an empty frame. Args () or (a b) return theEmptyStream at once,
        /// which apply reads as a failed match.
        /// </summary>
        public Flowable MatchEntryArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchEntryPattern(exp.car, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Functor matching can yield several frames. Label 9 sends each one to call case 9, which
        /// runs BindEntryValue, so every surviving frame also binds z18109 to the whole argument.
        /// </summary>
        public Flowable MatchEntryPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable keysss = null;
            keysss = MatchEntryFunctor(exp, cframe, env, globals);
            return keysss.flatmap(
                new GenericInternalFunction(this, 9, exp, env, globals));
        }

        /// <summary>
        /// Adds z18109 on top of the guard binding m8790, and the extended frame itself is returned
        /// as the single result of this step.
        /// </summary>
        public Flowable BindEntryValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(SymbolTable2.z18109, (Flowable)exp));
            return cframe;
        }

        /// <summary>
        /// wfeFunctorCheckExpression returns null unless exp is a form headed by z18341. On success
        /// its cdr, the operand list, is matched next: for example, (z18341 a b) continues with (a
        /// b).
        /// </summary>
        public Flowable MatchEntryFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18341)) != null)
                return MatchEntryGuardedItems(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds the first operand to m8790 and keeps the frame only if the guard holds. Label 8
        /// then sends each kept frame, together with the remaining operands, to CheckEntryRest. An
        /// empty operand list fails at once.
        /// </summary>
        public Flowable MatchEntryGuardedItems(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return ApplyEntryGuard(BindEntryGuardItem(exp.car, cframe, env, globals), env, globals).flatmap(
                new GenericInternalFunction(this, 8, exp.cdr, env, globals));
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Succeeds only when exactly one operand remains after the guarded one, and returns the
        /// frame unchanged. Traced: (z18341 a b) leaves (b) and matches, while (z18341 a) leaves ()
        /// and (z18341 a b c) leaves (b c), so both fail. The remaining operand gets no binding.
        /// </summary>
        public Flowable CheckEntryRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return cframe;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// A failed binding passes through as an empty stream. Otherwise the guard runs in env
        /// extended by the frame, and its result decides the outcome. An empty result stays empty,
        /// a single FALSE drops the frame and any other single value keeps it. A stream of several
        /// values goes through call case 7, which repeats the frame once per value that is not
        /// FALSE.
        /// </summary>
        public Flowable ApplyEntryGuard(Flowable matchresult, Environment env, Globals globals)
        {
            if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;

            Flowable boost = null;
            boost = EvaluateEntryGuard(env.adjoin((Frame)matchresult), globals);
            if (boost == KStream.theEmptyStream) boost = KStream.theEmptyStream;
            else if (boost.isSingletonStream()) 
            	if (boost != Globals.FALSE) boost = matchresult;
            	else boost = KStream.theEmptyStream;
            else boost = boost.flatmap(
                new GenericInternalFunction(this, 7, matchresult, env, globals));
            return boost; /* loc:2 */
        }

        /// <summary>
        /// The guard is the the_sexecuting result of z17943 on the bound operand m8790, applied to
        /// the one-element list (z18207).
        /// </summary>
        public Flowable EvaluateEntryGuard(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.m8790))
                .apply(
                env.lookupVariable(SymbolTable2.z18207)
                .crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Binds m8790 to the first operand. The frame is returned as the one result, so
        /// ApplyEntryGuard can cast it back to Frame.
        /// </summary>
        public Flowable BindEntryGuardItem(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe =
                cframe.addBinding(
                   new Binding(SymbolTable2.m8790, (Flowable)exp));
            return cframe;
        }

        /// <summary>
        /// Runs the entry clause body in env extended with the match frame (m8790 and z18109). Each
        /// step is forced with forceAllSolutions before the next one starts, because later steps
        /// read variables that earlier ones define. z18685 is defined from z17909(), z18687 from
        /// the m8210 result of z18109, and then z18685 is replaced by calling the (m8210 m8194)
        /// form of z18109 with no arguments.
        /// </summary>
        public Flowable BuildEntry(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18685,
                env.lookupVariable(SymbolTable2.z17909).
                apply(Compound.nil, null, globals)).forceAllSolutions(); /* loc:0 */

            env.defineVariable(SymbolTable2.z18687,
                MUtils.the_sexecuting(SymbolTable2.m8210, env.lookupVariable(SymbolTable2.z18109))).forceAllSolutions(); /* loc:1 */

            env.setVariable(SymbolTable2.z18685,
                MUtils.theexecuting(new Compound(SymbolTable2.m8210,
                new Compound(SymbolTable2.m8194, Compound.nil)),
                env.lookupVariable(SymbolTable2.z18109))
                .apply(Compound.nil, null, globals)).forceAllSolutions(); /* loc:2 */

            // z18655 is built by z18341 from (z18207, m8500()). The following four steps act on
            // this object, and it is also the value the method returns.
            env.defineVariable(SymbolTable2.z18655,
                env.lookupVariable(SymbolTable2.z18341)
                .apply(env.lookupVariable(SymbolTable2.z18207)
                .crossCons(
                env.lookupVariable(SymbolTable2.m8500)
                .apply(Compound.nil, null, globals).crossCons(
                Compound.nil)), null, globals)).forceAllSolutions(); /* loc:3 */

            // This step and the next give z18655 the z18043 results of z17997 and of z18109,
            // through m8034 and m8046 respectively. Each is forced before the next begins, so they
            // run in this order.
            MUtils.the_sexecuting(SymbolTable2.m8034, env.lookupVariable(SymbolTable2.z18655)).apply(
                MUtils.the_sexecuting(SymbolTable2.z18043, env.lookupVariable(SymbolTable2.z17997)).apply(
                Compound.nil, null, globals).crossCons(
                Compound.nil), null, globals).forceAllSolutions(); /* loc:4 */

            MUtils.the_sexecuting(SymbolTable2.m8046, env.lookupVariable(SymbolTable2.z18655)).apply(
                MUtils.the_sexecuting(SymbolTable2.z18043, env.lookupVariable(SymbolTable2.z18109)).apply(
                Compound.nil, null, globals).crossCons(
                Compound.nil), null, globals).forceAllSolutions(); /* loc:5 */

            // z18055 of z18655 takes m8052(), and then the (m8210 m8756) form of z18655 takes the
            // z18685 value, which at this point is the replaced value from the z18109 step.
            MUtils.the_sexecuting(SymbolTable2.z18055,
                env.lookupVariable(SymbolTable2.z18655)).apply(
                env.lookupVariable(SymbolTable2.m8052)
                .apply(Compound.nil, null, globals).crossCons(
                Compound.nil), null, globals).forceAllSolutions(); /* loc:6 */

            MUtils.theexecuting(new Compound(SymbolTable2.m8210,
                    new Compound(SymbolTable2.m8756, Compound.nil)),
                env.lookupVariable(SymbolTable2.z18655))
                .apply(
                env.lookupVariable(SymbolTable2.z18685)
                .crossCons(
                Compound.nil), null, globals).forceAllSolutions(); /* loc:7 */
            // Returns the z18655 object itself, not the result of any of the calls made on it.
            return env.lookupVariable(SymbolTable2.z18655);
        }

        /// <summary>
        /// The type clause follows the same one-argument rule as MatchEntryArguments: only a list
        /// with a single element is matched.
        /// </summary>
        public Flowable MatchTypeArguments(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchTypePattern(exp.car, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// The alternatives can yield frames from either functor. Label 5 sends each one to
        /// BindTypeValue, which adds z18109 bound to the whole argument.
        /// </summary>
        public Flowable MatchTypePattern(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable bstar = null;
            bstar = MatchTypeAlternatives(exp, cframe, env, globals);
            return bstar.flatmap(
                new GenericInternalFunction(this, 5, exp, env, globals));
        }

        /// <summary>
        /// Adds z18109 on top of whichever segment binding (m7916 or z18655) the matching
        /// alternative made.
        /// </summary>
        public Flowable BindTypeValue(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            cframe =
                cframe.addBinding(
                   new Binding(SymbolTable2.z18109, (Flowable)exp));
            return cframe;
        }

        /// <summary>
        /// The z18367 functor is tried at once, while the z18341 functor is wrapped in a
        /// GenericPromise for call case 4, together with the saved frame dc. interleave joins the
        /// two result streams, so a match under either functor yields a frame, and an argument
        /// headed by neither yields an empty stream.
        /// </summary>
        public Flowable MatchTypeAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame dc = cframe; /* loc:0 */
            Flowable result = null; /* loc:1 */
            result = MatchTypeOtherFunctor(exp, cframe, env, globals);
            return result.interleave(
                new GenericPromise(this, 4, exp, dc, env, globals)); /* loc:2 */
        }

        /// <summary>
        /// Runs as the body of call case 4, the deferred second alternative.
        /// </summary>
        public Flowable MatchTypeSecondAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchTypeListFunctor(exp, cframe, env, globals);
        }

        /// <summary>
        /// On a z18341 form the operands bind to m7916, while MatchTypeOtherFunctor binds those of
        /// a z18367 form to z18655. Which variable a frame carries therefore shows which
        /// alternative matched.
        /// </summary>
        public Flowable MatchTypeListFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18341)) != null)
                return MatchTypeListSegment(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchTypeListSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTypeListSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Accepts any operand list, including an empty one, and wraps it whole in a SegmentAtom:
        /// for example, (z18341 a b) binds m7916 to the segment of (a b).
        /// </summary>
        public Flowable
            BindTypeListSegment(Compound exp,
                   Compound iseg,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            cframe =
                cframe.addBinding(
                   new Binding(SymbolTable2.m7916,
                               (Flowable)new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// A form headed by z18367 is the first alternative tried in MatchTypeAlternatives, and any
        /// other head yields theEmptyStream.
        /// </summary>
        public Flowable MatchTypeOtherFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367)) != null)
                return MatchTypeOtherSegment(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable
            MatchTypeOtherSegment(Compound exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            return BindTypeOtherSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Works like BindTypeListSegment, but binds the whole operand list to z18655.
        /// </summary>
        public Flowable
            BindTypeOtherSegment(Compound exp,
                  Compound iseg,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            cframe =
                cframe.addBinding(
                   new Binding(SymbolTable2.z18655,
                               (Flowable)
                     new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Computes a boolean OR. The result is TRUE if the head of the z18207 result of z17997 is
        /// an m8502 form with no operands; otherwise the same test on z18109 decides (labels 3 and
        /// 2). That result then chooses, through labels 494/493, between BuildType and applying
        /// z17919 to (z17997 z18109).
        /// </summary>
        public Flowable ResolveType(Environment env, Globals globals)
        {
            return TestFirstOperandEmpty(env, globals).flatmap(
                new GenericInternalFunction(this, 3, env, globals)).flatmap(
                new ifinternalfunction(494, 493, this, env, globals));
        }

        /// <summary>
        /// Only the head of the stream is inspected: (m8502) gives TRUE, while (m8502 x) or a form
        /// with any other head gives FALSE. The match frame is used only to tell success from
        /// failure.
        /// </summary>
        public Flowable TestFirstOperandEmpty(Environment env, Globals globals)
        {
            Sexp keywo = null;
            Frame cframe = PairFrame.nil;

            keywo = MUtils.the_sexecuting(SymbolTable2.z18207, env.lookupVariable(SymbolTable2.z17997)).getHead();
            if ((MatchFirstOperandEmpty(keywo, cframe, env, globals))
                != KStream.theEmptyStream)
                return Globals.TRUE;
            else
            {
                cframe = PairFrame.nil;
                return Globals.FALSE;
            }
        }

        public Flowable
            MatchFirstOperandEmpty(Sexp exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            // A no-operand m8502 form is the only shape that passes, through CheckFirstOperandArgs
            // below.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8502)) != null)
                return CheckFirstOperandArgs(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable CheckFirstOperandArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Runs as the body of call case 3. A symbolic value cannot pick a branch, so it raises
        /// UnknownErrorException. FALSE falls through to the second-operand test via call case 2,
        /// and any other value, which can only be TRUE coming from TestFirstOperandEmpty, is
        /// returned as is.
        /// </summary>
        public Flowable ResolveWhenFirstEmpty(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException(
                  "Condition not reducible to constant");
            else if (arg == Globals.FALSE)
            {
                return TestSecondOperandEmpty(env, globals).flatmap(
                    new GenericInternalFunction(this, 2, env, globals));
            }
            return arg;
        }

        /// <summary>
        /// Makes the same test as TestFirstOperandEmpty, applied to z18109 instead of z17997.
        /// </summary>
        public Flowable TestSecondOperandEmpty(Environment env, Globals globals)
        {
            Sexp keywo = null;
            Frame cframe = PairFrame.nil;

            keywo = MUtils.the_sexecuting(SymbolTable2.z18207, env.lookupVariable(SymbolTable2.z18109)).getHead();
            if (
                (MatchSecondOperandEmpty(keywo,
                        cframe, env, globals))
                != KStream.theEmptyStream)
                return Globals.TRUE;
            else
            {
                cframe = PairFrame.nil;
                return Globals.FALSE;
            }
        }

        public Flowable
            MatchSecondOperandEmpty(Sexp exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8502)) != null)
                return CheckSecondOperandArgs(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable CheckSecondOperandArgs(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Runs as the body of call case 2. Symbolic values still raise, and both TRUE and FALSE
        /// are returned unchanged, so this result is final for ResolveType.
        /// </summary>
        public Flowable ResolveWhenSecondEmpty(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException(
                  "Condition not reducible to constant");
            else if (arg == Globals.FALSE)
                return Globals.FALSE;
            return arg;
        }

        /// <summary>
        /// Runs the type clause body when ResolveType's branch selects it. Steps are forced in
        /// order because each one reads variables set before it. z18675 and m8680 are first chosen
        /// from z17997 and z18109, and z18685 starts as z17909(). Then the m8308 result of m8680
        /// picks either the field loop or the item loop, and both of them add to z18685.
        /// </summary>
        public Flowable BuildType(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18675,
              TestNameOperandEmpty(env, globals).flatmap(
                    new ifinternalfunction(468, 467, this, env, globals))).forceAllSolutions(); /* loc:0 */
            env.defineVariable(SymbolTable2.m8680,
              TestValueOperandEmpty(env, globals).flatmap(
                    new ifinternalfunction(470, 469, this,
                                                env, globals))).forceAllSolutions(); /* loc:1 */
            env.defineVariable(SymbolTable2.z18685,
              env.lookupVariable(SymbolTable2.z17909).apply(Compound.nil, null, globals)).forceAllSolutions(); /* loc:2 */
            MUtils.the_sexecuting(SymbolTable2.m8308,
              env.lookupVariable(SymbolTable2.m8680))
              .flatmap(
                   new ifinternalfunction(490, 489, this, env, globals)).forceAllSolutions(); /* loc:3 */
            // m8750 is built by z18341 from (chosen value, m8500()). The chosen value is m8680
            // itself or its z18207 result, depending on whether m8680 heads a z18341 form
            // (TestListValue).
            env.defineVariable(SymbolTable2.m8750,
              env.lookupVariable(SymbolTable2.z18341).
                   apply(
                         TestListValue(env, globals).
                             flatmap(
                         new
                         ifinternalfunction(492, 491, this,
                                         env, globals)).crossCons(env.lookupVariable(SymbolTable2.m8500).
                                                               apply(
                                                                 Compound.nil, null,
                                                                 globals).
                                                               crossCons(Compound.nil)), null, globals)).forceAllSolutions(); /* loc:4 */

            // The (m8210 m8756) form of z18757 receives the collected z18685, and z18309 of m8750
            // receives the m8308 result of m8680. Then m8108 is applied to (m8750 z17997 z18109),
            // and m8750 is returned.
            MUtils.theexecuting(new Compound(SymbolTable2.m8210,
                                    new Compound(SymbolTable2.m8756, Compound.nil)),
              env.lookupVariable(SymbolTable2.z18757))
              .apply(env.lookupVariable(SymbolTable2.z18685).
                          crossCons(Compound.nil), null, globals).forceAllSolutions(); /* loc:5 */

            MUtils.the_sexecuting(SymbolTable2.z18309,
              env.lookupVariable(SymbolTable2.m8750))
              .apply(MUtils.the_sexecuting(SymbolTable2.m8308,
                                   env.lookupVariable(SymbolTable2.m8680)).
                         crossCons(Compound.nil), null, globals).forceAllSolutions(); /* loc:6 */

            env.lookupVariable(SymbolTable2.m8108)
              .apply(env.lookupVariable(SymbolTable2.m8750).
                          crossCons(env.lookupVariable(SymbolTable2.z17997).
                                         crossCons(env.lookupVariable(SymbolTable2.z18109).
                                                        crossCons(Compound.nil))), null, globals).forceAllSolutions(); /* loc:7 */

            return env.lookupVariable(SymbolTable2.m8750);
        }

        /// <summary>
        /// Returns TRUE when the head of m8680 is a z18341 form with any number of operands, and
        /// FALSE otherwise. The m7916 binding made during the match stays in a local frame and is
        /// dropped.
        /// </summary>
        public Flowable TestListValue(Environment env, Globals globals)
        {
            Sexp keywo = null;
            Frame cframe = PairFrame.nil;

            keywo = env.lookupVariable(SymbolTable2.m8680).getHead();
            if ((MatchListValue(keywo,
                        cframe, env, globals))
                != KStream.theEmptyStream)
                return Globals.TRUE;
            else
            {
                cframe = PairFrame.nil;
                return Globals.FALSE;
            }
        }

        public Flowable
            MatchListValue(Sexp exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            // Here a z18341 head always matches, whatever its operands, because
            // MatchListValueSegment accepts any list.
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18341)) != null)
                return MatchListValueSegment(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchListValueSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindListValueSegment(exp, exp, cframe, env, globals);
        }

        public Flowable
            BindListValueSegment(Compound exp,
                   Compound iseg,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            cframe =
                cframe.addBinding(
                   new Binding(SymbolTable2.m7916,
                               (Flowable)new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Runs the whole item loop first and forces it, so all its updates are done. Only then is
        /// the (m8210 m8194) result of m8680 tested with z18719: labels 486/485 make that TRUE or
        /// FALSE, and 488/487 use it to decide whether z18685 gets one more value.
        /// </summary>
        public Flowable ProcessItems(Environment env, Globals globals)
        {
            BeginItemLoop(env, globals).forceAllSolutions(); /* loc:0 */
            return
              env.lookupVariable(SymbolTable2.z18719).apply(
                MUtils.theexecuting(new Compound(SymbolTable2.m8210,
                                        new
                                        Compound(SymbolTable2.m8194, Compound.nil)),
                  env.lookupVariable(SymbolTable2.m8680)).apply(
                           Compound.nil, null, globals).
                  crossCons(Compound.nil), null, globals).
                      flatmap(new ifinternalfunction(486, 485, this,
                                                  env, globals)).
                      flatmap(new ifinternalfunction(488, 487, this,
                                                  env, globals));
        }

        /// <summary>
        /// A fresh child Environment keeps the loop cursor m8378 and the remaining list m7916 out
        /// of the caller's scope. m8378 starts as z18085(), and m7916 as the (m8210 m8194) result
        /// of z18675.
        /// </summary>
        public Flowable BeginItemLoop(Environment env, Globals globals)
        {
            env = new Environment(env);
            env.defineVariable(SymbolTable2.m8378,
              env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil, null, globals)).forceAllSolutions(); /* loc:2 */

            env.defineVariable(SymbolTable2.m7916,
              MUtils.theexecuting(new
                   Compound(SymbolTable2.m8210,
                            new
                            Compound(SymbolTable2.m8194, Compound.nil)),
                env.lookupVariable(SymbolTable2.z18675)).apply(
                           Compound.nil, null, globals)).forceAllSolutions(); /* loc:4 */
            return RunItemLoop(env, globals);
        }

        /// <summary>
        /// Opens another child Environment for the loop body. The loop result is forced and thrown
        /// away, and the method always returns nil.
        /// </summary>
        public Flowable RunItemLoop(Environment env, Globals globals)
        {
            env = new Environment(env);
            GuardItemLoop(env, globals).forceAllSolutions(); /* loc:4 */
            return Compound.nil;
        }

        /// <summary>
        /// Only an exception whose type equals the quoted symbol m8694 is taken as the loop's exit,
        /// and its contents become the result. Any other UserThrownKablokException is rethrown
        /// unchanged.
        /// </summary>
        public Flowable
            HandleItemLoopException(UserThrownKablokException c,
                   Environment env,
                   Globals globals)
        {
            if (MatchItemLoopBreak(c.type, PairFrame.nil, env, globals)
                == KStream.theEmptyStream)
                throw c;
            return c.getContents();
        }

        /// <summary>
        /// Empty and single-value results need no further guarding. For longer streams the head is
        /// kept and the rest is deferred as call case 1, which pulls the tail inside the same
        /// catch. An exit thrown while a later element is produced is therefore handled the same
        /// way as one thrown at the start.
        /// </summary>
        public Flowable
            InterleaveItemLoopResult(Flowable result,
                  Environment env,
                  Globals globals)
        {
            if (result == KStream.theEmptyStream ||
                result.isSingletonStream()) return result;
            Sexp head = result.getHead();
            return head.interleave(
              new GenericPromise(this, 1, result, env, globals));
        }

        /// <summary>
        /// ucexc stays null unless the handler ran. A normal finish therefore goes on to
        /// InterleaveItemLoopResult, while a caught exit returns the exception's contents instead.
        /// </summary>
        public Flowable GuardItemLoop(Environment env, Globals globals)
        {
            Flowable r = null;
            Flowable ucexc = null;
            try
            {
                r = IterateItems(env, globals);
            }
            catch (UserThrownKablokException c)
            {
                ucexc = HandleItemLoopException(c, env, globals);
            }
            if (ucexc == null)
                ucexc = InterleaveItemLoopResult(r, env, globals);
            return ucexc;
        }

        /// <summary>
        /// Compares with equalp against a newly made QuotedAtom, so structure rather than object
        /// identity decides. On a match the frame passed in is returned unchanged.
        /// </summary>
        public Flowable
            MatchItemLoopBreak(Sexp exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            Flowable out_frame = null;
            if (!exp.equalp(new QuotedAtom(SymbolTable2.m8694)))
                return KStream.theEmptyStream;
            else
            {
                out_frame = cframe;
                return out_frame;
            }
        }

        /// <summary>
        /// listempty is never set to false, so this loop runs until a call inside it throws. Each
        /// pass applies z18719 to (m7916) and turns the result into TRUE or FALSE (482/481). It
        /// then either applies m8696 to no arguments or advances by NextItem (484/483), and
        /// GuardItemLoop catches the exit.
        /// </summary>
        public Flowable IterateItems(Environment env, Globals globals)
        {
            bool listempty = true;
            while (listempty)
                env.lookupVariable(SymbolTable2.z18719).apply(
                env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals).
                flatmap(new ifinternalfunction(482, 481, this, env, globals)).
                flatmap(new ifinternalfunction(484, 483, this, env, globals)).
                forceAllSolutions();
            return Globals.TRUE;
        }

        /// <summary>
        /// Both steps read m7916, so the order matters: the element m8378 is taken by m8698 from
        /// the list as it stood at the start of the pass, and only then is m7916 replaced by its
        /// z18699 result. IterateItems sees progress only through this write to m7916.
        /// </summary>
        public Flowable NextItem(Environment env, Globals globals)
        {
            env = new Environment(env);
            env.setVariable(SymbolTable2.m8378,
              env.lookupVariable(SymbolTable2.m8698).apply(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals)).forceAllSolutions(); /* loc:2 */

            env.setVariable(SymbolTable2.m7916,
              env.lookupVariable(SymbolTable2.z18699).apply(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals)).forceAllSolutions(); /* loc:3 */

            return ProcessItem(env, globals);
        }

        /// <summary>
        /// Passes three values to z18731: the z18311 result of m8360(m8378), the m8314 result of
        /// m8680, and m8360(m8378) itself. m8730 then takes that result with m8732. m8360(m8378) is
        /// computed again at each use.
        /// </summary>
        public Flowable ProcessItem(Environment env, Globals globals)
        {
            env.lookupVariable(SymbolTable2.m8730).apply(
                env.lookupVariable(SymbolTable2.z18731).apply(
                    MUtils.the_sexecuting(SymbolTable2.z18311,
                        env.lookupVariable(SymbolTable2.m8360).apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals))
                    .crossCons(MUtils.the_sexecuting(SymbolTable2.m8314, env.lookupVariable(SymbolTable2.m8680))
                    .crossCons(env.lookupVariable(SymbolTable2.m8360).apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                    .crossCons(Compound.nil))), null, globals)
                .crossCons(env.lookupVariable(SymbolTable2.m8732).crossCons(Compound.nil)), null, globals).forceAllSolutions(); /* loc:0 */

            // Tests z18749 on (m8740, m8360(m8378)). Two chained branches (478/477, then 480/479)
            // end either in TRUE or in AppendItemEntry for this element.
            return env.lookupVariable(SymbolTable2.z18749).apply(
                env.lookupVariable(SymbolTable2.m8740).crossCons(
                env.lookupVariable(SymbolTable2.m8360).apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals)
                .flatmap(new ifinternalfunction(478, 477, this, env, globals))
                .flatmap(new ifinternalfunction(480, 479, this, env, globals));
        }


        /// <summary>
        /// Key and value must be defined before the text, because the formatters that
        /// ComputeItemText calls read z18701 and m8706. Unlike AppendFieldEntry, this does not
        /// force the text definition and does not update z18685.
        /// </summary>
        public Flowable AppendItemEntry(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18701, ComputeItemKey(env, globals)).forceAllSolutions();
            env.defineVariable(SymbolTable2.m8706, ComputeItemValue(env, globals)).forceAllSolutions();
            return env.defineVariable(SymbolTable2.z18711, ComputeItemText(env, globals));
        }

        /// <summary>
        /// The head of z18361(m8378) decides the layout. An m8640 form with exactly two operands
        /// goes to FormatPairItem, with those operands bound as m8066 and m8374. Anything else goes
        /// to FormatPlainItem with an empty frame.
        /// </summary>
        public Flowable ComputeItemText(Environment env, Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil;
            keywo = env.lookupVariable(SymbolTable2.z18361)
                       .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                       .getHead();
            if ((left_result = MatchItemPair(keywo, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)left_result.getHead());
                return FormatPairItem(env, globals);
            }
            else
            {
                left_result = PairFrame.nil;
                env = env.adjoin((Frame)left_result.getHead());
                return FormatPlainItem(env, globals);
            }
        }

        /// <summary>
        /// z18655 is the z18151 result of the key z18701, applied to (value m8706). m8108 then
        /// takes (z18655 key value), and the result is z18359 applied to (m8360(m8378), z18655).
        /// </summary>
        public Flowable FormatPlainItem(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18655,
                               MUtils.the_sexecuting(
                                 SymbolTable2.z18151,
                                 env.lookupVariable(SymbolTable2.z18701)).
                                        apply(
                                 env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil), null, globals)).forceAllSolutions();

            env.lookupVariable(SymbolTable2.m8108)
               .apply(env.lookupVariable(SymbolTable2.z18655).crossCons(env.lookupVariable(SymbolTable2.z18701).crossCons(env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil))), null, globals)
               .forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18359)
                      .apply(
                        env.lookupVariable(SymbolTable2.m8360)
                           .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                           .crossCons(env.lookupVariable(SymbolTable2.z18655).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Works like FormatPlainItem except for the second argument to z18359. Here it becomes the
        /// z18385 result of z18361(m8378), applied to (z18655).
        /// </summary>
        public Flowable FormatPairItem(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18655,
                               MUtils.the_sexecuting(
                                 SymbolTable2.z18151,
                                 env.lookupVariable(SymbolTable2.z18701)).
                                        apply(
                                 env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil), null, globals)).forceAllSolutions();

            env.lookupVariable(SymbolTable2.m8108)
                .apply(env.lookupVariable(SymbolTable2.z18655).crossCons(env.lookupVariable(SymbolTable2.z18701).crossCons(env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil))), null, globals)
                .forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18359)
                   .apply(env.lookupVariable(SymbolTable2.m8360).
                          apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals).
                          crossCons(MUtils.the_sexecuting(SymbolTable2.z18385, env.lookupVariable(SymbolTable2.z18361).apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)).
                              apply(env.lookupVariable(SymbolTable2.z18655).crossCons(Compound.nil), null, globals).
                              crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Matches an m8640 form and passes its operand list to BindItemPair.
        /// </summary>
        public Flowable
            MatchItemPair(Sexp exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null)
                return BindItemPair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Needs exactly two operands: (m8640 k v) binds m8066 to k and m8374 to v, while (m8640 k)
        /// or (m8640 k v w) yields an empty stream. Each exp = exp.cdr steps on to the next
        /// operand.
        /// </summary>
        public Flowable
            BindItemPair(Compound exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                   cframe.addBinding(new Binding(SymbolTable2.m8066, exp.car));
                exp = exp.cdr;
                cframe =
                   cframe.addBinding(new Binding(SymbolTable2.m8374, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Unlike the key and text, the value is read from the head of m8740 rather than from
        /// z18361(m8378). For example, if that head is (m8640 k v) the value is v; otherwise the
        /// value is the whole of m8740.
        /// </summary>
        public Flowable
            ComputeItemValue(Environment env,
                   Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil; /*loc:0*/

            keywo = env.lookupVariable(SymbolTable2.m8740).getHead();
            if ((left_result = MatchItemValuePair(keywo,
                                     cframe,
                                     env,
                                     globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.m8374);
            }
            else
            {
                left_result = PairFrame.nil;
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.m8740);
            }
        }

        public Flowable MatchItemValuePair(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null)
                return BindItemValuePair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable
            BindItemValuePair(Compound exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                   cframe.addBinding(
                   new Binding(SymbolTable2.m8066, exp.car));
                exp = exp.cdr;
                cframe =
                   cframe.addBinding(
                   new Binding(SymbolTable2.m8374, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// With a two-operand m8640 head, the result is the m8374 binding, which is the second
        /// operand. Otherwise z18361(m8378) is computed again and returned whole, not just its
        /// head.
        /// </summary>
        public Flowable
            ComputeItemKey(Environment env,
                   Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil; /*loc:0*/

            keywo = env.lookupVariable(SymbolTable2.z18361)
                       .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                       .getHead();
            if ((left_result = MatchItemKeyPair(keywo,
                                     cframe,
                                     env,
                                     globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.m8374);
            }
            else
            {
                left_result = PairFrame.nil;
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.z18361)
                          .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals);
            }
        }

        public Flowable
            MatchItemKeyPair(Sexp exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null)
                return BindItemKeyPair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable
            BindItemKeyPair(Compound exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                   cframe.addBinding(
                   new Binding(SymbolTable2.m8066, exp.car));
                exp = exp.cdr;
                cframe =
                   cframe.addBinding(
                   new Binding(SymbolTable2.m8374, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// z18687 holds the m8210 result of m8680. It must be defined before the loop starts,
        /// because NextField and ComputeFieldValue read it on every pass.
        /// </summary>
        public Flowable ProcessFields(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18687,
              MUtils.the_sexecuting(SymbolTable2.m8210,
                                            env.lookupVariable(SymbolTable2.m8680))).forceAllSolutions(); /* loc:0 */

            return BeginFieldLoop(env, globals);
        }

        /// <summary>
        /// Sets up the loop the same way as BeginItemLoop: m8378 from z18085() and m7916 from the
        /// (m8210 m8194) result of z18675, both in a child Environment.
        /// </summary>
        public Flowable BeginFieldLoop(Environment env, Globals globals)
        {
            env = new Environment(env);
            env.defineVariable(SymbolTable2.m8378,
                               env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil, null, globals)).forceAllSolutions(); /* loc:0 */
            
            env.defineVariable(SymbolTable2.m7916,
                               MUtils.theexecuting(new
                                                   Compound(SymbolTable2.m8210,
                                                            new
                                                            Compound(SymbolTable2.m8194, Compound.nil)),
                                                   
                                                   env.lookupVariable(SymbolTable2.z18675)).apply(Compound.nil, null, globals)).forceAllSolutions(); /* loc:1 */
            return RunFieldLoop(env, globals);
        }

        /// <summary>
        /// Forces the guarded field loop in a child Environment and always returns nil, whatever
        /// the loop produced.
        /// </summary>
        public Flowable RunFieldLoop(Environment env, Globals globals)
        {
            env = new Environment(env);
            GuardFieldLoop(env, globals).forceAllSolutions();
            return Compound.nil;
        }

        /// <summary>
        /// Only an exception of quoted type m8694 ends the field loop, and its contents become the
        /// result. Other user exceptions are rethrown.
        /// </summary>
        public Flowable
            HandleFieldLoopException(UserThrownKablokException c,
                  Environment env,
                  Globals globals)
        {
            if (MatchFieldLoopBreak(c.type, PairFrame.nil, env, globals)
                == KStream.theEmptyStream)
                throw c;
            return c.getContents();
        }

        /// <summary>
        /// Longer result streams keep their head and defer the tail to call case 0, so each later
        /// element is pulled under the same exit handling.
        /// </summary>
        public Flowable
            InterleaveFieldLoopResult(Flowable result,
                  Environment env,
                  Globals globals)
        {
            if (result == KStream.theEmptyStream ||
                result.isSingletonStream()) return result;
            Sexp head = result.getHead();
            return head.interleave(
              new GenericPromise(this, 0, result, env, globals));
        }

        /// <summary>
        /// A caught exit returns the handler's value; a normal finish has its result passed on to
        /// InterleaveFieldLoopResult.
        /// </summary>
        public Flowable GuardFieldLoop(Environment env, Globals globals)
        {
            Flowable r = null;
            Flowable ucexc = null;
            try
            {
                r = IterateFields(env, globals);
            }
            catch (UserThrownKablokException c)
            {
                ucexc = HandleFieldLoopException(c, env, globals);
            }
            if (ucexc == null)
                ucexc = InterleaveFieldLoopResult(r, env, globals);
            return ucexc;
        }

        /// <summary>
        /// Uses the same equalp test against a quoted m8694 as MatchItemLoopBreak.
        /// </summary>
        public Flowable
            MatchFieldLoopBreak(Sexp exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            Flowable out_frame = null;
            if (!exp.equalp(new QuotedAtom(SymbolTable2.m8694)))
                return KStream.theEmptyStream;
            else
            {
                out_frame = cframe;
                return out_frame;
            }
        }

        /// <summary>
        /// again is never cleared, so the loop ends only through an exception thrown inside it.
        /// Each pass applies z18719 to (m7916), turns the result into TRUE or FALSE (474/473), and
        /// then applies m8696 to no arguments or advances by NextField (476/475).
        /// </summary>
        public Flowable IterateFields(Environment env, Globals globals)
        {
            bool again = true;
            while (again)
                env.lookupVariable(SymbolTable2.z18719).apply(
                env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals).
                flatmap(new ifinternalfunction(474, 473, this, env, globals)).
                flatmap(new ifinternalfunction(476, 475, this, env, globals)).
                forceAllSolutions(); /* loc:0 */
            return Globals.TRUE;
        }

        /// <summary>
        /// Advances the same way as NextItem: the element is read from m7916 before m7916 is
        /// replaced. The m8718 result of z18687 is then tested on (m8360(m8378)), and labels
        /// 472/471 either build a full entry or push m8378 itself onto z18685.
        /// </summary>
        public Flowable NextField(Environment env, Globals globals)
        {
            env = new Environment(env);
            env.setVariable(SymbolTable2.m8378,
                            env.lookupVariable(SymbolTable2.m8698).apply(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals)).forceAllSolutions(); /* loc:2 */

            env.setVariable(SymbolTable2.m7916,
                            env.lookupVariable(SymbolTable2.z18699).apply(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil), null, globals)).forceAllSolutions(); /* loc:3 */

            return MUtils.the_sexecuting(SymbolTable2.m8718,
                                  env.lookupVariable(SymbolTable2.z18687)).apply(
                                       env.lookupVariable(SymbolTable2.m8360).apply(
                                         env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).
                                       flatmap(
                                         new ifinternalfunction(472, 471,
                                                              this, env,
                                                              globals));
        }

        /// <summary>
        /// All three values are forced in order, because the text reads the key and value. Then
        /// z18685 becomes m8342 applied to (new text, old z18685), so each field adds one value and
        /// the earlier ones stay behind it.
        /// </summary>
        public Flowable AppendFieldEntry(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18701, ComputeFieldKey(env, globals)).forceAllSolutions(); /* loc:0 */
            env.defineVariable(SymbolTable2.m8706, ComputeFieldValue(env, globals)).forceAllSolutions(); /* loc:1 */
            env.defineVariable(SymbolTable2.z18711, ComputeFieldText(env, globals)).forceAllSolutions(); /* loc:2 */

            return env.setVariable(SymbolTable2.z18685,
                                   env.lookupVariable(SymbolTable2.m8342).apply(
                                          env.lookupVariable(SymbolTable2.z18711).crossCons(env.lookupVariable(SymbolTable2.z18685).crossCons(Compound.nil)), null, globals));
        }

        /// <summary>
        /// Chooses the layout the same way as ComputeItemText, using the head of z18361(m8378), but
        /// sends pair forms to FormatPairField and everything else to FormatPlainField.
        /// </summary>
        public Flowable ComputeFieldText(Environment env, Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil;
            keywo = env.lookupVariable(SymbolTable2.z18361).apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals).getHead();
            if ((left_result = MatchFieldPair(keywo, cframe, env, globals))
                != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)left_result.getHead());
                return FormatPairField(env, globals);
            }
            else
            {
                left_result = PairFrame.nil;
                env = env.adjoin((Frame)left_result.getHead());
                return FormatPlainField(env, globals);
            }
        }

        /// <summary>
        /// Builds the text the same way as FormatPlainItem: z18655 from the key and value, m8108 on
        /// (z18655 key value), then z18359 on (m8360(m8378), z18655).
        /// </summary>
        public Flowable FormatPlainField(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18655,
                MUtils.the_sexecuting(SymbolTable2.z18151, env.lookupVariable(SymbolTable2.z18701)).
                       apply(env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.lookupVariable(SymbolTable2.m8108)
               .apply(env.lookupVariable(SymbolTable2.z18655).crossCons(env.lookupVariable(SymbolTable2.z18701).crossCons(env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil))), null, globals)
               .forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18359)
                      .apply(env.lookupVariable(SymbolTable2.m8360)
                                .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                                .crossCons(env.lookupVariable(SymbolTable2.z18655).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Differs from FormatPlainField only in the second argument to z18359, which is the z18385
        /// result of z18361(m8378), applied to (z18655).
        /// </summary>
        public Flowable FormatPairField(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.z18655,
                MUtils.the_sexecuting(SymbolTable2.z18151, env.lookupVariable(SymbolTable2.z18701)).
                       apply(env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            env.lookupVariable(SymbolTable2.m8108)
               .apply(env.lookupVariable(SymbolTable2.z18655).crossCons(env.lookupVariable(SymbolTable2.z18701).crossCons(env.lookupVariable(SymbolTable2.m8706).crossCons(Compound.nil))), null, globals)
               .forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18359)
                      .apply(env.lookupVariable(SymbolTable2.m8360)
                                .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                                .crossCons(MUtils.the_sexecuting(SymbolTable2.z18385,
                                            env.lookupVariable(SymbolTable2.z18361)
                                               .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals))
                                           .apply(env.lookupVariable(SymbolTable2.z18655).crossCons(Compound.nil), null, globals)
                                           .crossCons(Compound.nil)), null, globals);
        }

        public Flowable
            MatchFieldPair(Sexp exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null)
                return BindFieldPair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Requires exactly two operands, binding the first to m8066 and the second to m8374. Any
        /// other count yields an empty stream.
        /// </summary>
        public Flowable
            BindFieldPair(Compound exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                   cframe.addBinding(new Binding(SymbolTable2.m8066, exp.car));
                exp = exp.cdr;
                cframe =
                   cframe.addBinding(new Binding(SymbolTable2.m8374, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// The lookup argument here is the m8302 result of z18687, not the element m8378, so the
        /// value depends on the object ProcessFields saved. A two-operand m8640 head gives its
        /// second operand, and any other head gives z18361 of that argument whole.
        /// </summary>
        public Flowable
            ComputeFieldValue(Environment env,
                  Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil; /*loc:0*/
            keywo = env.lookupVariable(SymbolTable2.z18361)
                       .apply(MUtils.the_sexecuting(SymbolTable2.m8302, env.lookupVariable(SymbolTable2.z18687)).
                                  crossCons(Compound.nil), null, globals)
                       .getHead();
            if ((left_result = MatchFieldValuePair(keywo,
                                     cframe,
                                     env,
                                     globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.m8374);
            }
            else
            {
                left_result = PairFrame.nil;
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.z18361)
                          .apply(MUtils.the_sexecuting(SymbolTable2.m8302, env.lookupVariable(SymbolTable2.z18687)).
                                     crossCons(Compound.nil), null, globals);
            }
        }

        public Flowable
            MatchFieldValuePair(Sexp exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null)
                return BindFieldValuePair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Follows the same two-operand rule as BindFieldPair: (m8640 k v) binds m8066 to k and
        /// m8374 to v.
        /// </summary>
        public Flowable
            BindFieldValuePair(Compound exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                  cframe.addBinding(
                  new Binding(SymbolTable2.m8066, exp.car));
                exp = exp.cdr;
                cframe =
                  cframe.addBinding(
                  new Binding(SymbolTable2.m8374, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Follows the same rule as ComputeItemKey: a pair head gives its m8374 operand, and
        /// otherwise z18361(m8378) is recomputed and returned whole.
        /// </summary>
        public Flowable
            ComputeFieldKey(Environment env,
                   Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil; /*loc:0*/

            keywo = env.lookupVariable(SymbolTable2.z18361)
                       .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals)
                       .getHead();
            if ((left_result = MatchFieldKeyPair(keywo,
                                     cframe,
                                     env,
                                     globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.m8374);
            }
            else
            {
                left_result = PairFrame.nil;
                env = env.adjoin((Frame)left_result.getHead());
                return env.lookupVariable(SymbolTable2.z18361)
                          .apply(env.lookupVariable(SymbolTable2.m8378).crossCons(Compound.nil), null, globals);
            }
        }

        public Flowable
            MatchFieldKeyPair(Sexp exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8640)) != null)
                return BindFieldKeyPair(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable
            BindFieldKeyPair(Compound exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe =
                  cframe.addBinding(
                  new Binding(SymbolTable2.m8066, exp.car));
                exp = exp.cdr;
                cframe =
                  cframe.addBinding(
                  new Binding(SymbolTable2.m8374, exp.car));
                exp = exp.cdr;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Tests the z18207 result of z17997 for an m8502 head with no operands, which is the same
        /// test on the same value that TestNameOperandEmpty makes. BuildType uses both tests to
        /// fill m8680 and z18675.
        /// </summary>
        public Flowable
            TestValueOperandEmpty(Environment env,
                  Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil;
            keywo = MUtils.the_sexecuting(SymbolTable2.z18207, env.lookupVariable(SymbolTable2.z17997))
                       .getHead();
            if ((left_result = MatchValueOperandEmpty(keywo,
                                     cframe,
                                     env,
                                     globals)) != KStream.theEmptyStream)
                return Globals.TRUE;
            else
            {
                cframe = PairFrame.nil;
                return Globals.FALSE;
            }
        }

        public Flowable
            MatchValueOperandEmpty(Sexp exp,
                  Frame cframe,
                  Environment env,
                  Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8502)) != null)
                return CheckValueOperandArgs(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable
            CheckValueOperandArgs(Compound exp,
                   Frame cframe,
                   Environment env,
                   Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Makes the same test as TestValueOperandEmpty; its TRUE or FALSE goes to BuildType's
        /// 468/467 branch to set z18675.
        /// </summary>
        public Flowable
            TestNameOperandEmpty(Environment env,
                   Globals globals)
        {
            Sexp keywo = null;
            Flowable left_result = null;
            Frame cframe = PairFrame.nil;
            keywo = MUtils.the_sexecuting(SymbolTable2.z18207,
                env.lookupVariable(SymbolTable2.z17997)).getHead();
            if ((left_result = MatchNameOperandEmpty(keywo, cframe,
                                      env, globals)) != KStream.theEmptyStream)
                return Globals.TRUE;
            else
            {
                cframe = PairFrame.nil;
                return Globals.FALSE;
            }
        }

        public Flowable
            MatchNameOperandEmpty(Sexp exp, Frame cframe, Environment env,
                   Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m8502)) != null)
                return CheckNameOperandArgs(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable
            CheckNameOperandArgs(Compound exp,
                  Frame cframe,
                  Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// The typed clause accepts exactly one argument, and only if AMHelper.isType with z17993
        /// accepts it; z18109 is then bound to that argument. Args (a b) or () fail before any type
        /// check.
        /// </summary>
        public Flowable MatchTypedArgument(Compound exp,
                               Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals))
                    cframe =
                          cframe.addBinding(new Binding(SymbolTable2.z18109, exp.car));
                else
                    return KStream.theEmptyStream;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Only z18109 comes from the match frame; z17997 is looked up through the surrounding
        /// environment. z17919 is applied to (z17997 z18109), and the m8148 result of that is
        /// called with no arguments.
        /// </summary>
        public Flowable ApplyTyped(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(SymbolTable2.m8148,
                                         env.lookupVariable(SymbolTable2.z17919).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals)).apply(
                    Compound.nil, null, globals);
        }

        /// <summary>
        /// Runs the no-argument clause body, which applies m7926 to the one-element list (z17997).
        /// </summary>
        public Flowable ApplyDefault(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.m7926).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Serves as the continuation entry for the GenericInternalFunction and GenericPromise
        /// objects made in this class. label is the number given at construction, state holds the
        /// remaining constructor arguments in order, and arg is the value flowing in, often a
        /// Frame. Changing a state layout here requires the matching constructor call to change
        /// too.
        /// </summary>
        public override
                        Flowable call(int label, object[] state,
                                      Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                // Cases 0 and 1 pull the next part of a loop result under the same exit handling
                // as GuardFieldLoop and GuardItemLoop, then interleave again. The guard therefore
                // covers every element of a lazy stream, not just the first.
                case 0:
                    {
                        Flowable tailresult = null;
                        Flowable ucexc = null;
                        try
                        {
                            tailresult =
                                ((Flowable)state[0]).tail();
                        }
                        catch (UserThrownKablokException c)
                        {
                            ucexc = HandleFieldLoopException(c, (Environment)state[1], (Globals)state[2]);
                        }
                        if (ucexc == null)
                            ucexc = InterleaveFieldLoopResult(tailresult, (Environment)state[1], (Globals)state[2]);
                        result = ucexc;
                    }
                    break;
                case 1:
                    {
                        Flowable tailresult = null;
                        Flowable ucexc = null;
                        try
                        {
                            tailresult =
                                ((Flowable)state[0]).tail();
                        }
                        catch (UserThrownKablokException c)
                        {
                            ucexc = HandleItemLoopException(c, (Environment)state[1], (Globals)state[2]);
                        }
                        if (ucexc == null)
                            ucexc = InterleaveItemLoopResult(tailresult, (Environment)state[1], (Globals)state[2]);
                        result = ucexc;
                    }
                    break;
                // Cases 2 and 3 receive the TRUE or FALSE from an operand test as arg, with state
                // holding the environment and globals.
                case 2:
                    result = ResolveWhenSecondEmpty(arg, (Environment)state[0], (Globals)state[1]);
                    break;
                case 3:
                    result = ResolveWhenFirstEmpty(arg, (Environment)state[0], (Globals)state[1]);
                    break;
                // Case 4 is the deferred second alternative of MatchTypeAlternatives. Its state
                // carries the expression, the saved frame, the environment and globals, in that
                // order.
                case 4:
                    result = MatchTypeSecondAlternative(
                       (Sexp)state[0],
                       (Frame)state[1],
                       (Environment)state[2],
                       (Globals)state[3]);
                    break;
                case 5:
                    result = BindTypeValue(
                        (Sexp)state[0],
                        (Frame)arg,
                        (Environment)state[1],
                        (Globals)state[2]);
                    break;
                // Cases 6 and 10 run the type and entry bodies for each match frame when apply is
                // asked for all solutions. The head of the frame is adjoined to the inherited env
                // and stored in InternalFunction.addjoinresult before use.
                case 6:
                    InternalFunction.addjoinresult =
                      env.adjoin((Frame)arg.getHead());
                    result = ResolveType(InternalFunction.addjoinresult,
                                      (Globals)state[0]);
                    break;
                // Case 7 filters multi-valued guards from ApplyEntryGuard: state[0] is the frame,
                // and it is kept once for each value that is not FALSE.
                case 7:
                    if (arg != Globals.FALSE)
                        result = (Flowable)state[0];
                    else
                        return KStream.theEmptyStream;
                    break;
                // Cases 8 and 9 continue the entry match: arg is the frame so far, and state[0] is
                // the rest of the operands (case 8) or the whole argument (case 9).
                case 8:
                    result = CheckEntryRest(
                            (Compound)state[0],
                            (Frame)arg,
                            (Environment)state[1],
                            (Globals)state[2]);
                    break;
                case 9:
                    result = BindEntryValue(
                      (Sexp)state[0],
                      (Frame)arg,
                      (Environment)state[1],
                      (Globals)state[2]);
                    break;
                case 10:
                    InternalFunction.addjoinresult =
                      env.adjoin((Frame)arg.getHead());
                    result = BuildEntry(InternalFunction.addjoinresult,
                                      (Globals)state[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Selects which clause apply runs: 3 for entry, 2 for type, 1 for typed and 0 for the
        /// no-argument clause.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Only env is passed on to the base class, and the clause id is kept in this class.
        /// </summary>
        public ClauseClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

        /// <summary>
        /// Each clause matches args into a frame, or into theEmptyStream on failure. When exp is
        /// SymbolTable2.m7956, the type and entry clauses flatmap over every match frame (call
        /// cases 6 and 10). Otherwise only the first frame is used and the body runs at once.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable left_result = null;
            switch (closureid)
            {
                case 3:
                    left_result =
                        MatchEntryArguments(args,
                              env,
                              globals);
                    // The else belongs to the inner if, so it runs only after a successful match.
                    if (left_result != KStream.theEmptyStream)
                        if (exp != SymbolTable2.m7956)
                            result =
                                BuildEntry(
                                  env
                                    .adjoin((Frame)left_result.getHead()),
                                  globals);
                        else
                            result =
                                left_result.
                                    flatmap(
                                        new GenericInternalFunction(
                                            this, 10, globals));
                    break;
                case 2:
                    left_result =
                        MatchTypeArguments(args,
                               env,
                               globals);
                    if (left_result != KStream.theEmptyStream)
                        if (exp != SymbolTable2.m7956)
                            result =
                                ResolveType(
                                  env
                                    .adjoin((Frame)left_result.getHead()),
                                  globals);
                        else
                            result =
                                left_result.
                                    flatmap(
                                        new GenericInternalFunction(
                                            this, 6, globals));
                    break;
                // The typed clause runs its body at once on the first frame, whatever exp is, so
                // long as the match succeeded.
                case 1:
                    left_result =
                        MatchTypedArgument(args,
                               env,
                               globals);
                    if (left_result != KStream.theEmptyStream)
                        result =
                            ApplyTyped(
                              env
                               .adjoin((Frame)left_result.getHead()),
                              globals);
                    break;
                // Matches only an empty argument list, using an empty frame; any argument makes
                // the clause fail.
                case 0:
                    if (args == Compound.nil)
                    {
                        left_result = PairFrame.nil;
                        result =
                            ApplyDefault(
                               env
                                .adjoin((Frame)left_result.getHead()),
                               globals);
                    }
                    else
                        left_result =
                           KStream.theEmptyStream;
                    break;
            }
            // On failure, an exp equal to m7956 gives an empty stream, a SymbolAtom exp is
            // returned as the result, and any other exp raises OutOfTheLanguageException. A
            // closureid outside 0 to 3 leaves left_result null, so this block is skipped and null
            // is returned.
            if (left_result == KStream.theEmptyStream)
            {
                if (exp == SymbolTable2.m7956)
                    result = KStream.theEmptyStream;
                else
                {
                    if (exp is SymbolAtom)
                        result = exp;
                    else
                        throw new OutOfTheLanguageException(exp);
                }
            }
            return result;
        }
    }
}
