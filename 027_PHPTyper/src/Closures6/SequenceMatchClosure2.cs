/*
 * Implements four closures in one class, picked by construction id, plus the branch bodies for two
 * conditional steps inside a stream pipeline. Id 3 accepts one argument of type z12755, binds it
 * to m2614, and flat-maps the stream in z12741 through two ifinternalfunction stages. The label
 * pairs of those stages route back into ifmethod on this closure. Id 2 binds any single argument
 * to z12645, copies it into m2644, and applies z12641 to it. Ids 1 and 0 accept one argument only
 * when it passes the type check with m2730, and they bind nothing. Id 1 then returns FALSE, while
 * id 0 returns m2644, the variable that id 2 assigns. Failed matches follow the shared
 * symbol-or-exception rule.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.values;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
    [Serializable]
    public class SequenceMatchClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Set by the constructor and read only by apply's switch.
        /// </summary>
        private int closureid = 0;

        public SequenceMatchClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
            base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Holds the branch bodies, looked up by numeric label; only labels 237 to 240 have cases,
        /// and any other label leaves result null. ChainInternalFunctions pairs the labels as 238
        /// with 237 and 240 with 239, one pair per step. The env received here is the one handed to
        /// those stages, which already binds m2614.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label)
            {
                // Label 239 returns the matched argument from m2614 unchanged.
                case 239:
                    result = env.lookupVariable(Closures6.KnownSymbols.m2614);
                    break;
                // Label 240 applies m2746 to a four-element list: z12747 applied to m2614's value,
                // the constant m2748, z12749 applied to m2650's value, and the constant m2750.
                // Both inner apply calls return before m2746's apply is invoked, because C#
                // evaluates arguments first.
                case 240:
                    result = env.lookupVariable(Closures6.KnownSymbols.m2746).apply(env.lookupVariable(Closures6.KnownSymbols.z12747).apply(env.lookupVariable(Closures6.KnownSymbols.m2614).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Closures6.TypeLabels.m2748)).crossCons(env.lookupVariable(Closures6.KnownSymbols.z12749).apply(env.lookupVariable(Closures6.KnownSymbols.m2650).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Closures6.TypeLabels.m2750)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
                    break;
                // Label 237 yields the constant FALSE without reading any variables.
                case 237:
                    result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                    break;
                // Label 238 applies z12751 to the two-element list (m2650's value, z12651's
                // value).
                case 238:
                    result = env.lookupVariable(Closures6.KnownSymbols.z12751).apply(env.lookupVariable(Closures6.KnownSymbols.m2650).crossCons(env.lookupVariable(Closures6.KnownSymbols.z12651).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Accepts a one-element list only when AMHelper.isType with z12755 approves the element,
        /// which is then bound to m2614. A wrong length and a failed check both give the empty
        /// stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTypedArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Closures6.KnownSymbols.z12755, exp.car, env, globals))
                    theFrame = theFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.KnownSymbols.m2614, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car)));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// The stream in z12741 is flat-mapped through the 238/237 stage. That stage's output is
        /// then flat-mapped through the 240/239 stage, so the second step works on what the first
        /// produced. Both stages receive this closure and the extended env, which lets their
        /// ifmethod bodies read m2614.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ChainInternalFunctions(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.z12741).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(238, 237, this, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.ifinternalfunction(240, 239, this, env, globals));
        }

        /// <summary>
        /// Binds any single argument to z12645 without a type test. Lists of the wrong length give
        /// the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindUntypedArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                theFrame = theFrame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.KnownSymbols.z12645, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car)));
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateBoundArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // The assignment stream is forced and discarded, so m2644 holds the argument before
            // z12641 is applied. ReturnResultValue later reads this value.
            env.setVariable(Closures6.KnownSymbols.m2644, env.lookupVariable(Closures6.KnownSymbols.z12645)).forceAllSolutions();
            // z12641 receives the one-element list holding the argument, and its result is
            // returned.
            return env.lookupVariable(Closures6.KnownSymbols.z12641).apply(env.lookupVariable(Closures6.KnownSymbols.z12645).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
        }

        /// <summary>
        /// Succeeds only for a one-element list whose element passes isType with m2730. Success
        /// returns the empty frame because the body needs no binding. A failed check or a wrong
        /// length returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireNotTypeMatch(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Closures6.KnownSymbols.m2730, exp.car, env, globals))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
        }

        /// <summary>
        /// Performs the same test as RequireNotTypeMatch; apply uses this one for id 0.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RequireNotTypeCheck(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame theFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (!(((object) (exp)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && ((object) (exp.cdr)) == ((object) (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Closures6.KnownSymbols.m2730, exp.car, env, globals))
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return theFrame;
            }
            else
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }

        /// <summary>
        /// Returns m2644, the value EvaluateBoundArgument assigns.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnResultValue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            return env.lookupVariable(Closures6.KnownSymbols.m2644);
        }

        /// <summary>
        /// Ids 1 and 0 apply the same shape and type test and differ only in their body: FALSE for
        /// id 1, m2644 for id 0. For example, an id-2 closure applied to (v) sets m2644 to v and
        /// returns z12641 applied to (v). Applied to (v w), it fails the match instead.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
            switch (this.closureid)
            {
                case 3:
                    frames = this.BindTypedArgument(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.ChainInternalFunctions(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
                case 2:
                    frames = this.BindUntypedArgument(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.EvaluateBoundArgument(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
                case 1:
                    frames = this.RequireNotTypeMatch(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
                case 0:
                    frames = this.RequireNotTypeCheck(args, env, globals);
                    if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                        result = this.ReturnResultValue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (frames.getHead())), globals);
                    break;
            }
            // A failed match is resolved from exp alone. The z12789 symbol becomes the empty
            // stream, another SymbolAtom is returned unchanged, and any other value throws
            // OutOfTheLanguageException.
            if (frames == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                if (((object) (exp)) == ((object) (Closures6.KnownSymbols.z12789)))
                    result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                    result = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return result;
        }
    }
}
