/*
 * Registers a built-in type constructor and, in execbody, fills its captured environment with
 * runtime closures and a few values computed from them. Construction binds the instance under
 * m1722, and DefineConstructor binds it again under the given functor. execbody defines names in a
 * fixed order. m1756 and m1764 are computed first, and every closure created afterwards shares
 * this same env, so those closures later read and change these bindings. match accepts only an
 * empty argument list.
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
    public class BuiltinTypeConstructor : TypeConstructor
    {
        /// <summary>
        /// Returns whatever env.defineVariable yields. The constructor call inside has already
        /// bound the same instance under m1722 before functor is bound to it.
        /// </summary>
        public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
        {
            return	
                env.defineVariable(
                    functor,
                    new BuiltinTypeConstructor(env, globals));
        }
        
        public override void execbody(Environment env, Globals globals)
        {
            // Must run first. The value of z11757 is applied to a one-element list holding
            // ProcedureClosure(0), and the result becomes m1756, which the next definition and
            // ProcedureClosure ids 1 to 3 look up.
            env.defineVariable(
                TyperSymbols.m1756,
                env.lookupVariable(TyperSymbols.z11757).apply(
                    ((Sexp)new ProcedureClosure(0,env,globals)).crossCons(		
                        Compound.nil),
                    null,globals));
            // Reads the m1756 just defined above, so swapping these two definitions would run the
            // lookup before m1756 is bound here. ProcedureClosure id 3 later overwrites m1764.
            env.defineVariable(
                TyperSymbols.m1764,
                env.lookupVariable(TyperSymbols.z11765).apply(
                    env.lookupVariable(TyperSymbols.m1756).crossCons(
                        Compound.nil),
                    null,globals));
            // The other ProcedureClosure ids are bound directly. Each closure below differs only
            // by the integer id passed in, which selects its branch in apply.
            env.defineVariable(
                TyperSymbols.m1766,	
                new ProcedureClosure(1,env,globals));
            env.defineVariable(
                TyperSymbols.m1774,
                new ProcedureClosure(2,env,globals));
            env.defineVariable(
                TyperSymbols.m1778,
                new ProcedureClosure(3,env,globals));
            env.defineVariable(
                TyperSymbols.m1784,
                new FrameClosure(0,env,globals));
            env.defineVariable(
                TyperSymbols.z11787,
                new FrameClosure(1,env,globals));
            env.defineVariable(
                TyperSymbols.z11791,
                new FrameClosure(2,env,globals));
            env.defineVariable(
                TyperSymbols.z11797,
                new FrameClosure(3,env,globals));
            env.defineVariable(
                TyperSymbols.m1666,
                new ScopeClosure(0,env,globals));
            env.defineVariable(
                TyperSymbols.z11825,
                new ScopeClosure(4,env,globals));
            env.defineVariable(
                TyperSymbols.z11839,
                new LogicClosure(0,env,globals));
            env.defineVariable(
                TyperSymbols.z11829,
                new LogicClosure(1,env,globals));
            env.defineVariable(
                TyperSymbols.z11853,
                new LogicClosure(2,env,globals));
            // Unlike its neighbours, m1872 holds the result of calling m1640 with no arguments at
            // this point, not a closure, so m1640 must already be bound in env when execbody runs.
            env.defineVariable(
                TyperSymbols.m1872,
                env.lookupVariable(TyperSymbols.m1640).apply(
                    Compound.nil,null,globals));
            env.defineVariable(
                TyperSymbols.z11873,
                new LogicClosure(3,env,globals));
            env.defineVariable(
                TyperSymbols.m1880,
                new ConditionalClosure2(0,env,globals));
            env.defineVariable(
                TyperSymbols.z11889,
                new ConditionalClosure2(2,env,globals));
            env.defineVariable(
                TyperSymbols.m1894,
                new ConditionalClosure2(3,env,globals));
            env.defineVariable(
                TyperSymbols.z11657,
                new ConditionalClosure(0,env,globals));
            env.defineVariable(
                TyperSymbols.z11663,
                new ConditionalClosure(2,env,globals));
        }
        
        public override Flowable match(
            Compound exp,
            Environment env,
            Globals globals)
        {
            // Succeeds with an empty frame only for an empty argument list. Any argument, even a
            // one-element list, yields KStream.theEmptyStream as the failure value.
            Frame bindings = PairFrame.nil;
            if(exp == Compound.nil){
                return bindings ;
            }else{
                return KStream.theEmptyStream ;
            }
        }
        
        /// <summary>
        /// Passes z11903 to the base, keeps env and globals for execbody, sets type to m1722 and
        /// binds this instance under m1722 in e as part of construction.
        /// </summary>
        public BuiltinTypeConstructor(Environment e, Globals g) : base(TyperSymbols.z11903)
        {
            this.env = e;
            this.globals = g;
            this.type = TyperSymbols.m1722 ;
            e.defineVariable(TyperSymbols.m1722,this);
        }
    }
}
