/*
 * Implements four string rules for a typer, picked by the id given to the constructor: a three-way
 * prefix test on a name (id 3), stripping a leading prefix (id 2), removing the first occurrence
 * of three prefixes in turn (id 1), and wrapping a string as a segment (id 0). apply binds the
 * call's arguments into a frame, adjoins that frame to the closure's environment and runs the
 * chosen body. Each body builds a pattern by calling functions found in the environment (EPair or
 * Pair, StringToSegment, StringSymbol). It then matches that pattern with a chain of small
 * matchers that bind XSymbol or KSymbol, S1, S2 and Rest by comparing characters. Lazy follow-ups
 * are carried as numbered labels in GenericInternalFunction and GenericPromise objects, which the
 * runtime passes back to call.
 */
namespace PHPTyper.Closures5
{
	using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
	using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
	using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
	using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using InternalFunction = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;
	using Forzable = Zenletia.Kablok.Runtime.evaluator.streams.Forzable;
	using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;

	/// <summary>
	/// A ClosureAtom whose behaviour is fixed by closureid rather than by a stored body; the
	/// environment given to the base constructor is the one every rule body extends with its
	/// argument bindings.
	/// </summary>
	[System.Serializable]
	public class SyntaxRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Chooses which rule apply runs; apply handles ids 0 to 3, and any other value leaves
		/// apply's result null.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Only cid is kept here; env goes to the base class and is later read back as this.env,
		/// and the globals argument is not stored.
		/// </summary>
		public SyntaxRuleClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Binds args with the chosen rule's binder; when binding succeeds, the body runs in
		/// this.env adjoined with the first binding frame. When binding fails, the result depends
		/// on exp: the empty stream for CallXOperator, exp itself for a symbol, and an
		/// OutOfTheLanguageException otherwise.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable mres = null;
			// Every case sets mres, so the failure check after the switch sees the binder's empty
			// stream whenever arguments did not fit.
			switch(this.closureid)
			{
				// Id 3 needs one argument, bound to NameSymbol, and yields TRUE or FALSE from the
				// prefix tests in EvaluateSingleBinding.
				case(3):
					mres = this.BindSingleOperand(args,this.env,globals);
					if(mres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						// Only the head of the binding stream is used; the single-operand binder
						// returns one frame, so nothing else is lost.
						ret = this.EvaluateSingleBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)mres.getHead()),globals);
					}
					break;
				// Id 2 needs exactly two arguments, a prefix and a string, and evaluates the
				// prefix-stripping form.
				case(2):
					mres = this.BindTwoOperands(args,this.env,globals);
					if(mres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						ret = this.EvaluateTwoOperandForms(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)mres.getHead()),globals);
					}
					break;
				// Id 1 needs one argument that AMHelper accepts as TString; the body then rewrites
				// it through three prefix removals.
				case(1):
					mres = this.BindSingleType(args,this.env,globals);
					if(mres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					{
						ret = this.EvaluateTypedPattern(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)mres.getHead()),globals);
					}
					break;
				// Id 0 needs one string argument and returns it wrapped as a segment bound to
				// SSymbol.
				case(0):
					mres = this.BindOperandPattern(args,this.env,globals);
					// The operator case maps over every frame in mres through label 0 of call, and
					// so keeps the result a stream. Other expressions just look up SSymbol in the
					// first frame.
					if(mres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp != TyperSymbols.CallXOperator)
							ret = this.LookupSegmentBinding(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)mres.getHead()),globals);
						else
							ret = mres.flatmap((InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{globals}));
					break;
			}
			// Reached only when a binder rejected the arguments; for the operator a failed match
			// is an empty result, and a bare symbol is returned unevaluated.
			if(mres == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				if(exp == TyperSymbols.CallXOperator)
					ret = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						ret = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			// Null when closureid is outside 0 to 3, because no case assigns ret.
			return ret;
		}
		/// <summary>
		/// Accepts only a one-element argument list, such as (x), and binds NameSymbol to that
		/// element; both the empty list and lists of two or more give the empty stream.
		/// </summary>
		public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
		{
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.NameSymbol,(Flowable) exp.car));
				return frame;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The body of rule 3 is an or-chain over three prefixes. MatchesAllOperands tests the
		/// PropgetPrefix and passes its result to ReduceConditionArg through label 6. On FALSE that
		/// tests the PropsetPrefix and passes on through label 5 to ReduceConditionAlternative,
		/// which on FALSE tests the PropletPrefix through label 4.
		/// </summary>
		public Flowable EvaluateSingleBinding(Environment env, Globals globals)
		{
			Flowable res = this.MatchesAllOperands(env,globals);
			return res.flatmap((InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6, new object[]{env,
			globals}));
		}
		/// <summary>
		/// Builds EPair(StringToSegment(PropgetPrefix), name) and returns TRUE when the name string
		/// begins with that prefix segment. Any failure in the match gives FALSE, including a name
		/// that is not a string.
		/// </summary>
		public Flowable MatchesAllOperands(Environment env, Globals globals)
		{
			// Only the first value of each applied function is used; the pattern is the head of
			// the EPair call's result.
			Sexp wfe = env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.PropgetPrefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Only whether the match produced a frame matters here; the bound XSymbol and Rest
			// values are discarded.
			if((aux = this.MatchFirstOperand(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// wfeFunctorCheckExpression returns null unless the expression is headed by EPair; the cdr
		/// holds the two operands.
		/// </summary>
		public Flowable MatchFirstOperand(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.EPair);
			if(exp != null)
				return this.MatchRemainingOperands(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the first operand to XSymbol and then requires exactly one more operand; missing
		/// or surplus operands give the empty stream.
		/// </summary>
		public Flowable MatchRemainingOperands(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// The bound prefix segment is read back from this frame by MatchSegmentOperand, so
				// it must be added before that call.
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			// Exactly one operand must remain after the first, and it is handed on as the string
			// to test.
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchStringOperand(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Only a StringAtom can match; its characters become a list so they can be compared one by
		/// one against the segment.
		/// </summary>
		public Flowable MatchStringOperand(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchCharOperand(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Pass-through step in the matcher chain; the character list goes straight to the segment
		/// comparison.
		/// </summary>
		public Flowable MatchCharOperand(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentOperand(exp,cframe,env,globals);
		}
		/// <summary>
		/// Prefix test: walks the segment bound to XSymbol from start to end, comparing each
		/// character with the string by equalp. For a segment of "ab" and the string "abc", 'a' and
		/// 'b' match and Rest is bound to "c". For the string "a", the list runs out while the
		/// segment still has 'b', so the result is the empty stream.
		/// </summary>
		public Flowable MatchSegmentOperand(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			// XSymbol must hold a SegmentAtom; any other value throws rather than failing the
			// match.
			Sexp bound = cframe.getBinding(TyperSymbols.XSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			// Ends when start reaches the segment's end cell, so an empty segment (start equal to
			// end) matches every string and binds it whole as Rest.
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			// Everything after the matched prefix becomes the remainder.
			return MatchSegmentRemainder(exp,cframe,env,globals);
		}
		public Flowable MatchSegmentRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindSegmentRemainder(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Rest to a segment running from the first unmatched character to the list's end;
		/// the returned frame is the successful match result, and iseg is not read.
		/// </summary>
		public Flowable BindSegmentRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Rest,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Link after the PropgetPrefix test. A symbolic condition cannot be decided and throws.
		/// FALSE goes on to the PropsetPrefix test, and any other value (TRUE) ends the chain as
		/// the result.
		/// </summary>
		public Flowable ReduceConditionArg(Sexp arg, Environment env, Globals globals)
		{
			// symbolicP marks a value that is not a constant; the chain only compares against the
			// Globals.FALSE object.
			if(arg.symbolicP())
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			// Compared by reference with the shared FALSE object, so only that exact object
			// continues the chain.
			if(arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
			{
				return this.MatchFalseCondition(env,globals).flatmap((InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5, new object[]{env,
				globals}));
			}
			else
				return arg;
		}
		/// <summary>
		/// Same test as MatchesAllOperands, with PropsetPrefix as the prefix; TRUE when the name
		/// starts with it.
		/// </summary>
		public Flowable MatchFalseCondition(Environment env, Globals globals)
		{
			Sexp wfe = env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.PropsetPrefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((aux = this.MatchFalseFirst(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// Requires an EPair-headed pattern and passes its two operands on, as MatchFirstOperand
		/// does.
		/// </summary>
		public Flowable MatchFalseFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.EPair);
			if(exp != null)
				return this.MatchFalseRemainder(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds XSymbol to the prefix segment and requires exactly one string operand after it.
		/// </summary>
		public Flowable MatchFalseRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchFalseString(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Non-string names fail here, making MatchFalseCondition return FALSE.
		/// </summary>
		public Flowable MatchFalseString(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchFalseChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Pass-through step to the character comparison.
		/// </summary>
		public Flowable MatchFalseChars(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchFalseSegment(exp,cframe,env,globals);
		}
		/// <summary>
		/// Same prefix comparison as MatchSegmentOperand: each segment character must equal the
		/// next string character, and a short string fails.
		/// </summary>
		public Flowable MatchFalseSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp bound = cframe.getBinding(TyperSymbols.XSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			return MatchFalseSegmentRemainder(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to binding the unmatched tail.
		/// </summary>
		public Flowable MatchFalseSegmentRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindFalseSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Rest to the unmatched tail; the frame's presence is all MatchFalseCondition
		/// checks.
		/// </summary>
		public Flowable BindFalseSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Rest,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Second link of the chain: FALSE goes on to the PropletPrefix test through label 4, and
		/// TRUE is returned as it is. A symbolic value throws as in ReduceConditionArg.
		/// </summary>
		public Flowable ReduceConditionAlternative(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if(arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
			{
				return this.MatchNegatedCondition(env,globals).flatmap((InternalFunction) new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4, new object[]{env,
				globals}));
			}
			else
				return arg;
		}
		/// <summary>
		/// Third prefix test, identical in form to MatchesAllOperands but built from PropletPrefix.
		/// </summary>
		public Flowable MatchNegatedCondition(Environment env, Globals globals)
		{
			Sexp wfe = env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.PropletPrefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((aux = this.MatchNegatedFirst(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// Checks for the EPair functor and passes the operand list on; null from the check means
		/// no match.
		/// </summary>
		public Flowable MatchNegatedFirst(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.EPair);
			if(exp != null)
				return this.MatchNegatedRemainder(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// First operand becomes XSymbol, and exactly one more operand must follow.
		/// </summary>
		public Flowable MatchNegatedRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchNegatedString(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Only string names reach the character comparison.
		/// </summary>
		public Flowable MatchNegatedString(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchNegatedChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Pass-through step to the segment comparison.
		/// </summary>
		public Flowable MatchNegatedChars(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchNegatedSegment(exp,cframe,env,globals);
		}
		/// <summary>
		/// Prefix comparison over the XSymbol segment; a mismatch or a string shorter than the
		/// prefix gives the empty stream.
		/// </summary>
		public Flowable MatchNegatedSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp bound = cframe.getBinding(TyperSymbols.XSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			return MatchNegatedSegmentRemainder(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to binding the tail.
		/// </summary>
		public Flowable MatchNegatedSegmentRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindNegatedSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Rest to the remaining characters so the match yields a non-empty frame.
		/// </summary>
		public Flowable BindNegatedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Rest,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Last link: both branches return arg, so the chain's answer is FALSE only when none of
		/// the three prefixes matched; symbolic values still throw.
		/// </summary>
		public Flowable ReduceTrailingCondition(Sexp arg, Environment env, Globals globals)
		{
			if(arg.symbolicP())
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
			if(arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE)
			{
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
			else
				return arg;
		}
		/// <summary>
		/// Rule 2's binder: the list must have length 2; Prefix takes the first element and Str the
		/// second.
		/// </summary>
		public Flowable BindTwoOperands(Compound exp, Environment env, Globals globals)
		{
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Length is checked before any binding, so one or three arguments leave the frame
			// unused and return the empty stream.
			if(exp.Length() == 2)
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Prefix,(Flowable) exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Str,(Flowable) exp.car));
				exp = exp.cdr;
				return frame;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Defines PrefixSeg as the segment form of Prefix, forced at once so it is bound before
		/// MatchTwoOperandForms builds its pattern from it.
		/// </summary>
		public Flowable EvaluateTwoOperandForms(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(TyperSymbols.PrefixSeg,env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.Prefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
			// The prefix match and the rewrite happen here, in the same environment that now holds
			// PrefixSeg.
			return this.MatchTwoOperandForms(env,globals);
		}
		/// <summary>
		/// If Str starts with PrefixSeg, calls the function bound to RemovePrefix with the same
		/// Prefix and the remainder turned back into a string by StringSymbol; otherwise returns
		/// Str unchanged. With prefix "ab" and Str "abx", the call made is RemovePrefix("ab", "x").
		/// </summary>
		public Flowable MatchTwoOperandForms(Environment env, Globals globals)
		{
			// The pattern pairs the prefix segment with the target string, in the same EPair shape
			// the other matchers expect.
			Sexp wfe = env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.PrefixSeg).crossCons(env.lookupVariable(TyperSymbols.Str).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// A non-empty result is a frame holding XSymbol and Rest; only its head is adjoined.
			if((aux = this.MatchOperandTail(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				// Rest is spliced into an argument list by crossAppend, so StringSymbol receives
				// the remaining characters as separate arguments.
				return env.lookupVariable(TyperSymbols.RemovePrefix).apply(env.lookupVariable(TyperSymbols.Prefix).crossCons(env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.Rest).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
			else
			{
				// On no match an empty frame is adjoined before the lookup, so Str is read from
				// the binding made by BindTwoOperands.
				aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				return env.lookupVariable(TyperSymbols.Str);
			}
		}
		/// <summary>
		/// Requires the EPair functor and passes the pair's operands to MatchRestOperand.
		/// </summary>
		public Flowable MatchOperandTail(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.EPair);
			if(exp != null)
				return this.MatchRestOperand(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds XSymbol to the prefix segment and requires exactly one remaining operand, the
		/// string.
		/// </summary>
		public Flowable MatchRestOperand(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.XSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchTemplateAtom(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Only a StringAtom continues; other values give the empty stream, so MatchTwoOperandForms
		/// returns Str.
		/// </summary>
		public Flowable MatchTemplateAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchSequenceTemplate(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Pass-through step to the prefix comparison.
		/// </summary>
		public Flowable MatchSequenceTemplate(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSequenceOperands(exp,cframe,env,globals);
		}
		/// <summary>
		/// Compares the XSymbol segment character by character against the start of Str; a mismatch
		/// or running out of characters fails.
		/// </summary>
		public Flowable MatchSequenceOperands(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp bound = cframe.getBinding(TyperSymbols.XSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			return MatchSequenceRest(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to binding the remainder.
		/// </summary>
		public Flowable MatchSequenceRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindSequenceRemainder(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Rest covers the characters after the prefix, up to the end of the list; this is what the
		/// rewrite passes to StringSymbol.
		/// </summary>
		public Flowable BindSequenceRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Rest,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Rule 1's binder: exactly one argument, which AMHelper.isType must accept as TString; it
		/// is bound to SSymbol.
		/// </summary>
		public Flowable BindSingleType(Compound exp, Environment env, Globals globals)
		{
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				// A one-argument call that fails the type test gives the empty stream and so falls
				// back to apply's failure handling.
				if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TyperSymbols.TString,exp.car,env,globals))
					frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SSymbol,(Flowable) exp.car));
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return frame;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Runs three removals in a fixed order, each reading Retorno and storing its result back:
		/// first TypePrefix, then IdPrefix, then FuncPrefix. Each setVariable is forced straight
		/// away so the next step sees the updated value; reordering the steps changes which text
		/// each prefix search sees.
		/// </summary>
		public Flowable EvaluateTypedPattern(Environment env, Globals globals)
		{
			((Sexp) env.defineVariable(TyperSymbols.Retorno,env.lookupVariable(TyperSymbols.SSymbol))).forceAllSolutions();
			// The first removal also appends CaretChar when TypePrefix is found, so the later
			// searches run on text that carries it.
			env.setVariable(TyperSymbols.Retorno,this.EvaluateSegmentPattern(env,globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.Retorno,this.EvaluateTypedTail(env,globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.Retorno,this.MatchTypedAtoms(env,globals)).forceAllSolutions();
			// Holds the result of all three steps, or the original string for every step whose
			// prefix was not found.
			return env.lookupVariable(TyperSymbols.Retorno);
		}
		/// <summary>
		/// Removes the first occurrence of the FuncPrefix segment from Retorno: on a match the
		/// result is StringSymbol applied to the text before it (S1) followed by the text after it
		/// (S2). Without a match Retorno is returned as is.
		/// </summary>
		public Flowable MatchTypedAtoms(Environment env, Globals globals)
		{
			// Uses the Pair functor here, unlike the EPair of the prefix rules, and the search
			// below matches anywhere in the string rather than only at the start.
			Sexp wfe = env.lookupVariable(TyperSymbols.Pair).apply(env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.FuncPrefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Retorno).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Only the first solution is used, so the search's later alternatives are never forced
			// here.
			if((aux = this.MatchTypedOperandTail(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				// S1 and S2 are spliced by crossAppend so their characters become the arguments of
				// StringSymbol, joined with the prefix dropped.
				return env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.S1Symbol).crossAppend(env.lookupVariable(TyperSymbols.S2Symbol).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
			else
			{
				// No occurrence found: an empty frame is adjoined and Retorno is returned
				// unchanged.
				aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				return env.lookupVariable(TyperSymbols.Retorno);
			}
		}
		/// <summary>
		/// Requires a Pair-headed pattern; its operands are the search segment and the string to
		/// search.
		/// </summary>
		public Flowable MatchTypedOperandTail(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.Pair);
			if(exp != null)
				return this.MatchTypedRest(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// KSymbol takes the segment to look for, and exactly one string operand must follow.
		/// </summary>
		public Flowable MatchTypedRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// MatchTypedSegmentBody reads KSymbol from this frame, so the binding must come
				// first.
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.KSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchTypedAtom(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Only a StringAtom is searched; its character list starts the scan.
		/// </summary>
		public Flowable MatchTypedAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchTypedSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The list is passed twice: once as the scan position and once as the fixed start that S1
		/// always begins from.
		/// </summary>
		public Flowable MatchTypedSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchTypedSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Searches for KSymbol's segment at each position from exp onward. S1 is a segment from
		/// iseg to the current position, so it grows one character per failed try. For K = "ab" in
		/// "xaby", the try at 'x' fails, S1 becomes "x", and the try at "aby" succeeds with S2 =
		/// "y".
		/// </summary>
		public Flowable MatchTypedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The frame without S1 is kept so a resumed search can add a fresh S1 instead of
			// stacking bindings.
			Frame iframe = cframe;
			Flowable aux;
			// SatExp starts empty (start equals end) and is the same object bound to S1, so setEnd
			// below changes what the binding holds.
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom SatExp = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S1Symbol,(Flowable) SatExp));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				// A match at this position yields a frame with KSymbol, S1 and S2.
				if((aux = this.MatchTypedSegmentTail(exp,cframe,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					// Returns right away, so the S1 already handed out is not extended further.
					// Later occurrences come from label 3 of call, which restarts this search one
					// cell further on with the original start and frame.
					return aux.interleave((Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise(this,3,new object[]{exp,
					iseg,
					iframe,
					env,
					globals}));
				}
				// Moving exp and then setEnd extends S1 to cover the character just passed over.
				exp=exp.cdr;
				SatExp.setEnd(exp);
			}
			// Tries the end position once the list is used up; this matches only an empty search
			// segment, and for an empty string it is the only try.
			return this.MatchTypedSegmentTail(exp,cframe,env,globals);
		}
		public Flowable MatchTypedSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchTypedSegmentBody(exp,cframe,env,globals);
		}
		/// <summary>
		/// Compares the KSymbol segment with the characters at exp; a mismatch, or the list ending
		/// first, gives the empty stream.
		/// </summary>
		public Flowable MatchTypedSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			// KSymbol must hold a SegmentAtom, which comes from StringToSegment in the pattern;
			// any other value throws.
			Sexp bound = cframe.getBinding(TyperSymbols.KSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			return MatchTypedSegmentRest(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to binding the text after the match.
		/// </summary>
		public Flowable MatchTypedSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindTypedSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// S2 is bound to everything after the matched occurrence, up to the list's end; with S1
		/// this gives the text around the match.
		/// </summary>
		public Flowable BindTypedSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S2Symbol,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Removes the first occurrence of the IdPrefix segment from Retorno in the same way as
		/// MatchTypedAtoms, joining S1 and S2 with StringSymbol; Retorno is returned unchanged when
		/// there is no occurrence.
		/// </summary>
		public Flowable EvaluateTypedTail(Environment env, Globals globals)
		{
			Sexp wfe = env.lookupVariable(TyperSymbols.Pair).apply(env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.IdPrefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Retorno).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((aux = this.MatchTypedTailOperand(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				// Only the first solution's S1 and S2 are joined, so only the leftmost occurrence
				// is removed.
				return env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.S1Symbol).crossAppend(env.lookupVariable(TyperSymbols.S2Symbol).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
			else
			{
				// No occurrence: an empty frame is adjoined and the current Retorno is kept.
				aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				return env.lookupVariable(TyperSymbols.Retorno);
			}
		}
		/// <summary>
		/// Checks for the Pair functor and passes the two operands on.
		/// </summary>
		public Flowable MatchTypedTailOperand(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.Pair);
			if(exp != null)
				return this.MatchTypedTailRest(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds KSymbol to the search segment and requires exactly one string operand after it.
		/// </summary>
		public Flowable MatchTypedTailRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.KSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchTypedTailAtom(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Non-string values end the search with the empty stream.
		/// </summary>
		public Flowable MatchTypedTailAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchTypedTailSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The list serves as both the scan position and the fixed start of S1.
		/// </summary>
		public Flowable MatchTypedTailSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchTypedTailSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Same leftmost-occurrence search as MatchTypedSegment, growing S1 one character per
		/// failed position.
		/// </summary>
		public Flowable MatchTypedTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame iframe = cframe;
			Flowable aux;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom SatExp = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S1Symbol,(Flowable) SatExp));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((aux = this.MatchTypedTailSegmentBody(exp,cframe,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					// Later occurrences resume through label 2 of call, from the next cell with
					// the original start and frame.
					return aux.interleave((Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise(this,2,new object[]{exp,
					iseg,
					iframe,
					env,
					globals}));
				}
				// S1 is extended in place, because SatExp is the object bound to it.
				exp=exp.cdr;
				SatExp.setEnd(exp);
			}
			// The final try at the end of the list succeeds only for an empty search segment.
			return this.MatchTypedTailSegmentBody(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to the comparison.
		/// </summary>
		public Flowable MatchTypedTailSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchTypedTailBody(exp,cframe,env,globals);
		}
		/// <summary>
		/// Compares the KSymbol segment against the characters at exp; failure gives the empty
		/// stream.
		/// </summary>
		public Flowable MatchTypedTailBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp bound = cframe.getBinding(TyperSymbols.KSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			return MatchTypedTailSegmentRest(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to binding S2.
		/// </summary>
		public Flowable MatchTypedTailSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindTypedTailSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// S2 becomes the characters after the matched occurrence.
		/// </summary>
		public Flowable BindTypedTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S2Symbol,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// First of the three removals: if the TypePrefix segment occurs in Retorno, returns S1
		/// followed by S2 and then CaretChar, all passed through StringSymbol; otherwise returns
		/// Retorno unchanged. For "xaby" with the segment "ab", the arguments are x, y and
		/// CaretChar.
		/// </summary>
		public Flowable EvaluateSegmentPattern(Environment env, Globals globals)
		{
			Sexp wfe = env.lookupVariable(TyperSymbols.Pair).apply(env.lookupVariable(TyperSymbols.StringToSegment).apply(env.lookupVariable(TyperSymbols.TypePrefix).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Retorno).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).getHead();
			Flowable aux = null;
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((aux = this.MatchSegmentTail(wfe,frame,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				// CaretChar is consed onto the end of the argument list, after the spliced S2
				// characters, so it is always the last argument.
				return env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.S1Symbol).crossAppend(env.lookupVariable(TyperSymbols.S2Symbol).crossAppend(((Sexp) AtomConstants.CaretChar).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,globals);
			}
			else
			{
				// No occurrence: an empty frame is adjoined and Retorno is returned as it stood
				// after defineVariable.
				aux = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) aux.getHead());
				return env.lookupVariable(TyperSymbols.Retorno);
			}
		}
		/// <summary>
		/// Requires the Pair functor and passes the operands to MatchSegmentOperands.
		/// </summary>
		public Flowable MatchSegmentTail(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.Pair);
			if(exp != null)
				return this.MatchSegmentOperands(((Compound) exp).cdr,cframe,env,globals);
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// First operand becomes KSymbol, the segment to find, and exactly one string operand must
		/// follow.
		/// </summary>
		public Flowable MatchSegmentOperands(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.KSymbol,(Flowable) exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return this.MatchSegmentOperand2(exp.car,cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Only a StringAtom is searched; anything else gives the empty stream.
		/// </summary>
		public Flowable MatchSegmentOperand2(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchSegmentChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The list is passed twice, as the scan position and as the start of S1.
		/// </summary>
		public Flowable MatchSegmentChars(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentSequence(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Leftmost-occurrence search used by EvaluateSegmentPattern; it works like
		/// MatchTypedSegment, with SatExp bound to S1 and extended after each failed position.
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame iframe = cframe;
			Flowable aux;
			Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom SatExp = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S1Symbol,(Flowable) SatExp));
			while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				if((aux = this.MatchSegmentItem(exp,cframe,env,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
					// Later occurrences resume through label 1 of call from the next cell,
					// starting again from iframe.
					return aux.interleave((Forzable) new Zenletia.Kablok.Runtime.utils.GenericPromise(this,1,new object[]{exp,
					iseg,
					iframe,
					env,
					globals}));
				}
				// Moving exp and then setEnd makes S1 cover every character skipped so far.
				exp=exp.cdr;
				SatExp.setEnd(exp);
			}
			// The final try at the end of the list succeeds only when the search segment is empty;
			// S1 is then the whole string and S2 is empty.
			return this.MatchSegmentItem(exp,cframe,env,globals);
		}
		public Flowable MatchSegmentItem(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentBody(exp,cframe,env,globals);
		}
		/// <summary>
		/// Character-by-character comparison of the KSymbol segment at exp; a mismatch or a short
		/// list fails.
		/// </summary>
		public Flowable MatchSegmentBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp bound = cframe.getBinding(TyperSymbols.KSymbol).firstValue();
			if(bound is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
			{
				Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment = (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) bound;
				end = segment.getEnd();
				start = segment.getStart();
			}
			else
				throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
			while(start != end)
			{
				if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				{
					if(!exp.car.equalp(start.car))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
				else
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				start = start.cdr;
				exp = exp.cdr;
			}
			return MatchSegmentRest(exp,cframe,env,globals);
		}
		/// <summary>
		/// Pass-through step to binding S2.
		/// </summary>
		public Flowable MatchSegmentRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return this.BindSegmentTail(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// S2 is bound to the characters after the occurrence, up to the list's end.
		/// </summary>
		public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.S2Symbol,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Rule 0's binder: exactly one argument, which must be a string; the result is a frame
		/// with SSymbol or the empty stream.
		/// </summary>
		public Flowable BindOperandPattern(Compound exp, Environment env, Globals globals)
		{
			Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				return MatchOperandAtom(exp.car,frame,env,globals);
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// A non-string argument gives the empty stream, which apply then treats as a failed
		/// binding.
		/// </summary>
		public Flowable MatchOperandAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
			{
				return this.MatchOperandString(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom) exp).toCharList(),cframe,env,globals);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The character list is passed as both position and start; iseg is not read afterwards.
		/// </summary>
		public Flowable MatchOperandString(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindOperandSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// SSymbol holds the whole character list as a segment ending at nil.
		/// </summary>
		public Flowable BindOperandSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.SSymbol,(Flowable) new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
		}
		/// <summary>
		/// Rule 0's body reads back the segment bound by BindOperandSegment.
		/// </summary>
		public Flowable LookupSegmentBinding(Environment env, Globals globals)
		{
			return env.lookupVariable(TyperSymbols.SSymbol);
		}
		/// <summary>
		/// Resumes deferred work from GenericInternalFunction and GenericPromise objects created
		/// above. label picks the step, and state holds the values captured when that object was
		/// built, in the same order. arg is the stream element being mapped.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable ret = null;
			switch(label)
			{
				// Label 0 comes from rule 0's flatmap; state holds only globals.
				case(0):
					// The adjoined environment is stored in the static
					// InternalFunction.addjoinresult, which all instances share, and then used at
					// once for the lookup.
					InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead());
					ret = this.LookupSegmentBinding(InternalFunction.addjoinresult,(Globals) state[0]);
					break;
				// Labels 1 to 3 resume a segment search one cell after the last match. state holds
				// the match position, the fixed start, the frame without S1, the environment and
				// globals.
				case(1):
					ret = this.MatchSegmentSequence(((Compound) state[0]).cdr,(Compound) state[1],(Frame) state[2],(Environment) state[3],(Globals) state[4]);
					break;
				case(2):
					ret = this.MatchTypedTailSegment(((Compound) state[0]).cdr,(Compound) state[1],(Frame) state[2],(Environment) state[3],(Globals) state[4]);
					break;
				case(3):
					ret = this.MatchTypedSegment(((Compound) state[0]).cdr,(Compound) state[1],(Frame) state[2],(Environment) state[3],(Globals) state[4]);
					break;
				// Labels 4 to 6 carry the previous prefix test's result in arg into the next link
				// of rule 3's chain; state holds the environment and globals.
				case(4):
					ret = this.ReduceTrailingCondition(arg,(Environment) state[0],(Globals) state[1]);
					break;
				case(5):
					ret = this.ReduceConditionAlternative(arg,(Environment) state[0],(Globals) state[1]);
					break;
				case(6):
					ret = this.ReduceConditionArg(arg,(Environment) state[0],(Globals) state[1]);
					break;
			}
			// An unknown label leaves ret null.
			return ret;
		}
	}
}
