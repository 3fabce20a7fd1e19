/*
 * Implements a rule closure that runs when it is called with a single argument equal to keyword
 * z19511, then works through a fixed series of steps over variables in its environment.
 * ExecuteRule drives the work by defining environment values in order, and BuildResult and
 * EvaluateConsequent each match one value against a pattern, with a catch-all as the fallback.
 * BuildResult's z19497 pattern is searched by MatchSegmentSequence for each element that passes
 * the m9478 test, which splits the list into a prefix m9494, an element z19477 and a suffix m9484.
 * Deferred steps are GenericPromise and GenericInternalFunction objects that come back in through
 * call with a numeric label and a state array.
 */
using System;

using Zenletia.Kablok.Runtime.integers;
using Zenletia.Kablok.Runtime.strings;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;


using Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq
{
	[System.Serializable]            
		public class RuleClosure2 : ClosureAtom
		{
		/// <summary>
		/// Succeeds only when exp is a one-element list whose element is z19511, either directly or
		/// as the inner expression of a typed expression. Success yields PairFrame.nil, which adds
		/// no bindings, and failure yields the empty stream.
		/// </summary>
		public Flowable MatchSingleAtom(Compound exp,Environment env,Globals globals){
			Frame bindings10 = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil&& ((exp.car.equalp(KeywordSymbols.z19511) || (exp.car.typedExpressionp() && exp.car.getExpression().equalp(KeywordSymbols.z19511))))){
			}else return KStream.theEmptyStream;
			return bindings10;
		}
		/// <summary>
		/// The steps run in order because they depend on each other: m9468 must be defined before
		/// BuildResult, since CheckMatchResult reads it during segment matching. z19469 must exist
		/// before BuildResult reads its head, and m9472 must exist before EvaluateConsequent
		/// appends it.
		/// </summary>
		public Flowable ExecuteRule(Environment env,Globals globals){
			MUtils.the_sexecuting(KeywordSymbols.m9466,env.lookupVariable(KeywordSymbols.z19467)).apply((Compound)Compound.nil,(Flowable)null,globals).forceAllSolutions();
			env.defineVariable(KeywordSymbols.m9468,env.lookupVariable(KeywordSymbols.m9460).apply(env.lookupVariable(KeywordSymbols.m9408).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();
			env.defineVariable(KeywordSymbols.z19469,MUtils.the_sexecuting(KeywordSymbols.m9470,env.lookupVariable(KeywordSymbols.z19467)).apply(env.lookupVariable(KeywordSymbols.m9468).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();
			MUtils.the_sexecuting(KeywordSymbols.z19471,env.lookupVariable(KeywordSymbols.z19467)).apply((Compound)Compound.nil,(Flowable)null,globals).forceAllSolutions();
			env.defineVariable(KeywordSymbols.m9472,BuildResult(env,globals)).forceAllSolutions();
			env.defineVariable(KeywordSymbols.z19499,EvaluateConsequent(env,globals)).forceAllSolutions();
			// The result is z19459 applied to three values: m9468, m9460 applied to z19409, and
			// the consequent defined on the line above.
			return env.lookupVariable(KeywordSymbols.z19459).apply(env.lookupVariable(KeywordSymbols.m9468).crossCons(env.lookupVariable(KeywordSymbols.m9460).apply(env.lookupVariable(KeywordSymbols.z19409).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(KeywordSymbols.z19499).crossCons((Flowable)Compound.nil))),(Flowable)null,globals);
		}
		/// <summary>
		/// Takes the first answer of m9460 applied to the result of calling m9444. A z19507 form
		/// with exactly three arguments leads to z19507 being applied to a new triple whose first
		/// element is m9418 applied to the first argument appended to m9472. Any other value is
		/// returned as it is through the z19477 binding.
		/// </summary>
		public Flowable EvaluateConsequent(Environment env,Globals globals){
			Sexp match12 = env.lookupVariable(KeywordSymbols.m9460).apply(env.lookupVariable(KeywordSymbols.m9444).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).getHead();
			Flowable matchresult12 = null;
			Frame cframe12;
			if((matchresult12 = MatchFunctorForm(match12,cframe12 = PairFrame.nil,env,globals)) != KStream.theEmptyStream ){
				env = env.adjoin((Frame)((Compound)matchresult12.getHead()));
				return env.lookupVariable(KeywordSymbols.z19507).apply(env.lookupVariable(KeywordSymbols.m9418).apply(env.lookupVariable(KeywordSymbols.m9502).crossAppend(env.lookupVariable(KeywordSymbols.m9472).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(KeywordSymbols.z19503).crossCons(env.lookupVariable(KeywordSymbols.m9504).crossCons((Flowable)Compound.nil))),(Flowable)null,globals);
			}else if((matchresult12 = BindFirstExpression(match12,PairFrame.nil,env,globals)) != KStream.theEmptyStream ){
				env = env.adjoin((Frame)((Compound)matchresult12.getHead()));
				return env.lookupVariable(KeywordSymbols.z19477);
			}else return Globals.FALSE;
		}
		public Flowable BindFirstExpression(Sexp expr,Frame cframe,Environment env,Globals globals){
			cframe = cframe.addBinding(new Binding(KeywordSymbols.z19477,(Flowable)expr));
			return cframe;
		}
		/// <summary>
		/// A null from WfeHelper.wfeFunctorCheckExpression means no match. Otherwise the cdr of the
		/// returned compound, the arguments after the functor, goes to BindThreeParts.
		/// </summary>
		public Flowable MatchFunctorForm(Sexp exp,Frame cframe,Environment env,Globals globals){
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)KeywordSymbols.z19507)) != null)return BindThreeParts(((Compound)exp).cdr,cframe,env,globals);else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly three arguments. For example, (x y z) binds m9502=x, z19503=y and
		/// m9504=z, while two or four arguments give the empty stream.
		/// </summary>
		public Flowable BindThreeParts(Compound exp,Frame cframe,Environment env,Globals globals){
			if(exp.Length() == 3){
			cframe = cframe.addBinding(new Binding(KeywordSymbols.m9502,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(KeywordSymbols.z19503,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(KeywordSymbols.m9504,(Flowable)exp.car));
			exp = exp.cdr;
			return cframe;
			}else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Reads the first answer of z19469. For a z19497 form, the result is the m9494 prefix from
		/// the first segment match. If no element passes the test, or the value has another shape,
		/// the result is m9418 called with no arguments.
		/// </summary>
		public Flowable BuildResult(Environment env,Globals globals){
			Sexp match11 = env.lookupVariable(KeywordSymbols.z19469).getHead();
			Flowable matchresult11 = null;
			Frame cframe11;
			if((matchresult11 = MatchSegmentForm(match11,cframe11 = PairFrame.nil,env,globals)) != KStream.theEmptyStream ){
				env = env.adjoin((Frame)((Compound)matchresult11.getHead()));
				return env.lookupVariable(KeywordSymbols.m9494);
			}else if((matchresult11 = BindSecondExpression(match11,PairFrame.nil,env,globals)) != KStream.theEmptyStream ){
				env = env.adjoin((Frame)((Compound)matchresult11.getHead()));
				return env.lookupVariable(KeywordSymbols.m9418).apply((Compound)Compound.nil,(Flowable)null,globals);
			}else return Globals.FALSE;
		}
		public Flowable BindSecondExpression(Sexp expr,Frame cframe,Environment env,Globals globals){
			cframe = cframe.addBinding(new Binding(KeywordSymbols.z19477,(Flowable)expr));
			return cframe;
		}
		public Flowable MatchSegmentForm(Sexp exp,Frame cframe,Environment env,Globals globals){
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)KeywordSymbols.z19497)) != null)return MatchSegmentTail(((Compound)exp).cdr,cframe,env,globals);else return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentTail(Compound exp,Frame cframe,Environment env,Globals globals){
			return MatchSegmentSequence(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Walks exp while oseg, which is bound to m9494, covers the elements from iseg up to exp.
		/// Trace for (a b c) where only b passes: a fails, setEnd widens oseg to (a), then b
		/// passes, giving m9494=(a), z19477=b and m9484=(c).
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
			Frame origframe = cframe;
			Flowable matchresult;
			SegmentAtom oseg = new SegmentAtom(iseg,exp);
			// oseg is bound before the loop and then widened by setEnd on the same object, so each
			// attempt sees the current prefix.
			cframe = cframe.addBinding(new Binding(KeywordSymbols.m9494,(Flowable)oseg));
			while(exp != Compound.nil ){
				if((matchresult = MatchHeadThenRest(exp,cframe,env,globals)) != KStream.theEmptyStream ){
					Flowable _r10 = matchresult;
					RuleClosure2 closure = this;
					int clabel = 2;
					// The promise captures origframe rather than cframe, so the label 2 search
					// starts at exp.cdr with a new segment that also covers the passing element.
					object[] cstate = new object[ 5 ] { (object)exp, (object)iseg, (object)origframe, (object)env, (object)globals };
					return _r10.interleave(new GenericPromise(closure,clabel,cstate));
				}
				oseg.setEnd(exp = exp.cdr);
			}
			// Here exp is nil, so this returns the empty stream, meaning no element passed.
			return MatchHeadThenRest(exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds the head to z19477 and keeps the frame only if the m9478 test accepts it. Through
		/// label 1 it then binds the tail after the head to m9484 in each frame that remains.
		/// </summary>
		public Flowable MatchHeadThenRest(Compound exp,Frame cframe,Environment env,Globals globals){
			if(exp != Compound.nil ){
				Flowable _r06 = ApplyMatchResult(BindHeadExpression(exp.car,cframe,env,globals),env,globals);
				RuleClosure2 closure = this;
				int clabel = 1;
				object[] cstate = new object[ 3 ] { (object)exp.cdr, (object)env, (object)globals };
				return _r06.flatmap(new GenericInternalFunction(closure,clabel,cstate));
			}else return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentBinding(Compound exp,Frame cframe,Environment env,Globals globals){
			return BindRemainingSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// The suffix segment runs from exp to the end of the list.
		/// </summary>
		public Flowable BindRemainingSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
			cframe = cframe.addBinding(new Binding(KeywordSymbols.m9484,(Flowable)new SegmentAtom(exp,Compound.nil)));
			return cframe;
			}
		/// <summary>
		/// Filters a candidate frame with the m9478 test. An empty result drops the frame, and a
		/// single answer keeps it unless that answer is FALSE. A stream of several answers goes
		/// through flatmap with label 0, so the frame appears once for each non-FALSE answer.
		/// </summary>
		public Flowable ApplyMatchResult(Flowable matchresult,Environment env,Globals globals){
			if(matchresult == KStream.theEmptyStream)return KStream.theEmptyStream;else{
			Flowable result14 = null;
			result14 = CheckMatchResult(env.adjoin((Frame)matchresult),globals);
			if(result14 == KStream.theEmptyStream){
				result14 = KStream.theEmptyStream;
			}else if(result14.isSingletonStream()){
				if(result14 != Globals.FALSE ){
					result14 = matchresult;
				}else result14 = KStream.theEmptyStream;
			}else{
				Flowable _r02 = result14;
				RuleClosure2 closure = this;
				int clabel = 0;
				object[] cstate = new object[ 1 ] { (object)matchresult };
				result14 = _r02.flatmap(new GenericInternalFunction(closure,clabel,cstate));
					}
			return result14;
				}
		}
		/// <summary>
		/// Applies m9478 to the candidate element z19477 and to the rule's m9468 value.
		/// </summary>
		public Flowable CheckMatchResult(Environment env,Globals globals){
			return env.lookupVariable(KeywordSymbols.m9478).apply(env.lookupVariable(KeywordSymbols.z19477).crossCons(env.lookupVariable(KeywordSymbols.m9468).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
		}
		public Flowable BindHeadExpression(Sexp exp,Frame cframe,Environment env,Globals globals){
			cframe = cframe.addBinding(new Binding(KeywordSymbols.z19477,(Flowable)exp));
			return cframe;
			}
		/// <summary>
		/// Resumes deferred work by label. Label 0 turns one test answer into the captured frame or
		/// nothing, label 1 binds the rest of the list in the frame arg, and label 2 retries the
		/// segment search one element further on.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg){
			Flowable returnvalue = null;
			switch (label){
				case 0:
	if(arg != Globals.FALSE){
				returnvalue = (Flowable)state[0];
}else return KStream.theEmptyStream;
	break;
				case 1:
				returnvalue = MatchSegmentBinding((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
	break;
				case 2:
				returnvalue = MatchSegmentSequence(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
	break;
			}
			return returnvalue;
			}
		private int closureid = 0;
		/// <summary>
		/// cid selects the rule that apply runs, and env is passed to the base class, whose
		/// environment apply extends with match frames.
		/// </summary>
		public RuleClosure2(int cid,Environment env,Globals globals) : base(env){
		closureid = cid;
		}
		/// <summary>
		/// If the argument pattern fails, exp decides the result: m9658 gives the empty stream, any
		/// other SymbolAtom is returned as it is, and anything else raises
		/// OutOfTheLanguageException.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals){
			Flowable result13 = null;
			Flowable matchresult13 = null;
			switch (closureid){
				case 0:
			if((matchresult13 = MatchSingleAtom(args,env,globals)) != KStream.theEmptyStream ){
				result13 = ExecuteRule(env.adjoin((Frame)matchresult13),globals);
			}
	break;
			}
			if(matchresult13 == KStream.theEmptyStream ){
				if((exp == KeywordSymbols.m9658 )){
					result13 = KStream.theEmptyStream;
				}else if(exp is SymbolAtom ){
					result13 = exp;
				}else throw new OutOfTheLanguageException(exp);
			}
			return result13;
				}
		}
}
