/*
 * Matches an argument list against a pattern that looks for one element which is itself a list led
 * by a nested marker, then rewrites the list around that element. closureid picks one of four
 * copies of the same logic (group, segment, repetition, choice), which differ only in the join
 * function that builds the result. apply runs the Match*Rule for its variant, which scans the list
 * left to right and records four things in a Frame: the prefix before the marked element, the
 * marker itself, the rest of the marked list, and the tail of the outer list. Matches come back as
 * a lazy stream of frames: the first hit is returned at once, and further positions are scanned
 * only when a GenericPromise carrying this closure and a label is forced, which re-enters through
 * call. Build*Result looks the four bindings up in an environment extended by a frame and
 * assembles the rewritten list, with the static InternalFunction.addjoinresult holding that
 * environment on the callback path.
 */
#pragma warning disable 108, 109
using System;
using System.Xml.Serialization;
using System.Security.Policy;
using System.Security.Cryptography;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.cli;
using Zenletia.Kablok.Runtime.data;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.secure;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.lexer;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.writer;
using Zenletia.PHPCA;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq{
#line 222 "php-equiv-compiletime.scm"
/// <summary>
/// Serializable closure whose closureid tells apply and call which family of methods to run.
/// </summary>
[System.SerializableAttribute()]
public class NestedJoinRules: ClosureAtom {
#line 222
/// <summary>
/// Entry point for the group variant: starts the scan at the head of args with an empty frame, so
/// iseg and exp begin as the same list and the prefix segment starts empty.
/// </summary>
public Flowable MatchGroupRule(Compound exp, Environment env, Globals globals) {
#line 222
Frame cframe = PairFrame.nil;;
#line 222
return ScanGroupRule(exp, exp, cframe, env, globals);}
/// <summary>
/// Tries each position from exp onward as the marked element. iseg stays fixed at the list's
/// original start, so every prefix is measured from there. mframe keeps the frame as it was before
/// SegmentKey was added, so a resumed scan can rebind it afresh.
/// </summary>
public Flowable ScanGroupRule(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {Frame mframe = cframe;
#line 222
Flowable upair_k_21036 = null;
#line 222
// The prefix buffer spans iseg up to exp. setEnd in the loop step moves its end forward, and
// because the same object sits in the frame, the binding grows with it without another addBinding.
SegmentAtom buffer_k_12564 = (new SegmentAtom(iseg, exp));
#line 222
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.SegmentKey),((Flowable)buffer_k_12564))));
#line 222
// At the first position whose element matches, the found frames are returned at once, interleaved
// with a promise (label 10) that resumes at exp.cdr, so later positions are scanned only on
// demand. Example: for (a b (M x) c) the hit at the third element binds the prefix (a b); forcing
// the promise scans from c with a new prefix buffer starting again at a.
for (; (!(exp == Compound.nil)); exp = exp.cdr, buffer_k_12564.setEnd(exp)) if ((upair_k_21036 = MatchGroupElement(exp, cframe, env, globals)) != 
#line 222
                                  KStream.theEmptyStream) return upair_k_21036.interleave((new GenericPromise((DelayedCallInterface)this,
10, (new Object[] {exp, iseg, mframe, env, globals}))));
// Reached only after the loop hits the end of the list, where MatchGroupElement on nil yields the
// empty stream, so a list with no match gives an empty result.
return MatchGroupElement(exp, cframe, env, globals);}
#line 223
/// <summary>
/// Checks the element at exp.car and, for each frame it yields, binds the tail after that element
/// through label 9, which lands in MatchGroupTail with exp.cdr.
/// </summary>
public Flowable MatchGroupElement(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 223
if (exp != 
#line 223
       Compound.nil) {Flowable lnkv_k_21039 = CheckGroupNested(exp.car, cframe, env, globals);
#line 223
return lnkv_k_21039.flatmap((new GenericInternalFunction((DelayedCallInterface)this,
9, (new Object[] {exp.cdr, env, globals}))));
}
else return KStream.theEmptyStream;}
#line 224
/// <summary>
/// Called from call (label 9) with a frame produced by the nested check and the list after the
/// matched element.
/// </summary>
public Flowable MatchGroupTail(Compound exp, Frame cframe, Environment env, Globals globals) {return BindGroupTail(exp, exp, cframe, env, globals);}
#line 224
/// <summary>
/// Binds TailSegmentKey to everything from exp to the end of the list and returns the extended
/// frame itself as the flatmap result.
/// </summary>
public Flowable BindGroupTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 224
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.TailSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 224
return cframe;}
#line 225
/// <summary>
/// Runs the element through WfeHelper.wfeCheckExpression; a null result rejects the position with
/// the empty stream, otherwise the returned value is cast to Compound and checked for the marker.
/// </summary>
public Flowable CheckGroupNested(Sexp exp, Frame cframe, Environment env, Globals globals) {

#line 226
if ((exp = WfeHelper.wfeCheckExpression(exp)) != 
#line 226
           null) return MatchGroupNested(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}
#line 227
/// <summary>
/// An empty nested list cannot carry the marker and is rejected. The head must either equal
/// NestedMarker or be a typed expression whose inner expression equals it; anything else returns
/// the empty stream, so the scan moves on to the next position.
/// </summary>
public Flowable MatchGroupNested(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 227
if (exp != 
#line 227
       Compound.nil) {
#line 228
if (!(exp.car.equalp(PatternSymbols.NestedMarker))) if (!(exp.car.typedExpressionp() && 
#line 228
                                         exp.car.getExpression().equalp(PatternSymbols.NestedMarker))) return KStream.theEmptyStream;
#line 229
// HeadKey holds the head as written, including any typed-expression wrapper, because the bound
// value is exp.car rather than its inner expression.
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.HeadKey), ((Flowable)(Sexp)exp.car))));
#line 230
exp = exp.cdr;
}
else return KStream.theEmptyStream;
#line 231
// exp now points past the marker, so the rest segment covers only the remaining items of the
// marked list.
return BindGroupRest(exp, exp, cframe, env, globals);}
#line 232
/// <summary>
/// Binds RestSegmentKey to the marked list from exp to its end and returns the frame.
/// </summary>
public Flowable BindGroupRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 232
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.RestSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 232
return cframe;}
#line 233
/// <summary>
/// Assembles the rewrite from the bindings visible in env. HeadKey's value is applied to the rest
/// items, and ConcatFunction is applied to a one-item list holding that result. That outcome is
/// consed onto the tail, the prefix is appended in front, and GroupJoinFunction is applied to the
/// whole. Example: prefix (a b), head M, rest (x y) and tail (c) give GroupJoinFunction applied to
/// (a b R c), where R is ConcatFunction applied to (M applied to (x y)).
/// </summary>
public Flowable BuildGroupResult(Environment env, Globals globals) {
#line 233
// Every lookup goes through env, so the match frame must already be adjoined; apply and call do
// this before calling.
return env.lookupVariable(((SymbolAtom)PatternSymbols.GroupJoinFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.SegmentKey)).crossAppend(env.lookupVariable(((SymbolAtom)PatternSymbols.ConcatFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.HeadKey)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.RestSegmentKey)).crossAppend(((Flowable)Compound.nil)), null, globals).crossCons(((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(((SymbolAtom)PatternSymbols.TailSegmentKey)).crossAppend(((Flowable)Compound.nil)))), null, globals);}
#line 234
/// <summary>
/// Segment variant: the same flow as the group methods, with promise label 7, tail label 6 and
/// SegmentJoinFunction as the final step.
/// </summary>
public Flowable MatchSegmentRule(Compound exp, Environment env, Globals globals) {Frame mframe = PairFrame.nil;;
#line 234
return ScanSegmentRule(exp, exp, mframe, env, globals);}
#line 234
public Flowable ScanSegmentRule(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {Frame mframe = cframe;
#line 234
Flowable upair_k_21060 = null;
#line 234
SegmentAtom buffer_k_12569 = (new SegmentAtom(iseg, exp));
#line 234
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.SegmentKey),((Flowable)buffer_k_12569))));
#line 234
// Label 7 resumes this scan at exp.cdr with the frame saved in mframe.
for (; (!(exp == Compound.nil)); exp = exp.cdr, buffer_k_12569.setEnd(exp)) if ((upair_k_21060 = MatchSegmentElement(exp, cframe, env, globals)) != 
#line 234
                                  KStream.theEmptyStream) return upair_k_21060.interleave((new GenericPromise((DelayedCallInterface)this,
7, (new Object[] {exp, iseg, mframe, env, globals}))));
return MatchSegmentElement(exp, cframe, env, globals);}
#line 236
/// <summary>
/// Label 6 routes each nested-match frame to MatchSegmentTail with the items after this element.
/// </summary>
public Flowable MatchSegmentElement(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 236
if (exp != 
#line 236
       Compound.nil) {Flowable lnkv_k_21063 = CheckSegmentNested(exp.car, cframe, env, globals);
#line 236
return lnkv_k_21063.flatmap((new GenericInternalFunction((DelayedCallInterface)this,
6, (new Object[] {exp.cdr, env, globals}))));
}
else return KStream.theEmptyStream;}
#line 237
public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals) {return BindSegmentTail(exp, exp, cframe, env, globals);}
#line 237
public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 237
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.TailSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 237
return cframe;}
#line 238
/// <summary>
/// Same null check and cast as CheckGroupNested.
/// </summary>
public Flowable CheckSegmentNested(Sexp exp, Frame cframe, Environment env, Globals globals) {

#line 239
if ((exp = WfeHelper.wfeCheckExpression(exp)) != 
#line 239
           null) return MatchSegmentNested(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}
#line 240
/// <summary>
/// Requires the marker, bare or typed, at the head of the nested list, as in MatchGroupNested.
/// </summary>
public Flowable MatchSegmentNested(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 240
if (exp != 
#line 240
       Compound.nil) {
#line 241
if (!(exp.car.equalp(PatternSymbols.NestedMarker))) if (!(exp.car.typedExpressionp() && 
#line 241
                                         exp.car.getExpression().equalp(PatternSymbols.NestedMarker))) return KStream.theEmptyStream;
#line 242
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.HeadKey), ((Flowable)(Sexp)exp.car))));
#line 243
exp = exp.cdr;
}
else return KStream.theEmptyStream;
#line 244
return BindSegmentRest(exp, exp, cframe, env, globals);}
#line 245
public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 245
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.RestSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 245
return cframe;}
#line 247
/// <summary>
/// Same assembly as BuildGroupResult, ending with SegmentJoinFunction.
/// </summary>
public Flowable BuildSegmentResult(Environment env, Globals globals) {
#line 247
return env.lookupVariable(((SymbolAtom)PatternSymbols.SegmentJoinFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.SegmentKey)).crossAppend(env.lookupVariable(((SymbolAtom)PatternSymbols.ConcatFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.HeadKey)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.RestSegmentKey)).crossAppend(((Flowable)Compound.nil)), null, globals).crossCons(((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(((SymbolAtom)PatternSymbols.TailSegmentKey)).crossAppend(((Flowable)Compound.nil)))), null, globals);}
#line 261
/// <summary>
/// Repetition variant: promise label 4, tail label 3, with the result built by
/// RepetitionJoinFunction.
/// </summary>
public Flowable MatchRepetitionRule(Compound exp, Environment env, Globals globals) {Frame mframe = PairFrame.nil;;
#line 261
return ScanRepetitionRule(exp, exp, mframe, env, globals);}
#line 261
public Flowable ScanRepetitionRule(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {Frame mframe = cframe;
#line 261
Flowable upair_k_21100 = null;
#line 261
SegmentAtom buffer_k_12579 = (new SegmentAtom(iseg, exp));
#line 261
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.SegmentKey),((Flowable)buffer_k_12579))));
#line 261
for (; (!(exp == Compound.nil)); exp = exp.cdr, buffer_k_12579.setEnd(exp)) if ((upair_k_21100 = MatchRepetitionElement(exp, cframe, env, globals)) != 
#line 261
                                  KStream.theEmptyStream) return upair_k_21100.interleave((new GenericPromise((DelayedCallInterface)this,
4, (new Object[] {exp, iseg, mframe, env, globals}))));
return MatchRepetitionElement(exp, cframe, env, globals);}
#line 263
/// <summary>
/// Label 3 sends each frame to MatchRepetitionTail with exp.cdr.
/// </summary>
public Flowable MatchRepetitionElement(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 263
if (exp != 
#line 263
       Compound.nil) {Flowable lnkv_k_21103 = CheckRepetitionNested(exp.car, cframe, env, globals);
#line 263
return lnkv_k_21103.flatmap((new GenericInternalFunction((DelayedCallInterface)this,
3, (new Object[] {exp.cdr, env, globals}))));
}
else return KStream.theEmptyStream;}
#line 264
public Flowable MatchRepetitionTail(Compound exp, Frame cframe, Environment env, Globals globals) {return BindRepetitionTail(exp, exp, cframe, env, globals);}
#line 264
public Flowable BindRepetitionTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 264
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.TailSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 264
return cframe;}
#line 266
public Flowable CheckRepetitionNested(Sexp exp, Frame cframe, Environment env, Globals globals) {

#line 267
if ((exp = WfeHelper.wfeCheckExpression(exp)) != 
#line 267
           null) return MatchRepetitionNested(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}
#line 268
/// <summary>
/// Accepts only a nested list led by the marker, bare or typed.
/// </summary>
public Flowable MatchRepetitionNested(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 268
if (exp != 
#line 268
       Compound.nil) {
#line 269
if (!(exp.car.equalp(PatternSymbols.NestedMarker))) if (!(exp.car.typedExpressionp() && 
#line 269
                                         exp.car.getExpression().equalp(PatternSymbols.NestedMarker))) return KStream.theEmptyStream;
#line 270
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.HeadKey), ((Flowable)(Sexp)exp.car))));
#line 271
exp = exp.cdr;
}
else return KStream.theEmptyStream;
#line 272
return BindRepetitionRest(exp, exp, cframe, env, globals);}
#line 273
public Flowable BindRepetitionRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 273
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.RestSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 273
return cframe;}
#line 275
/// <summary>
/// Same assembly as the group result, ending with RepetitionJoinFunction.
/// </summary>
public Flowable BuildRepetitionResult(Environment env, Globals globals) {
#line 275
return env.lookupVariable(((SymbolAtom)PatternSymbols.RepetitionJoinFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.SegmentKey)).crossAppend(env.lookupVariable(((SymbolAtom)PatternSymbols.ConcatFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.HeadKey)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.RestSegmentKey)).crossAppend(((Flowable)Compound.nil)), null, globals).crossCons(((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(((SymbolAtom)PatternSymbols.TailSegmentKey)).crossAppend(((Flowable)Compound.nil)))), null, globals);}
#line 276
/// <summary>
/// Choice variant: promise label 1, tail label 0, with the result built by ChoiceJoinFunction.
/// </summary>
public Flowable MatchChoiceRule(Compound exp, Environment env, Globals globals) {Frame mframe = PairFrame.nil;;
#line 276
return ScanChoiceRule(exp, exp, mframe, env, globals);}
#line 276
public Flowable ScanChoiceRule(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {Frame mframe = cframe;
#line 276
Flowable upair_k_21130 = null;
#line 276
SegmentAtom buffer_k_12584 = (new SegmentAtom(iseg, exp));
#line 276
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.SegmentKey),((Flowable)buffer_k_12584))));
#line 276
// Label 1 resumes at exp.cdr from the saved frame.
for (; (!(exp == Compound.nil)); exp = exp.cdr, buffer_k_12584.setEnd(exp)) if ((upair_k_21130 = MatchChoiceElement(exp, cframe, env, globals)) != 
#line 276
                                  KStream.theEmptyStream) return upair_k_21130.interleave((new GenericPromise((DelayedCallInterface)this,
1, (new Object[] {exp, iseg, mframe, env, globals}))));
return MatchChoiceElement(exp, cframe, env, globals);}
#line 278
/// <summary>
/// Label 0 hands each frame to MatchChoiceTail.
/// </summary>
public Flowable MatchChoiceElement(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 278
if (exp != 
#line 278
       Compound.nil) {Flowable lnkv_k_21133 = CheckChoiceNested(exp.car, cframe, env, globals);
#line 278
return lnkv_k_21133.flatmap((new GenericInternalFunction((DelayedCallInterface)this,
0, (new Object[] {exp.cdr, env, globals}))));
}
else return KStream.theEmptyStream;}
#line 279
public Flowable MatchChoiceTail(Compound exp, Frame cframe, Environment env, Globals globals) {return BindChoiceTail(exp, exp, cframe, env, globals);}
#line 279
public Flowable BindChoiceTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 279
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.TailSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 279
return cframe;}
#line 280
public Flowable CheckChoiceNested(Sexp exp, Frame cframe, Environment env, Globals globals) {

#line 281
if ((exp = WfeHelper.wfeCheckExpression(exp)) != 
#line 281
           null) return MatchChoiceNested(((Compound)exp), cframe, env, globals); else return KStream.theEmptyStream;}
