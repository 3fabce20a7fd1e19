/*
 * Implements four procedures over one captured environment, selected by closureid. Ids 2 and 3
 * take no arguments and work on the bindings m1756 and m1764 that BuiltinTypeConstructor.execbody
 * defines in the env it hands to these closures. Id 1 takes one argument that passes a z11635 type
 * check, binds it as z11575 and derives m1768. Id 0 takes two arguments and calls the first
 * through m1760 with the second. Each argument matcher returns either a frame, which apply adjoins
 * to env before the body runs, or KStream.theEmptyStream, which sends apply to the fallback on
 * exp.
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
    public class ProcedureClosure : ClosureAtom
    {	
        /// <summary>
        /// Branch bodies for DefineAndExpand. Label 165 yields the value of m1768 and label 166 the
        /// value of z11575, both read from the env given here.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env,Globals globals)
        {
            Flowable result = null;
            switch(label){
                case 165:
                    result =
                        env.lookupVariable(TyperSymbols.m1768);	
                    break ;
                case 166:
                    result =
                        env.lookupVariable(TyperSymbols.z11575);	
                    break ;
            }
            return result ;
        }
	
        /// <summary>
        /// Set once by the constructor. Ids 0 to 3 each select one branch in apply.
        /// </summary>
        private int closureid = 0 ;
        public ProcedureClosure(int cid, Environment env, Globals globals) : base(env)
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
                case 3:
                    if(args == Compound.nil){
                        Frame frame = PairFrame.nil ;
                        result =
                            RunBody(
                                env.adjoin((Frame)frame.getHead()),
                                globals);						
                    }else{
                        fthis = KStream.theEmptyStream ;
                    }
                    break;
                case 2:
                    if(args == Compound.nil){
                        Frame frame = PairFrame.nil ;
                        result =
                            RunAndClear(
                                env.adjoin((Frame)frame.getHead()),
                                globals);						
                    }else{
                        fthis = KStream.theEmptyStream ;
                    }
                    break;
                case 1:
                    // The matcher's result doubles as the failure flag. A frame is adjoined to env
                    // through its head, while theEmptyStream skips the body and reaches the
                    // fallback below.
                    fthis = MatchSingleArgument(
                        args,
                        env,
                        globals);
                    if(fthis != KStream.theEmptyStream){
                        result =
                            DefineAndExpand(
                                env.adjoin((Frame)fthis.getHead()),
                                globals);						
                    }
                    break;
                case 0:
                    fthis = MatchTwoArguments(
                        args,
                        env,
                        globals);
                    if(fthis != KStream.theEmptyStream){
                        result =
                            ApplyDefinedProcedure(
                                env.adjoin((Frame)fthis.getHead()),
                                globals);						
                    }
                    break;
            }
            // Fallback when the arguments do not match. An exp equal to z11821 yields the empty
            // stream, any other SymbolAtom is returned, and any other exp throws
            // OutOfTheLanguageException.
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

        public Flowable RunBody(Environment env, Globals globals)
        {
            // The assignment's result is discarded, so forceAllSolutions is what makes m1764 hold
            // m1782 before m1776 runs. m1756 itself is left unchanged.
            env.setVariable(
                TyperSymbols.m1764,
                TyperConstants.m1782).forceAllSolutions();
            return
                env.lookupVariable(TyperSymbols.m1776).apply(
                    env.lookupVariable(TyperSymbols.m1756).crossCons(
                        Compound.nil),
                    null,globals);
        }

        public Flowable RunAndClear(Environment env, Globals globals)
        {
            // The call's result is discarded, so forceAllSolutions makes it run fully before m1756
            // is reset to nil. Reversing the two steps would hand m1776 nil as m1756's value.
            env.lookupVariable(TyperSymbols.m1776).apply(
                env.lookupVariable(TyperSymbols.m1756).crossCons(
                    Compound.nil),
                null,globals).forceAllSolutions();
            return
                env.setVariable(
                    TyperSymbols.m1756,
                    Compound.nil);
        }

        public Flowable MatchSingleArgument(
            Compound exp ,
            Environment env ,
            Globals globals)
        {
            // Succeeds only for exactly one argument that AMHelper.isType accepts as z11635,
            // binding it to z11575. For example, (x) with such an x gives {z11575: x}, while (),
            // (x y) or a rejected x give KStream.theEmptyStream.
            Frame bindings = PairFrame.nil;
            // The nil test comes first so that cdr and car are read only from a non-empty list.
            if(exp != Compound.nil && ((Compound)exp).cdr == Compound.nil){
                if(AMHelper.isType(TyperSymbols.z11635,((Compound)exp).car,env,globals)){
                    bindings = bindings.addBinding(
                        new Binding(TyperSymbols.z11575,((Compound)exp).car));						
                }else{
                    return KStream.theEmptyStream;
                }
                return bindings;
            }else{
                return KStream.theEmptyStream ;
            }
        }

        /// <summary>
        /// m1768 is bound in the adjoined env to z11769 applied to the argument and the current
        /// m1756. This is forced so m1768 exists before the lookups below. Each element of m1770's
        /// stream is then routed to label 166 or 165, yielding the argument or m1768.
        /// </summary>
        public Flowable DefineAndExpand(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(
                TyperSymbols.m1768,
                env.lookupVariable(TyperSymbols.z11769).apply(
                    env.lookupVariable(TyperSymbols.z11575).crossCons(
                        env.lookupVariable(TyperSymbols.m1756).crossCons(
                            Compound.nil)),
                    null,globals))).forceAllSolutions();
            return
                env.lookupVariable(TyperSymbols.m1770).apply(
                    env.lookupVariable(TyperSymbols.m1768).crossCons(
                        Compound.nil),
                    null,globals).flatmap(
                new ifinternalfunction(
                    166,
                    165,
                    this,
                    env,globals));				
        }

        public Flowable MatchTwoArguments(
            Compound exp ,
            Environment env ,
            Globals globals)
        {
            // Binds by position with no type check. For (a b), z11575 gets a and z11761 gets b,
            // and any other length returns KStream.theEmptyStream.
            Frame bindings = PairFrame.nil;
            if(exp.Length() == 2){
                bindings = bindings.addBinding(
                    new Binding(TyperSymbols.z11575,((Compound)exp).car));
                exp = ((Compound)exp).cdr ;
                bindings = bindings.addBinding(
                    new Binding(TyperSymbols.z11761,((Compound)exp).car));
                exp = ((Compound)exp).cdr ;					
                return bindings;
            }else{
                return KStream.theEmptyStream ;
            }
        }

        /// <summary>
        /// Runs the first argument through MUtils.the_sexecuting with m1760, then applies the
        /// result to a one-element list holding the second argument.
        /// </summary>
        public Flowable ApplyDefinedProcedure(
            Environment env ,
            Globals globals)
        {
            return
                MUtils.the_sexecuting(
                    TyperSymbols.m1760,env.lookupVariable(TyperSymbols.z11575)).apply(
                    env.lookupVariable(TyperSymbols.z11761).crossCons(
                        Compound.nil),
                    null,globals);
        }
    }
}
