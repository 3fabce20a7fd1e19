/*
 * Builds a type constructor that fills an environment with the type's procedures and constants. An
 * instance records z12765 as its type and defines z12765 in its environment as itself. execbody
 * then defines closures that all capture the environment it is given, so a variable written by one
 * closure, such as m2648 set by BasicProcedure case 3, is what another, such as case 2, reads.
 * match admits only an empty argument list.
 */
namespace PHPTyper.Closures6 {

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

[System.Serializable]
public class PrimitiveType : TypeConstructor {

public PrimitiveType( Environment e,
Globals g ) : base ( KnownSymbols.z14845 ) {
env = e;
globals = g;
type = KnownSymbols.z12765;
e.defineVariable( KnownSymbols.z12765, this );
}

 /// <summary>
 /// Returns the result of defining functor, so the new instance is reachable under both functor and
 /// z12765 in env.
 /// </summary>
 public static Flowable DefineType(  SymbolAtom functor,
 Environment env,
 Globals globals ) {
 return env.defineVariable( functor, new PrimitiveType( env, globals ) );
}

 /// <summary>
 /// The closure id passed to each constructor chooses which body the shared class runs, so the same
 /// class appears under several symbols with different behaviour.
 /// </summary>
 public override void execbody( Environment env,
Globals globals ) {
 env.defineVariable( KnownSymbols.z12641, (Flowable) new BasicProcedure( 0, env, globals ) );
 // These three entries copy values already present under z12649, z12651 and z12653, so those
 // symbols must be defined in env before execbody runs.
 env.defineVariable( KnownSymbols.m2648, env.lookupVariable( KnownSymbols.z12649 ));
 env.defineVariable( KnownSymbols.m2650, env.lookupVariable( KnownSymbols.z12651 ));
 env.defineVariable( KnownSymbols.m2652, env.lookupVariable( KnownSymbols.z12653 ));
 env.defineVariable( KnownSymbols.m2654, (Flowable) new BasicProcedure( 1, env, globals ) );
 env.defineVariable( KnownSymbols.z12657, (Flowable) new BasicProcedure( 2, env, globals ) );
 env.defineVariable( KnownSymbols.m2660, (Flowable) new BasicProcedure( 3, env, globals ) );
 env.defineVariable( KnownSymbols.z12667, (Flowable) new ListProcedure( 0, env, globals ) );
 env.defineVariable( KnownSymbols.m2670, (Flowable) new ListProcedure( 1, env, globals ) );
 env.defineVariable( KnownSymbols.m2678, (Flowable) new ListProcedure( 2, env, globals ) );
 env.defineVariable( KnownSymbols.z12681, (Flowable) new ListProcedure( 3, env, globals ) );
 env.defineVariable( KnownSymbols.m2690, (Flowable) new SetFormClosure( 0, env, globals ) );
 env.defineVariable( KnownSymbols.z12693, (Flowable) new SetFormClosure( 1, env, globals ) );
 env.defineVariable( KnownSymbols.z12699, (Flowable) new SetFormClosure( 2, env, globals ) );
 env.defineVariable( KnownSymbols.m2702, (Flowable) new SetFormClosure( 3, env, globals ) );
 env.defineVariable( KnownSymbols.z12709, (Flowable) new ListFormClosure( 0, env, globals ) );
 env.defineVariable( KnownSymbols.z12719, (Flowable) new ListFormClosure( 2, env, globals ) );
 env.defineVariable( KnownSymbols.m2722, (Flowable) new ListFormClosure( 3, env, globals ) );
 env.defineVariable( KnownSymbols.m2722, (Flowable) new ConditionalClosure4( 0, env, globals ) );
 env.defineVariable( KnownSymbols.z12731, (Flowable) new ConditionalClosure4( 1, env, globals ) );
 env.defineVariable( KnownSymbols.z12735, Globals.FALSE );
 // m2644 is initialised by applying m2736 with no arguments, so m2736 must already be bound in
 // env; ListProcedure cases 2 and 0 return whatever this holds.
 env.defineVariable( KnownSymbols.m2644, env.lookupVariable( KnownSymbols.m2736).apply( Compound.nil , null, globals ));
 env.defineVariable( KnownSymbols.z12737, (Flowable) new ConditionalClosure4( 2, env, globals ) );
 env.defineVariable( KnownSymbols.z12741, Globals.TRUE );
 env.defineVariable( KnownSymbols.m2742, (Flowable) new ConditionalClosure4( 3, env, globals ) );
 env.defineVariable( KnownSymbols.m2756, (Flowable) new RuleClosure5( 0, env, globals ) );
 env.defineVariable( KnownSymbols.m2766, (Flowable) new RuleClosure5( 1, env, globals ) );
 env.defineVariable( KnownSymbols.m2766, (Flowable) new RuleClosure5( 2, env, globals ) );
 env.defineVariable( KnownSymbols.m2766, (Flowable) new RuleClosure5( 3, env, globals ) );
 env.defineVariable( KnownSymbols.m2766, (Flowable) new DefinitionClosure4( 0, env, globals ) );
 env.defineVariable( KnownSymbols.m2766, (Flowable) new DefinitionClosure4( 1, env, globals ) );
 env.defineVariable( KnownSymbols.z12819, (Flowable) new DefinitionClosure4( 2, env, globals ) );
 Compound.nil.forceAllSolutions();
 // Runs the closure just defined under z12737 on an argument list built from m2644 and calls
 // forceAllSolutions on the result, so the call is evaluated here and needs both definitions above
 // it.
 env.lookupVariable( KnownSymbols.z12737).apply( env.lookupVariable( KnownSymbols.m2644 ).crossCons( Compound.nil ),
 null, globals ).forceAllSolutions();
 env.defineVariable( KnownSymbols.z12839, (Flowable) new DefinitionClosure4( 3, env, globals ) );
 env.defineVariable( KnownSymbols.z12843, (Flowable) new ExpressionMatchClosure( 0, env, globals ) );
 env.defineVariable( KnownSymbols.z12759, (Flowable) new ExpressionMatchClosure( 1, env, globals ) );
 env.defineVariable( KnownSymbols.z12713, (Flowable) new ExpressionMatchClosure( 2, env, globals ) );
 env.defineVariable( KnownSymbols.z12713, (Flowable) new ExpressionMatchClosure( 3, env, globals ) );
 env.defineVariable( KnownSymbols.z12713, (Flowable) new TypeExecuteAtom( 0, env, globals ) );
         }

/// <summary>
/// The empty list gives the empty frame as its single solution; any other argument list gives the
/// empty stream, meaning a failed match.
/// </summary>
public override Flowable match(  Compound exp,
Environment env,
Globals globals )
{
Frame solution = PairFrame.nil;

if( exp == Compound.nil )
 return solution;
 else
 return KStream.theEmptyStream;

}
}
}
