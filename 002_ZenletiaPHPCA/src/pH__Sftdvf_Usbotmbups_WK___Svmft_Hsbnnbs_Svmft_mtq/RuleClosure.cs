/*
 * Implements four rewrite rules as one closure type, and the constructor id picks which rule apply
 * runs. Each rule first matches its argument list through a chain of methods that walk car and
 * cdr, check functor heads and add bindings to a Frame. That chain returns the frame, a stream of
 * frames, or KStream.theEmptyStream on failure. Some rules then run a guard in the environment
 * extended with the frame and keep only frames whose guard value is not FALSE. A builder method
 * evaluates forms looked up from the environment to produce the rewritten expression. Steps that
 * must run over a stream are deferred through GenericInternalFunction, whose label selects the
 * branch of call that continues the work.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{        
        
    /// <summary>
    /// Inherits the captured environment field env from ClosureAtom; branches 2, 4 and 6 of call
    /// read that field instead of a passed environment.
    /// </summary>
    [Serializable()]
    public class RuleClosure : ClosureAtom
    {
        	
        /// <summary>
        /// Rule 3 matcher. The first argument must be a CastForm expression whose operands are a
        /// type and an IdForm holding only the terminator symbol; an empty argument list fails at
        /// once. Example: ((CastForm T (IdForm TerminatorSymbol)) a b) binds Type=T, then Rest=(a
        /// b).
        /// </summary>
        public Flowable MatchSequence(Compound exp, Environment env, Globals globals)
        {Frame frame = PairFrame.nil;
if (exp != Compound.nil) 
{
    Flowable streamtemp1 = MatchHeadedExpression(exp.car, frame, env, globals);
    RuleClosure closuretemp1 = this;
    int closuretemp2 = 5;
    Object[] closuretemp = {exp.cdr, env, globals};
    // Saves the remaining arguments, env and globals so label 5 can bind Rest for each frame the
    // head match produced.
    return streamtemp1.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp));
}
else return KStream.theEmptyStream; }
        	
        public Flowable BindSegmentFrom(Compound exp, Frame cframe, Environment env, Globals globals)
        {return BindSegment(exp, exp, cframe, env, globals); }
        	
        /// <summary>
        /// Binds Rest to a segment holding the whole remaining list, so an empty tail binds an
        /// empty segment instead of failing; the frame itself is returned as the match result.
        /// </summary>
        public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {return cframe = cframe.addBinding(new Binding(CommonSymbols.Rest, new SegmentAtom(exp, Compound.nil))); }
        	
        /// <summary>
        /// The check returns null unless the head is CastForm; exp is reassigned so the cdr taken
        /// next is the operand list after the functor.
        /// </summary>
        public Flowable MatchHeadedExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)CommonSymbols.CastForm)) != null) return BindFirstAndMatchLast(((Compound)(object)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream; }
        	
        /// <summary>
        /// Binds Type to the first operand, then demands exactly one more operand; one operand, or
        /// three or more, fails.
        /// </summary>
        public Flowable BindFirstAndMatchLast(Compound exp, Frame cframe, Environment env, Globals globals)
        {if ((exp != Compound.nil) )
             {cframe = cframe.addBinding(new Binding(CommonSymbols.Type, (Flowable)exp.car));
exp = exp.cdr; }
        else return KStream.theEmptyStream;
if ((exp != Compound.nil)&&(exp.cdr ==  Compound.nil)) return MatchSingleOperand(exp.car, cframe, env, globals);
else return KStream.theEmptyStream; }
        	
        public Flowable MatchSingleOperand(Sexp exp, Frame cframe, Environment env, Globals globals)
        {if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)CommonSymbols.IdForm)) != null) return MatchLiteralTerminator(((Compound)(object)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream; }
        	
        /// <summary>
        /// Succeeds only when the IdForm's operand list is exactly the terminator symbol, compared
        /// with equalp; an extra or different operand fails.
        /// </summary>
        public Flowable MatchLiteralTerminator(Compound exp, Frame cframe, Environment env, Globals globals)
        {
if ((exp != Compound.nil)&&(exp.cdr ==  Compound.nil)&&(exp.car.equalp((Sexp)PhpSymbolTable.TerminatorSymbol))) return cframe;
else return KStream.theEmptyStream; }
        	
        /// <summary>
        /// Rule 3 output: CallForm applied to a list whose head is IdForm applied to the template
        /// list and whose tail is the Rest segment appended after it.
        /// </summary>
        public Flowable ApplyCachedTemplate(Environment env, Globals globals)
        {
Flowable callForm = env.lookupVariable(CommonSymbols.CallForm);
Flowable idForm = env.lookupVariable(CommonSymbols.IdForm);
Compound template;
// The one-element template list is built on first use and kept in the static
// PhpSymbolTable.TemplateCache, so later calls reuse the same Compound.
if (PhpSymbolTable.TemplateCache != null) template = PhpSymbolTable.TemplateCache;
else {
template = new Compound((Sexp)PhpSymbolTable.TemplateTerm, Compound.nil);
PhpSymbolTable.TemplateCache = template; }
return callForm.apply(idForm.apply(template, (Flowable)null, globals)
.crossCons(env.lookupVariable(CommonSymbols.Rest).crossAppend(Compound.nil)), (Flowable)null, globals); }
        	
        /// <summary>
        /// Rule 2 matcher: exactly two arguments, the first bound to ArrayRef and the second to
        /// Number, then filtered by the IsNumber guard. Fewer or more arguments fail before the
        /// guard runs.
        /// </summary>
        public Flowable MatchBindingPattern(Compound exp, Environment env, Globals globals)
        {Frame frame = PairFrame.nil;
if ((exp != Compound.nil) )
     {frame = frame.addBinding(new Binding(CommonSymbols.ArrayRef, (Flowable)exp.car));
exp = exp.cdr; }
        else return KStream.theEmptyStream;

if ((exp != Compound.nil)&&(exp.cdr ==  Compound.nil)) return ResolveMatchResult(BindCurrentExpression(exp.car, frame, env, globals), env, globals);
else return KStream.theEmptyStream; }
        	
        /// <summary>
        /// An empty guard result fails. A single value keeps the frame unless it is FALSE. A longer
        /// stream is flatmapped through label 3, which yields the frame once per non-FALSE value.
        /// </summary>
        public Flowable ResolveMatchResult(Flowable matchresult, Environment env, Globals globals)
        {
if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream; 
else {
Flowable resulttemp1 = null;
// The frame is adjoined to env first so the guard can see the Number binding.
resulttemp1 = ApplyConsTail(env.adjoin((Frame)(Object)matchresult), globals);
if (resulttemp1 == KStream.theEmptyStream) resulttemp1 = KStream.theEmptyStream; 
else if (resulttemp1.isSingletonStream()) if (resulttemp1 != Globals.FALSE) resulttemp1 = matchresult;
else resulttemp1 = KStream.theEmptyStream;
else {
Flowable resulttemp2 = resulttemp1;
RuleClosure closuretemp1 = this;
int closuretemp2 = 3;
Object[] closuretemp = {matchresult};
resulttemp1 = resulttemp2.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp)); }
return resulttemp1; }}
        	
        /// <summary>
        /// Rule 2 guard: IsNumber applied to a one-element list holding the value bound to Number.
        /// </summary>
        public Flowable ApplyConsTail(Environment env, Globals globals)
        {
return env.lookupVariable(CommonSymbols.IsNumber).apply(env.lookupVariable(CommonSymbols.Number)
.crossCons(Compound.nil), (Flowable)null, globals); }
        	
        public Flowable BindCurrentExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {cframe = cframe.addBinding(new Binding(CommonSymbols.Number, (Flowable)exp));return cframe; }
        	
        /// <summary>
        /// Rule 2 output: VbRedimForm applied to ArrayRef and to MinusSymbol applied to (Number,
        /// One). Example: ArrayRef=a, Number=5 gives VbRedimForm(a, MinusSymbol(5, One)).
        /// </summary>
        public Flowable BuildPairPattern(Environment env, Globals globals)
        {
return env.lookupVariable(CommonSymbols.VbRedimForm).apply(env.lookupVariable(CommonSymbols.ArrayRef).crossCons(env.lookupVariable(CommonSymbols.MinusSymbol).apply(env.lookupVariable(CommonSymbols.Number).crossCons(((Sexp)PhpSymbolTable.One).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil)), (Flowable)null, globals); }
        	
        /// <summary>
        /// Rule 1 matcher: exactly two arguments, bound to ArrayRef and Exp, with no guard; any
        /// other length returns the empty stream.
        /// </summary>
        public Flowable BindTwoTerms(Compound exp, Environment env, Globals globals)
        {Frame frame = PairFrame.nil;

if (exp.Length() ==  2) 
{
    frame = frame.addBinding(new Binding(CommonSymbols.ArrayRef, (Flowable)exp.car));
    exp = exp.cdr;
    frame = frame.addBinding(new Binding(CommonSymbols.Exp, (Flowable)exp.car));
    exp = exp.cdr;
    return frame;
}
else return KStream.theEmptyStream; 
        	
        }
        	
        /// <summary>
        /// Rule 1 output, shaped like BuildPairPattern but subtracting with MinusForm applied to
        /// Exp instead of MinusSymbol applied to Number.
        /// </summary>
        public Flowable BuildTwoTermPattern(Environment env, Globals globals)
        {
return env.lookupVariable(CommonSymbols.VbRedimForm).apply(env.lookupVariable(CommonSymbols.ArrayRef)
.crossCons(env.lookupVariable(CommonSymbols.MinusForm).apply(env.lookupVariable(CommonSymbols.Exp).crossCons(((Sexp)PhpSymbolTable.One).crossCons(Compound.nil)), (Flowable)null, globals)
.crossCons(Compound.nil)), (Flowable)null, globals); }
        	
        /// <summary>
        /// Rule 0 matcher: binds X to the first argument and keeps the frame only if the IsEqual
        /// guard passes. The remaining arguments are then matched through label 1.
        /// </summary>
        public Flowable MatchListPattern(Compound exp, Environment env, Globals globals)
        {Frame frame = PairFrame.nil;
if ((exp != Compound.nil) )
     {
Flowable streamtemp1 = ResolveSingleMatch(BindExpression(exp.car, frame, env, globals), env, globals);
RuleClosure closuretemp1 = this;
int closuretemp2 = 1;
Object[] closuretemp = {exp.cdr, env, globals};
return streamtemp1.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp)); }
        else return KStream.theEmptyStream; }
        	
        /// <summary>
        /// The rest must be a single element. Example: (x (ParenForm e)) binds X=x here and Y=e in
        /// BindSingleTerm.
        /// </summary>
        public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {if ((exp != Compound.nil)&&(exp.cdr ==  Compound.nil)) return MatchFunctorHead(exp.car, cframe, env, globals);
else return KStream.theEmptyStream; }
        	
        public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
// Only a ParenForm expression passes; its operand list goes on to BindSingleTerm.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)CommonSymbols.ParenForm)) != null) return BindSingleTerm(((Compound)(object)exp).cdr, cframe, env, globals);
else return KStream.theEmptyStream; }
        	
        public Flowable BindSingleTerm(Compound exp, Frame cframe, Environment env, Globals globals)
        {
// The ParenForm must have exactly one operand, and that operand becomes Y.
if ((exp != Compound.nil)&&(exp.cdr ==  Compound.nil)) 
{
    cframe = cframe.addBinding(new Binding(CommonSymbols.YSymbol, (Flowable)exp.car));
    return cframe;
}
else return KStream.theEmptyStream; }
        	
        /// <summary>
        /// Same guard handling as ResolveMatchResult, with label 0 as the per-value filter when the
        /// guard yields several values.
        /// </summary>
        public Flowable ResolveSingleMatch(Flowable matchresult, Environment env, Globals globals)
        {
if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream; 
else {
Flowable resulttemp1 = null;
resulttemp1 = BuildSingleTermPattern(env.adjoin((Frame)(Object)matchresult), globals);
if (resulttemp1 == KStream.theEmptyStream) resulttemp1 = KStream.theEmptyStream; 
else if (resulttemp1.isSingletonStream()) if (resulttemp1 != Globals.FALSE) resulttemp1 = matchresult;
else resulttemp1 = KStream.theEmptyStream;
else {
Flowable resulttemp2 = resulttemp1;
RuleClosure closuretemp1 = this;
int closuretemp2 = 0;
Object[] closuretemp = {matchresult};
resulttemp1 = resulttemp2.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp)); }
return resulttemp1; }}
        	
        /// <summary>
        /// Rule 0 guard: IsEqual applied to the environment values of TargetLanguage and Vb7. It
        /// reads no binding from the match, so its outcome depends only on the environment.
        /// </summary>
        public Flowable BuildSingleTermPattern(Environment env, Globals globals)
        {
return env.lookupVariable(CommonSymbols.IsEqual).apply(env.lookupVariable(CommonSymbols.TargetLanguage)
.crossCons(env.lookupVariable(CommonSymbols.Vb7)
.crossCons(Compound.nil)), (Flowable)null, globals); }
        	
        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {cframe = cframe.addBinding(new Binding(CommonSymbols.XSymbol, (Flowable)exp));return cframe; }
        	
        /// <summary>
        /// Rule 0 output: AssignForm applied to X and to RemoveParen applied to Y, so (x (ParenForm
        /// e)) becomes AssignForm(x, RemoveParen(e)).
        /// </summary>
        public Flowable BuildGuardedPattern(Environment env, Globals globals)
        {
return env.lookupVariable(CommonSymbols.AssignForm).apply(env.lookupVariable(CommonSymbols.XSymbol)
.crossCons(env.lookupVariable(CommonSymbols.RemoveParen).apply(env.lookupVariable(CommonSymbols.YSymbol)
.crossCons(Compound.nil), (Flowable)null, globals)
.crossCons(Compound.nil)), (Flowable)null, globals); }
        	/// <summary>
        	/// Continuation dispatcher: state is the array captured when the
        	/// GenericInternalFunction was built, and arg is the current stream element.
        	/// </summary>
        	public override Flowable call(int label, object[] state, Sexp arg)
        {
		Flowable output = null;
switch (label) {
// Labels 0 and 3 filter on guard values: a non-FALSE value yields the saved frame, and FALSE
// yields the empty stream.
case 0:
            if (arg != Globals.FALSE) output = (Flowable)state[0];
            else return KStream.theEmptyStream;
            break;
case 1:
            output = MatchSingleElement((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]);
            break;
case 2:
            // Labels 2, 4 and 6 adjoin the head of arg to the closure's own env field. They pass
            // it through the static InternalFunction.addjoinresult, which each such call
            // overwrites before reading.
            InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead());
            output = BuildGuardedPattern(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
case 3:
            if (arg != Globals.FALSE) output = (Flowable)state[0];
            else return KStream.theEmptyStream;
            break;
case 4:
            InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead());
            output = BuildPairPattern(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
case 5:
            output = BindSegmentFrom((Compound)state[0], (Frame)(Object)arg, (Environment)state[1], (Globals)state[2]);
            break;
case 6:
            InternalFunction.addjoinresult = env.adjoin((Frame)(Object)arg.getHead());
            output = ApplyCachedTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
}
return output; 
        	}
        	
        /// <summary>
        /// Selects which of the four rules apply runs; set only by the constructor.
        /// </summary>
        private int closureid = 0;
        	
        public RuleClosure(int cid, Environment env, Globals globals) : base(env)
        {closureid = cid; }
        	
        /// <summary>
        /// When the match succeeds and exp is not CallXOperator, only the first frame is built.
        /// With CallXOperator, every frame is built through flatmap. An id outside 0 to 3 leaves
        /// matchresult null, so null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
		Flowable output = null;
		Flowable matchresult = null;
		Object[] closuretemp;
switch (closureid) {
case 3:
            matchresult = MatchSequence(args, env, globals);
            if (matchresult != KStream.theEmptyStream)
                if (exp != CommonSymbols.CallXOperator) output = ApplyCachedTemplate(env.adjoin((Frame)(Object)matchresult.getHead()), globals);
                else {
                    RuleClosure closuretemp1 = this;
                    int closuretemp2 = 6;
                    closuretemp = new Object[] {globals};
                    output = matchresult.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp)); }
            break;
case 2:
            matchresult = MatchBindingPattern(args, env, globals);
            if (matchresult != KStream.theEmptyStream)
                if (exp != CommonSymbols.CallXOperator) output = BuildPairPattern(env.adjoin((Frame)(Object)matchresult.getHead()), globals);
                else {
                    RuleClosure closuretemp1 = this;
                    int closuretemp2 = 4;
                    closuretemp = new Object[] {globals};
                    output = matchresult.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp)); }
            break;
case 1:
            matchresult = BindTwoTerms(args, env, globals);
            // Rule 1 has no CallXOperator branch; BindTwoTerms yields one frame, and its head is
            // built directly.
            if (matchresult != KStream.theEmptyStream) output = BuildTwoTermPattern(env.adjoin((Frame)(Object)matchresult.getHead()), globals);
            break;
case 0:
            matchresult = MatchListPattern(args, env, globals);
            if (matchresult != KStream.theEmptyStream)
                if (exp != CommonSymbols.CallXOperator) output = BuildGuardedPattern(env.adjoin((Frame)(Object)matchresult.getHead()), globals);
                else {
                    RuleClosure closuretemp1 = this;
                    int closuretemp2 = 2;
                    closuretemp = new Object[] {globals};
                    output = matchresult.flatmap((InternalFunction)new GenericInternalFunction(closuretemp1, closuretemp2, closuretemp)); }
            break;
}
// On a failed match, CallXOperator gets the empty stream, and a symbol exp is returned unchanged.
// Any other exp raises OutOfTheLanguageException.
if (matchresult == KStream.theEmptyStream) 
{
if (exp == CommonSymbols.CallXOperator) output = KStream.theEmptyStream;
else if (exp is SymbolAtom) output = exp;
else throw new OutOfTheLanguageException(exp);
}
return output; 
        	}
    }
}
