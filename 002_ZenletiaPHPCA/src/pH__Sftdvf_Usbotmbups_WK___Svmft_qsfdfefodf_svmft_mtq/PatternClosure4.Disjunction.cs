/*
 * Locates operator forms among the elements of a list and rewrites the list around each one for
 * DisjunctionFunction. A scan walks the list and checks each element as an operator compound,
 * binding its head and operands. It then adds the tail after the element and joins the first hit
 * lazily with a promise that resumes one element later. Each match frame binds SegmentKey,
 * HeadKey, RestSegmentKey and TailSegmentKey, which ApplyDisjunctionResult reads back after apply
 * adjoins the frame to an environment.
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
		/// The scan position and the segment start are both the whole list, so the first prefix
		/// segment is empty, and the frame starts empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StartDisjunction(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return DisjunctionInterleave(exp,exp,frame,env,globals);
		}
		/// <summary>
		/// Returns the first non-empty match stream, interleaved with a promise for later matches,
		/// or an empty stream if no element from exp onward matches. frame keeps the bindings from
		/// before SegmentKey was added.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DisjunctionInterleave(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame=cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			// The SegmentAtom bound here is moved in place by setEnd as exp advances, so it always
			// spans iseg up to the element being tried. Returning on the first hit stops any
			// further moves.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segmentatom=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.SegmentKey,segmentatom));
			// Label 7 re-enters at exp.cdr with the saved frame and the same iseg. Example: in (p
			// q r s) with q and s matching, the first match has segment (p) and tail (r s).
			// Resuming at r gives segment (p q r) and an empty tail.
			for(;exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;exp=exp.cdr,segmentatom.setEnd(exp))
				if((result = DisjunctionFlatMap(exp,cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,7,exp,iseg,frame,env,globals));
			// exp is nil at this point, so this yields the empty stream.
			return DisjunctionFlatMap(exp,cframe,env,globals);
		}
		/// <summary>
		/// Label 6 receives each frame from the operand check, along with exp.cdr, and adds the
		/// tail binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DisjunctionFlatMap(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return CheckDisjunctionOperand(exp.car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,6,exp.cdr,env,globals));
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DisjunctionWithFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return AddDisjunctionBinding(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds TailSegmentKey from exp to the end of the list and returns the extended frame. The
		/// assignment to cframe changes only the parameter.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddDisjunctionBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.TailSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckDisjunctionOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp))!=null)
				return MatchDisjunctionOperands((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchDisjunctionOperands(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				// A head matches when it equals OperatorSymbol or is a typed expression wrapping
				// it. HeadKey then keeps the head as written, wrapper included. An empty compound
				// never matches.
				if(!exp.car.equalp(PatternSymbols.OperatorSymbol))
					if(!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(PatternSymbols.OperatorSymbol))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.HeadKey,exp.car));
				exp = exp.cdr;
			}else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return AddDisjunctionRest(exp,exp,cframe,env,globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddDisjunctionRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PatternSymbols.RestSegmentKey,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Applies the bound head to the operand list and wraps that value in a one-element list
		/// for ConcatFunction. It conses the result onto the tail, appends the prefix segment in
		/// front, and applies DisjunctionFunction to that list with a null exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyDisjunctionResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			return env.lookupVariable(PatternSymbols.DisjunctionFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
		}
	}
}
