/*
 * Runs one of four pattern-and-action rules, chosen by closureid, as a closure over its
 * environment. apply runs that rule's matcher over the argument list, then adjoins a resulting
 * frame to the environment and runs the rule's action there. Matchers return Streams of Frames,
 * with a Frame returned directly as a Stream, and return KStream.theEmptyStream for no match. Lazy
 * steps are wrapped in GenericInternalFunction and GenericPromise objects that carry a label and a
 * state array and later call back into call, where the label picks the continuation. Actions read
 * their inputs from the adjoined environment, chiefly the argument that matching bound to z12761.
 */
using Stream = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using E = Zenletia.Kablok.Runtime.utils.EngineLookup;
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using MatcherUtils = Zenletia.Kablok.Runtime.matcher.MUtils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.collections;
using Zenletia.Kablok.Runtime.evaluator.streams;
namespace PHPTyper.Closures6
{
    [Serializable]
    public class DispatchClosure : ClosureAtom
    {
        /// <summary>
        /// Selects the rule apply runs, 0 to 3; any other value matches no case, so apply returns
        /// null.
        /// </summary>
        private int closureid = 0;

        public DispatchClosure(int cid, Environment env, Globals globals)
        : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Only the head frame of the match reaches the action, except in rules 3 and 2 when exp is
        /// z12789, where every frame is fed to the action through flatmap. With no frame, z12789
        /// gives the empty stream, a SymbolAtom exp is returned as itself, and anything else raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override Stream apply(Compound args, Stream exp, Globals globals)
        {
            Stream ret = null;
            Stream arg = null;
            switch (closureid)
            {
            // Rule 3 needs one argument that is not a single-operand z12627 form and that passes
            // the guard in ContinueAfterMatch; label 4 runs ExecuteWithoutArgs for each frame.
            case 3:
                arg =
                //Evaluate the antecedent
                MatchSingleArgument(args, env, globals);
                //Determine if there was a match
                if (arg != KStream.theEmptyStream)
                {
                    //Evaluate the action part
                    if(exp != KnownSymbols.z12789)
                    ret =
                    ExecuteWithoutArgs(env.adjoin(arg.getHead()), globals);
                    else
                    ret = arg.flatmap(new GenericInternalFunction(this, 4, new object[]{globals}));
                }

                break;
            // Rule 2 matches one argument as a z12617 or z12621 form and may produce several
            // frames; label 2 runs EvaluateDefinition for each of them.
            case 2:
                arg =
                //Evaluate the antecedent
                MatchOneArgument(args, env, globals);
                //Determine if there was a match
                if (arg != KStream.theEmptyStream)
                {
                    //Evaluate the action part
                    if(exp != KnownSymbols.z12789)
                    ret =
                    EvaluateDefinition(env.adjoin(arg.getHead()), globals);
                    else
                    ret = arg.flatmap(new GenericInternalFunction(this, 2, new object[]{globals}));
                }

                break;
            // Rules 1 and 0 use matchers with identical checks, so an argument that matches one
            // also matches the other; whatever exp is, they use only the head frame.
            case 1:
                arg =
                //Evaluate the antecedent
                MatchTypedArgument(args, env, globals);
                //Determine if there was a match
                if (arg != KStream.theEmptyStream)
                {
                    //Evaluate the action part
                    ret =
                    ApplyDerivedProcedure(env.adjoin(arg.getHead()), globals);
                }

                break;
            case 0:
                arg =
                //Evaluate the antecedent
                MatchTypedArgumentFallback(args, env, globals);
                //Determine if there was a match
                if (arg != KStream.theEmptyStream)
                {
                    //Evaluate the action part
                    ret =
                    EvaluateDefinitionChain(env.adjoin(arg.getHead()), globals);
                }

                break;
            }

            // ret is still null here whenever arg is the empty stream, because it is only set
            // after a successful match.
            if(arg == KStream.theEmptyStream)
            if (exp == KnownSymbols.z12789)
            ret = KStream.theEmptyStream;
            else if (exp is SymbolAtom)
            //Literal rule.
            //Matches itself.
            ret = exp;
            else throw new OutOfTheLanguageException(exp);

            return ret;
        }

