/*
 * Implements one compiled closure class. Each instance runs one of four bodies, chosen by the id
 * given at construction: classifying a single expression against type patterns, copying one
 * object's context into another in a two- or a three-argument form, or padding two segments to a
 * common length. apply binds the arguments into a fresh frame, adjoins that frame to the captured
 * environment and runs the chosen body. If the arity check fails, apply falls back on its exp
 * argument. Conditional steps are flatmaps over ifinternalfunction objects that call back into
 * ifmethod by numeric label, while the instance-pattern path goes through GenericInternalFunction
 * into call.
 */
using System;
using Zenletia.Kablok.Runtime;
using PHPTyper;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.mtp.repl;
using Zenletia.Kablok.Runtime.printer;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.reader;
using Zenletia.Kablok.Runtime.serializer;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.sensitives;

namespace PHPTyper.Closures5{
	[System.Serializable]
	public class MacroExpander : ClosureAtom {
		/// <summary>
		/// Continuation table for the ifinternalfunction objects built in this class. Each of those
		/// objects carries two labels, and each label must have a case here, because an unknown
		/// label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch (label) {
				// Labels 139 and 140 belong to ExpandTwoArgs: 140 applies T2's GetContext
				// selection to no arguments, and 139 yields FALSE.
				case 139:
			result = Globals.FALSE;
					break;
				case 140:
			result = MUtils.the_sexecuting(TyperSymbols.GetContext, env.lookupVariable(TyperSymbols.T2Symbol)).apply(((Compound)Compound.nil), (Flowable)null, globals);
					break;
				// Labels 137 and 138 belong to ExpandThreeArgs and have the same bodies as 139 and
				// 140.
				case 137:
			result = Globals.FALSE;
					break;
				case 138:
			result = MUtils.the_sexecuting(TyperSymbols.GetContext, env.lookupVariable(TyperSymbols.T2Symbol)).apply(((Compound)Compound.nil), (Flowable)null, globals);
					break;
				// Label 135 is paired with 136 in ExpandTriple. It compares the two segment
				// lengths again, this time with LessThan, and continues on 134 or 133.
				case 135:
			result = env.lookupVariable(TyperSymbols.LessThan).apply(env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.Seg1).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.Seg2).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons((Compound)Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(134, 133, this, env, globals));
					break;
				// Pads Seg2: AdjustSegSize receives Seg2, the length of Seg1 and PadElem, for
				// example (Seg2, 4, PadElem) when Seg1 has length 4. SegmentSymbol then combines
				// Seg1 with the result.
				case 136:
			result = env.lookupVariable(TyperSymbols.SegmentSymbol).apply(env.lookupVariable(TyperSymbols.Seg1).crossCons(env.lookupVariable(TyperSymbols.AdjustSegSize).apply(env.lookupVariable(TyperSymbols.Seg2).crossCons(env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.Seg1).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.PadElem).crossCons((Compound)Compound.nil))), (Flowable)null, globals).crossCons((Compound)Compound.nil)), (Flowable)null, globals);
					break;
				// Testing the constant TRUE makes this the last, else-like step of the chain,
				// leading to 132 or 131.
				case 133:
			result = ((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(132, 131, this, env, globals));
					break;
				// Mirror of 136: Seg1 is adjusted to the length of Seg2 with PadElem and paired
				// with the unchanged Seg2.
				case 134:
			result = env.lookupVariable(TyperSymbols.SegmentSymbol).apply(env.lookupVariable(TyperSymbols.AdjustSegSize).apply(env.lookupVariable(TyperSymbols.Seg1).crossCons(env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.Seg2).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.PadElem).crossCons((Compound)Compound.nil))), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.Seg2).crossCons((Compound)Compound.nil)), (Flowable)null, globals);
					break;
				case 131:
			result = Globals.FALSE;
					break;
				case 132:
			// Passes both segments to SegmentSymbol unchanged.
			result = env.lookupVariable(TyperSymbols.SegmentSymbol).apply(env.lookupVariable(TyperSymbols.Seg1).crossCons(env.lookupVariable(TyperSymbols.Seg2).crossCons((Compound)Compound.nil)), (Flowable)null, globals);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Arity check for closure id 3, which succeeds only for a one-element list. For example,
		/// (x) binds TSymbol to x, while () or (x y) return the empty stream, so apply takes its
		/// fallback.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil){
				frame = frame.addBinding(new Binding(TyperSymbols.TSymbol, exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable Evaluate(Environment env, Globals globals) {
			return EvaluateWithFallbacks(env, globals);
		}
		
		/// <summary>
		/// Tries three patterns in a fixed order and returns from the first that matches, so an
		/// expression that passes both isType checks takes the FrameSymbol branch. Each matcher
		/// signals failure with the shared KStream.theEmptyStream, which is compared by reference.
		/// </summary>
		public Flowable EvaluateWithFallbacks(Environment env, Globals globals) {
			// Only the head of the value bound to TSymbol is examined.
			Sexp exp = env.lookupVariable(TyperSymbols.TSymbol).getHead();
			Flowable result = null;
			Frame frame = PairFrame.nil;
			if ((result = MatchAndBindCond(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream){
			env = env.adjoin((Frame)result.getHead());
			return env.lookupVariable(TyperSymbols.ObjrType);}
			else if ((result = MatchAndBindExpr(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream){
			env = env.adjoin((Frame)result.getHead());
			// A TClass match yields the Vbtable selection applied to the matched expression.
			return MUtils.the_sexecuting(TyperSymbols.Vbtable, env.lookupVariable(TyperSymbols.ObjrType));}
			else if ((result = ResolveThen(exp, frame, env, globals)) != KStream.theEmptyStream){
			env = env.adjoin((Frame)result.getHead());
			// A match on an InstanceKeyword form applies the selector list of ClassSymbol and
			// Vbtable to the whole matched expression, which is bound as ObjrType.
			return MUtils.theexecuting(new Compound((Sexp)TyperSymbols.ClassSymbol, new Compound((Sexp)TyperSymbols.Vbtable, (Compound)Compound.nil)), env.lookupVariable(TyperSymbols.ObjrType));
			
			}
			else {
				// No pattern matched, so the result is the empty list rather than the empty
				// stream.
				return Compound.nil;
			}
		}
		
		/// <summary>
		/// Runs the functor check, then flatmaps into call label 0 with exp, env and globals packed
		/// in that order, which call unpacks by index. The exp passed on is the original
		/// expression, not the one with its functor stripped.
		/// </summary>
		public Flowable ResolveThen(Sexp exp, Frame cframe, Environment env, Globals globals) {
			Flowable flowable = null;
			flowable = CheckFunctorAndRest(exp, cframe, env, globals);
			return flowable.flatmap(new GenericInternalFunction((DelayedCallInterface)this, 0, new object[] {exp,env,globals}));
		}
		
		/// <summary>
		/// Continuation for label 0. It adds ObjrType to the frame produced by BindSegment, so the
		/// frame that EvaluateWithFallbacks adjoins holds both SSymbol and ObjrType.
		/// </summary>
		public Flowable BindResult(Sexp exp, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(TyperSymbols.ObjrType, exp));
			return cframe;
		}
		
		public Flowable CheckFunctorAndRest(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// wfeFunctorCheckExpression yields null when the head does not match InstanceKeyword.
			// Otherwise the cdr, the elements after the keyword, is parsed.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)TyperSymbols.InstanceKeyword)) != null)
				return ParseBody((((Compound)exp)).cdr, cframe, env, globals);
			return KStream.theEmptyStream;
		}
		
		public Flowable ParseBody(Compound exp, Frame cframe, Environment env, Globals globals) {
			return BindSegment(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// Binds SSymbol to a SegmentAtom over the whole remaining list, with an empty tail.
			cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, ((Compound)Compound.nil))));
			return cframe;
		}
		
		public Flowable MatchAndBindExpr(Sexp expr, Frame cframe, Environment env, Globals globals) {
			if (AMHelper.isType(TyperSymbols.TClass, expr, env, globals))
				cframe = cframe.addBinding(new Binding(TyperSymbols.ObjrType, expr));
			else
				return KStream.theEmptyStream;
			return cframe;
		}
		
		public Flowable MatchAndBindCond(Sexp expr, Frame cframe, Environment env, Globals globals) {
			// Same shape as MatchAndBindExpr but tests against FrameSymbol. On success both
			// matchers bind ObjrType to the unchanged expression.
			if (AMHelper.isType(TyperSymbols.FrameSymbol, expr, env, globals))
				cframe = cframe.addBinding(new Binding(TyperSymbols.ObjrType, expr));
			else
				return KStream.theEmptyStream;
			return cframe;
		}
		
		public Flowable BindTwoArgs(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			// Length must be exactly 2. For example, (a b) binds T1Symbol to a and T2Symbol to b.
			if (exp.Length() == 2){
				frame = frame.addBinding(new Binding(TyperSymbols.T1Symbol, exp.car));
				exp = (((Compound)exp)).cdr;
				frame = frame.addBinding(new Binding(TyperSymbols.T2Symbol, exp.car));
				exp = (((Compound)exp)).cdr;
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ExpandTwoArgs(Environment env, Globals globals) {
			// Reads T1's context and tests it through labels 140 and 139, so the value is either
			// T2's context or FALSE. That single value is then passed to T1's SetContext
			// selection.
			return MUtils.the_sexecuting(TyperSymbols.SetContext, env.lookupVariable(TyperSymbols.T1Symbol)).apply(MUtils.the_sexecuting(TyperSymbols.GetContext, env.lookupVariable(TyperSymbols.T1Symbol)).apply(((Compound)Compound.nil), (Flowable)null, globals).flatmap(new ifinternalfunction(140, 139, this, env, globals)).crossCons((Compound)Compound.nil), (Flowable)null, globals);
		}
		
		public Flowable BindThreeArgs(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			// Three elements bind T1Symbol, T2Symbol and T11Symbol, in that order.
			if (exp.Length() == 3){
				frame = frame.addBinding(new Binding(TyperSymbols.T1Symbol, exp.car));
				exp = (((Compound)exp)).cdr;
				frame = frame.addBinding(new Binding(TyperSymbols.T2Symbol, exp.car));
				exp = (((Compound)exp)).cdr;
				frame = frame.addBinding(new Binding(TyperSymbols.T11Symbol, exp.car));
				exp = (((Compound)exp)).cdr;
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ExpandThreeArgs(Environment env, Globals globals) {
			// Unlike ExpandTwoArgs, the tested context comes from T11, while T2 supplies the
			// replacement and T1 still receives it.
			return MUtils.the_sexecuting(TyperSymbols.SetContext, env.lookupVariable(TyperSymbols.T1Symbol)).apply(MUtils.the_sexecuting(TyperSymbols.GetContext, env.lookupVariable(TyperSymbols.T11Symbol)).apply(((Compound)Compound.nil), (Flowable)null, globals).flatmap(new ifinternalfunction(138, 137, this, env, globals)).crossCons((Compound)Compound.nil), (Flowable)null, globals);
		}
		
		public Flowable BindTripleArgs(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			// Same arity rule as BindThreeArgs, but binds the segment names that ExpandTriple
			// reads.
			if (exp.Length() == 3){
				frame = frame.addBinding(new Binding(TyperSymbols.Seg1, exp.car));
				exp = (((Compound)exp)).cdr;
				frame = frame.addBinding(new Binding(TyperSymbols.Seg2, exp.car));
				exp = (((Compound)exp)).cdr;
				frame = frame.addBinding(new Binding(TyperSymbols.PadElem, exp.car));
				exp = (((Compound)exp)).cdr;
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ExpandTriple(Environment env, Globals globals) {
			// Compares the two segment lengths with GreaterThan and continues through labels 136
			// and 135. Label 135 tests again with LessThan, so the labels form a chain that ends
			// at 132 or 131.
			return env.lookupVariable(TyperSymbols.GreaterThan).apply(env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.Seg1).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(TyperSymbols.SegmentLength).apply(env.lookupVariable(TyperSymbols.Seg2).crossCons((Compound)Compound.nil), (Flowable)null, globals).crossCons((Compound)Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(136, 135, this, env, globals));
		}
		/// <summary>
		/// Selects which body apply runs; apply handles ids 0 to 3.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Only env is kept, through the base class, and every body extends that environment.
		/// </summary>
		public MacroExpander(int cid,Environment env,Globals globals):base(env) {
			closureid = cid;
		}
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable result = null;
		Flowable r0 = null;
		// Each case checks arity by building a frame and runs its body only when a frame came
		// back. The body sees the captured environment extended by that frame.
		switch(closureid) {
			case 3 : r0 = BindSingleArgument(args,env,globals);
				 if(r0 != KStream.theEmptyStream) result = Evaluate(env.adjoin((Frame)r0.getHead()),globals);
 break;
			case 2 : r0 = BindTwoArgs(args,env,globals);
				 if(r0 != KStream.theEmptyStream) result = ExpandTwoArgs(env.adjoin((Frame)r0.getHead()),globals);
 break;
			case 1 : r0 = BindThreeArgs(args,env,globals);
				 if(r0 != KStream.theEmptyStream) result = ExpandThreeArgs(env.adjoin((Frame)r0.getHead()),globals);
 break;
			case 0 : r0 = BindTripleArgs(args,env,globals);
				 if(r0 != KStream.theEmptyStream) result = ExpandTriple(env.adjoin((Frame)r0.getHead()),globals);
 break;
		}
		// On an arity mismatch the exp argument decides the outcome: the CallXOperator object
		// itself yields the empty stream, any other SymbolAtom is returned as is, and anything
		// else throws OutOfTheLanguageException.
		if(r0 == KStream.theEmptyStream) if((object)exp == (object)TyperSymbols.CallXOperator) result = KStream.theEmptyStream; else if(exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
		return result;}
		
		
		
		/// <summary>
		/// Dispatch for GenericInternalFunction callbacks. The only one built in this class uses
		/// label 0, with its state laid out by ResolveThen and arg carrying the frame from
		/// BindSegment.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
		switch(label) {
			case 0 : result = BindResult((Sexp)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
				break;
		}
		return result;}
		
	}
}
