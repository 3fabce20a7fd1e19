/*
 * Holds four procedures selected by the closure id, each matching its argument list before running
 * a body in the captured environment extended with the match frame. Cases 3 and 1 take exactly one
 * argument that must pass an AMHelper.isType check, against z12689 and z12677 respectively. Case 3
 * copies that argument into m2650, while case 1 applies the procedure stored in m2672 with no
 * arguments. Cases 2 and 0 accept only an empty list and return the current value of m2644.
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
public class ListProcedure : ClosureAtom {

 public Flowable BindSingleArgument(  Compound exp,
 Environment env,
 Globals globals ) {
 Frame solution = PairFrame.nil;

    if( exp != Compound.nil && ((Compound)exp).cdr == Compound.nil )
    {
        // For (x) the frame binds z12685 to x only if x has type z12689; a failing type check or a
        // list of any other length gives the empty stream.
        if ( AMHelper.isType( KnownSymbols.z12689, ((Compound)exp).car, env, globals ) )
    solution = solution.addBinding( new Binding( KnownSymbols.z12685, ((Compound)exp).car ) );
    else
    return KStream.theEmptyStream;

    return solution;
    } else 
    return KStream.theEmptyStream;

}

 public Flowable AssignFromArgument(  Environment env,
 Globals globals ) {
 Flowable e = null;
 e = env.lookupVariable(  KnownSymbols.z12685 );
 return env.setVariable( KnownSymbols.m2650, e );
}

 /// <summary>
 /// Looks m2644 up at call time, so it returns whatever value the environment holds when invoked,
 /// not when the closure was built.
 /// </summary>
 public Flowable ReturnEmptyList(  Environment env,
 Globals globals ) {
 return env.lookupVariable(  KnownSymbols.m2644 );
}

 public Flowable BindSingleOperand(  Compound exp,
 Environment env,
 Globals globals ) {
 Frame solution = PairFrame.nil;

    if( exp != Compound.nil && ((Compound)exp).cdr == Compound.nil )
    {
        if ( AMHelper.isType( KnownSymbols.z12677, ((Compound)exp).car, env, globals ) )
    solution = solution.addBinding( new Binding( KnownSymbols.z12675, ((Compound)exp).car ) );
    else
    return KStream.theEmptyStream;

    return solution;
    } else 
    return KStream.theEmptyStream;

}

 /// <summary>
 /// Applies m2672 to an empty argument list; the z12675 binding made by BindSingleOperand sits in
 /// the adjoined environment passed here.
 /// </summary>
 public Flowable InvokeUnaryOperator(  Environment env,
 Globals globals ) {
 Flowable e = null;
 e = env.lookupVariable(  KnownSymbols.m2672 );
 return e.apply(  Compound.nil,
    null, globals );
 }

 public Flowable ReturnEmptyListFallback(  Environment env,
 Globals globals ) {
 return env.lookupVariable(  KnownSymbols.m2644 );
}

int closureid = 0;

public ListProcedure( int cid,
Environment env,
Globals globals ) : base ( env ) { closureid = cid; } 

public override Flowable apply( Compound args,
Flowable exp,
Globals globals )
{
 Flowable result = null;
 Flowable solution = null;
 switch( closureid )
 {
 case 3:
 solution = BindSingleArgument(  args,
 env, globals );
 if ( solution != KStream.theEmptyStream)
result = AssignFromArgument(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
break;
case 2:
if( args == Compound.nil )
 {
solution = PairFrame.nil;
result = ReturnEmptyList(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
} else
 solution = KStream.theEmptyStream;
break;
case 1:
 solution = BindSingleOperand(  args,
 env, globals );
 if ( solution != KStream.theEmptyStream)
result = InvokeUnaryOperator(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
break;
case 0:
if( args == Compound.nil )
 {
solution = PairFrame.nil;
result = ReturnEmptyListFallback(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
} else
 solution = KStream.theEmptyStream;
break;
 }
 // No-match fallback: z12789 gives the empty stream, any other symbol is returned unchanged, and
 // anything else throws OutOfTheLanguageException.
 if( solution == KStream.theEmptyStream )
 if ( exp == KnownSymbols.z12789 )
 result = KStream.theEmptyStream;
 else if( exp is SymbolAtom )
 result = exp;
 else
 throw new OutOfTheLanguageException( exp );
 return result;
}

}

}
