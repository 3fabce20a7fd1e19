/*
 * Sets up a class-declaration stage and provides two closure atoms whose behaviour is chosen by an
 * integer id given at construction. Bootstrap.initialize runs its steps in a fixed order: the
 * warm-up, the ListToSolutions call, and then the binding of DeclarationRule through
 * TypeRuleConstructor. RecursiveBindingAtom and PatternMatchAtom follow one protocol. A matcher
 * checks the argument list and returns either a frame of bindings or KStream.theEmptyStream; on
 * success the frame's head is adjoined to the captured environment, and a body method reads its
 * variables from that extended environment. When the match fails, both classes fall back to the
 * same rule based on exp.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot_mtq;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq {
	#region Bootstrap
	/// <summary>
	/// Holds the setup sequence for this stage; its two helper methods return Flowables that
	/// initialize forces.
	/// </summary>
	[Serializable]
	public class Bootstrap:FileBase {
		#region Methods
		/// <summary>
		/// Forces each step's result with forceAllSolutions before the next step starts, so
		/// DeclarationRule is bound only after the ListToSolutions call has been driven through.
		/// Always returns 1, whatever the steps produced; exceptions from any step propagate to the
		/// caller.
		/// </summary>
		public int initialize(Environment env, Globals globals) {
			this.WarmUpEmpty(env, globals).forceAllSolutions();
			this.InvokeMainRule(env, globals).forceAllSolutions();
			Compound.nil.forceAllSolutions();
			TypeRuleConstructor.BindRule(Symbols.DeclarationRule, env, globals).forceAllSolutions();
			return 1;
		}
		/// <summary>
		/// Forces the shared empty compound 21 times, then calls the ListToSolutions value from env
		/// with an empty argument list and a null expression. That result is returned unforced,
		/// which is why initialize forces it.
		/// </summary>
		public Flowable InvokeMainRule(Environment env, Globals globals) {
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			return env.lookupVariable(Symbols.ListToSolutions).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Forces Compound.nil 38 times and returns Compound.nil itself, so the forceAllSolutions
		/// in initialize forces it a 39th time. Neither env nor globals is read.
		/// </summary>
		public Flowable WarmUpEmpty(Environment env, Globals globals) {
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			return Compound.nil;
		}
		#endregion
	}
	#endregion
}
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot_mtq {
	#region RecursiveBindingAtom
	/// <summary>
	/// Closure atom over the environment captured at construction; the globals passed to the
	/// constructor are not stored.
	/// </summary>
	[Serializable]
	public class RecursiveBindingAtom:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		#region Fields
		/// <summary>
		/// Selects the body that apply runs: 0 runs RunInitialBinding and 1 runs RunSexecuting. Any
		/// other id leaves both result and aux1 null, so apply returns null without reaching the
		/// fallback.
		/// </summary>
		private int closureid = 0;
		#endregion
		#region Constructors
		public RecursiveBindingAtom(int cid, Environment env, Globals globals):base(env){
			this.closureid = cid;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Both ids accept only an empty argument list. The body then runs in env extended by the
		/// head of an empty frame, with no bindings taken from args.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable aux1 = null;
			switch (this.closureid) {
				case 1:
					if (args == Compound.nil) {
						aux1 = PairFrame.nil;
						result = this.RunSexecuting(env.adjoin(aux1.getHead()), globals);
					} else
					aux1 = KStream.theEmptyStream;
					break;
				case 0:
					if (args == Compound.nil) {
						aux1 = PairFrame.nil;
						result = this.RunInitialBinding(env.adjoin(aux1.getHead()), globals);
					} else
					aux1 = KStream.theEmptyStream;
					break;
			}
			// Fallback for a rejected argument list. If exp is CallXOperator, the caller gets the
			// empty stream; any other SymbolAtom is returned unchanged; anything else raises
			// OutOfTheLanguageException.
			if (aux1 == KStream.theEmptyStream) {
				if (exp == SymbolConstants.CallXOperator) {
					result = KStream.theEmptyStream;
				} else {
					if ((exp is SymbolAtom))
						result = exp;
					else
						throw new OutOfTheLanguageException(exp);
				}
			}
			return result;
		}
		public Flowable RunSexecuting(Environment env, Globals globals) {
			// Stores the result of calling StringSymbol's value with no arguments under
			// StringType. The store is forced before the next line reads StringType back.
			env.setVariable(SymbolConstants.StringType, env.lookupVariable(SymbolConstants.StringSymbol).apply(Compound.nil, null, globals)).forceAllSolutions();
			// Builds the_sexecuting from SetContextClassification and the stored StringType value,
			// then applies it to TypeName's value consed onto nil.
			return MUtils.the_sexecuting(SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.StringType)).apply(env.lookupVariable(SymbolConstants.TypeName).crossCons(Compound.nil), null, globals);
		}
	 	public Flowable RunInitialBinding(Environment env, Globals globals) {
			// Resets CurrentClass to the empty compound before CurrentClassRef is computed.
			env.setVariable(SymbolConstants.CurrentClass, Compound.nil).forceAllSolutions();
			Environment aux11 = env;
			SymbolAtom aux10 = SymbolConstants.CurrentClassRef;
			Flowable aux12 = env.lookupVariable(SymbolConstants.IdSymbol);
			Compound aux13;
			// The one-element argument list holding EmptyText is built on first use and cached in
			// LiteralAtoms.NullCompoundFourth, so later calls reuse the same Compound instance.
			if (LiteralAtoms.NullCompoundFourth != null) aux13 = LiteralAtoms.NullCompoundFourth; else aux13 = LiteralAtoms.NullCompoundFourth = new Compound(LiteralAtoms.EmptyText
							, Compound.nil);
			// CurrentClassRef receives the result of applying IdSymbol's value to that list; the
			// setVariable result is returned unforced.
			return aux11.setVariable(aux10, aux12.apply(aux13, null, globals));
		}
		#endregion
	}
	#endregion
	#region PatternMatchAtom
	/// <summary>
	/// Closure atom with three matcher/body pairs over the environment captured at construction.
	/// </summary>
	[Serializable]
	public class PatternMatchAtom:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		#region Fields
		/// <summary>
		/// Chooses the matcher/body pair: 0 binds Impl, 1 binds TailTag and 2 requires a Scope
		/// element. Other ids return null, as in RecursiveBindingAtom.
		/// </summary>
		private int closureid = 0;
		#endregion
		#region Constructors
		public PatternMatchAtom(int cid, Environment env, Globals globals):base(env){
			this.closureid = cid;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Each case runs its matcher on args. Only when the matcher yields a frame does it adjoin
		/// that frame's head to env and run the matching body; a rejected list uses the same exp
		/// fallback as RecursiveBindingAtom.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable aux1 = null;
			switch (this.closureid) {
				case 2:
					aux1 = this.BindSingleElement(args, env, globals);
					if (aux1 != KStream.theEmptyStream) {
						result = this.ApplyEmptyLookup(env.adjoin(aux1.getHead()), globals);
					}
					break;
				case 1:
					aux1 = this.BindSingleSymbol(args, env, globals);
					if (aux1 != KStream.theEmptyStream) {
						result = this.DefineResult(env.adjoin(aux1.getHead()), globals);
					}
					break;
				case 0:
					aux1 = this.BindSingleCar(args, env, globals);
					if (aux1 != KStream.theEmptyStream) {
						result = this.RunSexecutingOnBinding(env.adjoin(aux1.getHead()), globals);
					}
					break;
			}
			if (aux1 == KStream.theEmptyStream) {
				if (exp == SymbolConstants.CallXOperator) {
					result = KStream.theEmptyStream;
				} else {
					if ((exp is SymbolAtom))
						result = exp;
					else
						throw new OutOfTheLanguageException(exp);
				}
			}
			return result;
		}
		/// <summary>
		/// Matches a list of exactly one element that AMHelper.isType accepts as Scope, binding
		/// that element to ScopeTag. An empty list, a longer list or a non-Scope element each give
		/// KStream.theEmptyStream. For example, (x) with x a Scope yields a frame with ScopeTag
		/// bound to x.
		/// </summary>
		public Flowable BindSingleElement(Compound exp, Environment env, Globals globals) {
			Frame aux21;
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
					if (AMHelper.isType(SymbolConstants.Scope, exp.car, env, globals)) {
						aux21 = cframe.addBinding(new Binding(SymbolConstants.ScopeTag, exp.car));
					} else {
						return KStream.theEmptyStream;
					}
					return aux21;
				} else {
					return KStream.theEmptyStream;
				}
			} else {
				return KStream.theEmptyStream;
			}
		}
		public Flowable ApplyEmptyLookup(Environment env, Globals globals) {
			// Calls EmptyKeyword's value with no arguments and a null expression.
			return env.lookupVariable(SymbolConstants.EmptyKeyword).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Same one-element shape check as BindSingleElement but without a type test: any single
		/// element is bound to TailTag.
		/// </summary>
		public Flowable BindSingleSymbol(Compound exp, Environment env, Globals globals) {
			Frame aux17;
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
					aux17 = cframe.addBinding(new Binding(SymbolConstants.TailTag, exp.car));
					return aux17;
				} else {
					return KStream.theEmptyStream;
				}
			} else {
				return KStream.theEmptyStream;
			}
		}
		public Flowable DefineResult(Environment env, Globals globals) {
			// Defines Result from ComputeResult and forces the definition, then returns Result as
			// read back by lookup rather than the computed value directly.
			env.defineVariable(SymbolConstants.Result, this.ComputeResult(env, globals)).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.Result);
		}
		/// <summary>
		/// Inspects the head of Implements. An empty segment calls Segment with no arguments; a
		/// non-empty segment binds its contents to Imps and calls ImplementsDecl on Arrow applied
		/// to a list holding Imps. Anything that is not a SegmentAtom yields Globals.FALSE.
		/// </summary>
		public Flowable ComputeResult(Environment env, Globals globals) {
			Sexp aux15 = env.lookupVariable(SymbolConstants.Implements).getHead();
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			// The empty test must come first, because MatchSegment accepts any SegmentAtom, empty
			// ones included, and would otherwise send an empty segment down the ImplementsDecl
			// branch.
			if ((result = this.MatchEmptySegment(aux15, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin(result.getHead());
				return env.lookupVariable(SymbolConstants.Segment).apply(Compound.nil, null, globals);
			} else if ((result = this.MatchSegment(aux15, cframe, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin(result.getHead());
				return env.lookupVariable(SymbolConstants.ImplementsDecl).apply(env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.Imps).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals);
			} 
			return Globals.FALSE;
		}
		public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is SegmentAtom)
				return this.MatchSegmentValue(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentValue(Compound exp, Frame cframe, Environment env, Globals globals) {
			return this.AddSegmentBinding(exp, exp, cframe, env, globals);
		}
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			// Rewraps the segment's compound in a new SegmentAtom with an empty tail and binds it
			// to Imps, returning the extended frame as the match.
			return cframe = cframe.addBinding(new Binding(SymbolConstants.Imps, new SegmentAtom(exp, Compound.nil) ));
		}
		public Flowable MatchEmptySegment(Sexp expr, Frame cframe, Environment env, Globals globals) {
			// Succeeds with the frame passed in, unchanged, only when expr is an empty
			// SegmentAtom.
			if (expr is SegmentAtom && ((SegmentAtom)expr).isEmpty())
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// One-element shape check that binds the single element to Impl, which
		/// RunSexecutingOnBinding then reads.
		/// </summary>
		public Flowable BindSingleCar(Compound exp, Environment env, Globals globals) {
			Frame aux11;
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil){
				if (exp.cdr == Compound.nil){
					aux11 = cframe.addBinding(new Binding(SymbolConstants.Impl, exp.car));
					return aux11;
				} else {
					return KStream.theEmptyStream;
				}
			} else {
				return KStream.theEmptyStream;
			}
		}
		public Flowable RunSexecutingOnBinding(Environment env, Globals globals) {
			// Like RunSexecuting, except that the classification target is the Impl bound from
			// args rather than a stored StringType.
			return MUtils.the_sexecuting(SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.Impl)).apply(env.lookupVariable(SymbolConstants.TypeName).crossCons(Compound.nil), null, globals);
		}
		#endregion
	}
	#endregion
}
