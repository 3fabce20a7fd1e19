/*
 * Implements four rules as one closure, and the closure id set in the constructor picks which rule
 * runs. apply matches the argument list against that rule's shape by building a fresh frame of
 * bindings, adjoins the frame to the captured environment, then runs the rule body. It runs the
 * body at once, or later through call on a GenericInternalFunction when exp is
 * TyperSymbols.CallXOperator. Bodies chain tests by flatmapping ifinternalfunction objects, whose
 * numeric label pairs route back into ifmethod for each branch. The functor checks test the head
 * of a variable's value against a keyword and return only Globals.TRUE or Globals.FALSE.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.literals;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper {
	/// <summary>
	/// closureid selects the rule body: 0 compares TypePrio with a segment's head, 1 and 2 take a
	/// ResTypes list with an empty or non-empty segment, and 3 unwraps a one-item segment.
	/// </summary>
	[Serializable]
	public class RuleClosure5 : ClosureAtom { 
		/// <summary>
		/// Runs one branch of a conditional built with ifinternalfunction; each pair of labels
		/// passed together (for example 796 and 795) holds the two outcomes of a single test, and
		/// variables come from the environment adjoined when the rule was applied.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch(label) {
				// Branches of the IsNull test on FoundE from DefineAndForceAll: 795 returns FoundE
				// itself, 796 applies ResolveSameStrength to ResTypes and the remaining segment
				// RAtom.
				case 795: 
					result = env.lookupVariable(TyperSymbols.FoundE);
				break;
				case 796: 
					result = env.lookupVariable(TyperSymbols.ResolveSameStrength).apply((env.lookupVariable(TyperSymbols.ResTypes).crossCons(env.lookupVariable(TyperSymbols.RAtom).crossCons(Compound.nil))),null,globals);
				break;
				case 793: 
					// Second step of the cascade: the same keyword test as 791/792, now with
					// TypeKeyword, yielding EAtom through 790 or falling on to 789.
					result = ProveSecondFunctor(env, globals).flatmap(new ifinternalfunction(788, 787, this, env, globals)).flatmap(new ifinternalfunction(790, 789, this, env, globals));
				break;
				case 794: 
					result = env.lookupVariable(TyperSymbols.EAtom);
				break;
				case 791: 
					result = Globals.FALSE;
				break;
				case 792: 
					result = CheckHeadBindingTrue(env, globals);
				break;
				case 789: 
					// Third step, with InstanceKeyword; when it does not hold, label 785 takes
					// over.
					result = ProveFifthFunctor(env, globals).flatmap(new ifinternalfunction(784, 783, this, env, globals)).flatmap(new ifinternalfunction(786, 785, this, env, globals));
				break;
				case 790: 
					result = env.lookupVariable(TyperSymbols.EAtom);
				break;
				case 787: 
					result = Globals.FALSE;
				break;
				case 788: 
					result = CheckThirdHeadTrue(env, globals);
				break;
				case 785: 
					// Last keyword-free step: IsEqual compares TypePrio with EAtom; on one branch
					// 782 returns TypePrio, on the other 781 goes on.
					result = env.lookupVariable(TyperSymbols.IsEqual).apply((env.lookupVariable(TyperSymbols.TypePrio).crossCons(env.lookupVariable(TyperSymbols.EAtom).crossCons(Compound.nil))),null,globals).flatmap(new ifinternalfunction(782, 781, this, env, globals));
				break;
				case 786: 
					result = env.lookupVariable(TyperSymbols.EAtom);
				break;
				case 783: 
					result = Globals.FALSE;
				break;
				case 784: 
					result = CheckSixthHeadTrue(env, globals);
				break;
				case 781: 
					// The test value here is the constant TRUE, so the pair 780/779 acts as a
					// plain continuation into SeekElem over TypePrio and RAtom.
					result = Globals.TRUE.flatmap(new ifinternalfunction(780, 779, this, env, globals));
				break;
				case 782: 
					result = env.lookupVariable(TyperSymbols.TypePrio);
				break;
				case 779: 
					result = Globals.FALSE;
				break;
				case 780: 
					result = env.lookupVariable(TyperSymbols.SeekElem).apply((env.lookupVariable(TyperSymbols.TypePrio).crossCons(env.lookupVariable(TyperSymbols.RAtom).crossCons(Compound.nil))),null,globals);
				break;
			}
			return result;
		}
		/// <summary>
		/// Matches an argument list of exactly one element that is a SegmentAtom; for args ([x])
		/// the segment value (x) is passed on and AAtom ends up bound to x. Any other shape returns
		/// the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable BindSingleSegment(Compound exp,Environment env, Globals globals) {
			Frame cframe=PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil){
				if(exp.car is SegmentAtom){
					Flowable k=BindSingleItem((((SegmentAtom)exp.car).segmentValue()),cframe, env, globals);
					if(k==KStream.theEmptyStream) return KStream.theEmptyStream;
					cframe=(Frame)k;
				}else return KStream.theEmptyStream;
				return cframe;
			}else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Succeeds only when the segment holds exactly one item; the frame passed in is extended
		/// rather than replaced.
		/// </summary>
		public Flowable BindSingleItem(Compound exp,Frame cframe,Environment env, Globals globals) {
			if(exp!=Compound.nil && exp.cdr==Compound.nil){
				cframe=cframe.addBinding(new Binding(TyperSymbols.AAtom, exp.car));
				return cframe;
			}else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of rule 3: the result is just the unwrapped item.
		/// </summary>
		public Flowable LookupSingleItem(Environment env, Globals globals) {
			return (env.lookupVariable(TyperSymbols.AAtom));
		}
		/// <summary>
		/// Matches exactly two arguments: the first is bound to ResTypes and the second must be a
		/// SegmentAtom, which BindSegmentTail splits further.
		/// </summary>
		public Flowable BindPairSegment(Compound exp,Environment env, Globals globals) {
			Frame cframe=PairFrame.nil;
			if(exp!=Compound.nil){
				cframe=cframe.addBinding(new Binding(TyperSymbols.ResTypes, exp.car));
				exp=exp.cdr;
			}else return KStream.theEmptyStream;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) return BindSegmentTail((exp.car),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable BindSegmentTail(Sexp exp,Frame cframe,Environment env, Globals globals) {
			if(exp is SegmentAtom) return BindHeadSegment((((SegmentAtom)exp).segmentValue()),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Splits a non-empty segment into head and rest; for (t1 t2 t3) TypePrio becomes t1 and
		/// the rest (t2 t3) is handed on. An empty segment fails the match.
		/// </summary>
		public Flowable BindHeadSegment(Compound exp,Frame cframe,Environment env, Globals globals) {
			if(exp!=Compound.nil){
				cframe=cframe.addBinding(new Binding(TyperSymbols.TypePrio, exp.car));
				exp=exp.cdr;
			}else return KStream.theEmptyStream;
			return BindRestSegment(exp,exp,cframe, env, globals);
		}
		/// <summary>
		/// Wraps the remaining elements in a new SegmentAtom bound to RAtom; for a one-element
		/// segment the rest is Compound.nil, so RAtom wraps nil.
		/// </summary>
		public Flowable BindRestSegment(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.RAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// Body of rule 2: defines FoundE as SeekElem applied to TypePrio and ResTypes and calls
		/// forceAllSolutions on what defineVariable returns before IsNull reads FoundE; the IsNull
		/// result then selects branch 796 or 795 in ifmethod.
		/// </summary>
		public Flowable DefineAndForceAll(Environment env, Globals globals) {
			((env.defineVariable(TyperSymbols.FoundE,env.lookupVariable(TyperSymbols.SeekElem).apply((env.lookupVariable(TyperSymbols.TypePrio).crossCons(env.lookupVariable(TyperSymbols.ResTypes).crossCons(Compound.nil))),null,globals)))).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.IsNull).apply((env.lookupVariable(TyperSymbols.FoundE)).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(796, 795, this, env, globals));
			}
		/// <summary>
		/// Matches exactly two arguments where the second is an empty SegmentAtom; only ResTypes is
		/// bound, since the empty segment carries nothing.
		/// </summary>
		public Flowable BindPairWithEmpty(Compound exp,Environment env, Globals globals) {
			Frame cframe=PairFrame.nil;
			if(exp.Length()==2){
				cframe=cframe.addBinding(new Binding(TyperSymbols.ResTypes, exp.car));
				exp=exp.cdr;
				if(exp.car is SegmentAtom && ((SegmentAtom)(exp.car)).isEmpty())
				{
					exp=exp.cdr;
					return cframe;
				}else return KStream.theEmptyStream;
			}else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of rule 1: applies SegmentFirst to the whole ResTypes list.
		/// </summary>
		public Flowable ApplyFrameLookup(Environment env, Globals globals) {
			return env.lookupVariable(TyperSymbols.SegmentFirst).apply((env.lookupVariable(TyperSymbols.ResTypes)).crossCons(Compound.nil),null,globals);
		}
		/// <summary>
		/// Same split as BindPairSegment but for rule 0: the first argument goes to TypePrio and
		/// the head of the segment to EAtom.
		/// </summary>
		public Flowable BindHeadAndSingle(Compound exp,Environment env, Globals globals) {
			Frame cframe=PairFrame.nil;
			if(exp!=Compound.nil){
				cframe=cframe.addBinding(new Binding(TyperSymbols.TypePrio, exp.car));
				exp=exp.cdr;
			}else return KStream.theEmptyStream;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) return BindSingleSegmentItem((exp.car),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable BindSingleSegmentItem(Sexp exp,Frame cframe,Environment env, Globals globals) {
			if(exp is SegmentAtom) return BindFunctorHead((((SegmentAtom)exp).segmentValue()),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Like BindHeadSegment, but the head is bound to EAtom; for segment (e r1) EAtom is e and
		/// RAtom wraps (r1).
		/// </summary>
		public Flowable BindFunctorHead(Compound exp,Frame cframe,Environment env, Globals globals) {
			if(exp!=Compound.nil){
				cframe=cframe.addBinding(new Binding(TyperSymbols.EAtom, exp.car));
				exp=exp.cdr;
			}else return KStream.theEmptyStream;
			return BindFunctorRest(exp,exp,cframe, env, globals);
		}
		public Flowable BindFunctorRest(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.RAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// Body of rule 0, a cascade: if the heads of both TypePrio and EAtom are ClassKeyword
		/// functors, TypeKeyword functors or InstanceKeyword functors, EAtom is the result;
		/// otherwise TypePrio is compared with EAtom, and failing that SeekElem searches RAtom.
		/// </summary>
		public Flowable ProveChainedAlternatives(Environment env, Globals globals) {
			return ProveHeadPresence(env, globals).flatmap(new ifinternalfunction(792, 791, this, env, globals)).flatmap(new ifinternalfunction(794, 793, this, env, globals));
		}
		/// <summary>
		/// Tests the head of TypePrio's value; the frame built by a successful match is dropped and
		/// only TRUE or FALSE is returned.
		/// </summary>
		public Flowable ProveHeadPresence(Environment env, Globals globals) {
			Sexp exp=((env.lookupVariable(TyperSymbols.TypePrio).getHead()));Flowable result=null;
			Frame cframe=PairFrame.nil;
			if((result=MatchFunctorHead((exp),(cframe),env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
			cframe=PairFrame.nil;
			return Globals.FALSE;
		}
		/// <summary>
		/// WfeHelper.wfeFunctorCheckExpression returns null when exp0 is not a functor with the
		/// given keyword; otherwise its cdr, the functor's arguments, is matched.
		/// </summary>
		public Flowable MatchFunctorHead(Sexp exp0,Frame cframe,Environment env, Globals globals) {Sexp exp;
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp0,TyperSymbols.ClassKeyword))!=null) return MatchFunctorArgs((((Compound)exp).cdr),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFunctorArgs(Compound exp,Frame cframe,Environment env, Globals globals) {
			return BindFunctorArgsSegment(exp,exp,cframe, env, globals);
		}
		/// <summary>
		/// Binds all functor arguments as one segment to SAtom; the match accepts any number of
		/// arguments, including none.
		/// </summary>
		public Flowable BindFunctorArgsSegment(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.SAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// Same ClassKeyword test as ProveHeadPresence, applied to the head of EAtom instead of
		/// TypePrio.
		/// </summary>
		public Flowable CheckHeadBindingTrue(Environment env, Globals globals) {
			Sexp exp=((env.lookupVariable(TyperSymbols.EAtom).getHead()));Flowable result=null;
			Frame cframe=PairFrame.nil;
			if((result=MatchSecondFunctor((exp),(cframe),env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
			cframe=PairFrame.nil;
			return Globals.FALSE;
		}
		public Flowable MatchSecondFunctor(Sexp exp0,Frame cframe,Environment env, Globals globals) {Sexp exp;
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp0,TyperSymbols.ClassKeyword))!=null) return MatchSecondFunctorArgs((((Compound)exp).cdr),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchSecondFunctorArgs(Compound exp,Frame cframe,Environment env, Globals globals) {
			return BindSecondFunctorSegment(exp,exp,cframe, env, globals);
		}
		public Flowable BindSecondFunctorSegment(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.SAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// TypeKeyword test on TypePrio's head, used by label 793.
		/// </summary>
		public Flowable ProveSecondFunctor(Environment env, Globals globals) {
			Sexp exp=((env.lookupVariable(TyperSymbols.TypePrio).getHead()));Flowable result=null;
			Frame cframe=PairFrame.nil;
			if((result=MatchThirdFunctor((exp),(cframe),env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
			cframe=PairFrame.nil;
			return Globals.FALSE;
		}
		public Flowable MatchThirdFunctor(Sexp exp0,Frame cframe,Environment env, Globals globals) {Sexp exp;
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp0,TyperSymbols.TypeKeyword))!=null) return MatchThirdFunctorArgs((((Compound)exp).cdr),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchThirdFunctorArgs(Compound exp,Frame cframe,Environment env, Globals globals) {
			return BindThirdFunctorArgs(exp,exp,cframe, env, globals);
		}
		public Flowable BindThirdFunctorArgs(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.SAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// TypeKeyword test on EAtom's head, used by label 788.
		/// </summary>
		public Flowable CheckThirdHeadTrue(Environment env, Globals globals) {
			Sexp exp=((env.lookupVariable(TyperSymbols.EAtom).getHead()));Flowable result=null;
			Frame cframe=PairFrame.nil;
			if((result=MatchFourthFunctor((exp),(cframe),env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
			cframe=PairFrame.nil;
			return Globals.FALSE;
		}
		public Flowable MatchFourthFunctor(Sexp exp0,Frame cframe,Environment env, Globals globals) {Sexp exp;
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp0,TyperSymbols.TypeKeyword))!=null) return MatchFourthFunctorArgs((((Compound)exp).cdr),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFourthFunctorArgs(Compound exp,Frame cframe,Environment env, Globals globals) {
			return BindFourthFunctorArgs(exp,exp,cframe, env, globals);
		}
		public Flowable BindFourthFunctorArgs(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.SAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// InstanceKeyword test on TypePrio's head; its arguments go to IAtom rather than SAtom.
		/// </summary>
		public Flowable ProveFifthFunctor(Environment env, Globals globals) {
			Sexp exp=((env.lookupVariable(TyperSymbols.TypePrio).getHead()));Flowable result=null;
			Frame cframe=PairFrame.nil;
			if((result=MatchFifthFunctor((exp),(cframe),env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
			cframe=PairFrame.nil;
			return Globals.FALSE;
		}
		public Flowable MatchFifthFunctor(Sexp exp0,Frame cframe,Environment env, Globals globals) {Sexp exp;
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp0,TyperSymbols.InstanceKeyword))!=null) return MatchFifthFunctorArgs((((Compound)exp).cdr),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFifthFunctorArgs(Compound exp,Frame cframe,Environment env, Globals globals) {
			return BindFifthFunctorArgs(exp,exp,cframe, env, globals);
		}
		public Flowable BindFifthFunctorArgs(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.IAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}
		/// <summary>
		/// InstanceKeyword test on EAtom's head, used by label 784.
		/// </summary>
		public Flowable CheckSixthHeadTrue(Environment env, Globals globals) {
			Sexp exp=((env.lookupVariable(TyperSymbols.EAtom).getHead()));Flowable result=null;
			Frame cframe=PairFrame.nil;
			if((result=MatchSixthFunctor((exp),(cframe),env,globals))!=KStream.theEmptyStream) return Globals.TRUE;
			cframe=PairFrame.nil;
			return Globals.FALSE;
		}
		public Flowable MatchSixthFunctor(Sexp exp0,Frame cframe,Environment env, Globals globals) {Sexp exp;
			if((exp=WfeHelper.wfeFunctorCheckExpression(exp0,TyperSymbols.InstanceKeyword))!=null) return MatchSixthFunctorArgs((((Compound)exp).cdr),cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchSixthFunctorArgs(Compound exp,Frame cframe,Environment env, Globals globals) {
			return BindSixthFunctorArgs(exp,exp,cframe, env, globals);
		}
		public Flowable BindSixthFunctorArgs(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals) {
			cframe=cframe.addBinding(new Binding(TyperSymbols.IAtom, (new SegmentAtom((Compound)exp,Compound.nil))));
			return cframe;
		}

		/// <summary>
		/// Deferred entry reached through GenericInternalFunction from apply; label 0 runs rule 0's
		/// body and label 1 rule 2's, with state[0] holding the Globals captured at apply time.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg) {
			Flowable result=null;
			switch(label) {
				case 0: 
					// The matched frame is the head of arg; it is adjoined to the closure's
					// environment and kept in the shared InternalFunction.addjoinresult field
					// before the body reads it.
					InternalFunction.addjoinresult=env.adjoin(((Frame)(arg.getHead())));
					result = ProveChainedAlternatives(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
				case 1: 
					InternalFunction.addjoinresult=env.adjoin(((Frame)(arg.getHead())));
					result = DefineAndForceAll(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
			return result;
		}
		/// <summary>
		/// Set once by the constructor; apply switches on it.
		/// </summary>
		private int closureid=0;
		public RuleClosure5(int cid, Environment env, Globals globals) :
			base(env){
			closureid=cid;
		}
		/// <summary>
		/// Matches args for the selected rule; a successful match yields a frame whose head is
		/// adjoined to env before the body runs.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable ret=null;
			Flowable extraVar=null;
			// Rule 3 has no deferred form and always evaluates at once.
			switch(closureid) {case 3:extraVar=BindSingleSegment(args,env,globals);if(extraVar!=KStream.theEmptyStream) ret=LookupSingleItem(env.adjoin((Frame)extraVar.getHead()),globals);break;
				// With exp equal to CallXOperator the body is not run here; the frame stream is
				// flatmapped so call(1, ...) runs DefineAndForceAll for it.
				case 2:extraVar=BindPairSegment(args,env,globals);if(extraVar!=KStream.theEmptyStream) {if(exp!=TyperSymbols.CallXOperator)ret=DefineAndForceAll(env.adjoin((Frame)extraVar.getHead()),globals);else ret=extraVar.flatmap(new GenericInternalFunction(this,1,new Object[]{globals}));}break;
				// Rule 1 also always evaluates at once, through ApplyFrameLookup.
				case 1:extraVar=BindPairWithEmpty(args,env,globals);if(extraVar!=KStream.theEmptyStream) ret=ApplyFrameLookup(env.adjoin((Frame)extraVar.getHead()),globals);break;
				// Same deferred/immediate choice as rule 2, using call label 0.
				case 0:extraVar=BindHeadAndSingle(args,env,globals);if(extraVar!=KStream.theEmptyStream) {if(exp!=TyperSymbols.CallXOperator)ret=ProveChainedAlternatives(env.adjoin((Frame)extraVar.getHead()),globals);else ret=extraVar.flatmap(new GenericInternalFunction(this,0,new Object[]{globals}));}break;
			}
			// On a failed match the result depends on exp: the empty stream for CallXOperator, exp
			// itself when it is a SymbolAtom, and OutOfTheLanguageException for anything else.
			if(extraVar==KStream.theEmptyStream)
				if(exp==TyperSymbols.CallXOperator)
					ret=KStream.theEmptyStream;
				else if (exp is SymbolAtom) ret = exp;
				else throw new OutOfTheLanguageException(exp);
			return ret;
		}
	}
}
