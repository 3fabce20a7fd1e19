/*
 * A closure class with a single form, id 0, that takes no arguments and builds and registers a
 * value through InitializeSequence. Any argument makes the pattern fail, and apply then falls back
 * on exp.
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
    public class SequenceClosure : ClosureAtom {
        /// <summary>
        /// Three steps, each driven with forceAllSolutions before the next. First, m8340 is defined
        /// as z18341 applied to the value of z17997 and the result of calling m8500. Second, m8300
        /// is replaced by m8342 applied to m8340 and the old m8300, which needs m8340 already
        /// defined. Third, the z18055 member of m8340 is invoked with the result of calling m8052.
        /// Returns the value then bound to m8340.
        /// </summary>
        public Flowable InitializeSequence(Environment env, Globals globals){(env.defineVariable(SymbolTable2.m8340,env.lookupVariable(SymbolTable2.z18341).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.m8500).apply(Compound.nil,null,globals).crossCons(Compound.nil)),null,globals))).forceAllSolutions();env.setVariable(SymbolTable2.m8300,env.lookupVariable(SymbolTable2.m8342).apply(env.lookupVariable(SymbolTable2.m8340).crossCons(env.lookupVariable(SymbolTable2.m8300).crossCons(Compound.nil)),null,globals)).forceAllSolutions();MUtils.the_sexecuting(SymbolTable2.z18055,env.lookupVariable(SymbolTable2.m8340)).apply(env.lookupVariable(SymbolTable2.m8052).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();return env.lookupVariable(SymbolTable2.m8340);}
        
        public override Flowable apply(Compound args, Flowable exp,Globals globals){
            Flowable f = null;Flowable frm = null;switch(closureid){
                case 0: if(args==Compound.nil){frm = PairFrame.nil;f = InitializeSequence(env.adjoin((Frame)frm.getHead()),globals);}else frm = KStream.theEmptyStream; break;
            }
            // A call that passes null for exp and any arguments ends in OutOfTheLanguageException
            // here.
            if(frm == KStream.theEmptyStream) if(exp==SymbolTable2.m7956) f= KStream.theEmptyStream; else if(exp is SymbolAtom) f= exp; else throw new OutOfTheLanguageException(exp);
            return f;
        }
        private int closureid = 0;
        public SequenceClosure(int cid, Environment env, Globals globals): base(env){
            closureid = cid;
        }
    }
}
