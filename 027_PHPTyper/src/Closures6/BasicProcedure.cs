/*
 * Implements four small procedures in one closure class, with the closure id given to the
 * constructor choosing which one apply runs. Each branch first matches the argument list, either
 * against exactly one element bound into a fresh frame or against an empty list. It then runs a
 * body in the captured environment extended by that frame. Cases 3 and 0 write the argument into
 * m2648 and m2644, case 2 reads m2648 back, and case 1 returns Globals.FALSE.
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
public class BasicProcedure : ClosureAtom {

 /// <summary>
 /// Accepts only a one-element list: for (x) the frame binds m2664 to x, while () or (x y) yield
 /// the empty stream, which apply treats as a failed match.
 /// </summary>
 public Flowable BindSingleValue(  Compound exp,
 Environment env,
 Globals globals ) {
 Frame solution = PairFrame.nil;

    if( exp != Compound.nil && ((Compound)exp).cdr == Compound.nil )
    {
     solution = solution.addBinding( new Binding( KnownSymbols.m2664, ((Compound)exp).car ) );
    return solution;
    } else 
    return KStream.theEmptyStream;

}

 /// <summary>
 /// Reads the argument from the adjoined frame and stores it in m2648, which the case 2 body reads
 /// back through the environment.
 /// </summary>
 public Flowable AssignValue(  Environment env,
 Globals globals ) {
 Flowable e = null;
 e = env.lookupVariable(  KnownSymbols.m2664 );
 return env.setVariable( KnownSymbols.m2648, e );
}

 public Flowable ReturnValue(  Environment env,
 Globals globals ) {
 return env.lookupVariable(  KnownSymbols.m2648 );
}

 public Flowable ReturnFalse(  Environment env,
 Globals globals ) {
 return Globals.FALSE;
}

 public Flowable BindTestArgument(  Compound exp,
 Environment env,
 Globals globals ) {
 Frame solution = PairFrame.nil;

    if( exp != Compound.nil && ((Compound)exp).cdr == Compound.nil )
    {
     solution = solution.addBinding( new Binding( KnownSymbols.z12645, ((Compound)exp).car ) );
    return solution;
    } else 
    return KStream.theEmptyStream;

}

 public Flowable AssignTest(  Environment env,
 Globals globals ) {
 Flowable e = null;
 e = env.lookupVariable(  KnownSymbols.z12645 );
 return env.setVariable( KnownSymbols.m2644, e );
}

/// <summary>
/// Selects the body apply runs; it is set once by the constructor.
/// </summary>
int closureid = 0;

public BasicProcedure( int cid,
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
 solution = BindSingleValue(  args,
 env, globals );
 if ( solution != KStream.theEmptyStream)
result = AssignValue(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
break;
case 2:
if( args == Compound.nil )
 {
solution = PairFrame.nil;
result = ReturnValue(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
} else
 solution = KStream.theEmptyStream;
break;
case 1:
if( args == Compound.nil )
 {
solution = PairFrame.nil;
result = ReturnFalse(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
} else
 solution = KStream.theEmptyStream;
break;
case 0:
 solution = BindTestArgument(  args,
 env, globals );
 if ( solution != KStream.theEmptyStream)
result = AssignTest(
 (Environment)env.adjoin( (Frame) solution.getHead() ), globals );
break;
 }
 // A failed match yields the empty stream when exp is z12789 and hands back exp when it is a
 // symbol; any other exp throws OutOfTheLanguageException.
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
