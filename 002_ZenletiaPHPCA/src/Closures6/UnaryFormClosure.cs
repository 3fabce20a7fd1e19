/*
 * Implements a one-argument form that accepts a single Scope value and answers with whatever
 * EmptyTag returns for no arguments. apply first runs MatchSingleArgument on the arguments. A
 * frame it returns is adjoined to the captured env before ExpandSingleArgument runs. The empty
 * stream instead sends control to the fallback that ProcedureClosure2 also uses.
 */
namespace Zenletia.PHPCA.Closures6
{
    using System;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.tokens;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    
    [Serializable()]
    public class UnaryFormClosure : ClosureAtom
    {
        /// <summary>
        /// Only id 0 has a body in apply.
        /// </summary>
        private int closureid = 0;
        
        public UnaryFormClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env)
        {
            this.closureid = cid;
        }
        
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable r_inter1 = null;
            int closureSelector = closureid;
            
            if ((closureSelector == 0))
            {
                r_inter1 = MatchSingleArgument(args, env, globals);
                // The empty stream marks a failed match; any other result is the frame holding
                // Sco.
                if ((r_inter1 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
                    r = ExpandSingleArgument(env.adjoin(((Frame)(r_inter1.getHead()))), globals);
            }
            // With no match, a CallXOperator exp yields no solutions and a SymbolAtom exp is
            // returned as is. Any other exp, null included, raises OutOfTheLanguageException.
            if ((r_inter1 == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
            {
                if ((exp == Closures6.WellKnownSymbols.CallXOperator))
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                else if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
                    r = exp;
                else
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return r;
        }
        
        /// <summary>
        /// Succeeds only for exactly one argument that AMHelper.isType accepts as Scope. For (s)
        /// with s a Scope, the frame binds Sco to s. For (), (a b) or a single non-Scope value it
        /// returns the empty stream.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) 
                        && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Closures6.WellKnownSymbols.Scope, exp.car, env, globals))
                    cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Closures6.WellKnownSymbols.Sco, exp.car));
                else
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleArgument(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            // Calls EmptyTag with an empty argument list and a null exp inside the scope that
            // holds Sco, and returns its stream as is.
            return env.lookupVariable(Closures6.WellKnownSymbols.EmptyTag).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
        }
    }
}
