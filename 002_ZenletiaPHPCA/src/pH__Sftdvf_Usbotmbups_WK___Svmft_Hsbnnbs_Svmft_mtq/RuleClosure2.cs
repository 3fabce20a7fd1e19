/*
 * Rewrites a few term shapes by pattern-matching argument lists and building replacement terms.
 * apply picks one of four rules by closureid. Each rule runs a chain of matcher methods that walk
 * the argument list and add bindings to a Frame; a Frame counts as a one-match stream, and a
 * failed step returns KStream.theEmptyStream. On success the matching builder method evaluates a
 * new term in the closure environment extended with the match frame. When results must be
 * streamed, the remaining steps go through GenericInternalFunction objects whose numeric labels
 * call() maps back to the continuation methods.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;
    /// <summary>
    /// Closure whose rule is chosen by closureid (0–3, set once in the constructor); the
    /// environment passed to the base is the one later extended with match frames.
    /// </summary>
    [System.Serializable]
    public class RuleClosure2 : ClosureAtom
	{
		/// <summary>
		/// Rule 3 matcher. The head argument must be a cast whose body is a single id form naming
		/// z136687. For each frame that head match yields, label 5 binds the rest of the argument
		/// list to Arr. An empty argument list fails at once.
		/// </summary>
		public Flowable ExpandHeadThenTail(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil)
			{
				Flowable matches = MatchHeadExpression(exp.car,cframe,env,globals);
				// flatmap runs the tail step once per head match, so a head match that binds no
				// frames yields no results.
				return matches.flatmap(new GenericInternalFunction(this,5,new object[]{exp.cdr,env,globals}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of ExpandHeadThenTail(...)

		public Flowable BindWholeSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentTail(exp,exp,cframe,env,globals);
		} // End of BindWholeSegment(...)

		/// <summary>
		/// Binds Arr to a SegmentAtom running from exp to the end of the list. For args (h a b)
		/// this binds the segment (a b), and an empty tail binds an empty segment. The frame is
		/// returned as a single-result stream.
		/// </summary>
		public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Arr,new SegmentAtom(exp,Compound.nil)));
		} // End of BindSegmentTail(...)

		/// <summary>
		/// wfeFunctorCheckExpression returns null when exp is not a form headed by CastForm;
		/// otherwise its cdr holds the cast operands.
		/// </summary>
		public Flowable MatchHeadExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CastForm)) != null)
			{
				return BindFirstThenSingle(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchHeadExpression(...)

		/// <summary>
		/// Cast operands must be exactly two: the first is bound to Type and the second must match
		/// the id pattern. One operand, or three or more, gives the empty stream.
		/// </summary>
		public Flowable BindFirstThenSingle(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Type,(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchSingleExpression(exp.car,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of BindFirstThenSingle(...)

		public Flowable MatchSingleExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.IdForm)) != null)
			{
				return MatchEmptyMarker(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchSingleExpression(...)

		public Flowable MatchEmptyMarker(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Accepts only an id form with exactly one argument equal to z136687, compared with
			// equalp rather than by reference. The incoming frame passes through unchanged.
			if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(PhpSymbolTable.z136687))
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchEmptyMarker(...)

		/// <summary>
		/// Rule 3 builder. It applies ValInArrayForm to a list made of the evaluated id form on
		/// (z136687) consed onto Arr's value. Arr's value is passed through crossAppend with nil.
		/// </summary>
		public Flowable AppendCollectedResults(Environment env, Globals globals)
		{
			// The one-element list (z136687) is built on first use and cached in a static
			// PhpSymbolTable field, so every instance shares it.
			return env.lookupVariable(CommonSymbols.ValInArrayForm).apply(env.lookupVariable(CommonSymbols.IdForm).apply((PhpSymbolTable.z136721!=null)?PhpSymbolTable.z136721:PhpSymbolTable.z136721=new Compound(PhpSymbolTable.z136687,Compound.nil),null,globals).crossCons(env.lookupVariable(CommonSymbols.Arr).crossAppend(Compound.nil)),null,globals);
		} // End of AppendCollectedResults(...)

		/// <summary>
		/// Rule 2 matcher. It has the same shape as rule 3, but the head cast may have any two
		/// operands; label 3 then binds the remaining arguments to Arr.
		/// </summary>
		public Flowable ExpandSecondHead(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil)
			{
				Flowable matches = MatchSecondHeadExpression(exp.car,cframe,env,globals);
				return matches.flatmap(new GenericInternalFunction(this,3,new object[]{exp.cdr,env,globals}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of ExpandSecondHead(...)

		public Flowable BindWholeSecondSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSecondSegmentTail(exp,exp,cframe,env,globals);
		} // End of BindWholeSecondSegment(...)

		public Flowable BindSecondSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(CommonSymbols.Arr,new SegmentAtom(exp,Compound.nil)));
		} // End of BindSecondSegmentTail(...)

		public Flowable MatchSecondHeadExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CastForm)) != null)
			{
				return BindLengthTwoPair(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchSecondHeadExpression(...)

		public Flowable BindLengthTwoPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Length() must be exactly 2. The first operand is bound to Type and the second to
			// Exp, so (cast T e) gives Type=T and Exp=e.
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Type,(Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(CommonSymbols.Exp,(Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of BindLengthTwoPair(...)

		/// <summary>
		/// Rule 2 builder: ValInArrayForm is applied to Exp consed onto the Arr segment, so the
		/// cast's type operand does not appear in the result.
		/// </summary>
		public Flowable ApplyPairCons(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.ValInArrayForm).apply(env.lookupVariable(CommonSymbols.Exp).crossCons(env.lookupVariable(CommonSymbols.Arr).crossAppend(Compound.nil)),null,globals);
		} // End of ApplyPairCons(...)

		/// <summary>
		/// Rule 1 matcher, with no flatmap stage. Args must be exactly two: the first is bound to
		/// Ctype and the second must be a two-operand cast whose operands become Ctype2 and Exp.
		/// </summary>
		public Flowable BindFirstOfPair(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Ctype,(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchPairSecondExpression(exp.car,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of BindFirstOfPair(...)

		public Flowable MatchPairSecondExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CastForm)) != null)
			{
				return BindLengthTwoTail(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchPairSecondExpression(...)

		/// <summary>
		/// Both operands are bound in one frame; any count other than 2 gives the empty stream.
		/// </summary>
		public Flowable BindLengthTwoTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Ctype2,(Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(CommonSymbols.Exp,(Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of BindLengthTwoTail(...)

		/// <summary>
		/// Rule 1 builder. It applies CastForm to (Ctype Exp), so args (T1 (cast T2 e)) are
		/// rewritten to a cast of e to T1.
		/// </summary>
		public Flowable ApplyNestedCons(Environment env, Globals globals)
		{
			return env.lookupVariable(CommonSymbols.CastForm).apply(env.lookupVariable(CommonSymbols.Ctype).crossCons(env.lookupVariable(CommonSymbols.Exp).crossCons(Compound.nil)),null,globals);
		} // End of ApplyNestedCons(...)

		/// <summary>
		/// Rule 0 matcher. The head cast must look like (cast T (id z136687)), and label 0 then
		/// requires exactly one further argument.
		/// </summary>
		public Flowable ExpandFirstTail(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil)
			{
				Flowable matches = MatchFirstExpression(exp.car,cframe,env,globals);
				return matches.flatmap(new GenericInternalFunction(this,0,new object[]{exp.cdr,env,globals}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of ExpandFirstTail(...)

		/// <summary>
		/// Binds RightSide to the only remaining argument. Zero or more than one leftover argument
		/// fails.
		/// </summary>
		public Flowable BindSingleSymbol(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.RightSide,(Flowable)exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of BindSingleSymbol(...)

		public Flowable MatchFirstExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.CastForm)) != null)
			{
				return BindFirstAndRest(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchFirstExpression(...)

		/// <summary>
		/// Mirrors BindFirstThenSingle, binding Type and then requiring exactly one more operand
		/// that is an id form.
		/// </summary>
		public Flowable BindFirstAndRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(CommonSymbols.Type,(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return MatchSecondExpression(exp.car,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of BindFirstAndRest(...)

		public Flowable MatchSecondExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,CommonSymbols.IdForm)) != null)
			{
				return MatchEmptyPair(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchSecondExpression(...)

		public Flowable MatchEmptyPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(PhpSymbolTable.z136687))
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		} // End of MatchEmptyPair(...)

		public Flowable ApplyCollectedCons(Environment env, Globals globals)
		{
			// Rule 0 builder. DotForm is applied to the evaluated id form on the cached list
			// (m36682) followed by RightSide.
			return env.lookupVariable(CommonSymbols.DotForm).apply(env.lookupVariable(CommonSymbols.IdForm).apply((PhpSymbolTable.z136683!=null)?PhpSymbolTable.z136683:PhpSymbolTable.z136683=new Compound(PhpSymbolTable.m36682,Compound.nil),null,globals).crossCons(env.lookupVariable(CommonSymbols.RightSide).crossCons(Compound.nil)),null,globals);
		} // End of ApplyCollectedCons(...)

		/// <summary>
		/// Continuation dispatcher for GenericInternalFunction. Labels 0, 3 and 5 resume matching
		/// with arg as the frame built so far and state holding {rest, env, globals}. Labels 1, 2,
		/// 4 and 6 run builders with state holding {globals}.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable res = null;
			switch(label)
			{
				case 0: res = BindSingleSymbol((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
				// Builder labels take the head of arg as the match frame and adjoin it to the
				// closure environment. They also store the result in the static
				// InternalFunction.addjoinresult, which every closure shares.
				case 1: res = ApplyCollectedCons(InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()),(Globals)state[0]); break;
				case 2: res = ApplyNestedCons(InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()),(Globals)state[0]); break;
				case 3: res = BindWholeSecondSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
				case 4: res = ApplyPairCons(InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()),(Globals)state[0]); break;
				case 5: res = BindWholeSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
				case 6: res = AppendCollectedResults(InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()),(Globals)state[0]); break;
			}
			return res;
		} // End of call(...)

		/// <summary>
		/// Selects which of the four rules apply runs.
		/// </summary>
		int closureid = 0;
		public RuleClosure2(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		} // End of constructor RuleClosure2

		/// <summary>
		/// Runs the rule for closureid. When exp is not CallXOperator, only the first match frame
		/// (getHead) is used and a single result comes back. When it is CallXOperator, every match
		/// is fed through flatmap to its builder label.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ares = null;
			Flowable tmp = null;
			switch(closureid)
			{
				// The second if binds the else, so the flatmap branch runs only when the match
				// succeeded.
				case 3: 
				if((tmp = ExpandHeadThenTail(args,env,globals)) != KStream.theEmptyStream) 
				if(exp != CommonSymbols.CallXOperator) 
				ares = AppendCollectedResults(env.adjoin((Frame)tmp.getHead()),globals); 
				else 
				ares = tmp.flatmap(new GenericInternalFunction(this,6,new object[]{globals})); 
				break;
				case 2: 
				if((tmp = ExpandSecondHead(args,env,globals)) != KStream.theEmptyStream) 
				if(exp != CommonSymbols.CallXOperator) 
				ares = ApplyPairCons(env.adjoin((Frame)tmp.getHead()),globals); 
				else 
				ares = tmp.flatmap(new GenericInternalFunction(this,4,new object[]{globals})); 
				break;
				case 1: 
				if((tmp = BindFirstOfPair(args,env,globals)) != KStream.theEmptyStream) 
				if(exp != CommonSymbols.CallXOperator) 
				ares = ApplyNestedCons(env.adjoin((Frame)tmp.getHead()),globals); 
				else 
				ares = tmp.flatmap(new GenericInternalFunction(this,2,new object[]{globals})); 
				break;
				case 0: 
				if((tmp = ExpandFirstTail(args,env,globals)) != KStream.theEmptyStream) 
				if(exp != CommonSymbols.CallXOperator) 
				ares = ApplyCollectedCons(env.adjoin((Frame)tmp.getHead()),globals); 
				else 
				ares = tmp.flatmap(new GenericInternalFunction(this,1,new object[]{globals})); 
				break;
			}
			// An id outside 0–3 matches no case, so tmp stays null and null is returned. On a
			// failed match, CallXOperator yields the empty stream, a symbol exp is returned
			// unchanged, and any other exp throws OutOfTheLanguageException.
			if(tmp == KStream.theEmptyStream)
			{
				if(exp == CommonSymbols.CallXOperator)
				ares = KStream.theEmptyStream;
				else
				if(exp is SymbolAtom)
				ares = exp;
				else
				throw new OutOfTheLanguageException(exp);
			}
			return ares;
		}

	} // End of class RuleClosure2

}
