/*
 * A type constructor whose body installs a set of bindings in an environment. The constructor
 * registers the instance under z17993. match checks a two-element argument list and binds its
 * parts. execbody then defines variables and closures of several classes, all built over the same
 * env. The closures look names up only when they run, so they see definitions made later in
 * execbody, but the direct lookups inside execbody need their names bound at that step.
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

using PHPTyper.Closures8;

namespace PHPTyper.Closures8
{
    [Serializable]
    public class PreludeConstructor : TypeConstructor {
        /// <summary>
        /// Builds a new instance, which already binds itself to z17993 in env, and then binds it to
        /// functor as well. The result is whatever defineVariable returns.
        /// </summary>
        public static Flowable DefineTypeConstructor(SymbolAtom functor, Environment env, Globals globals){return env.defineVariable(functor,(Flowable)new PreludeConstructor(env,globals));}
        /// <summary>
        /// Order matters here. z17997 is defined from a call to z18085 before m7994 is bound to a
        /// VariableClosure with id 0. m7994 is then called with the value of z17997, which stores
        /// that value back into z17997 through setVariable. z18001, z18003 and z18005 take the
        /// values m8002, m8004 and m8006 have at this moment. z18299, m8308 and m8314 need z18207,
        /// which match binds from its first argument, to be reachable in env.
        /// </summary>
        public override void execbody(Environment env, Globals globals){env.defineVariable(SymbolTable2.z17997,env.lookupVariable(SymbolTable2.z18085).apply(Compound.nil,null,globals));env.defineVariable(SymbolTable2.m7994,(Flowable)new VariableClosure(0,env,globals));env.defineVariable(SymbolTable2.z18001,env.lookupVariable(SymbolTable2.m8002));env.defineVariable(SymbolTable2.z18003,env.lookupVariable(SymbolTable2.m8004));env.defineVariable(SymbolTable2.z18005,env.lookupVariable(SymbolTable2.m8006));env.defineVariable(SymbolTable2.m8010,(Flowable)new VariableClosure(1,env,globals));env.defineVariable(SymbolTable2.z18013,(Flowable)new VariableClosure(2,env,globals));env.defineVariable(SymbolTable2.m8034,(Flowable)new VariableClosure(3,env,globals));env.defineVariable(SymbolTable2.z18043,(Flowable)new InstanceCreationClosure(0,env,globals));env.defineVariable(SymbolTable2.m8046,(Flowable)new InstanceCreationClosure(1,env,globals));env.defineVariable(SymbolTable2.z18103,(Flowable)new InstanceCreationClosure(2,env,globals));env.defineVariable(SymbolTable2.m8052,(Flowable)new InstanceCreationClosure(3,env,globals));env.defineVariable(SymbolTable2.z18055,(Flowable)new VariableDefinitionClosure(0,env,globals));env.defineVariable(SymbolTable2.m8062,(Flowable)new VariableDefinitionClosure(1,env,globals));env.defineVariable(SymbolTable2.z18071,(Flowable)new VariableDefinitionClosure(3,env,globals));env.defineVariable(SymbolTable2.z18159,(Flowable)new TypeTestClosure(0,env,globals));env.defineVariable(SymbolTable2.z18159,(Flowable)new TypeTestClosure(1,env,globals));env.defineVariable(SymbolTable2.m8074,(Flowable)new TypeTestClosure(2,env,globals));env.defineVariable(SymbolTable2.m8084,(Flowable)Globals.FALSE);env.lookupVariable(SymbolTable2.m7994).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil),null,globals).forceAllSolutions();env.defineVariable(SymbolTable2.z18007,(Flowable)new TypeTestClosure(3,env,globals));env.defineVariable(SymbolTable2.z18299,MUtils.the_sexecuting(SymbolTable2.z18299,env.lookupVariable(SymbolTable2.z18207)));env.defineVariable(SymbolTable2.m8020,(Flowable)new MapTypeClosure(0,env,globals));env.defineVariable(SymbolTable2.z18599,(Flowable)new MapTypeClosure(1,env,globals));env.defineVariable(SymbolTable2.m8308,MUtils.the_sexecuting(SymbolTable2.m8308,env.lookupVariable(SymbolTable2.z18207)));env.defineVariable(SymbolTable2.m8314,MUtils.the_sexecuting(SymbolTable2.m8314,env.lookupVariable(SymbolTable2.z18207)));env.defineVariable(SymbolTable2.z18315,(Flowable)new MapTypeClosure(2,env,globals));env.defineVariable(SymbolTable2.z18309,(Flowable)new MapTypeClosure(3,env,globals));env.defineVariable(SymbolTable2.z17943,(Flowable)new TypeRuleClosure(0,env,globals));env.defineVariable(SymbolTable2.z17943,(Flowable)new TypeRuleClosure(1,env,globals));env.defineVariable(SymbolTable2.m8636,(Flowable)new TypeRuleClosure(2,env,globals));env.defineVariable(SymbolTable2.z18081,(Flowable)new TypeRuleClosure(3,env,globals));env.defineVariable(SymbolTable2.z18023,(Flowable)new TypeMatchClosure(0,env,globals));env.defineVariable(SymbolTable2.z18031,(Flowable)new TypeMatchClosure(1,env,globals));env.defineVariable(SymbolTable2.m8148,(Flowable)new TypeMatchClosure(2,env,globals));env.defineVariable(SymbolTable2.z17957,(Flowable)new TypeMatchClosure(3,env,globals));env.defineVariable(SymbolTable2.m8156,(Flowable)new ClauseClosure(0,env,globals));env.defineVariable(SymbolTable2.z18151,(Flowable)new ClauseClosure(1,env,globals));env.defineVariable(SymbolTable2.z18151,(Flowable)new ClauseClosure(2,env,globals));env.defineVariable(SymbolTable2.z18151,(Flowable)new ClauseClosure(3,env,globals));env.defineVariable(SymbolTable2.z18151,(Flowable)new ClosureFunctor(0,env,globals));env.defineVariable(SymbolTable2.z18151,(Flowable)new ClosureFunctor(1,env,globals));}
        /// <summary>
        /// Accepts exactly two arguments. The first must pass the m8334 test and is bound to
        /// z18207; the second must pass z18193 and is bound to m8210. A wrong length or a failed
        /// test gives KStream.theEmptyStream. For (a b) the frame holds z18207 bound to a and m8210
        /// bound to b.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals){Frame res = PairFrame.nil;if(((int)exp.Length())==2){if((AMHelper.isType(SymbolTable2.m8334,(exp.car),env,globals)))res = res.addBinding(new Binding(SymbolTable2.z18207,(Flowable)(exp.car)));else return KStream.theEmptyStream;exp = exp.cdr;if((AMHelper.isType(SymbolTable2.z18193,(exp.car),env,globals)))res = res.addBinding(new Binding(SymbolTable2.m8210,(Flowable) (exp.car)));else return KStream.theEmptyStream;exp = exp.cdr;return res;}else return KStream.theEmptyStream;}
        /// <summary>
        /// Passes z18341 to the base, keeps e and g, marks type as z17993 and binds the new
        /// instance to z17993 in e, so each construction rebinds that name.
        /// </summary>
        public PreludeConstructor(Environment e, Globals g): base(SymbolTable2.z18341){
            env = e;
            globals = g;
            type = SymbolTable2.z17993;
            e.defineVariable(SymbolTable2.z17993,(Flowable)this);
        }
    }
}
