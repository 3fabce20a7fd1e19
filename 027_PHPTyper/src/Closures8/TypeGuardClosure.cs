/*
 * A one-argument closure, handled only for id 0, that type-checks its argument against m8080 and
 * then calls the function bound to m8330 on the z17997 value and the argument. If that call yields
 * FALSE, it makes a second m8330 call built from m9002 and passes that result through. Each step
 * chains through flatmap continuations that re-enter through call, with the environment and
 * globals carried in a state array.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.operations;
using Zenletia.Kablok.Runtime.evaluator.specialforms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.features;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.constants;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures8
{
[Serializable]
public class TypeGuardClosure : ClosureAtom
{
  /// <summary>
  /// Only a single element that passes AMHelper.isType against m8080 is bound to z18109. An empty
  /// list, a longer list or a failed type test gives the empty stream.
  /// </summary>
  public Flowable ParseTypeArgument( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals )
  {
    Frame cframe = PairFrame.nil;
    if (!( exp == Compound.nil ) && exp.cdr == Compound.nil)
    {
      if (AMHelper.isType( SymbolTable2.m8080, exp.car, env, globals ) )
        cframe = cframe.addBinding( new Binding( SymbolTable2.z18109, exp.car ) );
      else
        return KStream.theEmptyStream;
      return cframe;
    }
    else
      return KStream.theEmptyStream;
  }

  /// <summary>
  /// The argument order here is (z17997 value, z18109 value). The results continue in call label 1,
  /// which is ReduceCondition.
  /// </summary>
  public Flowable ApplyTypeGuard( Environment env, Globals globals )
  {
    return env.lookupVariable( SymbolTable2.m8330 ).apply( env.lookupVariable( SymbolTable2.z17997 ).crossCons( env.lookupVariable( SymbolTable2.z18109 ).crossCons( Compound.nil ) ), null, globals ).flatmap( new GenericInternalFunction( this, 1, new Object[] { env, globals } ) );
  }

  /// <summary>
  /// A symbolic result cannot drive the branch, so it throws. A non-FALSE result passes through
  /// unchanged.
  /// </summary>
  public Flowable ReduceCondition( Sexp arg, Environment env, Globals globals )
  {
    if (arg.symbolicP())
      throw new UnknownErrorException( "Condition not reducible to constant" );
    if (arg == Globals.FALSE)
    {
      // On FALSE, m8330 is applied to two values. The first is the m9002 variable called with no
      // arguments. The second is m9002 run through the_sexecuting on the z18109 value, also called
      // with no arguments. The results go to call label 0.
      return env.lookupVariable( SymbolTable2.m8330 ).apply( env.lookupVariable( SymbolTable2.m9002 ).apply( Compound.nil, null, globals ).crossCons( MUtils.the_sexecuting( SymbolTable2.m9002, env.lookupVariable( SymbolTable2.z18109 ) ).apply( Compound.nil, null, globals ).crossCons( Compound.nil ) ), null, globals ).flatmap( new GenericInternalFunction( this, 0, new Object[] { env, globals } ) );
    }
    else
      return arg;
  }

  /// <summary>
  /// The final step rejects symbolic values and otherwise returns the argument itself.
  /// </summary>
  public Flowable ReduceConstant( Sexp arg, Environment env, Globals globals )
  {
    if (arg.symbolicP())
      throw new UnknownErrorException( "Condition not reducible to constant" );
    if (arg == Globals.FALSE)
      return Globals.FALSE;
    else
      return arg;
  }

  /// <summary>
  /// state[0] is the environment and state[1] is the globals, as packed by ApplyTypeGuard and
  /// ReduceCondition.
  /// </summary>
  public override Flowable call( int label, Object[] state, Sexp arg )
  {
    Flowable funres_tmp = null;
    switch(label)
    {
      case 0:
        funres_tmp = ReduceConstant( arg, (Environment)(state[0]), (Globals)(state[1]) );
        break;
      case 1:
        funres_tmp = ReduceCondition( arg, (Environment)(state[0]), (Globals)(state[1]) );
        break;
    }
    return funres_tmp;
  }

  private int closureid = 0;
  public TypeGuardClosure( int cid, Environment env, Globals globals )
  : base( env )
  {
    closureid = cid;
  }

  public override Flowable apply( Compound args, Flowable exp, Globals globals )
  {
    Flowable funres_tmp = null;
    Flowable cframe = null;
    switch (closureid)
    {
      case 0:
      cframe = ParseTypeArgument( args, env, globals ) ;
      if ( cframe != KStream.theEmptyStream )
        funres_tmp = ApplyTypeGuard( env.adjoin( cframe.getHead() ), globals ) ;
      break;
    }
    // On a mismatch, m7956 gives the empty stream, another symbol is returned as it is, and
    // anything else throws OutOfTheLanguageException.
    if (cframe == KStream.theEmptyStream)
      if (exp == SymbolTable2.m7956)
        return KStream.theEmptyStream;
      else
        if (exp is SymbolAtom)
          return exp;
        else
          throw new OutOfTheLanguageException( exp );
    return funres_tmp;
  }
}
}
