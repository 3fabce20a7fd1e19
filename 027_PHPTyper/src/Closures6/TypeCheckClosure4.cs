/*
 * Each closure class here is created with a numeric closure id, and its apply method uses that id
 * to pick one of several small procedures. Most cases first check the argument list against a
 * pattern and build a frame of bindings; on success the matching body runs in the closure's
 * environment extended with that frame. On a mismatch, apply returns the empty stream when exp is
 * KnownSymbols.z12789, returns exp itself when it is a SymbolAtom, and otherwise throws
 * OutOfTheLanguageException. PrimitiveTypeConstructor.execbody fills an environment with instances
 * of these closures under various symbols and runs two forced evaluations.
 */
namespace PHPTyper.Closures6
{
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
/// <summary>
/// One class serves four procedures; the closureid fixed at construction selects which one apply
/// runs, and the base ClosureAtom keeps the environment used for lookups.
/// </summary>
[System.Serializable]
public class TypeCheckClosure4: ClosureAtom {

  /// <summary>
  /// Succeeds only for a one-element list whose element passes AMHelper.isType against
  /// KnownSymbols.z12689, returning a frame that binds z12685 to it; an empty list, a longer list
  /// or a failed type check all give KStream.theEmptyStream.
  /// </summary>
  public Flowable BuildTypedFrame( Compound exp , Environment env , Globals globals ){
  Frame   fr_;
  
  fr_ = PairFrame.nil; 
  if ( exp != Compound.nil )
  if ( exp.cdr == Compound.nil ){
  // The result of isType is cast to bool, so it must come back as a boxed bool or the cast throws.
  if ( (bool) AMHelper.isType( KnownSymbols.z12689 , exp.car , env , globals )) fr_ = fr_.addBinding( new Binding( KnownSymbols.z12685 , (Flowable) exp.car ) );
  else 
    return KStream.theEmptyStream;
  
  return fr_;
  }
  return KStream.theEmptyStream;
  }
  /// <summary>
  /// Reads z12685, which resolves to the argument bound by BuildTypedFrame once the frame is
  /// adjoined, and stores it into m2650; whatever setVariable returns becomes the closure's result.
  /// </summary>
  public Flowable AssignFromFrame( Environment env , Globals globals ){ return (env.setVariable( KnownSymbols.m2650 , env.lookupVariable( KnownSymbols.z12685 ) )); }
  /// <summary>
  /// Takes no frame values and just returns the current value of m2644.
  /// </summary>
  public Flowable LookupNilValue( Environment env , Globals globals ){ return (env.lookupVariable( KnownSymbols.m2644 )); }
  /// <summary>
  /// Same shape as BuildTypedFrame, but checks against KnownSymbols.z12677 and binds z12675 on
  /// success.
  /// </summary>
  public Flowable BuildArgumentFrame( Compound exp , Environment env , Globals globals ){
  Frame   fr_;
  
  fr_ = PairFrame.nil; 
  if ( exp != Compound.nil )
  if ( exp.cdr == Compound.nil ){
  if ( (bool) AMHelper.isType( KnownSymbols.z12677 , exp.car , env , globals )) fr_ = fr_.addBinding( new Binding( KnownSymbols.z12675 , (Flowable) exp.car ) );
  else 
    return KStream.theEmptyStream;
  
  return fr_;
  }
  return KStream.theEmptyStream;
  }
  /// <summary>
  /// Looks up m2672 and applies it with an empty argument list and a null exp.
  /// </summary>
  public Flowable ApplyLookedUpProcedure( Environment env , Globals globals ){ return (env.lookupVariable( KnownSymbols.m2672 ).apply( Compound.nil , null , globals )); }
  public Flowable LookupDefaultValue( Environment env , Globals globals ){ return (env.lookupVariable( KnownSymbols.m2644 )); }
  /// <summary>
  /// Selects the apply case; any value outside the switch's cases leaves both f and result null, so
  /// apply returns null without reaching the mismatch handling.
  /// </summary>
  private int closureid = 0;
  public TypeCheckClosure4 (int cid, Environment env , Globals globals ):base( env ){ closureid = cid; }
  /// <summary>
  /// For example, with closureid 3 and args (x) where x passes the z12689 check, m2650 is set to x;
  /// with args () the frame builder fails and the mismatch rules below decide the result.
  /// </summary>
  public override Flowable apply( Compound args , Flowable exp , Globals globals ){
  Flowable   result = null;
  Flowable   f = null;
  switch( closureid ){
  case 3:
  f = BuildTypedFrame( args , env , globals );
  if (f != KStream.theEmptyStream )
  result = AssignFromFrame ( env.adjoin( (Frame) f.getHead() ) , globals );
  break;
  case 2:
  // The zero-argument cases skip any builder and use the empty PairFrame as the frame; any
  // non-empty args count as a mismatch.
  if( args == Compound.nil ){ f = PairFrame.nil; result = LookupNilValue ( env.adjoin( (Frame) f.getHead() ) , globals ); }
  else { f = KStream.theEmptyStream; }  
  break;
  case 1:
  f = BuildArgumentFrame( args , env , globals );
  if (f != KStream.theEmptyStream )
  result = ApplyLookedUpProcedure ( env.adjoin( (Frame) f.getHead() ) , globals );
  break;
  case 0:
  if( args == Compound.nil ){ f = PairFrame.nil; result = LookupDefaultValue ( env.adjoin( (Frame) f.getHead() ) , globals ); }
  else { f = KStream.theEmptyStream; }  
  break;
  }
  // A null exp is not a SymbolAtom, so unless it equals z12789 a mismatch with a null exp ends in
  // the exception.
  if (f == KStream.theEmptyStream){
  if (exp == (Flowable) KnownSymbols.z12789)
  result = KStream.theEmptyStream;
  else 
    if (exp is SymbolAtom) {
  result = exp;
  } else {
  throw new OutOfTheLanguageException( exp );
  }
  
  }
  return result;
  }
  }
  /// <summary>
  /// Works like TypeCheckClosure4, with four cases selected by closureid, but its frame builders
  /// bind the single argument without any type check.
  /// </summary>
  [System.Serializable]
  public class BindingClosure5: ClosureAtom {
  /// <summary>
  /// Accepts any one-element list and binds m2664 to its element; an empty or longer list gives the
  /// empty stream.
  /// </summary>
  public Flowable BuildPairFrame( Compound exp , Environment env , Globals globals ){
  Frame   fr_;
  
  fr_ = PairFrame.nil; 
  if ( exp != Compound.nil )
  if ( exp.cdr == Compound.nil ){
  fr_ = fr_.addBinding( new Binding( KnownSymbols.m2664 , (Flowable) exp.car ) );
  return fr_;
  }
  return KStream.theEmptyStream;
  }
  /// <summary>
  /// Copies the argument bound to m2664 into m2648.
  /// </summary>
  public Flowable AssignFrameValue( Environment env , Globals globals ){ return (env.setVariable( KnownSymbols.m2648 , env.lookupVariable( KnownSymbols.m2664 ) )); }
  /// <summary>
  /// Returns the current value of m2648, which execbody defines in the environment these closures
  /// share.
  /// </summary>
  public Flowable LookupValue( Environment env , Globals globals ){ return (env.lookupVariable( KnownSymbols.m2648 )); }
  /// <summary>
  /// Ignores the environment and answers Globals.FALSE for an empty argument list.
  /// </summary>
  public Flowable ReturnFalse( Environment env , Globals globals ){ return (Globals.FALSE); }
  /// <summary>
  /// Binds z12645 to the single argument with no type check.
  /// </summary>
  public Flowable BuildSymbolFrame( Compound exp , Environment env , Globals globals ){
  Frame   fr_;
  
  fr_ = PairFrame.nil; 
  if ( exp != Compound.nil )
  if ( exp.cdr == Compound.nil ){
  fr_ = fr_.addBinding( new Binding( KnownSymbols.z12645 , (Flowable) exp.car ) );
  return fr_;
  }
  return KStream.theEmptyStream;
  }
  /// <summary>
  /// Stores the argument bound to z12645 into m2644, the same variable that TypeCheckClosure4's
  /// lookup cases read.
  /// </summary>
  public Flowable AssignSymbolValue( Environment env , Globals globals ){ return (env.setVariable( KnownSymbols.m2644 , env.lookupVariable( KnownSymbols.z12645 ) )); }
  private int closureid = 0;
  public BindingClosure5 (int cid, Environment env , Globals globals ):base( env ){ closureid = cid; }
  /// <summary>
  /// The dispatch and mismatch handling match TypeCheckClosure4.apply, and an id outside 0–3
  /// likewise returns null.
  /// </summary>
  public override Flowable apply( Compound args , Flowable exp , Globals globals ){
  Flowable   result = null;
  Flowable   f = null;
  switch( closureid ){
  case 3:
  f = BuildPairFrame( args , env , globals );
  if (f != KStream.theEmptyStream )
  result = AssignFrameValue ( env.adjoin( (Frame) f.getHead() ) , globals );
  break;
  case 2:
  if( args == Compound.nil ){ f = PairFrame.nil; result = LookupValue ( env.adjoin( (Frame) f.getHead() ) , globals ); }
  else { f = KStream.theEmptyStream; }  
  break;
  case 1:
  if( args == Compound.nil ){ f = PairFrame.nil; result = ReturnFalse ( env.adjoin( (Frame) f.getHead() ) , globals ); }
  else { f = KStream.theEmptyStream; }  
  break;
  case 0:
  f = BuildSymbolFrame( args , env , globals );
  if (f != KStream.theEmptyStream )
  result = AssignSymbolValue ( env.adjoin( (Frame) f.getHead() ) , globals );
  break;
  }
  if (f == KStream.theEmptyStream){
  if (exp == (Flowable) KnownSymbols.z12789)
  result = KStream.theEmptyStream;
  else 
    if (exp is SymbolAtom) {
  result = exp;
  } else {
  throw new OutOfTheLanguageException( exp );
  }
  
  }
  return result;
  }
  }
  /// <summary>
  /// A type constructor that, when its body runs, populates an environment with the closures above
  /// and related rule objects.
  /// </summary>
  [System.Serializable]
  public class PrimitiveTypeConstructor: TypeConstructor {

