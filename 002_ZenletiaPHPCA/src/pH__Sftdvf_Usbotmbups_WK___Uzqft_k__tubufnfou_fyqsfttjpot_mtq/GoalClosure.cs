/*
 * Implements one closure with four alternative clauses, chosen by an id given at construction.
 * When applied, it matches the argument list against the chosen clause's pattern, which yields
 * either a frame of bindings or the empty stream. On a match it evaluates that clause's body in
 * the captured environment adjoined with the frame. Clause 3 splits its matching across a flatmap
 * that resumes through call with label 1. When exp is CallXOperatorSymbol, clauses 1 and 3 defer
 * their bodies the same way through labels 0 and 2. Clause 1's body branches through
 * ifinternalfunction using the two labels that ifmethod handles.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	/// <summary>
	/// The clause is fixed by closureid. env is captured through the base constructor, and every
	/// clause body is evaluated against it, extended by that clause's match frame.
	/// </summary>
	[System.Serializable]
	public class GoalClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom 
	{
		/// <summary>
		/// Branch callback for the conditional built in EvalClause1. Label 827 yields TRUE, label
		/// 828 evaluates the initialisation call below, and any other label returns null. Name must
		/// already be bound in env before label 828 runs.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
			switch(label)
			{
			case 827:
				_result = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
				break;
			case 828:
				// Read from the inside out: StringAppend joins GetSupportClassname() with
				// PhpLiterals.OrderedMapSuffix, and PercentId wraps that. PercentCall then applies
				// it to PercentParam(), and PercentNew wraps the call. That one expression is
				// appended after the elements of Name with crossAppend, and the whole list becomes
				// SetVarInitValue's arguments.
				_result = env.lookupVariable(SymbolCatalog.SetVarInitValueSymbol).apply(env.lookupVariable(SymbolCatalog.NameSymbol).crossAppend(env.lookupVariable(SymbolCatalog.PercentNewSymbol).apply(env.lookupVariable(SymbolCatalog.PercentCallSymbol).apply(env.lookupVariable(SymbolCatalog.PercentIdSymbol).apply(env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.GetSupportClassnameSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpLiterals.OrderedMapSuffix).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolCatalog.PercentParamSymbol).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
				break;
			}
			
			
			return _result;
		}
		/// <summary>
		/// First stage of clause 3. It accepts only a one-element argument list (non-nil with a nil
		/// tail) and passes the element on with an empty frame. For example, (e) continues with e,
		/// while () or (e f) give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause3(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return BindClause3Id(exp.car,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds Id to the whole element first. It then continues lazily: flatmap over the frame
		/// calls back into call with label 1 and state {exp, env, globals}, so that the IdOperator
		/// check runs on that frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindClause3Id(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.IdSymbol,exp));
			_result = cframe;
			return _result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[] { exp,env,globals }));
		}
		/// <summary>
		/// Label 1 resumes here. The frame arrives as the flatmap argument, already holding Id, and
		/// the same element is now checked as an IdOperator form.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ContinueClause3(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return MatchIdOperator(exp,cframe,env,globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchIdOperator(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			// wfeFunctorCheckExpression returns null unless exp is a form headed by
			// IdOperatorSymbol. Otherwise it returns a Compound whose cdr is the operand list.
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.IdOperatorSymbol)) != null)
				return MatchIdOperatorArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly one operand and binds it to X. The finished clause 3 frame therefore
		/// holds Id (the whole form) and X (its operand). Zero operands, or two or more, give the
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchIdOperatorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.XSymbol,exp.car));
				return cframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Clause 3 body. It computes ContextClassification of Id through the_sexecuting and
		/// applies EqualPredicate to that result and the literal symbol ConstantNameSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalClause3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolCatalog.ContextClassificationSymbol,env.lookupVariable(SymbolCatalog.IdSymbol)).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)SymbolCatalog.ConstantNameSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
		}
		/// <summary>
		/// Clause 2 pattern. Any one-element argument list matches and binds its element to X.
		/// EvalClause2 ignores X and returns FALSE.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.XSymbol,exp.car));
				return cframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalClause2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// Clause 1 pattern. The list must have one element, and that element must be an
		/// ArrayAccessOperator form with at least one operand.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause1(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
				return MatchArrayAccess(exp.car,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArrayAccess(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrayAccessOperatorSymbol)) != null)
				return MatchArrayAccessArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the first operand to Id and the remaining operands to Index as a segment. For
		/// example, operands (a i j) bind Id=a and Index to the segment over (i j). Operands (a)
		/// give Index a segment over nil, and no operands at all yield the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArrayAccessArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.IdSymbol,exp.car));
				exp = exp.cdr;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return BindIndexSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// The segment runs from exp up to Compound.nil, which is the rest of the list. The
		/// returned Frame is itself a Flowable and serves as the match result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindIndexSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.IndexSymbol,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Clause 1 body. It first defines Name as the result of applying CalcHandle of Id,
		/// obtained through the_sexecuting, to no arguments. It forces all solutions of that
		/// definition so Name is bound before the 828 branch reads it. It then flatmaps the TRUE or
		/// FALSE from IsArrayOperatorType through ifinternalfunction with labels 828 and 827.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalClause1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(SymbolCatalog.NameSymbol,Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolCatalog.CalcHandleSymbol,env.lookupVariable(SymbolCatalog.IdSymbol)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals)))).forceAllSolutions();
			return IsArrayOperatorType(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(828, 827, ((Zenletia.Kablok.Runtime.utils.Ifable)this),env,globals));
		}
		/// <summary>
		/// Tests the type of Id by applying GetType to Id and examining only the head of the
		/// result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsArrayOperatorType(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp expr = env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.IdSymbol).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Only whether the match is empty matters here, and the frame binding S0 is discarded.
			// MatchArrayOperatorArgs has no failing path, so the answer is TRUE exactly when the
			// head is an ArrayOperator form, whatever its operands.
			if((_result = MatchArrayOperator(expr,cframe,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArrayOperator(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrayOperatorSymbol)) != null)
				return MatchArrayOperatorArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Accepts any operand list, including an empty one, and binds the whole list to S0 as a
		/// segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchArrayOperatorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return BindS0Segment(exp,exp,cframe,env,globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindS0Segment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.S0Symbol,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Clause 0 pattern. It uses the same one-element check as clause 2 and binds X.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchClause0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolCatalog.XSymbol,exp.car));
				return cframe;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Returns the empty list Compound.nil, whatever X holds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvalClause0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
		/// <summary>
		/// Continuation entry for the GenericInternalFunction callbacks created in this class.
		/// Labels 0 and 2 take arg.getHead() as the match frame, adjoin it to the closure env and
		/// run the clause 1 or clause 3 body; there state holds only globals. Label 1 receives the
		/// frame as arg, with state {exp, env, globals} from BindClause3Id. Any other label returns
		/// null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) 
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null;
			switch(label)
			{
			case 0:
				// The adjoined environment passes through InternalFunction.addjoinresult, a static
				// field shared by every caller, and is read back on the next line.
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()));
				_result = EvalClause1(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			case 1:
				_result = ContinueClause3((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				break;
			case 2:
				Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead()));
				_result = EvalClause3(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				break;
			}
			return _result;
		}
		/// <summary>
		/// Entry point when the closure is applied; closureid selects which clause's pattern is
		/// tried against args. On a match, the body runs in env adjoined with the head of the match
		/// result. If exp is CallXOperatorSymbol, clauses 1 and 3 instead defer their bodies
		/// through flatmap and call, while clauses 0 and 2 run directly in either case. For
		/// example, closureid 2 with args (e) returns FALSE.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result = null; Zenletia.Kablok.Runtime.evaluator.streams.Flowable that = null;
			switch(closureid)
			{
			case 3:
				that = MatchClause3(args, env, globals);
				// In this nested if without braces, the else pairs with the exp test. A failed
				// match therefore leaves _result null here and is handled after the switch.
				if(that != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if(exp != SymbolCatalog.CallXOperatorSymbol)
						_result = EvalClause3(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)that.getHead())), globals);
					else _result = that.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[] { globals }));
				break;
			case 2:
				that = MatchClause2(args, env, globals);
				if(that != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					_result = EvalClause2(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)that.getHead())), globals);
				break;
			case 1:
				that = MatchClause1(args, env, globals);
				if(that != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					if(exp != SymbolCatalog.CallXOperatorSymbol)
						_result = EvalClause1(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)that.getHead())), globals);
					else _result = that.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { globals }));
				break;
			case 0:
				that = MatchClause0(args, env, globals);
				if(that != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					_result = EvalClause0(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)that.getHead())), globals);
				break;
			}
			// Failure handling: with CallXOperatorSymbol the result is the empty stream. A symbol
			// passed as exp is returned unchanged, and any other exp, null included, raises
			// OutOfTheLanguageException. A closureid outside 0 to 3 leaves that null, which skips
			// this block and returns null.
			if(that == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == SymbolCatalog.CallXOperatorSymbol)
					_result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					_result = exp;
				else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return _result;
		}private int closureid = 0; public GoalClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid = cid;}
	}
}
