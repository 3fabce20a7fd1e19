/*
 * Matches and rewrites s-expressions using the runtime's lazy solution streams and frames of
 * bindings. The matcher chain from ExpandSingleGoal accepts a one-element list holding a
 * three-element form. That form's first element is bound as FAtom and its second as Name, and its
 * third must be a ClassMarker form. The ClassMarker form's arguments are split at each position
 * into a prefix bound as Prev, then a DimListMarker form whose own arguments are split the same
 * way into PrevDim. Each matcher yields either the empty stream or frames, and later split points
 * are deferred in promises that are interleaved with the first success. Execute reads those
 * bindings, defines NewType, IsType, Msgs and RestDims, and returns FAtom applied to a rebuilt
 * list. The guard methods throw on symbolic conditions and return any constant other than FALSE
 * unchanged.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;


namespace PHPTyper
{
	public partial class ClosureMatchAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Runs the rewrite. Each of the four defineVariable calls is followed by
		/// forceAllSolutions, and all four come before the final expression, which looks these
		/// variables up by name. The environment is expected to hold Prev, PrevDim and Rest from
		/// matching, as well as TAtom, Modifiers, IsRenames, VAtom and Value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable Execute(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)(env.defineVariable(TyperSymbols.NewType, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.GetAstType))).apply((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.TAtom))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.IsType, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Globals.TRUE))))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Msgs, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.IsProcessingSkeleton))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1194, 1193, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1196, 1195, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1198, 1197, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals)))))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.RestDims, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.IsEmptySegment))).apply((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.PrevDim))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1202, 1201, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 32, env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1204, 1203, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals))))).forceAllSolutions();
			// The argument list for FAtom is Prev ++ Msgs ++ [D] ++ RestDims ++ Rest. D is
			// DimListMarker applied to Modifiers ++ [C], and C is ConstDeclMarker applied to
			// IsRenames ++ [NewType, VAtom, Value]. For example, take Prev = (a), empty Msgs,
			// RestDims and IsRenames, Modifiers = (m) and Rest = (z). The argument is then (a D
			// z), where D is built from (m C) and C from (NewType VAtom Value).
			return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.FAtom))).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.Prev))).crossAppend(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.Msgs))).crossAppend(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.DimListMarker))).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.Modifiers))).crossAppend(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.ConstDeclMarker))).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.IsRenames))).crossAppend(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.NewType))).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.VAtom))).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.Value))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.RestDims))).crossAppend(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.Rest))).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
		}
		/// <summary>
		/// Acts as an or. A constant other than FALSE is the result, and only an argument identical
		/// to Globals.FALSE triggers the fallback. The fallback asks IsEmptySegment about RestDim,
		/// the tail bound by BindGoalSegment, then passes the answer through a conditional stage
		/// and the delayed call with selector 31.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceUnlessFalse(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// A symbolic argument cannot choose a branch here, so UnknownErrorException is raised
			// instead.
			if ( (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(arg))).symbolicP( ) ) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			// For example, arg = TRUE returns TRUE without reading RestDim, while arg = FALSE
			// returns whatever the fallback chain yields.
			if ((arg) == ((Sexp)(Globals.FALSE))) return (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.IsEmptySegment))).apply((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.RestDim))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1200, 1199, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 31, env, globals))))); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(arg)));
		}
		/// <summary>
		/// Returns any non-symbolic arg as its result. When arg is Globals.FALSE, the returned
		/// Globals.FALSE is that same object, so both branches yield arg.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFalse(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Symbolic input is rejected before the comparison with FALSE.
			if ( (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(arg))).symbolicP( ) ) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if ((arg) == ((Sexp)(Globals.FALSE))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Globals.FALSE))); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(arg)));
		}
		/// <summary>
		/// Reports as TRUE or FALSE whether the head of NewType has a match. It starts from the
		/// empty PairFrame and compares InterleaveSolutions' result with KStream.theEmptyStream by
		/// reference; the frames themselves are not returned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HasSolution2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// NewType is the variable Execute defines as GetAstType of TAtom; getHead takes its
			// first element.
			Sexp list = ((Sexp)(env.lookupVariable(TyperSymbols.NewType))).getHead( );
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			// TRUE whenever InterleaveSolutions gives back anything other than the shared
			// empty-stream object.
			if ((result = InterleaveSolutions(list, cframe, env, globals)) != (Flowable)(KStream.theEmptyStream)) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Globals.TRUE))); else {
				result = (Flowable)(PairFrame.nil);
				return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Globals.FALSE)));
			}
		}
		/// <summary>
		/// Merges the direct VariantMarker match of exp with a deferred alternative. The
		/// GenericPromise holds this object, selector 30, exp and the entry frame, and interleave
		/// combines it with the first result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveSolutions(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Keeps the entry frame for the promise, so the deferred alternative starts from the
			// same bindings.
			Frame saveframe = cframe;
			Flowable result = null;
			result = ExpandHeadFunctor(exp, cframe, env, globals);
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(result))).interleave((Forzable) new GenericPromise(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 30, exp, saveframe, env, globals));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandFunctorCall(exp, cframe, env, globals))));
		}
		/// <summary>
		/// Succeeds only when the helper accepts exp with ObjectMarker as functor and the list
		/// after the functor is empty. The solution is the incoming frame unchanged, and any other
		/// shape gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFunctorCall(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.ObjectMarker))) != null) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(MatchEmptyTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Accepts only Compound.nil, compared by reference; the incoming frame, cast to Flowable,
		/// is returned as the solution.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp) == ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(cframe))); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Same shape test as ExpandFunctorCall, but for VariantMarker. A form of VariantMarker
		/// alone matches with no new bindings, while VariantMarker followed by any argument gives
		/// the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandHeadFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.VariantMarker))) != null) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(MatchEmptyBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// The empty remainder is the only accepted case; anything else fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp) == ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(cframe))); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// As in ReduceUnlessFalse, only FALSE selects the fallback. IsType, set to TRUE by
		/// Execute, passes through two conditional stages and then the delayed call with selector
		/// 28. Any other constant is returned as is, and symbolic input throws.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionalGuard(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ( (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(arg))).symbolicP( ) ) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if ((arg) == ((Sexp)(Globals.FALSE))) return (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.lookupVariable(TyperSymbols.IsType))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1182, 1181, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new ifinternalfunction(1184, 1183, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 28, env, globals)))); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(arg)));
		}
		/// <summary>
		/// Same rule as CheckFalse: symbolic input throws, and every constant, FALSE included,
		/// comes back as the result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConstantGuard(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ( (((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(arg))).symbolicP( ) ) throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if ((arg) == ((Sexp)(Globals.FALSE))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Globals.FALSE))); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(arg)));
		}
		/// <summary>
		/// Starts a fresh match from the empty PairFrame. The first element goes to
		/// MatchPairFunctor, and each frame it yields is flatmapped into the delayed call with
		/// selector 26, which receives the remaining elements. An empty list gives the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Frame cframe = PairFrame.nil;
			if ((exp) != ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(MatchPairFunctor(exp.car, cframe, env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 26, exp.cdr, env, globals)); else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Accepts a list of exactly one element. For example, (g) passes g on, while () and (g h)
		/// give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleGoal(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if (((exp) != ((Sexp)(Compound.nil))) && (exp.cdr) == ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandCheckedGoal(exp.car, cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// wfeCheckExpression must return a non-null value, which ExpandBinaryGoal then walks as a
		/// Compound.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandCheckedGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandBinaryGoal((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp), cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Walks a list of exactly three elements: the first is bound to FAtom, the second to Name,
		/// and the third must be the last and goes to ExpandTailGoal. For (f n c), FAtom = f and
		/// Name = n, and c is matched next, while (f n) or (f n c d) give the empty stream. The
		/// frame returned by addBinding replaces cframe, so each step sees the earlier bindings.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandBinaryGoal(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp) != ((Sexp)(Compound.nil))) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.FAtom, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
				exp = exp.cdr;
			}
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
			if ((exp) != ((Sexp)(Compound.nil))) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.Name, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car)));
				exp = exp.cdr;
			}
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
			if (((exp) != ((Sexp)(Compound.nil))) && (exp.cdr) == ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandTailGoal(exp.car, cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// The third element must be a ClassMarker form; its arguments go on to the segment scan
		/// that binds Prev.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTailGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.ClassMarker))) != null) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandSegmentGoal(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Segment start and cursor both begin at the first argument, so Prev starts empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentGoal(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandSegmentList(exp, exp, cframe, env, globals))));
		}
		/// <summary>
		/// Searches the split points of the list. Prev is a SegmentAtom from iseg up to the cursor
		/// exp, and at each position ExpandGoalList must match from the cursor on. Prev is tried as
		/// (), then one element, then two, and so on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// saveframe lacks the Prev binding, so the promise can rebuild it from iseg and the
			// cursor when later splits resume.
			Frame saveframe = cframe;
			Flowable result = null;
			// A single SegmentAtom is bound once and widened in place by setEnd, so the Prev in
			// cframe always tracks the current cursor.
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.Prev, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(seg)));
			// The first split that yields solutions returns at once, interleaved with a promise
			// holding selector 25, the cursor, iseg and saveframe, which continues the search.
			// Returning here also stops further setEnd calls on the segment inside those
			// solutions. For (x y z) where only y is a DimListMarker form, Prev = () fails on x
			// and Prev = (x) succeeds.
			for ( ; (exp) != ((Sexp)(Compound.nil)); exp = exp.cdr, seg.setEnd(exp)) if ((result = ExpandGoalList(exp, cframe, env, globals)) != (Flowable)(KStream.theEmptyStream)) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(result))).interleave((Forzable) new GenericPromise(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 25, exp, iseg, saveframe, env, globals));
			// Reaching here means no split matched. The cursor is Compound.nil and Prev spans the
			// whole list, so ExpandGoalList yields the empty stream.
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandGoalList(exp, cframe, env, globals))));
		}
		/// <summary>
		/// The element at the cursor must be a DimListMarker form, and its solutions are flatmapped
		/// into the delayed call with selector 24 for the elements after it. An empty list yields
		/// the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandGoalList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp) != ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandFunctorGoal(exp.car, cframe, env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 24, exp.cdr, env, globals));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Binds Rest to the remaining list and yields one frame; this step has no failing case.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentOrList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(BindSegmentRest2(exp, exp, cframe, env, globals))));
		}
		/// <summary>
		/// Rest is a SegmentAtom from exp to Compound.nil, covering every element from exp to the
		/// end. The extended frame itself, cast to Flowable, is the result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentRest2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(cframe = cframe.addBinding(new Binding(TyperSymbols.Rest, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Compound.nil)))))))));
		}
		/// <summary>
		/// Matches a DimListMarker form and hands its arguments to the split search that binds
		/// PrevDim.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFunctorGoal(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(TyperSymbols.DimListMarker))) != null) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandFunctorBody(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals))));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Segment start and cursor both begin at the first argument, so PrevDim starts empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFunctorBody(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandSegmentSequence(exp, exp, cframe, env, globals))));
		}
		/// <summary>
		/// Same split search as ExpandSegmentList, one level down. PrevDim is the prefix of the
		/// DimListMarker arguments, ExpandRemainingGoals must match from the cursor on, and later
		/// splits resume through the promise with selector 23.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Frame saveframe = cframe;
			Flowable result = null;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.PrevDim, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(seg)));
			// For arguments (p q), PrevDim is tried as () and then (p) in the loop, and as (p q)
			// in the call after it.
			for ( ; (exp) != ((Sexp)(Compound.nil)); exp = exp.cdr, seg.setEnd(exp)) if ((result = ExpandRemainingGoals(exp, cframe, env, globals)) != (Flowable)(KStream.theEmptyStream)) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(result))).interleave((Forzable) new GenericPromise(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 23, exp, iseg, saveframe, env, globals));
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(ExpandRemainingGoals(exp, cframe, env, globals))));
		}
		/// <summary>
		/// Matches the cursor element with MatchFlatmapped and flatmaps each resulting frame into
		/// the delayed call with selector 22 for the rest; an empty list yields the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRemainingGoals(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if ((exp) != ((Sexp)(Compound.nil))) return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(MatchFlatmapped(exp.car, cframe, env, globals)))).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction) new GenericInternalFunction(((Zenletia.Kablok.Runtime.utils.DelayedCallInterface)(this)), 22, exp.cdr, env, globals));
			else return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(KStream.theEmptyStream)));
		}
		/// <summary>
		/// Binds RestDim to the remaining list; ReduceUnlessFalse later tests that binding with
		/// IsEmptySegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandGoalSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(BindGoalSegment(exp, exp, cframe, env, globals))));
		}
		/// <summary>
		/// RestDim runs from exp to Compound.nil. The extended frame is the only result, so this
		/// step cannot fail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindGoalSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(cframe = cframe.addBinding(new Binding(TyperSymbols.RestDim, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Compound.nil)))))))));
		}
	}
}