  /// <summary>
  /// Binds functor to a new instance; the constructor itself also binds the instance under z12765,
  /// so one call creates two bindings.
  /// </summary>
  public static Flowable DefineTypeConstructor( SymbolAtom functor , Environment env , Globals globals ){

  // Definitions run in order, and each closure keeps env, so names defined later in this body can
  // still be found when a closure is applied afterwards.
  return env.defineVariable( functor , new PrimitiveTypeConstructor ( env , globals ) ); }public override void execbody ( Environment env , Globals globals ){
  env.defineVariable( KnownSymbols.z12641 , new BindingClosure5 ( 0 , env , globals ) );
  // m2648, m2650 and m2652 are copied from z12649, z12651 and z12653, which must already be
  // resolvable from env, because lookupVariable runs here.
  env.defineVariable( KnownSymbols.m2648 , env.lookupVariable( KnownSymbols.z12649 ) );
  env.defineVariable( KnownSymbols.m2650 , env.lookupVariable( KnownSymbols.z12651 ) );
  env.defineVariable( KnownSymbols.m2652 , env.lookupVariable( KnownSymbols.z12653 ) );
  env.defineVariable( KnownSymbols.m2654 , new BindingClosure5 ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.z12657 , new BindingClosure5 ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.m2660 , new BindingClosure5 ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.z12667 , new TypeCheckClosure4 ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.m2670 , new TypeCheckClosure4 ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.m2678 , new TypeCheckClosure4 ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.z12681 , new TypeCheckClosure4 ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.m2690 , new DefinitionTypeRule ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.z12693 , new DefinitionTypeRule ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.z12699 , new DefinitionTypeRule ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.m2702 , new DefinitionTypeRule ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.z12709 , new RecursiveTypeRule ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.z12719 , new RecursiveTypeRule ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.m2722 , new RecursiveTypeRule ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.m2722 , new ExpressionTypeRule2 ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.z12731 , new ExpressionTypeRule2 ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.z12735 , Globals.FALSE );
  // m2736 must already be bound; it is applied with no arguments, and the result becomes the value
  // of m2644.
  env.defineVariable( KnownSymbols.m2644 , env.lookupVariable( KnownSymbols.m2736 ).apply( Compound.nil , null , globals ) );
  env.defineVariable( KnownSymbols.z12737 , new ExpressionTypeRule2 ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.z12741 , Globals.TRUE );
  env.defineVariable( KnownSymbols.m2742 , new ExpressionTypeRule2 ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.m2756 , new TypingClosure ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.m2766 , new TypingClosure ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.m2766 , new TypingClosure ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.m2766 , new TypingClosure ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.m2766 , new RuleClosure7 ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.m2766 , new RuleClosure7 ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.z12819 , new RuleClosure7 ( 2 , env , globals ) );
  ((Sexp) Compound.nil).forceAllSolutions(  ); 
  // This must come after both z12737 and m2644 are defined; it applies z12737 to a list built from
  // m2644's value and forces every solution.
  env.lookupVariable( KnownSymbols.z12737 ).apply( env.lookupVariable( KnownSymbols.m2644 ).crossCons( Compound.nil ) , null , globals ).forceAllSolutions(  ); 
  env.defineVariable( KnownSymbols.z12839 , new RuleClosure7 ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.z12843 , new PredicateClosure2 ( 0 , env , globals ) );
  env.defineVariable( KnownSymbols.z12759 , new PredicateClosure2 ( 1 , env , globals ) );
  env.defineVariable( KnownSymbols.z12713 , new PredicateClosure2 ( 2 , env , globals ) );
  env.defineVariable( KnownSymbols.z12713 , new PredicateClosure2 ( 3 , env , globals ) );
  env.defineVariable( KnownSymbols.z12713 , new ExecuteProcedure ( 0 , env , globals ) );
   
  }public override Flowable match ( Compound exp , Environment env , Globals globals ){
   Frame   fr_;
  
    				fr_ = PairFrame.nil;
  // Matches only an empty argument list, giving an empty frame; anything else gives the empty
  // stream.
  if ( exp == Compound.nil )
  {
  return fr_;
  } return KStream.theEmptyStream;
  }
  /// <summary>
  /// The constructor registers the new object under z12765 in the given environment and records
  /// z12765 as its type.
  /// </summary>
  public PrimitiveTypeConstructor ( Environment e, Globals g):base( KnownSymbols.z14229 ){ 
   env = e; globals = g;
   type = KnownSymbols.z12765;
   e.defineVariable( KnownSymbols.z12765 , this );
  }
  }
  /// <summary>
  /// Only closure id 0 is handled, so any other id makes apply return null.
  /// </summary>
  [System.Serializable]
  public class SolverQueryClosure: ClosureAtom {

