/*
 * Gives access to a few shared variables through closures chosen by id. Ids 0, 2 and 3 take one
 * argument and write it with setVariable into z17997, z18001 or z18003. Id 1 takes no arguments
 * and reads z18001. Each write first binds the argument in a fresh frame so the body can name it,
 * then copies it out to the target variable.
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
    public class VariableClosure : ClosureAtom {
        /// <summary>
        /// One argument that passes the m8042 type test, bound to m8038; a failing test or any
        /// other length gives the empty stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if((exp!=Compound.nil)&&((exp.cdr)==Compound.nil)){if((AMHelper.isType(SymbolTable2.m8042,(exp.car),env,globals)))res = res.addBinding(new Binding(SymbolTable2.m8038,(Flowable)(exp.car)));else return KStream.theEmptyStream;return res;}else return KStream.theEmptyStream;}
        public Flowable CopyBoundArgument(Environment env, Globals globals){return env.setVariable(SymbolTable2.z18003,env.lookupVariable(SymbolTable2.m8038));}
        /// <summary>
        /// Accepts any single value, bound to z18017 only so CopyOperand can read it.
        /// </summary>
        public Flowable BindOperand(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if((exp!=Compound.nil)&&((exp.cdr)==Compound.nil)){res = res.addBinding(new Binding(SymbolTable2.z18017,(Flowable)(exp.car)));return res;}else return KStream.theEmptyStream;}
        /// <summary>
        /// Ids 2 and 1 pair up when built over the same env. Calling id 2 with (v) and then id 1
        /// with () returns v, because both go through z18001.
        /// </summary>
        public Flowable CopyOperand(Environment env, Globals globals){return env.setVariable(SymbolTable2.z18001,env.lookupVariable(SymbolTable2.z18017));}
        public Flowable ReadResult(Environment env, Globals globals){return env.lookupVariable(SymbolTable2.z18001);}
        public Flowable BindValue(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if((exp!=Compound.nil)&&((exp.cdr)==Compound.nil)){res = res.addBinding(new Binding(SymbolTable2.m7998,(Flowable)(exp.car)));return res;}else return KStream.theEmptyStream;}
        /// <summary>
        /// Writes z17997; PreludeConstructor.execbody uses this form to store the current value of
        /// z17997 back into it.
        /// </summary>
        public Flowable StoreValue(Environment env, Globals globals){return env.setVariable(SymbolTable2.z17997,env.lookupVariable(SymbolTable2.m7998));}
        
        public override Flowable apply(Compound args, Flowable exp,Globals globals){
            Flowable f = null;Flowable frm = null;switch(closureid){
                case 3: frm = BindTypedArgument(args,env,globals); if(frm!=KStream.theEmptyStream) f = CopyBoundArgument(env.adjoin((Frame)frm.getHead()), globals); break;
                case 2: frm = BindOperand(args,env,globals); if(frm!=KStream.theEmptyStream) f = CopyOperand(env.adjoin((Frame)frm.getHead()), globals); break;
                case 1: if(args==Compound.nil){frm = PairFrame.nil;f = ReadResult(env.adjoin((Frame)frm.getHead()),globals);}else frm = KStream.theEmptyStream; break;
                case 0: frm = BindValue(args,env,globals); if(frm!=KStream.theEmptyStream) f = StoreValue(env.adjoin((Frame)frm.getHead()), globals); break;
            }
            // Reached when the arity or type check fails. It returns the empty stream for m7956,
            // returns any other symbol exp unchanged, and otherwise throws.
            if(frm == KStream.theEmptyStream) if(exp==SymbolTable2.m7956) f= KStream.theEmptyStream; else if(exp is SymbolAtom) f= exp; else throw new OutOfTheLanguageException(exp);
            return f;
        }
        private int closureid = 0;
        public VariableClosure(int cid, Environment env, Globals globals): base(env){
            closureid = cid;
        }
    }
}
