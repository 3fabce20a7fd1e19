/*
 * Implements four small closure bodies in one ClosureAtom subclass, chosen by the closureid fixed
 * at construction. apply matches the argument list against the chosen pattern, extends the
 * captured environment with the resulting frame and evaluates the body; a failed match falls back
 * on exp. Closure 0 takes one value and hands a new closure 1, built over its own extended
 * environment, to the function bound to z12711 along with that value. Closure 1 therefore later
 * runs in an environment that also holds the m2614 binding.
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
    public class ChainClosure: ClosureAtom
    {


        /// <summary>
        /// Body of closure 3: takes no arguments and returns whatever m2644 holds in the
        /// environment.
        /// </summary>
        public Flowable ReturnResult(Environment env, Globals globals)
        {
	     return
			env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Body of closure 2; the same lookup as ReturnResult, reached under a different closureid.
        /// </summary>
        public Flowable ReturnBoundResult(Environment env, Globals globals)
        {
	     return
			env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Pattern for closure 0: accepts exactly one argument and binds it to m2614. For example,
        /// args (x) gives a frame with m2614 = x, while () or (x y) give the empty stream, which
        /// apply treats as no match.
        /// </summary>
        public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
        {
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
	               fm=fm.addBinding(new Binding(KnownSymbols.m2614,exp.car));
		    return fm;
		}
		else
		    return KStream.theEmptyStream;
	   }
        }

        /// <summary>
        /// Body of closure 0. Builds the two-element argument list (new closure 1, value of m2614)
        /// and applies the function bound to z12711 to it; the new closure 1 captures env, which
        /// already has the m2614 binding adjoined.
        /// </summary>
        public Flowable ExpandRecursive(Environment env, Globals globals)
        {
	     return
			env.lookupVariable(KnownSymbols.z12711).apply(new ChainClosure(1, env, globals).crossCons(env.lookupVariable(KnownSymbols.m2614).crossCons((Flowable) Compound.nil)),null,globals);
        }

        /// <summary>
        /// Pattern for closure 1: the same single-argument rule as BindSingleValue, but the
        /// argument is bound to m2714.
        /// </summary>
        public Flowable BindRestArgument(Compound exp, Environment env, Globals globals)
        {
	    Frame fm = PairFrame.nil;
	    {
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
	               fm=fm.addBinding(new Binding(KnownSymbols.m2714,exp.car));
		    return fm;
		}
		else
		    return KStream.theEmptyStream;
	   }
        }

        /// <summary>
        /// Body of closure 1: builds an executor from z12713 and the value bound to m2714 via
        /// MUtils.the_sexecuting, then applies it to the one-element list holding the value of
        /// m2644.
        /// </summary>
        public Flowable ApplyExecuting(Environment env, Globals globals)
        {
	     return
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable) Compound.nil),null,globals);
        }

        /// <summary>
        /// Selects which pattern and body apply runs; set only by the constructor.
        /// </summary>
        private int closureid = 0;

        public ChainClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Matches args against the pattern for closureid, then evaluates the body in env extended
        /// with the matched frame. The result is null when closureid is not 0 to 3, since neither
        /// ep nor res is set then.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable res = null;
            Flowable ep = null;
            switch (closureid) {
                case 1:
                   ep = BindRestArgument(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = ApplyExecuting(env.adjoin((Frame)ep.getHead()),globals);
                break;
                case 3:
                   // Closures 3 and 2 accept only an empty argument list and bind nothing, so the
                   // frame is PairFrame.nil.
                   if(args == Compound.nil){
                      ep = PairFrame.nil;
                      res = ReturnResult(env.adjoin((Frame)ep.getHead()),globals);
                  }
                   else
                      ep = KStream.theEmptyStream;
                break;
                case 2:
                   if(args == Compound.nil){
                      ep = PairFrame.nil;
                      res = ReturnBoundResult(env.adjoin((Frame)ep.getHead()),globals);
                  }
                   else
                      ep = KStream.theEmptyStream;
                break;
                case 0:
                   ep = BindSingleValue(args,env,globals);
                   if(ep != KStream.theEmptyStream)
                          res = ExpandRecursive(env.adjoin((Frame)ep.getHead()),globals);
                break;
            }
            // No match: if exp is the symbol z12789 the result is the empty stream, any other
            // symbol is returned as is, and anything else raises OutOfTheLanguageException.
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
