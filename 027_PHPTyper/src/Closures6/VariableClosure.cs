/*
 * Provides four closure bodies, chosen by closureid, that read and write variables through the
 * captured environment. Closure 3 takes one value, stores it into m2652 and returns m2644; closure
 * 2 returns what m2652 holds. Closure 1 takes one argument passing the z12689 type test and
 * replaces m2650 with z12695 applied to the old m2650 and that argument. Closure 0 returns m2650,
 * so calls to closure 1 combine each argument into m2650 step by step before closure 0 reads it.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
    [Serializable]
    public class VariableClosure: ClosureAtom
    {


        /// <summary>
        /// Pattern for closure 3: exactly one argument, bound to m2706; () or a longer list gives
        /// the empty stream.
        /// </summary>
        public Flowable BindSingleHead(Compound exp, Environment env, Globals globals)
        {
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
	               fm=fm.addBinding(new Binding(KnownSymbols.m2706,exp.car));
		    return fm;
		}
		else
		    return KStream.theEmptyStream;
	   }
        }

        /// <summary>
        /// Body of closure 3. The setVariable result is forced with forceAllSolutions so the store
        /// into m2652 is evaluated here; the value returned is m2644, not the stored value.
        /// </summary>
        public Flowable StoreFirstResult(Environment env, Globals globals)
        {
	     env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
			
		
		        return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Body of closure 2: takes no arguments and returns the value of m2652.
        /// </summary>
        public Flowable ReturnStored(Environment env, Globals globals)
        {
	     return
			env.lookupVariable(KnownSymbols.m2652);
        }

        /// <summary>
        /// Pattern for closure 1: exactly one argument that must pass AMHelper.isType with z12689;
        /// it is then bound to z12685.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
		    if(AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals))
		        fm=fm.addBinding(new Binding(KnownSymbols.z12685,exp.car));
		    else
		        return KStream.theEmptyStream; // Primitive atom type. It does not match.
		    return fm;
		}
		else
		    return KStream.theEmptyStream;
	   }
        }

        /// <summary>
        /// Body of closure 1. Computes z12695 applied to (old m2650, argument) and writes the
        /// result back to m2650. Unlike StoreFirstResult, it returns setVariable's result without
        /// forcing it.
        /// </summary>
        public Flowable ApplyToStored(Environment env, Globals globals)
        {
	     return
			env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12695).apply(env.lookupVariable(KnownSymbols.m2650).crossCons(env.lookupVariable(KnownSymbols.z12685).crossCons((Flowable) Compound.nil)),null,globals));
        }

        /// <summary>
        /// Body of closure 0: takes no arguments and returns the value of m2650.
        /// </summary>
        public Flowable ReturnAccumulated(Environment env, Globals globals)
        {
	     return
			env.lookupVariable(KnownSymbols.m2650);
        }

        /// <summary>
        /// Selects the pattern and body in apply; set once in the constructor.
        /// </summary>
        private int closureid = 0;

        public VariableClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Matches args for closureid and evaluates the body in env adjoined with the matched
        /// frame; an unknown closureid returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable ep = null;
            switch (closureid) {
                case 3:
                   ep = BindSingleHead(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = StoreFirstResult(env.adjoin((Frame)ep.getHead()),globals);
                break;
                case 2:
                   // Closures 2 and 0 match only an empty argument list and add an empty frame.
                   if(args == Compound.nil){
                      ep = PairFrame.nil;
                      res = ReturnStored(env.adjoin((Frame)ep.getHead()),globals);
                  }
                   else
                      ep = KStream.theEmptyStream;
                break;
                case 1:
                   ep = BindTypedArgument(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = ApplyToStored(env.adjoin((Frame)ep.getHead()),globals);
                break;
                case 0:
                   if(args == Compound.nil){
                      ep = PairFrame.nil;
                      res = ReturnAccumulated(env.adjoin((Frame)ep.getHead()),globals);
                  }
                   else
                      ep = KStream.theEmptyStream;
                break;
            }
            // On no match the result is the empty stream for exp equal to z12789, exp itself for
            // any other symbol, and an OutOfTheLanguageException otherwise.
            if(ep == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789)
                    res = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                        res = exp; // Symbol
                    else
                        throw new OutOfTheLanguageException(exp);
            return res;
        }
    }
}
