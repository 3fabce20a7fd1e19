/*
 * Rewrites forms for the PHP typer by matching a call's arguments against one of four patterns,
 * chosen by the closure id. Each match binds the pieces it finds in a frame and then runs a rule
 * body in the closure environment extended with that frame. Rule 1 finds an EventDeclMarker form
 * inside a segment whose name equals the name in a leading EPair, maps rule 2 over that form's
 * argument list, and places the collected log entries just before the rebuilt form. Rule 2
 * rewrites one ArgMarker argument: it takes the next entry of the shared SolvedArgs, may replace
 * the declared type with a solved type, and may add messages to PrevMsgs. Rules 0 and 3 return the
 * element that follows the pair. Matchers return KStream frame streams, where theEmptyStream means
 * no match, and call resumes suspended matches by integer label.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.associations;
using Zenletia.Kablok.Runtime.etc;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime;
using PHPTyper;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper {
    /// <summary>
    /// One class serves all four rules. DefineRuleVariables creates a fresh instance with id 2 over
    /// the same environment, so rule 2's writes to ArgNames, SolvedArgs and PrevMsgs are seen by
    /// the rule 1 body that created it.
    /// </summary>
    [Serializable()]
    public class RuleClosure4 : ClosureAtom {
        /// <summary>
        /// Selects the pattern and body in apply. Only 0 to 3 have cases there.
        /// </summary>
        private int closureid=0;
        
        /// <summary>
        /// The environment goes to ClosureAtom as env, and every successful match is adjoined onto
        /// that env, both in apply and in call labels 1, 14 and 16.
        /// </summary>
        public RuleClosure4(int cid, Environment env, Globals globals):base(env)
        {
            this.closureid=cid;
        }
        
        /// <summary>
        /// Returns the result of the rule body. When exp is TyperSymbols.CallXOperator, every
        /// matching frame is run through flatmap, so each solution is produced. For any other exp,
        /// only the head frame is used.
        /// </summary>
        public override Flowable apply (Compound args, Flowable exp, Globals globals) {
            Flowable ret = null;
            Flowable tmparg = null;
            switch (closureid)
            {
                // Rule 2 expects exactly one argument, and BindSingleOperand yields at most one
                // frame, so it has no all-solutions branch.
                case 2:
                    tmparg=BindSingleOperand(args, env, globals);
                    if (tmparg != KStream.theEmptyStream) ret = RunRuleBody(env.adjoin((Frame)tmparg.getHead()), globals);
                    break;
                // Rule 3 has the same pattern as rule 0, a pair followed by one element, but
                // resumes through label 16 instead of label 1.
                case 3:
                    tmparg=MatchExpressionList(args, env, globals);
                    if (tmparg != KStream.theEmptyStream) 
                    {
                        // Outside a CallXOperator call, only the first frame of a possibly longer
                        // stream is used.
                        if (exp != TyperSymbols.CallXOperator)
                        {                   
                            ret = ReturnRootVariable(env.adjoin((Frame)tmparg.getHead()), globals);
                        }
                        else 
                        {            
                            // Label 16 adjoins each frame to env and returns that frame's DAtom,
                            // giving one result per solution.
                            ret=tmparg.flatmap(new GenericInternalFunction(this, 16, new object[] { globals }));             
                        }             
                    }
                    break;
                // Rule 1 rewrites a declaration segment. Label 14 runs DefineRuleVariables once
                // per solution.
                case 1:
                    tmparg=MatchOperandList(args, env, globals);
                    if (tmparg != KStream.theEmptyStream) 
                    {
                        if (exp != TyperSymbols.CallXOperator)
                        {                   
                            ret = DefineRuleVariables(env.adjoin((Frame)tmparg.getHead()), globals);
                        }
                        else 
                        {            
                            // Each solution frame gets its own DefineRuleVariables run, and that
                            // run defines fresh variables in its own adjoined environment.
                            ret=tmparg.flatmap(new GenericInternalFunction(this, 14, new object[] { globals }));             
                        }             
                    }
                    break;
                case 0:
                    tmparg=MatchSequenceStart(args, env, globals);
                    if (tmparg != KStream.theEmptyStream) 
                    {
                        if (exp != TyperSymbols.CallXOperator)
                        {                   
                            ret = ReturnRoot(env.adjoin((Frame)tmparg.getHead()), globals);
                        }
                        else 
                        {            
                            // Label 1 adjoins the frame and returns DAtom, as rule 3 does through
                            // label 16.
                            ret=tmparg.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));             
                        }             
                    }
                    break;
                default:break;
             }
            // A failed match is detected by reference comparison with theEmptyStream. The outcome
            // depends on exp: under CallXOperator the empty stream is passed on; a symbol is
            // returned unchanged; anything else raises OutOfTheLanguageException.
            if (tmparg == KStream.theEmptyStream)
            {
                if (exp == TyperSymbols.CallXOperator) ret = KStream.theEmptyStream; 
                else if (exp is SymbolAtom) ret = exp;
                else throw new OutOfTheLanguageException(exp);
            }
            return ret;
        }
        
        /// <summary>
        /// Evaluates one branch of the conditionals built with ifinternalfunction. Each
        /// ifinternalfunction carries two labels, and the pairs used here read as true branch
        /// first, false branch second. A pair whose false label yields FALSE therefore acts as
        /// "and". A pair that yields FALSE for true and TRUE for false negates the condition, as
        /// 969/970 do for IsProcessingSkeleton.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) {
            Flowable ret = null;
            switch (label)
            {                            
case 989:
  // Rebuilds a rewritten argument with no default value. The ArgMarker call receives the
  // IsOptional and IsByVal segments spliced in, then the solved type, then the name AAtom.
  ret = env.lookupVariable(TyperSymbols.ArgMarker).apply(env.lookupVariable(TyperSymbols.IsOptional).crossAppend(env.lookupVariable(TyperSymbols.IsByVal).crossAppend(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons((Flowable)Compound.nil)))), (Flowable)null, globals);
  break; 
case 990:
  // Same rebuild as 989, with DefaultValue appended after the name.
  ret = env.lookupVariable(TyperSymbols.ArgMarker).apply(env.lookupVariable(TyperSymbols.IsOptional).crossAppend(env.lookupVariable(TyperSymbols.IsByVal).crossAppend(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons(env.lookupVariable(TyperSymbols.DefaultValue).crossAppend((Flowable)Compound.nil))))), (Flowable)null, globals);
  break; 
case 987:
  ret = Globals.TRUE;
  break; 
case 988:
  // Reached when the declared type differs from the solved one, the declared type is not an
  // ArrayMarker form, and IsLastTypeArray holds.
  ret = ReduceConditional(env, globals);
  break; 
case 985:
  ret = Globals.FALSE;
  break; 
case 986:
  // Holds when TAtom is not a one-operand ArrayMarker form and IsLastTypeArray is true. When TAtom
  // is an ArrayMarker form the result is FALSE.
  ret = IsEmptyBinding(env, globals).flatmap(new ifinternalfunction(980, 979, this, env, globals)).flatmap(new ifinternalfunction(982, 981, this, env, globals));
  break; 
case 983:
  ret = Globals.TRUE;
  break; 
case 984:
  ret = Globals.FALSE;
  break; 
case 981:
  ret = Globals.FALSE;
  break; 
case 982:
  // Returns IsLastTypeArray as it stands, so its truth decides whether ReduceConditional runs.
  ret = env.lookupVariable(TyperSymbols.IsLastTypeArray);
  break; 
case 979:
  ret = Globals.TRUE;
  break; 
case 980:
  ret = Globals.FALSE;
  break; 
case 977:
  ret = Globals.TRUE;
  break; 
case 978:
  // Prepends a ScalarToArray log entry for the argument name to PrevMsgs. setVariable mutates the
  // PrevMsgs defined by DefineRuleVariables, so the entry is kept across arguments.
  ret = env.setVariable(TyperSymbols.PrevMsgs, env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.ScalarToArray).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.PrevMsgs).crossCons((Flowable)Compound.nil)), (Flowable)null, globals));
  break; 
case 975:
  ret = Globals.TRUE;
  break; 
case 976:
  ret = Globals.FALSE;
  break; 
case 973:
  ret = Globals.TRUE;
  break; 
case 974:
  // Prepends a SubArg log entry to PrevMsgs. The entry holds the declaration name, the argument
  // name, and GetStr of the declared type and of the solved type.
  ret = env.setVariable(TyperSymbols.PrevMsgs, env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.LogEwi).apply(env.lookupVariable(TyperSymbols.SubArg).crossCons(env.lookupVariable(TyperSymbols.SymbName).crossCons(env.lookupVariable(TyperSymbols.AAtom).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.GetStr).apply(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil), (Flowable)null, globals).crossCons((Flowable)Compound.nil))))), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.PrevMsgs).crossCons((Flowable)Compound.nil)), (Flowable)null, globals));
  break; 
case 971:
  ret = Globals.FALSE;
  break; 
case 972:
  // Second part of the logging test: Statements must be non-empty, and then 968 must hold.
  ret = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.Statements).crossCons((Flowable)Compound.nil), (Flowable)null, globals).flatmap(new ifinternalfunction(966, 965, this, env, globals)).flatmap(new ifinternalfunction(968, 967, this, env, globals));
  break; 
case 969:
  ret = Globals.TRUE;
  break; 
case 970:
  ret = Globals.FALSE;
  break; 
case 967:
  ret = Globals.FALSE;
  break; 
case 968:
  // Third part: the declared and solved types must differ, and then 964 must hold.
  ret = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(962, 961, this, env, globals)).flatmap(new ifinternalfunction(964, 963, this, env, globals));
  break; 
case 965:
  ret = Globals.TRUE;
  break; 
case 966:
  ret = Globals.FALSE;
  break; 
case 963:
  ret = Globals.FALSE;
  break; 
case 964:
  // selected is TRUE when TAtom is not a bare VoidArgMarker form. Label 7 hands it to
  // ReduceIfFalse, which evaluates the VariantMarker comparison only when selected is FALSE, so
  // 964 is an "or" of the two tests.
  Flowable selected = CheckTrueSelector(env, globals).flatmap(new ifinternalfunction(960, 959, this, env, globals));
  ret = selected.flatmap(new GenericInternalFunction(this, 7, new object[] { env, globals }));
  break; 
case 961:
  ret = Globals.TRUE;
  break; 
case 962:
  ret = Globals.FALSE;
  break; 
case 959:
  ret = Globals.TRUE;
  break; 
case 960:
  ret = Globals.FALSE;
  break; 
case 957:
  ret = Globals.TRUE;
  break; 
case 958:
  ret = Globals.FALSE;
  break; 
case 955:
  ret = env.lookupVariable(TyperSymbols.TAtom);
  break; 
case 956:
  // Uses the AST type of the first SolvedArgs entry. ApplyMainRule reads this before it drops that
  // entry.
  ret = env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons((Flowable)Compound.nil), (Flowable)null, globals).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
  break; 
case 953:
  ret = Globals.FALSE;
  break; 
case 954:
  // Holds when SolvedArgs is non-empty and its first entry is a one-operand BangKeyword form.
  // Through the "and" pair, the emptiness test runs before SegmentFirst is used.
  ret = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons((Flowable)Compound.nil), (Flowable)null, globals).flatmap(new ifinternalfunction(950, 949, this, env, globals)).flatmap(new ifinternalfunction(952, 951, this, env, globals));
  break; 
case 951:
  ret = Globals.FALSE;
  break; 
case 952:
  ret = CheckSecondOperandTrue(env, globals);
  break; 
case 949:
  ret = Globals.TRUE;
  break; 
case 950:
  ret = Globals.FALSE;
  break; 
default:
break;}
            return ret;
        }
/// <summary>
/// Rule 3 pattern: the first argument must be an EPair form with two operands, bound as SymbName
/// and TAtom. Label 15 then requires exactly one further argument, bound as DAtom. For example,
/// ((EPair n t) d) binds n, t and d, while an empty argument list gives the empty stream.
/// </summary>
public Flowable MatchExpressionList(Compound exp, Environment env,  Globals globals){
  Frame cframe = PairFrame.nil;
  if (exp != Compound.nil) {
    return MatchPatternElement(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 15, new object[] { exp.cdr, env, globals }));
  } else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Matches only a one-element rest. With none or two or more elements remaining there is no match.
/// </summary>
public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom, exp.car));}
    return cframe;} else {
  return KStream.theEmptyStream;}}
public Flowable MatchPatternElement(Sexp exp, Frame cframe, Environment env,  Globals globals){
  // A non-null result of wfeFunctorCheckExpression is treated as the whole form, and its cdr holds
  // the operands.
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null) return MatchTwoElementPattern(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchTwoElementPattern(Compound exp, Frame cframe, Environment env,  Globals globals){
  // Length() must be exactly 2, so (EPair a) and (EPair a b c) both fail.
  if (exp.Length() == 2) {
    cframe = cframe.addBinding(new Binding(TyperSymbols.SymbName, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
    exp = exp.cdr;
    return cframe;} else {
  return KStream.theEmptyStream;}}
public Flowable ReturnRootVariable(Environment env,  Globals globals){
  return env.lookupVariable(TyperSymbols.DAtom);}
/// <summary>
/// Rule 1 pattern: a leading EPair gives SymbName and TAtom. Label 13 then requires exactly one
/// more argument, which must be a SegmentAtom whose items are searched for the declaration.
/// </summary>
public Flowable MatchOperandList(Compound exp, Environment env,  Globals globals){
  Frame cframe = PairFrame.nil;
  if (exp != Compound.nil) {
    return MatchHeadOperand(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 13, new object[] { exp.cdr, env, globals }));
  } else {
  return KStream.theEmptyStream;}}
public Flowable MatchSingleOperand(Compound exp, Frame cframe, Environment env,  Globals globals){
  // Anything other than exactly one remaining argument fails here, before the SegmentAtom check.
  if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchSingleSegmentOperand(exp.car, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchSingleSegmentOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if (exp is SegmentAtom) {
    {
    return MatchSegmentFromStart(((SegmentAtom) exp).segmentValue(), cframe, env, globals);}} else {
  return KStream.theEmptyStream;}}
public Flowable MatchSegmentFromStart(Compound exp, Frame cframe, Environment env,  Globals globals){
  return MatchSegmentLoop(exp, exp, cframe, env, globals);}
/// <summary>
/// Tries each split of the list. Prev is bound to the prefix from iseg up to exp, and the tail
/// starting at exp must begin with the EventDeclMarker form. For example, with items [a, b, D, c]
/// where D is that form, Prev is tried as [], [a] and then [a, b]; at [a, b] the tail matches and
/// Rest becomes [c].
/// </summary>
public Flowable MatchSegmentLoop(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  Frame iframe = cframe;
  Flowable result = null;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(TyperSymbols.Prev, segatom));
  // The increment advances exp and then moves the shared segment end, so Prev grows by one element
  // on each attempt.
  for (; exp != Compound.nil; exp = exp.cdr, segatom.setEnd(exp)) {
    if ((result = MatchSequenceTail(exp, cframe, env, globals)) != KStream.theEmptyStream) {
      // The first success is returned at once. It is interleaved with a label 12 promise that
      // restarts from iframe, which has no Prev binding, one element later, so later splits are
      // produced only on demand.
      return result.interleave(new GenericPromise(this, 12, new object[] { exp, iseg, iframe, env, globals }));}
  }
  // At this point exp is nil and Prev spans the whole list. MatchSequenceTail fails on nil, so
  // this yields the empty stream.
  return MatchSequenceTail(exp, cframe, env, globals);}
/// <summary>
/// The head must be an EventDeclMarker form, whose operands are matched in the order renames,
/// modifiers, type, name, argument list. Label 11 then binds whatever follows as Rest.
/// </summary>
public Flowable MatchSequenceTail(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil) {
    return MatchSegmentHead(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 11, new object[] { exp.cdr, env, globals }));
  } else {
  return KStream.theEmptyStream;}}
public Flowable MatchSegmentWrapper(Compound exp, Frame cframe, Environment env,  Globals globals){
  return BindSegmentRest(exp, exp, cframe, env, globals);}
public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  // Rest always succeeds, including when nothing follows, in which case the segment is empty.
  cframe = cframe.addBinding(new Binding(TyperSymbols.Rest, new SegmentAtom(exp, (Compound)Compound.nil)));
  return cframe;}
public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EventDeclMarker)) != null) return MatchSegmentPattern(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchSegmentPattern(Compound exp, Frame cframe, Environment env,  Globals globals){
  return MatchSegmentBody(exp, exp, cframe, env, globals);}
/// <summary>
/// Greedily consumes leading RenamesToMarker forms and binds IsRenames to the consumed run; the run
/// may be empty. Frames produced while matching the elements, such as the SAtom binding, stay in
/// nframe. The remaining list is handed on with cframe, which holds only the incoming bindings plus
/// IsRenames.
/// </summary>
public Flowable MatchSegmentBody(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  Flowable result = null;
  Frame nframe = cframe;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(TyperSymbols.IsRenames, segatom));
  // The segment end is moved after the body advances exp, so IsRenames always covers exactly the
  // elements matched so far.
  for (; exp != Compound.nil; segatom.setEnd(exp)) {
    if ((result = MatchAlternative(exp.car, nframe, env, globals)) != KStream.theEmptyStream) {
      exp = exp.cdr;
      // A single solution is carried forward in nframe. With several solutions, each one is
      // resumed by label 10 from the remaining list, keeping iseg as the segment start.
      if (result.isSingletonStream()) {
        nframe = (Frame)(result.getHead());
      } else {
        return result.flatmap(new GenericInternalFunction(this, 10, new object[] { exp, iseg, env, globals }));}
    } else return MatchRemainingAlternatives(exp, cframe, env, globals);
  }
  return MatchRemainingAlternatives(exp, cframe, env, globals);}
public Flowable MatchAlternative(Sexp exp, Frame cframe, Environment env,  Globals globals){
  return MatchSingleAlternative(exp, cframe, env, globals);}
public Flowable MatchRemainingAlternatives(Compound exp, Frame cframe, Environment env,  Globals globals){
  return MatchRepeatedSegment(exp, exp, cframe, env, globals);}
/// <summary>
/// Same greedy scheme for a run of elements that satisfy AMHelper.isType with VbModifier; the run
/// is bound as Modifiers. A run of zero elements is allowed.
/// </summary>
public Flowable MatchRepeatedSegment(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  Flowable result = null;
  Frame nframe = cframe;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(TyperSymbols.Modifiers, segatom));
  for (; exp != Compound.nil; segatom.setEnd(exp)) {
    if ((result = RequireMarkerType(exp.car, nframe, env, globals)) != KStream.theEmptyStream) {
      exp = exp.cdr;
      if (result.isSingletonStream()) {
        nframe = (Frame)(result.getHead());
      } else {
        return result.flatmap(new GenericInternalFunction(this, 9, new object[] { exp, iseg, env, globals }));}
    } else return MatchPairPattern(exp, cframe, env, globals);
  }
  return MatchPairPattern(exp, cframe, env, globals);}
public Flowable RequireMarkerType(Sexp exp, Frame cframe, Environment env,  Globals globals){
  // Checks only the element's type and adds no bindings, so the frame passes through unchanged.
  if (!AMHelper.isType(TyperSymbols.VbModifier, exp, env, globals)) return KStream.theEmptyStream;
  return cframe;}
/// <summary>
/// After the modifiers, exactly three elements must remain: a type bound as TypeSymbol, a name
/// equalp to the SymbName bound by the leading EPair, and an ArgListMarker form. For example, with
/// SymbName foo, the list (T foo (ArgListMarker a b)) binds Args to [a b], while a name of bar
/// gives no match.
/// </summary>
public Flowable MatchPairPattern(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil) {
    cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, exp.car));
    exp = exp.cdr;
  } else return KStream.theEmptyStream;
  if (exp != Compound.nil && cframe.getBinding(TyperSymbols.SymbName).firstValue().equalp(exp.car)) exp = exp.cdr; else return KStream.theEmptyStream;
  if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchInnerPattern(exp.car, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchInnerPattern(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArgListMarker)) != null) return MatchInnerPatternTail(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchInnerPatternTail(Compound exp, Frame cframe, Environment env,  Globals globals){
  return BindInnerSegment(exp, exp, cframe, env, globals);}
public Flowable BindInnerSegment(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  // Args spans every operand of the ArgListMarker form, from the first to the end of the list.
  cframe = cframe.addBinding(new Binding(TyperSymbols.Args, new SegmentAtom(exp, (Compound)Compound.nil)));
  return cframe;}
public Flowable MatchSingleAlternative(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null) return MatchCheckedTail(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
/// <summary>
/// The first RenamesToMarker form has no SAtom binding yet and binds it. Later forms in the same
/// run see that binding in nframe and must repeat exactly the same operands.
/// </summary>
public Flowable MatchCheckedTail(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (cframe.getValue(TyperSymbols.SAtom) != null) return MatchSegmentBinding(exp, cframe, env, globals);
  return MatchElementList(exp, exp, cframe, env, globals);}
/// <summary>
/// RequireEmptyList accepts only the end of the list, so no split attempted inside the loop
/// succeeds. The match after the loop binds SAtom to all the operands. For example,
/// (RenamesToMarker x y) binds SAtom to [x y].
/// </summary>
public Flowable MatchElementList(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  Frame iframe = cframe;
  Flowable result = null;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, segatom));
  for (; exp != Compound.nil; exp = exp.cdr, segatom.setEnd(exp)) {
    if ((result = RequireEmptyList(exp, cframe, env, globals)) != KStream.theEmptyStream) {
      return result.interleave(new GenericPromise(this, 8, new object[] { exp, iseg, iframe, env, globals }));}
  }
  return RequireEmptyList(exp, cframe, env, globals);}
/// <summary>
/// Compares the operands element by element with the bound SAtom segment using equalp. For example,
/// with SAtom bound to [x y], the operands (x y) match, while (x) and (x y z) fail; the last one
/// fails at RequireEndOfList.
/// </summary>
public Flowable MatchSegmentBinding(Compound exp, Frame cframe, Environment env,  Globals globals){
  Compound segend = null;
  Compound segstart = null;
  Sexp bound = cframe.getBinding(TyperSymbols.SAtom).firstValue();
  if (bound is SegmentAtom) {
    SegmentAtom segatom = (SegmentAtom)bound;
    segend = segatom.getEnd();
    segstart = segatom.getStart();
  } else throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
  for (; segstart != segend; segstart = segstart.cdr, exp = exp.cdr) {
    if (exp != Compound.nil) {
      if (!exp.car.equalp(segstart.car)) return KStream.theEmptyStream;
    } else return KStream.theEmptyStream;
  }
  return RequireEndOfList(exp, cframe, env, globals);}
public Flowable RequireEndOfList(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
public Flowable RequireEmptyList(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Same two-operand EPair check as in rules 0 and 3, applied here to rule 1's first argument.
/// </summary>
public Flowable MatchHeadOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null) return MatchTwoOperands(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchTwoOperands(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp.Length() == 2) {
    cframe = cframe.addBinding(new Binding(TyperSymbols.SymbName, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
    exp = exp.cdr;
    return cframe;} else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Defines ArgNames, SolvedArgs, SolvedArgType and PrevMsgs before ChangedArgs. MapSegment runs a
/// rule 2 closure on each element of Args, and each run reads and updates those variables in this
/// environment. Each definition is forced with forceAllSolutions so its value exists before the
/// next one is computed.
/// </summary>
public Flowable DefineRuleVariables(Environment env,  Globals globals){
  ((Sexp)env.defineVariable(TyperSymbols.ArgNames, env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, (Flowable)null, globals))).forceAllSolutions();
  ((Sexp)env.defineVariable(TyperSymbols.SolvedArgs, MUtils.theexecuting(new Compound(TyperSymbols.Dynamic, new Compound(TyperSymbols.Args, new Compound(TyperSymbols.GivenArgs, (Compound)Compound.nil))), env.lookupVariable(TyperSymbols.TAtom)))).forceAllSolutions();
  ((Sexp)env.defineVariable(TyperSymbols.SolvedArgType, (Flowable)Compound.nil)).forceAllSolutions();
  ((Sexp)env.defineVariable(TyperSymbols.PrevMsgs, env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, (Flowable)null, globals))).forceAllSolutions();
  ((Sexp)env.defineVariable(TyperSymbols.ChangedArgs, env.lookupVariable(TyperSymbols.MapSegment).apply(new RuleClosure4(2, env, globals).crossCons(env.lookupVariable(TyperSymbols.Args).crossCons((Flowable)Compound.nil)), (Flowable)null, globals))).forceAllSolutions();
  // Rebuilds the matched list in order: the Prev items, then the PrevMsgs log entries, then the
  // EventDeclMarker form with its renames, modifiers, type, name and ChangedArgs inside
  // ArgListMarker, then the Rest items. For example, [a, D, c] becomes [a, m1, D', c], where m1 is
  // a log entry and D' is D with its arguments rewritten.
  return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.PrevMsgs).crossAppend(env.lookupVariable(TyperSymbols.EventDeclMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.Modifiers).crossAppend(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(env.lookupVariable(TyperSymbols.SymbName).crossCons(env.lookupVariable(TyperSymbols.ArgListMarker).apply(env.lookupVariable(TyperSymbols.ChangedArgs).crossAppend((Flowable)Compound.nil), (Flowable)null, globals).crossCons((Flowable)Compound.nil))))), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.Rest).crossAppend((Flowable)Compound.nil)))), (Flowable)null, globals);}
/// <summary>
/// Rule 2 takes exactly one argument, the element MapSegment passes in, and binds it as XAtom.
/// </summary>
public Flowable BindSingleOperand(Compound exp, Environment env,  Globals globals){
  Frame cframe = PairFrame.nil;
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, exp.car));}
    return cframe;} else {
  return KStream.theEmptyStream;}}
public Flowable RunRuleBody(Environment env,  Globals globals){
  return ApplyRuleStep(env, globals);}
/// <summary>
/// Tries three shapes in order and keeps only the head frame of the first one that matches. Only an
/// ArgMarker form is rewritten; the other two shapes return XAtom unchanged.
/// </summary>
public Flowable ApplyRuleStep(Environment env,  Globals globals){
  Sexp expr = env.lookupVariable(TyperSymbols.XAtom).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchConsPattern(expr, cframe, env, globals)) != KStream.theEmptyStream) {
    {
    env = env.adjoin((Frame)(result.getHead()));}
    return ApplyMainRule(env, globals);} else {
  // A ParamArrayArgMarker form with one TLang operand binds ArgName but still returns the original
  // XAtom.
  if ((result = MatchOperandFrame(expr, cframe, env, globals)) != KStream.theEmptyStream) {
    {
    env = env.adjoin((Frame)(result.getHead()));}
    return env.lookupVariable(TyperSymbols.XAtom);} else {
  // BindOperandFrame always returns a frame, so any other element is also returned unchanged.
  if ((result = BindOperandFrame(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
    {
    env = env.adjoin((Frame)(result.getHead()));}
    return env.lookupVariable(TyperSymbols.XAtom);} else {
  return Globals.FALSE;}}}}
public Flowable BindOperandFrame(Sexp expr, Frame cframe, Environment env,  Globals globals){
  cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, expr));
  return cframe;}
public Flowable MatchOperandFrame(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ParamArrayArgMarker)) != null) return MatchTypedOperand(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
/// <summary>
/// The single operand must satisfy AMHelper.isType with TLang. Zero operands, two or more operands,
/// or the wrong type all fail.
/// </summary>
public Flowable MatchTypedOperand(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    if (AMHelper.isType(TyperSymbols.TLang, exp.car, env, globals)) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.ArgName, exp.car));} else {
  return KStream.theEmptyStream;}}
    return cframe;} else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Order matters here: the solved type is computed from the head of SolvedArgs before that head is
/// dropped, and both logging steps compare against the solved type. The array promotion step may
/// rewrite SolvedArgType before the returned form is built from it.
/// </summary>
public Flowable ApplyMainRule(Environment env,  Globals globals){
  // Adds this argument's name AAtom to ArgNames using ConsSegment.
  env.setVariable(TyperSymbols.ArgNames, env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.AAtom).crossCons(env.lookupVariable(TyperSymbols.ArgNames).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)).forceAllSolutions();
  // If TAtom is a bare VariantMarker, VoidArgMarker or ObjectMarker form, and the first SolvedArgs
  // entry is a one-operand BangKeyword form, the solved type is GetAstType of that entry.
  // Otherwise it is TAtom itself. For example, a declared Variant with first entry (BangKeyword v)
  // takes that entry's AST type.
  env.setVariable(TyperSymbols.SolvedArgType, CheckAlwaysTrue(env, globals).flatmap(new ifinternalfunction(954, 953, this, env, globals)).flatmap(new ifinternalfunction(956, 955, this, env, globals))).forceAllSolutions();
  // Logs a SubArg entry only when all of these hold: not IsProcessingSkeleton, Statements
  // non-empty, the types differ, and either TAtom is not void or the solved type is not
  // VariantMarker(). The value is discarded; forceAllSolutions runs the step for its side effect
  // on PrevMsgs.
  env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(970, 969, this, env, globals)).flatmap(new ifinternalfunction(972, 971, this, env, globals)).flatmap(new ifinternalfunction(974, 973, this, env, globals)).forceAllSolutions();
  // When the types differ, TAtom is not an ArrayMarker form and IsLastTypeArray holds,
  // ReduceConditional wraps the solved type in ArrayMarker. In every other case the chain yields
  // TRUE and changes nothing.
  env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(984, 983, this, env, globals)).flatmap(new ifinternalfunction(986, 985, this, env, globals)).flatmap(new ifinternalfunction(988, 987, this, env, globals)).forceAllSolutions();
  // Drops the SolvedArgs entry this argument consumed, so the next rule 2 run that MapSegment
  // makes reads the following entry.
  env.setVariable(TyperSymbols.SolvedArgs, env.lookupVariable(TyperSymbols.SegmentRest).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons((Flowable)Compound.nil), (Flowable)null, globals)).forceAllSolutions();
  // Returns the rebuilt ArgMarker form, chosen by IsDefaultValue between label 990 (with default)
  // and label 989 (without).
  return env.lookupVariable(TyperSymbols.IsDefaultValue).flatmap(new ifinternalfunction(990, 989, this, env, globals));}
/// <summary>
/// TRUE when TAtom is an ArrayMarker form with exactly one operand, FALSE otherwise. The TypeSymbol
/// binding the match makes is discarded.
/// </summary>
public Flowable IsEmptyBinding(Environment env,  Globals globals){
  Sexp expr = env.lookupVariable(TyperSymbols.TAtom).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchNoOperand(expr, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
  return Globals.FALSE;
}}
public Flowable MatchNoOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayMarker)) != null) return BindArrayElementType(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable BindArrayElementType(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, exp.car));}
    return cframe;} else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Stores ArrayMarker applied to the current solved type back into SolvedArgType. It then adds a
/// ScalarToArray log entry unless IsProcessingSkeleton is true.
/// </summary>
public Flowable ReduceConditional(Environment env,  Globals globals){
  env.setVariable(TyperSymbols.SolvedArgType, env.lookupVariable(TyperSymbols.ArrayMarker).apply(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil), (Flowable)null, globals)).forceAllSolutions();
  return env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap(new ifinternalfunction(976, 975, this, env, globals)).flatmap(new ifinternalfunction(978, 977, this, env, globals));}
/// <summary>
/// TRUE only when TAtom is a VoidArgMarker form with no operands.
/// </summary>
public Flowable CheckTrueSelector(Environment env,  Globals globals){
  Sexp expr = env.lookupVariable(TyperSymbols.TAtom).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchTrueSelector(expr, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
  return Globals.FALSE;
}}
public Flowable MatchTrueSelector(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidArgMarker)) != null) return RequireNoArguments(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable RequireNoArguments(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Second operand of an "or". A symbolic value cannot be decided and throws. FALSE triggers a test
/// that the solved type is not equal to VariantMarker() called with no arguments, normalized by
/// label 6. Any other value is returned as it is.
/// </summary>
public Flowable ReduceIfFalse(Sexp arg, Environment env,  Globals globals){
  if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
  if (arg == Globals.FALSE) {
    Flowable checkedVariant = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.VariantMarker).apply((Compound)Compound.nil, (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(958, 957, this, env, globals));
    return checkedVariant.flatmap(new GenericInternalFunction(this, 6, new object[] { env, globals }));} else {
  return arg;
}}
/// <summary>
/// Passes a constant through after the same symbolic check, so FALSE stays FALSE and any other
/// value is returned unchanged.
/// </summary>
public Flowable ReduceIfArgument(Sexp arg, Environment env,  Globals globals){
  if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
  if (arg == Globals.FALSE) return Globals.FALSE;
  return arg;}
/// <summary>
/// TRUE when TAtom is a bare VariantMarker, VoidArgMarker or ObjectMarker form.
/// </summary>
public Flowable CheckAlwaysTrue(Environment env,  Globals globals){
  Sexp expr = env.lookupVariable(TyperSymbols.TAtom).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchAlwaysTrue(expr, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
  return Globals.FALSE;
}}
/// <summary>
/// Tries the three alternatives lazily. VariantMarker is matched now, VoidArgMarker through label
/// 5, and ObjectMarker through label 4, which label 5 chains. Each alternative requires no
/// operands.
/// </summary>
public Flowable MatchAlwaysTrue(Sexp exp, Frame cframe, Environment env,  Globals globals){
  Frame iframe = cframe;
  Flowable result = MatchPatternHead(exp, cframe, env, globals);
  return result.interleave(new GenericPromise(this, 5, new object[] { exp, iframe, env, globals }));}
public Flowable ContinueMatch(Sexp exp, Frame cframe, Environment env,  Globals globals){
  return MatchOptionalClause(exp, cframe, env, globals);}
public Flowable MatchTailClause(Sexp exp, Frame cframe, Environment env,  Globals globals){
  return MatchPatternTail(exp, cframe, env, globals);}
public Flowable MatchOptionalClause(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null) return MatchClauseEnd(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchClauseEnd(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
public Flowable MatchPatternTail(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidArgMarker)) != null) return MatchPatternEnd(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchPatternEnd(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
public Flowable MatchPatternHead(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null) return MatchPatternEmpty(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchPatternEmpty(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
/// <summary>
/// TRUE when the first SolvedArgs entry is a BangKeyword form with exactly one operand, which is
/// bound as VAtom. Callers reach this only after checking that SolvedArgs is not empty.
/// </summary>
public Flowable CheckSecondOperandTrue(Environment env,  Globals globals){
  Sexp expr = env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons((Flowable)Compound.nil), (Flowable)null, globals).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchAlternativeOperand(expr, cframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else {
  return Globals.FALSE;
}}
public Flowable MatchAlternativeOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BangKeyword)) != null) return MatchOperandEnd(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchOperandEnd(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));}
    return cframe;} else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Operand order for ArgMarker: any number of OptionalMarker forms, then any number of ByValMarker
/// forms, then a type, a name and an optional default value.
/// </summary>
public Flowable MatchConsPattern(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArgMarker)) != null) return MatchConsOperands(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchConsOperands(Compound exp, Frame cframe, Environment env,  Globals globals){
  return MatchConsSegment(exp, exp, cframe, env, globals);}
/// <summary>
/// Greedy run of bare OptionalMarker forms, bound as IsOptional. With several solutions, label 3
/// resumes each one.
/// </summary>
public Flowable MatchConsSegment(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  Flowable result = null;
  Frame nframe = cframe;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(TyperSymbols.IsOptional, segatom));
  for (; exp != Compound.nil; segatom.setEnd(exp)) {
    if ((result = MatchSegmentOperand(exp.car, nframe, env, globals)) != KStream.theEmptyStream) {
      exp = exp.cdr;
      if (result.isSingletonStream()) {
        nframe = (Frame)(result.getHead());
      } else {
        return result.flatmap(new GenericInternalFunction(this, 3, new object[] { exp, iseg, env, globals }));}
    } else return MatchOperandTail(exp, cframe, env, globals);
  }
  return MatchOperandTail(exp, cframe, env, globals);}
public Flowable MatchSegmentOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  return MatchCurrentOperand(exp, cframe, env, globals);}
public Flowable MatchOperandTail(Compound exp, Frame cframe, Environment env,  Globals globals){
  return MatchOperandSegment(exp, exp, cframe, env, globals);}
/// <summary>
/// Greedy run of bare ByValMarker forms after the optional markers, bound as IsByVal. With several
/// solutions, label 2 resumes each one.
/// </summary>
public Flowable MatchOperandSegment(Compound exp, Compound iseg, Frame cframe, Environment env,  Globals globals){
  Flowable result = null;
  Frame nframe = cframe;
  SegmentAtom segatom = new SegmentAtom(iseg, exp);
  cframe = cframe.addBinding(new Binding(TyperSymbols.IsByVal, segatom));
  for (; exp != Compound.nil; segatom.setEnd(exp)) {
    if ((result = MatchTailOperand(exp.car, nframe, env, globals)) != KStream.theEmptyStream) {
      exp = exp.cdr;
      if (result.isSingletonStream()) {
        nframe = (Frame)(result.getHead());
      } else {
        return result.flatmap(new GenericInternalFunction(this, 2, new object[] { exp, iseg, env, globals }));}
    } else return MatchTwoParts(exp, cframe, env, globals);
  }
  return MatchTwoParts(exp, cframe, env, globals);}
public Flowable MatchTailOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  return MatchRecursiveOperand(exp, cframe, env, globals);}
/// <summary>
/// The next element must satisfy TType and is bound as TAtom. The one after it must satisfy TString
/// and is bound as AAtom. What remains goes to MatchBranches.
/// </summary>
public Flowable MatchTwoParts(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil) {
    if (AMHelper.isType(TyperSymbols.TType, exp.car, env, globals)) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));} else {
    return KStream.theEmptyStream;}
    exp = exp.cdr;
  } else return KStream.theEmptyStream;
  if (exp != Compound.nil) {
    if (AMHelper.isType(TyperSymbols.TString, exp.car, env, globals)) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.AAtom, exp.car));} else {
    return KStream.theEmptyStream;}
    exp = exp.cdr;
  } else return KStream.theEmptyStream;
  return MatchBranches(exp, cframe, env, globals);}
/// <summary>
/// Handles the optional default value. An empty rest sets IsDefaultValue to FALSE. A rest of [v]
/// with v satisfying TLang binds DefaultValue to v and sets IsDefaultValue to TRUE. A rest of [v,
/// w] fails both branches because the flag list then has more than one element.
/// </summary>
public Flowable MatchBranches(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (Compound.nil == exp) return MatchBranchEnd(new Compound(Globals.FALSE, exp), cframe, env, globals); else {
    Flowable result = MatchFirstBranch(exp.car, cframe, env, globals);
    if (result != KStream.theEmptyStream) {
      // The FALSE alternative is built from the non-empty rest, so its flag list has a non-nil cdr
      // and it yields nothing. The interleave then contributes only the TRUE frame.
      return MatchBranchEnd(new Compound(Globals.TRUE, exp.cdr), (Frame)result, env, globals).interleave((Forzable)MatchBranchEnd(new Compound(Globals.FALSE, exp), cframe, env, globals));} else {
    return MatchBranchEnd(new Compound(Globals.FALSE, exp), cframe, env, globals);}
  }}
public Flowable MatchFirstBranch(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if (AMHelper.isType(TyperSymbols.TLang, exp, env, globals)) {
    cframe = cframe.addBinding(new Binding(TyperSymbols.DefaultValue, exp));} else {
  return KStream.theEmptyStream;}
  return cframe;}
/// <summary>
/// Takes a one-element list that carries the flag and binds it as IsDefaultValue.
/// </summary>
public Flowable MatchBranchEnd(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    cframe = cframe.addBinding(new Binding(TyperSymbols.IsDefaultValue, exp.car));}
    return cframe;} else {
  return KStream.theEmptyStream;}}
public Flowable MatchRecursiveOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ByValMarker)) != null) return MatchRecursiveEnd(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchRecursiveEnd(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
public Flowable MatchCurrentOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.OptionalMarker)) != null) return MatchCurrentEnd(((Compound)(exp)).cdr, cframe, env, globals);
  return KStream.theEmptyStream;}
public Flowable MatchCurrentEnd(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp == Compound.nil) return cframe; else {
  return KStream.theEmptyStream;}}
/// <summary>
/// Rule 0 pattern: a two-operand EPair gives SymbName and TAtom. Label 0 then requires exactly one
/// more argument, bound as DAtom.
/// </summary>
public Flowable MatchSequenceStart(Compound exp, Environment env,  Globals globals){
  Frame cframe = PairFrame.nil;
  if (exp != Compound.nil) {
    return MatchSequenceOperand(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
  } else {
  return KStream.theEmptyStream;}}
public Flowable BindSequenceItem(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp != Compound.nil && exp.cdr == Compound.nil) {
    {
    cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom, exp.car));}
    return cframe;} else {
  return KStream.theEmptyStream;}}
public Flowable MatchSequenceOperand(Sexp exp, Frame cframe, Environment env,  Globals globals){
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null) {
    return MatchSequencePair(((Compound)(exp)).cdr, cframe, env, globals);} else {
  return KStream.theEmptyStream;}}
public Flowable MatchSequencePair(Compound exp, Frame cframe, Environment env,  Globals globals){
  if (exp.Length() == 2) {
    cframe = cframe.addBinding(new Binding(TyperSymbols.SymbName, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));
    exp = exp.cdr;
    return cframe;} else {
  return KStream.theEmptyStream;}}
public Flowable ReturnRoot(Environment env,  Globals globals){
  return env.lookupVariable(TyperSymbols.DAtom);}
/// <summary>
/// Resumes suspended work by label. state holds the values captured when the function or promise
/// was created, in the order shown at each creation site. arg is the next frame, or for labels 1,
/// 14 and 16 a stream whose head is the frame. For labels 6 and 7, arg is the condition value to
/// reduce.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg){
  Flowable ret = null;
  switch (label) {
case 0:
  ret = BindSequenceItem((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
  break;
case 1:
  // The adjoined environment is stored in the static InternalFunction.addjoinresult and then
  // passed to the rule body.
  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
  ret = ReturnRoot(InternalFunction.addjoinresult, (Globals)state[0]);
  break;
case 2:
  ret = MatchOperandSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
  break;
case 3:
  ret = MatchConsSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
  break;
case 4:
  ret = ContinueMatch((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
  break;
case 5:
  // Tries the VoidArgMarker alternative and interleaves it with the ObjectMarker alternative
  // through label 4.
  Flowable tail = MatchTailClause((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
  ret = tail.interleave(new GenericPromise(this, 4, new object[] { state[0], state[1], state[2], state[3] }));
  break;
case 6:
  ret = ReduceIfArgument(arg, (Environment)state[0], (Globals)state[1]);
  break;
case 7:
  ret = ReduceIfFalse(arg, (Environment)state[0], (Globals)state[1]);
  break;
case 8:
  // Restarts the SAtom split search from the original frame one element further along the list.
  ret = MatchElementList(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
  break;
case 9:
  ret = MatchRepeatedSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
  break;
case 10:
  ret = MatchSegmentBody((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
  break;
case 11:
  ret = MatchSegmentWrapper((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
  break;
case 12:
  // Restarts the Prev split search from the original frame with the prefix one element longer.
  ret = MatchSegmentLoop(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
  break;
case 13:
  ret = MatchSingleOperand((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
  break;
case 14:
  // Same adjoin step as label 1, followed by rule 1's body for this solution.
  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
  ret = DefineRuleVariables(InternalFunction.addjoinresult, (Globals)state[0]);
  break;
case 15:
  ret = MatchSingleElement((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
  break;
case 16:
  InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
  ret = ReturnRootVariable(InternalFunction.addjoinresult, (Globals)state[0]);
  break;
default:
break;}
  return ret;}
                                                        }
}
