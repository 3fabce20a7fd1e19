/*
 * Pattern-matching closures that rewrite literal arguments by calling other closures looked up in
 * the captured environment. Each closure's apply picks a clause by closureid and runs a matcher
 * that yields either a frame of bindings or the empty stream. On success it adjoins the frame to
 * the environment and evaluates that clause's body. For string literals the matcher splits the
 * characters at a double-quote, lazily producing one frame per quote. When no clause matches, exp
 * decides the fallback: the empty stream, the symbol itself, or an OutOfTheLanguageException.
 */
namespace Zenletia.PHPCA.Closures5 {
 using System;
 using Zenletia.Kablok.Runtime.evaluator;
 using Zenletia.Kablok.Runtime.evaluator.algorithms;
 using Zenletia.Kablok.Runtime.evaluator.environments;
 using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
 using Zenletia.Kablok.Runtime.evaluator.streams;
 using Zenletia.Kablok.Runtime.exceptions;
 using Zenletia.Kablok.Runtime.parser.sources;
 using Zenletia.Kablok.Runtime.parser.sexpressions;
 using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
 using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
 using Zenletia.Kablok.Runtime.utils;
 [Serializable]
 public class ListPatternClosure : ClosureAtom {
 /// <summary>
 /// Succeeds only for a one-element argument list whose element is the CSharp symbol, either
 /// directly or as the expression inside a typed expression. The match binds nothing, so the empty
 /// PairFrame signals success and the empty stream signals failure.
 /// </summary>
 public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals) {
  Frame ef;
  ef = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
   if (!exp.car.equalp((Sexp)TranslatorSymbols.CSharp))
    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)TranslatorSymbols.CSharp))
     return KStream.theEmptyStream;
   return ef;
  } else return KStream.theEmptyStream;
 }
 public Flowable BuildPairStream(Environment env, Globals globals) {

   // Evaluated innermost first: the bound Value goes through FixBackslash, then
   // DoubleToSingleString, then CharValueMarker, and SplitString receives the last result. Each
   // step wraps the previous result in a one-element argument list and passes a null exp.
   return env.lookupVariable(TranslatorSymbols.SplitString).apply(
    env.lookupVariable(TranslatorSymbols.CharValueMarker).apply(
     env.lookupVariable(TranslatorSymbols.DoubleToSingleString).apply(
      env.lookupVariable(TranslatorSymbols.FixBackslash).apply(
       env.lookupVariable(TranslatorSymbols.Value).crossCons(
        Compound.nil), null, globals).crossCons(
       Compound.nil), null, globals).crossCons(
      Compound.nil), null, globals).crossCons(
     Compound.nil), null, globals);
 }
 /// <summary>
 /// Selects which clause apply runs; set once by the constructor.
 /// </summary>
 int closureid=0;
 public ListPatternClosure(int cid,
  Environment env,
  Globals globals) :
  base(env) {
   closureid = cid;
 }
 public override Flowable apply(Compound args,
  Flowable exp,
       Globals globals) {
   Flowable result = null;
   Flowable test = null;
   switch(closureid) {
   case 0:
    test = MatchSingleElement(args,env,globals);
    // Only the head of the match stream is adjoined, so the body sees one set of bindings.
    if (test != KStream.theEmptyStream)
     result = BuildPairStream(env.adjoin(test.getHead()),globals);
   break;
   }
   // Fallback when the clause failed: under CallXOperator failure becomes an empty stream, a
   // symbol exp is returned unchanged, and anything else is rejected.
   if(test == KStream.theEmptyStream) {
    if(exp == (Flowable)TranslatorSymbols.CallXOperator)
    result = KStream.theEmptyStream;
    else if(exp is SymbolAtom)
     result = exp;
    else
     throw new OutOfTheLanguageException(exp);
   }
   return result;
 }
 }
 [Serializable]
 public class SegmentMatchClosure : ClosureAtom {
 /// <summary>
 /// Same test as the CSharp clause, but against the Vb7 symbol.
 /// </summary>
 public Flowable MatchKeywordElement(Compound exp, Environment env, Globals globals) {
  Frame ef;
  ef = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
   if (!exp.car.equalp((Sexp)TranslatorSymbols.Vb7))
    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp((Sexp)TranslatorSymbols.Vb7))
     return KStream.theEmptyStream;
   return ef;
  } else return KStream.theEmptyStream;
 }
 public Flowable ExpandTailStream(Environment env, Globals globals) {

   // Applies CharLiteralMarker to the bound Value as a one-element argument list.
   return env.lookupVariable(TranslatorSymbols.CharLiteralMarker).apply(
    env.lookupVariable(TranslatorSymbols.Value).crossCons(
     Compound.nil), null, globals);
 }
 public Flowable BindSingleElement(Compound exp, Environment env, Globals globals) {
  Frame ef;
  ef = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
   // Binds XSymbol to the single argument whatever its type; the clause body reads it back, so
   // this clause returns its argument.
   ef = ef.addBinding(new Binding(TranslatorSymbols.XSymbol, (Flowable)exp.car));
   return ef;
  } else return KStream.theEmptyStream;
 }
 public Flowable LookupBoundElement(Environment env, Globals globals) {

   return env.lookupVariable(TranslatorSymbols.XSymbol);
 }
 public Flowable MatchStringElement(Compound exp, Environment env, Globals globals) {
  Frame ef;
  ef = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchStringSegment(exp.car,ef,env,globals);
  else return KStream.theEmptyStream;
 }
 public Flowable MatchStringSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
  // Non-string arguments fail; a string is matched as its list of characters.
  if (exp  is StringAtom) return MatchCharSegment(((StringAtom)exp).toCharList(), cframe, env, globals);
  else return KStream.theEmptyStream;
 }
 public Flowable MatchCharSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
   return MatchSegmentLoop(exp,exp, cframe, env, globals);
 }
 /// <summary>
 /// Splits the character list at a double-quote: SymS1 covers the characters from iseg up to exp,
 /// and SymS2 covers those after the quote. At the first quote it returns that frame interleaved
 /// with a promise. Through call label 0, the promise restarts from exp.cdr with the original frame
 /// cframe1 and a fresh segment. For the characters a, quote, b, the first frame has SymS1 = a and
 /// SymS2 = b; the resumed search finds no further quote and ends empty.
 /// </summary>
 public Flowable MatchSegmentLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
  Frame cframe1=cframe;
  Flowable test = null;
  SegmentAtom ss = new SegmentAtom(iseg,exp);
  cframe = cframe.addBinding(new Binding(TranslatorSymbols.SymS1, (Flowable)ss));
  // Order matters here: exp advances first, then setEnd moves the end of SymS1 to the new exp, so
  // SymS1 grows by one character per step.
  for(; exp!=Compound.nil; exp=exp.cdr, ss.setEnd(exp))
   if((test = MatchSegmentPrefix(exp, cframe, env, globals))!=KStream.theEmptyStream) return
    test.interleave(new GenericPromise(this, 0, new object[5]{exp,iseg,cframe1, env, globals}));
  // Reached with exp empty, where MatchSegmentPrefix fails, so a string with no quote yields no
  // frame.
  return MatchSegmentPrefix(exp, cframe, env, globals);
 }
 public Flowable MatchSegmentPrefix(Compound exp, Frame cframe, Environment env, Globals globals) {
  // Consumes the quote itself, so it lands in neither segment.
  if(exp!=Compound.nil && exp.car.equalp((Sexp)AtomConstants.DoubleQuoteChar)) exp=exp.cdr; else return KStream.theEmptyStream;
   return BindSegmentRest(exp,exp, cframe, env, globals);
 }
 public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {

   return cframe = cframe.addBinding(new Binding(TranslatorSymbols.SymS2, (Flowable)new SegmentAtom(exp,Compound.nil)));
 }
 public Flowable BuildResultStream(Environment env, Globals globals) {

   // Turns each half into a string with StringKeyword and DoubleToSingleString. StringAppend then
   // joins them with EscapedQuoteText between them, where the quote was.
   return env.lookupVariable(TranslatorSymbols.StringAppend).apply(
    env.lookupVariable(TranslatorSymbols.DoubleToSingleString).apply(
     env.lookupVariable(TranslatorSymbols.StringKeyword).apply(
      env.lookupVariable(TranslatorSymbols.SymS1).crossAppend(Compound.nil), null, globals).crossCons(
      Compound.nil), null, globals).crossCons(
     ((Sexp)AtomConstants.EscapedQuoteText).crossCons(
      env.lookupVariable(TranslatorSymbols.DoubleToSingleString).apply(
       env.lookupVariable(TranslatorSymbols.StringKeyword).apply(
        env.lookupVariable(TranslatorSymbols.SymS2).crossAppend(Compound.nil), null, globals).crossCons(
        Compound.nil), null, globals).crossCons(
       Compound.nil))), null, globals);
 }
 public Flowable BindSingleTail(Compound exp, Environment env, Globals globals) {
  Frame ef;
  ef = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
   // Binds Str to the single argument; like the XSymbol clause, the body simply returns it.
   ef = ef.addBinding(new Binding(TranslatorSymbols.Str, (Flowable)exp.car));
   return ef;
  } else return KStream.theEmptyStream;
 }
 public Flowable LookupTailBinding(Environment env, Globals globals) {

   return env.lookupVariable(TranslatorSymbols.Str);
 }
 /// <summary>
 /// Resumption entry points. Label 0 continues the quote search one character past the saved
 /// position. Label 1 is applied per frame by the flatmap in clause 1: it adjoins that frame and
 /// builds its result, with state[0] holding the globals.
 /// </summary>
 public override Flowable call(int label, object[] state, Sexp arg) {
  Flowable result = null;
  switch(label) {
  case 0:result=MatchSegmentLoop(((Compound)state[0]).cdr,(Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
   break;
  case (int)1:InternalFunction.addjoinresult = env.adjoin(arg.getHead());
   result=BuildResultStream(InternalFunction.addjoinresult, (Globals)state[0]);
   break;
  }
  return result;
 }
 int closureid=0;
 public SegmentMatchClosure(int cid,
  Environment env,
  Globals globals) :
  base(env) {
   closureid = cid;
 }
 public override Flowable apply(Compound args,
  Flowable exp,
       Globals globals) {
   Flowable result = null;
   Flowable test = null;
   switch(closureid) {
   case 3:
    test = MatchKeywordElement(args,env,globals);
    if (test != KStream.theEmptyStream)
     result = ExpandTailStream(env.adjoin(test.getHead()),globals);
   break;
   case 2:
    test = BindSingleElement(args,env,globals);
    if (test != KStream.theEmptyStream)
     result = LookupBoundElement(env.adjoin(test.getHead()),globals);
   break;
   case 1:
    test = MatchStringElement(args,env,globals);
    if (test != KStream.theEmptyStream) {
    // Under CallXOperator every split frame becomes a result through flatmap; otherwise only the
    // first quote's split is used.
    if(exp != (Flowable)TranslatorSymbols.CallXOperator)     result = BuildResultStream(env.adjoin(test.getHead()),globals);
     else
      result = test.flatmap(new GenericInternalFunction(this,1,new object[1]{globals}));
    }
   break;
   case 0:
    test = BindSingleTail(args,env,globals);
    if (test != KStream.theEmptyStream)
     result = LookupTailBinding(env.adjoin(test.getHead()),globals);
   break;
   }
   // Same fallback rules as in ListPatternClosure.apply.
   if(test == KStream.theEmptyStream) {
    if(exp == (Flowable)TranslatorSymbols.CallXOperator)
    result = KStream.theEmptyStream;
    else if(exp is SymbolAtom)
     result = exp;
    else
     throw new OutOfTheLanguageException(exp);
   }
   return result;
 }
 }
 }
