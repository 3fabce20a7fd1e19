/*
 * Implements a closure whose integer id selects one of five pattern-driven rules. Ids 1 to 4 each
 * take exactly one argument, match it against a functor symbol, bind its parts into a fresh frame
 * and build a result from those bindings; id 0 takes no arguments and defines two environment
 * variables. apply runs the Parse, Match and Bind chain to get a frame stream, then either builds
 * from the first frame or, when exp is m326, flatmaps every frame through GenericInternalFunction,
 * which calls back into call with a label. DefineRuleVariables creates closures 1 and 2 over its
 * environment, and BuildConjunctionGoal creates closure 4, so the rules reach one another through
 * captured environments.
 */
using System;
namespace Zenletia.PHPCA.Closures3
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;
    /// <summary>
    /// Each instance keeps the environment passed to the base constructor, read as env, and the
    /// rule id. A failed match is signalled by returning KStream.theEmptyStream rather than null,
    /// and every Parse, Match and Bind step tests for that exact value.
    /// </summary>
    [System.Serializable]
    public class RuleClosure3 : ClosureAtom
    {
        /// <summary>
        /// Callback used by GenericInternalFunction when apply flatmaps a frame stream. The head of
        /// arg is one matching frame, state[0] holds the Globals captured in apply, and label picks
        /// the builder. Labels are numbered differently from closureid: label 0 runs rule 1, 1 runs
        /// rule 2, 2 runs rule 4 and 3 runs rule 3. A label outside 0 to 3 returns null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable s2 = null;
            switch (label)
            {
                case 0:
                    {
                        // The extended environment is first stored in the static
                        // InternalFunction.addjoinresult, so each call overwrites whatever the
                        // previous call left there, whichever closure made it.
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        s2 = ResolveCoreVariable(InternalFunction.addjoinresult, (Globals)state[0]);
                        break;
                    }
                case 1:
                    {
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        s2 = BuildRelationGoal(InternalFunction.addjoinresult, (Globals)state[0]);
                        break;
                    }
                case 2:
                    {
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        s2 = BuildFiveFieldGoal(InternalFunction.addjoinresult, (Globals)state[0]);
                        break;
                    }
                case 3:
                    {
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        s2 = BuildConjunctionGoal(InternalFunction.addjoinresult, (Globals)state[0]);
                        break;
                    }
            }
            return s2;
        }

        /// <summary>
        /// Selects the switch branch in apply; it is set only by the constructor.
        /// </summary>
        private int closureid = 0;

        public RuleClosure3(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// exp is both a mode flag and a fallback. When it is the same object as SymbolTable3.m326,
        /// every matching frame is expanded through flatmap; otherwise only the head frame of the
        /// stream is used. For example, closure 2 given one z1239 term whose second argument is a
        /// five-element segment gets one frame, and with exp not m326 it runs BuildRelationGoal
        /// once against env extended by that frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable s1 = null;
            Flowable s2 = null;
            switch (closureid)
            {
                case 4:
                    s2 = ParseWrappedArgument(args, env, globals);
                    // The flatmap path passes globals as state[0], which call casts back; label 2
                    // here matches rule 4.
                    if (s2 != KStream.theEmptyStream)
                        if (exp != SymbolTable3.m326)
                            s1 = BuildFiveFieldGoal(env.adjoin((Frame)s2.getHead()), globals);
                        else
                            s1 = s2.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
                    break;
                case 2:
                    s2 = ParseUnaryArgument(args, env, globals);
                    if (s2 != KStream.theEmptyStream)
                        if (exp != SymbolTable3.m326)
                            s1 = BuildRelationGoal(env.adjoin((Frame)s2.getHead()), globals);
                        else
                            s1 = s2.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
                    break;
                case 1:
                    s2 = ParseAlternativeArgument(args, env, globals);
                    if (s2 != KStream.theEmptyStream)
                        if (exp != SymbolTable3.m326)
                            s1 = ResolveCoreVariable(env.adjoin((Frame)s2.getHead()), globals);
                        else
                            s1 = s2.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
                    break;
                case 3:
                    s2 = ParseSingleArgument(args, env, globals);
                    if (s2 != KStream.theEmptyStream)
                        if (exp != SymbolTable3.m326)
                            s1 = BuildConjunctionGoal(env.adjoin((Frame)s2.getHead()), globals);
                        else
                            s1 = s2.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
                    break;
                case 0:
                    // Rule 0 accepts only an empty argument list and ignores the m326 check: it
                    // always calls DefineRuleVariables once, with env extended by the head of
                    // PairFrame.nil.
                    if (args == Compound.nil)
                    {
                        s2 = PairFrame.nil;
                        s1 = DefineRuleVariables(env.adjoin((Frame)s2.getHead()), globals);
                    }
                    else
                        s2 = KStream.theEmptyStream;
                    break;
            }
            // No match was found. With exp equal to m326 the result is the empty stream, so a
            // flatmap contributes nothing; a symbol passed as exp is returned as the default
            // value; any other exp raises OutOfTheLanguageException.
            if (s2 == KStream.theEmptyStream)
                if (exp == SymbolTable3.m326)
                    s1 = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    s1 = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return s1;
        }

        /// <summary>
        /// Accepts only a one-element argument list. For example, (t) goes on to match t, while ()
        /// or (t u) give the empty stream.
        /// </summary>
        public Flowable ParseSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame fr2 = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchSingleArgument(exp.car, fr2, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// A non-null result from wfeFunctorCheckExpression counts as a match against functor z1229
        /// and is cast to Compound; its cdr, the arguments after the functor, goes to
        /// BindPairArguments.
        /// </summary>
        public Flowable MatchSingleArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable3.z1229)) != null)
                return BindPairArguments(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Requires exactly two arguments and binds them in order to m348 and m370, the frame that
        /// BuildConjunctionGoal reads. Any other count fails. addBinding's returned frame is kept
        /// each time, so the result carries both bindings.
        /// </summary>
        public Flowable BindPairArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.m348, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m370, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 3 builds one flat list for the function bound to m156. The list holds m348's value,
        /// resource string z1349, the m158 result, then eight resource strings each followed by
        /// z1337's value, then BackslashChar and z1339's value. Last come the elements of m210's
        /// result spliced in by crossAppend, closed by m342 and z1339.
        /// </summary>
        public Flowable BuildConjunctionGoal(Environment env, Globals globals)
        {
            // Inside the m158 argument, m150 is called with no arguments; its result and z1149 go
            // to m160, that result and z1161 go to z1159, and z1159's result alone goes to m158.
            // m210 receives a new closure 4 over this env together with m370's value.
            return env.lookupVariable(SymbolTable3.m156).apply(env.lookupVariable(SymbolTable3.m348).crossCons(((Sexp)ResourceStrings.z1349).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.z1159).apply(env.lookupVariable(SymbolTable3.m160).apply(env.lookupVariable(SymbolTable3.m150).apply((Compound) Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolTable3.z1149).crossCons((Compound) Compound.nil)), null, globals).crossCons(((Sexp)ResourceStrings.z1161).crossCons((Compound) Compound.nil)), null, globals).crossCons((Compound) Compound.nil), null, globals).crossCons(((Sexp)ResourceStrings.m350).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.z1351).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.m352).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.z1353).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.m354).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.z1355).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.m356).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.z1357).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(((Sexp)ResourceStrings.BackslashChar).crossCons(env.lookupVariable(SymbolTable3.z1339).crossCons(env.lookupVariable(SymbolTable3.m210).apply(new RuleClosure3(4, env, globals).crossCons(env.lookupVariable(SymbolTable3.m370).crossCons((Compound) Compound.nil)), null, globals).crossAppend(env.lookupVariable(SymbolTable3.m342).crossCons(env.lookupVariable(SymbolTable3.z1339).crossCons((Compound) Compound.nil)))))))))))))))))))))))), null, globals);
        }

        /// <summary>
        /// Same one-argument check as ParseSingleArgument; it leads into the four-argument z1239
        /// pattern used by rule 4.
        /// </summary>
        public Flowable ParseWrappedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame fr2 = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchWrappedArgument(exp.car, fr2, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Matches functor z1239, the same functor that rules 1 and 2 check; those rules differ by
        /// expecting two arguments, not four.
        /// </summary>
        public Flowable MatchWrappedArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable3.z1239)) != null)
                return BindFourArguments(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// The first argument is bound to m226. The second must be a SegmentAtom whose segment
        /// value has exactly five elements. The third is bound to m362 and the fourth to z1363. If
        /// the second is not a segment, or its segment has another length, the whole match fails
        /// and no partial frame is returned.
        /// </summary>
        public Flowable BindFourArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 4)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.m226, (Flowable)exp.car));
                exp = exp.cdr;
                if (exp.car is SegmentAtom)
                {
                    // The segment's elements are bound into the same frame, so BindFiveArguments
                    // returns cframe extended with five more bindings, or the empty stream.
                    var dummy = ((SegmentAtom)exp.car).segmentValue();
                    Flowable s1 = BindFiveArguments(dummy, cframe, env, globals);
                    if (s1 == KStream.theEmptyStream)
                        return KStream.theEmptyStream;
                    cframe = (Frame)s1;
                }
                else
                    return KStream.theEmptyStream;
                // Advance past the segment argument to the third one.
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m362, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1363, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds positions one to five to z1361, z1201, m198, m318 and m192. For example, a segment
        /// (a b c d e) binds m318 to d and m192 to e.
        /// </summary>
        public Flowable BindFiveArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 5)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1361, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1201, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m198, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m318, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m192, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 4 builds a flat list for m156 in which the bound values alternate with z1337's
        /// value. It starts with resource string m360 and m226 passed raw. Each of z1361, z1201,
        /// m198, m318 and m192 then goes singly through m158, followed by m362 raw, z1363 through
        /// m158, and finally z1339's value. Here m318 is the fourth segment element bound by
        /// BindFiveArguments.
        /// </summary>
        public Flowable BuildFiveFieldGoal(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable3.m156).apply(((Sexp)ResourceStrings.m360).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m226).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.z1361).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.z1201).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.m198).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.m318).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.m192).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m362).crossCons(env.lookupVariable(SymbolTable3.z1337).crossCons(env.lookupVariable(SymbolTable3.m158).apply(env.lookupVariable(SymbolTable3.z1363).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1339).crossCons((Compound) Compound.nil)))))))))))))))))), null, globals);
        }

        /// <summary>
        /// Runs in a fixed order. First m318 is defined as m212 applied to the items of m210's
        /// result, where m210 was called with a new closure 1 and m144's value; crossAppend with
        /// nil turns that result into m212's argument list. Then z1327 is defined from m210 with a
        /// new closure 2 and m144's value, and each defined value is forced at once.
        /// BuildRelationGoal, reached through closure 2, reads m318, which its own pattern frame
        /// does not bind, so m318 must already be defined here when z1327 is forced.
        /// </summary>
        public Flowable DefineRuleVariables(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(SymbolTable3.m318, env.lookupVariable(SymbolTable3.m212).apply(env.lookupVariable(SymbolTable3.m210).apply(new RuleClosure3(1, env, globals).crossCons(env.lookupVariable(SymbolTable3.m144).crossCons((Compound) Compound.nil)), null, globals).crossAppend((Compound) Compound.nil), null, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(SymbolTable3.z1327, env.lookupVariable(SymbolTable3.m210).apply(new RuleClosure3(2, env, globals).crossCons(env.lookupVariable(SymbolTable3.m144).crossCons((Compound) Compound.nil)), null, globals))).forceAllSolutions();
            // The final result is z1229's value applied to z1335's value and the freshly defined
            // z1327.
            return env.lookupVariable(SymbolTable3.z1229).apply(env.lookupVariable(SymbolTable3.z1335).crossCons(env.lookupVariable(SymbolTable3.z1327).crossCons((Compound) Compound.nil)), null, globals);
        }

        /// <summary>
        /// Entry point for rule 2: one argument, functor z1239, and two arguments whose second is a
        /// five-element segment.
        /// </summary>
        public Flowable ParseUnaryArgument(Compound exp, Environment env, Globals globals)
        {
            Frame fr2 = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchUnaryArgument(exp.car, fr2, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchUnaryArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable3.z1239)) != null)
                return BindUnaryArguments(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds the first argument to z1233 and the segment's five elements through
        /// BindRelationArguments; the segment check and its failure cases are the same as in
        /// BindFourArguments.
        /// </summary>
        public Flowable BindUnaryArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1233, (Flowable)exp.car));
                exp = exp.cdr;
                if (exp.car is SegmentAtom)
                {
                    var dummy = ((SegmentAtom)exp.car).segmentValue();
                    Flowable s1 = BindRelationArguments(dummy, cframe, env, globals);
                    if (s1 == KStream.theEmptyStream)
                        return KStream.theEmptyStream;
                    cframe = (Frame)s1;
                }
                else
                    return KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds m234, z1201, m198, z1195 and m192 in order; BuildRelationGoal reads all five plus
        /// z1233.
        /// </summary>
        public Flowable BindRelationArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 5)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.m234, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1201, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m198, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1195, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m192, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Calls z1239's value with four arguments: z1233's value; z1139 applied to the five
        /// segment values in their original order; z1305 applied to the single result of z1159 on
        /// z1195 and m318; and z1159 on z1195 and m234. A two-argument match therefore yields a
        /// four-argument z1239 call. For segment (a b c d e), z1159 receives d with m318's value,
        /// then d with a.
        /// </summary>
        public Flowable BuildRelationGoal(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable3.z1239).apply(env.lookupVariable(SymbolTable3.z1233).crossCons(env.lookupVariable(SymbolTable3.z1139).apply(env.lookupVariable(SymbolTable3.m234).crossCons(env.lookupVariable(SymbolTable3.z1201).crossCons(env.lookupVariable(SymbolTable3.m198).crossCons(env.lookupVariable(SymbolTable3.z1195).crossCons(env.lookupVariable(SymbolTable3.m192).crossCons((Compound) Compound.nil))))), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1305).apply(env.lookupVariable(SymbolTable3.z1159).apply(env.lookupVariable(SymbolTable3.z1195).crossCons(env.lookupVariable(SymbolTable3.m318).crossCons((Compound) Compound.nil)), null, globals).crossCons((Compound) Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable3.z1159).apply(env.lookupVariable(SymbolTable3.z1195).crossCons(env.lookupVariable(SymbolTable3.m234).crossCons((Compound) Compound.nil)), null, globals).crossCons((Compound) Compound.nil)))), null, globals);
        }

        /// <summary>
        /// Entry point for rule 1. Its pattern is identical to rule 2's, but its result is only the
        /// fourth segment element.
        /// </summary>
        public Flowable ParseAlternativeArgument(Compound exp, Environment env, Globals globals)
        {
            Frame fr2 = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return MatchAlternativeArgument(exp.car, fr2, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchAlternativeArgument(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable3.z1239)) != null)
                return BindAlternativeArguments(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same shape and failure cases as BindUnaryArguments, with the segment handed to
        /// BindSegmentedArguments.
        /// </summary>
        public Flowable BindAlternativeArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1233, (Flowable)exp.car));
                exp = exp.cdr;
                if (exp.car is SegmentAtom)
                {
                    var dummy = ((SegmentAtom)exp.car).segmentValue();
                    Flowable s1 = BindSegmentedArguments(dummy, cframe, env, globals);
                    if (s1 == KStream.theEmptyStream)
                        return KStream.theEmptyStream;
                    cframe = (Frame)s1;
                }
                else
                    return KStream.theEmptyStream;
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same bindings as BindRelationArguments, so z1195 receives the fourth segment element,
        /// which ResolveCoreVariable returns.
        /// </summary>
        public Flowable BindSegmentedArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 5)
            {
                cframe = cframe.addBinding(new Binding(SymbolTable3.m234, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1201, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m198, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.z1195, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolTable3.m192, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 1's result is the value bound to z1195, for example d for segment (a b c d e).
        /// DefineRuleVariables passes these results through m210 and m212 to define m318.
        /// </summary>
        public Flowable ResolveCoreVariable(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable3.z1195);
        }
    }
}
