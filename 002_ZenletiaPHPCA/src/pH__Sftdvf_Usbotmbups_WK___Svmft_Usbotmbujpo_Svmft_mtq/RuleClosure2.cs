/*
 * Handles rule forms for a rule evaluator by matching an argument list into frames of variable
 * bindings, then running a body in the captured environment extended with those bindings. apply
 * picks one of five matchers by the closure id. Each matcher returns either a frame or
 * KStream.theEmptyStream. When nothing matches, apply returns a symbol unchanged or throws. Lazy
 * steps re-enter the object in two ways: through call, which maps numeric labels back to body
 * steps, and through ifmethod, which holds both outcomes of each conditional in the chains. The
 * three-part form body defines LeftType, RightType, Str and OpResult in the environment before its
 * conditional chain reads them.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq
{
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.utils;
	
	/// <summary>
	/// Each instance carries the closure id fixed at construction and the environment given to the
	/// base ClosureAtom, read back as this.env. EvaluateRulesStep creates fresh instances with id 3
	/// over its own environment, so one class serves several rule bodies.
	/// </summary>
	[System.Serializable]
	public class RuleClosure2 : ClosureAtom
	{
	
		/// <summary>
		/// Selects matcher and body in apply: 0 is a leading TRUE, 1 a leading FALSE, 2 a segment
		/// plus rest, 3 one element per mapped item, 4 a single three-part form.
		/// </summary>
		private int closureid = 0;
		
		public RuleClosure2(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Continuation entry for the GenericInternalFunction objects created in this class. Each
		/// passes the label it was built with, the state array it was given and the stream element
		/// being mapped. The state layout is fixed per label, so a label and the constructor call
		/// that packs its state must change together.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
				// Labels 0, 1, 3 and 14 resume apply's CallXOperator path. The head of arg is one
				// matched Frame; it is adjoined to the captured env, kept in the shared
				// InternalFunction.addjoinresult, and the same body as the direct path runs. State
				// holds only globals.
				case  0:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = EvaluateWithTrueHead(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case  1:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = EvaluateWithFalseHead(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case  2:
					// Label 2 is the second half of EvaluateSequence. arg is the frame already
					// holding Elements, and state carries the argument tail, env and globals, so
					// the tail is bound as Params in that same frame.
					result = BindSequenceFrame((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case  3:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = EvaluateRulesStep(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				// Labels 4 to 13 receive a condition value as arg, with state holding env then
				// globals. Each forwards to a helper that either returns the value or evaluates
				// the next operand of a short-circuit or-chain.
				case  4:
					result = ReturnFalseArgThird(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  5:
					result = DelayFalseArgumentThird(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  6:
					result = ReturnFalseOrArgThird(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  7:
					result = DelayFalseAsFirst(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  8:
					result = ReturnFalseOrArg(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  9:
					result = DelayFalseAsSecond(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  10:
					result = ReturnFalseArgument(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  11:
					result = DelayFalseArgument(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  12:
					result = KeepIfFalse(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  13:
					result = DelayIfFalse(arg, (Environment)state[0], (Globals)state[1]);
					break;
				case  14:
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = DefineAndRunRules(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Runs when the closure is applied: the matcher for closureid turns args into a frame
		/// stream. Under CallXOperator every matching frame reaches the body through flatmap and
		/// call. Otherwise only the head frame is used and the body runs at once.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable aux = null;
			switch (closureid)
			{
				// Id 3 is the per-element closure made by EvaluateRulesStep; it ignores exp and
				// always runs ApplyConsRule on its single frame.
				case  3:

					aux = BindSingleOperand(args, this.env, globals);
					if(aux != KStream.theEmptyStream)
					{
						result = ApplyConsRule(this.env.adjoin((Frame)aux.getHead()), globals);
					}
					break;
				// Id 4 accepts exactly one argument, which must be a three-part form such as (op
				// left right).
				case  4:

					aux =  EvaluateSingleExpression(args, this.env, globals);
					if(aux != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							result = DefineAndRunRules(this.env.adjoin((Frame)aux.getHead()), globals);
						}
						else
						{
							result = aux.flatmap(new GenericInternalFunction(this, 14, new object[]{globals}));
						}
					}
					break;
				// Id 2 needs a first argument that is a SegmentAtom; the remaining arguments
				// become Params.
				case  2:
					aux =  EvaluateSequence(args, this.env, globals);
					if(aux != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							result = EvaluateRulesStep(this.env.adjoin((Frame)aux.getHead()), globals);
						}
						else
						{
							result = aux.flatmap(new GenericInternalFunction(this, 3, new object[]{globals}));
						}
					}
					break;
				// Ids 1 and 0 need a first argument equal to FALSE or TRUE respectively, with the
				// rest bound as Params.
				case  1:
					aux =  MatchLeadingFalse(args, this.env, globals);
					if(aux != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							result = EvaluateWithFalseHead(this.env.adjoin((Frame)aux.getHead()), globals);
						}
						else
						{
							result = aux.flatmap(new GenericInternalFunction(this, 1, new object[]{globals}));
						}
					}
					break;
				case  0:

					aux = MatchLeadingTrue(args, this.env, globals);

					if(aux != KStream.theEmptyStream)
					{
						if(exp != RuleSymbols.CallXOperator)
						{
							result = EvaluateWithTrueHead(this.env.adjoin((Frame)aux.getHead()), globals);
						}
						else
						{
							result = aux.flatmap(new GenericInternalFunction(this, 0, new object[]{globals}));
						}
					}
					break;
			}
			// No match. Under CallXOperator the result is the empty stream, giving callers zero
			// solutions. A symbol exp is returned as is, and any other exp raises
			// OutOfTheLanguageException. aux is compared by reference with the single empty-stream
			// instance.
			if(aux == KStream.theEmptyStream)
			{
				if(exp == RuleSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}

		/// <summary>
		/// Branch bodies for the ifinternalfunction objects created in this class. Each is built
		/// with a pair of labels, one for each outcome of its condition, and both labels of every
		/// pair are handled here. The pairs form the chain started by DefineAndRunRules and the
		/// short tests of EvaluateWithFalseHead and EvaluateWithTrueHead.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label)
			{
				// 2245 first computes whether LeftType equals the DollarUnresolved type, or else
				// the DollarObject type, through labels 11 and 10. It feeds that value to the
				// 2240/2239 pair and the outcome of that to the 2242/2241 pair.
				case  2245:
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(
						env.lookupVariable(RuleSymbols.LeftType)
						.crossCons(env.lookupVariable(RuleSymbols.DollarUnresolved)
						.apply(Compound.nil, null, globals).crossCons(Compound.nil)
						), null, globals)
						.flatmap(new GenericInternalFunction(this, 11, new object[]{env, globals}))
						.flatmap(new ifinternalfunction(2240, 2239, this, env, globals))
						.flatmap(new ifinternalfunction(2242, 2241, this, env, globals));
					break;
				// 2246 builds a call of CompareToName through DotMarker on LeftSide forced to the
				// DollarString type, with RightSide forced the same way as its one parameter.
				// OpResult is then applied with that call as first operand and ZeroInteger as
				// second.
				case  2246:
					result = env.lookupVariable(RuleSymbols.OpResult).apply(
						env.lookupVariable(RuleSymbols.CallMarker).apply(
							env.lookupVariable(RuleSymbols.DotMarker).apply(
								env.lookupVariable(RuleSymbols.ForceType).apply(
									env.lookupVariable(RuleSymbols.DollarString).apply(Compound.nil, null, globals)
									.crossCons(env.lookupVariable(RuleSymbols.LeftSide).crossCons(Compound.nil)),
									null, globals)
								.crossCons(AtomTable.CompareToName.crossCons(Compound.nil)),
								null, globals)
							.crossCons(env.lookupVariable(RuleSymbols.ParamMarker).apply(
								env.lookupVariable(RuleSymbols.ForceType).apply(
									env.lookupVariable(RuleSymbols.DollarString).apply(Compound.nil, null, globals)
									.crossCons(env.lookupVariable(RuleSymbols.RightSide).crossCons(Compound.nil)),
									null, globals)
								.crossCons(Compound.nil),
								null, globals)
							.crossCons(Compound.nil)),
							null, globals)
						.crossCons(AtomTable.ZeroInteger.crossCons(Compound.nil)),
						null, globals);
					break;
				// 2243, 2239 and 2233 yield plain FALSE as the other outcome of their pair, so the
				// next ifinternalfunction in the chain sees a false condition.
				case  2243:
					result = Globals.FALSE;
					break;
				// 2244 computes whether LeftType or RightType equals the DollarString type; label
				// 13 evaluates the RightType test only when the LeftType test returned FALSE.
				case  2244:
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(
						env.lookupVariable(RuleSymbols.LeftType)
						.crossCons(env.lookupVariable(RuleSymbols.DollarString)
						.apply(Compound.nil, null, globals).crossCons(Compound.nil)
						), null, globals)
						.flatmap(new GenericInternalFunction(this, 13, new object[]{env, globals}));
					break;
				// 2241 asks whether LeftType or, through labels 7 and 6, RightType is a
				// DollarArray form, and hands the answer to the 2238/2237 pair.
				case  2241:
					result = IsFirstFormMatch(env, globals)
						.flatmap(new GenericInternalFunction(this, 7, new object[]{env, globals}))
						.flatmap(new ifinternalfunction(2238, 2237, this, env, globals));
					break;
				// 2242, 2238 and 2236 each emit the LogOperatorBehaveDiff warning as a
				// pre-statement. 2238 also builds a new OpResult form; the other two return nil.
				case  2242:
					result = RunSetupSolutions(env, globals);
					break;
				case  2239:
					result = Globals.FALSE;
					break;
				// 2240 repeats the test of 2245 for RightType: DollarUnresolved, else DollarObject
				// through labels 9 and 8.
				case  2240:
					result = env.lookupVariable(RuleSymbols.EqualCheck).apply(
						env.lookupVariable(RuleSymbols.RightType)
						.crossCons(env.lookupVariable(RuleSymbols.DollarUnresolved)
						.apply(Compound.nil, null, globals).crossCons(Compound.nil)
						), null, globals)
						.flatmap(new GenericInternalFunction(this, 9, new object[]{env, globals}));
					break;
				case  2237:
					// 2237 asks SymbolTableIsClass about the handle of LeftType or, through labels
					// 5 and 4, of RightType, and hands the answer to the 2236/2235 pair.
					result = env.lookupVariable(RuleSymbols.SymbolTableIsClass)
						.apply(MUtils.the_sexecuting(RuleSymbols.GetHandle, env.lookupVariable(RuleSymbols.LeftType))
						.apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)
						.flatmap(new GenericInternalFunction(this, 5, new object[]{env, globals}))
						.flatmap(new ifinternalfunction(2236, 2235, this, env, globals));
					break;
				case  2238:
					result = RunAssertAndEvaluate(env, globals);
					break;
				case  2235:
					// 2235 feeds the constant TRUE into a final pair whose outcomes are nil (2234)
					// or FALSE (2233).
					result = Globals.TRUE.flatmap(new ifinternalfunction(2234, 2233, this, env, globals));
					break;
				case  2236:
					result = RunAssertNil(env, globals);
					break;
				case  2233:
					result = Globals.FALSE;
					break;
				case  2234:
					result = Compound.nil;
					break;
				case  2231:
					// 2231 and 2232 finish EvaluateWithFalseHead: either FalseMarker with no
					// arguments, or IdMarker applied to the list holding AtomTable.FalseString.
					// 2229 and 2230 do the same for the true case with TrueMarker and
					// AtomTable.TrueString.
					result = env.lookupVariable(RuleSymbols.FalseMarker).apply(Compound.nil, null, globals);
					break;
				case  2232:
					// The one-element list is built on first use and kept in
					// AtomTable.CachedCompound11, which EvaluateWithFalseHead checks the same way,
					// so later calls reuse that one instance.
					if(AtomTable.CachedCompound11 == null)
						AtomTable.CachedCompound11 = new Compound(AtomTable.FalseString, Compound.nil);
					result = env.lookupVariable(RuleSymbols.IdMarker).apply(AtomTable.CachedCompound11, null, globals);
					break;
				case  2229:
					result = env.lookupVariable(RuleSymbols.TrueMarker).apply(Compound.nil, null, globals);
					break;
				case  2230:
					if(AtomTable.CachedCompound12 == null)
						AtomTable.CachedCompound12 = new Compound(AtomTable.TrueString, Compound.nil);
					result = env.lookupVariable(RuleSymbols.IdMarker).apply(AtomTable.CachedCompound12, null, globals);
					break;
			}
			return result;
		}

		/// <summary>
		/// Matcher for id 4. It succeeds only for a list of exactly one element, then validates
		/// that element as a three-part form. An empty list, or one with two or more elements,
		/// gives the empty stream.
		/// </summary>
		public Flowable EvaluateSingleExpression(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchExpression(exp.car, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// wfeCheckExpression returns either the expression to match, cast to Compound here, or
		/// null, which ends the match with no frames.
		/// </summary>
		public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeCheckExpression(exp)) != null)
				return BindThreeOperands((Compound)exp, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Binds the three positions in order; for example (op a b) gives Op=op, LeftSide=a,
		/// RightSide=b. Any length other than 3 fails. The returned Frame itself serves as the
		/// one-solution stream.
		/// </summary>
		public Flowable BindThreeOperands(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 3)
			{
				cframe = cframe.addBinding(new Binding(RuleSymbols.Op, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(RuleSymbols.LeftSide, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(RuleSymbols.RightSide, exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Defines four variables in env and forces each definition before the chain reads them:
		/// LeftType and RightType from GetType of each side, Str as TRUE, and OpResult from
		/// ClassifyForm. Str must be defined before OpResult, because ClassifyForm sets Str to
		/// FALSE for DollarEqual and DollarNotEqual; the reverse order would reset it to TRUE.
		/// </summary>
		public Flowable DefineAndRunRules(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(RuleSymbols.LeftType, env.lookupVariable(RuleSymbols.GetType)
				.apply(env.lookupVariable(RuleSymbols.LeftSide).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(RuleSymbols.RightType, env.lookupVariable(RuleSymbols.GetType)
				.apply(env.lookupVariable(RuleSymbols.RightSide).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(RuleSymbols.Str, Globals.TRUE)).forceAllSolutions();
			((Sexp)env.defineVariable(RuleSymbols.OpResult, ClassifyForm(env, globals))).forceAllSolutions();
			// Str is the condition of the 2244/2243 pair, whose result is the condition of the
			// 2246/2245 pair.
			return env.lookupVariable(RuleSymbols.Str)
				.flatmap(new ifinternalfunction(2244, 2243, this, env, globals))
				.flatmap(new ifinternalfunction(2246, 2245, this, env, globals));
		}

		/// <summary>
		/// Each segment binder wraps exp as a SegmentAtom ending at nil and returns the frame
		/// extended by one binding. They differ only in the variable bound: Elements here, then
		/// Params, S0, S0, and Params in BindTailSegment and BindTrueTail.
		/// </summary>
		public Flowable BindSegmentFrame(Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals) =>
				
		cframe = cframe.addBinding(
						new Binding(RuleSymbols.Elements, 
							 new SegmentAtom(exp, Compound.nil))
						);
		
		public Flowable BindSequenceSegment(Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals) =>
				
		cframe = cframe.addBinding(
						new Binding(RuleSymbols.Params, 
							 new SegmentAtom(exp, Compound.nil))
						);

		public Flowable BindSecondSegment(Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals) =>
				
		cframe = cframe.addBinding(
						new Binding(RuleSymbols.S0, 
							 new SegmentAtom(exp, Compound.nil))
						);

		public Flowable BindSegmentAtom(Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals) =>
				
		cframe = cframe.addBinding(
						new Binding(RuleSymbols.S0, 
							 new SegmentAtom(exp, Compound.nil))
						);
		
		/// <summary>
		/// Last step of the 2244 or-chain. A symbolic condition throws, and any constant, FALSE
		/// included, is returned unchanged, so the chain's value is the RightType test.
		/// </summary>
		public Flowable KeepIfFalse(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
		}
		
		/// <summary>
		/// Short-circuit or. A constant other than FALSE from the LeftType test is the answer; only
		/// FALSE leads to the RightType DollarString test, whose value passes through label 12.
		/// </summary>
		public Flowable DelayIfFalse(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) {
				return env.lookupVariable(RuleSymbols.EqualCheck).apply(
		              env.lookupVariable(RuleSymbols.RightType).crossCons(
		              env.lookupVariable(RuleSymbols.DollarString)
				      .apply(Compound.nil, null, globals).crossCons(Compound.nil)
				      ), null, globals)
				    .flatmap(new GenericInternalFunction(this, 12, new object[]{env, globals}));
			
			}
			else return arg;
		}

		/// <summary>
		/// Pass-through for the LeftType DollarObject test reached through label 10, with the same
		/// symbolic check.
		/// </summary>
		public Flowable ReturnFalseArgument(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
		}
		
		/// <summary>
		/// Or-step of 2245: when LeftType is not DollarUnresolved, it is tested against
		/// DollarObject instead.
		/// </summary>
		public Flowable DelayFalseArgument(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) {
				return env.lookupVariable(RuleSymbols.EqualCheck).apply(
		              env.lookupVariable(RuleSymbols.LeftType)
		              .crossCons(
		              env.lookupVariable(RuleSymbols.DollarObject)
				      .apply(Compound.nil, null, globals).crossCons(Compound.nil)
				      ), null, globals)
				    .flatmap(new GenericInternalFunction(this, 10, new object[]{env, globals}));
			
			}
			else return arg;
		}

		/// <summary>
		/// Same or-step as DelayFalseArgument, for RightType under 2240, finishing through label 8.
		/// </summary>
		public Flowable DelayFalseAsSecond(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) {
				return env.lookupVariable(RuleSymbols.EqualCheck).apply(
		              env.lookupVariable(RuleSymbols.RightType)
		              .crossCons(
		              env.lookupVariable(RuleSymbols.DollarObject)
				      .apply(Compound.nil, null, globals).crossCons(Compound.nil)
				      ), null, globals)
				    .flatmap(new GenericInternalFunction(this, 8, new object[]{env, globals}));
			
			}
			else return arg;
		}
		
		/// <summary>
		/// Pass-through end of the RightType chain of label 8; a symbolic value still throws.
		/// </summary>
		public Flowable ReturnFalseOrArg(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
		}
		
		/// <summary>
		/// Gets AddPreStats of StatementsControl through MUtils.the_sexecuting and applies it to
		/// the PrintWarning form built from LogOperatorBehaveDiff. All solutions are forced so the
		/// side effect happens before nil is returned.
		/// </summary>
		public Flowable RunSetupSolutions(Environment env, Globals globals)
		{
			MUtils.the_sexecuting(RuleSymbols.AddPreStats, env.lookupVariable(RuleSymbols.StatementsControl)).apply(
		    env.lookupVariable(RuleSymbols.PrintWarning)
		    .apply(env.lookupVariable(RuleSymbols.LogOperatorBehaveDiff)
		     .crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return Compound.nil;
		}
		
		/// <summary>
		/// Reduces the DollarArray match on the head of LeftType to TRUE or FALSE; the S0 binding
		/// the match produces is not kept.
		/// </summary>
		public Flowable IsFirstFormMatch(Environment env, Globals globals)
		{
			Sexp parses = env.lookupVariable(RuleSymbols.LeftType).getHead();
			Flowable bindstream = null;
			Frame bindings = PairFrame.nil;
			if((bindstream = TryMatchFirst(parses, bindings, env, globals)) != KStream.theEmptyStream)
			{
				return Globals.TRUE;
			}
			else
			{ 
				bindstream = PairFrame.nil;
				return Globals.FALSE;
			}
		}

		/// <summary>
		/// wfeFunctorCheckExpression returns the expression when its functor is DollarArray, else
		/// null. The arguments after the functor become the S0 segment, so every passing check
		/// yields a frame.
		/// </summary>
		public Flowable TryMatchFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarArray)) != null)
				return MatchCdrSegment(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchCdrSegment(Compound exp, Frame cframe, Environment env, Globals globals) =>
		
		BindSegmentAtom(exp, exp, cframe, env, globals);

		/// <summary>
		/// Or-step of 2241: RightType is tested for an array form only when LeftType was not one.
		/// </summary>
		public Flowable DelayFalseAsFirst(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) {
				return IsHeadMatchesSecond(env, globals)
				    .flatmap(new GenericInternalFunction(this, 6, new object[]{env, globals}));
			
			}
			else return arg;
		}
		
		/// <summary>
		/// Same reduction to TRUE or FALSE as IsFirstFormMatch, applied to the head of RightType.
		/// </summary>
		public Flowable IsHeadMatchesSecond(Environment env, Globals globals)
		{
			Sexp parses = env.lookupVariable(RuleSymbols.RightType).getHead();
			Flowable bindstream = null;
			Frame bindings = PairFrame.nil;
			if((bindstream = TryMatchSecond(parses, bindings, env, globals)) != KStream.theEmptyStream)
			{
				return Globals.TRUE;
			}
			else
			{ 
				bindstream = PairFrame.nil;
				return Globals.FALSE;
			}
		}

		public Flowable TryMatchSecond(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.DollarArray)) != null)
				return MatchSecondCdr(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchSecondCdr(Compound exp, Frame cframe, Environment env, Globals globals) =>
		
		BindSecondSegment(exp, exp, cframe, env, globals);

		/// <summary>
		/// Pass-through end of the array or-chain of label 6.
		/// </summary>
		public Flowable ReturnFalseOrArgThird(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
		}


		/// <summary>
		/// Emits the same warning as RunSetupSolutions, then returns OpResult applied to Arrow of
		/// LeftSide and Arrow of RightSide.
		/// </summary>
		public Flowable RunAssertAndEvaluate(Environment env, Globals globals)
		{
			MUtils.the_sexecuting(RuleSymbols.AddPreStats, env.lookupVariable(RuleSymbols.StatementsControl)).apply(
		    env.lookupVariable(RuleSymbols.PrintWarning)
		    .apply(env.lookupVariable(RuleSymbols.LogOperatorBehaveDiff)
		     .crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.OpResult).apply(
		                  env.lookupVariable(RuleSymbols.Arrow)
		                  .apply(env.lookupVariable(RuleSymbols.LeftSide)
		                  .crossCons(Compound.nil), null, globals)
		                  .crossCons(env.lookupVariable(RuleSymbols.Arrow)
				  .apply(env.lookupVariable(RuleSymbols.RightSide)
				  .crossCons(Compound.nil), null, globals)
				  .crossCons(Compound.nil)
		                  ), 
		                  null, globals);
		}


		/// <summary>
		/// Or-step of 2237: if LeftType's handle is not a class, SymbolTableIsClass is asked about
		/// RightType's handle, ending through label 4.
		/// </summary>
		public Flowable DelayFalseArgumentThird(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) {
				return env.lookupVariable(RuleSymbols.SymbolTableIsClass)
		              .apply(MUtils.the_sexecuting(RuleSymbols.GetHandle, env.lookupVariable(RuleSymbols.RightType)).apply(Compound.nil, null, globals).crossCons(Compound.nil)
				    ,null, globals)
				    .flatmap(new GenericInternalFunction(this, 4, new object[]{env, globals}));
			
			}
			else return arg;
		}
		
		/// <summary>
		/// Pass-through end of the class or-chain of label 4.
		/// </summary>
		public Flowable ReturnFalseArgThird(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
		}
		
		/// <summary>
		/// Same forced warning as RunSetupSolutions, then nil.
		/// </summary>
		public Flowable RunAssertNil(Environment env, Globals globals)
		{
			MUtils.the_sexecuting(RuleSymbols.AddPreStats, env.lookupVariable(RuleSymbols.StatementsControl)).apply(
		    env.lookupVariable(RuleSymbols.PrintWarning)
		    .apply(env.lookupVariable(RuleSymbols.LogOperatorBehaveDiff)
		     .crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return Compound.nil;
		}

		/// <summary>
		/// Maps the head of Op to a comparison marker by trying six matchers in order; the first
		/// hit wins. For example, Op bound to DollarGreaterOrEqual, or to a typed expression
		/// wrapping it, returns GreaterOrEqualMarker with Str left TRUE.
		/// </summary>
		public Flowable ClassifyForm(Environment env, Globals globals)
		{
			Sexp parses = env.lookupVariable(RuleSymbols.Op).getHead();
			Flowable bindstream = null;
			Frame bindings = PairFrame.nil;
			if((bindstream = MatchSymbolFirst(parses, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)bindstream.getHead());
				return RuleSymbols.LessThanMarker;
			}
			else if((bindstream = MatchSymbolSecond(parses, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)bindstream.getHead());
				return RuleSymbols.LessOrEqualMarker;
			}
			else if((bindstream = MatchSymbolAlt(parses, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)bindstream.getHead());
				return RuleSymbols.GreaterThanMarker;
			}
			else if((bindstream = MatchSymbolConst(parses, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)bindstream.getHead());
				return RuleSymbols.GreaterOrEqualMarker;
			}
			else if((bindstream = MatchTrueSymbol(parses, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				// The not-equal and equal operators also set Str to FALSE in env before returning
				// their marker, and DefineAndRunRules reads that when its chain starts.
				env = env.adjoin((Frame)bindstream.getHead());
				return SetFalseAndReturnRoot(env, globals);
			}
			else if((bindstream = MatchFalseSymbol(parses, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)bindstream.getHead());
				return SetFalseAndReturnDone(env, globals);
			}
			else
			{ 
				// Any other operator gives EqualMarker with Str untouched.
				bindstream = PairFrame.nil;
				env = env.adjoin((Frame)bindstream.getHead());
				return RuleSymbols.EqualMarker;
			}
		}

		/// <summary>
		/// setVariable changes the Str binding that DefineAndRunRules created. Forcing it applies
		/// the change before the marker is returned.
		/// </summary>
		public Flowable SetFalseAndReturnDone(Environment env, Globals globals)
		{
			env.setVariable(RuleSymbols.Str, Globals.FALSE).forceAllSolutions();
			return RuleSymbols.EqualMarker;
		}

		/// <summary>
		/// The nested ifs without braces mean: succeed when expr equals DollarEqual; otherwise
		/// succeed only when it is a typed expression whose inner expression equals DollarEqual.
		/// Success returns cframe unchanged.
		/// </summary>
		public Flowable MatchFalseSymbol(Sexp expr, Frame cframe,
       Environment env, Globals globals)
		{
			if (!expr.equalp(RuleSymbols.DollarEqual))
			if (!expr.typedExpressionp() || !expr.getExpression().equalp(RuleSymbols.DollarEqual)) return KStream.theEmptyStream;
			return cframe;
		}
		
		public Flowable SetFalseAndReturnRoot(Environment env, Globals globals)
		{
			env.setVariable(RuleSymbols.Str, Globals.FALSE).forceAllSolutions();
			return RuleSymbols.NotEqualMarker;
		}

		/// <summary>
		/// Same two-level test as MatchFalseSymbol, for DollarNotEqual.
		/// </summary>
		public Flowable MatchTrueSymbol(Sexp expr, Frame cframe,
       Environment env, Globals globals)
		{
			if (!expr.equalp(RuleSymbols.DollarNotEqual))
			if (!expr.typedExpressionp() || !expr.getExpression().equalp(RuleSymbols.DollarNotEqual)) return KStream.theEmptyStream;
			return cframe;
		}
		
		/// <summary>
		/// Same test for DollarGreaterOrEqual.
		/// </summary>
		public Flowable MatchSymbolConst(Sexp expr, Frame cframe,
       Environment env, Globals globals)
		{
			if (!expr.equalp(RuleSymbols.DollarGreaterOrEqual))
			if (!expr.typedExpressionp() || !expr.getExpression().equalp(RuleSymbols.DollarGreaterOrEqual)) return KStream.theEmptyStream;
			return cframe;
		}

		/// <summary>
		/// Same test for DollarGreaterThan.
		/// </summary>
		public Flowable MatchSymbolAlt(Sexp expr, Frame cframe,
       Environment env, Globals globals)
		{
			if (!expr.equalp(RuleSymbols.DollarGreaterThan))
			if (!expr.typedExpressionp() || !expr.getExpression().equalp(RuleSymbols.DollarGreaterThan)) return KStream.theEmptyStream;
			return cframe;
		}

		/// <summary>
		/// Same test for DollarLessOrEqual.
		/// </summary>
		public Flowable MatchSymbolSecond(Sexp expr, Frame cframe,
       Environment env, Globals globals)
		{
			if (!expr.equalp(RuleSymbols.DollarLessOrEqual))
			if (!expr.typedExpressionp() || !expr.getExpression().equalp(RuleSymbols.DollarLessOrEqual)) return KStream.theEmptyStream;
			return cframe;
		}
		
		/// <summary>
		/// Same test for DollarLessThan.
		/// </summary>
		public Flowable MatchSymbolFirst(Sexp expr, Frame cframe,
       Environment env, Globals globals)
		{
			if (!expr.equalp(RuleSymbols.DollarLessThan))
			if (!expr.typedExpressionp() || !expr.getExpression().equalp(RuleSymbols.DollarLessThan)) return KStream.theEmptyStream;
			return cframe;
		}

		/// <summary>
		/// Matcher for id 2. An empty argument list fails. Otherwise the first argument is expanded
		/// into the Elements binding, and label 2 binds the tail as Params in each resulting frame.
		/// Example: (seg(a b) p q) gives Elements=(a b) and Params=(p q).
		/// </summary>
		public Flowable EvaluateSequence(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil) return ExpandSegmentAtom(exp.car, cframe, env, globals)
				    .flatmap(new GenericInternalFunction(this, 2, new object[]{exp.cdr, env, globals}));
			else return KStream.theEmptyStream;
		}
		
		public Flowable BindSequenceFrame(Compound exp, Frame cframe, Environment env, Globals globals) =>
		
		BindSequenceSegment(exp, exp, cframe, env, globals);

		/// <summary>
		/// Only a SegmentAtom first argument matches; its segment value becomes Elements.
		/// </summary>
		public Flowable ExpandSegmentAtom(Sexp exp,Frame cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
				return ExpandSegment(
					  ((SegmentAtom)exp).segmentValue()				
					, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public Flowable ExpandSegment(Compound exp,Frame cframe, Environment env, Globals globals) =>
				BindSegmentFrame(exp, exp, cframe, env, globals);
		
		/// <summary>
		/// Applies MapSegment to a fresh id-3 closure over this env and to the Elements value. When
		/// that closure is applied to one element x, BindSingleOperand binds XSymbol=x and
		/// ApplyConsRule applies Arrow to x followed by the Params elements, for example (a p q).
		/// Params is reached through the captured env.
		/// </summary>
		public Flowable EvaluateRulesStep(Environment env, Globals globals) =>
		
		env.lookupVariable(RuleSymbols.MapSegment).apply(
		  new RuleClosure2(3, env, globals).crossCons(
		                             env.lookupVariable(RuleSymbols.Elements)
				 .crossCons(Compound.nil)), 
		                             null, globals);

		/// <summary>
		/// Exactly one argument is accepted and bound as XSymbol; an empty or longer list fails.
		/// </summary>
		public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(
						new Binding(RuleSymbols.XSymbol, 
							 exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Params is joined with crossAppend rather than crossCons, so its elements follow XSymbol
		/// in the argument list instead of forming one nested element.
		/// </summary>
		public Flowable ApplyConsRule(Environment env, Globals globals) =>
		
		env.lookupVariable(RuleSymbols.Arrow).apply(
		  env.lookupVariable(RuleSymbols.XSymbol)
		  .crossCons(env.lookupVariable(RuleSymbols.Params)
		             .crossAppend(Compound.nil)), 
		             null, globals);

		/// <summary>
		/// The first argument must equal FALSE by equalp, and an empty list fails. The rest,
		/// possibly empty, is bound as Params.
		/// </summary>
		public Flowable MatchLeadingFalse(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.car.equalp(Globals.FALSE))
				exp = exp.cdr;
			else return KStream.theEmptyStream;
			return BindTailSegment(exp, exp, cframe, env, globals);
		}

		public Flowable BindTailSegment(Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals) =>
				
		cframe = cframe.addBinding(
						new Binding(RuleSymbols.Params, 
							 new SegmentAtom(exp, Compound.nil))
						);
		
		/// <summary>
		/// Gets IsConstantDefined of SymbolTableVar and applies it to the cached list holding
		/// AtomTable.FalseString, then hands the answer to the 2232/2231 pair.
		/// </summary>
		public Flowable EvaluateWithFalseHead(Environment env, Globals globals)
		{
			Flowable check = MUtils.the_sexecuting(RuleSymbols.IsConstantDefined, 
                          env.lookupVariable(RuleSymbols.SymbolTableVar));
			if(AtomTable.CachedCompound11 == null)
				AtomTable.CachedCompound11 = new Compound(AtomTable.FalseString, Compound.nil);
			return check.apply(AtomTable.CachedCompound11, null, globals)
				.flatmap(new ifinternalfunction(2232, 2231, this, env, globals));
		}

		/// <summary>
		/// Mirror of MatchLeadingFalse: the first argument must equal TRUE, and the rest becomes
		/// Params.
		/// </summary>
		public Flowable MatchLeadingTrue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil && exp.car.equalp(Globals.TRUE))
				exp = exp.cdr;
			else return KStream.theEmptyStream;
			return BindTrueTail(exp, exp, cframe, env, globals);
		}

		public Flowable BindTrueTail(Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals) =>
				
		cframe = cframe.addBinding(
						new Binding(RuleSymbols.Params, 
							 new SegmentAtom(exp, Compound.nil))
						);
		
		/// <summary>
		/// Mirror of EvaluateWithFalseHead for AtomTable.TrueString, sharing CachedCompound12 with
		/// ifmethod label 2230 and continuing through the 2230/2229 pair.
		/// </summary>
		public Flowable EvaluateWithTrueHead(Environment env, Globals globals)
		{
			Flowable check = MUtils.the_sexecuting(RuleSymbols.IsConstantDefined, 
                          env.lookupVariable(RuleSymbols.SymbolTableVar));
			if(AtomTable.CachedCompound12 == null)
				AtomTable.CachedCompound12 = new Compound(AtomTable.TrueString, Compound.nil);
			return check.apply(AtomTable.CachedCompound12, null, globals)
				.flatmap(new ifinternalfunction(2230, 2229, this, env, globals));
		}
		
	}
}
