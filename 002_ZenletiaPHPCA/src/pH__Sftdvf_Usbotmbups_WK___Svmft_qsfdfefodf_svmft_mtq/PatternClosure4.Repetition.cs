/*
 * Searches a list for repetition operator forms, one element at a time from the front. An element
 * counts when wfeCheckExpression accepts it and its head is OperatorSymbol, bare or typed. The
 * match frame then binds the prefix segment, the head, the operand list and the tail. The scan
 * stops at the first hit and returns it interleaved with a promise (call label 4) for the
 * remaining elements. Label 3 adds the tail binding, and label 5 finishes each frame through
 * ApplyRepetitionResult for RepetitionFunction.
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
		/// An empty list makes RepetitionInterleave skip the loop and return the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartRepetition(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return RepetitionInterleave(exp,exp,frame,env,globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RepetitionInterleave(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// frame is the caller's frame before SegmentKey is added. It goes into the promise so
			// a resumed scan starts from the same bindings.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			// Each miss advances exp and setEnd together, growing the prefix by one element. A hit
			// returns before the increment runs again.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmentatom=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,segmentatom));
			// Example: in (a b c) where only b matches, a gives an empty stream and b yields
			// frames with segment (a) and tail (c). The promise later scans (c), which yields
			// nothing.
			for(;exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,segmentatom.setEnd(exp))
				if((result = RepetitionFlatMap(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,4,exp,iseg,frame,env,globals));
			return RepetitionFlatMap(exp,cframe,env,globals);
		}
		/// <summary>
		/// Returns the operand check's frames, each extended by call label 3 with exp.cdr, the
		/// elements after this one.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RepetitionFlatMap(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckRepetitionOperand(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,exp.cdr,env,globals));
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RepetitionWithFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return AddRepetitionBinding(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds TailSegmentKey to the span from exp to the end. The returned frame is the value
		/// flatmap receives.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddRepetitionBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckRepetitionOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// A non-null result from wfeCheckExpression replaces exp and is cast to Compound
			// before the head test.
			if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
				return MatchRepetitionOperands((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepetitionOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				// Fails for a head that is neither OperatorSymbol nor a typed expression wrapping
				// it.
				if(!exp.car.equalp(PatternSymbols.OperatorSymbol))
					if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.OperatorSymbol))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				// The head is bound as written, so a typed head keeps its wrapper when
				// ApplyRepetitionResult applies it.
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return AddRepetitionRest(exp,exp,cframe,env,globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddRepetitionRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// Binds RestSegmentKey to the operands, from exp through the end of the compound.
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Working from the inside out, the head is applied to the operand list, then wrapped in a
		/// one-element list and given to ConcatFunction. That result is consed onto the tail,
		/// appended after the prefix segment, and finally passed to RepetitionFunction.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRepetitionResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return env.lookupVariable(PatternSymbols.RepetitionFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
		}
	}
}