#line 282
public Flowable MatchChoiceNested(Compound exp, Frame cframe, Environment env, Globals globals) {
#line 282
if (exp != 
#line 282
       Compound.nil) {
#line 283
if (!(exp.car.equalp(PatternSymbols.NestedMarker))) if (!(exp.car.typedExpressionp() && 
#line 283
                                         exp.car.getExpression().equalp(PatternSymbols.NestedMarker))) return KStream.theEmptyStream;
#line 284
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.HeadKey), ((Flowable)(Sexp)exp.car))));
#line 285
exp = exp.cdr;
}
else return KStream.theEmptyStream;
#line 286
return BindChoiceRest(exp, exp, cframe, env, globals);}
#line 287
public Flowable BindChoiceRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
#line 287
cframe = (cframe.addBinding(new Binding(((SymbolAtom)PatternSymbols.RestSegmentKey),(new SegmentAtom(exp, ((Compound)Compound.nil))))));
#line 287
return cframe;}
#line 289
/// <summary>
/// Same assembly as the group result, ending with ChoiceJoinFunction.
/// </summary>
public Flowable BuildChoiceResult(Environment env, Globals globals) {
#line 289
return env.lookupVariable(((SymbolAtom)PatternSymbols.ChoiceJoinFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.SegmentKey)).crossAppend(env.lookupVariable(((SymbolAtom)PatternSymbols.ConcatFunction)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.HeadKey)).apply(env.lookupVariable(((SymbolAtom)PatternSymbols.RestSegmentKey)).crossAppend(((Flowable)Compound.nil)), null, globals).crossCons(((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(((SymbolAtom)PatternSymbols.TailSegmentKey)).crossAppend(((Flowable)Compound.nil)))), null, globals);}
#line 290
/// <summary>
/// Selects the variant: 3 is group, 2 segment, 1 repetition and 0 choice.
/// </summary>
private int closureid = 0;
#line 290
/// <summary>
/// The env passed to the base is later adjoined with match frames, both in apply and in the build
/// labels of call.
/// </summary>
public NestedJoinRules (int cid, Environment env, Globals globals) : base (env) {this.closureid = cid;}
#line 291
/// <summary>
/// Runs the variant's match over args, with exp acting as a mode flag. For any exp other than
/// TerminatorKey, a result is built from the first matching frame only. TerminatorKey instead maps
/// every frame, lazily, to its own result.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {Flowable res = null;

