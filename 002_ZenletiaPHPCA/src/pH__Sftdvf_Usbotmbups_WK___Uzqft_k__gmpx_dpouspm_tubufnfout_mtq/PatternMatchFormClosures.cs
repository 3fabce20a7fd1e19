/*
 * Two closure atoms each pick one matcher-and-body pair by the id given at construction. In apply,
 * the matcher takes the argument list and returns a binding frame or the empty stream. On a match,
 * the frame's head is adjoined to the captured environment and the body runs there, reading and
 * writing variables by symbol. ValueClosure reads and writes two stored values, while RuleClosure5
 * builds case and type results from S1, S2, S3 and Expression found in the captured environment.
 * RegisterBlockTypes creates a further RuleClosure5 with id 1 over its own environment and maps it
 * across block statements.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
    using System;
    using Zenletia.Kablok.Runtime;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    /// <summary>
    /// Getter and setter pairs: ids 3 and 1 take no arguments and read TSelf or EmbeddedComments,
    /// while ids 2 and 0 take exactly one argument and store it into those same variables.
    /// </summary>
    [Serializable]
    public class ValueClosure : ClosureAtom {
        /// <summary>
        /// Only env reaches the base class; globals is not kept here because apply receives it on
        /// every call.
        /// </summary>
        public ValueClosure(int cid, Environment env, Globals globals)
            : base(env) {
            this.closureid = cid;
        }

        /// <summary>
        /// When no case matches, the outcome depends on exp: the CallXOperator symbol yields the
        /// empty stream, any other symbol is returned unchanged, and anything else raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable value = null;
            Flowable result = null;
            switch(closureid) {
            case 3:
                // A zero-argument call has nothing to bind, so the empty frame stands in as the
                // match and its head is adjoined just as a real match's would be.
                if(args == Compound.nil) {
                    result = PairFrame.nil;
                    value = this.ReadState(env.adjoin(result.getHead()), globals);
                }else
                    result = KStream.theEmptyStream;
                break;
            case 2:
                result = this.MatchNameArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    value = this.WriteState(env.adjoin(result.getHead()), globals);
                break;
            case 1:
                if(args == Compound.nil) {
                    result = PairFrame.nil;
                    value = this.ReadFlag(env.adjoin(result.getHead()), globals);
                }else
                    result = KStream.theEmptyStream;
                break;
            case 0:
                result = this.MatchFlagArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    value = this.SetFlag(env.adjoin(result.getHead()), globals);
                break;
            }
            // Each of the four cases sets result to the empty stream when its argument test fails,
            // so this single check handles every failed match.
            if(result == KStream.theEmptyStream)
                if(exp == TranslatorSymbols.CallXOperator)
                    value = KStream.theEmptyStream;
                else if(exp is SymbolAtom)
                    value = exp;
                else {
                    throw new OutOfTheLanguageException(exp);
                }
            return value;
        }

        public Flowable ReadState(Environment env, Globals globals) {
            return env.lookupVariable(TranslatorSymbols.TSelf);
        }

        /// <summary>
        /// Succeeds only for a list of exactly one element, e.g. (v) binds Me to v, while an empty
        /// list or (v w) gives the empty stream.
        /// </summary>
        public Flowable MatchNameArgument(Compound exp, Environment env, Globals globals) {
            Frame CF1 = PairFrame.nil;
            if(exp != Compound.nil && exp.cdr == Compound.nil)
                CF1 = CF1.addBinding(new Binding(TranslatorSymbols.Me, exp.car));
            else
                return KStream.theEmptyStream;
            return CF1;
        }

        /// <summary>
        /// Copies the value the matcher bound to Me into TSelf and returns setVariable's own result
        /// without forcing it, unlike SetFlag.
        /// </summary>
        public Flowable WriteState(Environment env, Globals globals) {
            return env.setVariable(TranslatorSymbols.TSelf, env.lookupVariable(TranslatorSymbols.Me));
        }

        public Flowable ReadFlag(Environment env, Globals globals) {
            return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
        }

        /// <summary>
        /// Same one-element rule as MatchNameArgument, but the element is bound to Comments.
        /// </summary>
        public Flowable MatchFlagArgument(Compound exp, Environment env, Globals globals) {
            Frame CF1 = PairFrame.nil;
            if(exp != Compound.nil && exp.cdr == Compound.nil)
                CF1 = CF1.addBinding(new Binding(TranslatorSymbols.Comments, exp.car));
            else
                return KStream.theEmptyStream;
            return CF1;
        }

        public Flowable SetFlag(Environment env, Globals globals) {
            // The assignment is forced first so the lookup that follows sees the new value; the
            // caller receives the stored value itself rather than setVariable's result.
            env.setVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.Comments)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
        }

        /// <summary>
        /// Set once in the constructor; selects which case apply runs.
        /// </summary>
        private int closureid = 0;
    }

    /// <summary>
    /// Ids 0 and 2 accept one argument that passes the Scope type check and bind it to Sco; id 1
    /// binds any single argument to X; id 3 accepts only the CSharp symbol, bare or inside a typed
    /// expression.
    /// </summary>
    [Serializable]
    public class RuleClosure5 : ClosureAtom {
        public RuleClosure5(int cid, Environment env, Globals globals)
            : base(env) {
            this.closureid = cid;
        }

        /// <summary>
        /// Uses the same fallback as ValueClosure: a failed match gives the empty stream for
        /// CallXOperator, the symbol itself for other symbols, and an exception otherwise.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable value = null;
            Flowable result = null;
            switch(closureid) {
            case 1:
                result = this.BindSingleArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    value = this.EmitDefinition(env.adjoin(result.getHead()), globals);
                break;
            case 3:
                result = this.MatchSingleton(args, env, globals);
                if(result != KStream.theEmptyStream)
                    value = this.BuildResult(env.adjoin(result.getHead()), globals);
                break;
            case 2:
                result = this.MatchSingleArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    value = this.MakeEmptyResult(env.adjoin(result.getHead()), globals);
                break;
            case 0:
                result = this.MatchTypedArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    value = this.RegisterBlockTypes(env.adjoin(result.getHead()), globals);
                break;
            }
            if(result == KStream.theEmptyStream)
                if(exp == TranslatorSymbols.CallXOperator)
                    value = KStream.theEmptyStream;
                else if(exp is SymbolAtom)
                    value = exp;
                else {
                    throw new OutOfTheLanguageException(exp);
                }
            return value;
        }

        public Flowable MatchSingleton(Compound exp, Environment env, Globals globals) {
            Frame CF1 = PairFrame.nil;
            if(exp != Compound.nil && exp.cdr == Compound.nil) {
                // The argument passes if it equals CSharp directly or is a typed expression whose
                // expression is CSharp; the returned frame is empty, so the body relies wholly on
                // the captured environment.
                if(!exp.car.equalp(TranslatorSymbols.CSharp) && !(exp.car.typedExpressionp() && exp.car.getExpression().equalp(TranslatorSymbols.CSharp)))
                    return KStream.theEmptyStream;
            } else
                return KStream.theEmptyStream;
            return CF1;
        }

        /// <summary>
        /// Definitions run in a fixed order, each forced so the next lookup sees it.
        /// DefaultSegmentIndex is the count of S1's items, e.g. 2 when S1 holds two, which is where
        /// S2 lands once S1's items are spread before it. CorrectedEmbeddedComments joins the
        /// segments before that index with those after the index plus a rule literal, then appends
        /// the segment at that index, and spreads the result as the EmbeddedCommentsToken
        /// arguments.
        /// </summary>
        public Flowable BuildResult(Environment env, Globals globals) {
            ((env.defineVariable(TranslatorSymbols.DefaultSegmentIndex, env.lookupVariable(TranslatorSymbols.SegmentLength).apply(env.lookupVariable(TranslatorSymbols.S1).crossCons(Compound.nil), null, globals)))).forceAllSolutions();
            ((env.defineVariable(TranslatorSymbols.EmbeddedCommentsSegments, this.TryMatchAll(env, globals)))).forceAllSolutions();
            ((env.defineVariable(TranslatorSymbols.CorrectedEmbeddedComments, env.lookupVariable(TranslatorSymbols.EmbeddedCommentsToken).apply(env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.AppendSegment).apply(env.lookupVariable(TranslatorSymbols.SegmentNthFirst).apply(env.lookupVariable(TranslatorSymbols.DefaultSegmentIndex).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedCommentsSegments).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.SegmentNthRest).apply(env.lookupVariable(TranslatorSymbols.Plus).apply(env.lookupVariable(TranslatorSymbols.DefaultSegmentIndex).crossCons(((Sexp)RuleLiterals.z114251).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedCommentsSegments).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.SegmentRef).apply(env.lookupVariable(TranslatorSymbols.DefaultSegmentIndex).crossCons(env.lookupVariable(TranslatorSymbols.EmbeddedCommentsSegments).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossAppend(Compound.nil), null, globals)))).forceAllSolutions();
            ((env.defineVariable(TranslatorSymbols.CorrectedCase, env.lookupVariable(TranslatorSymbols.CaseToken).apply(env.lookupVariable(TranslatorSymbols.S1).crossAppend(env.lookupVariable(TranslatorSymbols.S2).crossCons(env.lookupVariable(TranslatorSymbols.S3).crossAppend(env.lookupVariable(TranslatorSymbols.DefaultToken).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.CorrectedEmbeddedComments).crossCons(Compound.nil)))))), null, globals)))).forceAllSolutions();
            // CorrectedCase received S1's items, S2, S3's items, DefaultToken(), Expression and
            // CorrectedEmbeddedComments as its arguments; Arrow is applied to it as the single
            // argument.
            return env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.CorrectedCase).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Reads the current embedded comments once. When they form an EmbeddedCommentsToken
        /// compound, its arguments come back wrapped by Segment; otherwise the second branch binds
        /// X to the whole value and returns it unchanged.
        /// </summary>
        public Flowable TryMatchAll(Environment env, Globals globals) {
            Sexp CF1 = env.lookupVariable(TranslatorSymbols.GetEmbeddedComments).apply(Compound.nil, null, globals).getHead();
            Flowable CF2 = null;
            Frame CF3 = PairFrame.nil;
            if((CF2 = this.MatchExpression(CF1, CF3, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(CF2.getHead());
                return env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.EmbComSegments).crossAppend(Compound.nil), null, globals);
            } else if((CF2 = this.BindCollected(CF1, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
                env = env.adjoin(CF2.getHead());
                return env.lookupVariable(TranslatorSymbols.X);
            } else
                return Globals.FALSE;
        }

        /// <summary>
        /// Matcher for the per-element callback: binds the single element to X.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
            Frame CF1 = PairFrame.nil;
            if(exp != Compound.nil && exp.cdr == Compound.nil)
                CF1 = CF1.addBinding(new Binding(TranslatorSymbols.X, exp.car));
            else
                return KStream.theEmptyStream;
            return CF1;
        }

        /// <summary>
        /// Defines ExpType in the adjoined environment from ToTypeCache applied to the element X
        /// and the Sco captured when the callback was created.
        /// </summary>
        public Flowable EmitDefinition(Environment env, Globals globals) {
            return env.defineVariable(TranslatorSymbols.ExpType, env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)), null, globals));
        }

        /// <summary>
        /// Same test as MatchTypedArgument; id 2 differs only in its body, which ignores Sco and
        /// returns a fresh EmptyType result.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
            Frame CF1 = PairFrame.nil;
            if(exp != Compound.nil && exp.cdr == Compound.nil)
                if(AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals))
                    CF1 = CF1.addBinding(new Binding(TranslatorSymbols.Sco, exp.car));
                else
                    return KStream.theEmptyStream;
            else
                return KStream.theEmptyStream;
            return CF1;
        }

        public Flowable MakeEmptyResult(Environment env, Globals globals) {
            return env.lookupVariable(TranslatorSymbols.EmptyType).apply(Compound.nil, null, globals);
        }

        public Flowable MatchTypedArgument(Compound exp, Environment env, Globals globals) {
            Frame CF1 = PairFrame.nil;
            if(exp != Compound.nil && exp.cdr == Compound.nil)
                if(AMHelper.isType(TranslatorSymbols.Scope, exp.car, env, globals))
                    CF1 = CF1.addBinding(new Binding(TranslatorSymbols.Sco, exp.car));
                else
                    return KStream.theEmptyStream;
            else
                return KStream.theEmptyStream;
            return CF1;
        }

        /// <summary>
        /// Order matters: BlockStats must be defined before MapSegment runs over it, and each
        /// forced call completes before the next starts. BlockStats gathers S1's items, S2 and S3's
        /// items into one segment. Each element then passes through a new id-1 closure, and
        /// Expression is typed the same way. MyType is then reset to EmptyType() and read back as
        /// the result.
        /// </summary>
        public Flowable RegisterBlockTypes(Environment env, Globals globals) {
            ((env.defineVariable(TranslatorSymbols.BlockStats, env.lookupVariable(TranslatorSymbols.Segment).apply(env.lookupVariable(TranslatorSymbols.S1).crossAppend(env.lookupVariable(TranslatorSymbols.S2).crossCons(env.lookupVariable(TranslatorSymbols.S3).crossAppend(Compound.nil))), null, globals)))).forceAllSolutions();
            // The new closure captures this env, so the Sco bound by the matcher reaches
            // EmitDefinition for every element.
            env.lookupVariable(TranslatorSymbols.MapSegment).apply(new RuleClosure5(1, env, globals).crossCons(env.lookupVariable(TranslatorSymbols.BlockStats).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)), null, globals).forceAllSolutions();
            env.setVariable(TranslatorSymbols.MyType, env.lookupVariable(TranslatorSymbols.EmptyType).apply(Compound.nil, null, globals)).forceAllSolutions();
            return env.lookupVariable(TranslatorSymbols.MyType);
        }

        /// <summary>
        /// Matches anything: binds X to expr in the given frame and returns that frame, which makes
        /// it TryMatchAll's catch-all branch.
        /// </summary>
        public Flowable BindCollected(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.X, expr));
            return cframe;
        }

        /// <summary>
        /// A non-null result from the functor check is used as a compound whose cdr is the argument
        /// list passed to MatchTail; null means no match.
        /// </summary>
        public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.EmbeddedCommentsToken)) != null)
                return this.MatchTail(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals) {
            return this.BindSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            // Binds EmbComSegments to a SegmentAtom over the whole argument list exp, so a later
            // Segment call spreads those arguments.
            return cframe = cframe.addBinding(new Binding(TranslatorSymbols.EmbComSegments, new SegmentAtom(exp, Compound.nil)));
        }

        /// <summary>
        /// Set once in the constructor; selects which case apply runs.
        /// </summary>
        private int closureid = 0;
    }
}
