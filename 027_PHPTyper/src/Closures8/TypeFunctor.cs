/*
 * Defines a type constructor that, when constructed, registers itself under z17993 in the given
 * environment and records z17993 as its type. Its execbody fills an environment with a fixed set
 * of closures and values, and most of them capture that same environment. The order of steps
 * matters: z17997 and the CountFunctor stored under m7994 must be defined before m7994 is applied
 * to z17997, and m8868 must already exist before setVariable updates it. Its match accepts a
 * single argument of type z17993 and binds it to z18311.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.iterator;
using Zenletia.Kablok.Runtime.evaluator.streams.sources;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using RTS = Zenletia.Kablok.Runtime.RuntimeServicesSpace;
namespace PHPTyper.Closures8
{
    [System.Serializable]
    public class TypeFunctor : TypeConstructor
    {
        /// <summary>
        /// The constructor already defines z17993 in env; this method also binds the new instance
        /// under the given functor symbol and returns what defineVariable returns.
        /// </summary>
        public static Flowable BindTypeFunctor(
            SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(
                functor, new TypeFunctor(env, globals));
        }
    
        public override void execbody(Environment env, Globals globals)
        {
            // Calls the z18085 value with no arguments; the result is applied later, when m7994
            // runs.
            env.defineVariable(SymbolTable2.z17997,env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil, null, globals));
            env.defineVariable(SymbolTable2.m7994,new CountFunctor(0, env, globals));
            // Each of these three lines binds a new name to whatever the environment currently
            // holds under another symbol.
            env.defineVariable(SymbolTable2.z18001,env.lookupVariable(SymbolTable2.m8002));
            env.defineVariable(SymbolTable2.z18003,env.lookupVariable(SymbolTable2.m8004));
            env.defineVariable(SymbolTable2.z18005,env.lookupVariable(SymbolTable2.m8006));
            // Each closure class is set up four times, with ids 0 to 3 choosing which behaviour of
            // that class the instance performs.
            env.defineVariable(SymbolTable2.z18007,new CountFunctor(1, env, globals));
            env.defineVariable(SymbolTable2.m8010,new CountFunctor(2, env, globals));
            env.defineVariable(SymbolTable2.z18013,new CountFunctor(3, env, globals));
            env.defineVariable(SymbolTable2.z18023,new ListFunctor(0, env, globals));
            env.defineVariable(SymbolTable2.m8034,new ListFunctor(1, env, globals));
            env.defineVariable(SymbolTable2.z18043,new ListFunctor(2, env, globals));
            env.defineVariable(SymbolTable2.m8046,new ListFunctor(3, env, globals));
            env.defineVariable(SymbolTable2.z18103,new PairFunctor(0, env, globals));
            env.defineVariable(SymbolTable2.m8052,new PairFunctor(1, env, globals));
            env.defineVariable(SymbolTable2.z18055,new PairFunctor(2, env, globals));
            env.defineVariable(SymbolTable2.m8062,new PairFunctor(3, env, globals));
            env.defineVariable(SymbolTable2.z18081,new TypeInferenceClosure2(0, env, globals));
            // m8084 starts out as Globals.FALSE.
            env.defineVariable(SymbolTable2.m8084,Globals.FALSE);
            // Runs the id 0 CountFunctor on z17997 for its effects; forceAllSolutions drains the
            // stream so those effects happen here.
            env.lookupVariable(SymbolTable2.m7994).apply ( env.lookupVariable(SymbolTable2.z17997) . crossCons ( Compound.nil) , null, globals).forceAllSolutions();
            // Reassigns the existing m8868 to the result of m8048 applied to (1, current m8868),
            // then drains the stream that setVariable returns.
            env.setVariable(SymbolTable2.m8868, env.lookupVariable(SymbolTable2.m8048).apply ( Literals.IntegerOne . crossCons ( env.lookupVariable(SymbolTable2.m8868) .crossCons ( Compound.nil) ) , null, globals)).forceAllSolutions();
            env.defineVariable(SymbolTable2.m8020,new TypeInferenceClosure2(1, env, globals));
            // m8888 starts at -1 and m8890 starts as the empty list.
            env.defineVariable(SymbolTable2.m8888,Literals.IntegerMinusOne);
            env.defineVariable(SymbolTable2.m8890,Compound.nil);
            env.defineVariable(SymbolTable2.z18891,new TypeInferenceClosure2(2, env, globals));
            env.defineVariable(SymbolTable2.z18899,new TypeInferenceClosure2(3, env, globals));
            env.defineVariable(SymbolTable2.m8908,new ConditionalClosure(0, env, globals));
            env.defineVariable(SymbolTable2.z17943,new ConditionalClosure(1, env, globals));
            env.defineVariable(SymbolTable2.m8148,new ConditionalClosure(2, env, globals));
            env.defineVariable(SymbolTable2.z18031,new ConditionalClosure(3, env, globals));
            env.defineVariable(SymbolTable2.m8924,new MacroClosure(0, env, globals));
            env.defineVariable(SymbolTable2.m8932,new MacroClosure(1, env, globals));
            env.defineVariable(SymbolTable2.z17957,new MacroClosure(2, env, globals));
            env.defineVariable(SymbolTable2.z18151,new MacroClosure(3, env, globals));
            env.defineVariable(SymbolTable2.z18975,new SymbolFunctor(0, env, globals));
            env.defineVariable(SymbolTable2.z18985,new SymbolFunctor(1, env, globals));
            env.defineVariable(SymbolTable2.z18995,new SymbolFunctor(2, env, globals));
            env.defineVariable(SymbolTable2.m9002,new SymbolFunctor(3, env, globals));
            env.defineVariable(SymbolTable2.m8968,new TypeInferenceClosure(0, env, globals));
            env.defineVariable(SymbolTable2.m8156,new TypeInferenceClosure(1, env, globals));
            env.defineVariable(SymbolTable2.z18159,new TypeInferenceClosure(2, env, globals));
            env.defineVariable(SymbolTable2.z18159,new TypeInferenceClosure(3, env, globals));
            env.defineVariable(SymbolTable2.z18071,new ConditionClosure(0, env, globals));
            env.defineVariable(SymbolTable2.m8074,new ConditionClosure(1, env, globals));
            env.defineVariable(SymbolTable2.m8074,new ConditionClosure(2, env, globals));
            env.defineVariable(SymbolTable2.z18971,new ConditionClosure(3, env, globals));
            env.defineVariable(SymbolTable2.z18971,new TypeGuardClosure(0, env, globals));
        }
    
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Same one-argument shape rule as the other matchers: (x) is checked, and any other
            // length yields the empty stream.
            if ((((object)(exp))!=((object)(Compound.nil)) && ((object)(exp.cdr))==((object)(Compound.nil))))
            {
                // {pair} <= {exp}
                if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolTable2.z18311, exp.car));
                else return KStream.theEmptyStream;
                // The returned frame is the only solution and holds just the z18311 binding.
                return frame;
            }
            else return KStream.theEmptyStream;
        }
        /// <summary>
        /// Building an instance changes the given environment, because it defines z17993 there to
        /// point at itself.
        /// </summary>
        public TypeFunctor(Environment e, Globals g) : base (SymbolTable2.m7926)
        {
            this.env = e;
            this.globals = g;
            this.type = SymbolTable2.z17993;
            e.defineVariable(SymbolTable2.z17993, this);
        }
    }
}
