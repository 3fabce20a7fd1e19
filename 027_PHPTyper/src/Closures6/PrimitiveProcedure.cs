/*
 * A closure whose apply method runs one of four zero-argument bodies, chosen by the id given at
 * construction. Each body runs in the captured environment extended with the head of an empty pair
 * frame. When arguments are passed, the call does not run a body; instead the exp parameter
 * decides whether to return the empty stream, return exp itself, or throw.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.actions;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.generics;
using Zenletia.Kablok.Runtime.evaluator.macrowork;
using Zenletia.Kablok.Runtime.evaluator.recursion;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.graphical;
using Zenletia.Kablok.Runtime.gui;
using Zenletia.Kablok.Runtime.io;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.streams;
using Zenletia.Kablok.Runtime.parser.tokens;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.test;
using Zenletia.Kablok.Runtime.types;
using Zenletia.Kablok.Runtime.validation;
using Zenletia.Kablok.Runtime.xml;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
    [Serializable()]
    public class PrimitiveProcedure : ClosureAtom 
    {
        /// <summary>
        /// Builds the one-element argument list holding TypeLabels.m5474 on the first call, stores
        /// it in TypeLabels.z15475, and reuses it on later calls.
        /// </summary>
        public Flowable ApplyCachedArgs(Environment env, Globals globals)
        {
            Flowable actionResult = env.lookupVariable(KnownSymbols.m2742).apply(TypeLabels.z15475 ?? (TypeLabels.z15475=new Compound(TypeLabels.m5474, (Compound)Compound.nil)) , ((Flowable)null), globals);
            return actionResult;
        }
        
	    public Flowable InvokeWithNoArgs(Environment env, Globals globals)
	    {
	        // Applies the procedure bound to KnownSymbols.z15317 to an empty argument list.
	        Flowable actionResult = env.lookupVariable(KnownSymbols.z15317).apply((Compound)Compound.nil, ((Flowable)null), globals);
	        return actionResult;
	    }
        
	    public Flowable ReturnTrue(Environment env, Globals globals)
	    {
	        Flowable actionResult = Globals.TRUE;
	        return actionResult;
	    }
        
	    public Flowable ApplyCrossConsNil(Environment env, Globals globals)
	    {
	        // The argument list is the result of calling crossCons with nil on the value bound to
	        // KnownSymbols.m2644.
	        Flowable actionResult = env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), ((Flowable)null), globals);
	        return actionResult;
	    }
        
        /// <summary>
        /// Selects the body in apply: 0 runs ApplyCrossConsNil, 1 ReturnTrue, 2 InvokeWithNoArgs, 3
        /// ApplyCachedArgs.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// The globals parameter is not stored; apply and the bodies take globals per call.
        /// </summary>
        public PrimitiveProcedure(int cid,Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Only a nil argument list runs a body; for an id outside 0 to 3, fenv and ret both stay
        /// null and null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable ret = null;
            Flowable fenv = null;
            switch (closureid)
            {
                
                case 0:
                    if (args == Compound.nil)
                    {
                        // An empty frame is adjoined, so the body sees the captured environment
                        // plus a frame with no bindings.
                        fenv = PairFrame.nil;
                        ret = ApplyCrossConsNil(env.adjoin(fenv.getHead()), globals);
                    }
                    else
                        fenv = KStream.theEmptyStream;
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        fenv = PairFrame.nil;
                        ret = ReturnTrue(env.adjoin(fenv.getHead()), globals);
                    }
                    else
                        fenv = KStream.theEmptyStream;
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        fenv = PairFrame.nil;
                        ret = InvokeWithNoArgs(env.adjoin(fenv.getHead()), globals);
                    }
                    else
                        fenv = KStream.theEmptyStream;
                    break;
                case 3:
                    if (args == Compound.nil)
                    {
                        fenv = PairFrame.nil;
                        ret = ApplyCachedArgs(env.adjoin(fenv.getHead()), globals);
                    }
                    else
                        fenv = KStream.theEmptyStream;
                    break;
            }
            // The empty stream in fenv marks a call with arguments. Example: if exp is the very
            // object KnownSymbols.z12789, the empty stream is returned; any other SymbolAtom is
            // returned unchanged; any non-symbol throws OutOfTheLanguageException.
            if (fenv == KStream.theEmptyStream)
                if ((object)exp == (object)KnownSymbols.z12789)
                    ret = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ret = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return ret;
        }

    }
}
