/*
 * Builds a segment of definitions in the environment and then computes a Symbtype value for each
 * of its elements by matching s-expression patterns. RunRules binds Classfordef, Defs, Defs2 and
 * two boolean flags, then maps a RuleClosure built with 3 over Defs. ResetAndSolve clears the
 * flags and calls SolveClauses, which takes its result from the first of several matchers that
 * yields a frame and otherwise falls back to FinishSuccess. Each matcher checks a functor with
 * WfeHelper and binds the remaining list, or a SegmentAtom over part of it, into a Frame; the
 * empty stream means no match. Environment updates call forceAllSolutions so each one takes effect
 * before the next lookup reads it.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.uncompiler;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.lql;
using Zenletia.Kablok.Runtime.callback;
using Zenletia.Kablok.Runtime.inspector;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures{
	public partial class RuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
		/// <summary>
		/// Runs a fixed sequence of environment updates, each forced so that later lookups see
		/// earlier bindings. The order matters: Defs is defined before setVariable replaces it, and
		/// Defs2 is appended only after the conditional step on Otherhash has run. The result is
		/// the stream from MapSegment applying a RuleClosure built with 3 to the final Defs.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunRules( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.Symbtype, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Compound.nil) 
				)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.Classfordef, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)ApplyMatchedRule( env, globals ) 
				))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.Defs, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)EvaluateMatch( env, globals ) 
				))).forceAllSolutions();
			// Defs becomes Defs followed by the result of Generateadditionaldefsformodule for
			// ModName, joined by AppendSegment. crossCons builds the two-element argument list
			// (Defs extra) that apply receives.
			env.setVariable(TyperSymbols.Defs, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.AppendSegment) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.Defs) .crossCons ( env.lookupVariable(TyperSymbols.Generateadditionaldefsformodule) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.ModName) .crossCons ( Compound.nil ) ) ), ( (Flowable) null ), globals) .crossCons ( Compound.nil ) ) ) ), 
				   ( (Flowable) null ),
				   globals) 
				)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.Defs2, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.Segment) .apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ( (Flowable) null ),
				   globals) 
				))).forceAllSolutions();
			// SetModuleName is called with ModName, and Eval evaluates its result in Typerenv. The
			// returned stream is forced only for its effect and then discarded.
			env.lookupVariable(TyperSymbols.Eval) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.SetModuleName) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.ModName) .crossCons ( Compound.nil ) ) ), ( (Flowable) null ), globals) .crossCons ( env.lookupVariable(TyperSymbols.Typerenv) .crossCons ( Compound.nil ) ) ) ), 
			   ( (Flowable) null ),
			   globals) 
			.forceAllSolutions();
			// IsEmptySegment(Otherhash) feeds two chained conditional steps. Their stream is
			// forced but never returned, so only their side effects on the environment carry
			// forward, and those happen before Defs2 is appended below.
			env.lookupVariable(TyperSymbols.IsEmptySegment) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.Otherhash) .crossCons ( Compound.nil ) ), 
			   ( (Flowable) null ),
			   globals) 
			.flatmap((InternalFunction) new ifinternalfunction( 620, 619, (Ifable)this, env, globals ) 
				).flatmap((InternalFunction) new ifinternalfunction( 622, 621, (Ifable)this, env, globals ) 
				).forceAllSolutions();
			// Defs2 was bound to the result of calling Segment with no arguments. Unless the
			// conditional step above rebinds it, this append adds just that result to the end of
			// Defs.
			env.setVariable(TyperSymbols.Defs, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.AppendSegment) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.Defs) .crossCons ( env.lookupVariable(TyperSymbols.Defs2) .crossCons ( Compound.nil ) ) ) ), 
				   ( (Flowable) null ),
				   globals) 
				)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.UsertypeMember, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE 
				))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(TyperSymbols.IgnoreMember, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE 
				))).forceAllSolutions();
			// UsertypeMember and IgnoreMember are defined as FALSE just above, before the mapping,
			// because ResetAndSolve assigns both with setVariable for each element. MapSegment
			// receives the closure and Defs as its two arguments.
			return env.lookupVariable(TyperSymbols.MapSegment) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure( 3, env, globals ) 
				.crossCons ( env.lookupVariable(TyperSymbols.Defs) .crossCons ( Compound.nil ) ) ), 
				   ( (Flowable) null ),
				   globals) ;
	}

	/// <summary>
	/// Accepts only a one-element list. For (a) it returns a frame binding Pair to a, and that
	/// frame itself is the Flowable result. For () or (a b) it returns the empty stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// Without braces the two ifs nest, so a nil list and a list with a non-nil cdr both reach
		// the empty-stream return.
		if (exp!=Compound.nil)
		if (exp.cdr==Compound.nil){
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( TyperSymbols.Pair,  ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car ) ));
		return (cframe);}return KStream.theEmptyStream;

	}

	/// <summary>
	/// Takes the cdr of Pair, tests it with IsSegment, and passes the outcome through a conditional
	/// step before MapSegment applies a RuleClosure built with 4 to it. Pair must already be bound
	/// in env, as the frame from BindSingleArgument provides.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ProcessAssertion( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		return env.lookupVariable(TyperSymbols.MapSegment) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new RuleClosure( 4, env, globals ) 
			.crossCons ( env.lookupVariable(TyperSymbols.IsSegment) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.Cdr) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.Pair) .crossCons ( Compound.nil ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( Compound.nil ) ) ), 
			   ( (Flowable) null ),
			   globals) .flatmap((InternalFunction) new ifinternalfunction( 644, 643, (Ifable)this, env, globals ) 
				).crossCons ( Compound.nil ) ) ), 
		   ( (Flowable) null ),
		   globals);

	}

	/// <summary>
	/// Uses the same one-element check as BindSingleArgument but binds X instead of Pair.
	/// SolveClauses reads X as the second argument to Epair.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleValue( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if (exp!=Compound.nil)
		if (exp.cdr==Compound.nil){
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( TyperSymbols.X,  ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car ) ));
		return (cframe);}return KStream.theEmptyStream;

	}

	/// <summary>
	/// Forwards unchanged to ResetAndSolve.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResetAndSolveEntry( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		return ResetAndSolve( env, globals );

	}

	/// <summary>
	/// Both flags are reset to FALSE before SolveClauses runs, so a value left by the previous
	/// element cannot carry over. The fallback path through FinishSuccess sets IgnoreMember to
	/// TRUE. Symbtype receives whatever SolveClauses returns, and IgnoreMember's current value then
	/// drives the two chained conditional steps.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResetAndSolve( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		env.setVariable(TyperSymbols.UsertypeMember,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)).forceAllSolutions();
		env.setVariable(TyperSymbols.IgnoreMember,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)).forceAllSolutions();
		env.setVariable(TyperSymbols.Symbtype,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)SolveClauses( env, globals ))).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.IgnoreMember) .flatmap((InternalFunction) new ifinternalfunction( 640, 639, (Ifable)this, env, globals ) 
			).flatmap((InternalFunction) new ifinternalfunction( 642, 641, (Ifable)this, env, globals ) 
			);

	}

	/// <summary>
	/// Looks only at the first element of Symbtype. It reports TRUE when TryMatchInterleaved
	/// returns anything other than the shared empty stream instance. The frames themselves are
	/// dropped, so no bindings reach env.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckHeadMatches( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(TyperSymbols.Symbtype).getHead();
		
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable s;
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if ((s = TryMatchInterleaved(exp, cframe, env, globals )) != KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;

		return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;

	}

	/// <summary>
	/// Tries the ClassKeyword pattern at once and interleaves its frames with a promise that
	/// retries the same expression from the starting frame. That second alternative is computed
	/// only when a consumer pulls the interleaved stream that far.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryMatchInterleaved( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		// icframe holds the starting frame handed to the deferred alternative.
		Zenletia.Kablok.Runtime.evaluator.environments.Frame icframe = cframe;
		
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable s;
		s = MatchHeadFunctor( exp, cframe, 
			env, globals);
		
		return s
			.interleave(new GenericPromise( this,  25, new Object[]{exp, icframe, 
			env, globals} ));
	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionEntry( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		return MatchCheckedExpression( exp, cframe, env, globals );

	}

	/// <summary>
	/// Accepts exp only when WfeHelper finds InstanceKeyword as its functor. The checked
	/// expression's cdr, the arguments after the functor, is then bound as S2. For (k a b), with k
	/// as InstanceKeyword, S2 covers a and b.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCheckedExpression( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null) return MatchBodyTail( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp)).cdr, cframe, env, globals );
		else return KStream.theEmptyStream;

	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBodyTail( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		return BindBodySegment( exp, exp, cframe, env, globals );

	}

	/// <summary>
	/// S2 is bound to a SegmentAtom running from exp to nil, so it covers every remaining element.
	/// No further checks follow, so this path always yields exactly one frame.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBodySegment( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( TyperSymbols.S2,  ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Compound.nil) ) ));
		return (cframe);

	}

	/// <summary>
	/// Mirrors MatchCheckedExpression for ClassKeyword: after the functor check,
	/// BindArgumentSegment binds the whole argument list as S1.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadFunctor( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null) return MatchArgumentTail( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp)).cdr, cframe, env, globals );
		else return KStream.theEmptyStream;

	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArgumentTail( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		return BindArgumentSegment( exp, exp, cframe, env, globals );

	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentSegment( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( TyperSymbols.S1,  ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) new SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Compound.nil) ) ));
		return (cframe);

	}

	/// <summary>
	/// Builds exp from the head of Epair(Classfordef, X) and tries six matchers in order. The first
	/// one returning a non-empty stream wins, and only its first frame is adjoined to env before
	/// that branch builds its result from the bound names. If none match, control falls through to
	/// FinishSuccess.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SolveClauses( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		
		// X must already be bound, as BindSingleValue does for a one-element list.
		Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(TyperSymbols.Epair) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.Classfordef) .crossCons ( env.lookupVariable(TyperSymbols.X) .crossCons ( Compound.nil ) ) ) ), 
		   ( (Flowable) null ),
		   globals).getHead();
		
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable s;
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if ((s = CheckFunctorThenMatch( exp, cframe, env, globals )) != KStream.theEmptyStream){
			// The winning frame is adjoined so that the lookups in this branch can read the names
			// the matcher bound.
			env = env.adjoin((Frame) s.getHead());
			// Car of Pair and Elems go to Buildutframe, and Eval runs the resulting frame in
			// Typerenv.
			return env.lookupVariable(TyperSymbols.Eval) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.Buildutframe) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.Car) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.Pair) .crossCons ( Compound.nil ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( env.lookupVariable(TyperSymbols.Elems) .crossCons ( Compound.nil ) ) ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( env.lookupVariable(TyperSymbols.Typerenv) .crossCons ( Compound.nil ) ) ) ), 
			   ( (Flowable) null ),
			   globals);
		}else if ((s = z110615( exp, cframe, env, globals )) != KStream.theEmptyStream){
			env = env.adjoin((Frame) s.getHead());
			// Converttype receives TypeWord and one string: ModNameInt, DotText and Car of Pair
			// joined by StringAppend.
			return env.lookupVariable(TyperSymbols.Converttype) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.TypeWord) .crossCons ( env.lookupVariable(TyperSymbols.StringAppend) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.ModNameInt) .crossCons ( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)ConstantAtoms.DotText) .crossCons ( env.lookupVariable(TyperSymbols.Car) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.Pair) .crossCons ( Compound.nil ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( Compound.nil ) ) ) ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( Compound.nil ) ) ), 
			   ( (Flowable) null ),
			   globals);
		}else if ((s = z110627( exp, cframe, env, globals )) != KStream.theEmptyStream){
			env = env.adjoin((Frame) s.getHead());
			return m10628( env, globals );
		}else if ((s = m10648( exp, cframe, env, globals )) != KStream.theEmptyStream){
			env = env.adjoin((Frame) s.getHead());
			return z110649( env, globals );
		}else if ((s = z110685( exp, cframe, env, globals )) != KStream.theEmptyStream){
			env = env.adjoin((Frame) s.getHead());
			// crossAppend splices TypeWord's elements ahead of Args, so AmpersandFunType gets one
			// flat list. The next branch differs: it passes TypeWord and Params as two separate
			// arguments. Here the name string is ModName, DotText and Name joined together.
			return env.lookupVariable(TyperSymbols.Converttype) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.AmpersandFunType) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.TypeWord) .crossAppend ( env.lookupVariable(TyperSymbols.Args) .crossCons ( Compound.nil ) ) ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( env.lookupVariable(TyperSymbols.StringAppend) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.ModName) .crossCons ( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)ConstantAtoms.DotText) .crossCons ( env.lookupVariable(TyperSymbols.Name) .crossCons ( Compound.nil ) ) ) ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( Compound.nil ) ) ), 
			   ( (Flowable) null ),
			   globals);
		}else if ((s = MatchSpecialForm( exp, cframe, env, globals )) != KStream.theEmptyStream){
			// MatchSpecialForm's frame binds ModName to the element after Epair. Once that frame
			// is adjoined, the ModName used in the string is the one taken from the matched
			// expression.
			env = env.adjoin((Frame) s.getHead());
			return env.lookupVariable(TyperSymbols.Converttype) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.AmpersandFunType) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(TyperSymbols.TypeWord) .crossCons ( env.lookupVariable(TyperSymbols.Params) .crossCons ( Compound.nil ) ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( env.lookupVariable(TyperSymbols.StringAppend) .apply( ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.ModName) .crossCons ( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)ConstantAtoms.DotText) .crossCons ( env.lookupVariable(TyperSymbols.Name) .crossCons ( Compound.nil ) ) ) ) ), 
			   ( (Flowable) null ),
			   globals) .crossCons ( Compound.nil ) ) ), 
			   ( (Flowable) null ),
			   globals);
		}else {s = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		// No matcher produced a frame, so the empty PairFrame is used here and control continues
		// to FinishSuccess.
		env = env.adjoin((Frame) s.getHead());}

		return FinishSuccess( env, globals );

	}

	/// <summary>
	/// Sets IgnoreMember to TRUE, which ResetAndSolve reads right after SolveClauses returns. The
	/// result is VariantKeyword called with no arguments.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable FinishSuccess( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		env.setVariable(TyperSymbols.IgnoreMember,((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.VariantKeyword) .apply( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), 
		   ( (Flowable) null ),
		   globals) ;

	}

	/// <summary>
	/// Expects exp to be Epair followed by a module name and exactly one more element, and that
	/// element must have AmpersandVbInterfaceProp as its functor. For (e m (p x y)), with e and p
	/// those functors, ModName binds to m and matching continues on (x y). (e m) or (e m a b) give
	/// the empty stream.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSpecialForm( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair);
		if ( exp != null ) return MatchBindingPair2( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp) ).cdr, cframe, env, globals );
		else return KStream.theEmptyStream;

	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingPair2( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		// The first element is bound before the length check. If the check fails, that frame is
		// dropped, because only the empty stream is returned.
		if (exp!=Compound.nil)
		{cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( TyperSymbols.ModName,  ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car ) ));
		exp = exp.cdr;}else return KStream.theEmptyStream;
		// Exactly one element must remain after the module name.
		if (exp!=Compound.nil && exp.cdr==Compound.nil)
			return MatchFunctorClause( exp.car, cframe, env, globals );
		else return KStream.theEmptyStream;

	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorClause( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandVbInterfaceProp);
		if ( exp != null ) return MatchFunctorTail( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp) ).cdr, cframe, env, globals );
		else return KStream.theEmptyStream;

	}

	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		return BuildSegmentMatch( exp, exp, cframe, env, globals );

	}

	/// <summary>
	/// Binds Renames to a SegmentAtom that starts empty, with start and end both at iseg, and grows
	/// as m10688 accepts elements. The binding holds the same seg object, so setEnd below changes
	/// what Renames covers even after the frame is built. For (a b c), if a and b match and c does
	/// not, the end moves to (b c) and then (c), and z110689 gets (c) with Renames covering a and
	/// b.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSegmentMatch( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ){
		
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable s;
		// icframe is the frame before Renames is added. Per-element matches run against it and
		// thread their bindings through it, while z110689 receives cframe, which carries Renames.
		Zenletia.Kablok.Runtime.evaluator.environments.Frame icframe = cframe;
		
		SegmentAtom seg;
		cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( TyperSymbols.Renames, seg = new SegmentAtom( iseg, exp)  ));

		while (exp != Compound.nil){
		if ((s = (m10688(exp.car, icframe, 
			env, globals))) != KStream.theEmptyStream){exp = exp.cdr;
			// With one solution, the loop keeps that frame and continues. With several, it returns
			// a flatmap that hands the rest of the list, already past this element, and iseg to a
			// deferred function for each solution, and seg is not extended.
			if (s.isSingletonStream()) icframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)s.getHead();
			else {return s .flatmap((InternalFunction) new GenericInternalFunction(this, 24, new Object[]{exp, iseg, 
			env, globals} ));}}
			else return z110689( exp, cframe, 
			env, globals);
		// Moves the segment end past the element just matched.
		seg.setEnd(exp);}
		// Reached only when every element matched, so exp is nil here and Renames covers the whole
		// list.
		return z110689( exp, cframe, env, globals );

	}

}
}
