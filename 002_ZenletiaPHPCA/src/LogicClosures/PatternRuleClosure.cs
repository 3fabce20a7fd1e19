/*
 * Implements a closure object for a Lisp-style rule runtime whose apply method runs one of five
 * bodies, chosen by the id given at construction. Each body first matches the argument list
 * against a fixed parameter shape, which yields a Frame of bindings or the shared empty stream. On
 * a match, the frame is adjoined to the captured environment and the body looks up and applies
 * functions bound under MappingSymbols names. RewriteExpression tries seven functor patterns in a
 * fixed order, and the first one that matches decides the result. ifmethod gives the branch bodies
 * that ifinternalfunction objects call back into when ApplyRewrite builds its conditional chain.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.LogicClosures
{
	/// <summary>
	/// A closure whose behaviour is set by closureid: ids 0 to 4 each pair a matcher method with a
	/// body method in apply, and ifmethod serves the numbered branch labels used by ApplyRewrite.
	/// </summary>
	[System.Serializable]
	public class PatternRuleClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Runs the branch body named by label, using env as the environment of the conditional
		/// that asked for it. Labels come in pairs passed to ifinternalfunction, which picks one
		/// label from each pair per value in a stream. Any label not listed here leaves val null,
		/// so null is returned.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable val = null;
			switch (label)
			{
				// Second stage of the outer conditional. It looks up UsingExtensibility and feeds
				// it into a nested conditional over labels 2040 and 2039.
				case 2043:
					val = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.UsingExtensibility).flatmap((new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2040, 2039, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals))
					);
					break;
				// Other side of the outer conditional. It applies MapSegment to a two-element
				// list: a new id-4 closure that captures this env, and the value of CheckHash.
				// Each call into the id-4 closure then runs BuildSingleResult on its one argument.
				case 2044:
					val = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.MapSegment).apply((new Zenletia.PHPCA.LogicClosures.PatternRuleClosure(4, env, globals)).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CheckHash).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
					break;
				// Labels 2041 and 2042 turn the IsNull result into the constants TRUE or FALSE, so
				// the outer conditional is driven by a plain boolean.
				case 2041:
					val = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				case 2042:
					val = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				// When the nested UsingExtensibility conditional takes this side, the result is
				// just TRUE, with no lookup.
				case 2039:
					val = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
					break;
				// Applies SearchExtReference to a one-element list holding CompleteName, which
				// must already be bound by MatchOneArgument.
				case 2040:
					val = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.SearchExtReference).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
					break;
			}
			// null rather than the empty stream for an unknown label, so callers cannot take it
			// for a failed match.
			return val;
		}

		/// <summary>
		/// Parameter matcher for id 3, which accepts exactly one argument and binds it to
		/// CompleteName. For example, (x) gives a frame with CompleteName = x, while () and (x y)
		/// both give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOneArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Compound.nil is a shared singleton, so emptiness is tested by reference identity,
			// not by structure.
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				// A nil cdr means the first element was also the last, which enforces arity one.
				if (((System.Object)(exp.cdr) == ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
				{
					frame = frame.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
					);
					return frame;
				}
			}
			// theEmptyStream is the failure sentinel, and apply tests for it by reference to
			// decide whether a body runs.
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 3, which needs CompleteName in env. It first defines CheckHash as Gethash
		/// applied to (CompleteName ReferencesSpec), forcing all solutions so the definition is
		/// done before the conditional reads it. Only then does it run the conditional chain.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyRewrite(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CheckHash, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Gethash).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ReferencesSpec).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals))
			)).forceAllSolutions();
			// Runs only for its effects; its result is thrown away once forceAllSolutions has
			// drained it. The first flatmap maps the IsNull result onto labels 2042/2041
			// (FALSE/TRUE), and the second maps that boolean onto labels 2044/2043. This order
			// matters because label 2044 reads the CheckHash defined just above.
			env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.IsNull).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CheckHash).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap((new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2042, 2041, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals))
			).flatmap((new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2044, 2043, ((Zenletia.Kablok.Runtime.utils.Ifable)(this)), env, globals))
			).forceAllSolutions();
			// The value the caller actually gets: AddReferences applied to GetLeftSide of
			// CompleteName, evaluated after the conditional chain has finished.
			return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddReferences).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetLeftSide).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.CompleteName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
		}

		/// <summary>
		/// Parameter matcher for id 4, which accepts exactly one argument and binds it to RefName.
		/// It has the same arity rule as MatchOneArgument: () or two or more arguments give the
		/// empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleTerm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				if (((System.Object)(exp.cdr) == ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
				{
					frame = frame.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.RefName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
					);
					return frame;
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 4, which passes the single matched argument to AddReference. This is the
		/// per-element function that label 2044 hands to MapSegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSingleResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.AddReference).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.RefName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
		}

		/// <summary>
		/// Body for id 2, which takes no parameters and applies Arrow to the ClassBeingMapped value
		/// found in the captured environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildListResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Arrow).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ClassBeingMapped).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
		}

		/// <summary>
		/// Parameter matcher for id 1, which accepts exactly one argument and binds it to Exp for
		/// RewriteExpression.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpression(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				if (((System.Object)(exp.cdr) == ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
				{
					frame = frame.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Exp, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
					);
					return frame;
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 1, which delegates straight to RewriteExpression with the environment that
		/// already holds Exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunMatchCase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return RewriteExpression(env, globals);
		}

		/// <summary>
		/// Works like a pattern-match dispatch over the head of Exp. Seven matchers are tried in
		/// order, and the first whose result is not the empty stream has its frame adjoined and its
		/// action run. Six of the patterns return ExtractRef of the bound ESymbol, DollarDot
		/// returns DollarId of ESymbol, and an expression matching none of them is returned
		/// unchanged as Exp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RewriteExpression(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The patterns test the head of the Exp value, not the stream holding it.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp sub = env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Exp).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = null;
			// Every attempt starts from this same empty frame, so a failed matcher leaves behind
			// no bindings for the next one.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// First pattern: a ParenthesisSymbol form with at least one argument. For example,
			// (ParenthesisSymbol a b) binds ESymbol = a and gives ExtractRef(a).
			if (((System.Object)(f = MatchListHead(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
			{
				// The matcher's frame is adjoined to env, so ESymbol can be looked up in the call
				// on the next line.
				env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
				return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
			}
			else
			{
				// Second pattern: a DollarCast form with exactly two arguments. The first is bound
				// as TSymbol and the second as ESymbol.
				if (((System.Object)(f = MatchPairHead(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
				{
					env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
					return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
				}
				else
				{
					// Third pattern: a DollarArrayAccess form with at least one argument. The
					// first becomes ESymbol.
					if (((System.Object)(f = MatchOptionalHead(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
					{
						env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
						return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
					}
					else
					{
						// Fourth pattern: a DollarCall form with at least one argument. The first
						// becomes ESymbol.
						if (((System.Object)(f = MatchRepeatedHead(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
						{
							env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
							return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
						}
						else
						{
							// Fifth pattern: a DollarNew form with at least one argument. The
							// first becomes ESymbol, and the rest go into a segment bound to Blk.
							if (((System.Object)(f = MatchSegmentHead(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
							{
								env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
								return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
							}
							else
							{
								// Sixth pattern: a DollarAt form with exactly one argument, which
								// is bound to ESymbol.
								if (((System.Object)(f = MatchWrappedForm(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
								{
									env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
									return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ExtractRef).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
								}
								else
								{
									// Last pattern: a DollarDot form whose first of two arguments
									// passes the EnclosingInstanceSequence type check. It is the
									// only case that ends in DollarId instead of ExtractRef.
									// Moving it earlier in the chain would change which action
									// wins only where several functor checks could pass at once.
									if (((System.Object)(f = MatchTypedForm(sub, cframe, env, globals)) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
									{
										env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
										return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarId).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
									}
									else
									{
										// No pattern matched, so an empty frame is adjoined, which
										// adds no bindings.
										f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
										env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(f.getHead())));
										// The fallback returns the Exp value as it came in, not
										// just its head, so forms that are not handled pass
										// through untouched.
										return env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Exp);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks that exp has the DollarDot functor. WfeHelper returns null on a mismatch;
		/// otherwise its result is used as a Compound whose cdr is the argument list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarDot))))) != ((System.Object)(null))))
				return MatchTypedBinding(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts exactly two arguments, and the first must pass AMHelper.isType against
		/// EnclosingInstanceSequence. Only the second argument is bound, as ESymbol. For example,
		/// (t v) with t of that type binds ESymbol = v, while (v) or (t v w) fail on length.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((exp.Length() == 2)))
			{
				// A failed type check gives the empty stream, so RewriteExpression falls through
				// to its identity case.
				if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Zenletia.PHPCA.LogicClosures.MappingSymbols.EnclosingInstanceSequence, exp.car, env, globals))
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
				{
					exp = exp.cdr;
					cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
					);
					exp = exp.cdr;
					return cframe;
				}
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Checks that exp has the DollarAt functor and passes its argument list on. On a mismatch
		/// it gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrappedForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarAt))))) != ((System.Object)(null))))
				return MatchWrappedBinding(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts exactly one argument and binds it to ESymbol. For example, (a) binds a, while ()
		/// and (a b) fail.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWrappedBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				if (((System.Object)(exp.cdr) == ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
				{
					cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
					);
					return cframe;
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Checks that exp has the DollarNew functor and passes its argument list on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarNew))))) != ((System.Object)(null))))
				return MatchSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Needs at least one argument: the first becomes ESymbol and the remaining list goes to
		/// BindSegment. For example, (a b c) binds ESymbol = a and passes (b c) on, while (a)
		/// passes Compound.nil on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
				);
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			// The remaining list is passed for both exp and iseg.
			return BindSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Wraps the remaining arguments in a SegmentAtom ending in Compound.nil and binds it to
		/// Blk. The result is the extended frame, which is also what the caller returns.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Blk, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
			);
		}

		/// <summary>
		/// Checks that exp has the DollarCall functor and passes its argument list on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarCall))))) != ((System.Object)(null))))
				return MatchRepeatedTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Same shape as MatchSegmentTail: the first argument becomes ESymbol and the rest go to
		/// BindRepeatedSegment. An empty argument list fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeatedTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
				);
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return BindRepeatedSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds the remaining arguments as a SegmentAtom under SSymbol, rather than the Blk used
		/// by BindSegment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRepeatedSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
			);
		}

		/// <summary>
		/// Checks that exp has the DollarArrayAccess functor and passes its argument list on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarArrayAccess))))) != ((System.Object)(null))))
				return MatchOptionalTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Binds the first argument to ESymbol and passes the rest to BindOptionalSegment. It needs
		/// at least one argument, so (DollarArrayAccess) with none fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchOptionalTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
				);
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return BindOptionalSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds the remaining arguments as a SegmentAtom under SSymbol. The rest list may be
		/// Compound.nil, giving a segment with no elements.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOptionalSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
			);
		}

		/// <summary>
		/// Checks that exp has the DollarCast functor and passes its argument list on.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.DollarCast))))) != ((System.Object)(null))))
				return MatchPairPattern(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts exactly two arguments, binding the first to TSymbol and the second to ESymbol.
		/// For example, (int x) gives TSymbol = int and ESymbol = x.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((exp.Length() == 2)))
			{
				cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.TSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
				);
				exp = exp.cdr;
				cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
				);
				exp = exp.cdr;
				return cframe;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Checks that exp has the ParenthesisSymbol functor and passes its argument list on.
		/// Because this check runs first in RewriteExpression, parenthesised forms never reach the
		/// later patterns.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.PHPCA.LogicClosures.MappingSymbols.ParenthesisSymbol))))) != ((System.Object)(null))))
				return MatchListPattern(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Binds the first argument to ESymbol and the rest to an SSymbol segment through
		/// BindListSegment. An empty argument list fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchListPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.ESymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
				);
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return BindListSegment(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds the remaining arguments, or Compound.nil if there are none, as a SegmentAtom under
		/// SSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindListSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return cframe = cframe.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))
			);
		}

		/// <summary>
		/// Parameter matcher for id 0, which accepts exactly one argument and binds it to Name.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExecutingPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (((System.Object)(exp) != ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
			{
				if (((System.Object)(exp.cdr) == ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
				{
					frame = frame.addBinding((new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.LogicClosures.MappingSymbols.Name, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))))
					);
					return frame;
				}
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Body for id 0, which applies GetNewVar to Name and passes Name together with that result
		/// to MUtils.the_sexecuting.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.LogicClosures.MappingSymbols.Name, env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.GetNewVar).apply(env.lookupVariable(Zenletia.PHPCA.LogicClosures.MappingSymbols.Name).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals));
		}

		/// <summary>
		/// Selects which matcher and body pair apply runs. It is set once in the constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The environment is passed to the base ClosureAtom. apply later reads it as env and
		/// extends it with each matched frame.
		/// </summary>
		public PatternRuleClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Calls the closure: the arguments are matched with the matcher for closureid, and on
		/// success the body runs in env extended by the resulting frame. When matching fails, exp
		/// decides the outcome: CallXOperator gives the empty stream, a SymbolAtom is returned as
		/// it is, and anything else throws OutOfTheLanguageException. A closureid outside 0 to 4
		/// leaves both sval and val null and returns null without throwing.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable val = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable sval = null;
			// Each case sets sval to either a frame or theEmptyStream. The check after the switch
			// depends on that when it picks the failure path.
			switch (closureid)
			{
				// Id 4 is the per-element function made in label 2044: one argument, which goes to
				// AddReference.
				case 4:
					sval = MatchSingleTerm(args, env, globals);
					if (((System.Object)(sval) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
					{
						val = BuildSingleResult(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(sval.getHead()))), globals);
					}
					break;
				// Id 3 takes one argument as CompleteName and runs ApplyRewrite.
				case 3:
					sval = MatchOneArgument(args, env, globals);
					if (((System.Object)(sval) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
					{
						val = ApplyRewrite(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(sval.getHead()))), globals);
					}
					break;
				// Id 2 accepts only an empty argument list. Any argument makes it a match failure,
				// which leads to the fallback handling below.
				case 2:
					if (((System.Object)(args) == ((System.Object)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))
					{
						sval = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						val = BuildListResult(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(sval.getHead()))), globals);
					}
					else
						sval = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				// Id 1 takes one expression as Exp and rewrites it with RewriteExpression.
				case 1:
					sval = MatchExpression(args, env, globals);
					if (((System.Object)(sval) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
					{
						val = RunMatchCase(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(sval.getHead()))), globals);
					}
					break;
				// Id 0 takes one argument as Name and runs ExecuteMatch.
				case 0:
					sval = MatchExecutingPattern(args, env, globals);
					if (((System.Object)(sval) != ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
					{
						val = ExecuteMatch(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(sval.getHead()))), globals);
					}
					break;
			}
			// The fallback runs only on a failed match, tested by reference against the shared
			// empty stream. For example, a wrong argument count with exp equal to CallXOperator
			// yields the empty stream, while the same failure with an unrelated compound exp
			// throws.
			if (((System.Object)(sval) == ((System.Object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))))
				if (((System.Object)(exp) == ((System.Object)(Zenletia.PHPCA.LogicClosures.MappingSymbols.CallXOperator))))
					val = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					if ((((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(exp)) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
					val = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			// On success this is the body's result. On a failed match it is the empty stream or
			// exp, because the other failure path has already thrown.
			return val;
		}
	}
}
