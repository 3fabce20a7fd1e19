/*
 * Translates a foreach construct, held as s-expressions, into a ForEachMarker tree; a second
 * closure kind resolves the types of a statement within a scope. apply picks the path by
 * closureid: 1 matches a single argument and runs TranslateForeach, which saves and restores loop
 * state around DispatchForeachValue, and 0 matches a Scope argument and runs ResolveArrayType.
 * DispatchForeachValue tries five value patterns in a fixed order. Each matcher returns either a
 * Frame of bindings or KStream.theEmptyStream, and the chosen Translate method reads those
 * bindings from the adjoined environment. Nested matches chain through flatmap with
 * GenericInternalFunction labels handled in call, and conditional steps chain ifinternalfunction
 * labels handled in ifmethod, so every label number must stay in step with its switch case.
 * Translation state lives in environment variables named by TranslatorSymbols and is shared
 * between methods rather than passed as arguments.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;

using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq
{

	/// <summary>
	/// Closure whose behaviour is fixed at construction by closureid. Its matchers, translators and
	/// the two label dispatchers ifmethod and call all work against the environment held by the
	/// ClosureAtom base.
	/// </summary>
	[Serializable]
	public class FactGoal : ClosureAtom
	{
		/// <summary>
		/// Holds the branch bodies for conditional steps built with ifinternalfunction. Labels are
		/// created in pairs, the first being the branch taken when the test holds and the second
		/// the branch taken otherwise. Labels 1361 to 1388 are each used once in this class. The
		/// pairs 1362/1361, 1370/1369, 1374/1373, 1380/1379 and 1386/1385 turn a test result into
		/// its negation, and the pair chained after each negation does the real work or returns
		/// TRUE.
		/// </summary>
		public  override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			// Stays null for any label that has no case below.
			Flowable result = null;
			switch (label)
			{
				// Labels 1385 to 1388 form TranslateKeyIdValue's restore step after the loop body
				// has been translated. 1387 leaves the symbol table untouched when no outer
				// variable has to be restored.
				case 1387:
				{
					result = Globals.TRUE;
					break;
				}
				case 1388:
				{
					  // Registers the outer KeyValue again with the type that
					  // RenameClashingKeyIdValue resolved. It is reached only after 1386/1385
					  // reported that KeyValueType is not null. So a loop over v, where v already
					  // existed, ends with v present again under its earlier type.
					  result = env.lookupVariable(TranslatorSymbols.StAddNewVar).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValueType)).crossCons(Compound.nil)),null, globals );
					break;
				}
				// 1385 and 1386 negate IsNull(KeyValueType). A null type gives FALSE, which skips
				// the 1388 restore; any other type gives TRUE.
				case 1385:
				{
					result = Globals.TRUE;
					break;
				}
				case 1386:
				{
					result = Globals.FALSE;
					break;
				}
				// 1383 and 1384 act on StVarExist(KeyValue) in TranslateKeyIdValue. If the
				// variable does not exist, no work is needed; if it does, RenameClashingKeyIdValue
				// runs.
				case 1383:
				{
					result = Globals.TRUE;
					break;
				}
				case 1384:
				{
					// The clash handler returns the PutHash result, which becomes the value of
					// this conditional step.
					result = RenameClashingKeyIdValue(env, globals);
					break;
				}
				// Labels 1377 to 1382 repeat the same pattern for TranslateIdValue: 1381/1382
				// restore KeyValue with its resolved type, 1379/1380 negate IsNull, and 1377/1378
				// handle a clash with an existing variable.
				case 1381:
				{
					result = Globals.TRUE;
					break;
				}
				case 1382:
				{
					  // Same restore as 1388, driven by the KeyValueType that
					  // RenameClashingIdValue set.
					  result = env.lookupVariable(TranslatorSymbols.StAddNewVar).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValueType)).crossCons(Compound.nil)),null, globals );
					break;
				}
				// Negation of IsNull(KeyValueType) for TranslateIdValue, so a non-null type
				// reaches 1382.
				case 1379:
				{
					result = Globals.TRUE;
					break;
				}
				case 1380:
				{
					result = Globals.FALSE;
					break;
				}
				// 1377 and 1378 test whether KeyValue already exists before TranslateIdValue
				// declares its own loop variable.
				case 1377:
				{
					result = Globals.TRUE;
					break;
				}
				case 1378:
				{
					result = RenameClashingIdValue(env, globals);
					break;
				}
				// Labels 1365 to 1376 serve TranslateIdKeyIdValue, which handles the key and the
				// value separately. 1375/1376 restore the value variable after the body.
				case 1375:
				{
					result = Globals.TRUE;
					break;
				}
				case 1376:
				{
					  // Restores KeyValue with the type that RenameClashingValue stored in
					  // KeyValueType.
					  result = env.lookupVariable(TranslatorSymbols.StAddNewVar).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValueType)).crossCons(Compound.nil)),null, globals );
					break;
				}
				// Negates IsNull(KeyValueType) for the value side of TranslateIdKeyIdValue.
				case 1373:
				{
					result = Globals.TRUE;
					break;
				}
				case 1374:
				{
					result = Globals.FALSE;
					break;
				}
				// 1371 and 1372 restore the key variable, reading Key and KeyType instead of
				// KeyValue and KeyValueType.
				case 1371:
				{
					result = Globals.TRUE;
					break;
				}
				case 1372:
				{
					  // Re-adds Key under the type that RenameClashingKey resolved into KeyType.
					  result = env.lookupVariable(TranslatorSymbols.StAddNewVar).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Key)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyType)).crossCons(Compound.nil)),null, globals );
					break;
				}
				// Negates IsNull(KeyType), so only a key that clashed with an existing variable is
				// restored.
				case 1369:
				{
					result = Globals.TRUE;
					break;
				}
				case 1370:
				{
					result = Globals.FALSE;
					break;
				}
				// 1367 and 1368 react to StVarExist(KeyValue) on the value side.
				case 1367:
				{
					result = Globals.TRUE;
					break;
				}
				case 1368:
				{
					result = RenameClashingValue(env, globals);
					break;
				}
				// 1365 and 1366 react to StVarExist(Key) on the key side; this test runs before
				// the value-side test.
				case 1365:
				{
					result = Globals.TRUE;
					break;
				}
				case 1366:
				{
					result = RenameClashingKey(env, globals);
					break;
				}
				// 1363 and 1364 belong to ResolveArrayType. When ArrayName is not a literal,
				// JoinArrayCondition runs; otherwise nothing is done.
				case 1363:
				{
					result = Globals.TRUE;
					break;
				}
				case 1364:
				{
					result = JoinArrayCondition(env, globals);
					break;
				}
				// Negates IsLiteralArrayName: a literal gives FALSE, so the join in 1364 is
				// skipped.
				case 1361:
				{
					result = Globals.TRUE;
					break;
				}
				case 1362:
				{
					result = Globals.FALSE;
					break;
				}
			}
			// Returns the branch value. Callers force the chained stream, so the side effects
			// inside a branch are what matter to them.
			return result;
		}

		/// <summary>
		/// Accepts exactly one argument and binds it to Tl in a fresh frame. For args (x) the frame
		/// holds Tl=x. For () or (x y) the result is KStream.theEmptyStream, which apply treats as
		/// a failed match.
		/// </summary>
		public Flowable MatchForeachArguments(Compound exp, Environment env, Globals globals )
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Tl, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Runs the foreach translation inside saved loop state. The current iterative structure,
		/// the flow-control stack and the InsideFlowControlStatement flag are changed before
		/// DispatchForeachValue and put back after it. A nested foreach translated from the body
		/// therefore sees this loop as current, and the enclosing translation gets its own state
		/// back. Each step is forced with forceAllSolutions so it has run before the next line
		/// reads the environment.
		/// </summary>
		public Flowable TranslateForeach(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.OldIterativeStructure, env.lookupVariable(TranslatorSymbols.CurrentIterativeStructure))).forceAllSolutions();
			// The previous value was copied into OldIterativeStructure on the line above. That
			// copy has to come first, because this line overwrites the value the restore step
			// later needs.
			env.setVariable(TranslatorSymbols.CurrentIterativeStructure, env.lookupVariable(TranslatorSymbols.Self)).forceAllSolutions();
			// ConsSegment puts RuleLiterals.ForeachStackEntry together with the current
			// FlowControlStatsStack. SegmentRest is applied to the stack after the dispatch, so
			// these two calls bracket the dispatch and must be kept together.
			env.setVariable(TranslatorSymbols.FlowControlStatsStack, env.lookupVariable(TranslatorSymbols.ConsSegment).apply(((Sexp) RuleLiterals.ForeachStackEntry).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.FlowControlStatsStack)).crossCons(Compound.nil)),null, globals )).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ResultantCondition, Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ResultantConditionBlock, Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ConditionPrestats, env.lookupVariable(TranslatorSymbols.Segment).apply((Compound)Compound.nil,null, globals ))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.OldInsideFlowControlStatement, env.lookupVariable(TranslatorSymbols.InsideFlowControlStatement))).forceAllSolutions();
			// The flag is TRUE only for the duration of the dispatch and is restored from
			// OldInsideFlowControlStatement afterwards. The three definitions just above start
			// ResultantCondition, ResultantConditionBlock and ConditionPrestats empty for this
			// loop.
			env.setVariable(TranslatorSymbols.InsideFlowControlStatement, Globals.TRUE).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.Result, DispatchForeachValue(env, globals))).forceAllSolutions();
			// Applies SegmentRest to the stack built before the dispatch.
			env.setVariable(TranslatorSymbols.FlowControlStatsStack, env.lookupVariable(TranslatorSymbols.SegmentRest).apply(((Sexp) env.lookupVariable(TranslatorSymbols.FlowControlStatsStack)).crossCons(Compound.nil),null, globals )).forceAllSolutions();
			// These restore steps run only when DispatchForeachValue returns normally. An
			// exception thrown during the dispatch leaves the changed values in place.
			env.setVariable(TranslatorSymbols.CurrentIterativeStructure, env.lookupVariable(TranslatorSymbols.OldIterativeStructure)).forceAllSolutions();
			env.setVariable(TranslatorSymbols.InsideFlowControlStatement, env.lookupVariable(TranslatorSymbols.OldInsideFlowControlStatement)).forceAllSolutions();
			// Result holds the dispatch output: a ForEachMarker tree from one of the five
			// Translate methods.
			return env.lookupVariable(TranslatorSymbols.Result);
		}

		/// <summary>
		/// Picks the translation by the shape of the foreach value, trying the most specific
		/// pattern first. Each test builds a new frame from PairFrame.nil, so a failed pattern
		/// leaves no bindings behind. The order matters because later patterns also accept the
		/// shapes of earlier ones. MatchKeyIdValue would also take (ArrowToken (IdToken k) (IdToken
		/// v)), MatchKeyExpressionValue would take any two-argument arrow, and MatchExpressionValue
		/// takes anything.
		/// </summary>
		public Flowable DispatchForeachValue(Environment env, Globals globals )
		{
			// Value holds the value part of the foreach; only its first solution is matched.
			Sexp exp = (Sexp) env.lookupVariable(TranslatorSymbols.Value).getHead();
			Flowable frames = null;
			Frame cframe = PairFrame.nil;
			// For (ArrowToken (IdToken k) (IdToken v)) this binds Key=k, IdKey=(IdToken k),
			// KeyValue=v and IdKeyValue=(IdToken v).
			if ((frames=MatchIdKeyIdValue(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				// Only the first frame of the match is used. Adjoining it makes the bindings
				// visible to the Translate method as plain variables.
				env = env.adjoin((Frame)(object) frames.getHead());
				return TranslateIdKeyIdValue(env,globals);
			}
			else if ((frames=MatchIdValue(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				// (IdToken v) lands here with KeyValue=v and IdKeyValue=(IdToken v). It is tried
				// before the catch-all so that a plain variable becomes the declared loop variable
				// itself.
				env = env.adjoin((Frame)(object) frames.getHead());
				return TranslateIdValue(env,globals);
			}
			else if ((frames=MatchKeyIdValue(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				// (ArrowToken e (IdToken v)), with any key expression e that is not a plain
				// IdToken, lands here: IdKey=e and KeyValue=v.
				env = env.adjoin((Frame)(object) frames.getHead());
				return TranslateKeyIdValue(env,globals);
			}
			else if ((frames=MatchKeyExpressionValue(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				// Any other two-argument ArrowToken form lands here, with IdKey and IdKeyValue
				// bound to the two arguments as they stand.
				env = env.adjoin((Frame)(object) frames.getHead());
				return TranslateKeyExpressionValue(env,globals);
			}
			else if ((frames=MatchExpressionValue(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				// MatchExpressionValue binds the whole value to IdKeyValue without a check, so
				// every value not taken above is translated here.
				env = env.adjoin((Frame)(object) frames.getHead());
				return TranslateExpressionValue(env,globals);
			}
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Handles a value that is neither a variable nor a key/value pair. The loop iterates with
		/// a fresh variable from GetNewVar, typed by ObjectToken. ExpressionValueBody puts an
		/// assignment of the original value expression IdKeyValue from that variable in front of
		/// the body. The fresh name is removed with StRemoveVar once the body is built. The result
		/// is ForEachMarker(declaration, collection, body).
		/// </summary>
		public Flowable TranslateExpressionValue(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.KeyValue, env.lookupVariable(TranslatorSymbols.GetNewVar).apply(((Sexp) RuleLiterals.NewVarPrefix).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ObjectToken)).apply(Compound.nil, null, globals ).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ForeachStmt, ExpressionValueBody(env,globals))).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(MUtils.the_sexecuting(TranslatorSymbols.Name, env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			// Declares the loop variable through the Name member of the fresh variable, typed by
			// ObjectMarker.
			Flowable valueDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.ObjectMarker).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.Arrow).apply(MUtils.the_sexecuting(TranslatorSymbols.Name, env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals );
			// ArrayName is wrapped in ForceType over an ArrayToken of UnresolvedToken and
			// RuleLiterals.ArrayTypeName. Each of the five Translate methods builds the collection
			// from this same construction.
			Flowable newArray = env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.ArrayToken).apply(env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Compound.nil,null, globals ).crossCons(((Sexp) RuleLiterals.ArrayTypeName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ArrayName).crossCons(Compound.nil)),null, globals );
			// The loop collection is the SingleMemberName member of that array. The key/value
			// forms use FirstMemberName and SecondMemberName instead.
			Flowable arrayAccess = env.lookupVariable(TranslatorSymbols.DotMarker).apply(newArray.crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetSingleMemberArgs(),null, globals ).crossCons(Compound.nil)),null, globals );
			// Children are in order: declaration, collection, body.
			return env.lookupVariable(TranslatorSymbols.ForEachMarker).apply(valueDecl.crossCons(arrayAccess.crossCons(env.lookupVariable(TranslatorSymbols.ForeachStmt).crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Wraps the loop body so that the value expression is assigned from the fresh loop
		/// variable before the original statements run. A SeqMarker body is flattened: (SeqMarker a
		/// b) becomes (SeqMarker assign a b), not a nested sequence. Any other statement s becomes
		/// (SeqMarker assign s).
		/// </summary>
		public Flowable ExpressionValueBody(Environment env, Globals globals )
		{
			// Statement is passed through Arrow and its first solution is matched.
			Sexp exp = (Sexp) ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Statement)).crossCons(Compound.nil),null, globals ).getHead();
			Flowable frames = null;
			Frame cframe = PairFrame.nil;
			// The sequence test must come first, because ExpressionValueBodyStatement accepts
			// every statement.
			if ((frames=ExpressionValueBodySequence(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				// crossAppend splices the statements bound to S0 after the assignment instead of
				// adding them as one nested element.
				return ((Sexp) env.lookupVariable(TranslatorSymbols.SeqMarker)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.AssignToken)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.IdKeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Compound.nil)),null, globals );
			}
			else if ((frames=ExpressionValueBodyStatement(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				// IdKeyValue is the target of the assignment and KeyValue is its source.
				return ((Sexp) env.lookupVariable(TranslatorSymbols.SeqMarker)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.AssignToken)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.IdKeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil),null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.Stmt)).crossCons(Compound.nil)),null, globals );
			}
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Catch-all matcher that binds any expression to Stmt and never fails.
		/// </summary>
		public Flowable ExpressionValueBodyStatement(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Stmt, expr));
			return cframe;
		}

		/// <summary>
		/// Succeeds only for a compound whose functor is SeqMarker; its cdr, the list of
		/// statements, goes on to the segment matcher.
		/// </summary>
		public Flowable ExpressionValueBodySequence(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.SeqMarker)) != null)
			return ExpressionValueBodySegment(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable ExpressionValueBodySegment(Compound exp, Frame cframe, Environment env, Globals globals )
		{return ExpressionValueBodySegmentBind(exp,exp,cframe,env,globals);}

		/// <summary>
		/// Binds S0 to a SegmentAtom over the whole statement list, up to nil, which crossAppend
		/// later splices back into a list.
		/// </summary>
		public Flowable ExpressionValueBodySegmentBind(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Fallback pattern that binds the entire value expression to IdKeyValue.
		/// </summary>
		public Flowable MatchExpressionValue(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKeyValue, expr));
			return cframe;
		}

		/// <summary>
		/// Translates key =&gt; value where neither side is a plain variable. A fresh string-typed
		/// variable Key drives the loop. The body first assigns the key expression IdKey from it,
		/// then assigns IdKeyValue from ArrayName indexed by IdKey, then runs the translated
		/// statements. The generated body is (SeqMarker (IdKey = Key) (IdKeyValue =
		/// ArrayName[IdKey]) stmts), and Key's Name is removed from the symbol table once the
		/// statements are translated.
		/// </summary>
		public Flowable TranslateKeyExpressionValue(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.Key, env.lookupVariable(TranslatorSymbols.GetNewVar).apply(((Sexp) RuleLiterals.NewVarPrefix).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.StringToken)).apply(Compound.nil,null, globals ).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ForeachStmt, KeyExpressionValueBody(env,globals))).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(MUtils.the_sexecuting(TranslatorSymbols.Name, env.lookupVariable(TranslatorSymbols.Key)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewKey, MUtils.the_sexecuting(TranslatorSymbols.Name, env.lookupVariable(TranslatorSymbols.Key)))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewArray, env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.ArrayToken).apply(env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Compound.nil,null, globals ).crossCons(((Sexp) RuleLiterals.ArrayTypeName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ArrayName).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			// Declares NewKey, the Name of the fresh key, typed by IdMarker over FirstMemberName.
			// All three key/value forms use this declaration shape.
			Flowable keysDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetFirstMemberArgs(),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.NewKey).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals );
			// The collection is the SecondMemberName member of NewArray.
			Flowable valuesAccess = env.lookupVariable(TranslatorSymbols.DotMarker).apply(env.lookupVariable(TranslatorSymbols.NewArray).crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetSecondMemberArgs(),null, globals ).crossCons(Compound.nil)),null, globals );
			// Assigns the key target expression from Key itself rather than from NewKey.
			Flowable keyAssign = env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.AssignToken).apply(env.lookupVariable(TranslatorSymbols.IdKey).crossCons(env.lookupVariable(TranslatorSymbols.Key).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil),null, globals );
			// Reads ArrayName through ArrayAccessToken at index IdKey, which keyAssign has just
			// set. keyAssign must therefore stay ahead of valueAssign in the body below.
			Flowable valueAssign = env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.AssignToken).apply(env.lookupVariable(TranslatorSymbols.IdKeyValue).crossCons(env.lookupVariable(TranslatorSymbols.ArrayAccessToken).apply(env.lookupVariable(TranslatorSymbols.ArrayName).crossCons(env.lookupVariable(TranslatorSymbols.IdKey).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil),null, globals );
			// KeyExpressionValueBody has already replaced any SeqMarker wrapper, so the translated
			// statements form a single element after the two assignments.
			Flowable body = env.lookupVariable(TranslatorSymbols.SeqMarker).apply(keyAssign.crossCons(valueAssign.crossCons(env.lookupVariable(TranslatorSymbols.ForeachStmt).crossCons(Compound.nil))),null, globals );
			return env.lookupVariable(TranslatorSymbols.ForEachMarker).apply(keysDecl.crossCons(valuesAccess.crossCons(body.crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Adds no assignment, unlike ExpressionValueBody. A SeqMarker body becomes a
		/// TempBlockMarker holding the same statements, and any other statement is returned as it
		/// is.
		/// </summary>
		public Flowable KeyExpressionValueBody(Environment env, Globals globals )
		{
			Sexp exp = (Sexp) ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Statement)).crossCons(Compound.nil),null, globals ).getHead();
			Flowable frames = null;
			Frame cframe = PairFrame.nil;
			// The sequence test comes first, because the statement matcher accepts everything.
			if ((frames=KeyExpressionValueBodySequence(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				// The statements bound to S0 are spliced into TempBlockMarker, so (SeqMarker a b)
				// becomes (TempBlockMarker a b).
				return env.lookupVariable(TranslatorSymbols.TempBlockMarker).apply(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Compound.nil),null, globals );
			}
			else if ((frames=KeyExpressionValueBodyStatement(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				return env.lookupVariable(TranslatorSymbols.Stmt);
			}
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Binds any statement to Stmt and never fails.
		/// </summary>
		public Flowable KeyExpressionValueBodyStatement(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Stmt, expr));
			return cframe;
		}

		/// <summary>
		/// Passes on the statement list of a SeqMarker compound; any other functor gives the empty
		/// stream.
		/// </summary>
		public Flowable KeyExpressionValueBodySequence(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.SeqMarker)) != null)
			return KeyExpressionValueBodySegment(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable KeyExpressionValueBodySegment(Compound exp, Frame cframe, Environment env, Globals globals )
		{return KeyExpressionValueBodySegmentBind(exp,exp,cframe,env,globals);}

		/// <summary>
		/// S0 covers the whole statement list so that it can be spliced later.
		/// </summary>
		public Flowable KeyExpressionValueBodySegmentBind(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Accepts only an ArrowToken compound and hands its argument list to
		/// MatchKeyExpressionValuePair.
		/// </summary>
		public Flowable MatchKeyExpressionValue(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.ArrowToken)) != null)
			return MatchKeyExpressionValuePair(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires exactly two arguments. For (a b), IdKey=a and IdKeyValue=b. Lists of length 0,
		/// 1 or 3 give the empty stream.
		/// </summary>
		public Flowable MatchKeyExpressionValuePair(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKey, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKeyValue, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Translates e =&gt; v, where v is a plain variable and e is any key expression. If v
		/// already exists, RenameClashingKeyIdValue records its type and a rename entry. v is then
		/// declared as an object for the body, and is removed again afterwards. The outer v is
		/// re-registered if a type was recorded. The loop declares NewKey and initialises the
		/// renamed value variable from NewArray at NewKey, assigning e from Key at the start of
		/// each pass.
		/// </summary>
		public Flowable TranslateKeyIdValue(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.KeyValueType, Compound.nil)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StVarExist)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1384, 1383, this, env, globals)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.Key, env.lookupVariable(TranslatorSymbols.GetNewVar).apply(((Sexp) RuleLiterals.NewVarPrefix).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.StringToken)).apply(Compound.nil,null, globals ).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StAddNewVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ObjectToken)).apply(Compound.nil,null, globals ).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ForeachStmt, KeyIdValueBody(env,globals))).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(MUtils.the_sexecuting(TranslatorSymbols.Name, env.lookupVariable(TranslatorSymbols.Key)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.IsNull)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValueType)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1386, 1385, this, env, globals)).flatmap(new ifinternalfunction(1388, 1387, this, env, globals)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewKey, ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(MUtils.the_sexecuting(TranslatorSymbols.Name, env.lookupVariable(TranslatorSymbols.Key)).crossCons(Compound.nil),null, globals ))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewKeyValue, ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ))).forceAllSolutions();
			// RenameIfNeeded receives NewKeyValue, ExpressionName and NewKeyValue again. It runs
			// before RemHash below removes the IdKeyValue entry that RenameClashingKeyIdValue may
			// have put in RenamingTable.
			env.setVariable(TranslatorSymbols.NewKeyValue, ((Sexp) env.lookupVariable(TranslatorSymbols.RenameIfNeeded)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.NewKeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.NewKeyValue)).crossCons(Compound.nil))),null, globals )).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.RemHash)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Epair)).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKeyValue)).apply(Compound.nil,null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(Compound.nil)),null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.RenamingTable)).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewArray, env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.ArrayToken).apply(env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Compound.nil,null, globals ).crossCons(((Sexp) RuleLiterals.ArrayTypeName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ArrayName).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			// Loop variable declaration shared with the other key forms: NewKey typed by
			// FirstMemberName.
			Flowable keysDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetFirstMemberArgs(),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.NewKey).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals );
			Flowable valuesAccess = env.lookupVariable(TranslatorSymbols.DotMarker).apply(env.lookupVariable(TranslatorSymbols.NewArray).crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetSecondMemberArgs(),null, globals ).crossCons(Compound.nil)),null, globals );
			// Sets the key target expression IdKey from Key at the start of each pass.
			Flowable keyAssign = env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.AssignToken).apply(env.lookupVariable(TranslatorSymbols.IdKey).crossCons(env.lookupVariable(TranslatorSymbols.Key).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil),null, globals );
			// Declares the renamed value variable as an object, initialised by ArrayAccessMarker
			// from NewArray at NewKey.
			Flowable valueDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.ObjectMarker).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.NewKeyValue).crossCons(env.lookupVariable(TranslatorSymbols.ArrayAccessMarker).apply(env.lookupVariable(TranslatorSymbols.NewArray).crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(env.lookupVariable(TranslatorSymbols.NewKey).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil)),null, globals );
			// Order inside the body: key assignment, value declaration, then the translated
			// statements.
			Flowable body = env.lookupVariable(TranslatorSymbols.SeqMarker).apply(keyAssign.crossCons(valueDecl.crossCons(env.lookupVariable(TranslatorSymbols.ForeachStmt).crossCons(Compound.nil))),null, globals );
			return env.lookupVariable(TranslatorSymbols.ForEachMarker).apply(keysDecl.crossCons(valuesAccess.crossCons(body.crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Same shape as KeyExpressionValueBody: a SeqMarker body becomes a TempBlockMarker over
		/// its statements, and any other statement is returned unchanged.
		/// </summary>
		public Flowable KeyIdValueBody(Environment env, Globals globals )
		{
			Sexp exp = (Sexp) ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Statement)).crossCons(Compound.nil),null, globals ).getHead();
			Flowable frames = null;
			Frame cframe = PairFrame.nil;
			// The sequence test precedes the catch-all statement test.
			if ((frames=KeyIdValueBodySequence(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				return env.lookupVariable(TranslatorSymbols.TempBlockMarker).apply(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Compound.nil),null, globals );
			}
			else if ((frames=KeyIdValueBodyStatement(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				return env.lookupVariable(TranslatorSymbols.Stmt);
			}
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Catch-all that binds the statement to Stmt.
		/// </summary>
		public Flowable KeyIdValueBodyStatement(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Stmt, expr));
			return cframe;
		}

		/// <summary>
		/// Passes on the cdr of a SeqMarker compound; anything else fails with the empty stream.
		/// </summary>
		public Flowable KeyIdValueBodySequence(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.SeqMarker)) != null)
			return KeyIdValueBodySegment(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable KeyIdValueBodySegment(Compound exp, Frame cframe, Environment env, Globals globals )
		{return KeyIdValueBodySegmentBind(exp,exp,cframe,env,globals);}

		/// <summary>
		/// S0 spans the full statement list for later splicing.
		/// </summary>
		public Flowable KeyIdValueBodySegmentBind(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Runs when KeyValue already exists outside the loop. It stores the type from ResolveType
		/// on IdKeyValue in KeyValueType, removes the variable so the loop can declare its own, and
		/// queues a PrintWarning of LogForeachScopeDiff through the AddPreStats member of
		/// StatementsControl. It returns PutHash of RenameMarker under the pair (complete name of
		/// IdKeyValue, ExpressionName) in RenamingTable. RenameClashingIdValue and
		/// RenameClashingValue have the same body.
		/// </summary>
		public Flowable RenameClashingKeyIdValue(Environment env, Globals globals )
		{
			// KeyValueType must be set here, because after the body a non-null KeyValueType is
			// what causes the variable to be re-added.
			env.setVariable(TranslatorSymbols.KeyValueType, env.lookupVariable(TranslatorSymbols.ResolveType).apply(((Sexp) env.lookupVariable(TranslatorSymbols.IdKeyValue)).crossCons(Compound.nil),null, globals )).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl))).apply(((Sexp) env.lookupVariable(TranslatorSymbols.PrintWarning)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.LogForeachScopeDiff)).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.PutHash).apply(env.lookupVariable(TranslatorSymbols.Epair).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKeyValue)).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ExpressionName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.RenamingTable).crossCons(((Sexp) RuleLiterals.RenameMarker).crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Accepts an ArrowToken compound and passes its arguments to MatchKeyIdValueArguments.
		/// </summary>
		public Flowable MatchKeyIdValue(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.ArrowToken)) != null)
			return MatchKeyIdValueArguments(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Takes the first argument as the key expression without a check; the rest must be exactly
		/// one element. For (e (IdToken v)), IdKey=e and (IdToken v) goes to MatchKeyIdValueValue.
		/// For (e) or (e x y) the result is empty.
		/// </summary>
		public Flowable MatchKeyIdValueArguments(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKey, exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			// The binding of IdKey made above stays only in this local frame, so a failure here
			// leaves nothing bound.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			return MatchKeyIdValueValue(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// MatchKeyIdValueToken binds KeyValue from the IdToken. Each resulting frame is then
		/// passed through call label 4, which adds IdKeyValue bound to the whole IdToken
		/// expression.
		/// </summary>
		public Flowable MatchKeyIdValueValue(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			Flowable frames = null;
			frames = MatchKeyIdValueToken(exp,cframe,env,globals);
			// flatmap over an empty stream yields no frames, so label 4 runs only after the token
			// matched.
			return frames.flatmap(new GenericInternalFunction(this, 4, new object[] { exp, env, globals }));
		}

		public Flowable BindKeyIdValueExpression(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKeyValue, exp));
			return cframe;
		}

		/// <summary>
		/// Only an IdToken compound passes; its argument list goes to BindKeyIdValueVariable.
		/// </summary>
		public Flowable MatchKeyIdValueToken(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.IdToken)) != null)
			return BindKeyIdValueVariable(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The IdToken must carry exactly one argument, which becomes KeyValue. For (IdToken v),
		/// KeyValue=v.
		/// </summary>
		public Flowable BindKeyIdValueVariable(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.KeyValue, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Translates a foreach over a single plain variable v. A clash with an existing v is
		/// handled by RenameClashingIdValue. v is declared as an object while the body is
		/// translated and is removed afterwards, and the outer v is restored if its type was
		/// recorded. The loop then declares the possibly renamed v over the SingleMemberName member
		/// of the forced array.
		/// </summary>
		public Flowable TranslateIdValue(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.KeyValueType, Compound.nil)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StVarExist)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1378, 1377, this, env, globals)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StAddNewVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ObjectToken)).apply(Compound.nil,null, globals ).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ForeachStmt, IdValueBody(env,globals))).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.IsNull)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValueType)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1380, 1379, this, env, globals)).flatmap(new ifinternalfunction(1382, 1381, this, env, globals)).forceAllSolutions();
			// Here the renamed name replaces KeyValue itself, which the declaration below reads.
			// The RenamingTable entry is still present at this point, and RemHash removes it on
			// the next line.
			env.setVariable(TranslatorSymbols.KeyValue, ((Sexp) env.lookupVariable(TranslatorSymbols.RenameIfNeeded)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil))),null, globals )).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.RemHash)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Epair)).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKeyValue)).apply(Compound.nil,null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(Compound.nil)),null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.RenamingTable)).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			// Declares the loop variable, through Arrow on KeyValue, typed by ObjectMarker.
			Flowable valueDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.ObjectMarker).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.Arrow).apply(env.lookupVariable(TranslatorSymbols.KeyValue).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals );
			Flowable newArray = env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.ArrayToken).apply(env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Compound.nil,null, globals ).crossCons(((Sexp) RuleLiterals.ArrayTypeName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ArrayName).crossCons(Compound.nil)),null, globals );
			// The collection is the same SingleMemberName member as in TranslateExpressionValue.
			Flowable arrayAccess = env.lookupVariable(TranslatorSymbols.DotMarker).apply(newArray.crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetSingleMemberArgs(),null, globals ).crossCons(Compound.nil)),null, globals );
			// With no key, the body is ForeachStmt itself, with no added assignments.
			return env.lookupVariable(TranslatorSymbols.ForEachMarker).apply(valueDecl.crossCons(arrayAccess.crossCons(env.lookupVariable(TranslatorSymbols.ForeachStmt).crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Always returns a SeqMarker. A sequence keeps its statements, flattened through S0, and a
		/// single statement becomes a one-element sequence.
		/// </summary>
		public Flowable IdValueBody(Environment env, Globals globals )
		{
			Sexp exp = (Sexp) ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Statement)).crossCons(Compound.nil),null, globals ).getHead();
			Flowable frames = null;
			Frame cframe = PairFrame.nil;
			// The sequence test comes first; the statement matcher accepts every expression.
			if ((frames=IdValueBodySequence(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				// Rebuilds the sequence from the spliced S0 statements instead of returning the
				// matched expression.
				return ((Sexp) env.lookupVariable(TranslatorSymbols.SeqMarker)).apply(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Compound.nil),null, globals );
			}
			else if ((frames=IdValueBodyStatement(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				return ((Sexp) env.lookupVariable(TranslatorSymbols.SeqMarker)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Stmt)).crossCons(Compound.nil),null, globals );
			}
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Catch-all that binds the statement to Stmt.
		/// </summary>
		public Flowable IdValueBodyStatement(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Stmt, expr));
			return cframe;
		}

		/// <summary>
		/// Passes on the cdr of a SeqMarker compound only.
		/// </summary>
		public Flowable IdValueBodySequence(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.SeqMarker)) != null)
			return IdValueBodySegment(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable IdValueBodySegment(Compound exp, Frame cframe, Environment env, Globals globals )
		{return IdValueBodySegmentBind(exp,exp,cframe,env,globals);}

		/// <summary>
		/// S0 holds the complete statement list.
		/// </summary>
		public Flowable IdValueBodySegmentBind(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Same steps as RenameClashingKeyIdValue: records KeyValueType, removes KeyValue, queues
		/// the scope warning and returns the PutHash of RenameMarker for IdKeyValue.
		/// </summary>
		public Flowable RenameClashingIdValue(Environment env, Globals globals )
		{
			env.setVariable(TranslatorSymbols.KeyValueType, env.lookupVariable(TranslatorSymbols.ResolveType).apply(((Sexp) env.lookupVariable(TranslatorSymbols.IdKeyValue)).crossCons(Compound.nil),null, globals )).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl))).apply(((Sexp) env.lookupVariable(TranslatorSymbols.PrintWarning)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.LogForeachScopeDiff)).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.PutHash).apply(env.lookupVariable(TranslatorSymbols.Epair).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKeyValue)).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ExpressionName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.RenamingTable).crossCons(((Sexp) RuleLiterals.RenameMarker).crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// The IdToken match binds KeyValue, then call label 3 adds IdKeyValue as the whole
		/// expression. For (IdToken v) the frame ends up with KeyValue=v and IdKeyValue=(IdToken
		/// v).
		/// </summary>
		public Flowable MatchIdValue(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			Flowable frames = null;
			frames = MatchIdValueToken(exp,cframe,env,globals);
			return frames.flatmap(new GenericInternalFunction(this, 3, new object[] { exp, env, globals }));
		}

		public Flowable BindIdValueExpression(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKeyValue, exp));
			return cframe;
		}

		/// <summary>
		/// Only an IdToken compound passes on its argument list.
		/// </summary>
		public Flowable MatchIdValueToken(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.IdToken)) != null)
			return BindIdValueVariable(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Exactly one argument is required; it becomes KeyValue.
		/// </summary>
		public Flowable BindIdValueVariable(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.KeyValue, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Translates k =&gt; v where both are plain variables. Key and value clash checks run
		/// first, in that order, each recording its type and a rename entry. Both variables are
		/// declared for the body, Key as a string and KeyValue as an object. After the body, each
		/// is removed and then re-added if its type was recorded. Both new names pass through
		/// RenameIfNeeded before their RenamingTable entries are removed.
		/// </summary>
		public Flowable TranslateIdKeyIdValue(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.KeyType, Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.KeyValueType, Compound.nil)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StVarExist)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Key)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1366, 1365, this, env, globals)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StVarExist)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1368, 1367, this, env, globals)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StAddNewVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Key)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.StringToken)).apply(Compound.nil,null, globals ).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StAddNewVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ObjectToken)).apply(Compound.nil,null, globals ).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.ForeachStmt, IdKeyIdValueBody(env,globals))).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Key)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.IsNull)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyType)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1370, 1369, this, env, globals)).flatmap(new ifinternalfunction(1372, 1371, this, env, globals)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.IsNull)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValueType)).crossCons(Compound.nil),null, globals ).flatmap(new ifinternalfunction(1374, 1373, this, env, globals)).flatmap(new ifinternalfunction(1376, 1375, this, env, globals)).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewKey, ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Key)).crossCons(Compound.nil),null, globals ))).forceAllSolutions();
			// Key's rename runs while the entry added by RenameClashingKey for IdKey is still in
			// RenamingTable.
			env.setVariable(TranslatorSymbols.NewKey, ((Sexp) env.lookupVariable(TranslatorSymbols.RenameIfNeeded)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.NewKey)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.NewKey)).crossCons(Compound.nil))),null, globals )).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewKeyValue, ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ))).forceAllSolutions();
			// Same step for the value variable, against the entry from RenameClashingValue.
			env.setVariable(TranslatorSymbols.NewKeyValue, ((Sexp) env.lookupVariable(TranslatorSymbols.RenameIfNeeded)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.NewKeyValue)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.NewKeyValue)).crossCons(Compound.nil))),null, globals )).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.RemHash)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Epair)).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKey)).apply(Compound.nil,null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(Compound.nil)),null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.RenamingTable)).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.RemHash)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Epair)).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKeyValue)).apply(Compound.nil,null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.ExpressionName)).crossCons(Compound.nil)),null, globals ).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.RenamingTable)).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.NewArray, env.lookupVariable(TranslatorSymbols.ForceType).apply(env.lookupVariable(TranslatorSymbols.ArrayToken).apply(env.lookupVariable(TranslatorSymbols.UnresolvedToken).apply(Compound.nil,null, globals ).crossCons(((Sexp) RuleLiterals.ArrayTypeName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ArrayName).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			// The loop variable is NewKey itself, typed by FirstMemberName, over the
			// SecondMemberName member of NewArray.
			Flowable keysDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetFirstMemberArgs(),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.NewKey).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals );
			Flowable valuesAccess = env.lookupVariable(TranslatorSymbols.DotMarker).apply(env.lookupVariable(TranslatorSymbols.NewArray).crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(GetSecondMemberArgs(),null, globals ).crossCons(Compound.nil)),null, globals );
			// The value variable is declared as an object and initialised by ArrayAccessMarker
			// from NewArray at NewKey.
			Flowable valueDecl = env.lookupVariable(TranslatorSymbols.FieldsDeclMarker).apply(env.lookupVariable(TranslatorSymbols.ObjectMarker).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.FieldDeclMarker).apply(env.lookupVariable(TranslatorSymbols.NewKeyValue).crossCons(env.lookupVariable(TranslatorSymbols.ArrayAccessMarker).apply(env.lookupVariable(TranslatorSymbols.NewArray).crossCons(env.lookupVariable(TranslatorSymbols.IdMarker).apply(env.lookupVariable(TranslatorSymbols.NewKey).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil)),null, globals ).crossCons(Compound.nil)),null, globals );
			// There is no key assignment here, because the key variable is the loop variable. This
			// differs from the KeyIdValue and KeyExpressionValue forms, where an arbitrary key
			// expression must be assigned from Key.
			Flowable body = env.lookupVariable(TranslatorSymbols.SeqMarker).apply(valueDecl.crossCons(env.lookupVariable(TranslatorSymbols.ForeachStmt).crossCons(Compound.nil)),null, globals );
			return env.lookupVariable(TranslatorSymbols.ForEachMarker).apply(keysDecl.crossCons(valuesAccess.crossCons(body.crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Same shape as KeyIdValueBody: a SeqMarker body becomes a TempBlockMarker over its
		/// statements, and any other statement is returned unchanged.
		/// </summary>
		public Flowable IdKeyIdValueBody(Environment env, Globals globals )
		{
			Sexp exp = (Sexp) ((Sexp) env.lookupVariable(TranslatorSymbols.Arrow)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Statement)).crossCons(Compound.nil),null, globals ).getHead();
			Flowable frames = null;
			Frame cframe = PairFrame.nil;
			// The sequence test precedes the catch-all statement test.
			if ((frames=IdKeyIdValueBodySequence(exp,cframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				return env.lookupVariable(TranslatorSymbols.TempBlockMarker).apply(env.lookupVariable(TranslatorSymbols.S0).crossAppend(Compound.nil),null, globals );
			}
			else if ((frames=IdKeyIdValueBodyStatement(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)(object) frames.getHead());
				return env.lookupVariable(TranslatorSymbols.Stmt);
			}
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// Catch-all that binds the statement to Stmt.
		/// </summary>
		public Flowable IdKeyIdValueBodyStatement(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Stmt, expr));
			return cframe;
		}

		/// <summary>
		/// Passes on the cdr of a SeqMarker compound only.
		/// </summary>
		public Flowable IdKeyIdValueBodySequence(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.SeqMarker)) != null)
			return IdKeyIdValueBodySegment(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable IdKeyIdValueBodySegment(Compound exp, Frame cframe, Environment env, Globals globals )
		{return IdKeyIdValueBodySegmentBind(exp,exp,cframe,env,globals);}

		/// <summary>
		/// S0 spans the full statement list.
		/// </summary>
		public Flowable IdKeyIdValueBodySegmentBind(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.S0, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		/// <summary>
		/// Value-side clash handler for TranslateIdKeyIdValue, with the same steps as
		/// RenameClashingIdValue.
		/// </summary>
		public Flowable RenameClashingValue(Environment env, Globals globals )
		{
			env.setVariable(TranslatorSymbols.KeyValueType, env.lookupVariable(TranslatorSymbols.ResolveType).apply(((Sexp) env.lookupVariable(TranslatorSymbols.IdKeyValue)).crossCons(Compound.nil),null, globals )).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.StRemoveVar)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.KeyValue)).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			((Sexp) MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl))).apply(((Sexp) env.lookupVariable(TranslatorSymbols.PrintWarning)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.LogForeachScopeDiff)).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.PutHash).apply(env.lookupVariable(TranslatorSymbols.Epair).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKeyValue)).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ExpressionName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.RenamingTable).crossCons(((Sexp) RuleLiterals.RenameMarker).crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Key-side clash handler. It resolves the type of IdKey into KeyType, removes Key, queues
		/// the same scope warning, and puts RenameMarker under the pair (complete name of IdKey,
		/// ExpressionName) in RenamingTable.
		/// </summary>
		public Flowable RenameClashingKey(Environment env, Globals globals )
		{
			env.setVariable(TranslatorSymbols.KeyType, env.lookupVariable(TranslatorSymbols.ResolveType).apply(env.lookupVariable(TranslatorSymbols.IdKey).crossCons(Compound.nil),null, globals )).forceAllSolutions();
			env.lookupVariable(TranslatorSymbols.StRemoveVar).apply(env.lookupVariable(TranslatorSymbols.Key).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			MUtils.the_sexecuting(TranslatorSymbols.AddPreStats, env.lookupVariable(TranslatorSymbols.StatementsControl)).apply(env.lookupVariable(TranslatorSymbols.PrintWarning).apply(env.lookupVariable(TranslatorSymbols.LogForeachScopeDiff).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals ).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.PutHash).apply(env.lookupVariable(TranslatorSymbols.Epair).apply(MUtils.the_sexecuting(TranslatorSymbols.GetCompleteName, env.lookupVariable(TranslatorSymbols.IdKey)).apply(Compound.nil,null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.ExpressionName).crossCons(Compound.nil)),null, globals ).crossCons(env.lookupVariable(TranslatorSymbols.RenamingTable).crossCons(((Sexp) RuleLiterals.RenameMarker).crossCons(Compound.nil))),null, globals );
		}

		/// <summary>
		/// Accepts an ArrowToken compound and passes its arguments on for the key/value variable
		/// pattern.
		/// </summary>
		public Flowable MatchIdKeyIdValue(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.ArrowToken)) != null)
			return MatchIdKeyIdValueArguments(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The first argument must match MatchPairKey. Each key frame is then passed through call
		/// label 2, which checks the remaining arguments with exp.cdr kept as state.
		/// </summary>
		public Flowable MatchIdKeyIdValueArguments(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil)
			{
				Flowable frames = MatchPairKey(exp.car,cframe,env,globals);
				return frames.flatmap(new GenericInternalFunction(this, 2, new object[] { exp.cdr, env, globals }));
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The rest after the key must be exactly one element, and that element must match
		/// MatchPairValue. For ((IdToken v)) the match continues; for () or two or more elements it
		/// fails.
		/// </summary>
		public Flowable MatchIdKeyIdValueRest(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			return MatchPairValue(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The IdToken match binds KeyValue, then call label 1 adds IdKeyValue as the whole IdToken
		/// expression.
		/// </summary>
		public Flowable MatchPairValue(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			Flowable frames = null;
			frames = MatchPairValueToken(exp,cframe,env,globals);
			return frames.flatmap(new GenericInternalFunction(this, 1, new object[] { exp, env, globals }));
		}

		public Flowable BindPairValueExpression(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKeyValue, exp));
			return cframe;
		}

		/// <summary>
		/// Only an IdToken compound passes on its argument list.
		/// </summary>
		public Flowable MatchPairValueToken(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.IdToken)) != null)
			return BindPairValueVariable(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Exactly one argument is required; it becomes KeyValue.
		/// </summary>
		public Flowable BindPairValueVariable(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.KeyValue, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// The IdToken match binds Key, then call label 0 adds IdKey as the whole IdToken
		/// expression. For (IdToken k), Key=k and IdKey=(IdToken k).
		/// </summary>
		public Flowable MatchPairKey(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			Flowable frames = null;
			frames = MatchPairKeyToken(exp,cframe,env,globals);
			return frames.flatmap(new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
		}

		public Flowable BindPairKeyExpression(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.IdKey, exp));
			return cframe;
		}

		/// <summary>
		/// Only an IdToken compound passes on its argument list.
		/// </summary>
		public Flowable MatchPairKeyToken(Sexp exp, Frame cframe, Environment env, Globals globals )
		{
			if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.IdToken)) != null)
			return BindPairKeyVariable(((Compound) exp).cdr,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Exactly one argument is required; it becomes Key.
		/// </summary>
		public Flowable BindPairKeyVariable(Compound exp, Frame cframe, Environment env, Globals globals )
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Key, exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Requires exactly one argument, and AMHelper.isType must accept it as a Scope. The
		/// argument is then bound to Sco. A wrong count or a failed type check gives the empty
		/// stream.
		/// </summary>
		public Flowable MatchScopeArgument(Compound exp, Environment env, Globals globals )
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				// The type check runs only after the single-argument check, so exp.car always
				// exists here.
				if (AMHelper.isType(TranslatorSymbols.Scope, (Sexp) exp.car, env, globals ))
				cframe = cframe.addBinding((Binding) new Binding(TranslatorSymbols.Sco, exp.car));
				else
				return KStream.theEmptyStream;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// When ArrayName is not a literal, its type from ToTypeCache is joined into a condition
		/// through 1362/1361 and 1364/1363. ToTypeCache then runs on Statement in scope Sco.
		/// Whatever those steps compute, the value returned is ReturnKeyword applied to the
		/// NullType result stored in MyType.
		/// </summary>
		public Flowable ResolveArrayType(Environment env, Globals globals )
		{
			IsLiteralArrayName(env, globals).flatmap(new ifinternalfunction(1362, 1361, this, env, globals)).flatmap(new ifinternalfunction(1364, 1363, this, env, globals)).forceAllSolutions();
			((Sexp) env.lookupVariable(TranslatorSymbols.ToTypeCache)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.Statement)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.Sco)).crossCons(Compound.nil)),null, globals ).forceAllSolutions();
			// MyType is overwritten with NullType here, so the returned value does not depend on
			// the two steps above.
			env.setVariable(TranslatorSymbols.MyType, env.lookupVariable(TranslatorSymbols.NullType).apply(Compound.nil,null, globals )).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.ReturnKeyword).apply(env.lookupVariable(TranslatorSymbols.MyType).crossCons(Compound.nil),null, globals );
		}

		/// <summary>
		/// Returns TRUE or FALSE according to whether the first solution of ArrayName passes
		/// MatchLiteral.
		/// </summary>
		public Flowable IsLiteralArrayName(Environment env, Globals globals )
		{
			Sexp exp = (Sexp) env.lookupVariable(TranslatorSymbols.ArrayName).getHead();
			if (MatchLiteral(exp,PairFrame.nil,env,globals) != KStream.theEmptyStream)
				return Globals.TRUE;
			else
				return Globals.FALSE;
		}

		/// <summary>
		/// The frame is returned unchanged on success; only the type test against TLiteral decides
		/// the outcome.
		/// </summary>
		public Flowable MatchLiteral(Sexp expr, Frame cframe, Environment env, Globals globals )
		{
			if (!AMHelper.isType(TranslatorSymbols.TLiteral, expr, env, globals ))
				return KStream.theEmptyStream;
			else
				return cframe;
		}

		/// <summary>
		/// Looks up the type of ArrayName in scope Sco through ToTypeCache and stores it as
		/// ConditionType. It then applies the Joint member of that type to ArrayType over
		/// EmptyType, and returns that result as the value of ifmethod case 1364.
		/// </summary>
		public Flowable JoinArrayCondition(Environment env, Globals globals )
		{
			((Sexp)env.defineVariable(TranslatorSymbols.ConditionType, env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(((Sexp) env.lookupVariable(TranslatorSymbols.ArrayName)).crossCons(((Sexp) env.lookupVariable(TranslatorSymbols.Sco)).crossCons(Compound.nil)),null, globals ))).forceAllSolutions();
			return ((Sexp) MUtils.the_sexecuting(TranslatorSymbols.Joint, env.lookupVariable(TranslatorSymbols.ConditionType))).apply(((Sexp) env.lookupVariable(TranslatorSymbols.ArrayType)).apply(((Sexp) env.lookupVariable(TranslatorSymbols.EmptyType)).apply(Compound.nil,null, globals ).crossCons(Compound.nil),null, globals ).crossCons(Compound.nil),null, globals );
		}

		/// <summary>
		/// Continuations for the flatmap chains in the matchers. arg is the frame produced by the
		/// previous match, and state carries the expression, environment and globals saved when the
		/// GenericInternalFunction was built. Labels 0 to 4 match the numbers passed in
		/// MatchPairKey, MatchPairValue, MatchIdKeyIdValueArguments, MatchIdValue and
		/// MatchKeyIdValueValue.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
				case 0:
				{
					result = BindPairKeyExpression((Sexp) state[0], (Frame)(object) arg, (Environment) state[1], (Globals) state[2]);
					break;
				}
				case 1:
				{
					result = BindPairValueExpression((Sexp) state[0], (Frame)(object) arg, (Environment) state[1], (Globals) state[2]);
					break;
				}
				case 2:
				{
					// Label 2 gets the argument list after the key (state[0] is exp.cdr), not a
					// single expression, so it casts to Compound.
					result = MatchIdKeyIdValueRest((Compound) state[0], (Frame)(object) arg, (Environment) state[1], (Globals) state[2]);
					break;
				}
				case 3:
				{
					result = BindIdValueExpression((Sexp) state[0], (Frame)(object) arg, (Environment) state[1], (Globals) state[2]);
					break;
				}
				case 4:
				{
					result = BindKeyIdValueExpression((Sexp) state[0], (Frame)(object) arg, (Environment) state[1], (Globals) state[2]);
					break;
				}
			}
			// Stays null for a label outside 0 to 4.
			return result;
		}

		/// <summary>
		/// Selects the behaviour of apply: 1 translates a foreach and 0 resolves types in a scope.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// env and globals come from the constructor; only env is kept, by the base class.
		/// </summary>
		public FactGoal(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Matches args for the closure kind, then runs the translation in the environment extended
		/// with the first match frame.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frames = null;
			switch (closureid)
			{
				case 1:
				{
					frames = MatchForeachArguments(args, env, globals);
					if (frames != KStream.theEmptyStream)
						result = TranslateForeach(env.adjoin((Frame)(object) frames.getHead()), globals);
					break;
				}
				case 0:
				{
					frames = MatchScopeArgument(args, env, globals);
					if (frames != KStream.theEmptyStream)
						result = ResolveArrayType(env.adjoin((Frame)(object) frames.getHead()), globals);
					break;
				}
			}
			// On a failed match the result depends on exp. The CallXOperator symbol, compared by
			// reference, yields the empty stream. Any other SymbolAtom is returned as the result.
			// Anything else raises OutOfTheLanguageException.
			if (frames == KStream.theEmptyStream)
			{
				if ((object) exp == (object) TranslatorSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}

		/// <summary>
		/// Builds, on first use, the one-element argument list around RuleLiterals.FirstMemberName.
		/// It is cached in RuleLiterals.FirstMemberArgs, so every later call returns that same
		/// list.
		/// </summary>
		private static Compound GetFirstMemberArgs()
		{
			if ((object) RuleLiterals.FirstMemberArgs == null)
				RuleLiterals.FirstMemberArgs = new Compound((Sexp) RuleLiterals.FirstMemberName, Compound.nil);
			return RuleLiterals.FirstMemberArgs;
		}

		/// <summary>
		/// Same lazy cache for SecondMemberName, stored in RuleLiterals.SecondMemberArgs.
		/// </summary>
		private static Compound GetSecondMemberArgs()
		{
			if ((object) RuleLiterals.SecondMemberArgs == null)
				RuleLiterals.SecondMemberArgs = new Compound((Sexp) RuleLiterals.SecondMemberName, Compound.nil);
			return RuleLiterals.SecondMemberArgs;
		}

		/// <summary>
		/// Same lazy cache for SingleMemberName, stored in RuleLiterals.SingleMemberArgs.
		/// </summary>
		private static Compound GetSingleMemberArgs()
		{
			if ((object) RuleLiterals.SingleMemberArgs == null)
				RuleLiterals.SingleMemberArgs = new Compound((Sexp) RuleLiterals.SingleMemberName, Compound.nil);
			return RuleLiterals.SingleMemberArgs;
		}

	}
}
