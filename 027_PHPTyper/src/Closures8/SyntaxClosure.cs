/*
 * A closure object that dispatches on its id. Id 0 accepts one argument that passes an isType
 * check, computes solutions, and hands a new id-1 closure to the function bound to m8356. Id 1
 * accepts one argument and flat-maps over a combination stream, rewriting each element in
 * ExpandForm. ExpandForm tries list-shape patterns in a fixed order, building frames of bindings
 * that are adjoined to the environment before each expansion step reads them. The shown id-1
 * closure is created only after z18355 has been defined in the environment it captures, which
 * ExpandAllCombinations later looks up.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures8
{
	[System.Serializable]
	public class SyntaxClosure : ClosureAtom 
	{
		/// <summary>
		/// Entry point for the labels handed to ifinternalfunction in ExpandAllCombinations: 0x1CA
		/// runs ExpandForm, and 0x1C9 computes the same fallback expression ExpandForm uses when no
		/// list pattern matches; any other label returns null.
		/// </summary>
		public	override Flowable ifmethod(int label, Environment env, Globals globals) 
		{
			Flowable __ROOT__ = null;
			switch (label) 
			{
				case 0x1C9:	//457
					__ROOT__ = MUtils.the_sexecuting(SymbolTable2.m8358, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.z18359).apply(env.lookupVariable(SymbolTable2.m8360).apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable2.z18361).apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
					break;
				case 0x1CA:	//458
					__ROOT__ = this.ExpandForm(env, globals);
					break;
			}
			return __ROOT__;
		}

		/// <summary>
		/// Selects which matcher and body apply runs; it is set once by the constructor.
		/// </summary>
		private int closureid = 0x0;

		public SyntaxClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
			return ;
		}

		/// <summary>
		/// Matches args against the pattern for this closure id and, on success, evaluates the body
		/// in the environment extended with the match frame. An id other than 0 or 1 leaves test372
		/// null, so no branch runs and null is returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable test372 = null;
			switch (this.closureid)
			{
				case 0x1:	//1
					test372=MatchSingleArg(args, env, globals);
					if (test372 != KStream.theEmptyStream)
					{
						result = ExpandAllCombinations(env.adjoin((Frame)test372.getHead()), globals);
					}
					
					break;
				case 0x0:	//0
					test372=MatchSingleTypedArg(args, env, globals);
					if (test372 != KStream.theEmptyStream)
					{
						result = EvaluateWithSolutions(env.adjoin((Frame)test372.getHead()), globals);
					}
					
					break;
			}
			// The nested ifs all depend on a failed match: when exp is the symbol m7956 the empty
			// stream is returned, any other SymbolAtom is returned as is, and anything else throws
			// OutOfTheLanguageException.
			if(test372==KStream.theEmptyStream)if ((object)exp == (object)SymbolTable2.m7956) 
			{
				result = KStream.theEmptyStream;
			}
			else
				if (exp is SymbolAtom) 
			{
				result = exp;
			}
			else throw new OutOfTheLanguageException(exp);
			return result;
		}

		/// <summary>
		/// Succeeds only for a one-element argument list whose element passes isType against m8212,
		/// and the element is then bound to m8390. Zero arguments, or two or more, give the empty
		/// stream.
		/// </summary>
		public	Flowable MatchSingleTypedArg(Compound exp, Environment env, Globals globals) 
		{
			Frame frame = PairFrame.nil;
			if(exp != Compound.nil && ((object)exp.cdr == (object)Compound.nil))
			{
				if (AMHelper.isType(SymbolTable2.m8212, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolTable2.m8390, exp.car));
				else return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
			return frame;
		}

		/// <summary>
		/// Defines z18355 from m8210's m8194 method with no arguments and forces all its solutions.
		/// It then passes a fresh id-1 closure over this same env, plus the m8194 result for m8390,
		/// to the function bound to m8356.
		/// </summary>
		public	Flowable EvaluateWithSolutions(Environment env, Globals globals) 
		{
			((Sexp)env.defineVariable(SymbolTable2.z18355, MUtils.the_sexecuting(SymbolTable2.m8194, env.lookupVariable(SymbolTable2.m8210)).apply(Compound.nil, null, globals))).forceAllSolutions();
			return env.lookupVariable(SymbolTable2.m8356).apply(new SyntaxClosure(0x1, env, globals).crossCons(MUtils.the_sexecuting(SymbolTable2.m8194, env.lookupVariable(SymbolTable2.m8390)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
		}

		/// <summary>
		/// Binds the single argument to m8066 with no type check; an empty list or more than one
		/// argument gives the empty stream.
		/// </summary>
		public	Flowable MatchSingleArg(Compound exp, Environment env, Globals globals) 
		{
			Frame frame = PairFrame.nil;
			if(exp != Compound.nil && ((object)exp.cdr == (object)Compound.nil))
			{
				frame = frame.addBinding(new Binding(SymbolTable2.m8066, exp.car));
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Applies the z18387 function to the values of m8066 and z18355 and flat-maps the
		/// resulting stream through ifmethod with labels 0x1CA and 0x1C9.
		/// </summary>
		public	Flowable ExpandAllCombinations(Environment env, Globals globals) 
		{
			return env.lookupVariable(SymbolTable2.z18387).apply(env.lookupVariable(SymbolTable2.m8066).crossCons(env.lookupVariable(SymbolTable2.z18355).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(0x1CA, 0x1C9, this, env, globals));
		}

		/// <summary>
		/// Reads the head of m8066's value and tries the list patterns in order. The functor
		/// pattern must come first, because any list it matches also matches MatchListAtom.
		/// </summary>
		public	Flowable ExpandForm(Environment env, Globals globals) 
		{
			Sexp head = env.lookupVariable(SymbolTable2.m8066).getHead();
			Flowable find = null;
			Frame cframe = PairFrame.nil;
			// Only the first frame of the match stream is adjoined; any further frames are
			// ignored.
			if ((find = this.MatchListAtomFrame(head, cframe, env, globals)) != KStream.theEmptyStream) 
			{
				env = env.adjoin((Frame)find.getHead());
				return this.ExpandWithSymbols(env, globals);
			}
			else
				if ((find = this.MatchListAtom(head, cframe, env, globals)) != KStream.theEmptyStream) 
			{
				env = env.adjoin((Frame)find.getHead());
				return this.ExpandListSolutions(env, globals);
			}
			else 
			{
				// No pattern matched, so the empty frame is adjoined and the fallback expression
				// is computed.
				find = cframe;
				env = env.adjoin((Frame)find.getHead());
				return MUtils.the_sexecuting(SymbolTable2.m8358, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.z18359).apply(env.lookupVariable(SymbolTable2.m8360).apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable2.z18361).apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
			}
		}

		/// <summary>
		/// Defines m8378 from m8210's z18379 method applied to the first list element (m8374) and
		/// forces all solutions before use. It then calls z18385 on m8378 with m8380's m8386 value.
		/// </summary>
		public	Flowable ExpandListSolutions(Environment env, Globals globals) 
		{
			((Sexp)env.defineVariable(SymbolTable2.m8378, MUtils.the_sexecuting(SymbolTable2.z18379, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.m8374).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			return MUtils.the_sexecuting(SymbolTable2.z18385, env.lookupVariable(SymbolTable2.m8378)).apply(MUtils.the_sexecuting(SymbolTable2.m8386, env.lookupVariable(SymbolTable2.m8380)).crossCons(Compound.nil), null, globals);
		}

		public	Flowable MatchListAtom(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp is ListAtom) return this.BindListElements(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Needs at least two elements. For (a b c), m8374 is bound to a and m8380 to the tail (b
		/// c) after withEndingAtomToKons; for (a) or () the empty stream is returned, so ExpandForm
		/// falls back.
		/// </summary>
		public	Flowable BindListElements(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable2.m8374, exp.car));
				exp = exp.cdr;
			}
			else return KStream.theEmptyStream;
			if(exp != Compound.nil) return this.BindTail(exp.withEndingAtomToKons(), cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public	Flowable BindTail(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			cframe = cframe.addBinding(new Binding(SymbolTable2.m8380, exp));
			return cframe;
		}

		/// <summary>
		/// Uses the same m8378 definition as ExpandListSolutions, but the result is z18353 on
		/// m8378, applied to m8210 of the m8368 value.
		/// </summary>
		public	Flowable ExpandWithSymbols(Environment env, Globals globals) 
		{
			((Sexp)env.defineVariable(SymbolTable2.m8378, MUtils.the_sexecuting(SymbolTable2.z18379, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.m8374).crossCons(Compound.nil), null, globals))).forceAllSolutions();
			return MUtils.the_sexecuting(SymbolTable2.z18353, env.lookupVariable(SymbolTable2.m8378)).apply(MUtils.the_sexecuting(SymbolTable2.m8210, env.lookupVariable(SymbolTable2.m8368)).crossCons(Compound.nil), null, globals);
		}

		/// <summary>
		/// Like MatchListAtom, but the tail must also pass the functor check in
		/// CheckFunctorExpression.
		/// </summary>
		public	Flowable MatchListAtomFrame(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			if (exp is ListAtom) return this.BindHeadElements(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public	Flowable BindHeadElements(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable2.m8374, exp.car));
				exp = exp.cdr;
			}
			else return KStream.theEmptyStream;
			if(exp != Compound.nil) return this.ExpandSegment(exp.withEndingAtomToKons(), cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public	Flowable ExpandSegment(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			return this.ExpandFlatmap(exp, cframe, env, globals);
		}

		/// <summary>
		/// Each frame from the functor check is passed, together with exp, env and globals, to call
		/// label 0, which adds the m8368 binding for the tail.
		/// </summary>
		public	Flowable ExpandFlatmap(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			Flowable bindings = null;
			bindings = this.CheckFunctorExpression(exp, cframe, env, globals);

			return bindings.flatmap(new GenericInternalFunction(this, 0x0, new object[]{exp, env, globals}));
		}

		public	Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			cframe = cframe.addBinding(new Binding(SymbolTable2.m8368, exp));
			return cframe;
		}

		public	Flowable CheckFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) 
		{
			// When wfeFunctorCheckExpression returns non-null, the cdr of that compound is bound
			// to m7916 as a SegmentAtom; if it returns (b c), m7916 holds a segment over (c). A
			// null result gives the empty stream.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolTable2.z18367)) != null) return this.BindTailArguments(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}

		public	Flowable BindTailArguments(Compound exp, Frame cframe, Environment env, Globals globals) 
		{
			return this.BindSegment(exp, exp, cframe, env, globals);
		}

		public	Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 
		{
			cframe = cframe.addBinding(new Binding(SymbolTable2.m7916, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Callback from GenericInternalFunction: state holds exp, env and globals in the order
		/// ExpandFlatmap packed them, and arg is the frame being extended.
		/// </summary>
		public	override Flowable call(int label, object[] state, Sexp arg) 
		{
			Flowable __ROOT__ = null;
			switch (label) 
			{
				case 0x0:	//0
					__ROOT__ = this.BindExpression((Sexp)state[0x0], (Frame)arg, (Environment)state[0x1], (Globals)state[0x2]);
					break;
			}
			return __ROOT__;
		}
	}
}
