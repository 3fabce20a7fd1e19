/*
 * Runs one of six argument-matching rules, chosen by the id given to the constructor. A successful
 * match yields a Frame of bindings (S, K, X), which is adjoined to the captured environment before
 * that rule's body runs. The bodies call environment functions such as StringLength, Substring,
 * StringAppend and MakeString, which size a string S against a width K, and they build runs of
 * spaces. Rule 2 binds TrimL to rules 3 and 4, and rule 4 skips leading space characters. Each
 * match step returns either a Frame or KStream.theEmptyStream. When a step yields several frames,
 * or apply is reached through CallXOperator, work resumes through call with a numeric label and a
 * state array, while ifmethod holds the branches of conditionals.
 */
using System;
using System.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures5
{
		 /// <summary>
		 /// One instance per rule: closureid fixes which clause apply runs, and env (held by
		 /// ClosureAtom) is the environment that every match frame is adjoined to.
		 /// </summary>
		 [Serializable]
		public class SyntaxRuleClosure2 : ClosureAtom
		{
			/// <summary>
			/// Branch bodies for ifinternalfunction. The N &gt;= K comparison in ApplyDefinedForm
			/// picks between labels 4 and 3, and label 3 tests the constant TRUE to pick between
			/// labels 2 and 1, like an else clause.
			/// </summary>
			public override Flowable ifmethod(int label, Environment env, Globals globals)
			{
				Flowable result = null;
				switch (label)
				{
				case 3:
					result = ((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(2, 1, (Ifable)this, env, globals));
					break;
				case 4:
					// Calls Substring(S, 0, K): with S "abcdef" and K 3, the arguments are S, 0
					// and 3.
					result = env.lookupVariable(TyperSymbols.Substring).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(((Sexp)AtomConstants.Zero).crossCons(env.lookupVariable(TyperSymbols.KSymbol).crossCons(Compound.nil))), null, globals);
					break;
				case 1:
					result = Globals.FALSE;
					break;
				case 2:
					// Appends K minus N spaces to S. For S "ab" (N 2) and K 5, Minus gives 3,
					// MakeString gets 3 and the space character, and StringAppend joins "ab" with
					// that string.
					result = env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(env.lookupVariable(TyperSymbols.MakeString).apply(env.lookupVariable(TyperSymbols.Minus).apply(env.lookupVariable(TyperSymbols.KSymbol).crossCons(env.lookupVariable(TyperSymbols.NSymbol).crossCons(Compound.nil)), null, globals).crossCons(((Sexp)AtomConstants.SpaceChar).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
					break;
				}
				return result;
			}

			/// <summary>
			/// Body of rule 5: calls Throw with the quoted symbol End as its only argument and
			/// returns whatever Throw returns.
			/// </summary>
			public Flowable QuoteForm(Environment env, Globals globals)
			{
				return env.lookupVariable(TyperSymbols.Throw).apply(((Sexp)new QuotedAtom(TyperSymbols.End)).crossCons(Compound.nil), null, globals);
			}

			/// <summary>
			/// Rule 2's match accepts exactly one argument; zero arguments, or two or more, give
			/// the empty stream.
			/// </summary>
			public Flowable MatchSingle(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil)
				{
					return this.MatchStringLiteral(exp.car, cframe, env, globals);
				}
				return KStream.theEmptyStream;
			}

			public Flowable MatchStringLiteral(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				// A non-string argument fails the match; a string is passed on as its character
				// list.
				if (!(exp is StringAtom))
				{
					return KStream.theEmptyStream;
				}
				return this.MatchLiteralChars(((StringAtom)exp).toCharList(), cframe, env, globals);
			}

			public Flowable MatchLiteralChars(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				return this.BindSegmentVariable(exp, exp, cframe, env, globals);
			}

			/// <summary>
			/// Binds S to a segment from the start of the character list to nil, so it spans every
			/// character.
			/// </summary>
			public Flowable BindSegmentVariable(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
				return cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, Compound.nil)));
			}

			/// <summary>
			/// Body of rule 2: binds TrimL in the adjoined environment to new closures with ids 3
			/// and 4, forcing each definition. It then applies TrimL to the list SegmentReverse
			/// returns for S, and applies StringSymbol to TrimL's result. Where
			/// crossAppend(Compound.nil) is used, the value itself becomes the argument list rather
			/// than a single element of it.
			/// </summary>
			public Flowable BuildDefinitionForm(Environment env, Globals globals)
			{
				((Sexp)env.defineVariable(TyperSymbols.TrimL, new SyntaxRuleClosure2(3, env, globals))).forceAllSolutions();
				((Sexp)env.defineVariable(TyperSymbols.TrimL, new SyntaxRuleClosure2(4, env, globals))).forceAllSolutions();
				return env.lookupVariable(TyperSymbols.StringSymbol).apply(env.lookupVariable(TyperSymbols.TrimL).apply(env.lookupVariable(TyperSymbols.SegmentReverse).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals).crossAppend(Compound.nil), null, globals);
			}

			public Flowable MatchPatternSequence(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				return this.MatchSequenceElements(exp, exp, cframe, env, globals);
			}

			/// <summary>
			/// Skips leading elements equal to the space character, leaving the frame unchanged. If
			/// a step ever yields several frames, the rest of the loop resumes per frame through
			/// call label 2, using exp, iseg, env and globals from the state array. For the list
			/// (space space b a), two elements are dropped and (b a) is handed on.
			/// </summary>
			public Flowable MatchSequenceElements(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
				Flowable result = null;
				Frame currentFrame = cframe;
				while (exp != Compound.nil)
				{
					if ((result = this.MatchLiteralMarker(exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
					{
						exp = exp.cdr;
						if (result.isSingletonStream())
						{
							currentFrame = (Frame)((Sexp)result.getHead());
						}
						else
						{
							return result.flatmap(new GenericInternalFunction(this, 2, new object[] { exp, iseg, env, globals }));
						}
					}
					else
					{
						return this.MatchTailElements(exp, cframe, env, globals);
					}
				}
				// Reached only when every element was a space: MatchTailElements then fails on the
				// empty list, so an input made only of spaces does not match.
				return this.MatchTailElements(exp, cframe, env, globals);
			}

			public Flowable MatchLiteralMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if (!exp.equalp(AtomConstants.SpaceChar))
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}

			/// <summary>
			/// Binds X to the first element left after the spaces and continues with the rest of
			/// the list. For input from MatchSequenceElements, the space check never rejects,
			/// because that loop stops only at a non-space element or at nil.
			/// </summary>
			public Flowable MatchTailElements(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if (exp != Compound.nil)
				{
					if (this.MatchEllipsisMarker(exp.car, cframe, env, globals) != KStream.theEmptyStream)
					{
						return KStream.theEmptyStream;
					}
					cframe = cframe.addBinding(new Binding(TyperSymbols.XSymbol, exp.car));
					exp = exp.cdr;
				}
				else
				{
					return KStream.theEmptyStream;
				}
				return this.MatchEllipsisSequence(exp, exp, cframe, env, globals);
			}

			/// <summary>
			/// Binds S to a SegmentAtom whose start and end are both the remaining list, so it
			/// begins empty. Each pass accepts one element through PassThroughFrame and moves the
			/// end with setEnd, so S ends up covering everything after X. For the remainder (a),
			/// the end moves from (a) to nil. A step with several frames resumes through call label
			/// 1.
			/// </summary>
			public Flowable MatchEllipsisSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
				Flowable result = null;
				Frame currentFrame = cframe;
				SegmentAtom segmentAtom = new SegmentAtom(iseg, exp);
				cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, segmentAtom));
				while (exp != Compound.nil)
				{
					if ((result = this.PassThroughFrame(exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
					{
						exp = exp.cdr;
						if (result.isSingletonStream())
						{
							currentFrame = (Frame)((Sexp)result.getHead());
						}
						else
						{
							return result.flatmap(new GenericInternalFunction(this, 1, new object[] { exp, iseg, env, globals }));
						}
					}
					else
					{
						return this.MatchEndOfList(exp, cframe, env, globals);
					}
					segmentAtom.setEnd(exp);
				}
				// The list is exhausted here, so MatchEndOfList returns the frame that holds X and
				// S.
				return this.MatchEndOfList(exp, cframe, env, globals);
			}

			public Flowable PassThroughFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				return cframe;
			}

			/// <summary>
			/// Succeeds only when nothing is left to match.
			/// </summary>
			public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
			{
				if (exp != Compound.nil)
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}

			public Flowable MatchEllipsisMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
			{
				if (!exp.equalp(AtomConstants.SpaceChar))
				{
					return KStream.theEmptyStream;
				}
				return cframe;
			}

			/// <summary>
			/// Body of rule 4: appends X after the list SegmentReverse returns for S and passes
			/// that whole list as SegmentSymbol's arguments. With X b and S over (a), the arguments
			/// are SegmentReverse's result for (a) followed by b.
			/// </summary>
			public Flowable ExpandSequenceTemplate(Environment env, Globals globals)
			{
				return env.lookupVariable(TyperSymbols.SegmentSymbol).apply(env.lookupVariable(TyperSymbols.SegmentReverse).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil), null, globals).crossAppend(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Compound.nil)), null, globals);
			}

			/// <summary>
			/// Rule 3 accepts any argument list, the empty one included, and binds S to a segment
			/// over all of it.
			/// </summary>
			public Flowable MatchWholeSegment(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				return this.BindWholeSegment(exp, exp, cframe, env, globals);
			}

			public Flowable BindWholeSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
			{
				return cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, Compound.nil)));
			}

			/// <summary>
			/// Body of rule 3: SegmentReverse applied to S as its single argument.
			/// </summary>
			public Flowable ExpandSegment(Environment env, Globals globals)
			{
				return env.lookupVariable(TyperSymbols.SegmentReverse).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil), null, globals);
			}

			/// <summary>
			/// Rule 1's match binds K to the only argument; any other argument count fails.
			/// </summary>
			public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if (exp != Compound.nil && exp.cdr == Compound.nil)
				{
					cframe = cframe.addBinding(new Binding(TyperSymbols.KSymbol, exp.car));
					return cframe;
				}
				return KStream.theEmptyStream;
			}

			public Flowable ConsPatternWithEllipsis(Environment env, Globals globals)
			{
				// Body of rule 1: MakeString with K and the space character, so K 3 asks for three
				// spaces.
				return env.lookupVariable(TyperSymbols.MakeString).apply(env.lookupVariable(TyperSymbols.KSymbol).crossCons(((Sexp)AtomConstants.SpaceChar).crossCons(Compound.nil)), null, globals);
			}

			/// <summary>
			/// Rule 0's match: exactly two arguments, with the first bound to S and the second to
			/// K. Any other count fails before anything is bound.
			/// </summary>
			public Flowable MatchPairPattern(Compound exp, Environment env, Globals globals)
			{
				Frame cframe = PairFrame.nil;
				if (exp.Length() == 2)
				{
					cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, exp.car));
					exp = exp.cdr;
					cframe = cframe.addBinding(new Binding(TyperSymbols.KSymbol, exp.car));
					exp = exp.cdr;
					return cframe;
				}
				return KStream.theEmptyStream;
			}

			/// <summary>
			/// Body of rule 0: defines N as StringLength of S in the adjoined environment, then
			/// flatmaps the result of comparing N &gt;= K into an ifinternalfunction, which selects
			/// ifmethod label 4 or 3.
			/// </summary>
			public Flowable ApplyDefinedForm(Environment env, Globals globals)
			{
				((Sexp)env.defineVariable(TyperSymbols.NSymbol, env.lookupVariable(TyperSymbols.StringLength).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil), null, globals))).forceAllSolutions();
				return env.lookupVariable(TyperSymbols.GreaterOrEqual).apply(env.lookupVariable(TyperSymbols.NSymbol).crossCons(env.lookupVariable(TyperSymbols.KSymbol).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(4, 3, (Ifable)this, env, globals));
			}

			/// <summary>
			/// Continuation entry for GenericInternalFunction. Labels 0, 3 and 4 take the head
			/// frame of arg, adjoin it to this closure's env through the shared
			/// InternalFunction.addjoinresult field, and run the body of rule 3, 4 or 2; their
			/// state holds only globals. Labels 1 and 2 receive a frame as arg and resume the
			/// segment loop or the space-skipping loop, taking the list, segment start, environment
			/// and globals from state.
			/// </summary>
			public override Flowable call(int label, object[] state, Sexp arg)
			{
				Flowable result = null;
				switch (label)
				{
				case 0:
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg.getHead()));
					result = this.ExpandSegment(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 1:
					result = this.MatchEllipsisSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				case 2:
					result = this.MatchSequenceElements((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
					break;
				case 3:
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg.getHead()));
					result = this.ExpandSequenceTemplate(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				case 4:
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg.getHead()));
					result = this.BuildDefinitionForm(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}
				return result;
			}

			/// <summary>
			/// Selects the rule that apply runs.
			/// </summary>
			private int closureid = 0;

			public SyntaxRuleClosure2(int cid, Environment env, Globals globals) : base(env)
			{
				this.closureid = cid;
			}

			/// <summary>
			/// Matches args with the rule chosen by closureid. On a plain call, only the first
			/// frame is adjoined and used. When exp is CallXOperator, rules 2 to 4 flatmap every
			/// frame through a call label, so each solution gets its own expansion. Rules 0, 1 and
			/// 5 always take the plain path.
			/// </summary>
			public override Flowable apply(Compound args, Flowable exp, Globals globals)
			{
				Flowable flowable = null;
				Flowable flowable2 = null;
				switch (this.closureid)
				{
				case 0:
				{
					flowable2 = this.MatchPairPattern(args, this.env, globals);
					if (flowable2 != KStream.theEmptyStream)
					{
						Environment adjoined = this.env.adjoin((Frame)((Sexp)flowable2.getHead()));
						flowable = this.ApplyDefinedForm(adjoined, globals);
					}
					break;
				}
				case 1:
				{
					flowable2 = this.MatchSingleElement(args, this.env, globals);
					if (flowable2 != KStream.theEmptyStream)
					{
						Environment adjoined = this.env.adjoin((Frame)((Sexp)flowable2.getHead()));
						flowable = this.ConsPatternWithEllipsis(adjoined, globals);
					}
					break;
				}
				case 2:
				{
					flowable2 = this.MatchSingle(args, this.env, globals);
					if (flowable2 != KStream.theEmptyStream)
					{
						if (exp != TyperSymbols.CallXOperator)
						{
							Environment adjoined = this.env.adjoin((Frame)((Sexp)flowable2.getHead()));
							flowable = this.BuildDefinitionForm(adjoined, globals);
						}
						else
						{
							flowable = flowable2.flatmap(new GenericInternalFunction(this, 4, new object[] { globals }));
						}
					}
					break;
				}
				case 3:
				{
					flowable2 = this.MatchWholeSegment(args, this.env, globals);
					if (flowable2 != KStream.theEmptyStream)
					{
						if (exp != TyperSymbols.CallXOperator)
						{
							Environment adjoined = this.env.adjoin((Frame)((Sexp)flowable2.getHead()));
							flowable = this.ExpandSegment(adjoined, globals);
						}
						else
						{
							flowable = flowable2.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
						}
					}
					break;
				}
				case 4:
				{
					flowable2 = this.MatchPatternSequence(args, this.env, globals);
					if (flowable2 != KStream.theEmptyStream)
					{
						if (exp != TyperSymbols.CallXOperator)
						{
							Environment adjoined = this.env.adjoin((Frame)((Sexp)flowable2.getHead()));
							flowable = this.ExpandSequenceTemplate(adjoined, globals);
						}
						else
						{
							flowable = flowable2.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
						}
					}
					break;
				}
				case 5:
				{
					// Rule 5 matches only an empty argument list, and it matches with an empty
					// frame.
					if (args == Compound.nil)
					{
						flowable2 = PairFrame.nil;
						Environment adjoined = this.env.adjoin((Frame)((Sexp)flowable2.getHead()));
						flowable = this.QuoteForm(adjoined, globals);
					}
					else
					{
						flowable2 = KStream.theEmptyStream;
					}
					break;
				}
				}
				// On a failed match, CallXOperator gets the empty stream. Otherwise a symbol exp
				// is returned unchanged, and any other exp raises OutOfTheLanguageException.
				if (flowable2 == KStream.theEmptyStream)
				{
					if (exp == TyperSymbols.CallXOperator)
					{
						flowable = KStream.theEmptyStream;
					}
					else
					{
						if (exp is SymbolAtom)
						{
							flowable = exp;
						}
						else
						{
							throw new OutOfTheLanguageException(exp);
						}
					}
				}
				return flowable;
			}
		}
}
