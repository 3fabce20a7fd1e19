/*
 * Implements a group of compiled closure bodies, chosen by closureid, that run a string's
 * characters through case-conversion branch chains or fetch entry info through StGetEntryInfo.
 * apply binds the caller's arguments into a fresh frame, adjoins that frame to the closure's
 * captured environment, and hands control to a body method. The string-taking closures bind Str
 * and a Letters segment of the string's characters, then build Nstr by mapping a per-character
 * closure (id 5 or 3) over Letters. Conditionals are split into numbered branches that ifmethod
 * runs by label. Deferred steps resume through call by label, with their arguments packed in a
 * state array.
 */
namespace Zenletia.PHPCA.Closures7 {
    using Kablok.Runtime.parser.sexpressions;
    using Kablok.Runtime.parser.sexpressions.atoms;
    using Kablok.Runtime.parser.sexpressions.compounds;
    using Kablok.Runtime.evaluator.environments;
    using Kablok.Runtime.evaluator.streams;
    using Kablok.Runtime.evaluator;
    using Kablok.Runtime.utils;
    using Kablok.Runtime.exceptions;
    /// <summary>
    /// The captured environment comes from the base ClosureAtom; closureid is the only state this
    /// class adds.
    /// </summary>
    [System.Serializable]
    public class RuleClosure7 : ClosureAtom {
        /// <summary>
        /// Runs one branch of a compiled conditional. Each ifinternalfunction names two labels of
        /// this switch, and the tested value decides which one continues, with the first label
        /// taken on a match. For closure 5 the chain is: Ichar equal to Integer105 gives IUpperChar
        /// (1932), else Ichar equal to Integer305 gives Char unchanged (1930), else CharUpcase of
        /// Char (1928). Closure 3 mirrors this with Integer73, Integer304, ILowerChar and
        /// CharDowncase, and closures 1 and 0 branch on whether Entry is null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable result = null;
            switch (label) {
                case 1931: result = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Ichar).crossCons(((Sexp)WellKnownAtoms.Integer305).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1930, 1929, this, env, globals)); break;
                case 1932: result = WellKnownAtoms.IUpperChar; break;
                // Tests the constant TRUE, so the default arm 1928 is the one taken; 1927 is the
                // other arm of that test.
                case 1929: result = ((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(1928, 1927, this, env, globals)); break;
                case 1930: result = env.lookupVariable(PredefinedSymbols.Char); break;
                case 1927: result = Globals.FALSE; break;
                case 1928: result = env.lookupVariable(PredefinedSymbols.CharUpcase).apply(env.lookupVariable(PredefinedSymbols.Char).crossCons(Compound.nil), null, globals); break;
                case 1925: result = env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Ichar).crossCons(((Sexp)WellKnownAtoms.Integer304).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1924, 1923, this, env, globals)); break;
                case 1926: result = WellKnownAtoms.ILowerChar; break;
                case 1923: result = ((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(1922, 1921, this, env, globals)); break;
                case 1924: result = env.lookupVariable(PredefinedSymbols.Char); break;
                case 1921: result = Globals.FALSE; break;
                case 1922: result = env.lookupVariable(PredefinedSymbols.CharDowncase).apply(env.lookupVariable(PredefinedSymbols.Char).crossCons(Compound.nil), null, globals); break;
                // For closure 1, a non-null Entry yields its cddr; a null Entry goes to 1920,
                // which calls Segment with no arguments.
                case 1919: result = env.lookupVariable(PredefinedSymbols.Cddr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil), null, globals); break;
                case 1920: result = env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil, null, globals); break;
                // For closure 0, a non-null Entry yields its cadr instead.
                case 1917: result = env.lookupVariable(PredefinedSymbols.Cadr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil), null, globals); break;
                case 1918: result = env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil, null, globals); break;
            }
            // A label not in the switch returns null.
            return result;
        }
        /// <summary>
        /// Accepts exactly one argument; any other count, including none, gives the empty stream,
        /// which apply treats as a failed binding.
        /// </summary>
        public Flowable BindSingleGoal(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                return ContinueWithBinding(exp.car, cframe, env, globals);
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds Str to the argument, then continues through call label 2, which matches the same
        /// argument as a string and adds Letters. The frame reaching apply therefore holds both
        /// bindings, for example Str as "ab" and Letters as a segment over the character list of
        /// "ab".
        /// </summary>
        public Flowable ContinueWithBinding(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable result = null;
            cframe = cframe.addBinding(new Binding(PredefinedSymbols.Str, exp));
            result = cframe;
            return result.flatmap(new GenericInternalFunction(this, 2, new object[] { exp, env, globals }));
        }
        public Flowable MatchAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchStringAtom(exp, cframe, env, globals);
        }
        /// <summary>
        /// Only a StringAtom matches; any other value yields the empty stream, so no Letters
        /// binding is made.
        /// </summary>
        public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (exp is StringAtom) {
                return MatchCharSegment(((StringAtom)exp).toCharList(), cframe, env, globals);
            } else return KStream.theEmptyStream;
        }
        public Flowable MatchCharSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindSegment(exp, exp, cframe, env, globals);
        }
        /// <summary>
        /// Wraps the whole character list in a SegmentAtom with a nil tail and adds it to the frame
        /// as Letters.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(PredefinedSymbols.Letters, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Defines Nstr as String applied to MapSegment of a fresh closure 5 over Letters, so each
        /// character passes through the closure-5 chain in ifmethod. crossAppend with nil turns the
        /// mapped items into the argument list of String. The define is forced before Nstr is read,
        /// and setVariable rewrites Nstr with its own value and is forced too. env must already
        /// bind Letters, which apply or call label 3 supply by adjoining the frame from
        /// BindSingleGoal.
        /// </summary>
        public Flowable InstallConcatRule(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(PredefinedSymbols.Nstr, env.lookupVariable(PredefinedSymbols.String).apply(env.lookupVariable(PredefinedSymbols.MapSegment).apply(new RuleClosure7(5, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.Letters).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals))).forceAllSolutions();
            env.setVariable(PredefinedSymbols.Nstr, env.lookupVariable(PredefinedSymbols.Nstr)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Nstr);
        }
        /// <summary>
        /// Binds the single argument to Char for the per-character closure 5; a wrong argument
        /// count gives the empty stream.
        /// </summary>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(PredefinedSymbols.Char, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Defines Ichar as CharToInteger of Char and forces it before the comparison reads it. The
        /// test against Integer105 enters the chain at 1932/1931. For example, when Ichar equals
        /// Integer105 the result is IUpperChar, and CharUpcase is never called.
        /// </summary>
        public Flowable ResolveWithDefinition(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(PredefinedSymbols.Ichar, env.lookupVariable(PredefinedSymbols.CharToInteger).apply(env.lookupVariable(PredefinedSymbols.Char).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Ichar).crossCons(((Sexp)WellKnownAtoms.Integer105).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1932, 1931, this, env, globals));
        }
        /// <summary>
        /// Makes the same one-argument check as BindSingleGoal, feeding closure 2.
        /// </summary>
        public Flowable BindSingleExpression(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                return ContinueWithExpression(exp.car, cframe, env, globals);
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Works like ContinueWithBinding, but resumes through call label 0 so that closure 2
        /// reaches MatchExpression.
        /// </summary>
        public Flowable ContinueWithExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Flowable result = null;
            cframe = cframe.addBinding(new Binding(PredefinedSymbols.Str, exp));
            result = cframe;
            return result.flatmap(new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
        }
        public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            return MatchExpressionAtom(exp, cframe, env, globals);
        }
        public Flowable MatchExpressionAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if (exp is StringAtom) {
                return MatchExpressionChars(((StringAtom)exp).toCharList(), cframe, env, globals);
            } else return KStream.theEmptyStream;
        }
        public Flowable MatchExpressionChars(Compound exp, Frame cframe, Environment env, Globals globals) {
            return BindExpressionSegment(exp, exp, cframe, env, globals);
        }
        public Flowable BindExpressionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return cframe = cframe.addBinding(new Binding(PredefinedSymbols.Letters, new SegmentAtom(exp, Compound.nil)));
        }
        /// <summary>
        /// Builds Nstr the same way as InstallConcatRule, but maps closure 3 over Letters. Each
        /// character therefore goes through the Integer73/Integer304 chain, with CharDowncase as
        /// the default.
        /// </summary>
        public Flowable InstallSegmentRule(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(PredefinedSymbols.Nstr, env.lookupVariable(PredefinedSymbols.String).apply(env.lookupVariable(PredefinedSymbols.MapSegment).apply(new RuleClosure7(3, env, globals).crossCons(env.lookupVariable(PredefinedSymbols.Letters).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals))).forceAllSolutions();
            env.setVariable(PredefinedSymbols.Nstr, env.lookupVariable(PredefinedSymbols.Nstr)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Nstr);
        }
        /// <summary>
        /// Binds the single argument to Char for the per-character closure 3.
        /// </summary>
        public Flowable BindHeadArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(PredefinedSymbols.Char, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Enters the closure-3 chain: Ichar equal to Integer73 yields ILowerChar, and otherwise
        /// branch 1925 tests Integer304.
        /// </summary>
        public Flowable ResolveWithHead(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(PredefinedSymbols.Ichar, env.lookupVariable(PredefinedSymbols.CharToInteger).apply(env.lookupVariable(PredefinedSymbols.Char).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.EqualP).apply(env.lookupVariable(PredefinedSymbols.Ichar).crossCons(((Sexp)WellKnownAtoms.Integer73).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(1926, 1925, this, env, globals));
        }
        /// <summary>
        /// Binds the single argument to Info for closure 1.
        /// </summary>
        public Flowable BindKeyArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(PredefinedSymbols.Info, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Defines Entry as StGetEntryInfo of Info and forces it before NullP reads it. A null
        /// Entry leads to Segment called with no arguments; otherwise the result is cddr of Entry.
        /// </summary>
        public Flowable InstallKeyRule(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1920, 1919, this, env, globals));
        }
        public Flowable BindKeyExpression(Compound exp, Environment env, Globals globals) {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                cframe = cframe.addBinding(new Binding(PredefinedSymbols.Info, exp.car));
                return cframe;
            } else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Performs the same lookup as InstallKeyRule, but the non-null branch returns cadr of
        /// Entry.
        /// </summary>
        public Flowable ResolveWithKey(Environment env, Globals globals) {
            ((Sexp)env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons(Compound.nil), null, globals))).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1918, 1917, this, env, globals));
        }
        /// <summary>
        /// Resumes deferred steps by label. Labels 0 and 2 receive {exp, env, globals} in state and
        /// the frame built so far as arg. Labels 1 and 3 receive only {globals}; they adjoin the
        /// head frame of arg to this closure's own env and store the result in the static
        /// InternalFunction.addjoinresult before installing the rule.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch (label) {
                case 0: result = MatchExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
                case 1: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = InstallSegmentRule(InternalFunction.addjoinresult, (Globals)state[0]); break;
                case 2: result = MatchAtom((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
                case 3: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); result = InstallConcatRule(InternalFunction.addjoinresult, (Globals)state[0]); break;
            }
            return result;
        }
        /// <summary>
        /// The id chooses which body apply runs; argument frames are adjoined to the environment
        /// passed to the base.
        /// </summary>
        public RuleClosure7(int cid, Environment env, Globals globals) : base(env) => closureid = cid;
        private int closureid = 0;
        /// <summary>
        /// Binds args, adjoins the first frame of the binding stream to the captured environment
        /// and runs the body for closureid. The second argument acts as a mode marker. For ids 4
        /// and 2, CallXOperator defers the body through flatmap into call labels 3 and 1; any other
        /// value runs the body at once.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable ae = null;
            switch (closureid) {
                case 5: ae = BindFirstArgument(args, env, globals); if (ae != KStream.theEmptyStream) result = ResolveWithDefinition(env.adjoin((Frame)ae.getHead()), globals); break;
                case 3: ae = BindHeadArgument(args, env, globals); if (ae != KStream.theEmptyStream) result = ResolveWithHead(env.adjoin((Frame)ae.getHead()), globals); break;
                // Closure 4 is the string entry point for the closure-5 mapping; closure 2 on the
                // next line is the entry point for closure 3.
                case 4: ae = BindSingleGoal(args, env, globals); if (ae != KStream.theEmptyStream) if (exp != PredefinedSymbols.CallXOperator) result = InstallConcatRule(env.adjoin((Frame)ae.getHead()), globals); else result = ae.flatmap(new GenericInternalFunction(this, 3, new object[] { globals })); break;
                case 2: ae = BindSingleExpression(args, env, globals); if (ae != KStream.theEmptyStream) if (exp != PredefinedSymbols.CallXOperator) result = InstallSegmentRule(env.adjoin((Frame)ae.getHead()), globals); else result = ae.flatmap(new GenericInternalFunction(this, 1, new object[] { globals })); break;
                case 1: ae = BindKeyArgument(args, env, globals); if (ae != KStream.theEmptyStream) result = InstallKeyRule(env.adjoin((Frame)ae.getHead()), globals); break;
                case 0: ae = BindKeyExpression(args, env, globals); if (ae != KStream.theEmptyStream) result = ResolveWithKey(env.adjoin((Frame)ae.getHead()), globals); break;
            }
            // After a failed binding, the result is the empty stream when exp is CallXOperator,
            // exp itself when it is any other symbol, and an OutOfTheLanguageException otherwise.
            // An id outside 0 to 5 leaves both ae and result null, so apply returns null.
            if (ae == KStream.theEmptyStream) if (exp == PredefinedSymbols.CallXOperator) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
