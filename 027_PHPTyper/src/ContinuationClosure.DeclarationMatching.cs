/*
 * Matches declaration-shaped s-expressions against fixed patterns and rebuilds them; every method
 * belongs to one continuation closure. The methods pass a Frame of bindings along and return a
 * frame, a stream of frames, or the empty stream for failure. One chain checks a RenamesToMarker
 * form and binds SAtom to its arguments. Another splits a list into IsAccess (leading access
 * modifiers), the name already bound to SymbName, S1, and Elems (trailing declarations), while
 * BindPair supplies SymbName and TAtom from an EPair form. DefineRules and BuildTransform read
 * those bindings from the environment to assemble new segments, and ResolveSegments feeds a
 * SeqMarker match into ProcessRules.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.constants;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper
{
	public partial class
ContinuationClosure
 : ClosureAtom
	{public Flowable MatchExpression(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
    // Entry point for the RenamesToMarker pattern: the result is the frame extended with an SAtom
    // binding, or the empty stream when the form does not fit.
    return MatchFunctor(exp, cframe, env, globals);
}

public Flowable MatchCompound3(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		// Segment start and current position both begin at the head of the list, so IsAccess
		// starts out empty.
		return
MatchSegments(exp, exp, cframe, env, globals);
}

/// <summary>
/// Greedily grows IsAccess over leading elements accepted by RequireType, then hands the first
/// rejected element onward to MatchHead. For (M1 M2 n a d1), with M1 and M2 access modifiers, the
/// loop consumes both, IsAccess becomes (M1 M2), and MatchHead sees (n a d1).
/// </summary>
public Flowable MatchSegments(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
      Flowable _esp_result_access = null;
      // Frame the type tests run against: it is the frame from before the IsAccess binding,
      // replaced by each single-frame test result.
      Frame _esp_lastcframe_access = cframe;
      // The segment object is bound into the frame once and its end is moved in place by the loop,
      // so the binding seen later covers everything consumed.
      SegmentAtom _esp_currentsegment_access = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(TyperSymbols.IsAccess,_esp_currentsegment_access));
      // exp only advances inside the success branch; the loop increment then moves the segment end
      // to that new position.
      for(;!(exp == Compound.nil);_esp_currentsegment_access.setEnd(exp)){
        if((_esp_result_access =
RequireType(((Compound)exp).car, _esp_lastcframe_access, env, globals)) != KStream.theEmptyStream){
          exp = ((Compound)exp).cdr;
          // A single-frame result is folded back into the loop; any other result is continued,
          // frame by frame, through internal function 30 on this closure with the remaining input.
          if(_esp_result_access.isSingletonStream()){
            _esp_lastcframe_access = (Frame)_esp_result_access.getHead();
            continue;}
          return _esp_result_access.flatmap(
(new GenericInternalFunction(
   (
    DelayedCallInterface)(
      this
),30,new object[]
{
exp
, iseg
, env
, globals
}
)
));
        }else{
          // The first element that is not an access modifier ends IsAccess and must be the name;
          // no shorter IsAccess is tried here.
          return
MatchHead(exp, cframe, env, globals);
      }}
      // Reached when every element was an access modifier; MatchHead then fails on the empty list
      // because it needs a name.
      return
MatchHead(exp, cframe, env, globals);
}

/// <summary>
/// Accepts one element when AMHelper classes it as VbAccessModifier, returning the frame unchanged
/// without adding a binding.
/// </summary>
public Flowable RequireType(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		if(AMHelper.isType(TyperSymbols.VbAccessModifier, ((Sexp)exp), env, globals))
return cframe;
return KStream.theEmptyStream;
}

/// <summary>
/// Requires the next element to be equalp to the first value bound to SymbName, so SymbName must
/// already be bound, for example by BindPair; an empty list or a different element gives the empty
/// stream.
/// </summary>
public Flowable MatchHead(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
if((!(exp == Compound.nil)) && cframe.getBinding(TyperSymbols.SymbName).firstValue().equalp((Sexp)((Compound)exp).car))
exp = ((Compound)exp).cdr;
else return KStream.theEmptyStream;
		return
MatchRest(exp, exp, cframe, env, globals);
}

/// <summary>
/// Binds S1 to the shortest prefix of the remainder after which MatchSequence succeeds, deferring
/// longer prefixes. For remainder (a b d1 d2), where only d1 and d2 are declarations, S1 = () fails
/// at a, S1 = (a) fails at b, and S1 = (a b) succeeds with Elems = (d1 d2).
/// </summary>
public Flowable MatchRest(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
      // Frame from before the S1 binding, handed to the deferred promise so later alternatives
      // bind S1 afresh.
      Frame _esp_lastcframe_s1 = cframe;
      Flowable _esp_result_s1 = null;
      SegmentAtom _esp_currentsegment_s1 = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(TyperSymbols.S1,_esp_currentsegment_s1));
      // Unlike the greedy loops, exp advances on every turn and the segment end follows it, so
      // each turn puts one more element into S1.
      for(;!(exp == Compound.nil);exp = ((Compound)exp).cdr, _esp_currentsegment_s1.setEnd(exp)){
        if((_esp_result_s1 =
MatchSequence(exp, cframe, env, globals)) != KStream.theEmptyStream){
          // The first solution is interleaved with promise 29, which carries the position, segment
          // start and earlier frame, so longer S1 values are produced only when asked for.
          return _esp_result_s1.interleave(
(new GenericPromise(
   (
    DelayedCallInterface)(
      this
),29,new object[]
{
exp
, iseg
, _esp_lastcframe_s1
, env
, globals
}
)
)
);
        }}
 // After the loop S1 spans the whole remainder and Elems is matched against the empty list, which
 // RequireEndOfSegment accepts.
 return
MatchSequence(exp, cframe, env, globals);
}

public Flowable MatchSequence(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		return
MatchSegmentSequence(exp, exp, cframe, env, globals);
}

/// <summary>
/// Greedily binds Elems over elements accepted by RequireElementType; since nothing may follow
/// Elems, any non-declaration in the remainder makes this attempt fail.
/// </summary>
public Flowable MatchSegmentSequence(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
      Flowable _esp_result_elems = null;
      Frame _esp_lastcframe_elems = cframe;
      SegmentAtom _esp_currentsegment_elems = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(TyperSymbols.Elems,_esp_currentsegment_elems));
      for(;!(exp == Compound.nil);_esp_currentsegment_elems.setEnd(exp)){
        if((_esp_result_elems =
RequireElementType(((Compound)exp).car, _esp_lastcframe_elems, env, globals)) != KStream.theEmptyStream){
          exp = ((Compound)exp).cdr;
          // As in MatchSegments, single frames stay in the loop and other results continue through
          // internal function 28.
          if(_esp_result_elems.isSingletonStream()){
            _esp_lastcframe_elems = (Frame)_esp_result_elems.getHead();
            continue;}
          return _esp_result_elems.flatmap(
(new GenericInternalFunction(
   (
    DelayedCallInterface)(
      this
),28,new object[]
{
exp
, iseg
, env
, globals
}
)
));
        }else{
          // exp is non-empty here, so RequireEndOfSegment returns the empty stream.
          return
RequireEndOfSegment(exp, cframe, env, globals);
      }}
      return
RequireEndOfSegment(exp, cframe, env, globals);
}

/// <summary>
/// Accepts an element that AMHelper types as VbDeclaration, returning the frame as it is.
/// </summary>
public Flowable RequireElementType(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		if(AMHelper.isType(TyperSymbols.VbDeclaration, ((Sexp)exp), env, globals))
return cframe;
return KStream.theEmptyStream;
}

/// <summary>
/// Succeeds only when no input is left.
/// </summary>
public Flowable RequireEndOfSegment(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
if(exp == Compound.nil)
return cframe;
else return KStream.theEmptyStream;
}

public Flowable MatchFunctor(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
        // wfeFunctorCheckExpression gives null unless exp has RenamesToMarker as functor; on
        // success only the argument list (cdr) is matched further.
        if((exp =
WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null)
          return MatchArguments((Compound)((Compound)exp).cdr, cframe, env, globals);
        return KStream.theEmptyStream;
      }

public Flowable MatchArguments(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
// If SAtom is already bound, the arguments must repeat that segment exactly instead of binding it
// anew.
if(cframe.getValue(TyperSymbols.SAtom) != null)
return MatchSegmentBinding(exp, cframe, env, globals);
		return
MatchInterleaved(exp, exp, cframe, env, globals);
}

/// <summary>
/// Binds SAtom by trying split points of the argument list. Because MatchEmptyTail accepts only the
/// empty list, every test inside the loop fails and SAtom ends up covering all arguments: for (x
/// y), the tests at (x y) and (y) fail, and the call after the loop binds SAtom to (x y).
/// </summary>
public Flowable MatchInterleaved(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
      Frame _esp_lastcframe_sAtom = cframe;
      Flowable _esp_result_sAtom = null;
      SegmentAtom _esp_currentsegment_sAtom = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom,_esp_currentsegment_sAtom));
      for(;!(exp == Compound.nil);exp = ((Compound)exp).cdr, _esp_currentsegment_sAtom.setEnd(exp)){
        if((_esp_result_sAtom =
MatchEmptyTail(exp, cframe, env, globals)) != KStream.theEmptyStream){
          return _esp_result_sAtom.interleave(
(new GenericPromise(
   (
    DelayedCallInterface)(
      this
),27,new object[]
{
exp
, iseg
, _esp_lastcframe_sAtom
, env
, globals
}
)
)
);
        }}
 return
MatchEmptyTail(exp, cframe, env, globals);
}

/// <summary>
/// Compares the arguments element by element with the segment already bound to SAtom, walking from
/// its start to its end by reference. For SAtom = (x y), the arguments (x y) match and the empty
/// remainder passes MatchEndOfInput, while (x z) or (x) fail.
/// </summary>
public Flowable MatchSegmentBinding(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
Compound _esp_end_sAtom = null, _esp_start_sAtom = null;Sexp _esp_current_sAtom = cframe.getBinding(TyperSymbols.SAtom).firstValue();
if(_esp_current_sAtom is SegmentAtom){
SegmentAtom _esp_s_sAtom = (SegmentAtom)_esp_current_sAtom;
            _esp_end_sAtom = _esp_s_sAtom.getEnd();
            _esp_start_sAtom = _esp_s_sAtom.getStart();
          }else
{
// A non-segment value under SAtom is thrown as a matcher error rather than returned as a failed
// match.
throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
}
for(;_esp_start_sAtom != _esp_end_sAtom;_esp_start_sAtom = ((Compound)_esp_start_sAtom).cdr, exp = ((Compound)exp).cdr){
if(exp != Compound.nil){
// Running out of arguments before the segment end fails, as does any argument not equalp to the
// matching segment element.
if(!((Compound)exp).car.equalp((Sexp)((Compound)_esp_start_sAtom).car))
return KStream.theEmptyStream;
}else{
return KStream.theEmptyStream;
}
}
// Arguments left over after the copied segment also fail.
return
MatchEndOfInput(exp, cframe, env, globals);
}

public Flowable MatchEndOfInput(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		if(exp == Compound.nil)
return cframe;
return KStream.theEmptyStream;
}

public Flowable MatchEmptyTail(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
      if(exp == Compound.nil)
return cframe;
		return KStream.theEmptyStream;
}

/// <summary>
/// Recognises an EPair form and passes its arguments to BindPair.
/// </summary>
public Flowable MatchBindingForm(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
        if((exp =
WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null)
          return BindPair((Compound)((Compound)exp).cdr, cframe, env, globals);
        return KStream.theEmptyStream;
      }

public Flowable BindPair(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		// Only a two-element argument list binds: the first element goes to SymbName, the second
		// to TAtom; any other length fails.
		if(exp.Length() == 2){
cframe = cframe.addBinding(new Binding(TyperSymbols.SymbName,((Compound)exp).car));
exp = ((Compound)exp).cdr;
cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom,((Compound)exp).car));
exp = ((Compound)exp).cdr;
return cframe;
}
return KStream.theEmptyStream;
}

/// <summary>
/// Runs where the pattern variables are bound and builds the replacement segment. It registers
/// closures 4 and 5 under GetMsgs, sets ChangedElements from Elems and Msgs from Segment called
/// with no arguments, and runs the IsEmptySegment check before building the result.
/// </summary>
public Flowable DefineRules(
        Environment env,
        Globals globals
      )
{
		((Sexp)env.defineVariable(TyperSymbols.GetMsgs, new ContinuationClosure(4, env, globals))).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.GetMsgs, new ContinuationClosure(5, env, globals))).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.ChangedElements, (env.lookupVariable(TyperSymbols.Elems)))).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.Msgs, (env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals)))).forceAllSolutions();
// The IsEmptySegment result is threaded through two ifinternalfunction steps, and
// forceAllSolutions runs every branch for its effects before the result is built.
env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.ChangedElements).crossCons(Compound.nil), null, globals).flatmap(
  new ifinternalfunction(0x3B2, 0x3B1, this, env, globals)).flatmap(
  new ifinternalfunction(0x3B4, 0x3B3, this, env, globals)).forceAllSolutions();
      // Result is Segment of Prev, then Msgs, then one TypeDeclMarker form, then Rest. The form
      // holds IsRenames, IsAccess, SymbName, S1 and ChangedElements in that order; SymbName is
      // added as a single element with crossCons, and the others are spliced in with crossAppend.
      return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Prev).crossAppend(env.lookupVariable(TyperSymbols.Msgs).crossAppend(env.lookupVariable(TyperSymbols.TypeDeclMarker).apply(env.lookupVariable(TyperSymbols.IsRenames).crossAppend(env.lookupVariable(TyperSymbols.IsAccess).crossAppend(env.lookupVariable(TyperSymbols.SymbName).crossCons(env.lookupVariable(TyperSymbols.S1).crossAppend(env.lookupVariable(TyperSymbols.ChangedElements).crossAppend(Compound.nil))))), null, globals).crossCons(env.lookupVariable(TyperSymbols.Rest).crossAppend(Compound.nil)))), null, globals);
}

/// <summary>
/// Rewrites ChangedElements for the current SymbName while NewVarDecls is temporarily replaced,
/// bracketed by AddSymbol and RemoveSymbol calls on the same derived name.
/// </summary>
public Flowable BuildTransform(
        Environment env,
        Globals globals
      )
{
		((Sexp)env.defineVariable(TyperSymbols.TmpNewVarDecls, (env.lookupVariable(TyperSymbols.NewVarDecls)))).forceAllSolutions();
// NewVarDecls restarts from Segment() so the nested steps collect into a fresh value; the saved
// value is put back near the end.
env.setVariable(TyperSymbols.NewVarDecls, (env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
// The symbol added here is built exactly as the one passed to RemoveSymbol on return, so the two
// calls pair up.
env.lookupVariable(TyperSymbols.AddSymbol).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.SymbName).crossCons(((Sexp)CachedConstants.m13096).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
((Sexp)env.defineVariable(TyperSymbols.SubBodyVars, (env.lookupVariable(TyperSymbols.FrameOf).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons(Compound.nil), null, globals)))).forceAllSolutions();
// Each of these three steps reads the ChangedElements written by the step before, so their order
// matters; CorrectAst also receives SubBodyVars.
env.setVariable(TyperSymbols.ChangedElements, ExpandEllipsis(env, globals)).forceAllSolutions();
env.setVariable(TyperSymbols.ChangedElements, env.lookupVariable(TyperSymbols.CorrectAst).apply(env.lookupVariable(TyperSymbols.ChangedElements).crossCons(env.lookupVariable(TyperSymbols.SubBodyVars).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
env.setVariable(TyperSymbols.ChangedElements, ResolveSegments(env, globals)).forceAllSolutions();
env.setVariable(TyperSymbols.SymbDeclsToIgnore, (env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
// Puts back the NewVarDecls value saved in TmpNewVarDecls.
env.setVariable(TyperSymbols.NewVarDecls, (env.lookupVariable(TyperSymbols.TmpNewVarDecls))).forceAllSolutions();
      return env.lookupVariable(TyperSymbols.RemoveSymbol).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.SymbName).crossCons(((Sexp)CachedConstants.m13096).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
}

/// <summary>
/// Matches the head of ChangedElements against a SeqMarker form, starting from an empty frame. On a
/// match the Dims binding is adjoined to the environment and ProcessRules gives the result;
/// otherwise ChangedElements is returned as is.
/// </summary>
public Flowable ResolveSegments(
        Environment env,
        Globals globals
      )
{
      Sexp result = env.lookupVariable(TyperSymbols.ChangedElements).getHead();
      Flowable monad = null;
      Frame @base = PairFrame.nil;
      if((monad =
MatchSubpattern(result, @base, env, globals)) != KStream.theEmptyStream){
        env = env.adjoin((Frame)monad.getHead());
        return ProcessRules(env, globals);
}
else{
        monad = PairFrame.nil;
        env = env.adjoin((Frame)monad.getHead());
return env.lookupVariable(TyperSymbols.ChangedElements);
}}

/// <summary>
/// Sets Msgs to GetMsgs applied to Dims and returns SegmentMinus of Dims and Msgs; Dims must be
/// bound, which ResolveSegments ensures before calling.
/// </summary>
public Flowable ProcessRules(
        Environment env,
        Globals globals
      )
{
		env.setVariable(TyperSymbols.Msgs, env.lookupVariable(TyperSymbols.GetMsgs).apply(env.lookupVariable(TyperSymbols.Dims).crossCons(Compound.nil), null, globals)).forceAllSolutions();
return env.lookupVariable(TyperSymbols.SegmentMinus).apply(env.lookupVariable(TyperSymbols.Dims).crossCons(env.lookupVariable(TyperSymbols.Msgs).crossCons(Compound.nil)), null, globals);
}

public Flowable MatchSubpattern(
        Sexp exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
        // Recognises a SeqMarker form; its arguments become Dims.
        if((exp =
WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.SeqMarker)) != null)
          return MatchSubpatternArgs((Compound)((Compound)exp).cdr, cframe, env, globals);
        return KStream.theEmptyStream;
      }

public Flowable MatchSubpatternArgs(
        Compound exp,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		return
BindSegment(exp, exp, cframe, env, globals);
}

public Flowable BindSegment(
        Compound exp,
        Compound iseg,
        Frame cframe,
        Environment env,
        Globals globals
      )
{
		// Binds Dims to a segment from the first argument to the end of the list, so this step
		// always succeeds and Dims holds every argument.
		return cframe.addBinding(new Binding(TyperSymbols.Dims, new SegmentAtom(exp, Compound.nil)));
}
        }
}
