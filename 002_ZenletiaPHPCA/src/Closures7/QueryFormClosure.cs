/*
 * Implements four closures, chosen by the id given to the constructor, that fetch an entry from
 * StGetEntryInfo using an info argument and pull a value out of it. apply binds the arguments into
 * a new frame, adjoins it to the captured environment and runs the matching Evaluate method. Those
 * methods define Entry, and sometimes Tmp, in that environment, then branch through
 * ifinternalfunction, which calls back into ifmethod with one of two numeric labels. ifmethod
 * therefore holds the branch bodies, and each label pair belongs to one evaluating method.
 */
namespace Zenletia.PHPCA.Closures7
{
    using System;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.numbers;
    using Zenletia.Kablok.Runtime.utils;

    [Serializable]
    public class QueryFormClosure
        : ClosureAtom
    {
        /// <summary>
        /// Holds the branch bodies reached through ifinternalfunction, so Entry, Tmp, Info and N
        /// must already be bound in env. The label pairs are set as follows: 1905/1906 by
        /// EvaluateQueryOnePair, 1903/1904 by EvaluateQueryOneArgument, 1901/1902 by
        /// EvaluateQueryAssertion, 1899/1900 by EvaluateQueryPairArguments, 1897/1898 by
        /// EvaluateQueryNoArguments and 1895/1896 by QueryFirstMatch.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable returnFValue = null;
            switch (label)
            {
                case 1905:
                    // Indexes Entry's fourth element by N. For Entry (a b c d) and N bound to 2,
                    // this calls SegmentRef with d and 2.
                    returnFValue = env.lookupVariable(PredefinedSymbols.SegmentRef).apply(env.lookupVariable(PredefinedSymbols.Cadddr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.N).crossCons((Flowable) Compound.nil)), null, globals);
                    break;
                case 1906:
                    // The branch paired with 1905 skips the indexing and yields false.
                    returnFValue = Globals.FALSE;
                    break;
                case 1903:
                    // Entry is still bound in env here, which EvaluateQueryAssertion relies on.
                    returnFValue = EvaluateQueryAssertion(env, globals);
                    break;
                case 1904:
                    // Calls Segment with an empty argument list as the alternative to 1903.
                    returnFValue = env.lookupVariable(PredefinedSymbols.Segment).apply(Compound.nil, null, globals);
                    break;
                case 1901:
                    // Paired with 1902, this returns Tmp unchanged because it is not taken apart.
                    returnFValue = env.lookupVariable(PredefinedSymbols.Tmp);
                    break;
                case 1902:
                    // Takes the car of Tmp, so a Tmp of (c d) gives c.
                    returnFValue = env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Flowable) Compound.nil), null, globals);
                    break;
                case 1899:
                    // Works like 1905 but indexes Entry's third element. For Entry (a b c) and N
                    // bound to 0, it calls SegmentRef with c and 0.
                    returnFValue = env.lookupVariable(PredefinedSymbols.SegmentRef).apply(env.lookupVariable(PredefinedSymbols.Caddr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals).crossCons(env.lookupVariable(PredefinedSymbols.N).crossCons((Flowable) Compound.nil)), null, globals);
                    break;
                case 1900:
                    returnFValue = WellKnownAtoms.EmptyString;
                    break;
                case 1897:
                    // Continues closure 0 once Entry has been fetched.
                    returnFValue = RunAssertionThenQuery(env, globals);
                    break;
                case 1898:
                    returnFValue = env.lookupVariable(PredefinedSymbols.Segment).apply(Compound.nil, null, globals);
                    break;
                case 1895:
                    returnFValue = env.lookupVariable(PredefinedSymbols.Tmp);
                    break;
                case 1896:
                    returnFValue = env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Flowable) Compound.nil), null, globals);
                    break;
            }
            // A label that matches no case leaves this null.
            return returnFValue;
        }
        
        /// <summary>
        /// Binder for closure 3. It accepts exactly two arguments and binds the first to Info and
        /// the second to N. Any other count returns the empty stream, which apply treats as a
        /// failed match, not as an error.
        /// </summary>
        public Flowable BindTwoArguments(Compound exp, Environment env, Globals globals) {
            Frame outputFrame = PairFrame.nil;
            if (exp.Length() == 2) {
                outputFrame = outputFrame.addBinding(new Binding(PredefinedSymbols.Info, exp.car));
                exp = exp.cdr;
                outputFrame = outputFrame.addBinding(new Binding(PredefinedSymbols.N, exp.car));
                exp = exp.cdr;
                return outputFrame;
            }
            else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure 3. It binds Entry from Info, tests Entry with NullP and continues at
        /// label 1906 or 1905. The result is either false or SegmentRef over Entry's fourth element
        /// and N.
        /// </summary>
        public Flowable EvaluateQueryOnePair(Environment env, Globals globals) {
            // The definition is forced here so that Entry is bound before the next line looks it
            // up.
            env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(1906, 1905, this, env, globals));
        }
        
        /// <summary>
        /// Binder for closures with one argument. The args list must be non-nil with a nil tail,
        /// meaning exactly one element, which is bound to Info. Nil or a longer list gives the
        /// empty stream.
        /// </summary>
        public Flowable BindOneArgument(Compound exp, Environment env, Globals globals) {
            Frame outputFrame = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil)) {
                outputFrame = outputFrame.addBinding(new Binding(PredefinedSymbols.Info, exp.car));
                return outputFrame;
            }
            else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure 2. It follows the same Entry lookup and NullP test as
        /// EvaluateQueryOnePair but continues at 1904 or 1903.
        /// </summary>
        public Flowable EvaluateQueryOneArgument(Environment env, Globals globals) {
            env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(1904, 1903, this, env, globals));
        }
        
        /// <summary>
        /// Binds Tmp to Entry's cddr, then returns the car of Tmp when PairP holds and Tmp itself
        /// otherwise. For Entry (a b c d) the result is c, and for (a b . c) the cddr is c, which
        /// is not a pair, so the result is also c.
        /// </summary>
        public Flowable EvaluateQueryAssertion(Environment env, Globals globals) {
            env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.Cddr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.PairP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(1902, 1901, this, env, globals));
        }
        
        /// <summary>
        /// Binder for closure 1, with the same two-argument rule as BindTwoArguments: the first
        /// argument goes to Info and the second to N.
        /// </summary>
        public Flowable BindTwoArgumentsSecond(Compound exp, Environment env, Globals globals) {
            Frame outputFrame = PairFrame.nil;
            if (exp.Length() == 2) {
                outputFrame = outputFrame.addBinding(new Binding(PredefinedSymbols.Info, exp.car));
                exp = exp.cdr;
                outputFrame = outputFrame.addBinding(new Binding(PredefinedSymbols.N, exp.car));
                exp = exp.cdr;
                return outputFrame;
            }
            else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure 1. It continues at 1900, which gives the empty string, or at 1899, which
        /// applies SegmentRef to Entry's third element and N.
        /// </summary>
        public Flowable EvaluateQueryPairArguments(Environment env, Globals globals) {
            env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(1900, 1899, this, env, globals));
        }
        
        /// <summary>
        /// Binder for closure 0, with the same one-argument rule as BindOneArgument.
        /// </summary>
        public Flowable BindOneArgumentAlt(Compound exp, Environment env, Globals globals) {
            Frame outputFrame = PairFrame.nil;
            if (!object.ReferenceEquals(exp, Compound.nil) && object.ReferenceEquals(exp.cdr, Compound.nil)) {
                outputFrame = outputFrame.addBinding(new Binding(PredefinedSymbols.Info, exp.car));
                return outputFrame;
            }
            else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Body of closure 0. It continues at 1898, which calls Segment with no arguments, or at
        /// 1897, which runs RunAssertionThenQuery.
        /// </summary>
        public Flowable EvaluateQueryNoArguments(Environment env, Globals globals) {
            env.defineVariable(PredefinedSymbols.Entry, env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(1898, 1897, this, env, globals));
        }
        
        /// <summary>
        /// Binds Tmp to Entry's cdr, the value QueryFirstMatch reads.
        /// </summary>
        public Flowable RunAssertionThenQuery(Environment env, Globals globals) {
            env.defineVariable(PredefinedSymbols.Tmp, env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
            return QueryFirstMatch(env, globals);
        }
        
        public Flowable QueryFirstMatch(Environment env, Globals globals) {
            // Picks Tmp's car when Tmp is a pair and Tmp otherwise. getHead keeps only the first
            // value of that stream.
            Sexp finalframe = env.lookupVariable(PredefinedSymbols.PairP).apply(env.lookupVariable(PredefinedSymbols.Tmp).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(1896, 1895, this, env, globals)).getHead();
            Flowable solution = null;
            Frame iframe = PairFrame.nil;
            // solution is the empty stream unless finalframe is a Kvector.
            if (object.ReferenceEquals((solution = this.MatchKvectorSegment(finalframe, iframe, env, globals)), KStream.theEmptyStream) == false) {
                // Adjoining the new frame makes the following lookup of S see the segment bound by
                // AddSegmentBinding.
                env = env.adjoin((Frame) solution.getHead());
                return env.lookupVariable(PredefinedSymbols.S);
            }
            else return Globals.FALSE;
        }
        
        /// <summary>
        /// Anything other than a Kvector fails with the empty stream, and QueryFirstMatch turns
        /// that failure into false.
        /// </summary>
        public Flowable MatchKvectorSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // Drops the first element of the Kvector's expression. For an expression (k0 k1 k2),
            // the segment is built over (k1 k2).
            if (exp is Kvector) return SegmentFromExpression(((Compound) exp.getExpression()).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        
        public Flowable SegmentFromExpression(Compound exp, Frame cframe, Environment env, Globals globals) { return AddSegmentBinding(exp, exp, cframe, env, globals); }
        
        /// <summary>
        /// Returns a frame that binds S to a SegmentAtom over exp with nil as its second part.
        /// </summary>
        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return cframe = cframe.addBinding(new Binding(PredefinedSymbols.S, new SegmentAtom(exp, Compound.nil))); }
        
        /// <summary>
        /// Selects which of the four closures apply runs. It is set once in the constructor.
        /// </summary>
        private int closureid = 0;
        
        public QueryFormClosure(int cid, Environment env, Globals globals) :
            base(env) { this.closureid = cid; }
        
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable outvalue = null;
            Flowable cframe = null;
            // An id outside 0 to 3 matches no case, so cframe and outvalue stay null, the fallback
            // below is skipped and null is returned.
            switch (closureid) {
                case 3:
                    cframe = BindTwoArguments(args, env, globals);
                    // The binder's result is used as a frame by taking its head and casting it to
                    // Frame.
                    if (object.ReferenceEquals(cframe, KStream.theEmptyStream) == false) outvalue = EvaluateQueryOnePair(env.adjoin((Frame) cframe.getHead()), globals);
                    break;
                case 2:
                    cframe = BindOneArgument(args, env, globals);
                    if (object.ReferenceEquals(cframe, KStream.theEmptyStream) == false) outvalue = EvaluateQueryOneArgument(env.adjoin((Frame) cframe.getHead()), globals);
                    break;
                case 1:
                    cframe = BindTwoArgumentsSecond(args, env, globals);
                    if (object.ReferenceEquals(cframe, KStream.theEmptyStream) == false) outvalue = EvaluateQueryPairArguments(env.adjoin((Frame) cframe.getHead()), globals);
                    break;
                case 0:
                    cframe = BindOneArgumentAlt(args, env, globals);
                    if (object.ReferenceEquals(cframe, KStream.theEmptyStream) == false) outvalue = EvaluateQueryNoArguments(env.adjoin((Frame) cframe.getHead()), globals);
                    break;
            }
            // Runs only when the argument count did not fit. If exp is CallXOperator the result is
            // the empty stream, if it is any other symbol that symbol is returned as is, and any
            // other value throws OutOfTheLanguageException.
            if (object.ReferenceEquals(cframe, KStream.theEmptyStream))
            if (object.ReferenceEquals(exp, PredefinedSymbols.CallXOperator)) outvalue = KStream.theEmptyStream; else if (exp is SymbolAtom) outvalue = exp; else throw new OutOfTheLanguageException(exp);
            return outvalue;
        }
    }
}
