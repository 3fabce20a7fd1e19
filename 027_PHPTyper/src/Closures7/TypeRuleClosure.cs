/*
 * Two rule closures each choose, from an integer id fixed at construction, an argument pattern (no
 * arguments, or exactly one) and a body method. The body runs in the captured environment extended
 * with the pattern's bindings. Bodies that map over Args build a new closure of the same class
 * with another id over the current environment, so the inner closure can read bindings such as M
 * made by the outer match. TypeRuleClosure flattens arguments into a result chosen by segment
 * size, applies The or Clone to each argument, and StatementRuleClosure records Size and
 * MyConstructor, flattens arguments and constructs from resolved values. When a pattern fails,
 * apply falls back on its exp argument.
 */
namespace PHPTyper.Closures7 {
using System;
using Zenletia.Kablok.Runtime;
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
[Serializable]
public class TypeRuleClosure : ClosureAtom {
	/// <summary>
	/// Runs for id 4. FlatArgs is called with no arguments and its result is defined as MyArgs;
	/// forceAllSolutions evaluates that definition now, before MatchFlattened reads MyArgs.
	/// </summary>
	public Flowable FlattenArgs(Environment env, Globals globals) {
		((Sexp)(env.defineVariable(SymbolConstants.MyArgs, env.lookupVariable(SymbolConstants.FlatArgs).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals)))).forceAllSolutions();
		return (this.MatchFlattened(env, globals));
	}
	public Flowable MatchFlattened(Environment env, Globals globals) {
		Sexp head;
		Flowable match;
		// SimplyFlat is called with the elements of MyArgs, and only the first result of the
		// returned stream is matched.
		head = env.lookupVariable(SymbolConstants.SimplyFlat).apply(env.lookupVariable(SymbolConstants.MyArgs).crossAppend(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).getHead();
		// The patterns are tried in order and the first match wins; MatchAny accepts anything, so
		// it must stay last. Example: an empty segment yields the result of Neuter, a segment
		// holding only a yields a, and a segment holding a and b reaches BuildConstructed with S
		// bound to it.
		if ((((match = this.MatchEmptySegment(head, PairFrame.nil, env, globals))) != KStream.theEmptyStream)) {
			env = env.adjoin(((Frame)((Frame)(match.getHead()))));
			return (env.lookupVariable(SymbolConstants.Neuter).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals));
		}
		else if ((((match = this.MatchSingleSegment(head, PairFrame.nil, env, globals))) != KStream.theEmptyStream)) {
			env = env.adjoin(((Frame)((Frame)(match.getHead()))));
			return (env.lookupVariable(SymbolConstants.X));
		}
		else if ((((match = this.MatchAny(head, PairFrame.nil, env, globals))) != KStream.theEmptyStream)) {
			env = env.adjoin(((Frame)((Frame)(match.getHead()))));
			return (this.BuildConstructed(env, globals));
		}
		else return (Globals.FALSE);
    }
	/// <summary>
	/// MyConstructor is called with no arguments and the value returned is applied to the elements
	/// of S, giving FlatRes. SetExpLastArray on FlatRes is then applied to Self's ExpLastArray, and
	/// FlatRes is returned; both forceAllSolutions calls make these effects happen before the
	/// return.
	/// </summary>
	public Flowable BuildConstructed(Environment env, Globals globals) {
		((Sexp)(env.defineVariable(SymbolConstants.FlatRes, env.lookupVariable(SymbolConstants.MyConstructor).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).apply(env.lookupVariable(SymbolConstants.S).crossAppend(((Flowable)(Compound.nil))), ((Flowable)(null)), globals)))).forceAllSolutions();
		MUtils.the_sexecuting(SymbolConstants.SetExpLastArray, env.lookupVariable(SymbolConstants.FlatRes)).apply(MUtils.the_sexecuting(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.Self)).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).forceAllSolutions();
		return (env.lookupVariable(SymbolConstants.FlatRes));
    }
	/// <summary>
	/// Always succeeds, binding S to the whole expression.
	/// </summary>
	public Flowable MatchAny(Sexp expr, Frame cframe, Environment env, Globals globals) {
		cframe = cframe.addBinding(new Binding(SymbolConstants.S, ((Flowable)(expr))));
		return (cframe);
    }
	/// <summary>
	/// Succeeds only for a segment whose value holds exactly one element, which is bound to X; a
	/// non-segment or any other length gives the empty stream.
	/// </summary>
	public Flowable MatchSingleSegment(Sexp expr, Frame cframe, Environment env, Globals globals) {
		if ((expr is SegmentAtom)) {
			Flowable segmentMatch;
			if ((((segmentMatch = this.MatchSingleElement(((SegmentAtom)(expr)).segmentValue(), cframe, env, globals))) == KStream.theEmptyStream)) return KStream.theEmptyStream;
			else cframe = ((Frame)(segmentMatch));
		}
		else return KStream.theEmptyStream;
		return (cframe);
    }
	public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals) {
		// Exactly one element: the list is non-empty and its tail is nil.
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			cframe = cframe.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
			return (cframe);
		}
		else return (KStream.theEmptyStream);
    }
	/// <summary>
	/// Succeeds, adding no binding, only for an empty segment.
	/// </summary>
	public Flowable MatchEmptySegment(Sexp expr, Frame cframe, Environment env, Globals globals) {
		if ((!(expr is SegmentAtom) || !((SegmentAtom)(expr)).isEmpty())) return KStream.theEmptyStream;
		else return (cframe);
    }
	/// <summary>
	/// Matches a single argument that AMHelper.isType accepts as Tid and binds it to M; zero, two
	/// or more arguments, or a failed type check, give the empty stream.
	/// </summary>
	public Flowable MatchTypedArg(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			if ((AMHelper.isType(SymbolConstants.Tid, exp.car, env, globals))) frame = frame.addBinding(new Binding(SymbolConstants.M, ((Flowable)(exp.car))));
			else return (KStream.theEmptyStream);
			return (frame);
		}
		else return (KStream.theEmptyStream);
    }
	public Flowable MapTypedArgs(Environment env, Globals globals) {
		// Closure id 3 is built over the current environment, which holds M, so each mapped call
		// of ApplyTheToX can read it; MapSegment receives that closure and Args as its two
		// arguments.
		return (env.lookupVariable(SymbolConstants.MapSegment).apply(new TypeRuleClosure(3, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals));
    }
	/// <summary>
	/// Same one-argument pattern as MatchCloneArg, binding X.
	/// </summary>
	public Flowable MatchArgX(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			frame = frame.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
			return (frame);
		}
		else return (KStream.theEmptyStream);
    }
	public Flowable ApplyTheToX(Environment env, Globals globals) {
		// The is invoked on X with M as its single argument.
		return (MUtils.the_sexecuting(SymbolConstants.The, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.M).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals));
    }
	public Flowable MapCloneArgs(Environment env, Globals globals) {
		// Maps closure id 1, which clones each element of Args.
		return (env.lookupVariable(SymbolConstants.MapSegment).apply(new TypeRuleClosure(1, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals));
    }
	public Flowable MatchCloneArg(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			frame = frame.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
			return (frame);
		}
		else return (KStream.theEmptyStream);
    }
	public Flowable CloneX(Environment env, Globals globals) {
		// Clone is invoked on X with no arguments.
		return (MUtils.the_sexecuting(SymbolConstants.Clone, env.lookupVariable(SymbolConstants.X)).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals));
    }
	/// <summary>
	/// Selects the pattern and body that apply runs.
	/// </summary>
	private int closureid = 0;
	public TypeRuleClosure(int cid, Environment env, Globals globals) : base(env) {
		closureid = cid;
		
    }
	/// <summary>
	/// Each case sets frame to its match result, so frame equals the empty stream exactly when the
	/// arguments did not fit. Ids 0 and 4 accept only an empty argument list, ids 1, 2 and 3
	/// exactly one argument. An id outside these cases leaves frame and result null, and null is
	/// returned.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result = null;
		Flowable frame = null;
		switch (closureid) {
			case 3:
			{
				frame = this.MatchArgX(args, env, globals);
				// The body runs in the captured environment extended with the match's bindings,
				// not in the caller's.
				if (frame != KStream.theEmptyStream) result = this.ApplyTheToX(env.adjoin(((Frame)(frame.getHead()))), globals);
				break;
			}
			case 1:
			{
				frame = this.MatchCloneArg(args, env, globals);
				if (frame != KStream.theEmptyStream) result = this.CloneX(env.adjoin(((Frame)(frame.getHead()))), globals);
				break;
			}
			case 4:
			{
				if (args == Compound.nil) {
					// No bindings are needed, so the empty frame is adjoined.
					frame = PairFrame.nil;
					result = this.FlattenArgs(env.adjoin(((Frame)(frame.getHead()))), globals);
				}
				else frame = KStream.theEmptyStream;
				break;
			}
			case 2:
			{
				frame = this.MatchTypedArg(args, env, globals);
				if (frame != KStream.theEmptyStream) result = this.MapTypedArgs(env.adjoin(((Frame)(frame.getHead()))), globals);
				break;
			}
			case 0:
			{
				if (args == Compound.nil) {
					frame = PairFrame.nil;
					result = this.MapCloneArgs(env.adjoin(((Frame)(frame.getHead()))), globals);
				}
				else frame = KStream.theEmptyStream;
				break;
			}
		}
		// The else branches belong to the inner if, so they run only after a failed match:
		// CallXOperator turns the failure into the empty stream, any other symbol is returned as
		// is, and a non-symbol raises OutOfTheLanguageException.
		if (frame == KStream.theEmptyStream) if (exp == SymbolConstants.CallXOperator) result = KStream.theEmptyStream;
		else if ((exp is SymbolAtom)) result = exp;
		else throw new OutOfTheLanguageException(exp);
		return (result);
    }
}
[Serializable]
public class StatementRuleClosure : ClosureAtom {
	public Flowable MapFlatArgs(Environment env, Globals globals) {
		// Maps closure id 5, which calls Flat on each element of Args.
		return (env.lookupVariable(SymbolConstants.MapSegment).apply(new StatementRuleClosure(5, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals));
    }
	public Flowable MatchFlatArg(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			frame = frame.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
			return (frame);
		}
		else return (KStream.theEmptyStream);
    }
	public Flowable FlatX(Environment env, Globals globals) {
		return (MUtils.the_sexecuting(SymbolConstants.Flat, env.lookupVariable(SymbolConstants.X)).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals));
    }
	public Flowable ConstructFromValues(Environment env, Globals globals) {
		// MyConstructor is called with no arguments, and the value returned is applied to the
		// elements produced by mapping closure id 3 (ValueOfX) over Args. Example: Args holding a
		// and b gives the constructor's value applied to the resolved values of a and b.
		return (env.lookupVariable(SymbolConstants.MyConstructor).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).apply(env.lookupVariable(SymbolConstants.MapSegment).apply(new StatementRuleClosure(3, env, globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals).crossAppend(((Flowable)(Compound.nil))), ((Flowable)(null)), globals));
    }
	public Flowable MatchValueArg(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			frame = frame.addBinding(new Binding(SymbolConstants.X, ((Flowable)(exp.car))));
			return (frame);
		}
		else return (KStream.theEmptyStream);
    }
	public Flowable ValueOfX(Environment env, Globals globals) {
		return (this.ResolveValue(env, globals));
    }
	public Flowable ResolveValue(Environment env, Globals globals) {
		Sexp head;
		Flowable match;
		// Value is invoked on X, and only the first result is matched.
		head = MUtils.the_sexecuting(SymbolConstants.Value, env.lookupVariable(SymbolConstants.X)).apply(((Compound)(Compound.nil)), ((Flowable)(null)), globals).getHead();
		// The TConstraint check comes first because MatchSymbol accepts anything. On a match, the
		// Dynamic form over R is returned without being applied, unlike the other the_sexecuting
		// calls here.
		if ((((match = this.MatchConstrained(head, PairFrame.nil, env, globals))) != KStream.theEmptyStream)) {
			env = env.adjoin(((Frame)((Frame)(match.getHead()))));
			return (MUtils.the_sexecuting(SymbolConstants.Dynamic, env.lookupVariable(SymbolConstants.R)));
		}
		else if ((((match = this.MatchSymbol(head, PairFrame.nil, env, globals))) != KStream.theEmptyStream)) {
			env = env.adjoin(((Frame)((Frame)(match.getHead()))));
			return (env.lookupVariable(SymbolConstants.SymbolA));
		}
		else return (Globals.FALSE);
    }
	/// <summary>
	/// Despite its name, binds SymbolA to any expression and never fails.
	/// </summary>
	public Flowable MatchSymbol(Sexp expr, Frame cframe, Environment env, Globals globals) {
		cframe = cframe.addBinding(new Binding(SymbolConstants.SymbolA, ((Flowable)(expr))));
		return (cframe);
    }
	public Flowable MatchConstrained(Sexp expr, Frame cframe, Environment env, Globals globals) {
		if (AMHelper.isType(SymbolConstants.TConstraint, expr, env, globals)) cframe = cframe.addBinding(new Binding(SymbolConstants.R, ((Flowable)(expr))));
		else return (KStream.theEmptyStream);
		return (cframe);
    }
	/// <summary>
	/// Binds the single argument to Construc; any other count fails.
	/// </summary>
	public Flowable MatchConstructorArg(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
			frame = frame.addBinding(new Binding(SymbolConstants.Construc, ((Flowable)(exp.car))));
			return (frame);
		}
		else return (KStream.theEmptyStream);
    }
	public Flowable SetConstructor(Environment env, Globals globals) {
		// Uses setVariable, not defineVariable as FlattenArgs does, to store the argument bound to
		// Construc as MyConstructor.
		return (env.setVariable(SymbolConstants.MyConstructor, env.lookupVariable(SymbolConstants.Construc)));
    }
	public Flowable SetSize(Environment env, Globals globals) {
		// Size becomes what SegmentLength returns for Args.
		return (env.setVariable(SymbolConstants.Size, env.lookupVariable(SymbolConstants.SegmentLength).apply(env.lookupVariable(SymbolConstants.Args).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals)));
    }
	private int closureid = 0;
	public StatementRuleClosure(int cid, Environment env, Globals globals) : base(env) {
		closureid = cid;
		
    }
	/// <summary>
	/// Same dispatch and fallback as TypeRuleClosure.apply: ids 0, 2 and 4 take no arguments, ids
	/// 1, 3 and 5 exactly one.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable result = null;
		Flowable frame = null;
		switch (closureid) {
			case 5:
			{
				frame = this.MatchFlatArg(args, env, globals);
				if (frame != KStream.theEmptyStream) result = this.FlatX(env.adjoin(((Frame)(frame.getHead()))), globals);
				break;
			}
			case 3:
			{
				frame = this.MatchValueArg(args, env, globals);
				if (frame != KStream.theEmptyStream) result = this.ValueOfX(env.adjoin(((Frame)(frame.getHead()))), globals);
				break;
			}
			case 4:
			{
				if (args == Compound.nil) {
					frame = PairFrame.nil;
					result = this.MapFlatArgs(env.adjoin(((Frame)(frame.getHead()))), globals);
				}
				else frame = KStream.theEmptyStream;
				break;
			}
			case 2:
			{
				if (args == Compound.nil) {
					frame = PairFrame.nil;
					result = this.ConstructFromValues(env.adjoin(((Frame)(frame.getHead()))), globals);
				}
				else frame = KStream.theEmptyStream;
				break;
			}
			case 1:
			{
				frame = this.MatchConstructorArg(args, env, globals);
				if (frame != KStream.theEmptyStream) result = this.SetConstructor(env.adjoin(((Frame)(frame.getHead()))), globals);
				break;
			}
			case 0:
			{
				if (args == Compound.nil) {
					frame = PairFrame.nil;
					result = this.SetSize(env.adjoin(((Frame)(frame.getHead()))), globals);
				}
				else frame = KStream.theEmptyStream;
				break;
			}
		}
		// As in TypeRuleClosure.apply, this fallback runs only after a failed match.
		if (frame == KStream.theEmptyStream) if (exp == SymbolConstants.CallXOperator) result = KStream.theEmptyStream;
		else if ((exp is SymbolAtom)) result = exp;
		else throw new OutOfTheLanguageException(exp);
		return (result);
    }
}
}
