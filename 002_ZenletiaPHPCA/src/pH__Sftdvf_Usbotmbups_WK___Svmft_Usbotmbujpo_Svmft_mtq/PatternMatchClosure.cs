/*
 * Implements four rule closures, chosen by the closure id given at construction, that each match a
 * single argument: a string with a dollar character followed after a gap by an element passing the
 * NoCharacter type test, a string containing a dollar character, any single argument, and a
 * CharValue form. Each Match chain walks the argument step by step and adds bindings to a Frame. A
 * chain returns that Frame, a stream of Frames interleaved with GenericPromise objects that resume
 * the search at the next split position, or KStream.theEmptyStream on failure. apply runs the
 * chain for its id and turns the first Frame into a result, or, when exp is
 * RuleSymbols.CallXOperator, flat-maps every Frame through GenericInternalFunction. Promises and
 * internal functions call back into call with an integer label that selects which step resumes or
 * which Result method runs.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
	[Serializable]
	public class PatternMatchClosure : ClosureAtom {
		/// <summary>
		/// Entry for closure id 3; the argument list must hold exactly one element, and matching
		/// starts from an empty frame.
		/// </summary>
		public Flowable MatchNonCharAfterDollar ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				return MatchNonCharAfterDollarString(exp.car, cframe, env, globals);
			} else return KStream.theEmptyStream;
		}
		public Flowable MatchNonCharAfterDollarString ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			// Only a StringAtom is matched; it is turned into a list of characters so the segment
			// steps below can walk it like any Compound.
			if (exp is StringAtom) {
				return MatchNonCharAfterDollarChars(((StringAtom)exp).toCharList(), cframe, env, globals);
			} else return KStream.theEmptyStream;
		}
		public Flowable MatchNonCharAfterDollarChars ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			return MatchNonCharAfterDollarPrefix(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds S1 to a prefix segment from iseg to exp and tries every length for it, shortest
		/// first. seg is bound before the loop and then widened in place with setEnd, so each try
		/// sees the current length without a new binding. On the first success the frames found are
		/// interleaved with a promise for label 4, which resumes at exp.cdr with tcframe, the frame
		/// before S1 was bound, so a fresh segment is made and the one held by the returned frame
		/// is not changed.
		/// </summary>
		public Flowable MatchNonCharAfterDollarPrefix ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			Frame tcframe = cframe;
			Flowable testExpr = null;
			SegmentAtom seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1 , seg));
			for (;exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp)){
				if ((testExpr = MatchNonCharAfterDollarSign(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return testExpr.interleave(new GenericPromise(this,4,new Object[]{exp, iseg, tcframe, env, globals}));
			}
			// Final try with the prefix covering the whole list; the dollar check fails on an
			// empty rest, so this gives the empty stream.
			return MatchNonCharAfterDollarSign(exp, cframe, env, globals);
		}
		public Flowable MatchNonCharAfterDollarSign ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			// The next character must equal AtomTable.DollarChar; it is consumed and belongs to no
			// segment.
			if (exp !=  Compound.nil && exp.car.equalp((Sexp)AtomTable.DollarChar))
				exp = exp.cdr; else return KStream.theEmptyStream;
			return MatchNonCharAfterDollarGap(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Same search as the prefix step, binding S2 to the gap after the dollar sign and resuming
		/// through label 3.
		/// </summary>
		public Flowable MatchNonCharAfterDollarGap ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			Frame tcframe = cframe;
			Flowable testExpr = null;
			SegmentAtom seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2 , seg));
			for (;exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp)){
				if ((testExpr = MatchNonCharAfterDollarSymbol(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return testExpr.interleave(new GenericPromise(this,3,new Object[]{exp, iseg, tcframe, env, globals}));
			}
			return MatchNonCharAfterDollarSymbol(exp, cframe, env, globals);
		}
		public Flowable MatchNonCharAfterDollarSymbol ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			if (exp != Compound.nil) {
				// The element after the gap must pass the NoCharacter type test in this
				// environment; it is then bound to SymbolL.
				if (!AMHelper.isType(RuleSymbols.NoCharacter, exp.car, env, globals)) {
					return KStream.theEmptyStream ;
				}
				cframe = cframe.addBinding(new Binding(RuleSymbols.SymbolL, (Flowable)(exp.car)));
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return MatchNonCharAfterDollarRest(exp, exp, cframe, env, globals);
		}
		public Flowable MatchNonCharAfterDollarRest ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			// S3 takes whatever remains up to the end of the list, possibly nothing, so this step
			// cannot fail and the frame is the match.
			cframe = cframe.addBinding(new Binding(RuleSymbols.S3, (Flowable)(new SegmentAtom(exp,(Compound)Compound.nil))));
			return cframe;
		}
		public Flowable NonCharAfterDollarResult ( Environment env , Globals globals ) {
			return Globals.TRUE;
		}
		/// <summary>
		/// Entry for closure id 2: S1 is any prefix, then a dollar sign, then S2 is the rest. For
		/// the characters a, $, b the prefix step fails at length 0, succeeds at length 1 with S1 =
		/// a and S2 = b, and the label 1 promise finds no later dollar.
		/// </summary>
		public Flowable MatchDollar ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				return MatchDollarString(exp.car, cframe, env, globals);
			} else return KStream.theEmptyStream;
		}
		public Flowable MatchDollarString ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			if (exp is StringAtom) {
				return MatchDollarChars(((StringAtom)exp).toCharList(), cframe, env, globals);
			} else return KStream.theEmptyStream;
		}
		public Flowable MatchDollarChars ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			return MatchDollarPrefix(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Resumes through label 1 with the same fresh-segment scheme as
		/// MatchNonCharAfterDollarPrefix.
		/// </summary>
		public Flowable MatchDollarPrefix ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			Frame tcframe = cframe;
			Flowable testExpr = null;
			SegmentAtom seg = new SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Binding(RuleSymbols.S1 , seg));
			for (;exp != Compound.nil; exp = exp.cdr, seg.setEnd(exp)){
				if ((testExpr = MatchDollarSign(exp, cframe, env, globals)) != KStream.theEmptyStream)
					return testExpr.interleave(new GenericPromise(this,1,new Object[]{exp, iseg, tcframe, env, globals}));
			}
			return MatchDollarSign(exp, cframe, env, globals);
		}
		public Flowable MatchDollarSign ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			if (exp !=  Compound.nil && exp.car.equalp((Sexp)AtomTable.DollarChar))
				exp = exp.cdr; else return KStream.theEmptyStream;
			return MatchDollarRest(exp, exp, cframe, env, globals);
		}
		public Flowable MatchDollarRest ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.S2, (Flowable)(new SegmentAtom(exp,(Compound)Compound.nil))));
			return cframe;
		}
		public Flowable DollarResult ( Environment env , Globals globals ) {
			return Globals.TRUE;
		}
		/// <summary>
		/// Entry for closure id 1: any single argument matches with no bindings.
		/// </summary>
		public Flowable MatchAnyArgument ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				return cframe;
			} else return KStream.theEmptyStream;
		}
		/// <summary>
		/// apply uses this result even when exp is CallXOperator, since that case has no flat-map
		/// branch.
		/// </summary>
		public Flowable AnyArgumentResult( Environment env , Globals globals){
			return Globals.FALSE;
		}
		public Flowable MatchCharValue ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				return MatchCharValueFunctor(exp.car, cframe, env, globals);
			} else return KStream.theEmptyStream;
		}
		public Flowable MatchCharValueFunctor ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			// wfeFunctorCheckExpression gives null unless exp is a form headed by
			// RuleSymbols.CharValue; the cdr of that form holds its arguments.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)RuleSymbols.CharValue))!=null) {
				return MatchCharValueArgument(((Compound)exp).cdr, cframe, env, globals);
			} else return KStream.theEmptyStream;
		}
		public Flowable MatchCharValueArgument ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			// The form must have exactly one argument, which is bound to SSymbol.
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.SSymbol, (Flowable)(exp.car)));
			} else return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable CharValueResult( Environment env , Globals globals){
			// Returns the value bound to SSymbol, looked up in the environment extended with the
			// match frame.
			return env.lookupVariable(RuleSymbols.SSymbol);
		}
		/// <summary>
		/// Callback target for GenericPromise and GenericInternalFunction. Labels 1, 3 and 4 resume
		/// a segment search from the element after the one saved in state. Labels 0, 2 and 5 take a
		/// frame as the head of arg, extend the captured env with it through
		/// InternalFunction.addjoinresult, and run the matching Result method with the Globals
		/// saved in state[0]. Any other label returns null.
		/// </summary>
		public override Flowable call (int label, Object[] state, Sexp arg) {
			Flowable result = null;
			switch (label) {
				case 0: InternalFunction.addjoinresult = env.adjoin( (Frame)arg.getHead() );
					result = CharValueResult(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 1: result = MatchDollarPrefix(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 2: InternalFunction.addjoinresult = env.adjoin( (Frame)arg.getHead() );
					result = DollarResult(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 3: result = MatchNonCharAfterDollarGap(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 4: result = MatchNonCharAfterDollarPrefix(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
					break;
				case 5: InternalFunction.addjoinresult = env.adjoin( (Frame)arg.getHead() );
					result = NonCharAfterDollarResult(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			}
			return result;
		}
		/// <summary>
		/// Selects which of the four rules apply runs.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// globals is not stored; env is kept by the base class and is the environment that results
		/// extend.
		/// </summary>
		public PatternMatchClosure ( int cid, Environment env, Globals globals ) : base ( env ) { closureid = cid; }
		public override Flowable apply (Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable test = null;
			// With exp equal to CallXOperator every frame in the stream is mapped to a result;
			// otherwise only the first frame is used.
			switch (this.closureid) {
				case 3: test = MatchNonCharAfterDollar(args,env,globals);
					if (test !=  KStream.theEmptyStream)
						if (exp != RuleSymbols.CallXOperator)
							result = NonCharAfterDollarResult( env.adjoin( (Frame)test.getHead() ), globals);
						else result = test.flatmap ((InternalFunction)new GenericInternalFunction(this,5,new Object [] {globals}));
					break;
				case 2: test = MatchDollar(args,env,globals);
					if (test !=  KStream.theEmptyStream)
						if (exp != RuleSymbols.CallXOperator)
							result = DollarResult( env.adjoin( (Frame)test.getHead() ), globals);
						else result = test.flatmap ((InternalFunction)new GenericInternalFunction(this,2,new Object [] {globals}));
					break;
				case 1: test = MatchAnyArgument(args,env,globals);
					if (test !=  KStream.theEmptyStream)
						result = AnyArgumentResult( env.adjoin( (Frame)test.getHead() ), globals);
					break;
				case 0: test = MatchCharValue(args,env,globals);
					if (test !=  KStream.theEmptyStream)
						if (exp != RuleSymbols.CallXOperator)
							result = CharValueResult( env.adjoin( (Frame)test.getHead() ), globals);
						else result = test.flatmap ((InternalFunction)new GenericInternalFunction(this,0,new Object [] {globals}));
					break;
			}
			// When no rule matched, CallXOperator gets the empty stream, a symbol exp is returned
			// as it is, and any other exp raises OutOfTheLanguageException. An id outside 0 to 3
			// leaves test null, so null is returned.
			if (test == KStream.theEmptyStream)
				if (exp ==  RuleSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