  public Flowable BuildIsTypeFrame( Compound exp , Environment env , Globals globals ){
  Frame   fr_;
  
  fr_ = PairFrame.nil; 
  if ( exp != Compound.nil )
  if ( exp.cdr == Compound.nil ){
  // The single argument must pass isType against m2864 before it is bound to z12761.
  if ( (bool) AMHelper.isType( KnownSymbols.m2864 , exp.car , env , globals )) fr_ = fr_.addBinding( new Binding( KnownSymbols.z12761 , (Flowable) exp.car ) );
  else 
    return KStream.theEmptyStream;
  
  return fr_;
  }
  return KStream.theEmptyStream;
  }
  /// <summary>
  /// Passes z12713 and the argument bound to z12761 to MUtils.the_sexecuting, then applies the
  /// result to a list built from m2644's value.
  /// </summary>
  public Flowable ApplySexecutingProcedure( Environment env , Globals globals ){ return (MUtils.the_sexecuting( KnownSymbols.z12713 , env.lookupVariable( KnownSymbols.z12761 ) ).apply( env.lookupVariable( KnownSymbols.m2644 ).crossCons( Compound.nil ) , null , globals )); }
  private int closureid = 0;
  public SolverQueryClosure (int cid, Environment env , Globals globals ):base( env ){ closureid = cid; }
  /// <summary>
  /// On a mismatch, the same three outcomes apply as in the other closures: the empty stream for
  /// z12789, the symbol itself, or the exception.
  /// </summary>
  public override Flowable apply( Compound args , Flowable exp , Globals globals ){
  Flowable   result = null;
  Flowable   f = null;
  switch( closureid ){
  case 0:
  f = BuildIsTypeFrame( args , env , globals );
  if (f != KStream.theEmptyStream )
  result = ApplySexecutingProcedure ( env.adjoin( (Frame) f.getHead() ) , globals );
  break;
  }
  if (f == KStream.theEmptyStream){
  if (exp == (Flowable) KnownSymbols.z12789)
  result = KStream.theEmptyStream;
  else 
    if (exp is SymbolAtom) {
  result = exp;
  } else {
  throw new OutOfTheLanguageException( exp );
  }
  
  }
  return result;
  }
  }
}
