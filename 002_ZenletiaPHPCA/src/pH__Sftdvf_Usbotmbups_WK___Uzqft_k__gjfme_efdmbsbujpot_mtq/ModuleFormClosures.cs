/*
 * Implements two families of evaluator closures; each object runs one of four behaviours, chosen
 * by the closure id given at construction. Each apply first matches the argument list into a new
 * frame, or yields the empty stream when the count or shape is wrong. On a match, the frame is
 * adjoined to the captured environment and a body reads or writes variables there. On a failed
 * match, the exp argument decides the outcome: the empty stream when it is SymbolTable4.m4364, exp
 * itself when it is any other SymbolAtom, otherwise an OutOfTheLanguageException. ApplyClosure
 * also matches a string argument character by character through flatmap and interleave steps,
 * which re-enter the object via call with a numeric label and a packed state array.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{
    /// <summary>
    /// Closure whose closureid picks one of four behaviours. Id 3 matches a one-string argument by
    /// its first character and binds the rest. Id 2 binds one argument under z14367 and returns
    /// TRUE. Id 1, with no arguments, reads m4412. Id 0, with one argument, copies it into m4412.
    /// </summary>
    [Serializable()]
    public class ApplyClosure : ClosureAtom
    {
        /// <summary>
        /// Set once by the constructor and only read in apply; an id outside 0 to 3 matches no
        /// case, so eargs stays null and apply returns null.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The globals parameter is not kept; apply receives globals again on each call.
        /// </summary>
        public ApplyClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;

        /// <summary>
        /// Accepts exactly one argument: a nil list, or one with a non-nil cdr, gives the empty
        /// stream, which apply treats as a failed match. Matching starts from the empty
        /// PairFrame.nil.
        /// </summary>
        public Flowable EvaluateSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
                return EvaluateStringAtom(exp.car, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Only a StringAtom is matched, as the list of its characters; any other atom or compound
        /// gives the empty stream.
        /// </summary>
        public Flowable EvaluateStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp is StringAtom)
                return EvaluateSequence(((StringAtom) exp).toCharList(), cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Matches the first character against the two tokens, and for each frame that survives,
        /// call label 1 binds the remaining characters. For characters c0 c1 c2, a c0 equal to
        /// either token yields a frame binding m4600 to the segment (c1 c2). A nil character list
        /// yields the empty stream.
        /// </summary>
        public Flowable EvaluateSequence(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                return EvaluateInterleaved(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Reached through call label 1 with the frame produced by the token match.
        /// </summary>
        public Flowable EvaluateCompound(Compound exp, Frame cframe, Environment env, Globals globals) => BindSegment(exp, exp, cframe, env, globals);

        /// <summary>
        /// The assignment's value is the extended frame, and that is what is returned; the
        /// remaining list is wrapped as a SegmentAtom ending in Compound.nil.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) => cframe = cframe.addBinding(new Binding(SymbolTable4.m4600, new SegmentAtom(exp, Compound.nil)));

        /// <summary>
        /// Tries z14593 now and defers m4594 behind a GenericPromise (call label 0), so interleave
        /// merges both alternatives into one stream. t carries the starting frame into the deferred
        /// match.
        /// </summary>
        public Flowable EvaluateInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame t = cframe;
            Flowable i = null;
            i = MatchFirstToken(exp, cframe, env, globals);
            return i.interleave(new GenericPromise(this, 0, new object[] { exp, t, env, globals }));
        }

        /// <summary>
        /// Returns the unchanged frame as a single success when the character equals m4594, else
        /// the empty stream.
        /// </summary>
        public Flowable MatchSecondToken(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp(ResourceStrings.m4594))
                return KStream.theEmptyStream;
            else
                return cframe;
        }

        /// <summary>
        /// Same test as MatchSecondToken, but against z14593.
        /// </summary>
        public Flowable MatchFirstToken(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp(ResourceStrings.z14593))
                return KStream.theEmptyStream;
            else
                return cframe;
        }

        /// <summary>
        /// Both parameters are ignored; callers adjoin the frame before calling, so the environment
        /// is still extended even though the result is Globals.FALSE.
        /// </summary>
        public Flowable ReturnFalse(Environment env, Globals globals) => Globals.FALSE;

        /// <summary>
        /// Binds one argument under z14367 in a fresh frame; any other count gives the empty
        /// stream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(SymbolTable4.z14367, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ReturnTrue(Environment env, Globals globals) => Globals.TRUE;

        /// <summary>
        /// Getter paired with AssignVariable; both name m4412.
        /// </summary>
        public Flowable LookupBoundValue(Environment env, Globals globals) => env.lookupVariable(SymbolTable4.m4412);

        public Flowable BindArgumentFrame(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(SymbolTable4.z14415, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Setter paired with LookupBoundValue: the argument bound under z14415 is looked up in the
        /// adjoined environment and stored into m4412. The result is whatever setVariable returns.
        /// </summary>
        public Flowable AssignVariable(Environment env, Globals globals) => env.setVariable(SymbolTable4.m4412, env.lookupVariable(SymbolTable4.z14415));

        /// <summary>
        /// Re-entry point for stream callbacks; the label picks the step, and state holds what its
        /// creator packed. Label 0 gets (exp, frame, env, globals) from EvaluateInterleaved. Label
        /// 1 gets (rest, env, globals) from EvaluateSequence, with the matched frame in arg. Label
        /// 2 gets (globals) from apply, with a frame in arg. Unknown labels return null.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable ret = null;
            switch (label)
            {
                case 0:
                    ret = MatchSecondToken((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
                    break;
                case 1:
                    ret = EvaluateCompound((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                    break;
                case 2:
                    // Uses the closure's own env field rather than a state entry, and stores the
                    // extended environment in the static InternalFunction.addjoinresult before
                    // passing it on.
                    InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
                    ret = ReturnFalse(InternalFunction.addjoinresult, (Globals) state[0]);
                    break;
            }
            return ret;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable ret = null;
            Flowable eargs = null;
            switch (closureid)
            {
                // When exp is not m4364, only the head frame is adjoined and FALSE is returned at
                // once; when it is m4364, each matched frame is adjoined lazily through call label
                // 2.
                case 3:
                    eargs = EvaluateSingleArgument(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                        if (exp != SymbolTable4.m4364)
                            ret = ReturnFalse(env.adjoin((Frame) eargs.getHead()), globals);
                        else
                            ret = eargs.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
                    break;
                case 2:
                    eargs = BindSingleArgument(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                        ret = ReturnTrue(env.adjoin((Frame) eargs.getHead()), globals);
                    break;
                case 1:
                    // Zero-argument case: an empty frame is adjoined, so the body runs in a new
                    // scope like the other cases.
                    if (args == Compound.nil)
                    {
                        eargs = PairFrame.nil;
                        ret = LookupBoundValue(env.adjoin((Frame) eargs.getHead()), globals);
                    }
                    else
                        eargs = KStream.theEmptyStream;
                    break;
                case 0:
                    eargs = BindArgumentFrame(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                        ret = AssignVariable(env.adjoin((Frame) eargs.getHead()), globals);
                    break;
            }
            // Shared failure path, taken when argument matching produced the empty stream; it
            // overwrites ret.
            if (eargs == KStream.theEmptyStream)
                if (exp == SymbolTable4.m4364)
                    ret = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ret = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return ret;
        }
    }

    /// <summary>
    /// Closure whose closureid picks one of two getter and updater pairs: id 3 reads z14401 and id
    /// 2 updates it; id 1 reads z14391 and id 0 updates it.
    /// </summary>
    [Serializable()]
    public class AccumulateClosure : ClosureAtom
    {
        private int closureid = 0;

        public AccumulateClosure(int cid, Environment env, Globals globals) : base(env) => closureid = cid;

        public Flowable LookupAccumulator(Environment env, Globals globals) => env.lookupVariable(SymbolTable4.z14401);

        public Flowable BindAccumulatorArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(SymbolTable4.z14395, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Calls the function stored in m4334 on the current z14401 value and the argument bound
        /// under z14395, combined by crossAppend, passing null as its exp. The result is stored
        /// back into z14401.
        /// </summary>
        public Flowable AppendToAccumulator(Environment env, Globals globals) => env.setVariable(SymbolTable4.z14401, env.lookupVariable(SymbolTable4.m4334).apply(env.lookupVariable(SymbolTable4.z14401).crossAppend(env.lookupVariable(SymbolTable4.z14395).crossAppend(Compound.nil)), null, globals));

        public Flowable LookupResult(Environment env, Globals globals) => env.lookupVariable(SymbolTable4.z14391);

        public Flowable BindItemArgument(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(SymbolTable4.z14395, exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same update as AppendToAccumulator, but applied to z14391.
        /// </summary>
        public Flowable AppendItem(Environment env, Globals globals) => env.setVariable(SymbolTable4.z14391, env.lookupVariable(SymbolTable4.m4334).apply(env.lookupVariable(SymbolTable4.z14391).crossAppend(env.lookupVariable(SymbolTable4.z14395).crossAppend(Compound.nil)), null, globals));

        /// <summary>
        /// Cases 3 and 1 accept only an empty argument list; cases 2 and 0 accept exactly one
        /// argument. A failed match falls through to the same exp-based handling as ApplyClosure.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable ret = null;
            Flowable eargs = null;
            switch (closureid)
            {
                case 3:
                    if (args == Compound.nil)
                    {
                        eargs = PairFrame.nil;
                        ret = LookupAccumulator(env.adjoin((Frame) eargs.getHead()), globals);
                    }
                    else
                        eargs = KStream.theEmptyStream;
                    break;
                case 2:
                    eargs = BindAccumulatorArgument(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                        ret = AppendToAccumulator(env.adjoin((Frame) eargs.getHead()), globals);
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        eargs = PairFrame.nil;
                        ret = LookupResult(env.adjoin((Frame) eargs.getHead()), globals);
                    }
                    else
                        eargs = KStream.theEmptyStream;
                    break;
                case 0:
                    eargs = BindItemArgument(args, env, globals);
                    if (eargs != KStream.theEmptyStream)
                        ret = AppendItem(env.adjoin((Frame) eargs.getHead()), globals);
                    break;
            }
            if (eargs == KStream.theEmptyStream)
                if (exp == SymbolTable4.m4364)
                    ret = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ret = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return ret;
        }
    }
}
