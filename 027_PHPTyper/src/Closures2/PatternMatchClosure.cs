/*
 * Implements two zero-argument closures over a captured environment, selected by closureid. Id 0
 * applies z11661 to the values of z11633 and m1636. Id 1 builds a stream through z11745 and passes
 * it through two chained conditional steps. Those steps are ifinternalfunction objects given this
 * instance and the label pairs 162/161 and 164/163, so the labelled cases in ifmethod serve as the
 * branch bodies. Calls with a non-empty argument list fall back to a result taken from exp.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures2
{
    [Serializable]
    public class PatternMatchClosure : ClosureAtom
    {	
        /// <summary>
        /// Branch bodies reached through the ifinternalfunction objects built in ExpandCaseFlow. A
        /// label not listed leaves result null.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env,Globals globals)
        {
            Flowable result = null;
            switch(label){
                // Labels 163 and 164 build the same argument list for m1668 up to the value of
                // m1740, then differ in the tail. 163 appends the no-argument application of
                // the_sexecuting on m1666 and m1636's value, followed by another z11669, while 164
                // appends z11741.
                case 163:
                    result =
                        env.lookupVariable(TyperSymbols.m1668).apply(
                            ((Sexp)TyperConstants.z11669).crossCons(
                                MUtils.the_sexecuting(
                                    TyperSymbols.m1666,env.lookupVariable(TyperSymbols.z11633)).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(
                                    ((Sexp)TyperConstants.m1670).crossCons(
                                        env.lookupVariable(TyperSymbols.m1740).crossCons(
                                            MUtils.the_sexecuting(
                                                TyperSymbols.m1666,env.lookupVariable(TyperSymbols.m1636)).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(
                                                ((Sexp)TyperConstants.z11669).crossCons(
                                                    Compound.nil)))))),
                            null,globals);
                    break ;
                case 164:
                    result =
                        env.lookupVariable(TyperSymbols.m1668).apply(
                            ((Sexp)TyperConstants.z11669).crossCons(
                                MUtils.the_sexecuting(
                                    TyperSymbols.m1666,env.lookupVariable(TyperSymbols.z11633)).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(
                                    ((Sexp)TyperConstants.m1670).crossCons(
                                        env.lookupVariable(TyperSymbols.m1740).crossCons(
                                            ((Sexp)TyperConstants.z11741).crossCons(
                                                Compound.nil))))),
                            null,globals);
                    break ;
                // Returns Globals.FALSE as this branch's value without consulting env.
                case 161:
                    result =
                        Globals.FALSE;	
                    break ;
                // Unlike labels 163 and 164, the the_sexecuting result here is placed in the list
                // as is, not applied, after the value of m1636.
                case 162:
                    result =
                        env.lookupVariable(TyperSymbols.m1742).apply(
                            env.lookupVariable(TyperSymbols.m1636).crossCons(
                                MUtils.the_sexecuting(
                                    TyperSymbols.z11743,env.lookupVariable(TyperSymbols.m1744)).crossCons(
                                    Compound.nil)),
                            null,globals);	
                    break ;
            }
            return result ;
        }
	
        /// <summary>
        /// Set once by the constructor and read by apply to decide which body runs. Only ids 0 and
        /// 1 have a body.
        /// </summary>
        private int closureid = 0 ;
        public PatternMatchClosure(int cid, Environment env, Globals globals) : base(env)
        {
            this.closureid = cid ;
        }
	
        public override Flowable apply(
            Compound args,
            Flowable exp,
            Globals globals)
        {
            Flowable result = null ;
            Flowable fthis = null ;
            switch (this.closureid) {
                case 1:
                    // Only an empty argument list runs the body. The body gets env adjoined with
                    // the head of an empty PairFrame rather than env itself.
                    if(args == Compound.nil){
                        Frame frame = PairFrame.nil ;
                        result =
                            ExpandCaseFlow(
                                env.adjoin((Frame)frame.getHead()),
                                globals);						
                    }else{
                        fthis = KStream.theEmptyStream ;
                    }
                    break;
                case 0:
                    if(args == Compound.nil){
                        Frame frame = PairFrame.nil ;
                        result =
                            BuildInitialFrame(
                                env.adjoin((Frame)frame.getHead()),
                                globals);						
                    }else{
                        fthis = KStream.theEmptyStream ;
                    }
                    break;
            }
            // Fallback for unmatched arguments. An exp equal to z11821 gives the empty stream, any
            // other SymbolAtom is returned as the result, and anything else raises
            // OutOfTheLanguageException. For example, a one-element args with a symbol exp returns
            // that symbol.
            if(fthis == KStream.theEmptyStream){
                if(exp == TyperSymbols.z11821){
                    result = KStream.theEmptyStream ;
                }else if(exp is SymbolAtom){
                    result = exp ;
                }else{
                    throw new OutOfTheLanguageException(exp);
                }
            }
            return result ;
        }

        /// <summary>
        /// The m1746 call gets one argument, the no-argument application of the_sexecuting on m1666
        /// and z11633's value. Its result and z11747's value are then passed to z11745. That stream
        /// is flatmapped through the 162/161 step, and the stream produced is flatmapped again
        /// through the 164/163 step.
        /// </summary>
        public Flowable ExpandCaseFlow(Environment env, Globals globals)
        {
            return
                env.lookupVariable(TyperSymbols.z11745).apply(
                    env.lookupVariable(TyperSymbols.m1746).apply(
                        MUtils.the_sexecuting(
                            TyperSymbols.m1666,env.lookupVariable(TyperSymbols.z11633)).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(
                            Compound.nil),
                        null,globals).crossCons(
                        env.lookupVariable(TyperSymbols.z11747).crossCons(
                            Compound.nil)),
                    null,globals).flatmap(
                new ifinternalfunction(
                    162,
                    161,
                    this,
                    env,globals)).flatmap(
                new ifinternalfunction(
                    164,
                    163,
                    this,
                    env,globals));				
        }

        /// <summary>
        /// Passes the current values of z11633 and m1636, in that order, to z11661 and returns its
        /// result unchanged.
        /// </summary>
        public Flowable BuildInitialFrame(Environment env, Globals globals)
        {
            return
                env.lookupVariable(TyperSymbols.z11661).apply(
                    env.lookupVariable(TyperSymbols.z11633).crossCons(
                        env.lookupVariable(TyperSymbols.m1636).crossCons(
                            Compound.nil)),
                    null,globals);
        }
    }
}
