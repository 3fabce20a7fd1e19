/*
 * Implements a runtime closure whose behaviour is chosen by the id given to the constructor. apply
 * matches the argument list against that id's pattern, adjoins the resulting bindings to the
 * captured environment and runs the matching body. A pattern helper returns a Frame on success or
 * KStream.theEmptyStream on failure, and apply tests for that value by reference. Bodies that call
 * other closures continue through flatmap continuations that re-enter this object through call or
 * ifmethod, carrying the environment and globals.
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
public class ConditionClosure : ClosureAtom
{
  /// <summary>
  /// Continuation target for the conditional built in EvaluateCondition. Label 543 yields the
  /// z18311 value unchanged. Label 544 runs the_sexecuting with z18071 on that value and applies
  /// the result to an empty argument list.
  /// </summary>
  public override Flowable ifmethod( int label, Environment env, Globals globals )
  {
    Flowable funif_tmp = null;
    switch ( label )
    {
      case 543:
        funif_tmp = env.lookupVariable( SymbolTable2.z18311 );
        break;
      case 544:
        funif_tmp = MUtils.the_sexecuting( SymbolTable2.z18071, env.lookupVariable( SymbolTable2.z18311 ) ).apply( Compound.nil, null, globals );
        break;
    }
    return funif_tmp;
  }

  /// <summary>
  /// Succeeds only for a list of exactly one element and binds z18109 to it. An empty list or a
  /// list of two or more elements gives the empty stream, and apply then takes its fallback path.
  /// </summary>
  public Flowable BindSingleArgument( Compound exp, Environment env, Globals globals )
  {
    Frame cframe = PairFrame.nil;
    if (!( exp == Compound.nil ) && exp.cdr == Compound.nil)
    {
      cframe = cframe.addBinding( new Binding( SymbolTable2.z18109, exp.car ) );
      return cframe;
    }
    else
      return KStream.theEmptyStream;
  }

  public Flowable ReturnFalseEnv( Environment env, Globals globals )
  {
    return Globals.FALSE;
  }

  /// <summary>
  /// Works like BindSingleArgument, but the lone element must also pass AMHelper.isType against
  /// m8080 and is bound to z18655. Failing the type test also gives the empty stream.
  /// </summary>
  public Flowable BindTypeArgument( Compound exp, Environment env, Globals globals )
  {
    Frame cframe = PairFrame.nil;
    if (!( exp == Compound.nil ) && exp.cdr == Compound.nil)
    {
      if (AMHelper.isType( SymbolTable2.m8080, exp.car, env, globals ) )
        cframe = cframe.addBinding( new Binding( SymbolTable2.z18655, exp.car ) );
      else
        return KStream.theEmptyStream;
      return cframe;
    }
    else
      return KStream.theEmptyStream;
  }

  /// <summary>
  /// Applies the function bound to m8330 to the list (z18655 value, z17997 value), in that order.
  /// Each result is passed to call label 1, which is ReduceFalseBranch.
  /// </summary>
  public Flowable ApplyNegatedCheck( Environment env, Globals globals )
  {
    return env.lookupVariable( SymbolTable2.m8330 ).apply( env.lookupVariable( SymbolTable2.z18655 ).crossCons( env.lookupVariable( SymbolTable2.z17997 ).crossCons( Compound.nil ) ), null, globals ).flatmap( new GenericInternalFunction( this, 1, new Object[] { env, globals } ) );
  }

  /// <summary>
  /// A symbolic result throws, because the branch needs a concrete value. Any non-FALSE result is
  /// returned as it is.
  /// </summary>
  public Flowable ReduceFalseBranch( Sexp arg, Environment env, Globals globals )
  {
    if (arg.symbolicP())
      throw new UnknownErrorException( "Condition not reducible to constant" );
    // On FALSE, the_sexecuting with m8074 over the z18311 value is applied to the z18655 value,
    // and its results go to call label 0.
    if (arg == Globals.FALSE)
    {
      return MUtils.the_sexecuting( SymbolTable2.m8074, env.lookupVariable( SymbolTable2.z18311 ) ).apply( env.lookupVariable( SymbolTable2.z18655 ).crossCons( Compound.nil ), null, globals ).flatmap( new GenericInternalFunction( this, 0, new Object[] { env, globals } ) );
    }
    else
      return arg;
  }

  /// <summary>
  /// Ends the chain started in ApplyNegatedCheck. It rejects symbolic values; otherwise the
  /// argument itself comes back, since the FALSE branch returns that same object.
  /// </summary>
  public Flowable ReduceConstantValue( Sexp arg, Environment env, Globals globals )
  {
    if (arg.symbolicP())
      throw new UnknownErrorException( "Condition not reducible to constant" );
    if (arg == Globals.FALSE)
      return Globals.FALSE;
    else
      return arg;
  }

  public Flowable BindPlainArgument( Compound exp, Environment env, Globals globals )
  {
    Frame cframe = PairFrame.nil;
    if (!( exp == Compound.nil ) && exp.cdr == Compound.nil)
    {
      cframe = cframe.addBinding( new Binding( SymbolTable2.z18109, exp.car ) );
      return cframe;
    }
    else
      return KStream.theEmptyStream;
  }

  public Flowable ReturnFalseResult( Environment env, Globals globals )
  {
    return Globals.FALSE;
  }

  /// <summary>
  /// CheckAnyMatch produces a TRUE or FALSE constant, and ifinternalfunction continues from it in
  /// ifmethod with label 544 or 543.
  /// </summary>
  public Flowable EvaluateCondition( Environment env, Globals globals )
  {
    return CheckAnyMatch( env, globals ).flatmap( new ifinternalfunction( 544, 543, this, env, globals ) );
  }

  /// <summary>
  /// The frame built by MatchClauseHead is discarded. Only whether the match gave a frame or the
  /// empty stream decides between TRUE and FALSE.
  /// </summary>
  public Flowable CheckAnyMatch( Environment env, Globals globals )
  {
    Sexp ks__iname = env.lookupVariable( SymbolTable2.z18311 ).getHead();
    Flowable kapp_tmp = null;
    Frame cframe = PairFrame.nil;
    if ((kapp_tmp = MatchClauseHead( ks__iname, cframe, env, globals )) != KStream.theEmptyStream)
      return Globals.TRUE;
    else
    {
      return Globals.FALSE;
    }
  }

  /// <summary>
  /// WfeHelper.wfeFunctorCheckExpression returns null on a mismatch. Otherwise the returned
  /// expression is cast to Compound, and its cdr goes to BindClauseBody.
  /// </summary>
  public Flowable MatchClauseHead( Sexp exp, Frame cframe, Environment env, Globals globals )
  {
    if ((exp = WfeHelper.wfeFunctorCheckExpression( exp, SymbolTable2.m7926 )) != null)
      return BindClauseBody( ((Compound)(exp)).cdr, cframe, env, globals);
    else
      return KStream.theEmptyStream;
  }

  /// <summary>
  /// Exactly one remaining element is required, and it is bound to m8066.
  /// </summary>
  public Flowable BindClauseBody( Compound exp, Frame cframe, Environment env, Globals globals )
  {
    if (!( exp == Compound.nil ) && exp.cdr == Compound.nil)
    {
      cframe = cframe.addBinding( new Binding( SymbolTable2.m8066, exp.car ) );
      return cframe;
    }
    else
      return KStream.theEmptyStream;
  }

  /// <summary>
  /// Resumes a flatmap continuation. state[0] holds the environment and state[1] the globals, as
  /// packed by ApplyNegatedCheck and ReduceFalseBranch.
  /// </summary>
  public override Flowable call( int label, Object[] state, Sexp arg )
  {
    Flowable funres_tmp = null;
    switch(label)
    {
      case 0:
        funres_tmp = ReduceConstantValue( arg, (Environment)(state[0]), (Globals)(state[1]) );
        break;
      case 1:
        funres_tmp = ReduceFalseBranch( arg, (Environment)(state[0]), (Globals)(state[1]) );
        break;
    }
    return funres_tmp;
  }

  private int closureid = 0;
  public ConditionClosure( int cid, Environment env, Globals globals )
  : base( env )
  {
    closureid = cid;
  }

  /// <summary>
  /// The first frame from a successful pattern is adjoined to the captured env before the body
  /// runs, so the body can look up the bound names.
  /// </summary>
  public override Flowable apply( Compound args, Flowable exp, Globals globals )
  {
    Flowable funres_tmp = null;
    Flowable cframe = null;
    switch (closureid)
    {
      case 3:
      cframe = BindSingleArgument( args, env, globals );
      if ( cframe != KStream.theEmptyStream )
        funres_tmp = ReturnFalseEnv( env.adjoin( cframe.getHead() ), globals );
      break;
      
      case 2:
      cframe = BindTypeArgument( args, env, globals );
      if ( cframe != KStream.theEmptyStream )
        funres_tmp = ApplyNegatedCheck( env.adjoin( cframe.getHead() ), globals );
      break;
      
      case 1:
      cframe = BindPlainArgument( args, env, globals );
      if ( cframe != KStream.theEmptyStream )
        funres_tmp = ReturnFalseResult( env.adjoin( cframe.getHead() ), globals );
      break;
      
      case 0:
      // Id 0 accepts only an empty argument list.
      if (args == Compound.nil)
      {
        cframe = PairFrame.nil;
        funres_tmp = EvaluateCondition( env.adjoin( cframe.getHead() ), globals );
      }
      else
        cframe = KStream.theEmptyStream;
      break;
    }
    // On a pattern mismatch, exp decides the outcome: m7956 gives the empty stream, any other
    // symbol is returned as it is, and a non-symbol throws OutOfTheLanguageException.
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