#line 292
// kid_k_6972 stays null for a closureid outside 0 to 3, so neither a case nor the no-match branch
// runs and apply returns null.
Flowable kid_k_6972 = null;switch (closureid) {
case 3:
#line 292
kid_k_6972 = MatchGroupRule(args, env, globals);
#line 292
// getHead takes only the first frame; the later frames behind the scan promise are not forced on
// this path.
if (kid_k_6972 != 
#line 292
                   KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) res = BuildGroupResult(env.adjoin(((Frame)kid_k_6972.getHead())), globals); else
#line 292
                                                                          {Flowable lnkv_k_21144 = kid_k_6972;
#line 292
// Label 11 builds a group result for each frame via call.
res = lnkv_k_21144.flatmap(((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)this,
11, (new Object[] {globals})))));
}
#line 292
break;
#line 293
// Segment variant; label 8 builds each result in TerminatorKey mode.
case 2:
#line 293
kid_k_6972 = MatchSegmentRule(args, env, globals);
#line 293
if (kid_k_6972 != 
#line 293
                   KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) res = BuildSegmentResult(env.adjoin(((Frame)kid_k_6972.getHead())), globals); else
#line 293
                                                                          {Flowable lcex_k_21146 = kid_k_6972;
#line 293
res = lcex_k_21146.flatmap(((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)this,
8, (new Object[] {globals})))));
}
#line 293
break;
#line 294
// Repetition variant; label 5 builds each result in TerminatorKey mode.
case 1:
#line 294
kid_k_6972 = MatchRepetitionRule(args, env, globals);
#line 294
if (kid_k_6972 != 
#line 294
                   KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) res = BuildRepetitionResult(env.adjoin(((Frame)kid_k_6972.getHead())), globals); else
