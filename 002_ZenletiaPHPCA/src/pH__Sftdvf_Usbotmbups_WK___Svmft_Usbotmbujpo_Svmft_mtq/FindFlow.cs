/*
 * Rewrites four kinds of rule applications in one closure, with closureid choosing which. Rule 3
 * computes a result type from two operand types, rules 1 and 2 build CastMarker or MapCast forms,
 * and rule 0 rewrites a copy between two identifier or array types. apply matches the argument
 * list against a pattern and binds RuleSymbols in a fresh Frame, then evaluates in the closure's
 * env with that frame adjoined; an empty match falls back according to exp. Matching that can
 * yield several solutions is chained lazily with flatmap and interleave, and each continuation
 * returns through call under a numeric label. If-expressions in the evaluation code resume through
 * ifmethod under paired labels.
 */
using System;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	/// <summary>
	/// Marked serializable, so closureid is part of the serialized form of the closure.
	/// </summary>
	[Serializable]
	public class FindFlow : ClosureAtom
	{
		/// <summary>
		/// closureid selects the rule that apply runs (0 to 3). The constructor stores it and
		/// passes env to the base; apply matches in that env and adjoins its frames to it. The
		/// globals argument is not kept.
		/// </summary>
		private int closureid = 0;		public FindFlow(int cid, Environment env, Globals globals)
			: base(env)
		{
			// ifmethod runs one branch of an if-expression. Each ifinternalfunction(a, b, ...)
			// pairs a true-branch label a with a false-branch label b. Labels 2262 down to 2251
			// compute EvalNumericResultType's result from T: numeric keeps T, Boolean() gives
			// DollarInteger(), DollarString() gives DollarDouble(), an array gives T when AddCheck
			// holds and DollarDouble() when it does not, and anything else gives DollarDouble().
			// Labels 2250 to 2247 serve EvalCast and EvalCastFunction.
			this.closureid = cid;		}		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			// Stays null for a label that has no case.
			Flowable result = null;
			switch (label)
			{
				case 2261:
					// False branch of the numeric test: compares T with a fresh Boolean() value.
					// Equal goes to 2260; otherwise the chain continues at 2259.
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.TSymbol).crossCons(env.lookupVariable(RuleSymbols.BooleanSymbol).apply(((Compound) Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).flatmap((InternalFunction) new ifinternalfunction(2260, 2259, this, env, globals));
					break;
				case 2262:
					// T is already numeric, so T itself is the result type.
					result = env.lookupVariable(RuleSymbols.TSymbol);
					break;
				case 2259:
					// Not boolean: compares T with DollarString(). Equal gives DollarDouble() at
					// 2258; otherwise the array test runs at 2257.
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.TSymbol).crossCons(env.lookupVariable(RuleSymbols.DollarString).apply(((Compound) Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).flatmap((InternalFunction) new ifinternalfunction(2258, 2257, this, env, globals));
					break;
				case 2260:
					// A boolean T gives DollarInteger().
					result = env.lookupVariable(RuleSymbols.DollarInteger).apply(((Compound) Compound.nil), null, globals);
					break;
				case 2257:
					// IsArrayType yields TRUE for any DollarArray form of T, whatever its
					// arguments. TRUE leads to the AddCheck test at 2256.
					result = IsArrayType(env, globals).flatmap((InternalFunction) new ifinternalfunction(2256, 2255, this, env, globals));
					break;
				case 2258:
					// A string T gives DollarDouble().
					result = env.lookupVariable(RuleSymbols.DollarDouble).apply(((Compound) Compound.nil), null, globals);
					break;
				case 2255:
					// Last else of the chain: the condition is the constant TRUE, so the
					// DollarDouble() branch at 2252 is the one that applies. The FALSE at 2251
					// belongs to the false side.
					result = ((Sexp)Globals.TRUE).flatmap((InternalFunction) new ifinternalfunction(2252, 2251, this, env, globals));
					break;
				case 2256:
					// For an array T, the AddCheck value bound from the third apply argument is
					// itself the condition. True keeps T (2254); false gives DollarDouble()
					// (2253).
					result = env.lookupVariable(RuleSymbols.AddCheck).flatmap((InternalFunction) new ifinternalfunction(2254, 2253, this, env, globals));
					break;
				case 2253:
					result = env.lookupVariable(RuleSymbols.DollarDouble).apply(((Compound) Compound.nil), null, globals);
					break;
				case 2254:
					result = env.lookupVariable(RuleSymbols.TSymbol);
					break;
				case 2251:
					result = Globals.FALSE;
					break;
				case 2252:
					result = env.lookupVariable(RuleSymbols.DollarDouble).apply(((Compound) Compound.nil), null, globals);
					break;
				case 2249:
					// Target language is not CSharp, so a named cast function is chosen in
					// EvalCastFunction.
					result = EvalCastFunction(env, globals);
					break;
				case 2250:
					// Target language equals CSharp: CastMarker(TypeSymbol, Expression) is built
					// directly, with no function name.
					result = env.lookupVariable(RuleSymbols.CastMarker).apply(env.lookupVariable(RuleSymbols.TypeSymbol).crossCons(env.lookupVariable(RuleSymbols.Expression).crossCons((Flowable)Compound.nil)), null, globals);
					break;
				case 2247:
					// CastFunctionName differs from CTypeName. The branch yields nil, so
					// crossAppend adds nothing after Expression.
					result = Compound.nil;
					break;
				case 2248:
					// CastFunctionName equals CTypeName. TypeSymbol's value becomes the tail
					// spliced after Expression.
					result = env.lookupVariable(RuleSymbols.TypeSymbol);
					break;
			}
			return result;
		}		
		/// <summary>
		/// Binds a three-element argument list positionally to Exp1, Exp2 and AddCheck in a fresh
		/// frame. For example, (a b c) gives Exp1=a, Exp2=b, AddCheck=c. A list of any other length
		/// gives the empty stream, which apply reads as no match.
		/// </summary>
		public Flowable MatchNumericResultArgs(Compound exp,Environment env,Globals globals)
		{
			  Frame frame = PairFrame.nil;
			if (exp.Length() == 3) {
			frame = frame.addBinding(new Binding(RuleSymbols.Exp1, (Flowable)exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(new Binding(RuleSymbols.Exp2, (Flowable)exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(new Binding(RuleSymbols.AddCheck, (Flowable)exp.car));
			exp = exp.cdr;
			return frame;
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Defines T in env as TypeExpCheck(Exp1, Exp2). forceAllSolutions makes the definition
		/// take effect now, before IsNumericType reads T. ifmethod then maps T to the result type,
		/// starting at 2262 when T is numeric and at 2261 when it is not.
		/// </summary>
		public Flowable EvalNumericResultType(Environment env,Globals globals)
		{
			((Sexp)env.defineVariable(RuleSymbols.TSymbol,
	env.lookupVariable(RuleSymbols.TypeExpCheck).apply(env.lookupVariable(RuleSymbols.Exp1).crossCons(env.lookupVariable(RuleSymbols.Exp2).crossCons((Flowable)Compound.nil)), null, globals))).forceAllSolutions();
			return IsNumericType(env, globals).flatmap((InternalFunction) new ifinternalfunction(2262, 2261, this, env, globals));
		}
		

		
		/// <summary>
		/// Takes only the first solution of T (getHead) and tests it against VjNumericType. Returns
		/// the TRUE or FALSE constant rather than a frame, so the caller can branch on it through
		/// ifinternalfunction.
		/// </summary>
		public Flowable IsNumericType(Environment env,Globals globals)
		{
			  Sexp type = 
	env.lookupVariable(RuleSymbols.TSymbol).getHead();
			  Flowable matches = null;
			if ((matches = MatchNumericType(type,
	PairFrame.nil,env,globals)) != KStream.theEmptyStream) {
			return Globals.TRUE;
			} else {
			return Globals.FALSE;
			}
			}
		

		
		/// <summary>
		/// A one-step pattern: on success cframe comes back unchanged, so the caller needs only to
		/// compare against the empty stream.
		/// </summary>
		public Flowable MatchNumericType(Sexp expr,Frame cframe,Environment env,Globals globals)
		{
			if (!AMHelper.isType(RuleSymbols.VjNumericType, expr,env,globals)) return KStream.theEmptyStream;
			else
			return cframe;
		}
		

		
		/// <summary>
		/// TRUE when the first solution of T is a DollarArray functor form. The arguments are never
		/// tested, because MatchArrayTypeRest binds them all to S and cannot fail.
		/// </summary>
		public Flowable IsArrayType(Environment env,Globals globals)
		{
			  Sexp type = 
	env.lookupVariable(RuleSymbols.TSymbol).getHead();
			  Flowable matches = null;
			  Frame frame = PairFrame.nil;
			if ((matches = MatchArrayTypeFunctor(type,
	frame,env,globals)) != KStream.theEmptyStream) {
			return Globals.TRUE;
			} else {
			return Globals.FALSE;
			}
			}
		

		
		public Flowable MatchArrayTypeFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			// A non-null result is a Compound whose cdr holds the functor's arguments. Null means
			// exp is not that functor, and the match fails.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarArray)) != null) {
			return MatchArrayTypeRest(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchArrayTypeRest(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			return 	BindArrayTypeRest(exp,exp,
	cframe,env,globals);
			}
		

		
		/// <summary>
		/// Binds S to a SegmentAtom that runs from exp to nil. It covers every remaining argument,
		/// so zero or more arguments all match.
		/// </summary>
		public Flowable BindArrayTypeRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(RuleSymbols.SSymbol, (Flowable)new SegmentAtom(exp, Compound.nil)));
			}
		

		
		/// <summary>
		/// Accepts exactly two arguments. The first is bound to TypeSymbol, and the second must be
		/// OutParamMarker with one argument, which is bound to Expression. For example, (int
		/// OutParamMarker(v)) gives TypeSymbol=int and Expression=v, while (int) and (int a b) give
		/// the empty stream.
		/// </summary>
		public Flowable MatchOutParamCastArgs(Compound exp,Environment env,Globals globals)
		{
			  Frame frame = PairFrame.nil;
			if (exp != Compound.nil) {
			frame = frame.addBinding(new Binding(RuleSymbols.TypeSymbol, (Flowable)exp.car));
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return MatchOutParam(exp.car, frame,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Any form other than OutParamMarker fails here, even when it has one argument.
		/// </summary>
		public Flowable MatchOutParam(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.OutParamMarker)) != null) {
			return MatchOutParamArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// OutParamMarker must have exactly one argument; none or two or more fail.
		/// </summary>
		public Flowable MatchOutParamArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Expression, (Flowable)exp.car));
			return cframe;
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Builds OutParamMarker(MapCast(TypeSymbol, Expression)): MapCast is applied to the inner
		/// expression and the OutParamMarker wrapper is put back around the result.
		/// </summary>
		public Flowable EvalOutParamCast(Environment env,Globals globals)
		{
			return env.lookupVariable(RuleSymbols.OutParamMarker).apply(env.lookupVariable(RuleSymbols.MapCast).apply(env.lookupVariable(RuleSymbols.TypeSymbol).crossCons(env.lookupVariable(RuleSymbols.Expression).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil), null, globals);
			}
		

		
		/// <summary>
		/// Exactly two arguments, bound in order to TypeSymbol and Expression. A list of any other
		/// length fails.
		/// </summary>
		public Flowable MatchCastArgs(Compound exp,Environment env,Globals globals)
		{
			  Frame frame = PairFrame.nil;
			if (exp.Length() == 2) {
			frame = frame.addBinding(new Binding(RuleSymbols.TypeSymbol, (Flowable)exp.car));
			exp = exp.cdr;
			frame = frame.addBinding(new Binding(RuleSymbols.Expression, (Flowable)exp.car));
			exp = exp.cdr;
			return frame;
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Defines CastFunctionName as nil first, so setVariable in EvalCastFunction has a binding
		/// to update in this env. The EqualCheck of TargetLanguage against CSharp then chooses 2250
		/// (true) or 2249 (false) in ifmethod.
		/// </summary>
		public Flowable EvalCast(Environment env,Globals globals)
		{
			((Sexp)env.defineVariable(RuleSymbols.CastFunctionName,
	(Flowable)Compound.nil)).forceAllSolutions();
			return 		env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.TargetLanguage).crossCons(env.lookupVariable(RuleSymbols.CSharp).crossCons((Flowable)Compound.nil)), null, globals).flatmap((InternalFunction) new ifinternalfunction(2250, 2249, this, env, globals));
			}
		

		
		/// <summary>
		/// Sets CastFunctionName to TargetTypeToCastFunction(TypeSymbol), forced so that the
		/// lookups below see the new value. It then builds CastMarker(CastFunctionName, Expression,
		/// tail). The tail holds TypeSymbol only when the name equals CTypeName (2248) and is empty
		/// otherwise (2247).
		/// </summary>
		public Flowable EvalCastFunction(Environment env,Globals globals)
		{
			env.setVariable(RuleSymbols.CastFunctionName,
	env.lookupVariable(RuleSymbols.TargetTypeToCastFunction).apply(env.lookupVariable(RuleSymbols.TypeSymbol).crossCons((Flowable)Compound.nil), null, globals)).forceAllSolutions();
			return 		env.lookupVariable(RuleSymbols.CastMarker).apply(env.lookupVariable(RuleSymbols.CastFunctionName).crossCons(env.lookupVariable(RuleSymbols.Expression).crossCons(env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.CastFunctionName).crossCons(((Sexp)AtomTable.CTypeName).crossCons((Flowable)Compound.nil)), null, globals).flatmap((InternalFunction) new ifinternalfunction(2248, 2247, this, env, globals)).crossAppend((Flowable)Compound.nil))), null, globals);
			}
		

		
		/// <summary>
		/// Matches (first-type second-type expression). MatchFirstType can yield several frames,
		/// and for each one label 11 matches the rest of the list, so all solutions are produced
		/// lazily. An empty list fails at once.
		/// </summary>
		public Flowable MatchMapCopyArgs(Compound exp,Environment env,Globals globals)
		{
				if (exp != Compound.nil) {
				return MatchFirstType(exp.car,PairFrame.nil,env,globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 11, new Object[]{exp.cdr,env,globals} ));
				} else {
				return KStream.theEmptyStream;
				}
				}
		

		
		/// <summary>
		/// Matches the second argument under the frame from the first. Bindings already made there
		/// (S1, TypeSymbol, Dims) constrain it. Label 10 then matches what remains.
		/// </summary>
		public Flowable MatchMapCopyRest(Compound exp,Frame cframe,Environment env,Globals globals)
		{
				if (exp != Compound.nil) {
				return MatchSecondType(exp.car,cframe,env,globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 10, new Object[]{exp.cdr,env,globals} ));
				} else {
				return KStream.theEmptyStream;
				}
				}
		

		
		/// <summary>
		/// Exactly one argument must remain after the two types.
		/// </summary>
		public Flowable MatchCopiedExpression(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return BindCopiedExpression(exp.car, cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Binds the whole argument to Expression. Through label 9 it also requires that argument
		/// to be IdMarker with one argument, which is bound to Name. Any non-identifier expression
		/// makes the match fail.
		/// </summary>
		public Flowable BindCopiedExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.Expression, (Flowable)exp));
			return 	cframe.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 9, new Object[]{exp,env,globals} ));
			}
		

		
		public Flowable MatchCopiedIdAlternative(Sexp exp,Frame cframe,Environment env,Globals globals)
			{
		return MatchCopiedId(exp,cframe,env,globals);
		}
		

		
		/// <summary>
		/// The IdMarker form must have exactly one argument; MatchCopiedIdArgs binds it to Name
		/// without checking its kind.
		/// </summary>
		public Flowable MatchCopiedId(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null) {
			return MatchCopiedIdArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchCopiedIdArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Name, (Flowable)exp.car));
			return cframe;
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Two alternatives for the second type: an IdMarker name now, and an ArrayMarker form
		/// through the lazy promise at label 8. interleave alternates their solutions. Both start
		/// from the same startFrame, so bindings made by one alternative never reach the other.
		/// </summary>
		public Flowable MatchSecondType(Sexp exp,Frame cframe,Environment env,Globals globals)
			{
		  Frame startFrame = cframe;
		  Flowable matches = null;
		matches = MatchSecondMapId(exp,cframe,env,globals);
		return matches.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 8, new Object[]{exp,startFrame,env,globals} ));
		}
		

		
		public Flowable MatchSecondArrayAlternative(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			return MatchSecondArray(exp,cframe,env,globals);
			}
		

		
		public Flowable MatchSecondArray(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.ArrayMarker)) != null) {
			return MatchSecondArrayArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Exactly two arguments. When TypeSymbol or Dims is already bound, from an array first
		/// type, the argument must be equalp to that value; when it is not, the argument is bound
		/// now. For example, ArrayMarker(t, 2) followed by ArrayMarker(t, 3) fails on Dims.
		/// </summary>
		public Flowable MatchSecondArrayArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp.Length() == 2) {
			if (cframe.getValue(RuleSymbols.TypeSymbol) != null) {
				if (!cframe.getBinding(RuleSymbols.TypeSymbol).firstValue().equalp(exp.car))
			return KStream.theEmptyStream;
			} else {
			cframe = cframe.addBinding(new Binding(RuleSymbols.TypeSymbol, (Flowable)exp.car));
			}
			exp = exp.cdr;
			if (cframe.getValue(RuleSymbols.Dims) != null) {
				if (!cframe.getBinding(RuleSymbols.Dims).firstValue().equalp(exp.car))
			return KStream.theEmptyStream;
			} else {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Dims, (Flowable)exp.car));
			}
			exp = exp.cdr;
			return cframe;
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Accepts only IdMarker with a single argument, then hands that argument to the name
		/// matcher.
		/// </summary>
		public Flowable MatchSecondMapId(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null) {
			return MatchSecondMapIdArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchSecondMapIdArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return MatchSecondMapName(exp.car, cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Only a StringAtom name can match. It is turned into a list of character atoms so that
		/// the segment matchers can walk it one character at a time.
		/// </summary>
		public Flowable MatchSecondMapName(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp is StringAtom) {
			return MatchSecondMapChars(((StringAtom)exp).toCharList(), cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// When S1 is already bound, by a first-type name, this name must begin with exactly the
		/// same characters. When it is not bound, a new prefix is searched for.
		/// </summary>
		public Flowable MatchSecondMapChars(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (cframe.getValue(RuleSymbols.S1) != null) {
			return MatchBoundMapSegment(exp, cframe,env,globals);
			} else {
			return MatchSecondMapSegment(exp,exp,cframe,env,globals);
			}
			}
		

		
		/// <summary>
		/// Searches for a split of the characters into a prefix bound to S1 and a suffix accepted
		/// by MatchSecondMapSuffix. segment is one mutable object already held in cframe. Each loop
		/// step advances exp and then moves the segment's end to it, so on a match S1 covers
		/// exactly the characters before the suffix. The promise at label 7 resumes one character
		/// further on, with a new segment built from startFrame.
		/// </summary>
		public Flowable MatchSecondMapSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
				  Frame startFrame = cframe;
				  Flowable matches = null;
				  SegmentAtom segment = new SegmentAtom(iseg, exp);
				cframe = cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)segment));
				// Example: for a 14-character name, offsets 0 to 2 leave too many characters for
				// the suffix check. At offset 3 exactly eleven remain; if they match, S1 is the
				// first three characters.
				for (;exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((matches = MatchSecondMapSuffix(exp, cframe,env,globals)) != KStream.theEmptyStream) {
				return matches.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 7, new Object[]{exp,iseg,startFrame,env,globals} ));
				}
				// After the loop exp is nil, so this last test sees an empty list and fails on
				// length.
				return MatchSecondMapSuffix(exp, cframe,env,globals);
				}
		

		
		/// <summary>
		/// Walks the bound segment from its start to its end in step with exp, requiring each
		/// character to be equalp. Running out of input, or any mismatch, fails. Whatever follows
		/// must then pass the suffix check. If S1 is bound to something other than a SegmentAtom,
		/// error #3055 is thrown.
		/// </summary>
		public Flowable MatchBoundMapSegment(Compound exp,Frame cframe,Environment env,Globals globals)
		{
				  Compound segmentEnd = null;
				  Compound segmentItem = null;
				  Sexp boundValue = 
				cframe.getBinding(RuleSymbols.S1).firstValue();
				if (boundValue is SegmentAtom) {
				  SegmentAtom segment = 
				(SegmentAtom)boundValue;
				segmentEnd = segment.getEnd();
				segmentItem = segment.getStart();
				} else {
				throw new 
				System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
				}
				for (;segmentItem !=
				segmentEnd; segmentItem = segmentItem.cdr, exp = exp.cdr)
				if (exp != Compound.nil) {
				if (!exp.car.equalp(segmentItem.car)) {
				return KStream.theEmptyStream;
				}
				} else {
				return KStream.theEmptyStream;
				}
				return MatchBoundMapSuffix(exp, cframe,env,globals);
				}
		

		
		public Flowable MatchBoundMapSuffix(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			// Succeeds only when exactly eleven characters remain and they equal, in order, the
			// constants DotChar, UpperOChar, LowerRChar, LowerDChar, LowerEChar, LowerRChar,
			// LowerEChar, LowerDChar, UpperMChar, LowerAChar and LowerPChar. Testing the length
			// first keeps every car access inside the list. The frame is returned unchanged.
			if (exp.Length() == 11) if (!exp.car.equalp(AtomTable.DotChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.UpperOChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerRChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerDChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerEChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerRChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerEChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerDChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.UpperMChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerAChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerPChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			return cframe;
			}}}}}}}}}}}
			else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchSecondMapSuffix(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			// Same eleven-character suffix test as MatchBoundMapSuffix, used while a new S1
			// segment is being searched for.
			if (exp.Length() == 11) if (!exp.car.equalp(AtomTable.DotChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.UpperOChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerRChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerDChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerEChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerRChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerEChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerDChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.UpperMChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerAChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerPChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			return cframe;
			}}}}}}}}}}}
			else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Matches the first argument, the IdMarker branch first and the ArrayMarker branch through
		/// the promise at label 6. It is reached only with the empty frame from MatchMapCopyArgs,
		/// so nothing here is constrained by earlier bindings.
		/// </summary>
		public Flowable MatchFirstType(Sexp exp,Frame cframe,Environment env,Globals globals)
				{
		  Frame startFrame = cframe;
		  Flowable matches = null;
		matches = MatchFirstMapId(exp,cframe,env,globals);
		return matches.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 6, new Object[]{exp,startFrame,env,globals} ));
		}
		

		
		public Flowable MatchFirstArrayAlternative(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			return MatchFirstArray(exp,cframe,env,globals);
			}
		

		
		public Flowable MatchFirstArray(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.ArrayMarker)) != null) {
			return MatchFirstArrayArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Binds TypeSymbol and Dims without comparison, since nothing is bound yet; a list of any
		/// length other than two fails.
		/// </summary>
		public Flowable MatchFirstArrayArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp.Length() == 2) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.TypeSymbol, (Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(RuleSymbols.Dims, (Flowable)exp.car));
			exp = exp.cdr;
			return cframe;
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchFirstMapId(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null) {
			return MatchFirstMapIdArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchFirstMapIdArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return MatchFirstMapName(exp.car, cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchFirstMapName(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp is StringAtom) {
			return MatchFirstMapChars(((StringAtom)exp).toCharList(), cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// S1 cannot be bound yet for the first type, so there is no bound-segment branch and the
		/// split search starts directly.
		/// </summary>
		public Flowable MatchFirstMapChars(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			return 	MatchFirstMapSegment(exp,exp,cframe,env,globals);
			}
		

		
		/// <summary>
		/// Same split search as MatchSecondMapSegment, applied to the first name; label 5 resumes
		/// it one character further on.
		/// </summary>
		public Flowable MatchFirstMapSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
				{
		  Frame startFrame = cframe;
		  Flowable matches = null;
				  SegmentAtom segment = new SegmentAtom(iseg, exp);
				cframe = cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)segment));
				for (;exp != Compound.nil; exp = exp.cdr, segment.setEnd(exp)) if ((matches = MatchFirstMapSuffix(exp, cframe,env,globals)) != KStream.theEmptyStream) {
				return matches.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 5, new Object[]{exp,iseg,startFrame,env,globals} ));
				}
				return MatchFirstMapSuffix(exp, cframe,env,globals);
				}
		

		
		public Flowable MatchFirstMapSuffix(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			// Same eleven-character suffix test as MatchBoundMapSuffix.
			if (exp.Length() == 11) if (!exp.car.equalp(AtomTable.DotChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.UpperOChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerRChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerDChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerEChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerRChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerEChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerDChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.UpperMChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerAChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			if (!exp.car.equalp(AtomTable.LowerPChar))
			return KStream.theEmptyStream; else {
			exp = exp.cdr;
			return cframe;
			}}}}}}}}}}}
			else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable EvalMapCopy(Environment env,Globals globals)
		{
			return EvalAssignedMapCopy(env,globals);
			}
		

		
		/// <summary>
		/// Uses the first solution of CurrentStatement. If that is DollarAssign with two arguments
		/// and FilterAssignCondition accepts it, the copy is rewritten into a new ordered map built
		/// from Expression. Otherwise Expression is returned unchanged.
		/// </summary>
		public Flowable EvalAssignedMapCopy(Environment env,Globals globals)
				{
		  Sexp statement = 
				env.lookupVariable(RuleSymbols.CurrentStatement).getHead();
		  Flowable matches = null;
		  Frame frame = PairFrame.nil;
		if ((matches = MatchDollarAssign(statement,
				frame,env,globals)) != KStream.theEmptyStream) {
		// Only the first accepted assignment frame is adjoined; Id1 and Id2 become visible next to
		// the Expression bound by apply.
		env = env.adjoin((Frame)matches.getHead());
		return EvalNewOrderedMap(env,globals);
		} else {
		// The else branch adjoins the empty frame, so Expression is still found in the frame that
		// apply built.
		matches = PairFrame.nil;
		env = env.adjoin((Frame)matches.getHead());
		return env.lookupVariable(RuleSymbols.Expression);
		}
		}
		

		
		/// <summary>
		/// Registers SuppOrderedMap through AddSupport, forced for its effect with the result
		/// discarded. It then builds NewMarker(DotMarker(IdMarker(support class name),
		/// IdMarker(OrderedMapName)), ParamMarker(Expression, FalseMarker())).
		/// </summary>
		public Flowable EvalNewOrderedMap(Environment env,Globals globals)
		{
		env.lookupVariable(RuleSymbols.AddSupport).apply(env.lookupVariable(RuleSymbols.SuppOrderedMap).crossCons((Flowable)Compound.nil), null, globals).forceAllSolutions();
		  Flowable newMarker = 
		env.lookupVariable(RuleSymbols.NewMarker);
		  Flowable dotMarker = 
		env.lookupVariable(RuleSymbols.DotMarker);
		  Flowable supportClassId = 
		env.lookupVariable(RuleSymbols.IdMarker).apply(env.lookupVariable(RuleSymbols.GetSupportClassName).apply(((Compound) Compound.nil), null, globals).crossCons((Flowable)Compound.nil), null, globals);
		  Flowable idMarker = 
		env.lookupVariable(RuleSymbols.IdMarker);
		  // The one-element list (OrderedMapName) is created on first use and reused from
		  // AtomTable.CachedCompound08 on every later call.
		  Compound orderedMapArgs = AtomTable.CachedCompound08 !=
		null ? AtomTable.CachedCompound08 : (AtomTable.CachedCompound08 = new Compound(AtomTable.OrderedMapName, Compound.nil));
		return newMarker.apply(dotMarker.apply(supportClassId.crossCons(idMarker.apply(orderedMapArgs, null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(RuleSymbols.ParamMarker).apply(env.lookupVariable(RuleSymbols.Expression).crossCons(env.lookupVariable(RuleSymbols.FalseMarker).apply(((Compound) Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals);
		}
		

		
		public Flowable MatchDollarAssign(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarAssign)) != null) {
			return MatchDollarAssignArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Exactly two arguments: the first is bound to Id1, the second to Id2. The frame survives
		/// only if FilterAssignCondition accepts it.
		/// </summary>
		public Flowable MatchDollarAssignArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Id1, (Flowable)exp.car));
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return FilterAssignCondition(BindAssignedValue(exp.car, cframe,env,globals), env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Evaluates the condition in env with the match frame adjoined. An empty condition means
		/// no match. A single result keeps matchresult unless it is FALSE. Several results go
		/// through label 4, which keeps matchresult once for each non-FALSE result.
		/// </summary>
		public Flowable FilterAssignCondition(Flowable matchresult,Environment env,Globals globals)
		{
		if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
		  Flowable condition = null;
		condition = EvalAssignCondition(env.adjoin((Frame)matchresult), globals);
		if (condition == KStream.theEmptyStream) condition = KStream.theEmptyStream; else if (condition.isSingletonStream()) if (condition != Globals.FALSE)
			condition = matchresult; else condition = KStream.theEmptyStream; else condition = condition.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 4, new Object[]{matchresult} ));
		return condition;
		}
		

		
		/// <summary>
		/// The condition is an or-chain: Id2 equals Expression; otherwise Id2 is an aux identifier
		/// (label 3); otherwise Id2 is an aux array access (label 2); LastCondition closes it
		/// (label 1). A later test runs only when the earlier one is FALSE, and any other constant
		/// is returned as the value.
		/// </summary>
		public Flowable EvalAssignCondition(Environment env,Globals globals)
		{
			return env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Id2).crossCons(env.lookupVariable(RuleSymbols.Expression).crossCons((Flowable)Compound.nil)), null, globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 3, new Object[]{env,globals} ));
			}
		

		
		public Flowable BindAssignedValue(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			cframe = cframe.addBinding(new Binding(RuleSymbols.Id2, (Flowable)exp));
			return cframe;
			}
		

		
		public Flowable OrAuxIdCondition(Sexp arg,Environment env,Globals globals)
			{
		// The or-chain needs a constant. A symbolic, unreduced condition value makes it throw
		// rather than guess.
		if (arg.symbolicP()) throw 
		new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		  Flowable condition = null;
		if (arg == Globals.FALSE) {
		// Only a FALSE result gets as far as the aux-identifier test. Its own result then flows on
		// to the array-access test through label 2.
		condition = IsAuxId(env,globals);
		return condition.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 2, new Object[]{env,globals} ));
		} else {
		return arg;
		}
		}
		

		
		/// <summary>
		/// Looks at the first solution of Id2. The frame from MatchAuxId is discarded, and only
		/// TRUE or FALSE is returned.
		/// </summary>
		public Flowable IsAuxId(Environment env,Globals globals)
		{
			  Sexp assignedValue = 
		env.lookupVariable(RuleSymbols.Id2).getHead();
			  Flowable matches = null;
			  Frame frame = PairFrame.nil;
			if ((matches = MatchAuxId(assignedValue,
		frame,env,globals)) != KStream.theEmptyStream) {
		return Globals.TRUE;
		} else {
		return Globals.FALSE;
		}
		}
		

		
		public Flowable MatchAuxId(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null) {
			return MatchAuxIdArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchAuxIdArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return MatchAuxName(exp.car, cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchAuxName(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp is StringAtom) {
			return MatchAuxChars(((StringAtom)exp).toCharList(), cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// The name must begin with the twelve constants LowerGChar, LowerEChar, LowerNChar,
		/// LowerEChar, LowerRChar, LowerAChar, LowerTChar, LowerEChar, LowerDChar, UpperAChar,
		/// LowerUChar and LowerXChar. Any shorter name or mismatch fails. Whatever follows, even
		/// nothing, is bound to S1.
		/// </summary>
		public Flowable MatchAuxChars(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerGChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerEChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerNChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerEChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerRChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerAChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerTChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerEChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerDChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.UpperAChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerUChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerXChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			return BindAuxSuffix(exp, exp, cframe,env,globals);
			}
		

		
		/// <summary>
		/// Binds S1 to the rest of the characters up to nil, so the prefix alone, with nothing
		/// after it, also matches.
		/// </summary>
		public Flowable BindAuxSuffix(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return 	cframe = cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)new SegmentAtom(exp, Compound.nil)));
			}
		

		
		public Flowable OrAuxArrayAccessCondition(Sexp arg,Environment env,Globals globals)
		{
			// Second link of the or-chain: a non-FALSE value passes through, and FALSE leads to
			// the array-access test.
			if (arg.symbolicP()) throw 
		new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		  Flowable condition = null;
			if (arg == Globals.FALSE) {
			condition = IsAuxArrayAccess(env,globals);
			return condition.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 1, new Object[]{env,globals} ));
			} else {
			return arg;
			}
			}
		

		
		/// <summary>
		/// TRUE when the first solution of Id2 is ArrayAccessMarker whose first argument is an aux
		/// identifier.
		/// </summary>
		public Flowable IsAuxArrayAccess(Environment env,Globals globals)
		{
			  Sexp assignedValue = env.lookupVariable(RuleSymbols.Id2).getHead();
			  Flowable matches = null;
			  Frame frame = PairFrame.nil;
			if ((matches = MatchAuxArrayAccess(assignedValue,
				frame,env,globals)) != KStream.theEmptyStream) {
		return Globals.TRUE;
		} else {
		return Globals.FALSE;
		}
		}
		

		
		public Flowable MatchAuxArrayAccess(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.ArrayAccessMarker)) != null) {
			return MatchAuxArrayAccessArgs(((Compound)exp).cdr,
		cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// ArrayAccessMarker needs at least one argument. The first must be an aux identifier, and
		/// label 0 binds every argument after it, possibly none, to S2.
		/// </summary>
		public Flowable MatchAuxArrayAccessArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil) {
			return MatchAccessedAuxId(exp.car, cframe,env,globals).flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 0, new Object[]{exp.cdr,env,globals} ));
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchAccessIndexes(Compound exp,Frame cframe,Environment env,Globals globals)
			{
		return BindAccessIndexes(exp,exp,cframe,env,globals);
		}
		

		
		public Flowable BindAccessIndexes(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			// S2 covers the index arguments from exp to the end of the list.
			return cframe = cframe.addBinding(new Binding(RuleSymbols.S2, (Flowable)new SegmentAtom(exp, Compound.nil)));
			}
		

		
		public Flowable MatchAccessedAuxId(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.IdMarker)) != null) {
			return MatchAccessedAuxIdArgs(((Compound)exp).cdr,
	cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchAccessedAuxIdArgs(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
			return MatchAccessedAuxName(exp.car, cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		public Flowable MatchAccessedAuxName(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp is StringAtom) {
			return MatchAccessedAuxChars(((StringAtom)exp).toCharList(), cframe,env,globals);
			} else {
			return KStream.theEmptyStream;
			}
			}
		

		
		/// <summary>
		/// Same twelve-character prefix test as MatchAuxChars, applied to the identifier inside an
		/// array access.
		/// </summary>
		public Flowable MatchAccessedAuxChars(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerGChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerEChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerNChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerEChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerRChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerAChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerTChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerEChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerDChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.UpperAChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerUChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			if (exp != Compound.nil && exp.car.equalp(AtomTable.LowerXChar)) {
			exp = exp.cdr;
			} else {
			return KStream.theEmptyStream;
			}
			return BindAccessedAuxSuffix(exp, exp, cframe,env,globals);
			}
		

		
		public Flowable BindAccessedAuxSuffix(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return 	cframe = cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)new SegmentAtom(exp, Compound.nil)));
			}
		

		
		/// <summary>
		/// End of the or-chain: FALSE stays FALSE and any other constant passes through unchanged.
		/// </summary>
		public Flowable LastCondition(Sexp arg,Environment env,Globals globals)
			{
		if (arg.symbolicP()) throw 
		new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
		if (arg == Globals.FALSE) {
		return Globals.FALSE;
		} else {
		return arg;
		}
		}
		

		
		/// <summary>
		/// Continuation dispatcher for GenericInternalFunction and GenericPromise. state holds the
		/// values captured when the continuation was made. arg is the value flowing in: a frame for
		/// the matching labels and a condition value for labels 1 to 4. The promise labels 5 to 8
		/// ignore arg.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
				case 0:
					result = MatchAccessIndexes((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 1:
					result = LastCondition(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case 2:
					result = OrAuxArrayAccessCondition(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case 3:
					result = OrAuxIdCondition(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case 4:
					// Label 4 keeps the captured match frame for a non-FALSE condition result and
					// drops it otherwise.
					if (arg != Globals.FALSE) result = (Flowable)state[0]; else return KStream.theEmptyStream;
					break;
				case 5:
					result = MatchFirstMapSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 6:
					result = MatchFirstArrayAlternative((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 7:
					result = MatchSecondMapSegment(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 8:
					result = MatchSecondArrayAlternative((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					break;
				case 9:
					result = MatchCopiedIdAlternative((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 10:
					result = MatchCopiedExpression((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 11:
					result = MatchMapCopyRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case 12:
					// Labels 12 and 13 serve a CallXOperator application. Each match frame is
					// adjoined to the closure's env, stored in the static
					// InternalFunction.addjoinresult, and evaluated in that environment.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = EvalMapCopy(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 13:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = EvalOutParamCast(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			}
			return result;
		}
		

		
		/// <summary>
		/// Matches args with the rule chosen by closureid, in the closure's env. For an ordinary
		/// call only the first match frame is evaluated. When exp is CallXOperator, rules 0 and 2
		/// evaluate every frame lazily through labels 12 and 13, while rules 1 and 3 still use only
		/// the first.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
				{
		  Flowable result = null;
		  Flowable matches = null;
		switch (closureid) {

			case 3:
				matches = MatchNumericResultArgs(args,env,globals);
				if (matches != KStream.theEmptyStream) result =
				EvalNumericResultType(env.adjoin((Frame)matches.getHead()), globals);
				break;	case 2:
				matches = MatchOutParamCastArgs(args,env,globals);
				if (matches != KStream.theEmptyStream)
				if (exp != RuleSymbols.CallXOperator)
				result =
				EvalOutParamCast(env.adjoin((Frame)matches.getHead()), globals);
				else {
				result = matches.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 13, new Object[]{globals} ));
				}
				break;	case 1:
				matches = MatchCastArgs(args,env,globals);
				if (matches != KStream.theEmptyStream)
				result =
				EvalCast(env.adjoin((Frame)matches.getHead()), globals);
				break;	case 0:
				matches = MatchMapCopyArgs(args,env,globals);
				if (matches != KStream.theEmptyStream)
				if (exp != RuleSymbols.CallXOperator)
				result =
				EvalMapCopy(env.adjoin((Frame)matches.getHead()), globals);
				else {
				result = matches.flatmap((InternalFunction) new GenericInternalFunction((DelayedCallInterface)this, 12, new Object[]{globals} ));
				}
				break;
		}
		// No match. Under CallXOperator the result is an empty stream. If exp is a symbol it is
		// returned itself, leaving the expression unreduced; anything else throws
		// OutOfTheLanguageException.
		if (matches == KStream.theEmptyStream)
		if (exp == RuleSymbols.CallXOperator)
		result = KStream.theEmptyStream;
		else if (exp is SymbolAtom)
		result = exp;
		else 
		throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		return result;

		}
		
	}
	

}
