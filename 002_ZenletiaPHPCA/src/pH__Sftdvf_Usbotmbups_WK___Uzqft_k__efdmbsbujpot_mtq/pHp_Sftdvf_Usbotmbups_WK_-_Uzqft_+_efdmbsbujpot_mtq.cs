/*
 * Turns matched expression lists into segments and installs rule closures in an evaluation
 * environment. Each type constructor's match binds the whole argument list as a SegmentAtom under
 * one name (Implements or Content). Its execbody then maps a closure over that segment and defines
 * Transform, ToType and, for PatternTypeConstructor, TempPatchContract. RuleClosure and
 * SingleTermMatcher choose a rule by an integer id. Each rule matches the argument list into a
 * Frame and evaluates its body in the closure's environment adjoined with that frame. When
 * matching fails, a CallXOperator exp yields the empty stream, a SymbolAtom exp is returned
 * unchanged, and any other exp throws OutOfTheLanguageException.
 */
using System;




using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot_mtq {
	[Serializable]
	public class SegmentTypeConstructor : TypeConstructor {
		/// <summary>
		/// The constructor also registers the instance under VjImplements, so after this call it is
		/// reachable under both that name and functor.
		/// </summary>
		public static Flowable Register(SymbolAtom functor, Environment env, Globals globals) { return env.defineVariable(functor, new SegmentTypeConstructor(env, globals)); }
		public override void execbody(Environment env, Globals globals) {
			// forceAllSolutions drives the lazy MapSegment stream for its side effects before
			// Transform and ToType are defined.
			env.lookupVariable(SymbolConstants.MapSegment).apply(new PatternMatchAtom(0, env, globals).crossCons(env.lookupVariable(SymbolConstants.Implements).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			env.defineVariable(SymbolConstants.Transform, new PatternMatchAtom(1, env, globals));
			env.defineVariable(SymbolConstants.ToType, new PatternMatchAtom(2, env, globals));
		}
		/// <summary>
		/// Matching never fails: any list, including the empty one, yields a single-binding frame.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil; return BindSegment(exp, exp, cframe, env, globals); }
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// The list is wrapped whole with a nil tail, so its elements are not checked here.
			cframe = cframe.addBinding(new Binding(SymbolConstants.Implements, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		public SegmentTypeConstructor(Environment e, Globals g) : base(SymbolConstants.ImplementsSymbol) {
			env = e; globals = g;
			type = SymbolConstants.VjImplements;
			e.defineVariable(SymbolConstants.VjImplements, this);
		}
	}


	[Serializable]
	public class SingleTermMatcher : ClosureAtom {
		/// <summary>
		/// Succeeds only for a one-element list whose element AMHelper.isType accepts as Scope; for
		/// example, (s) binds ScopeTag to s, while () or (s t) give the empty stream.
		/// </summary>
		public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				if (AMHelper.isType(SymbolConstants.Scope, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(SymbolConstants.ScopeTag, exp.car));
				else return KStream.theEmptyStream;
				return cframe;
			} else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Runs in the environment that apply adjoins with the ScopeTag frame, and calls whatever
		/// EmptyKeyword is bound to with no arguments.
		/// </summary>
		public Flowable ApplyToEmptyArgs(Environment env, Globals globals) { return env.lookupVariable(SymbolConstants.EmptyKeyword).apply(Compound.nil, null, globals); }
		/// <summary>
		/// Only id 0 has a case in apply; any other id falls through the switch, leaves bframe null
		/// and returns null.
		/// </summary>
		int closureid = 0;
		public SingleTermMatcher(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			var bframe = (Flowable)null;
			switch (closureid) {
				case 0: {
						bframe = MatchSingleSymbol(args, env, globals);
						// getHead takes the first frame of the match stream, and adjoin layers its
						// bindings over the closure's captured env.
						if (bframe != KStream.theEmptyStream) result = ApplyToEmptyArgs(env.adjoin((Frame)bframe.getHead()), globals);
					}
					break;
			}
			// Reached only when the rule's pattern did not match, so exp decides between the empty
			// stream, passing the symbol through, or an error.
			if (bframe == KStream.theEmptyStream) {
				if (exp == SymbolConstants.CallXOperator) result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
	}


	[Serializable]
	public class RuleClosure : ClosureAtom {
		/// <summary>
		/// Binds TailTag to the sole argument; zero or several arguments fail with the empty
		/// stream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.TailTag, exp.car));
				return cframe;
			} else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Order matters: CompleteDotnetName and Result are defined first, and Result starts as
		/// Segment applied to no arguments. Closure 4 is then created over this environment and
		/// mapped across Content, and its StepLoop updates those two names. Only after
		/// forceAllSolutions finishes does ExtendsDecl receive Result's elements, appended onto
		/// nil.
		/// </summary>
		public Flowable BuildLoopExpansion(Environment env, Globals globals) {
			env.defineVariable(SymbolConstants.CompleteDotnetName, LiteralAtoms.EmptyText).forceAllSolutions();
			env.defineVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
			env.lookupVariable(SymbolConstants.MapSegment).apply(new RuleClosure(4, env, globals).crossCons(env.lookupVariable(SymbolConstants.Content).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.ExtendsDecl).apply(env.lookupVariable(SymbolConstants.Result).crossAppend(Compound.nil), null, globals);
		}
		public Flowable MatchBindingName(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.RefKeyword, exp.car));
				return cframe;
			} else return KStream.theEmptyStream;
		}
		public Flowable StepLoop(Environment env, Globals globals) {
			// For each element bound as RefKeyword, CompleteDotnetName becomes TempPatchContract
			// applied to Arrow applied to that element. Result is then rebuilt as Segment over its
			// old contents plus one IdDecl of that name, so with Result holding (a), one step
			// leaves a segment of a followed by the new IdDecl value.
			env.setVariable(SymbolConstants.CompleteDotnetName, env.lookupVariable(SymbolConstants.TempPatchContract).apply(env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.RefKeyword).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals)).forceAllSolutions();
			return env.setVariable(SymbolConstants.Result, env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.Result).crossAppend(env.lookupVariable(SymbolConstants.IdDecl).apply(env.lookupVariable(SymbolConstants.CompleteDotnetName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals));
		}
		public Flowable MatchSingleExpression(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			// The sole argument must itself be a DotDecl form; an empty or longer argument list
			// fails.
			if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchFunctorForm(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// wfeFunctorCheckExpression returns null when the head is not DotDecl; on success its
			// cdr holds the operands.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.DotDecl)) != null) return MatchTwoPartForm(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchTwoPartForm(Compound exp, Frame cframe, Environment env, Globals globals) {
			// Exactly two operands are required, so (DotDecl a b) binds LeftSide a and Name b,
			// while (DotDecl a) fails.
			if (exp.Length() == 2) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.LeftSide, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(SymbolConstants.Name, exp.car));
				exp = exp.cdr;
				return cframe;
			} else return KStream.theEmptyStream;
		}
		public Flowable BuildTwoPartResult(Environment env, Globals globals) {
			// The result is StringAppend of TempPatchContract applied to LeftSide, then DotText,
			// then Name, so a nested DotDecl on the left is rendered by calling TempPatchContract
			// again.
			return env.lookupVariable(SymbolConstants.StringAppend).apply(env.lookupVariable(SymbolConstants.TempPatchContract).apply(env.lookupVariable(SymbolConstants.LeftSide).crossCons(Compound.nil), null, globals).crossCons(LiteralAtoms.DotText.crossCons(env.lookupVariable(SymbolConstants.Name).crossCons(Compound.nil))), null, globals);
		}
		public Flowable MatchFunctorOnly(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchFunctorHead(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// Accepts only a one-operand IdDecl form; its operand becomes Name, which
			// ReturnBoundValue hands back unchanged.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.IdDecl)) != null) return MatchTail(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.Name, exp.car));
				return cframe;
			} else return KStream.theEmptyStream;
		}
		public Flowable ReturnBoundValue(Environment env, Globals globals) { return env.lookupVariable(SymbolConstants.Name); }
		/// <summary>
		/// Binds XTag to any single argument with no type test, so rule 0 matches every one-element
		/// list.
		/// </summary>
		public Flowable MatchSymbolName(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(SymbolConstants.XTag, exp.car));
				return cframe;
			} else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Builds an executing closure from SetContextClassification and the XTag value via
		/// MUtils.the_sexecuting, then applies it to the value of TypeName.
		/// </summary>
		public Flowable EvaluateSexecuting(Environment env, Globals globals) { return MUtils.the_sexecuting(SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.XTag)).apply(env.lookupVariable(SymbolConstants.TypeName).crossCons(Compound.nil), null, globals); }
		/// <summary>
		/// Continuation called by GenericInternalFunction during flatmap: label 0 finishes rule 1
		/// and label 1 finishes rule 2. state[0] carries the Globals captured in apply, and
		/// addjoinresult is set on a static field before it is used.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch (label) {
				case 0: {
						InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
						result = ReturnBoundValue(InternalFunction.addjoinresult, (Globals)state[0]);
					}
					break;
				case 1: {
						InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
						result = BuildTwoPartResult(InternalFunction.addjoinresult, (Globals)state[0]);
					}
					break;
			}
			return result;
		}
		int closureid = 0;
		public RuleClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
		/// <summary>
		/// Ids 0 and 3 are applied by PatternTypeConstructor.execbody, ids 1 and 2 are bound there
		/// to TempPatchContract, and id 4 is created inside BuildLoopExpansion.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable bframe = null;
			switch (closureid) {
				case 4: {
						bframe = MatchBindingName(args, env, globals);
						if (bframe != KStream.theEmptyStream) result = StepLoop(env.adjoin((Frame)bframe.getHead()), globals);
					}
					break;
				case 3: {
						bframe = BindSingleArgument(args, env, globals);
						if (bframe != KStream.theEmptyStream) result = BuildLoopExpansion(env.adjoin((Frame)bframe.getHead()), globals);
					}
					break;
				case 2: {
						bframe = MatchSingleExpression(args, env, globals);
						if (bframe != KStream.theEmptyStream) {
							// Outside a CallXOperator call only the first matching frame is used;
							// with CallXOperator every frame of the stream is evaluated through
							// call.
							if (exp != SymbolConstants.CallXOperator) result = BuildTwoPartResult(env.adjoin((Frame)bframe.getHead()), globals);
							else result = bframe.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
						}
					}
					break;
				case 1: {
						bframe = MatchFunctorOnly(args, env, globals);
						if (bframe != KStream.theEmptyStream) {
							if (exp != SymbolConstants.CallXOperator) result = ReturnBoundValue(env.adjoin((Frame)bframe.getHead()), globals);
							else result = bframe.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
						}
					}
					break;
				case 0: {
						bframe = MatchSymbolName(args, env, globals);
						if (bframe != KStream.theEmptyStream) result = EvaluateSexecuting(env.adjoin((Frame)bframe.getHead()), globals);
					}
					break;
			}
			// A null bframe from an unhandled id is not equal to the empty stream, so it skips
			// this fallback.
			if (bframe == KStream.theEmptyStream) {
				if (exp == SymbolConstants.CallXOperator) result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
	}


	[Serializable]
	public class PatternTypeConstructor : TypeConstructor {
		public static Flowable RegisterPattern(SymbolAtom functor, Environment env, Globals globals) { return env.defineVariable(functor, new PatternTypeConstructor(env, globals)); }
		public override void execbody(Environment env, Globals globals) {
			// Content must already be bound by a prior match, because rule 0 is mapped over its
			// elements here and the loop in BuildLoopExpansion reads it too.
			env.lookupVariable(SymbolConstants.MapSegment).apply(new RuleClosure(0, env, globals).crossCons(env.lookupVariable(SymbolConstants.Content).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			// TempPatchContract, which StepLoop and BuildTwoPartResult call, is given closure 1
			// here and closure 2 on the next line.
			env.defineVariable(SymbolConstants.TempPatchContract, new RuleClosure(1, env, globals));
			env.defineVariable(SymbolConstants.TempPatchContract, new RuleClosure(2, env, globals));
			env.defineVariable(SymbolConstants.Transform, new RuleClosure(3, env, globals));
			// ToType gets the scope-checking SingleTermMatcher rather than a RuleClosure.
			env.defineVariable(SymbolConstants.ToType, new SingleTermMatcher(0, env, globals));
		}
		public override Flowable match(Compound exp, Environment env, Globals globals) { Frame cframe = PairFrame.nil; return BindPattern(exp, exp, cframe, env, globals); }
		/// <summary>
		/// Like BindSegment, iseg is not read and the frame always succeeds, binding Content to the
		/// whole list.
		/// </summary>
		public Flowable BindPattern(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			cframe = cframe.addBinding(new Binding(SymbolConstants.Content, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Passes ExtendsSymbol to the base constructor and registers the instance under VjExtends
		/// as a side effect of construction.
		/// </summary>
		public PatternTypeConstructor(Environment e, Globals g) : base(SymbolConstants.ExtendsSymbol) {
			env = e; globals = g;
			type = SymbolConstants.VjExtends;
			e.defineVariable(SymbolConstants.VjExtends, this);
		}
	}

}
