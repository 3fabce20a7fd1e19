/*
 * Implements a pattern-matching macro closure with four numbered clauses, selected by the id given
 * to the constructor, each with its own matcher and expansion. apply runs the selected
 * MatchClosureN on the argument list. A successful match yields a Frame of pattern-variable
 * bindings. That frame is adjoined to the closure's environment, and EvaluateClosureN builds the
 * result from the bound values. Lazy steps are resumed through call and ifmethod by integer label:
 * GenericPromise resumes prefix scanning, GenericInternalFunction continues a match or evaluation,
 * and ifinternalfunction continues clause 1's branching. Each label must stay in step with the
 * number passed where the callback object is created.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq {
	using System;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.matcher;
	 [Serializable] public class PatternMacroClosure : ClosureAtom {
		 /// <summary>
		 /// Continuations for clause 1's branching, where each ifinternalfunction is built with a
		 /// pair of labels dispatched here. 2424 and 2423 come from EvaluateClosure1, and 2422 and
		 /// 2421 come from label 2423.
		 /// </summary>
		 public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable cv = null;
			switch(label) {
			case 2423:
				// Applies m38008 to the one-element list holding m38118, then continues with label
				// 2422 or 2421.
				cv = env.lookupVariable(Symbols.m38008).apply(env.lookupVariable(Symbols.m38118).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(2422,2421,(Ifable)this,env,globals));
				break;
			case 2424:
				// Yields the value bound to m37706 unchanged.
				cv = (Flowable)env.lookupVariable(Symbols.m37706);
				break;
			case 2421:
				// Falls through to the segment-pair expansion, which may throw when z138119 and
				// m38118 are not a pair of non-empty segments.
				cv = (Flowable)EvaluateClosure1Pair(env,globals);
				break;
			case 2422:
				// Builds a two-element list: first m37988 applied to (m37706, m37998(m37964())),
				// then the value of z138119. m37988 is applied to that list.
				cv = (Flowable)env.lookupVariable(Symbols.m37988).apply(env.lookupVariable(Symbols.m37988).apply(env.lookupVariable(Symbols.m37706).crossCons(env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m37964).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.z138119).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
				break;
			}
			return cv;
		}
		 /// <summary>
		 /// Clause 3 matches exactly two elements: the first is bound to m38144, and the second
		 /// must pass the m37964 functor check. An empty list or any other length yields the empty
		 /// stream.
		 /// </summary>
		 public Flowable MatchClosure3(Compound exp,Environment env,Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp!=Compound.nil) {
				cframe=cframe.addBinding(new Binding(Symbols.m38144,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else return KStream.theEmptyStream;
			// Requires exactly one element after the first one.
			if (exp!=Compound.nil&&exp.cdr==Compound.nil)
				return MatchClosure3Functor(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// WfeHelper returns null on a failed check; on success its result is treated as a
		 /// Compound whose cdr holds the operands.
		 /// </summary>
		 public Flowable MatchClosure3Functor(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)Symbols.m37964))!=null)
				return MatchClosure3Operands(((Compound)exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 public Flowable MatchClosure3Operands(Compound exp,Frame cframe,Environment env,Globals globals) {
			return BindClosure3Operands(exp,exp,cframe,env,globals);
		}
		 /// <summary>
		 /// Binds every operand, possibly none, as one segment running to the end of the list, so
		 /// this step cannot fail.
		 /// </summary>
		 public Flowable BindClosure3Operands(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			cframe=cframe.addBinding(new Binding(Symbols.m37904,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			return cframe;
		}
		 public Flowable EvaluateClosure3(Environment env,Globals globals) {
			// Rebuilds a call by applying m37964 to the spliced operand segment, then passes the
			// list (that call, m38144) to m38140.
			return env.lookupVariable(Symbols.m38140).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.m37904).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.m38144).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
		}
		 /// <summary>
		 /// Clause 2 matches any leading segment z138119, then an element bound to m37966, then a
		 /// final element that passes the m37964 functor check. The check's operands are bound to
		 /// m38124.
		 /// </summary>
		 public Flowable MatchClosure2(Compound exp,Environment env,Globals globals) {
			Frame cframe = PairFrame.nil;
			return MatchClosure2Prefix(exp,exp,cframe,env,globals);
		}
		 /// <summary>
		 /// Tries each split point from the front. origin is bound before the loop and is moved by
		 /// setEnd as exp advances, so at a match the z138119 segment covers exactly the elements
		 /// skipped. For example, with (a b c d) the scan fails at (a b c d) and (b c d), then
		 /// tries (c d): m37966 is c, z138119 is (a b), and d must pass the functor check.
		 /// </summary>
		 public Flowable MatchClosure2Prefix(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			Frame oFrame = cframe;
			Flowable result = null;
			SegmentAtom origin = new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Binding(Symbols.z138119,(Flowable)origin));
			// On the first match, the remaining split points are not tried now. They are
			// interleaved lazily through a promise with label 4, which restarts at exp.cdr using
			// the untouched frame oFrame.
			for(;exp!=Compound.nil;exp=exp.cdr,origin.setEnd(exp))
				if ((result=MatchClosure2Item(exp,cframe,env,globals))!=KStream.theEmptyStream)
					return result.interleave(new GenericPromise(this,4,exp,iseg,oFrame,env,globals));
				
			// Reached with exp equal to nil when no split point matched, so the item match returns
			// the empty stream.
			return MatchClosure2Item(exp,cframe,env,globals);
		}
		 /// <summary>
		 /// Needs exactly two elements left: one for m37966 and one for the functor expression.
		 /// </summary>
		 public Flowable MatchClosure2Item(Compound exp,Frame cframe,Environment env,Globals globals) {
			if (exp!=Compound.nil) {
				cframe=cframe.addBinding(new Binding(Symbols.m37966,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else return KStream.theEmptyStream;
			if (exp!=Compound.nil&&exp.cdr==Compound.nil)
				return MatchClosure2Functor(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 public Flowable MatchClosure2Functor(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)Symbols.m37964))!=null)
				return MatchClosure2Operands(((Compound)exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 public Flowable MatchClosure2Operands(Compound exp,Frame cframe,Environment env,Globals globals) {
			return BindClosure2Operands(exp,exp,cframe,env,globals);
		}
		 /// <summary>
		 /// Binds the whole operand list as segment m38124, so an operand list of any length
		 /// matches.
		 /// </summary>
		 public Flowable BindClosure2Operands(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			cframe=cframe.addBinding(new Binding(Symbols.m38124,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			return cframe;
		}
		 public Flowable EvaluateClosure2(Environment env,Globals globals) {
			// Applies m38102 to (m37998(), z138119, m38124) and appends the value of m37966 as a
			// final element. m38122 is applied to that list.
			return env.lookupVariable(Symbols.m38122).apply(env.lookupVariable(Symbols.m38102).apply(env.lookupVariable(Symbols.m37998).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.z138119).crossCons(env.lookupVariable(Symbols.m38124).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossAppend(env.lookupVariable(Symbols.m37966).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
		}
		 /// <summary>
		 /// Clause 1 binds exactly three arguments in order to m37706, z138119 and m38118. Any
		 /// other length fails. This clause has no filtering of the pattern variables.
		 /// </summary>
		 public Flowable MatchClosure1(Compound exp,Environment env,Globals globals) {
			Frame Nlambda=PairFrame.nil;
			if (exp.Length()==3) {
				Nlambda=Nlambda.addBinding(new Binding(Symbols.m37706,(Flowable)exp.car));
				exp=exp.cdr;
				Nlambda=Nlambda.addBinding(new Binding(Symbols.z138119,(Flowable)exp.car));
				exp=exp.cdr;
				Nlambda=Nlambda.addBinding(new Binding(Symbols.m38118,(Flowable)exp.car));
				exp=exp.cdr;
				return Nlambda;
			}
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// Tests m38008 on the one-element list holding z138119, then continues with label 2424 or
		 /// 2423 in ifmethod.
		 /// </summary>
		 public Flowable EvaluateClosure1(Environment env,Globals globals) {
			return env.lookupVariable(Symbols.m38008).apply(env.lookupVariable(Symbols.z138119).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap((InternalFunction)new ifinternalfunction(2424,2423,(Ifable)this,env,globals));
		}
		 public Flowable EvaluateClosure1Pair(Environment env,Globals globals) {
			// Pairs m38118 with z138119. If either value is a multi-valued stream, ht may hold
			// several candidate pairs, not just one.
			Flowable ht = env.lookupVariable(Symbols.m38118).crossCons(env.lookupVariable(Symbols.z138119).crossCons((Flowable)Compound.nil));
			Flowable def = MatchClosure1Pair((Compound)ht.getHead(),env,globals);
			// Only the first candidate is checked here. A failed match throws instead of returning
			// an empty result.
			if(KStream.theEmptyStream==def)throw new OutOfTheLanguageException(ResourceStrings.z138007);
			// A single candidate is expanded directly. Otherwise each candidate is re-matched and
			// expanded through label 3.
			if (ht.isSingletonStream())
				return EvaluateClosure1Bound(env.adjoin((Frame)def.getHead()),globals);
			else
				return ht.flatmap((InternalFunction)new GenericInternalFunction(this,3,env,globals));
		}
		 /// <summary>
		 /// Combines the first segment's head m38110 and tail z138109 with the second segment's
		 /// head z138115 and tail m38114. The heads go into m37964 and m37998, the tails are each
		 /// passed through m37998, and the three parts are handed to m38102.
		 /// </summary>
		 public Flowable EvaluateClosure1Bound(Environment env,Globals globals) {
			Flowable result = null;
			result = env.lookupVariable(Symbols.m38102).apply(env.lookupVariable(Symbols.m37988).apply(env.lookupVariable(Symbols.m37706).crossCons(env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.m38110).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.z138115).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38114).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.z138109).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil))),(Flowable)null,globals);
			return result;
		}
		 /// <summary>
		 /// Matches a list whose first element is a non-empty SegmentAtom. Each frame from the
		 /// first segment is passed with exp.cdr to label 2, which matches the rest against the
		 /// second segment.
		 /// </summary>
		 public Flowable MatchClosure1Pair(Compound exp,Environment env,Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp!=Compound.nil) {
				Flowable h = MatchClosure1FirstSegment(exp.car,cframe,env,globals);
				return h.flatmap((InternalFunction)new GenericInternalFunction(this,2,exp.cdr,env,globals));
			}
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// The rest must be exactly one more element; a longer or empty rest fails.
		 /// </summary>
		 public Flowable MatchClosure1PairRest(Compound exp,Frame cframe,Environment env,Globals globals) {
			if (exp!=Compound.nil&&exp.cdr==Compound.nil)
				return MatchClosure1SecondSegment(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// Any non-segment value fails the match; otherwise the segment's elements are matched.
		 /// </summary>
		 public Flowable MatchClosure1SecondSegment(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if (exp is SegmentAtom)
				return MatchClosure1SecondHead(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// An empty second segment fails. Otherwise its head is bound to z138115 and the
		 /// remainder, possibly empty, is bound to m38114.
		 /// </summary>
		 public Flowable MatchClosure1SecondHead(Compound exp,Frame cframe,Environment env,Globals globals) {
			if (exp!=Compound.nil) {
				cframe=cframe.addBinding(new Binding(Symbols.z138115,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else return KStream.theEmptyStream;
			return BindClosure1SecondTail(exp,exp,cframe,env,globals);
		}
		 public Flowable BindClosure1SecondTail(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			cframe=cframe.addBinding(new Binding(Symbols.m38114,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			return cframe;
		}
		 public Flowable MatchClosure1FirstSegment(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if (exp is SegmentAtom)
				return MatchClosure1FirstHead(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// An empty first segment fails. Otherwise its head is bound to m38110 and the remainder
		 /// is bound to z138109.
		 /// </summary>
		 public Flowable MatchClosure1FirstHead(Compound exp,Frame cframe,Environment env,Globals globals) {
			if (exp!=Compound.nil) {
				cframe=cframe.addBinding(new Binding(Symbols.m38110,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else return KStream.theEmptyStream;
			return BindClosure1FirstTail(exp,exp,cframe,env,globals);
		}
		 public Flowable BindClosure1FirstTail(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			cframe=cframe.addBinding(new Binding(Symbols.z138109,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			return cframe;
		}
		 /// <summary>
		 /// Clause 0 binds the first element to m37966, then scans the rest for a prefix z138085
		 /// ending just before a final functor expression. For example, (p q r (x u v)) gives
		 /// m37966 = p and z138085 = (q r), and the last element is then checked.
		 /// </summary>
		 public Flowable MatchClosure0(Compound exp,Environment env,Globals globals) {
			Frame Nlambda=PairFrame.nil;
			if (exp!=Compound.nil) {
				Nlambda=Nlambda.addBinding(new Binding(Symbols.m37966,(Flowable)exp.car));
				exp=exp.cdr;
			}
			else return KStream.theEmptyStream;
			return MatchClosure0Prefix(exp,exp,Nlambda,env,globals);
		}
		 /// <summary>
		 /// Uses the same lazy split scan as MatchClosure2Prefix, but binds the prefix segment to
		 /// z138085 and resumes through promise label 0.
		 /// </summary>
		 public Flowable MatchClosure0Prefix(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			Frame oFrame = cframe;
			Flowable result = null;
			SegmentAtom origin = new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Binding(Symbols.z138085,(Flowable)origin));
			for(;exp!=Compound.nil;exp=exp.cdr,origin.setEnd(exp))
				if ((result=MatchClosure0Item(exp,cframe,env,globals))!=KStream.theEmptyStream)
					return result.interleave(new GenericPromise(this,0,exp,iseg,oFrame,env,globals));
				
			return MatchClosure0Item(exp,cframe,env,globals);
		}
		 /// <summary>
		 /// Only a single remaining element can be the functor expression, so only the last split
		 /// point can match.
		 /// </summary>
		 public Flowable MatchClosure0Item(Compound exp,Frame cframe,Environment env,Globals globals) {
			if (exp!=Compound.nil&&exp.cdr==Compound.nil)
				return MatchClosure0Functor(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 public Flowable MatchClosure0Functor(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)Symbols.m37964))!=null)
				return MatchClosure0Operands(((Compound)exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		 /// <summary>
		 /// The functor expression must have exactly two operands. Each must satisfy
		 /// AMHelper.isType for m37972 and is bound to z137965 and z137967 in order; if either
		 /// check fails, the match fails.
		 /// </summary>
		 public Flowable MatchClosure0Operands(Compound exp,Frame cframe,Environment env,Globals globals) {
			if (exp.Length()==2) {
				if (AMHelper.isType(Symbols.m37972,exp.car,env,globals)) {
					cframe=cframe.addBinding(new Binding(Symbols.z137965,(Flowable)exp.car));
				} else
				return KStream.theEmptyStream;
				exp=exp.cdr;
				if (AMHelper.isType(Symbols.m37972,exp.car,env,globals)) {
					cframe=cframe.addBinding(new Binding(Symbols.z137967,(Flowable)exp.car));
				} else
				return KStream.theEmptyStream;
				exp=exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		 public Flowable EvaluateClosure0(Environment env,Globals globals) {
			// Builds the list (m37964 on z137965, m37966, m37964 on z137967, then the elements of
			// prefix z138085) and applies z138083 to it.
			return env.lookupVariable(Symbols.z138083).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137965).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.m37966).crossCons(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z137967).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(Symbols.z138085).crossAppend((Flowable)Compound.nil)))),(Flowable)null,globals);
		}
		/// <summary>
		/// Dispatches resumed work by the label stored in GenericPromise or
		/// GenericInternalFunction. The layout of state depends on how that object was constructed,
		/// so indexes differ per label.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
				Flowable result = null;
				switch(label) {
					case 0:
						// Labels 0 and 4 resume a prefix scan one element past the split that
						// already matched, using the saved start and original frame.
						result = MatchClosure0Prefix(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]),((Environment)state[3]),((Globals)state[4]));
					break;
					case 1:
						// Labels 1, 5 and 6 receive a match result as arg and adjoin its head
						// frame to this closure's own env. state holds only globals. The adjoined
						// environment goes through the static InternalFunction.addjoinresult field
						// before use.
						InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
						result = EvaluateClosure0(InternalFunction.addjoinresult,(Globals)state[0]);		
					break;
					case 2:
						// arg is a frame produced by the first-segment match, and the rest of the
						// pair is matched on top of it.
						result = MatchClosure1PairRest(((Compound)state[0]),((Frame)arg),((Environment)state[1]),((Globals)state[2]));
					break;
					case 3:
						// Re-matches one candidate pair and expands it. Unlike
						// EvaluateClosure1Pair, this path does not test for an empty match before
						// calling getHead.
						result = EvaluateClosure1Bound(((Environment)state[0]).adjoin((Frame)MatchClosure1Pair((Compound)arg,((Environment)state[0]),((Globals)state[1])).getHead()),((Globals)state[1]));
					break;
					case 4:
						result = MatchClosure2Prefix(((Compound)state[0]).cdr, ((Compound)state[1]), ((Frame)state[2]),((Environment)state[3]),((Globals)state[4]));
					break;
					case 5:
						InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
						result = EvaluateClosure2(InternalFunction.addjoinresult,(Globals)state[0]);		
					break;
					case 6:
						InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
						result = EvaluateClosure3(InternalFunction.addjoinresult,(Globals)state[0]);		
					break;
				}
				return result;
			}
		 /// <summary>
		 /// Selects which clause apply runs. Ids other than 0 to 3 match nothing, and apply then
		 /// returns null.
		 /// </summary>
		 private int closureid = 0;
		/// <summary>
		/// The environment and globals arguments go to the base class or are not stored here. Only
		/// the clause id is kept.
		/// </summary>
		public PatternMacroClosure(int cid, Environment env, Globals globals) :base(env) {
			this.closureid = cid;
		}
		 /// <summary>
		 /// When the caller passes the symbol m37726 as exp, every match is expanded lazily through
		 /// flatmap. Any other exp expands only the first matching frame. Clause 1 always expands
		 /// only the first frame.
		 /// </summary>
		 public override Flowable apply(Compound args,Flowable exp,Globals globals) {
			Flowable result = null;
			Flowable ht = null;
			switch(closureid) {
			case 3:
				ht = MatchClosure3(args, env, globals);
				// The else belongs to the inner if, so flatmap runs only when there is a match and
				// exp is m37726.
				if (ht!=KStream.theEmptyStream)
					if(exp!=Symbols.m37726)
					result = EvaluateClosure3(env.adjoin((Frame)ht.getHead()),globals);
				else result = ht.flatmap((InternalFunction)new GenericInternalFunction(this,6,globals));
			break;
			case 2:
				ht = MatchClosure2(args, env, globals);
				if (ht!=KStream.theEmptyStream)
					if(exp!=Symbols.m37726)
					result = EvaluateClosure2(env.adjoin((Frame)ht.getHead()),globals);
				else result = ht.flatmap((InternalFunction)new GenericInternalFunction(this,5,globals));
			break;
			case 1:
				ht = MatchClosure1(args, env, globals);
				if (ht!=KStream.theEmptyStream)
					result = EvaluateClosure1(env.adjoin((Frame)ht.getHead()),globals);
			break;
			case 0:
				ht = MatchClosure0(args, env, globals);
				if (ht!=KStream.theEmptyStream)
					if(exp!=Symbols.m37726)
					result = EvaluateClosure0(env.adjoin((Frame)ht.getHead()),globals);
				else result = ht.flatmap((InternalFunction)new GenericInternalFunction(this,1,globals));
			break;
			}
			// On no match, m37726 yields the empty stream and a symbol is returned as-is. Any
			// other value throws OutOfTheLanguageException carrying exp.
			if (ht==KStream.theEmptyStream)
				if (exp==Symbols.m37726)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	} }
