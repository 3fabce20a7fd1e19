/*
 * Implements one closure whose behaviour is chosen by the id passed to its constructor, and apply
 * switches on that id. Id 1 matches a one-element argument list whose element passes the functor
 * check against z18811 with nothing after it, then reads z17997 from the captured environment
 * adjoined with the match frame. Id 0 matches a one-element list whose element has type z18805,
 * binds it as z18109, and runs InvokeAndRecord. When nothing matches, the exp argument decides
 * whether apply returns the empty stream, returns exp itself, or throws.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.iterator;
using Zenletia.Kablok.Runtime.evaluator.streams.sources;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using RTS = Zenletia.Kablok.Runtime.RuntimeServicesSpace;
namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class ClosureFunctor : ClosureAtom
    {
        /// <summary>
        /// Only ids 0 and 1 have a case in apply; any other id leaves both tmp_0 and result null,
        /// so apply returns null.
        /// </summary>
        private int closureid = 0;
    
        public Flowable MatchSingleArgument(
            Compound exp,
            Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Accepts exactly one argument: for (x), x goes on to MatchExpression, while () or (x
            // y) yields the empty stream.
            if ((((object)(exp))!=((object)(Compound.nil)) && ((object)(exp.cdr))==((object)(Compound.nil)))) return MatchExpression(exp.car, frame, env, globals);
            else return KStream.theEmptyStream;
        }
        public Flowable MatchExpression(
            Sexp exp,
            Frame cframe,
            Environment env,
            Globals globals)
        {
            // A null result from the check counts as no match; otherwise exp is replaced by the
            // checked expression, and its tail after the head must be empty.
            if ((((object)(exp=WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18811)))!=((object)(null)))) return MatchEmptyTail(((Compound)exp).cdr, cframe, env, globals);
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Succeeds with the unchanged frame only when the tail is nil, so the frame itself serves
        /// as the single solution.
        /// </summary>
        public Flowable MatchEmptyTail(
            Compound exp,
            Frame cframe,
            Environment env,
            Globals globals)
        {
            // {λ([],cframe)}
            if ((((object)(exp))==((object)(Compound.nil)))) return cframe;
            else return KStream.theEmptyStream;
        }
        public Flowable ReadResultVariable( Environment env, Globals globals)
        {
            // Callers pass the captured environment already adjoined with the match frame, so the
            // lookup sees any bindings that the match made.
            return env.lookupVariable(SymbolTable2.z17997);
        }
        public Flowable MatchTypedArgument(
            Compound exp,
            Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if ((((object)(exp))!=((object)(Compound.nil)) && ((object)(exp.cdr))==((object)(Compound.nil))))
            {
                // {pair} <= {exp}
                if (AMHelper.isType(SymbolTable2.z18805, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolTable2.z18109, exp.car));
                else return KStream.theEmptyStream;
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable InvokeAndRecord( Environment env, Globals globals)
        {
            // Runs the z18151 executor over the value bound to z18109 with z17997 as its only
            // argument, drains every solution, and stores the result as z18655 in the adjoined
            // environment.
            env.defineVariable(SymbolTable2.z18655, MUtils.the_sexecuting(SymbolTable2.z18151, env.lookupVariable(SymbolTable2.z18109)) . apply ( env.lookupVariable(SymbolTable2.z17997) . crossCons ( Compound.nil) , null, globals)).forceAllSolutions();
            // Applies m8108 to the list (z18655 z18109 z17997) only for its effects; the stream is
            // drained and its value is dropped.
            env.lookupVariable(SymbolTable2.m8108) . apply ( env.lookupVariable(SymbolTable2.z18655) . crossCons ( env.lookupVariable(SymbolTable2.z18109) .crossCons ( env.lookupVariable(SymbolTable2.z17997) . crossCons ( Compound.nil) ) ) , null, globals) . forceAllSolutions();
            return env.lookupVariable(SymbolTable2.z18655);
        }
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result=null;
            switch (label)
            {
                case 0:
                        // The frame comes from each element of the stream that apply flatmaps; the
                        // adjoined environment is kept in a static field on InternalFunction
                        // before it is read.
                        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                        // state[0] is the globals object packed into the GenericInternalFunction
                        // in apply.
                        result=ReadResultVariable(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
            }
            return result;
        }
    
        public ClosureFunctor(int cid, Environment env, Globals globals) : base (env)
        {
            closureid = cid;
        }
        public override Flowable apply ( Compound args, Flowable exp, Globals globals )
        {
            Flowable result=null;
            // Local variables
            Flowable tmp_0 = null;
            switch (closureid)
            {
                case 1:
                    tmp_0=MatchSingleArgument(args, env, globals);
                    // Only the head frame of the match stream is used, and the matchers here
                    // produce at most one frame.
                    if (((Object)tmp_0) != ((Object)KStream.theEmptyStream))
                        if (((Object)exp) != (Object)SymbolTable2.m7956) result=ReadResultVariable(env.adjoin((Frame)tmp_0.getHead()), globals);
                        else result=tmp_0.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
                    break;
                case 0:
                    tmp_0=MatchTypedArgument(args, env, globals);
                    if (((Object)tmp_0) != ((Object)KStream.theEmptyStream))
                        result=InvokeAndRecord(env.adjoin((Frame)tmp_0.getHead()), globals);
                    break;
            }
            // On no match, m7956 as exp yields the empty stream, any other SymbolAtom is returned
            // as is, and anything else throws OutOfTheLanguageException.
            if (((Object)tmp_0) == ((Object)KStream.theEmptyStream))
                if (((Object)exp) == (Object)SymbolTable2.m7956) result=KStream.theEmptyStream;
                else if (((Object)exp) is SymbolAtom) result=exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