#line 294
                                                                          {Flowable ynpe_k_21148 = kid_k_6972;
#line 294
res = ynpe_k_21148.flatmap(((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)this,
5, (new Object[] {globals})))));
}
#line 294
break;
#line 295
// Choice variant; label 2 builds each result in TerminatorKey mode.
case 0:
#line 295
kid_k_6972 = MatchChoiceRule(args, env, globals);
#line 295
if (kid_k_6972 != 
#line 295
                   KStream.theEmptyStream) if (exp != PatternSymbols.TerminatorKey) res = BuildChoiceResult(env.adjoin(((Frame)kid_k_6972.getHead())), globals); else
#line 295
                                                                          {Flowable yyat_k_21150 = kid_k_6972;
#line 295
res = yyat_k_21150.flatmap(((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)this,
2, (new Object[] {globals})))));
}
#line 295
break;}
#line 296
// When nothing matched, TerminatorKey yields the empty stream, a symbol exp is returned unchanged
// as the result, and any other value throws OutOfTheLanguageException.
if (kid_k_6972 == 
#line 296
                  KStream.theEmptyStream) if (exp == 
#line 296
                                              PatternSymbols.TerminatorKey) res = KStream.theEmptyStream; else
#line 296
	                                      if (exp is SymbolAtom) res = exp; else
