/*
 * Recognises an argument list made of the CSharp symbol alone and rewrites it into a new
 * expression built from helpers bound in the environment. apply is the entry point. For closure id
 * 0 it runs MatchSingleSymbol, and on a match ExpandRule binds NewType, NewName and InOutPl before
 * it assembles the result. MatchRuleHead picks the InOutPl segment by trying the Out functor, then
 * the InOut functor, then neither. Failure is signalled by the shared theEmptyStream object and is
 * always tested by reference.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot2_mtq {
      using Kablok.Runtime.parser.sexpressions.compounds;
      using Kablok.Runtime.parser.sexpressions.atoms;
      using Kablok.Runtime.parser.sexpressions;
      using Kablok.Runtime.evaluator.environments;
      using Kablok.Runtime.exceptions;
      using Kablok.Runtime.evaluator.streams;
      using Kablok.Runtime.evaluator;
      using Kablok.Runtime.utils;
      using Kablok.Runtime;
      
      /// <summary>
      /// A closure over the environment given at construction; closureid selects the pattern apply
      /// tries, and only id 0 has one.
      /// </summary>
      [System.Serializable]
      public class PatternClosure : ClosureAtom {
            private int closureid = 0;
            
            /// <summary>
            /// globals is accepted but not stored; env goes to the base ClosureAtom, and apply
            /// later reads that inherited env.
            /// </summary>
            public PatternClosure(int cid, Environment env, Globals globals) : 
                    base(env) {
                this.closureid = cid;
            }
            
            /// <summary>
            /// Builds one of two type expressions by label and returns null for any other label.
            /// Label 139 gives ArraySymbol applied to (Type SegmentFirst(DimensionOpt)); label 140
            /// gives GetTypeSymbol applied to (IdSymbol(NameSymbol)). These are the two labels
            /// ExpandRule passes to ifinternalfunction.
            /// </summary>
            public override Flowable ifmethod(int label, Environment env, Globals globals) {
                  Flowable retVal = null; 
                  switch (label) {
                      case 139:
                      // Argument lists are built right to left with crossCons onto Compound.nil,
                      // so (a b) is a.crossCons(b.crossCons(nil)); the null passed to apply fills
                      // its exp parameter.
                      retVal = env.lookupVariable(SymbolNames.ArraySymbol).apply(
                      env.lookupVariable(SymbolNames.Type).crossCons(env.lookupVariable(SymbolNames.SegmentFirst).apply(
                      env.lookupVariable(SymbolNames.DimensionOpt).crossCons((Flowable)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                      (Flowable)null, globals).crossCons((Flowable)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Flowable)null, globals);
                      break;
                      case 140:
                      retVal = env.lookupVariable(SymbolNames.GetTypeSymbol).apply(
                      env.lookupVariable(SymbolNames.IdSymbol).apply(
                      env.lookupVariable(SymbolNames.NameSymbol).crossCons((Flowable)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                      (Flowable)null, globals).crossCons((Flowable)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Flowable)null, globals);
                      break;
                  }
                  return retVal;
            }
            
            /// <summary>
            /// Succeeds only on a one-element list whose element is CSharp, either bare or as the
            /// expression inside a typed expression. Success is the empty PairFrame, which binds
            /// nothing. nil, (Foo) and (CSharp x) all give theEmptyStream.
            /// </summary>
            public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals) {
                  Frame cframe = Kablok.Runtime.evaluator.environments.PairFrame.nil;
                  if ((object) exp != (object) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object) exp.cdr == (object) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                      if (!exp.car.equalp((Sexp) SymbolNames.CSharp)) if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp) SymbolNames.CSharp)) return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                      return cframe;
                  } else return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// The three bindings are made in order, and each is forced before the next, because
            /// the final expression looks up all of them. NewType flatmaps
            /// IsEmptySegment(DimensionOpt) through ifinternalfunction with labels 140 and 139.
            /// NewName is RenameIfNeeded applied to NameSymbol, ExpressionName and the result of
            /// calling GetCompleteName with no arguments. InOutPl is the segment from
            /// MatchRuleHead.
            /// </summary>
            public Flowable ExpandRule(Environment env, Globals globals) {
                  ((Sexp) env.defineVariable(SymbolNames.NewType, 
                  env.lookupVariable(SymbolNames.IsEmptySegment).apply(
                  env.lookupVariable(SymbolNames.DimensionOpt).crossCons((Flowable)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                  (Flowable)null, globals).flatmap(
                  new ifinternalfunction(140, 139, 
                  this, env, globals)))).forceAllSolutions();
                  ((Sexp) env.defineVariable(SymbolNames.NewName, 
                  env.lookupVariable(SymbolNames.RenameIfNeeded).apply(
                  env.lookupVariable(SymbolNames.NameSymbol).crossCons(
                  env.lookupVariable(SymbolNames.ExpressionName).crossCons(
                  env.lookupVariable(SymbolNames.GetCompleteName).apply(
                  (Compound)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                  (Flowable)null, globals).crossCons((Flowable)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), 
                  (Flowable)null, globals))).forceAllSolutions();
                  ((Sexp) env.defineVariable(SymbolNames.InOutPl, 
                  MatchRuleHead(env, globals))).forceAllSolutions();
                  // The result is VariableMarker applied to the InOutPl list with two items
                  // appended: VarMarker(NewName) and ArrowOp(NewType).
                  return env.lookupVariable(SymbolNames.VariableMarker).apply(
                  env.lookupVariable(SymbolNames.InOutPl).crossAppend(
                  env.lookupVariable(SymbolNames.VarMarker).apply(
                  env.lookupVariable(SymbolNames.NewName).crossCons((Flowable)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                  (Flowable)null, globals).crossCons(
                  env.lookupVariable(SymbolNames.ArrowOp).apply(
                  env.lookupVariable(SymbolNames.NewType).crossCons((Flowable)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                  (Flowable)null, globals).crossCons((Flowable)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), 
                  (Flowable)null, globals);
            }
            
            /// <summary>
            /// Chooses a segment from the head of the InOut value. A zero-argument Out functor
            /// gives Segment(OutMarker()); failing that, a zero-argument InOut functor gives
            /// Segment(ByRefMarker()); anything else gives Segment() with no arguments.
            /// </summary>
            public Flowable MatchRuleHead(Environment env, Globals globals) {
                  Sexp all_decision_methods = env.lookupVariable(SymbolNames.InOut).getHead();
                  Flowable guess_decision_method = null;
                  // Starting frame for both matchers; they return it unchanged on success, so a
                  // match adds no bindings.
                  Frame body_params = Kablok.Runtime.evaluator.environments.PairFrame.nil;
                  if ((object) (guess_decision_method = 
                  this.MatchAltFunctor(all_decision_methods, body_params, env, globals)) != (object) Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                      env = env.adjoin((Frame) guess_decision_method.getHead());
                      return env.lookupVariable(SymbolNames.Segment).apply(
                      env.lookupVariable(SymbolNames.OutMarker).apply(
                      (Compound)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                      (Flowable)null, globals).crossCons((Flowable)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                      (Flowable)null, globals);
                  } 
                  if ((object) (guess_decision_method = 
                  this.MatchFirstFunctor(all_decision_methods, body_params, env, globals)) != (object) Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                      env = env.adjoin((Frame) guess_decision_method.getHead());
                      return env.lookupVariable(SymbolNames.Segment).apply(
                      env.lookupVariable(SymbolNames.ByRefMarker).apply(
                      (Compound)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                      (Flowable)null, globals).crossCons((Flowable)
                      Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
                      (Flowable)null, globals);
                  } 
                  // Neither functor matched, so the empty PairFrame's head is adjoined in place of
                  // a match result.
                  guess_decision_method = Kablok.Runtime.evaluator.environments.PairFrame.nil;
                  env = env.adjoin((Frame) guess_decision_method.getHead());
                  return env.lookupVariable(SymbolNames.Segment).apply(
                  (Compound)
                  Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, 
                  (Flowable)null, globals);
            }
            
            /// <summary>
            /// Matches the InOutSymbol functor with no arguments. A non-null result from the
            /// functor check is cast to Compound, and its cdr must be nil; otherwise the result is
            /// theEmptyStream.
            /// </summary>
            public Flowable MatchFirstFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
                  if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                  exp, (Sexp) SymbolNames.InOutSymbol)) != null) return this.MatchEmptyTail(((Compound) exp).cdr, cframe, env, globals);
                  else return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// Returns cframe only when the list is nil; MatchEmptyArgs applies the same rule.
            /// </summary>
            public Flowable MatchEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) {
                  if ((object) exp == (object) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe;
                  else return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// Same shape as MatchFirstFunctor, but for the OutSymbol functor.
            /// </summary>
            public Flowable MatchAltFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
                  if ((exp = Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(
                  exp, (Sexp) SymbolNames.OutSymbol)) != null) return this.MatchEmptyArgs(((Compound) exp).cdr, cframe, env, globals);
                  else return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            public Flowable MatchEmptyArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
                  if ((object) exp == (object) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return cframe;
                  else return Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            
            /// <summary>
            /// With closureid 0, a successful MatchSingleSymbol leads to ExpandRule on env extended
            /// by the match. After a failed match the exp argument decides: CallXOperator yields
            /// theEmptyStream, any other SymbolAtom is returned as is, and anything else throws
            /// OutOfTheLanguageException. For any other closureid, matched stays null, the fallback
            /// is skipped and null is returned.
            /// </summary>
            public override Flowable apply(Compound args, Flowable exp, Globals globals) {
                  Flowable retVal = null;
                  Flowable matched = null;
                  if (this.closureid == 0) {
                      matched = this.MatchSingleSymbol(args, env, globals);
                      if ((object) matched != (object) Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
                      retVal = this.ExpandRule(env.adjoin((Frame) matched.getHead()), globals);
                  }
                  // The comparison is by reference: a null matched never equals theEmptyStream, so
                  // this block runs only after a match was tried and failed.
                  if ((object) matched == (object) Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                      // CallXOperator is tested before the SymbolAtom check, so it yields the
                      // empty stream even if it is itself a SymbolAtom.
                      if ((object) exp == (object) SymbolNames.CallXOperator) retVal = Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                      else if (exp is SymbolAtom) retVal = exp;
                      else throw new OutOfTheLanguageException(exp);
                  }
                  return retVal;
            }
      }
}
