/*
 * Implements three closure kinds. Each one's apply method picks a body by the integer id given at
 * construction, matches the argument list against a fixed shape, and on a match runs that body in
 * env extended with the head of the matched frame. The one-argument bodies bind their argument to
 * a fixed symbol, then either call a looked-up procedure or set a variable. The expand and run
 * bodies apply the procedure bound to m16094 to a variable's value and flatmap the resulting
 * stream through ifinternalfunction, which calls back into ifmethod with a pair of labels.
 * CollectionClosure id 0 and RuleSetClosure ids 2 and 4 build a fresh closure of their own class
 * with another id over the adjoined environment and apply it, so control passes from one id to the
 * next. All three classes share the same mismatch rule, driven by the exp argument.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq
{
    /// <summary>
    /// Two bodies chosen by closureid: id 1 type-checks its single argument before binding it, and
    /// id 0 binds it unchecked. Each then applies a looked-up procedure to no arguments and returns
    /// what that yields.
    /// </summary>
    [System.Serializable]
    public class ListFrameClosure : ClosureAtom
    {
        /// <summary>
        /// Returns a frame with one binding for z116159 when exp is a one-element list whose
        /// element passes AMHelper.isType against z116161, and KStream.theEmptyStream otherwise.
        /// For example, a two-element list fails the cdr test, and a one-element list with a
        /// failing type check takes the inner else; both give the empty stream, which apply treats
        /// as a mismatch.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // The first else pairs with the isType test and the second with this shape test, so a
            // type failure and a wrong argument count return the same empty-stream marker.
            if ((object)exp != Compound.nil && (object)exp.cdr == Compound.nil)
                if (AMHelper
                    .isType(Symbols2.z116161, exp.car, env, globals))
                    frame = frame.addBinding(new Binding(Symbols2.z116159,(Flowable)exp.car));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream
                        .theEmptyStream;
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream
                    .theEmptyStream;

            return
                frame;
        }
        /// <summary>
        /// Runs in the environment that holds the z116159 binding, so the procedure bound to m16312
        /// is looked up there and applied to an empty argument list with a null exp.
        /// </summary>
        public Flowable InvokeTypedLookup(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols2.m16312).apply(Compound.nil,null,globals);
        }
        /// <summary>
        /// Same one-element shape test as BindTypedArgument, but with no type check; the element is
        /// bound to z116153.
        /// </summary>
        public Flowable BindArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if ((object)exp != Compound.nil && (object)exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(Symbols2.z116153,(Flowable)exp.car));

                return
                    frame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream
                    .theEmptyStream;
        }
        /// <summary>
        /// Looks up m16308 in the extended environment, where z116153 is bound, and applies it to
        /// no arguments.
        /// </summary>
        public Flowable InvokeArgumentLookup(Environment env, Globals globals)
        {
            return env.lookupVariable(Symbols2.m16308).apply(Compound.nil,null,globals);
        }

        /// <summary>
        /// Chooses the body apply runs; set once by the constructor and never changed.
        /// </summary>
        private int closureid = 0;

        public ListFrameClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// On a match, adjoins the frame's head to env and runs the body for closureid. The
        /// comparisons with theEmptyStream use reference identity, so a mismatch must be signalled
        /// by that exact instance.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable frames = null;
            switch (closureid)
            {
                case 1:
                    frames = BindTypedArgument(args, env, globals);
                    if ((object)frames != KStream.theEmptyStream)
                        result = InvokeTypedLookup(env.adjoin((Frame)frames.getHead()), globals);
                    break;
                case 0:
                    frames = BindArgument(args, env, globals);
                    if ((object)frames != KStream.theEmptyStream)
                        result = InvokeArgumentLookup(env.adjoin((Frame)frames.getHead()), globals);
                    break;
            }

            // Mismatch rule: if exp is the z116785 symbol, the result is the empty stream. Any
            // other SymbolAtom is returned unchanged. Anything else, including a null exp, throws
            // OutOfTheLanguageException carrying exp, since null is not a SymbolAtom.
            if ((object)frames == KStream.theEmptyStream)
            {
                if ((object)exp == Symbols2.z116785)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }

            return
                result;
        }
    }
    /// <summary>
    /// Four bodies: ids 0 and 1 take no arguments and both end in ExpandSequence. Id 3 copies its
    /// single argument into z116103, and id 2 accepts a single argument and returns Compound.nil.
    /// </summary>
    [System.Serializable]
    public class CollectionClosure : ClosureAtom
    {
        /// <summary>
        /// Callback reached through the ifinternalfunction built in ExpandSequence. Label 1427
        /// yields the current value of z116113. Label 1428 calls the z116105 procedure with no
        /// arguments, passes that result as the sole argument to the m16128 procedure, and stores
        /// the outcome in m16100.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                
                case 1427:
                    result = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1428:
                    result = env.setVariable(Symbols2.m16100,env.lookupVariable(Symbols2.m16128).apply(env.lookupVariable(Symbols2.z116105).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals));
                    break;
            }

            return
                result;
        }
        /// <summary>
        /// Binds the single argument to m16140; any other argument count yields the empty stream.
        /// </summary>
        public Flowable BindHeadArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if ((object)exp != Compound.nil && (object)exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(Symbols2.m16140,(Flowable)exp.car));

                return
                    frame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream
                    .theEmptyStream;
        }
        /// <summary>
        /// Reads m16140, which is visible only through the adjoined frame, stores it in z116103 and
        /// returns whatever setVariable returns.
        /// </summary>
        public Flowable AssignHeadValue(Environment env, Globals globals)
        {
            return env.setVariable(Symbols2.z116103,env.lookupVariable(Symbols2.m16140));
        }
        /// <summary>
        /// Binds the single argument to z116135; ReturnNil, the body that runs afterwards, does not
        /// read it.
        /// </summary>
        public Flowable BindTailArgument(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if ((object)exp != Compound.nil && (object)exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(Symbols2.z116135,(Flowable)exp.car));

                return
                    frame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream
                    .theEmptyStream;
        }
        /// <summary>
        /// Ignores env, so id 2 yields Compound.nil for any single argument.
        /// </summary>
        public Flowable ReturnNil(Environment env, Globals globals)
        {
            return Compound.nil;
        }
        /// <summary>
        /// Builds a new id 1 closure over the adjoined environment and applies it with empty args,
        /// so id 0 reaches ExpandSequence through a second apply that always matches.
        /// </summary>
        public Flowable RunWithNoArguments(Environment env, Globals globals)
        {
            return new CollectionClosure(1,env,globals).apply(Compound.nil,null,globals);
        }
        /// <summary>
        /// Defines z116113 from the current value of m16100 and forces the defined value before
        /// z116113 is read again. It then passes z116113 as the only argument to the m16094
        /// procedure and flatmaps the returned stream through this closure's ifmethod.
        /// </summary>
        public Flowable ExpandSequence(Environment env, Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols2.z116113,env.lookupVariable(Symbols2.m16100))).forceAllSolutions();
            // ifinternalfunction receives labels 1428 and 1427 in that order, plus env, which
            // ifmethod later uses for its lookups and assignments.
            return
                env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1428,1427,this,env,globals));
        }

        private int closureid = 0;

        public CollectionClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Ids 0 and 1 match only an empty args list, and their frame is PairFrame.nil, so nothing
        /// new is bound. Ids 2 and 3 match only a one-element list.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable frames = null;
            switch (closureid)
            {
                case 1:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = ExpandSequence(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
                case 3:
                    frames = BindHeadArgument(args, env, globals);
                    if ((object)frames != KStream.theEmptyStream)
                        result = AssignHeadValue(env.adjoin((Frame)frames.getHead()), globals);
                    break;
                case 2:
                    frames = BindTailArgument(args, env, globals);
                    if ((object)frames != KStream.theEmptyStream)
                        result = ReturnNil(env.adjoin((Frame)frames.getHead()), globals);
                    break;
                case 0:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = RunWithNoArguments(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
            }

            // Same mismatch rule as ListFrameClosure; the internal call in RunWithNoArguments
            // passes empty args, so it never reaches this block with its null exp.
            if ((object)frames == KStream.theEmptyStream)
            {
                if ((object)exp == Symbols2.z116785)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }

            return
                result;
        }
    }
    /// <summary>
    /// Six bodies, all matching only an empty args list. Ids 0 and 1 run RunStageZero and
    /// RunStageOne directly. Ids 2 and 4 apply a new closure with ids 3 and 5, which run
    /// ExpandStageThree and ExpandStageFive.
    /// </summary>
    [System.Serializable]
    public class RuleSetClosure : ClosureAtom
    {
        /// <summary>
        /// Four label pairs, one per flatmap site: 1419/1420 for RunStageZero, 1421/1422 for
        /// RunStageOne, 1423/1424 for ExpandStageThree and 1425/1426 for ExpandStageFive. In each
        /// pair the lower label only reads a variable or returns Globals.TRUE, and the higher label
        /// reassigns a variable.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                
                case 1425:
                    result = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1426:
                    // Calls z116105 with no arguments, passes the result as the sole argument to
                    // m16122, and stores the outcome in m16098, the variable ExpandStageFive
                    // copies into z116113.
                    result = env.setVariable(Symbols2.m16098,env.lookupVariable(Symbols2.m16122).apply(env.lookupVariable(Symbols2.z116105).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals));
                    break;
                case 1423:
                    result = env.lookupVariable(Symbols2.z116113);
                    break;
                case 1424:
                    // Same shape as label 1426, but goes through m16114 and stores into z116097,
                    // the variable ExpandStageThree copies into z116113.
                    result = env.setVariable(Symbols2.z116097,env.lookupVariable(Symbols2.m16114).apply(env.lookupVariable(Symbols2.z116105).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals));
                    break;
                case 1421:
                    result = Globals.TRUE;
                    break;
                case 1422:
                    // Calls the z116107 procedure with two arguments, built by crossCons onto
                    // Compound.nil: the value of z116101 and the result of calling m16108 with
                    // none. The outcome is stored in m16096, the variable RunStageOne passes to
                    // m16094 and returns.
                    result = env.setVariable(Symbols2.m16096,env.lookupVariable(Symbols2.z116107).apply(env.lookupVariable(Symbols2.z116101).crossCons(env.lookupVariable(Symbols2.m16108).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals));
                    break;
                case 1419:
                    result = env.lookupVariable(Symbols2.z116089);
                    break;
                case 1420:
                    // Replaces z116089 with a new result of the z116093 procedure; z116089 is what
                    // RunStageZero passes to m16094.
                    result = env.setVariable(Symbols2.z116089,env.lookupVariable(Symbols2.z116093).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals));
                    break;
            }

            return
                result;
        }
        /// <summary>
        /// Applies body 5 on a new closure whose environment is env, so ExpandStageFive runs over
        /// env with one more empty frame adjoined.
        /// </summary>
        public Flowable StartStageFive(Environment env, Globals globals)
        {
            return
                new RuleSetClosure(5,env,globals).apply(Compound.nil,null,globals);
        }
        /// <summary>
        /// Defines z116113 from m16098 and forces it, applies m16094 to z116113, and flatmaps the
        /// result with labels 1426 and 1425, which reassign m16098 or yield z116113.
        /// </summary>
        public Flowable ExpandStageFive(Environment env, Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols2.z116113,env.lookupVariable(Symbols2.m16098))).forceAllSolutions();
            return
                env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1426,1425,this,env,globals));
        }
        /// <summary>
        /// Same chaining as StartStageFive, but into body 3.
        /// </summary>
        public Flowable StartStageThree(Environment env, Globals globals)
        {
            return
                new RuleSetClosure(3,env,globals).apply(Compound.nil,null,globals);
        }
        /// <summary>
        /// Mirrors ExpandStageFive over z116097, with labels 1424 and 1423.
        /// </summary>
        public Flowable ExpandStageThree(Environment env, Globals globals)
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(Symbols2.z116113,env.lookupVariable(Symbols2.z116097))).forceAllSolutions();
            return
                env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116113).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1424,1423,this,env,globals));
        }
        /// <summary>
        /// The whole flatmapped stream gets forceAllSolutions and is then discarded. Only after
        /// that is m16096 read, so the value returned reflects whatever label 1422 stored during
        /// that call.
        /// </summary>
        public Flowable RunStageOne(Environment env, Globals globals)
        {
            env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.m16096).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1422,1421,this,env,globals)).forceAllSolutions();
            return
                env.lookupVariable(Symbols2.m16096);
        }
        /// <summary>
        /// Unlike RunStageOne, returns the flatmapped stream itself without forcing it; labels 1420
        /// and 1419 reassign or yield z116089.
        /// </summary>
        public Flowable RunStageZero(Environment env, Globals globals)
        {
            return
                env.lookupVariable(Symbols2.m16094).apply(env.lookupVariable(Symbols2.z116089).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1420,1419,this,env,globals));
        }

        private int closureid = 0;

        public RuleSetClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Every id here requires an empty args list, and on a match the frame is PairFrame.nil.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable frames = null;
            switch (closureid)
            {
                case 5:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = ExpandStageFive(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
                case 3:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = ExpandStageThree(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
                case 4:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = StartStageFive(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
                case 2:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = StartStageThree(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
                case 1:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = RunStageOne(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
                case 0:
                    if ((object)args == Compound.nil)
                    {
                        frames = PairFrame.nil;
                        result = RunStageZero(env.adjoin((Frame)frames.getHead()), globals);
                    }
                    else
                        frames = KStream.theEmptyStream;
                    break;
            }

            // The applies in StartStageThree and StartStageFive pass empty args, so they always
            // match and never bring their null exp into this mismatch block.
            if ((object)frames == KStream.theEmptyStream)
            {
                if ((object)exp == Symbols2.z116785)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }

            return
                result;
        }
    }
}