#line 296
	                                                             throw (new OutOfTheLanguageException(exp));
#line 298
return res;}
#line 232
/// <summary>
/// Continuation dispatcher for the promises and internal functions created above. state holds the
/// values captured when each was made, and arg is the item being mapped. Labels come in threes per
/// variant: tail binding, resumed scan and result build.
/// </summary>
public override Flowable call(int label, Object[] state, Sexp arg) {Flowable enp = null;
#line 232
switch (label) {
	// Tail labels receive a frame as arg and the remaining list in state[0].
	case 0:
		enp =  MatchChoiceTail(((Compound)state[0]), ((Frame)arg), (Environment)state[1], (Globals)state[2]);
		break;
	// Resumed scans take the cdr of the saved position, so the matched element is not tried again,
	// and keep iseg and the frame from before the prefix binding.
	case 1:
		enp =  ScanChoiceRule(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), (Environment)state[3], (Globals)state[4]);
		break;
	// Build labels adjoin the frame at the head of arg to the closure's own env and store it in
	// the static InternalFunction.addjoinresult, which the next build label overwrites.
	case 2:
		InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
		enp =  BuildChoiceResult(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
	// Repetition labels 3 to 5 mirror choice labels 0 to 2.
	case 3:
		enp =  MatchRepetitionTail(((Compound)state[0]), ((Frame)arg), (Environment)state[1], (Globals)state[2]);
		break;
	case 4:
		enp =  ScanRepetitionRule(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), (Environment)state[3], (Globals)state[4]);
		break;
	case 5:
		InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
		enp =  BuildRepetitionResult(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
	// Segment labels 6 to 8 follow the same pattern.
	case 6:
		enp =  MatchSegmentTail(((Compound)state[0]), ((Frame)arg), (Environment)state[1], (Globals)state[2]);
		break;
	case 7:
		enp =  ScanSegmentRule(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), (Environment)state[3], (Globals)state[4]);
		break;
	case 8:
		InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
		enp =  BuildSegmentResult(InternalFunction.addjoinresult, (Globals)state[0]);
		break;
	// Group labels 9 to 11 follow the same pattern.
	case 9:
		enp =  MatchGroupTail(((Compound)state[0]), ((Frame)arg), (Environment)state[1], (Globals)state[2]);
		break;
	case 10:
		enp =  ScanGroupRule(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]), (Environment)state[3], (Globals)state[4]);
		break;
	case 11:
		InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
		enp =  BuildGroupResult(InternalFunction.addjoinresult, (Globals)state[0]);
		break;}
// A label outside 0 to 11 leaves enp null.
return enp;}
}
}
