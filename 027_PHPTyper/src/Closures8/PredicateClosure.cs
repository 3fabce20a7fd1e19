/*
 * Behaviour is fixed by the id given at construction. Each id pairs a pattern method with a body
 * method: the pattern checks the argument list and returns a Frame of bindings or
 * KStream.theEmptyStream, and the body runs in env adjoined with that frame. Ids 0 and 1 answer
 * FALSE for a single argument. Id 2 passes one argument on to m8330 together with z17997, and id 3
 * takes no arguments and calls z18093.
 */
using System;

using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.constants;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.tokenizer;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.tools;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.generator;


namespace PHPTyper.Closures8
{
    [Serializable]
    public class PredicateClosure : ClosureAtom {
        /// <summary>
        /// Calls z18093 with a two-element list. The first element is Literals.ClassMarker. The
        /// second is the result of invoking, with no arguments, what MUtils.the_sexecuting gives
        /// for z17957 on the value of z18207.
        /// </summary>
        public Flowable BuildPredicateCall(Environment env, Globals globals){return env.lookupVariable(SymbolTable2.z18093).apply(Literals.ClassMarker.crossCons(MUtils.the_sexecuting(SymbolTable2.z17957,env.lookupVariable(SymbolTable2.z18207)).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals);}
        /// <summary>
        /// Matches exactly one argument, so (v) is accepted but () and (v w) are not. v must also
        /// pass the m8334 type test, and it is bound to z18109 so ApplyPredicate can read it.
        /// </summary>
        public Flowable BindPredicateArgument(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if((exp!=Compound.nil)&&((exp.cdr)==Compound.nil)){if((AMHelper.isType(SymbolTable2.m8334,(exp.car),env,globals)))res = res.addBinding(new Binding(SymbolTable2.z18109,(Flowable)(exp.car)));else return KStream.theEmptyStream;return res;}else return KStream.theEmptyStream;}
        public Flowable ApplyPredicate(Environment env, Globals globals){return env.lookupVariable(SymbolTable2.m8330).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)),null,globals);}
        /// <summary>
        /// Same one-argument shape, tested against z17993, but nothing is bound, so the returned
        /// frame stays empty.
        /// </summary>
        public Flowable CheckTypeArgument(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if((exp!=Compound.nil)&&((exp.cdr)==Compound.nil)){if((AMHelper.isType(SymbolTable2.z17993,(exp.car),env,globals)))
                {}else return KStream.theEmptyStream;return res;}else return KStream.theEmptyStream;}
        public Flowable ReturnFalse(Environment env, Globals globals){return (Flowable)Globals.FALSE;}
        /// <summary>
        /// Accepts any single argument without testing or binding it.
        /// </summary>
        public Flowable EmptyFrame(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if((exp!=Compound.nil)&&((exp.cdr)==Compound.nil))return res;else return KStream.theEmptyStream;}
        public Flowable YieldFalse(Environment env, Globals globals){return (Flowable)Globals.FALSE;}
        
        public override Flowable apply(Compound args, Flowable exp,Globals globals){
            Flowable f = null;Flowable frm = null;switch(closureid){
                case 3: if(args==Compound.nil){frm = PairFrame.nil;f = BuildPredicateCall(env.adjoin((Frame)frm.getHead()),globals);}else frm = KStream.theEmptyStream; break;
                case 2: frm = BindPredicateArgument(args,env,globals); if(frm!=KStream.theEmptyStream) f = ApplyPredicate(env.adjoin((Frame)frm.getHead()), globals); break;
                case 1: frm = CheckTypeArgument(args,env,globals); if(frm!=KStream.theEmptyStream) f = ReturnFalse(env.adjoin((Frame)frm.getHead()), globals); break;
                case 0: frm = EmptyFrame(args,env,globals); if(frm!=KStream.theEmptyStream) f = YieldFalse(env.adjoin((Frame)frm.getHead()), globals); break;
            }
            // Runs only when the pattern failed. If exp is m7956 the result is the empty stream,
            // and any other symbol in exp is returned as the result. Anything else throws,
            // including the null exp that calls made in this code pass.
            if(frm == KStream.theEmptyStream) if(exp==SymbolTable2.m7956) f= KStream.theEmptyStream; else if(exp is SymbolAtom) f= exp; else throw new OutOfTheLanguageException(exp);
            return f;
        }
        /// <summary>
        /// Set once by the constructor; selects which pattern/body pair apply uses.
        /// </summary>
        private int closureid = 0;
        public PredicateClosure(int cid, Environment env, Globals globals): base(env){
            closureid = cid;
        }
    }
}
