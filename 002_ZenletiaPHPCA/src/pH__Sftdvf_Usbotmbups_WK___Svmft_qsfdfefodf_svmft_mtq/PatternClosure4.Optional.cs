/*
 * Handles the optional pattern: it searches a list for operator forms and, for each one found,
 * records in a frame the elements before it, its head, its operands and the elements after it.
 * Frames arrive as a lazy stream in list order. The search after a hit is deferred to a promise
 * through call label 1, and the tail is added through label 0. ApplyOptionalResult then
 * reassembles the list around the match and passes it to OptionalFunction.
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
		/// The search builds its frames on the empty PairFrame, so a match frame holds only the
		/// pattern keys; apply adds them to env by adjoin.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartOptional(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return OptionalInterleave(exp,exp,frame,env,globals);
		}
		/// <summary>
		/// Keeps segmentatom running from iseg to the current exp throughout the loop, because the
		/// increment advances exp first and then moves the segment end.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable OptionalInterleave(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			// A new SegmentAtom per call keeps a resumed search from moving the segment already
			// bound in earlier results.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmentatom=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,segmentatom));
			// interleave lets the first match be consumed before later positions are searched. The
			// state for label 1 is exp, iseg, frame, env and globals, and passing the pre-segment
			// frame stops SegmentKey bindings from piling up.
			for(;exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,segmentatom.setEnd(exp))
				if((result = OptionalFlatMap(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,1,exp,iseg,frame,env,globals));
			return OptionalFlatMap(exp,cframe,env,globals);
		}
		/// <summary>
		/// With list (p q), this tests only p. If p matches, label 0 gets (q) and binds it as the
		/// tail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable OptionalFlatMap(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckOptionalOperand(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,exp.cdr,env,globals));
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable OptionalWithFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return AddOptionalBinding(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Returns the extended frame itself as the Flowable that flatmap collects for this match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddOptionalBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// An element that wfeCheckExpression rejects gives an empty stream, so the scan moves on
		/// to the next element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckOptionalOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
				return MatchOptionalOperands((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// HeadKey is bound before exp steps past the head, so RestSegmentKey starts at the first
		/// operand. Example: (H x y), where H is OperatorSymbol, binds HeadKey to H and
		/// RestSegmentKey to (x y).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				if(!exp.car.equalp(PatternSymbols.OperatorSymbol))
					if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.OperatorSymbol))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return AddOptionalRest(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// The operand segment ends at nil, so it covers every element after the head.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddOptionalRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// For prefix (a), head result v and tail (b), OptionalFunction receives a, then
		/// ConcatFunction's result on (v), then b.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyOptionalResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return env.lookupVariable(PatternSymbols.OptionalFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
		}
	}
}
