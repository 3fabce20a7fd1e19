/*
 * Defines three pattern-matching properties. Each registers itself in env under its own type
 * symbol, and its smatch starts from the empty frame and returns either a frame or the empty
 * stream. PredicateProperty accepts a one-argument m7926 term and binds nothing. SegmentProperty
 * accepts a z18367 term with any argument list and binds m7916 to that list as a segment.
 * InterleaveProperty tries a z18367 form and a z18341 form, both binding m7916, and interleaves
 * their results; the second result is built lazily through a promise that re-enters call.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures8 {
  #region Property
  [Serializable]
  public class PredicateProperty :  Property 
   { 
    #region Constructor
    /// <summary>
    /// Binding this instance under m8080 at construction is what makes the property reachable by
    /// that name; the other two properties do the same with their own symbols.
    /// </summary>
    public PredicateProperty(Environment e, Globals g) {
      env = e;
      globals = g;
      type = SymbolTable2.m8080;
      env.defineVariable(SymbolTable2.m8080,this);
    } // Constructor
   #endregion Constructor

   #region Pattern Matching Methods
    public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
      Flowable result = null;
      Frame cframe = PairFrame.nil;
      result = MatchFunctor(exp, cframe, env, globals);
      return result;
    } // smatch


    public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Sexp functorExp;
      // Only the functor and the argument count are checked; the argument itself is never
      // inspected.
      if ((functorExp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.m7926 )) != null) return MatchFunctorArgs(((Compound)functorExp).cdr, cframe, env, globals);
      return (KStream.theEmptyStream);
    } // end: MatchFunctor
    public Flowable MatchFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
      // Needs exactly one argument: (m7926 x) matches with the frame unchanged, while (m7926) or
      // (m7926 x y) give the empty stream.
      if (exp != Compound.nil) if (exp.cdr == Compound.nil) return cframe; return (KStream.theEmptyStream);
    } // end: MatchFunctorArgs

   #endregion Pattern Matching Methods
  } // end class PredicateProperty
  #endregion Property

  #region Property
  [Serializable]
  public class InterleaveProperty :  Property 
   { 
    #region Constructor
    public InterleaveProperty(Environment e, Globals g) {
      env = e;
      globals = g;
      type = SymbolTable2.m9074;
      env.defineVariable(SymbolTable2.m9074,this);
    } // Constructor
   #endregion Constructor

   #region Pattern Matching Methods
    public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
      Flowable result = null;
      Frame cframe = PairFrame.nil;
      result = MatchAlternatives(exp, cframe, env, globals);
      return result;
    } // smatch


    /// <summary>
    /// Both alternatives start from the same incoming frame. The state array keeps exp, that frame,
    /// env and globals, so the second alternative can be rebuilt later.
    /// </summary>
    public Flowable MatchAlternatives(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Frame cframe_1 = cframe;
      Flowable flowable = null;
      flowable = MatchFirstFunctor(exp, cframe, env, globals);
      Flowable flowable_1 = flowable;
      InterleaveProperty closure = this;
      int label = 0;
      object[] schemeChain = new object[] { exp, cframe_1, env, globals };
      // The second alternative is passed as a GenericPromise rather than computed here.
      // MatchSecond runs only when interleave calls back into call with label 0.
      return flowable_1.interleave( new GenericPromise(closure, label, schemeChain) );
    } // end: MatchAlternatives
    public Flowable MatchSecond(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return MatchSecondFunctor( exp, cframe, env, globals);
    } // end: MatchSecond
    public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Sexp functorExp;
      if ((functorExp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18341 )) != null) return MatchSecondArgs(((Compound)functorExp).cdr, cframe, env, globals);
      return (KStream.theEmptyStream);
    } // end: MatchSecondFunctor
    /// <summary>
    /// There is no arity check here, so any argument list is accepted, including the empty one.
    /// </summary>
    public Flowable MatchSecondArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindSecondSegment( exp, exp, cframe, env, globals );
    } // end: MatchSecondArgs
    public Flowable BindSecondSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds m7916 to a SegmentAtom built from the whole argument list and Compound.nil; for
      // (z18341 a b), that list is (a b). The frame returned by addBinding is the match result.
      cframe = cframe.addBinding( new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    } // end: BindSecondSegment
    public Flowable MatchFirstFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Sexp functorExp;
      if ((functorExp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367 )) != null) return MatchFirstArgs(((Compound)functorExp).cdr, cframe, env, globals);
      return (KStream.theEmptyStream);
    } // end: MatchFirstFunctor
    public Flowable MatchFirstArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindFirstSegment( exp, exp, cframe, env, globals);
    } // end: MatchFirstArgs
    public Flowable BindFirstSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // This is the same binding as the second alternative, so a resulting frame does not show
      // which functor matched.
      cframe = cframe.addBinding( new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    } // end: BindFirstSegment

    /// <summary>
    /// Promise target for MatchAlternatives: label 0 casts state back in the order it was packed
    /// (exp, frame, env, globals) and runs the second alternative.
    /// </summary>
    public override Flowable call( int label, object []state, Sexp arg) {
      Flowable result = null;
      switch( label ) {
        case 0:
        result = MatchSecond((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
        break;
      } // switch
      return result;
    } // call

   #endregion Pattern Matching Methods
  } // end class InterleaveProperty
  #endregion Property

  #region Property
  [Serializable]
  public class SegmentProperty :  Property 
   { 
    #region Constructor
    public SegmentProperty(Environment e, Globals g) {
      env = e;
      globals = g;
      type = SymbolTable2.z19075;
      env.defineVariable(SymbolTable2.z19075,this);
    } // Constructor
   #endregion Constructor

   #region Pattern Matching Methods
    public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
      Flowable result = null;
      Frame cframe = PairFrame.nil;
      result = MatchFunctor(exp, cframe, env, globals);
      return result;
    } // smatch


    public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Sexp functorExp;
      // Uses the same functor as InterleaveProperty's first alternative, but has no second form to
      // try.
      if ((functorExp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367 )) != null) return MatchFunctorArgs(((Compound)functorExp).cdr, cframe, env, globals);
      return (KStream.theEmptyStream);
    } // end: MatchFunctor
    public Flowable MatchFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindSegment( exp, exp, cframe, env, globals);
    } // end: MatchFunctorArgs
    public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      // Binds m7916 to a SegmentAtom of the full argument list, so a bare (z18367) binds it to one
      // built from Compound.nil twice.
      cframe = cframe.addBinding( new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    } // end: BindSegment

   #endregion Pattern Matching Methods
  } // end class SegmentProperty
  #endregion Property
}
