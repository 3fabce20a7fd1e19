/*
 * Scans a list for sequence operator forms and produces a lazy stream of frames, one per match in
 * list order. RunSequence starts the scan, and CheckOperand and MatchOperandList test one element
 * and bind its head and operands. The flatmap through call label 9 adds the elements after it, and
 * label 10 resumes the scan past a hit. apply either turns the first frame into a result with
 * ApplySequenceResult or, for TerminatorKey, maps label 11 over the whole stream.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq{
	partial class PatternClosure4{
		/// <summary>
		/// Both list arguments start equal, so the prefix segment begins empty and grows as the
		/// scan advances.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return InterleaveSequence(exp,exp,frame,env,globals);
		}
		/// <summary>
		/// If exp is already nil, the loop is skipped and the final FlatMapSequence returns the
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			// The segment is bound before the loop and mutated by setEnd, so each attempt sees the
			// prefix up to its own element without rebinding.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmentatom=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,segmentatom));
			// Only the first hit is expanded now. The promise (label 10, with state exp, iseg,
			// frame, env, globals) restarts at exp.cdr when the consumer needs more, so an
			// unforced remainder of the list is never scanned.
			for(;exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,segmentatom.setEnd(exp))
				if((result = FlatMapSequence(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,10,exp,iseg,frame,env,globals));
			return FlatMapSequence(exp,cframe,env,globals);
		}
		/// <summary>
		/// Example: on (p q r) this checks p alone, and matching frames go to label 9 with (q r),
		/// which becomes the tail segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FlatMapSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckOperand(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,9,exp.cdr,env,globals));
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SequenceWithFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return AddSegmentBinding(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// The frame is returned as the Flowable for flatmap. Assigning cframe has no effect past
		/// this return.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// Rejection by wfeCheckExpression yields the empty stream, which InterleaveSequence
			// reads as a miss at this position.
			if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
				return MatchOperandList((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOperandList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				// Accepts OperatorSymbol itself or a typed expression whose getExpression equals
				// it. Anything else, including an empty compound, is a miss.
				if(!exp.car.equalp(PatternSymbols.OperatorSymbol))
					if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.OperatorSymbol))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,exp.car));
				// Stepping past the head before binding the rest keeps the head out of
				// RestSegmentKey.
				exp = exp.cdr;
			}else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return AddRestBinding(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds the operand list, from exp to the end of the compound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddRestBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Produces the sequence result from the adjoined env. SequenceFunction is applied to a
		/// list made of the prefix segment, then ConcatFunction's value on a one-element list
		/// holding the head applied to the operands, then the tail. For prefix (a), operands (x)
		/// and tail (b), the list is a, the concatenated value, b.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplySequenceResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return env.lookupVariable(PatternSymbols.SequenceFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
		}
	}
}
