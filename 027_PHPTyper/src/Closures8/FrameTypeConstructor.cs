/*
 * Supplies a nullary type constructor and the closures that act on its values.
 * FrameTypeConstructor registers itself under the type name z17949, takes functor z17955, and its
 * execbody binds three ScopedClosure instances: two under z17943 and one under z17957. Each
 * ScopedClosure fixes its behaviour by the id given at construction. apply matches the argument
 * list with that id's MatchArgs method, extends the captured env with the matched frame, and runs
 * the corresponding Body. When matching yields the empty stream, apply falls back on exp, the
 * expression being applied, to pick the result or raise an error.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace PHPTyper.Closures8 {
  #region Closure
  [Serializable]
  public class ScopedClosure :  ClosureAtom 
   {
    private int closureid = 0;
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
      Flowable result = null;
      Flowable arg = null;
      switch( closureid ) {
        // Id 2 takes no arguments: an empty list matches with the empty frame, and any other list
        // counts as no match.
        case 2:
          if (args == Compound.nil) { 
            arg = PairFrame.nil;
            result = Body2((env.adjoin( (Frame)(arg.getHead()) )), globals);
          } else arg = KStream.theEmptyStream;
        break;
        case 1:
          arg = MatchArgs1( args, env, globals);
          // When exp is m7956, apply does not use only the first matched frame. It runs Body1 for
          // every frame through flatmap, carrying globals in the state array and re-entering call
          // under label 0.
          if (arg != KStream.theEmptyStream) if (exp != SymbolTable2.m7956) result = Body1((env.adjoin( (Frame)(arg.getHead()) )), globals); else {
            Flowable flowable = arg;
            ScopedClosure closure = this;
            int label = 0;
            object[] schemeChain = new object[] { globals };
            result = flowable.flatmap( new GenericInternalFunction(closure, label, schemeChain) );
          }
        break;
        case 0:
          arg = MatchArgs0(args, env, globals);
          if (arg != KStream.theEmptyStream) result = Body0((env.adjoin( (Frame)(arg.getHead()) )), globals);
        break;
      } // switch
      // Reached on every failed match. m7956 turns failure into the empty stream, a symbol exp is
      // returned unchanged, and any other exp raises OutOfTheLanguageException.
      if (arg == KStream.theEmptyStream) if (exp == SymbolTable2.m7956) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
      return result;
    }
    #region Constructor

    public  ScopedClosure(int cid, Environment env, Globals globals) : base(env) { 
      closureid = cid;
    } // Constructor
    #endregion Constructor
    #region Pattern Matching Methods 
    public Flowable Body2(Environment env, Globals globals) {
      return Literals.PublicKeyword;
    } // end: Body2
    /// <summary>
    /// Succeeds only with exactly one argument: (z17955) gives the empty frame, while () or two
    /// arguments give the empty stream.
    /// </summary>
    public Flowable MatchArgs1(Compound exp, Environment env, Globals globals) {
      Frame answer = PairFrame.nil;
      if (exp != Compound.nil) if (exp.cdr == Compound.nil) return MatchArg1( exp.car, answer, env, globals ); 
      return (KStream.theEmptyStream);
    } // end: MatchArgs1
    public Flowable MatchArg1(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Sexp functorExp;
      // The single argument must be a compound whose functor is z17955; its remaining elements are
      // checked by MatchArg1Rest.
      if ((functorExp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z17955 )) != null) return MatchArg1Rest(((Compound)functorExp).cdr, cframe, env, globals);
      return (KStream.theEmptyStream);
    } // end: MatchArg1
    public Flowable MatchArg1Rest(Compound exp, Frame cframe, Environment env, Globals globals) {
      // The functor must carry no arguments; nothing is bound, so the incoming frame is returned
      // as it is.
      if (exp == Compound.nil) return cframe;
      return (KStream.theEmptyStream);
    } // end: MatchArg1Rest
    public Flowable Body1(Environment env, Globals globals) {
      return (Globals.TRUE);
    } // end: Body1
    public Flowable MatchArgs0(Compound exp, Environment env, Globals globals) {
      Frame answer = PairFrame.nil;
      if (exp != Compound.nil) if (exp.cdr == Compound.nil) { 
        // Id 0 accepts one argument of any shape as long as AMHelper reports it as type z17949,
        // and binds nothing.
        if ( !AMHelper.isType( SymbolTable2.z17949, exp.car, env, globals ) ) return (KStream.theEmptyStream);
        return answer; 
       }
      return (KStream.theEmptyStream);
    } // end: MatchArgs0
    public Flowable Body0(Environment env, Globals globals) {
      return (Globals.FALSE);
    } // end: Body0


   /// <summary>
   /// Continuation target for the flatmap built in apply. Label 0 expects state[0] to hold the
   /// Globals and arg to be a stream whose head is a Frame.
   /// </summary>
   public override Flowable call(int label, object []state, Sexp arg) {
     Flowable result = null;
     switch( label ) {
      case 0:
       InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
       result = Body1( InternalFunction.addjoinresult, (Globals)state[0]);
     break;
     } // switch
     return result;
   } // call

   #endregion Pattern Matching Methods
  } // end class ScopedClosure


  #endregion Closure

  #region NonPrimitiveType
  [Serializable]
  public class FrameTypeConstructor :  TypeConstructor 
   {
    #region Constructor
    /// <summary>
    /// Passes functor z17955 to the base, then binds this instance under the type name z17949 in e,
    /// so constructing it also publishes the type.
    /// </summary>
    public  FrameTypeConstructor(Environment e, Globals g) : base(SymbolTable2.z17955)  {
      env = e;
      globals = g;
      type = SymbolTable2.z17949;
      e.defineVariable(SymbolTable2.z17949,this);
    } // end: Constructor
    #endregion Constructor
    #region Methods
    public override void execbody( Environment env, Globals globals ) {
      // Under z17943, id 0 answers FALSE for a value of type z17949 and id 1 answers TRUE for a
      // z17955 term. Under z17957, id 2 is the nullary closure returning Literals.PublicKeyword.
      env.defineVariable(SymbolTable2.z17943, new ScopedClosure(0, env, globals));
      env.defineVariable(SymbolTable2.z17943, new ScopedClosure(1, env, globals));
      env.defineVariable(SymbolTable2.z17957, new ScopedClosure(2, env, globals));
    } // execbody
    public override Flowable match(Compound exp, Environment env, Globals globals) {
      Frame answer = PairFrame.nil;
      // The constructor takes no arguments: an empty list gives the empty frame, anything else the
      // empty stream.
      if (exp == Compound.nil) return answer; return (KStream.theEmptyStream);
    } // match

    /// <summary>
    /// Binds functor to a new constructor, whose own constructor also binds z17949 in the same env;
    /// returns what defineVariable returns.
    /// </summary>
    public static Flowable Define(SymbolAtom functor, Environment env, Globals globals) {
      return env.defineVariable(functor, new FrameTypeConstructor(env, globals));
    } // Define
    #endregion Methods
  } // end class FrameTypeConstructor

  #endregion NonPrimitiveType
}