        /// <summary>
        /// Continuation entry for the callback objects built in this class; each label's casts
        /// assume the exact state array layout created where that label is used.
        /// </summary>
        public override Stream call(int label, object[] state, Sexp arg)
        {
            Stream ret = null;
            switch (label)
            {
            case 0:
                // Promise from InterleaveWithPromise; state holds exp, the starting frame, env and
                // globals.
                ret = MatchExpression((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                break;
            case 1:
                // Flatmap step of MatchThenFlatMap: arg is one solution frame, and the whole
                // argument gets bound to z12761 in it.
                ret = BindMatchedExpression((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                break;
            case 2:
                // addjoinresult is a static field, written and read straight away, so the
                // environment passed on is the one built from this frame.
                InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                ret = EvaluateDefinition(InternalFunction.addjoinresult, (Globals)state[0]);
                break;
            case 3:
                // Guard filter from ContinueAfterMatch: each non-FALSE guard result yields the
                // saved match stream, and a FALSE result yields nothing.
                if (arg != Globals.FALSE) ret = (Stream)state[0];
                else return KStream.theEmptyStream;
                break;
            case 4:
                InternalFunction.addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                ret = ExecuteWithoutArgs(InternalFunction.addjoinresult, (Globals)state[0]);
                break;
            }
            return ret;
        }

        /// <summary>
        /// Needs exactly one argument: an empty list, or a list such as (a b) whose cdr is not nil,
        /// returns the empty stream.
        /// </summary>
        public Stream MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            return ContinueAfterMatch(
                MatchAndBind(exp.car, cframe, env, globals),
                env, 
                globals);
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// The match result is a Frame from MatchAndBind, cast back to extend env. The guard
        /// decides: no results means no match; a single non-FALSE result keeps the frame; several
        /// results go through label 3, so the frame is returned once per non-FALSE result.
        /// </summary>
        public Stream ContinueAfterMatch(Stream matchresult, Environment env, Globals globals)
        {
            if ( matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
            else
            {
            Stream result = null;
            result = 
            ApplyToEmptyArgs(env.adjoin((Frame)matchresult), globals);

            if(result == KStream.theEmptyStream) result = KStream.theEmptyStream;
            else if(result.isSingletonStream())
            {
                if(result != Globals.FALSE)
                result = matchresult;
                else result = KStream.theEmptyStream;
            }
            else
            result = result.flatmap(new GenericInternalFunction(this, 3, new object[]{matchresult}));
            return result;
            }
        }

        /// <summary>
        /// Calls the procedure bound to z12713 with a one-element list holding the value of z12761,
        /// which MatchAndBind set to the argument.
        /// </summary>
        public Stream ApplyToEmptyArgs(Environment env, Globals globals)
        {
            return (env.lookupVariable(KnownSymbols.z12713)).
            apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// This is a negative match: the argument is accepted only when MatchFunctorExpression
        /// fails, meaning it is not a z12627 form with exactly one operand. It is then bound to
        /// z12761.
        /// </summary>
        public Stream MatchAndBind(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if(MatchFunctorExpression(exp, cframe, env, globals) != KStream.theEmptyStream) return KStream.theEmptyStream;
            else {
            cframe = cframe.addBinding(new Binding
            (KnownSymbols.z12761, exp));
            return cframe;
            }
        }

        public Stream MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // A null result from wfeFunctorCheckExpression counts as no match; otherwise the cdr
            // after the functor must hold exactly one element.
            exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627);
            return exp == null ? KStream.theEmptyStream : RequireSingleElement(((Compound)exp).cdr, cframe, env, globals);
        }

        /// <summary>
        /// Only the length is checked and the frame comes back unchanged: (x) passes, while () and
        /// (x y) fail.
        /// </summary>
        public Stream RequireSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
            return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Calls what MatcherUtils.the_sexecuting returns for m2756 and the value of m2644, passing
        /// a one-element list that holds the matched argument from z12761.
        /// </summary>
        public Stream ExecuteWithoutArgs(Environment env, Globals globals)
        {
            return MatcherUtils.the_sexecuting(
            KnownSymbols.m2756, env.lookupVariable(KnownSymbols.m2644)).
            apply(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil), null, globals);
        }

        public Stream MatchOneArgument(Compound exp, Environment env, Globals globals)
        {
        Frame frame = PairFrame.nil;
        // Same one-argument rule as MatchSingleArgument, but here the argument can produce several
        // frames.
        if (exp != Compound.nil && exp.cdr == Compound.nil)
        return MatchThenFlatMap(
            exp.car, 
            frame, env, 
            globals);
        else return KStream.theEmptyStream;}

        public Stream MatchThenFlatMap(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Stream stream = null;
            // After InterleaveWithPromise supplies the alternatives, label 1 binds z12761 to the
            // whole argument in each, so the action finds it whichever form matched.
            stream = InterleaveWithPromise(exp, cframe, env, globals);
            return stream.flatmap(new GenericInternalFunction(this, 1, new object[]{exp, env, globals}));
        }

        public Stream BindMatchedExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        cframe = cframe.addBinding(new Binding
        (KnownSymbols.z12761, exp));
        return cframe;}

        public Stream InterleaveWithPromise(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        //Promise expression evaluation
        Frame closureiand = cframe;
        Stream htmp2 = null;
        // The z12617 match is computed now, and the z12621 match is deferred behind a label-0
        // promise that starts from the same original frame; interleave merges the two solution
        // streams.
        htmp2 = MatchLeadingFunctor(exp, cframe, env, globals);
        return htmp2.interleave(
        new GenericPromise(this, 0, new object[]{exp, closureiand, env, globals}));}

        /// <summary>
        /// Body of the label-0 promise; it adds nothing beyond MatchSecondFunctor.
        /// </summary>
        public Stream MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        Stream stream = null;
        stream = MatchSecondFunctor(exp, cframe, env, globals);
        return stream;}

        public Stream MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Same pattern as MatchLeadingFunctor, but for the z12621 functor; any number of
            // operands is accepted.
            exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621);
            return exp == null ? KStream.theEmptyStream : MatchSegmentTail(((Compound)exp).cdr, cframe, env, globals);
        }

