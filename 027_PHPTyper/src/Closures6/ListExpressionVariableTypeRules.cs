/*
 * Implements three groups of Kablok interpreter closures; each class picks one of four bodies by
 * the closureid fixed at construction. Every apply call first checks the argument list. Most
 * bodies use a matcher that yields either a Frame of bindings or the empty stream; zero-argument
 * bodies use a plain nil test. On success the body runs in the captured environment extended with
 * that frame. On failure a shared fallback returns the empty stream, echoes a symbol, or throws.
 * Bodies pass data through environment variables such as m2644, m2650 and m2652: some write them
 * with setVariable, others read them back, and ExpressionTypeRule hands z12711 a fresh id-1
 * instance of itself as a callback.
 */
namespace PHPTyper.Closures6
{
    using System;

    /// <summary>
    /// Each instance is one of four closures chosen by closureid: 3 type-checks a single argument
    /// and runs a two-stage stream pipeline through ifmethod, 2 stores its argument into m2644 and
    /// passes it to z12641, 1 returns FALSE for an argument of type m2730, and 0 returns m2644 for
    /// such an argument.
    /// </summary>
    [Serializable]
    public class ListTypeRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Selects which body apply runs; it is set once by the constructor and not changed
        /// afterwards. Ids other than 0 to 3 match no case, so apply leaves both thecb and result
        /// null and returns null without reaching the fallback.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// apply works in the inherited env; the constructor only forwards env to the base class
        /// and records the id, so the captured environment is fixed when the closure is created.
        /// </summary>
        public ListTypeRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// The matcher's result thecb is either the empty stream on failure or a frame whose head,
        /// cast to Frame, is adjoined onto env, giving the body a scope in which the matched
        /// parameters are bound; the body's Flowable is returned as is.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable thecb = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (closureid) {
            case 3 :
                thecb = BindSingleParameter(args, env, globals);
                // A failed match is recognised by reference comparison with the shared
                // empty-stream instance; any other value counts as success.
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = ExtendWithTypeChecks(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            case 2 :
                // Id 2 binds without checking, so any single argument reaches ResolveTargetType.
                thecb = BindTargetFrame(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = ResolveTargetType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            case 1 :
                thecb = MatchNonTypeArgument(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    // Id 1 shares its guard with id 0 but answers FALSE instead of reading m2644.
                    result = ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            case 0 :
                thecb = MatchNonTypeBinding(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = GetResultType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            }
            // This failure path is shared by all cases. If exp is the very object z12789, the call
            // yields the empty stream. A SymbolAtom exp becomes the result itself, and any other
            // exp raises OutOfTheLanguageException carrying exp. For example, id 3 called with (a
            // b) fails the one-argument test and lands here.
            if (thecb == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
            {
            	if ((object)exp == (object)KnownSymbols.z12789) { result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
            	else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
            	else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }

        /// <summary>
        /// Holds the branch bodies addressed by the labels that ExtendWithTypeChecks passes to
        /// ifinternalfunction together with this closure: 309 and 310 belong to the first stage,
        /// 311 and 312 to the second. An unlisted label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            // Label 311 returns the argument that BindSingleParameter bound to m2614, unchanged.
            case 311 :
                result = env.lookupVariable(KnownSymbols.m2614);
                break;
            // Label 312 applies m2746 to a four-element list built right to left with crossCons
            // and ending in Compound.nil: z12747 applied to (m2614), the label TypeLabels.m2748,
            // z12749 applied to (m2650), and the label TypeLabels.m2750.
            case 312 :
                result = env.lookupVariable(KnownSymbols.m2746).apply(env.lookupVariable(KnownSymbols.z12747).apply(env.lookupVariable(KnownSymbols.m2614).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2748).crossCons(env.lookupVariable(KnownSymbols.z12749).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m2750).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
                break;
            // Label 309 yields the runtime's FALSE constant.
            case 309 :
                result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                break;
            // Label 310 applies z12751 to the pair (m2650, z12651); both are looked up when the
            // label runs, not when the closure was created.
            case 310 :
                result = env.lookupVariable(KnownSymbols.z12751).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12651).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                break;
            }
            return result;
        }

        /// <summary>
        /// Matcher for id 3: succeeds only for a list of exactly one element that AMHelper.isType
        /// accepts for z12755, returning a new frame binding m2614 to it. For example, (x) with x
        /// accepted gives a frame with m2614 = x; nil, (x y) or a rejected x give the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleParameter(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            // A non-nil list whose cdr is nil has exactly one element; every single-parameter
            // matcher in this file uses this test.
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals)) r = r.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, exp.car));
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Each element of the stream in z12741 goes to the first ifinternalfunction (labels 310
        /// and 309). Each value that stage produces then goes to the second (labels 312 and 311).
        /// The second stage therefore sees only what the first produces, so swapping the two
        /// flatmaps changes the result.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendWithTypeChecks(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.z12741).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(310, 309, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(312, 311, this, env, globals)); 
        } 
        /// <summary>
        /// Matcher for id 2: accepts exactly one argument of any value and binds it to z12645, with
        /// no type check, unlike BindSingleParameter.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTargetFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                r = r.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12645, exp.car));
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Copies the bound argument into m2644 and forces the setVariable stream before z12641 is
        /// applied to the one-element list (z12645). Only the z12641 result is returned; the
        /// setVariable stream is discarded. GetResultType and ExpressionTypeRule read m2644 back.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveTargetType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions(); return env.lookupVariable(KnownSymbols.z12641).apply(env.lookupVariable(KnownSymbols.z12645).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals); 
        } 
        /// <summary>
        /// Matcher for id 1: requires exactly one argument that AMHelper.isType accepts for m2730
        /// and binds nothing, so success returns the empty PairFrame.nil and only signals that the
        /// check passed.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNonTypeArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 1: the argument is not consulted; any call that passed the matcher answers
        /// FALSE.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE; 
        } 
        /// <summary>
        /// Matcher for id 0, with the same single-argument m2730 check as MatchNonTypeArgument and
        /// likewise no bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNonTypeBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Body for id 0: returns whatever m2644 holds at call time, the variable ResolveTargetType
        /// writes.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetResultType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644); 
        } 
    } 
    /// <summary>
    /// Four closures chosen by closureid. Id 0 binds one argument to m2614 and hands z12711 a new
    /// id-1 closure plus that argument. Id 1 binds one argument to m2714 and applies the callable
    /// built from it to m2644. Ids 2 and 3 take no arguments and both return m2644.
    /// </summary>
    [Serializable]
    public class ExpressionTypeRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Same role as in ListTypeRule; ids outside 0 to 3 make apply return null.
        /// </summary>
        private int closureid = 0;
        public ExpressionTypeRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Cases 2 and 3 have no matcher: an empty argument list is accepted directly, and any
        /// argument at all sends the call to the failure path below.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable thecb = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (closureid) {
            case 1 :
                thecb = BindOperandFrame(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = ApplyOperandType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            case 3 :
                if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                {
                    // PairFrame.nil is used as the successful match result; adjoining it adds no
                    // bindings, and since it is not the empty stream the fallback is skipped.
                    thecb = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
                    result = ReadResultType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                else thecb = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            case 2 :
                if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                {
                    thecb = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
                    result = ReadFallbackType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                else thecb = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            case 0 :
                thecb = BindArgumentFrame(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = BuildCallType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            }
            // Same failure handling as ListTypeRule.apply: the empty stream for z12789, the symbol
            // itself for a SymbolAtom, otherwise an exception.
            if (thecb == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
            {
            	if ((object)exp == (object)KnownSymbols.z12789) { result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
            	else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
            	else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }

        /// <summary>
        /// Body for id 3, a plain read of m2644 at call time.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadResultType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644); 
        } 
        /// <summary>
        /// Body for id 2, the same m2644 read as ReadResultType; only the selecting id differs.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadFallbackType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2644); 
        } 
        /// <summary>
        /// Matcher for id 0: binds the single argument, of any value, to m2614.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                r = r.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2614, exp.car));
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Applies z12711 to (callback, m2614), where callback is a new id-1 ExpressionTypeRule
        /// capturing this extended env. When z12711 calls it with one value, ApplyOperandType runs
        /// with m2714 bound to that value and resolves m2644 through this env.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildCallType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.z12711).apply(new ExpressionTypeRule(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals); 
        } 
        /// <summary>
        /// Matcher for id 1: binds the single argument to m2714, with no type check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOperandFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                r = r.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2714, exp.car));
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Obtains a callable from MUtils.the_sexecuting given z12713 and the m2714 value, then
        /// applies it to the one-element list (m2644). m2644 is looked up at call time in the
        /// environment captured by BuildCallType, extended with the m2714 frame.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyOperandType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals); 
        } 
    } 
    /// <summary>
    /// Four closures over two environment variables. Id 3 records its argument in m2652 and returns
    /// m2644, and id 2 reads m2652 back. Id 1 type-checks one argument and replaces m2650 with
    /// z12695 applied to the old m2650 and that argument. Id 0 reads m2650.
    /// </summary>
    [Serializable]
    public class VariableTypeRule : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Same role as in the other two classes; ids outside 0 to 3 make apply return null.
        /// </summary>
        private int closureid = 0;
        public VariableTypeRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Ids 2 and 0 accept only an empty argument list, while ids 3 and 1 go through their
        /// matchers; a rejected call follows the same fallback as the other classes.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable thecb = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (closureid) {
            case 3 :
                thecb = BindSubjectFrame(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = StoreSubjectType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            case 2 :
                if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                {
                    thecb = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
                    result = ReadStoredType(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                else thecb = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            case 1 :
                thecb = BindCheckedFrame(args, env, globals);
                if (thecb != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                {
                    result = ExtendTypeList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                break;
            case 0 :
                if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                {
                    thecb = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
                    result = ReadTypeList(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)thecb.getHead()), globals);
                }
                else thecb = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            if (thecb == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
            {
            	if ((object)exp == (object)KnownSymbols.z12789) { result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
            	else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
            	else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }

        /// <summary>
        /// Matcher for id 3: binds the single argument to m2706, with no type check.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSubjectFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                r = r.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.m2706, exp.car));
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Writes the argument into m2652 and forces that write before returning m2644, so the
        /// call's value is the current m2644, not the stored argument; ReadStoredType returns what
        /// was stored here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreSubjectType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions(); return env.lookupVariable(KnownSymbols.m2644); 
        } 
        /// <summary>
        /// Returns m2652, which holds the argument of the latest StoreSubjectType call that wrote
        /// the same binding.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadStoredType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2652); 
        } 
        /// <summary>
        /// Matcher for id 1: exactly one argument that AMHelper.isType accepts for z12689, bound to
        /// z12685; for example, (v) with v rejected gives the empty stream and so reaches the
        /// fallback.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCheckedFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame r = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
            if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals)) r = r.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12685, exp.car));
                else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return r;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Replaces m2650 with z12695 applied to (old m2650, z12685), so repeated calls thread each
        /// argument into the value left by the previous ones. Starting from L0, calls with a and
        /// then b leave z12695(z12695(L0, a), b). The stream from setVariable is itself the result,
        /// with no forceAllSolutions call here.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendTypeList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals)); 
        } 
        /// <summary>
        /// Returns the current m2650, the value ExtendTypeList accumulates.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReadTypeList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2650); 
        } 
    } 
}
