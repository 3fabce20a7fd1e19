/*
 * Wraps a one-case closure that accepts a single argument of type m2864 and runs a procedure
 * derived from it. apply binds that argument to z12761 in a new frame. InvokeExecutor then obtains
 * a procedure from MUtils.the_sexecuting, given z12713 and that bound value, and applies it to an
 * argument list built by crossCons from the current value of m2644 and Compound.nil.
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
public class ExecuteProcedure2 : ClosureAtom {

 public Flowable BindTypeArgument(  Compound exp,
 Environment env,
 Globals globals ) {
 Frame solution = PairFrame.nil;

    if( exp != Compound.nil && ((Compound)exp).cdr == Compound.nil )
    {
        // The element must also pass AMHelper.isType against m2864, so a one-element list whose
        // element fails the check returns the empty stream, just as a list of the wrong length
        // does.
        if ( AMHelper.isType( KnownSymbols.m2864, ((Compound)exp).car, env, globals ) )
    solution = solution.addBinding( new Binding( KnownSymbols.z12761, ((Compound)exp).car ) );
    else
    return KStream.theEmptyStream;

    return solution;
    } else 
    return KStream.theEmptyStream;

}

 public Flowable InvokeExecutor(  Environment env,
 Globals globals ) {
 Flowable e = null;
 e = MUtils.the_sexecuting( KnownSymbols.z12713,
 env.lookupVariable( KnownSymbols.z12761 ) );
 return e.apply(  env.lookupVariable( KnownSymbols.m2644 )
 .crossCons( Compound.nil ),
    null, globals );
 }

int closureid = 0;

public ExecuteProcedure2( int cid,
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
 case 0:
 solution = BindTypeArgument(  args,
 env, globals );
 if ( solution != KStream.theEmptyStream)
result = InvokeExecutor(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
break;
 }
 // Same fallback as the other closures: the empty stream for z12789, exp itself for a symbol, and
 // OutOfTheLanguageException for anything else.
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