        public Stream MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSegment(exp, exp, cframe, env, globals);
        }

        public Stream BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
        // Binds m2614 to a SegmentAtom over every operand after the functor, ending at
        // Compound.nil.
        cframe = cframe.addBinding(new Binding
        (KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));

        return cframe;
        }

        public Stream MatchLeadingFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            // There is no length check: every operand after a z12617 functor, even none, goes into
            // the segment bound to m2614.
            exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617);
            return exp == null ? KStream.theEmptyStream : MatchLeadingSegment(((Compound)exp).cdr, cframe, env, globals);
        }

        public Stream MatchLeadingSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindLeadingSegment(exp, exp, cframe, env, globals);
        }

        public Stream BindLeadingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe.addBinding(new Binding
            (KnownSymbols.m2614, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// Each call is forced with forceAllSolutions before the next step reads the environment.
        /// m2772 is defined first, from applying what the_sexecuting returns for m2766 and the
        /// z12761 value to a list holding the m2644 value. The m2760 procedure then gets (m2772
        /// value, z12761 value), and the m2772 value is returned, so the definition must come
        /// before both later lookups.
        /// </summary>
        public Stream EvaluateDefinition(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable
            (KnownSymbols.m2772, 
            MatcherUtils.the_sexecuting(
                KnownSymbols.m2766,
                env.lookupVariable(KnownSymbols.z12761)).
                apply(
                    env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),
                    null, globals))).forceAllSolutions();
            (env.lookupVariable(KnownSymbols.m2760)).apply
            (env.lookupVariable(KnownSymbols.m2772).
                crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2772);
        }

        public Stream MatchTypedArgument(Compound exp, Environment env, Globals globals)
        {
            // Accepts exactly one argument for which AMHelper.isType with z12765 holds, and binds
            // it to z12761; a wrong count or a failed check gives the empty stream.
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
            if(AMHelper.isType
            (KnownSymbols.z12765,
            exp.car, env, globals))
            frame = frame.addBinding(new Binding(KnownSymbols.z12761, exp.car));
            else return KStream.theEmptyStream;
            return frame;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Calls the z12617 procedure on (m2644 value, z12761 value), then calls with no arguments
        /// what the_sexecuting returns for m2678 and that result. Unlike the definition actions,
        /// nothing here is forced.
        /// </summary>
        public Stream ApplyDerivedProcedure(Environment env, Globals globals)
        {
            return  MatcherUtils.the_sexecuting(
            				KnownSymbols.m2678,
            				env.lookupVariable(KnownSymbols.z12617).
            					apply(env.lookupVariable(KnownSymbols.m2644).
            					crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals)).apply(Compound.nil, null, globals);
        }

        public Stream MatchTypedArgumentFallback(Compound exp, Environment env, Globals globals)
        {
            // Checks and binds exactly as MatchTypedArgument does.
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
            if(AMHelper.isType
            (KnownSymbols.z12765,
            exp.car, env, globals))
            frame = frame.addBinding(new Binding(KnownSymbols.z12761, exp.car));
            else return KStream.theEmptyStream;
            return frame;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Defines m2758 first, since every later step looks it up, as the result of calling the
        /// z12759 procedure with no arguments. Next, what the_sexecuting returns for z12681 and
        /// m2758 gets the m2650 value. Then the m2760 procedure gets (m2758 value, z12761 value).
        /// Last, the z12693 result for m2758 gets the no-argument call of the m2690 result for
        /// z12761. Every step is forced, and the m2758 value is returned.
        /// </summary>
        public Stream EvaluateDefinitionChain(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(KnownSymbols.m2758, env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil, null, globals))).forceAllSolutions();
            (MatcherUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).
                        apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            (env.lookupVariable(KnownSymbols.m2760)).apply
            (env.lookupVariable(KnownSymbols.m2758).
                crossCons(env.lookupVariable(KnownSymbols.z12761).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            (MatcherUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758))).apply(
                MatcherUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(
                    Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.m2758);
        }

    }
}
