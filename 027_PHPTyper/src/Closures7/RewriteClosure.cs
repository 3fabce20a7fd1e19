/*
 * Implements a family of pattern-matched closures for the Kablok runtime, where one class stands
 * for several functions and the integer closureid picks which one apply runs. Each case of apply
 * matches the argument list against a fixed shape, building a Frame of bindings or returning
 * KStream.theEmptyStream. On success it adjoins that frame to the captured environment and
 * evaluates a body method that reads the bound names back with lookupVariable. Closures 4, 5 and 6
 * are installed as three definitions of Insert, which joins the elements of a segment with a
 * separator, and closure 3 uses Insert to render Args as a string. Conditional bodies are split
 * into labelled steps that ifinternalfunction calls back into ifmethod.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.lexer;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures7
{
	[Serializable]
	public class RewriteClosure : ClosureAtom
	{
		/// <summary>
		/// Runs one step of the branching body of closure 3, chosen by label. Each
		/// ifinternalfunction created below names two of these labels as the outcomes of the test
		/// it is flatmapped onto. A label with no case returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable ret = null;
			switch (label)
			{
				case 333:
				{
					// Tests whether Size is greater than 1 and hands the result to labels 332 and
					// 331.
					ret = env.lookupVariable(SymbolConstants.Greater).apply((env.lookupVariable(SymbolConstants.Size).crossCons((((Sexp)AtomConstants.IntegerOne)).crossCons((Flowable)Compound.nil))), ((Flowable)null), globals).flatmap((InternalFunction)(new ifinternalfunction(332,331,this,env,globals)));
					break;
					
				}
				case 334:
				{
					// First label paired with the IsZero test in RunDefinitions: converts the
					// result of calling BottomKeyword with no arguments to a string by sending it
					// ToStringSymbol.
					ret = MUtils.the_sexecuting(SymbolConstants.ToStringSymbol,env.lookupVariable(SymbolConstants.BottomKeyword).apply((Compound)Compound.nil,(Flowable)null,globals)).apply((Compound)Compound.nil,(Flowable)null,globals);
					break;
					
				}
				case 331:
				{
					// Tests the constant Globals.TRUE, which acts as an always-taken branch toward
					// 330, with 329 and its FALSE result as the alternative.
					ret = ((Sexp)Globals.TRUE).flatmap((InternalFunction)(new ifinternalfunction(330,329,this,env,globals)));
					break;
					
				}
				case 332:
				{
					// Builds the parenthesised form. Each element of Args becomes a string through
					// a closure 7 created over this environment, Insert joins those strings with
					// the MySymbol() result as separator, and StringAppend wraps the joined string
					// in the open and close paren constants. For elements a and b and separator s,
					// the result is the open paren, a, s, b and the close paren, concatenated.
					ret = env.lookupVariable(SymbolConstants.StringAppend).apply(((((Sexp)AtomConstants.StringOpenParen)).crossCons(env.lookupVariable(SymbolConstants.Insert).apply((env.lookupVariable(SymbolConstants.MySymbol).apply((Compound)Compound.nil,(Flowable)null,globals)).crossCons((env.lookupVariable(SymbolConstants.MapSegment).apply(new RewriteClosure(7,env,globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((((Sexp)AtomConstants.StringCloseParen)).crossCons((Flowable)Compound.nil)))), ((Flowable)null), globals);
					break;
					
				}
				case 329:
				{
					ret = Globals.FALSE;
					break;
					
				}
				case 330:
				{
					// Reached after the size tests in 333: converts SegmentFirst(Args) to a string
					// with no parentheses.
					ret = MUtils.the_sexecuting(SymbolConstants.ToStringSymbol,env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).apply((Compound)Compound.nil,(Flowable)null,globals);
					break;
					
				}
			}
			return ret;
		}
		/// <summary>
		/// Body of closure 3. Insert is defined once for each clause closure, and each definition
		/// is forced eagerly. These definitions come before the test chain because label 332 looks
		/// Insert up in this environment. The chain then dispatches on whether Size is zero.
		/// </summary>
		public Flowable RunDefinitions(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolConstants.Insert,new RewriteClosure(4,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.Insert,new RewriteClosure(5,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolConstants.Insert,new RewriteClosure(6,env,globals))).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.IsZero).apply((env.lookupVariable(SymbolConstants.Size).crossCons((Flowable)Compound.nil)), ((Flowable)null), globals).flatmap((InternalFunction)(new ifinternalfunction(334,333,this,env,globals)));
		}
		
		/// <summary>
		/// Pattern for closure 7: matches a list of exactly one element and binds it to X. An empty
		/// list, or one with two or more elements, yields the empty stream.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame name_cframe = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)exp.car));
				return name_cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable EvaluateBoundValue(Environment env, Globals globals)
		{
			// Sends ToStringSymbol to X, so closure 7 maps each element to its string form.
			return MUtils.the_sexecuting(SymbolConstants.ToStringSymbol,env.lookupVariable(SymbolConstants.X)).apply((Compound)Compound.nil,(Flowable)null,globals);
		}
		/// <summary>
		/// Pattern for closure 6: exactly two arguments. The first is bound to S, and the second
		/// must be a segment of at least two elements, as checked by MatchSegmentValue and
		/// MatchHeadAndSegment.
		/// </summary>
		public Flowable MatchSegmentAndTail(Compound exp, Environment env, Globals globals)
		{
			Frame name_cframe = PairFrame.nil;
			if(exp != Compound.nil)
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.S,(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// The second argument must also be the last one; a third argument fails the match.
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
				return MatchSegmentValue(exp.car,name_cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSegmentValue(Sexp exp, Frame name_cframe, Environment env, Globals globals)
		{
			if(exp is SegmentAtom)
				return MatchHeadAndSegment(((Sexp)((SegmentAtom)exp)).segmentValue(),name_cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the first two segment elements to X and Y and fails if fewer than two are present.
		/// A one-element segment is left to closure 5 and an empty one to closure 4.
		/// </summary>
		public Flowable MatchHeadAndSegment(Compound exp, Frame name_cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if(exp != Compound.nil)
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.Y,(Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindSegmentRemainder(exp,exp,name_cframe,env,globals);
		}
		public Flowable BindSegmentRemainder(Compound exp, Compound iseg, Frame name_cframe, Environment env, Globals globals)
		{
			// Rest becomes a segment of whatever follows Y, possibly empty; for the segment a, b,
			// c it holds just c.
			name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.Rest,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			return name_cframe;
		}
		public Flowable BuildResultList(Environment env, Globals globals)
		{
			// Emits X, then the separator S, then recurses through Insert on a segment rebuilt
			// from Y and the spliced Rest. The segment therefore shrinks by one per call until
			// closure 5 handles the last element. Example: with S as a comma and segment a, b, c,
			// this gives a and a comma, then Insert on b, c gives b and a comma, then Insert on c
			// gives c, for a,b,c.
			return env.lookupVariable(SymbolConstants.StringAppend).apply((env.lookupVariable(SymbolConstants.X).crossCons((env.lookupVariable(SymbolConstants.S).crossCons((env.lookupVariable(SymbolConstants.Insert).apply((env.lookupVariable(SymbolConstants.S).crossCons((env.lookupVariable(SymbolConstants.Segment).apply((env.lookupVariable(SymbolConstants.Y).crossCons((env.lookupVariable(SymbolConstants.Rest).crossAppend((Flowable)Compound.nil)))),(Flowable)null,globals)).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)Compound.nil)))))), ((Flowable)null), globals);
		}
		
		/// <summary>
		/// Pattern for closure 5: exactly two arguments, S and a segment holding exactly one
		/// element, which is bound to X. Any other second argument fails.
		/// </summary>
		public Flowable MatchLeadingSegment(Compound exp, Environment env, Globals globals)
		{
			Frame name_cframe = PairFrame.nil;
			if(exp.Length() == 2)
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.S,(Flowable)exp.car));
				exp = exp.cdr;
				if(exp.car is SegmentAtom)
				{
					Flowable temp_name_cframe0 = MatchSingleSegment(((Sexp)((SegmentAtom)exp.car)).segmentValue(),name_cframe,env,globals);
					// Propagates an inner failure instead of casting the empty stream to Frame.
					if(temp_name_cframe0 == KStream.theEmptyStream)
						return KStream.theEmptyStream;
					name_cframe = (Frame)temp_name_cframe0;
				}
				else
					return KStream.theEmptyStream;
				exp = exp.cdr;
				return name_cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable MatchSingleSegment(Compound exp, Frame name_cframe, Environment env, Globals globals)
		{
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)exp.car));
				return name_cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable ReturnFirstBinding(Environment env, Globals globals)
		{
			// Joining a single element needs no separator, so the element itself is the result.
			return env.lookupVariable(SymbolConstants.X);
		}
		/// <summary>
		/// Pattern for closure 4: exactly two arguments whose second is an empty segment.
		/// </summary>
		public Flowable MatchTrailingEmptySegment(Compound exp, Environment env, Globals globals)
		{
			Frame name_cframe = PairFrame.nil;
			if(exp.Length() == 2)
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.S,(Flowable)exp.car));
				exp = exp.cdr;
				if((exp.car is SegmentAtom) && ((SegmentAtom)exp.car).isEmpty())
				{
					exp = exp.cdr;
					return name_cframe;
				}
				else
					return KStream.theEmptyStream;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable ReturnConstant(Environment env, Globals globals)
		{
			// Joining an empty segment gives the empty-string constant.
			return AtomConstants.StringEmpty;
		}
		/// <summary>
		/// Body of closure 2. MyArgs is defined from FlatArgs() first because ResolveAlternatives
		/// reads it back from the environment.
		/// </summary>
		public Flowable RunMainRule(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolConstants.MyArgs,env.lookupVariable(SymbolConstants.FlatArgs).apply((Compound)Compound.nil,(Flowable)null,globals))).forceAllSolutions();
			return ResolveAlternatives(env,globals);
		}
		public Flowable ResolveAlternatives(Environment env, Globals globals)
		{
			// Only the first solution of SimplyFlat, applied to the spliced MyArgs, is examined.
			Sexp test = env.lookupVariable(SymbolConstants.SimplyFlat).apply((env.lookupVariable(SymbolConstants.MyArgs).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).getHead();
			Flowable temp_name_cframe1 = null;
			Frame name_cframe = PairFrame.nil;
			// The alternatives are tried in order and the first match wins. An empty segment gives
			// Neuter(), a one-element segment gives that element, and anything else is bound whole
			// as S. BindExpression matches any value, so it must stay last or it would shadow the
			// other two.
			if((temp_name_cframe1 = RequireEmptySegment((Sexp)test,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				// Each branch adjoins only the first frame of the match result before evaluating
				// its body.
				env = env.adjoin((Frame)temp_name_cframe1.getHead());
				return env.lookupVariable(SymbolConstants.Neuter).apply((Compound)Compound.nil,(Flowable)null,globals);
			}
			else if((temp_name_cframe1 = BindSegmentExpression((Sexp)test,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)temp_name_cframe1.getHead());
				return env.lookupVariable(SymbolConstants.X);
			}
			else if((temp_name_cframe1 = BindExpression((Sexp)test,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)temp_name_cframe1.getHead());
				return BuildDefinitionFrame(env,globals);
			}
			else
				return Globals.FALSE;
		}
		/// <summary>
		/// Builds a new value by applying the result of MyConstructor() to the elements of S
		/// spliced in as arguments and stores it as FlatRes. It then copies Self's ExpLastArray
		/// onto FlatRes with SetExpLastArray before returning it.
		/// </summary>
		public Flowable BuildDefinitionFrame(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolConstants.FlatRes,env.lookupVariable(SymbolConstants.MyConstructor).apply((Compound)Compound.nil,(Flowable)null,globals).apply(env.lookupVariable(SymbolConstants.S).crossAppend((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
			(MUtils.the_sexecuting(SymbolConstants.SetExpLastArray,env.lookupVariable(SymbolConstants.FlatRes)).apply((MUtils.the_sexecuting(SymbolConstants.ExpLastArray,env.lookupVariable(SymbolConstants.Self))).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.FlatRes);
		}
		public Flowable BindExpression(Sexp expr, Frame name_cframe, Environment env, Globals globals)
		{
			name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.S,(Flowable)expr));
			return name_cframe;
		}
		public Flowable BindSegmentExpression(Sexp expr, Frame name_cframe, Environment env, Globals globals)
		{
			// Matches only a segment with exactly one element, binding that element to X through
			// BindSingleElement.
			if(expr is SegmentAtom)
			{
				Flowable temp_name_cframe2 = BindSingleElement(((Sexp)((SegmentAtom)expr)).segmentValue(),name_cframe,env,globals);
				if(temp_name_cframe2 == KStream.theEmptyStream)
					return KStream.theEmptyStream;
				name_cframe = (Frame)temp_name_cframe2;
			}
			else
				return KStream.theEmptyStream;
			return name_cframe;
		}
		public Flowable BindSingleElement(Compound exp, Frame name_cframe, Environment env, Globals globals)
		{
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)exp.car));
				return name_cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable RequireEmptySegment(Sexp expr, Frame name_cframe, Environment env, Globals globals)
		{
			// Matches an empty segment without adding any bindings.
			if(((expr is SegmentAtom) && ((SegmentAtom)expr).isEmpty()))
				return name_cframe;
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Pattern for closure 0: exactly one argument that AMHelper.isType accepts for Tid, bound
		/// to M.
		/// </summary>
		public Flowable MatchTypedElement(Compound exp, Environment env, Globals globals)
		{
			Frame name_cframe = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				if(AMHelper.isType(SymbolConstants.Tid,exp.car,env,globals))
					name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.M,(Flowable)exp.car));
				else
					return KStream.theEmptyStream;
				return name_cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable StartExpansion(Environment env, Globals globals)
		{
			// Maps closure 1 over Args. That closure is built over the environment that already
			// holds M, which is how each call of closure 1 finds M.
			return env.lookupVariable(SymbolConstants.MapSegment).apply((new RewriteClosure(1,env,globals).crossCons(env.lookupVariable(SymbolConstants.Args).crossCons((Flowable)Compound.nil))), ((Flowable)null), globals);
		}
		public Flowable MatchSingleSymbol(Compound exp, Environment env, Globals globals)
		{
			Frame name_cframe = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil))
			{
				name_cframe = name_cframe.addBinding(new Binding(SymbolConstants.X,(Flowable)exp.car));
				return name_cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		public Flowable EvaluateTypedBinding(Environment env, Globals globals)
		{
			// Sends The to X with M as its argument, applying the type bound by the enclosing
			// closure 0 to each element.
			return MUtils.the_sexecuting(SymbolConstants.The,env.lookupVariable(SymbolConstants.X)).apply((env.lookupVariable(SymbolConstants.M).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
		}
		/// <summary>
		/// Continuation used by closure 6 when exp is CallXOperator. For label 0 it adjoins the
		/// head frame of arg to the captured environment, keeping the result in the static
		/// InternalFunction.addjoinresult, and evaluates BuildResultList with the Globals passed in
		/// state[0].
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable ret = null;
			switch (label)
			{
				
				case 0: 
				{
				InternalFunction.addjoinresult = env.adjoin((Frame)(arg.getHead()));
				ret = BuildResultList(InternalFunction.addjoinresult, (Globals)state[0]);
				}
				
				break;
			}
			return ret;
		}
		
		/// <summary>
		/// Selects which case of apply this instance runs; it is set once by the constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// env goes to the base ClosureAtom and is the environment that apply later extends with
		/// match frames.
		/// </summary>
		public RewriteClosure(int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Tries this closure's single pattern against args. On a match, the body runs in the
		/// captured environment extended with the match's bindings.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable ret = null;
			Flowable temp_name_cframe = null;
			switch (closureid)
			{
				
				case 7: 
				{
				
				temp_name_cframe = MatchSingleArgument(args, env, globals);
				if (temp_name_cframe != KStream.theEmptyStream) ret = EvaluateBoundValue(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				
				}
				
				break;
				
				case 6: 
				{
				
				temp_name_cframe = MatchSegmentAndTail(args, env, globals);
				// When exp is CallXOperator, the match result is flatmapped through call with
				// label 0, producing a stream; otherwise its head frame is adjoined directly.
				if (temp_name_cframe != KStream.theEmptyStream) if (exp != SymbolConstants.CallXOperator) ret = BuildResultList(env.adjoin((Frame)temp_name_cframe.getHead()),globals); else ret = temp_name_cframe.flatmap((InternalFunction) new GenericInternalFunction(this,0,new object[] {globals}));
				
				}
				
				break;
				
				case 5: 
				{
				
				temp_name_cframe = MatchLeadingSegment(args, env, globals);
				if (temp_name_cframe != KStream.theEmptyStream) ret = ReturnFirstBinding(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				
				}
				
				break;
				
				case 4: 
				{
				
				temp_name_cframe = MatchTrailingEmptySegment(args, env, globals);
				if (temp_name_cframe != KStream.theEmptyStream) ret = ReturnConstant(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				
				}
				
				break;
				
				case 3: 
				{
				
				// Closures 3 and 2 take no arguments, and a non-empty list counts as a failed
				// match.
				if (args == Compound.nil) {
				temp_name_cframe = PairFrame.nil;
				ret = RunDefinitions(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				} else temp_name_cframe = KStream.theEmptyStream;
				
				}
				
				break;
				
				case 2: 
				{
				
				if (args == Compound.nil) {
				temp_name_cframe = PairFrame.nil;
				ret = RunMainRule(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				} else temp_name_cframe = KStream.theEmptyStream;
				
				}
				
				break;
				
				case 1: 
				{
				
				temp_name_cframe = MatchSingleSymbol(args, env, globals);
				if (temp_name_cframe != KStream.theEmptyStream) ret = EvaluateTypedBinding(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				
				}
				
				break;
				
				case 0: 
				{
				
				temp_name_cframe = MatchTypedElement(args, env, globals);
				if (temp_name_cframe != KStream.theEmptyStream) ret = StartExpansion(env.adjoin((Frame)temp_name_cframe.getHead()),globals);
				
				}
				
				break;
				
				
			}
			
			// Failed-match handling: under CallXOperator the result is the empty stream, a symbol
			// exp is returned unchanged, and any other exp throws OutOfTheLanguageException.
			if (temp_name_cframe == KStream.theEmptyStream) if (exp == SymbolConstants.CallXOperator) ret = KStream.theEmptyStream; else if (exp is SymbolAtom) ret = exp;
														  else throw new OutOfTheLanguageException(exp);
			return ret;
		}
	}
}
