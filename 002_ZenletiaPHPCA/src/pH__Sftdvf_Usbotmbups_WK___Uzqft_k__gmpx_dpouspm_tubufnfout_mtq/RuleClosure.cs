/*
 * Implements four rules over a segment argument, one per closureid. Id 3 splits a non-empty
 * segment into its first element and the rest, records the first element against Sco through
 * ToTypeCache, and hands the rest to ElementToType. Id 2 handles a one-element segment with
 * ToTypeCache alone, id 1 maps an empty segment to Bottom, and id 0 takes no arguments and returns
 * RuleLiterals.Primitive. Matching builds a Frame of Element, Rest and Sco bindings, and each body
 * runs in the captured env adjoined with that frame's head. Id 3 chains steps through flatmap,
 * which call dispatches by label, so the label numbers and state layouts must agree. A failed
 * match ends in a tail that yields theEmptyStream, the symbol exp, or an exception.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numbers;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
[System.Serializable]
public class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

	/// <summary>
	/// Matches (segment sco). MatchSegment binds Element and Rest from the segment, then flatmap
	/// runs call label 0 on each resulting frame to bind Sco. An empty argument list fails at once.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = this.MatchSegment(exp.car, cframe, env, globals);
			// Label 0 must match case 0 of call, which reads state[0] as the remaining argument
			// Compound, state[1] as the Environment and state[2] as Globals.
			return f.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface) this, 0, new System.Object[] {exp.cdr, env, globals,}));
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Reached through call label 0 with the frame built so far. It adds Sco only when exactly one
	/// argument remains, so ([a b] s) matches and ([a b] s t) gives theEmptyStream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Sco, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			return cframe;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Only a SegmentAtom can match; any other first argument gives theEmptyStream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return this.BindSegmentHead(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp).segmentValue(), cframe, env, globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// For segment [a b c], binds Element to a and passes [b c] on. An empty segment fails, so id 3
	/// never fires for [].
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Element, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			exp = exp.cdr;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		return this.BindSegmentRemainder(exp, exp, cframe, env, globals);
	}
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRemainder(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		// Rest always binds, wrapping the remaining list in a new SegmentAtom. For a one-element
		// segment such as [a], Rest is an empty segment.
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Rest, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		return cframe;
	}
	
	/// <summary>
	/// Body for id 3. With Element a, Rest [b c] and Sco s, ToTypeCache is applied to (a s) and
	/// forced to all its solutions. ElementToType is then applied to ([b c] s), and that result is
	/// returned.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolvePair(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Element).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).forceAllSolutions();
		return env.lookupVariable(TranslatorSymbols.ElementToType).apply(env.lookupVariable(TranslatorSymbols.Rest).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
	}
	
	/// <summary>
	/// Matches exactly two arguments whose first is a one-element segment. ([a] s) binds Element to
	/// a and Sco to s, while ([] s), ([a b] s), (x s) and any other length fail.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairWithSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// Checking the length first ensures exp.cdr.car exists when Sco is bound.
		if (exp.Length() == 2) {
			if (exp.car is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) {
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = this.BindSingleMatch(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp.car).segmentValue(), cframe, env, globals);
				if (f == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				cframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame) f;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			exp = exp.cdr;
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Sco, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			exp = exp.cdr;
			return cframe;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Applies the one-element test to the segment's contents and binds Element.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleMatch(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Element, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			return cframe;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Body for id 2. It applies ToTypeCache to (Element Sco) and returns the result unforced,
	/// unlike ResolvePair.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveSingle(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		return env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Element).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
	}
	
	/// <summary>
	/// Matches exactly two arguments whose first is an empty SegmentAtom, as in ([] s). Only Sco is
	/// bound.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptySegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if (exp.Length() == 2) {
			// The || short-circuits, so isEmpty is called only after the SegmentAtom test passes.
			if (!(exp.car is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) || !((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp.car).isEmpty()) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			exp = exp.cdr;
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Sco, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			exp = exp.cdr;
			return cframe;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Body for id 1. It applies Bottom to an empty argument list; the bound Sco is not read.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveEmpty(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		return env.lookupVariable(TranslatorSymbols.Bottom).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals);
	}
	
	/// <summary>
	/// Body for id 0. It ignores the environment and returns RuleLiterals.Primitive.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnPrimitive(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		return RuleLiterals.Primitive;
	}
	
	/// <summary>
	/// Receives delayed steps from flatmap. arg is one solution Frame from the mapped stream, and
	/// state is the array given to GenericInternalFunction.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable return_expr = null;
		switch(label) {
			case 0:
				return_expr = this.BindSingleArgument((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1], (Zenletia.Kablok.Runtime.evaluator.Globals) state[2]);
				break;
			case 1:
				// Adjoins the solution frame onto the captured env and stores the result in the
				// static InternalFunction.addjoinresult field, which each call overwrites.
				// state[0] holds the Globals.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg).getHead());
				return_expr = this.ResolvePair(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]);
				break;
		}
		return return_expr;
	}
	private int closureid = 0;
	/// <summary>
	/// closureid fixes which rule this instance applies.
	/// </summary>
	public RuleClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { closureid = cid; }
	/// <summary>
	/// Each closureid accepts only its own argument shape, and the shared tail at the end decides
	/// what a failed match returns.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable h = null;
		switch (closureid) {
		case 3:
			h = this.ExpandArguments(args, this.env, globals);
			if (h != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
				// Outside a CallXOperator call, h is cast straight to a Frame and resolved once.
				if (exp != TranslatorSymbols.CallXOperator) result = ResolvePair(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
				else {
					// Under CallXOperator, resolution is deferred through flatmap to call label 1,
					// which resolves each solution frame of h in turn.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable hh = h;
					Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq.RuleClosure cc = this;
					int cid = 1;
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable result0 = hh.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction((Zenletia.Kablok.Runtime.utils.DelayedCallInterface) cc, cid, new System.Object[] {globals,}));
					result = result0;
				}
			}
			break;
		case 2:
			h = this.MatchPairWithSegment(args, this.env, globals);
			if (h != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ResolveSingle(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			break;
		case 1:
			h = this.MatchEmptySegment(args, this.env, globals);
			if (h != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = ResolveEmpty(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			break;
		case 0:
			// Only the empty argument list matches; any argument sends control to the tail.
			if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				h = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				result = ReturnPrimitive(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			}
			else h = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			break;
		}
		// Reached only when h is theEmptyStream. CallXOperator yields theEmptyStream, any other
		// SymbolAtom comes back unchanged, and every other exp raises OutOfTheLanguageException.
		if (h == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp == TranslatorSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
		else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		return result;
	}
}
}
