/*
 * Resolves property conflicts between child and parent pairs, with the same class standing for
 * several callables told apart by `closureid`. `apply` first binds the argument list through the
 * `Bind…`/`Match…` pattern methods, which return a `Frame` on success or `KStream.theEmptyStream`
 * on failure. It then runs the matching body against the environment extended with that frame.
 * Bodies share state only through environment variables such as `ThisPairFailed`,
 * `ConflictsChanged`, `Conflicts`, `Rest` and `PropertyTable`. Deferred steps are re-entered
 * through numbered labels: `call` serves `GenericInternalFunction`/`GenericPromise`, and
 * `ifmethod` serves `ifinternalfunction`. `UserThrownKablokException`s raised while running
 * `PreProcess` are caught, including lazily while later solutions are forced.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.PHPCA;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA
{
/// <summary>
/// The instance's `closureid` decides which callable it is. 0 walks one (pair . rest) conflict
/// step, 1 and 2 are the true and false clauses of a recursive driver, 3 runs `PreProcess` under a
/// handler, and 4 is that handler's body. Every `ConditionalClosure` made in this class, and the
/// continuations it creates, pass `this` or a new instance, so all labels resolve back to the
/// methods here.
/// </summary>
[Serializable()]
public class ConditionalClosure: ClosureAtom
{

        /// <summary>
        /// Targets of the label pairs handed to `ifinternalfunction` elsewhere in this class:
        /// (14,13), (12,11), (10,9), (8,7), (6,5), (4,3) and (2,1). Cases that only return `TRUE`
        /// or `FALSE` turn the incoming result into a fixed truth value. The other cases do the
        /// work for that branch.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            // Stays null for any label not listed, and null is then what the caller receives.
            Flowable return_value = null;
			switch (label)
            {
				case 13:
                    return_value = Globals.TRUE;
                    break;
				case 14:
					// Reached from `RunWithQuotedResult`'s (14,13) pair; logs a message and
					// rethrows the caught value.
					return_value = ApplyCachedCompound(env, globals);
                    break;
				case 11:
                    // Reached from `ProcessDefinitions`' (12,11) pair. Rebuilds the result as
                    // `Segment` applied to the current pair (`ChildProperty`, `ParentProperty`),
                    // consed onto whatever `ResolveConflicts` returns for the remaining `Rest`.
                    // The pair is therefore kept while the rest is processed.
                    return_value = env.lookupVariable(MigrationSymbols.Segment)
	                .apply(
	                env.lookupVariable(MigrationSymbols.EPair)
	                .apply(
	                env.lookupVariable(MigrationSymbols.ChildProperty).crossCons(
	                env.lookupVariable(MigrationSymbols.ParentProperty).crossCons(Compound.nil)),null,globals)
	                .crossCons(
	                env.lookupVariable(MigrationSymbols.ResolveConflicts).apply(
	                env.lookupVariable(MigrationSymbols.Rest).crossAppend(Compound.nil),null,globals).crossAppend(Compound.nil)),null,globals);
                    break;
				case 12:
                    // Other half of the (12,11) pair: drops the current pair and flags that the
                    // conflict list changed.
                    return_value = ApplySegmentTrue(env, globals);
                    break;
						
				case 9:
                    return_value = Globals.TRUE;
                    break;
						
				case 10:
                    // Last link of the chain built in `DispatchForm`. This branch marks the pair
                    // failed and stores `NoProp` for both properties.
                    return_value = ExecuteLoopForm(env, globals);
                    break;
						
				case 7:
                    return_value = Globals.TRUE;
                    break;
						
				// Cases 7 and 8 invert the truth value coming out of the (6,5) chain before it
				// reaches (10,9).
				case 8:
                    return_value = Globals.FALSE;
                    break;
						
				case 5:
                    return_value = Globals.FALSE;
                    break;
						
				case 6:
                    // First equality test of a chain started by `DispatchForm`: compares
                    // `ChildType` with `ParentType`, then continues to (4,3). Cases 5, 3 and 1
                    // yield `FALSE`, so the chain's value is `FALSE` as soon as any of those
                    // labels is chosen.
                    return_value = env.lookupVariable(MigrationSymbols.EqualP)
                    .apply(
                    env.lookupVariable(MigrationSymbols.ChildType).crossCons(
                    env.lookupVariable(MigrationSymbols.ParentType).crossCons(Compound.nil)),null,globals)
                    .flatmap(new ifinternalfunction(4, 3, this, env, globals));
                    break;
						
				case 3:
                    return_value = Globals.FALSE;
                    break;
						
				case 4:
                    // Second link: compares `ChildGet` with `ParentGet` and continues to (2,1).
                    return_value = env.lookupVariable(MigrationSymbols.EqualP)
                    .apply(
                    env.lookupVariable(MigrationSymbols.ChildGet).crossCons(
                    env.lookupVariable(MigrationSymbols.ParentGet).crossCons(Compound.nil)),null,globals)
                    .flatmap(new ifinternalfunction(2, 1, this, env, globals));
                    break;
						
				case 1:
                    return_value = Globals.FALSE;
                    break;
						
				case 2:
                    // Final link: the result of comparing `ChildSet` with `ParentSet` becomes the
                    // value of the whole chain.
                    return_value = env.lookupVariable(MigrationSymbols.EqualP)
                    .apply(
                    env.lookupVariable(MigrationSymbols.ChildSet).crossCons(
                    env.lookupVariable(MigrationSymbols.ParentSet).crossCons(Compound.nil)),null,globals);
                    break;
						

            }
            return return_value;
        }
		/// <summary>
		/// Argument binder for closure 3. It succeeds only when `exp` holds exactly one element,
		/// binding `XSymbol` to it. An empty list or a list of two or more yields the empty stream.
		/// </summary>
		public  Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil && exp.cdr == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(MigrationSymbols.XSymbol, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
		public Flowable EvaluateTry(Environment env, Globals globals)
		{
			// Thin entry point so that closure 3's body goes through the protected evaluation.
			return EvaluateProtected(env, globals);
		}
		/// <summary>
		/// Decides whether a thrown value is handled here. On a match, it builds a fresh closure 4
		/// over the same environment. It then hands that closure to `KCatchInternalFunction`
		/// together with the exception, so the thrown value reaches
		/// `BindSingleValue`/`RunWithQuotedResult`. On no match, the exception is rethrown
		/// unchanged.
		/// </summary>
		public Flowable HandleUserThrow(UserThrownKablokException e, Environment env, Globals globals) 
        {
            // `PassThroughFrame` returns the frame it is given, here `PairFrame.nil`. The test
            // therefore does not depend on `e.type`.
            if (PassThroughFrame(e.type, PairFrame.nil,env,globals) != KStream.theEmptyStream)
            {
                return new ConditionalClosure(4, env, globals).flatmap(new KCatchInternalFunction(e,globals));
            }
            else
            {
                throw e;
            }
        }
		/// <summary>
		/// Argument binder for closure 4: exactly one element, bound to `ESymbol`. Any other length
		/// yields the empty stream.
		/// </summary>
		public  Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
            if ((exp != Compound.nil && exp.cdr == Compound.nil))
            {
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ESymbol, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
		/// <summary>
		/// Handler body for a caught value. It writes the value with `WriteDebug`, then checks
		/// whether it equals the quoted symbol `CancelMigration`. Both calls are forced immediately
		/// for their side effects. The method itself always returns nil, so any rethrow comes from
		/// the forced (14,13) branch.
		/// </summary>
		public Flowable RunWithQuotedResult(Environment env, Globals globals)
		{
		env.lookupVariable(MigrationSymbols.WriteDebug)
                .apply(
                env.lookupVariable(MigrationSymbols.ESymbol).crossCons(Compound.nil),null,globals).forceAllSolutions();
		// Choosing label 14 rethrows through `ApplyCachedCompound`, which propagates out of
		// `forceAllSolutions` here. Label 13 just yields `TRUE`.
		env.lookupVariable(MigrationSymbols.EqualP)
                .apply(
                env.lookupVariable(MigrationSymbols.ESymbol).crossCons(
                new QuotedAtom(MigrationSymbols.CancelMigration).crossCons(Compound.nil)),null,globals)
                .flatmap(new ifinternalfunction(14, 13, this, env, globals)).forceAllSolutions();
            return Compound.nil;
		}
		/// <summary>
		/// Logs a fixed message and then applies `Throw` to the caught value bound as `ESymbol`.
		/// </summary>
		public Flowable ApplyCachedCompound(Environment env, Globals globals)
		{
			Flowable writeDebug = env.lookupVariable(MigrationSymbols.WriteDebug);
			Compound message;
			// The one-element message list is built on first use and stored in
			// `ResourceStrings.CachedOptionsCompound`, so later calls reuse that same object. The
			// cache is process-wide, not per instance.
			if (ResourceStrings.CachedOptionsCompound != null)
			{
				message = ResourceStrings.CachedOptionsCompound;
			}
			else
			{
				message = new Compound((Sexp)ResourceStrings.PreProcessEnvCanceledMessage, (Compound)Compound.nil);
				ResourceStrings.CachedOptionsCompound = message;
			}
			writeDebug.apply(message, null, globals).forceAllSolutions();
			return env.lookupVariable(MigrationSymbols.Throw)
	      .apply(
	      env.lookupVariable(MigrationSymbols.ESymbol).crossCons(Compound.nil),null,globals);
		}
        /// <summary>
        /// Makes exception handling lazy for multi-solution results. An empty or singleton stream
        /// is returned as is. Otherwise the head is emitted first and the tail is deferred through
        /// label 6 of `call`, which forces `tail()` inside its own try/catch. For a stream of three
        /// solutions, this wraps each of the two tail steps in turn.
        /// </summary>
        public Flowable InterleaveRest(Flowable fvar, Environment env,Globals globals)
        {
            if (fvar == KStream.theEmptyStream || fvar.isSingletonStream())
            {
                return fvar;
            }
            else
            {
                return fvar.getHead()
                .interleave(new GenericPromise(this, 6, new Object[]{fvar,env,globals}));
            }
        }
		/// <summary>
		/// Runs `PreProcess` with the value bound to `XSymbol` and no further arguments. A
		/// `UserThrownKablokException` thrown while the first result is produced goes to
		/// `HandleUserThrow`. On success, the result goes through `InterleaveRest`, so exceptions
		/// raised while later solutions are forced are also caught.
		/// </summary>
		public Flowable EvaluateProtected(Environment env, Globals globals)
		{
		Flowable prove_results = null;
		Flowable ThrownResult = null;
		try {
		prove_results = MUtils.the_sexecuting(MigrationSymbols.PreProcess, env.lookupVariable(MigrationSymbols.XSymbol))
                .apply((Compound)Compound.nil, null, globals);
				}catch(UserThrownKablokException e)
				{
					ThrownResult = HandleUserThrow(e,env,globals);
				}
		// `ThrownResult` is still null only when no exception was caught, which is why the null
		// test separates the two outcomes.
		if(ThrownResult == null)
		ThrownResult = InterleaveRest(prove_results,env,globals);
		return ThrownResult;
		}
        /// <summary>
        /// Returns `cframe` unchanged whatever `exp` is.
        /// </summary>
        public Flowable PassThroughFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return cframe;
        }
        /// <summary>
        /// Argument binder for closure 2. It needs exactly two elements with the first `equalp` to
        /// `FALSE`, and binds `Conflicts` to the second. For example, (`FALSE` list) binds
        /// `Conflicts` to list, while (`TRUE` list) or a three-element list yields the empty
        /// stream.
        /// </summary>
        public  Flowable BindWhenFalse(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp.Length() == 2)
            {
                if (!exp.car.equalp((Sexp)Globals.FALSE))
                {
                    return KStream.theEmptyStream;
                }
                // Step past the flag so the binding takes the second argument.
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.Conflicts, exp.car));
                return cframe;
			}
			else
            {
                return KStream.theEmptyStream;
            }
		}
		/// <summary>
		/// Terminal clause when no change was reported. It passes the tag and the final `Conflicts`
		/// value to whatever `WorkingDirectory` is bound to, then returns nil.
		/// </summary>
		public Flowable ReportFalseCase(Environment env, Globals globals)
		{
		env.lookupVariable(MigrationSymbols.WorkingDirectory)
                .apply(
                ((Sexp)ResourceStrings.ResolvePropertyConflictsTag).crossCons(
                env.lookupVariable(MigrationSymbols.Conflicts).crossCons(Compound.nil)),null,globals).forceAllSolutions();
            return Compound.nil;
		}
        /// <summary>
        /// Argument binder for closure 1, mirror of `BindWhenFalse`: two elements with the first
        /// `equalp` to `TRUE`, binding `Conflicts` to the second.
        /// </summary>
        public  Flowable BindWhenTrue(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp.Length() == 2)
            {
                if (!exp.car.equalp((Sexp)Globals.TRUE))
                {
                    return KStream.theEmptyStream;
                }
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.Conflicts, exp.car));
                return cframe;
			}
			else
            {
                return KStream.theEmptyStream;
            }
		}
		/// <summary>
		/// Recursive clause taken while changes keep occurring. It passes the tag and current
		/// conflicts to `WorkingDirectory` and resets `ConflictsChanged` to `FALSE`. It then runs
		/// one `ResolveConflicts` pass into `NewConflicts`, which can set the flag back to `TRUE`
		/// through label 12. Finally it calls `ResolvePropertyConflictsRec` with the updated flag,
		/// so the loop continues only if that pass dropped a pair.
		/// </summary>
		public Flowable ExecuteTrueBranch(Environment env, Globals globals)
		{
		env.lookupVariable(MigrationSymbols.WorkingDirectory)
                .apply(
                ((Sexp)ResourceStrings.ResolvePropertyConflictsTag).crossCons(
                env.lookupVariable(MigrationSymbols.Conflicts).crossCons(Compound.nil)),null,globals).forceAllSolutions();
	    // The reset must come before the pass; otherwise a stale `TRUE` would keep the recursion
	    // going even when nothing changed.
	    env.setVariable(MigrationSymbols.ConflictsChanged, Globals.FALSE).forceAllSolutions();
	    ((Sexp)env.defineVariable(MigrationSymbols.NewConflicts,
	      env.lookupVariable(MigrationSymbols.ResolveConflicts)
	      .apply(
	      env.lookupVariable(MigrationSymbols.Conflicts).crossAppend(Compound.nil),null,globals))).forceAllSolutions();
	    // Reads `ConflictsChanged` only after `NewConflicts` was forced, so it reflects the pass
	    // just finished.
	    return env.lookupVariable(MigrationSymbols.ResolvePropertyConflictsRec)
	      .apply(
	      env.lookupVariable(MigrationSymbols.ConflictsChanged).crossCons(
	      env.lookupVariable(MigrationSymbols.NewConflicts).crossCons(Compound.nil)),null,globals);
		}
        /// <summary>
        /// Argument binder for closure 0. The first element must be an `EPair` form with two
        /// operands. The remaining elements are then bound as a segment to `Rest` through label 4.
        /// An empty argument list yields the empty stream.
        /// </summary>
        public Flowable EvaluateSequence(Compound exp, Environment env,Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                Flowable cons_result = MatchFunctorCall(exp.car, cframe, env,globals);
                // Label 4 of `call` receives each frame from `MatchFunctorCall` as `arg` and the
                // tail list from `statearray`.
                ConditionalClosure c = this;
                int addr = 4;
                object[] statearray = {exp.cdr,env,globals};
                return cons_result.flatmap(new GenericInternalFunction(c,addr,statearray));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Binds the whole remaining list; `exp` is passed twice and `iseg` is not used in the
        /// binding.
        /// </summary>
        public Flowable BindWholeSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			return AddSegmentBinding(exp,exp,cframe,env,globals);
		}
        public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
			// Wrapping the list in `SegmentAtom` lets later code splice it with `crossAppend` as
			// separate arguments rather than as one list.
			cframe = cframe.addBinding(new Binding(MigrationSymbols.Rest, new SegmentAtom(exp, (Compound)Compound.nil)));
            return cframe;
        }
		/// <summary>
		/// `wfeFunctorCheckExpression` returns the form when its functor is `EPair` and null
		/// otherwise. The form's cdr holds the operands.
		/// </summary>
		public Flowable MatchFunctorCall(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MigrationSymbols.EPair)) != null)
            {
                return BindTwoOperands(((Compound)(object)exp).cdr, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
        /// <summary>
        /// Exactly two operands, bound in order to `ChildProperty` and `ParentProperty`. One or
        /// three operands yield the empty stream.
        /// </summary>
        public Flowable BindTwoOperands(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ChildProperty, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ParentProperty, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Body of closure 0 for one pair. It looks both properties up in `PropertyTable` with
        /// `GetHash`, defines `ThisPairFailed` as `FALSE`, and runs `DispatchForm`, which may set
        /// that flag. The flag then picks label 12 (drop the pair) or 11 (keep it). The define must
        /// come before `DispatchForm`, since the branches there use `setVariable` on it.
        /// </summary>
        public Flowable ProcessDefinitions(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(MigrationSymbols.ChildInfo,
                env.lookupVariable(MigrationSymbols.GetHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ChildProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(MigrationSymbols.ParentInfo,
                env.lookupVariable(MigrationSymbols.GetHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ParentProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(MigrationSymbols.ThisPairFailed, Globals.FALSE)).forceAllSolutions();
            // Forced only for its side effects on `ThisPairFailed` and `PropertyTable`; its value
            // is discarded.
            DispatchForm(env, globals).forceAllSolutions();
            return env.lookupVariable(MigrationSymbols.ThisPairFailed)
                .flatmap(new ifinternalfunction(12, 11, this, env, globals));
        }
        /// <summary>
        /// Sets the shared change flag read by `ExecuteTrueBranch`, then continues with the rest of
        /// the list without this pair.
        /// </summary>
        public Flowable ApplySegmentTrue(Environment env, Globals globals)
        {
            env.setVariable(MigrationSymbols.ConflictsChanged, Globals.TRUE)
                .forceAllSolutions();
            
            return env.lookupVariable(MigrationSymbols.ResolveConflicts)
                .apply(
                env.lookupVariable(MigrationSymbols.Rest)
                .crossAppend(Compound.nil),null,globals);
        }
        /// <summary>
        /// Classifies the pair of lookups by shape. It builds `EPair(ChildInfo, ParentInfo)` and
        /// tries three patterns in order, taking the first that matches. The first is both sides
        /// four-field records; the second is the child side `NoProp` or nil; the third is the
        /// parent side `NoProp` or nil. With no match it returns nil and leaves `ThisPairFailed` as
        /// `FALSE`.
        /// </summary>
        public Flowable DispatchForm(Environment env, Globals globals)
        {
            // Only the first solution of the `EPair` call is examined.
            Sexp wfeTail = env.lookupVariable(MigrationSymbols.EPair)
                .apply(
                env.lookupVariable(MigrationSymbols.ChildInfo).crossCons(
                env.lookupVariable(MigrationSymbols.ParentInfo).crossCons(Compound.nil)),null,globals).getHead();
            Flowable bindresult = null;
            Frame cframe = PairFrame.nil;
            // On a full match, the four child fields and four parent fields are in scope.
            // `CompareSegments` on the mods starts the equality chain (6,5)→(4,3)→(2,1), whose
            // value is inverted by (8,7) and finally feeds (10,9).
            if ((bindresult = MatchGuardForm(wfeTail,cframe,env,globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)(object)bindresult.getHead());
                return env.lookupVariable(MigrationSymbols.CompareSegments)
                .apply(
                env.lookupVariable(MigrationSymbols.ChildMods).crossCons(
                env.lookupVariable(MigrationSymbols.ParentMods).crossCons(Compound.nil)),
                null,globals).flatmap(new ifinternalfunction(6, 5, this, env, globals))
                .flatmap(new ifinternalfunction(8,7,this,env,globals))
                .flatmap(new ifinternalfunction(10,9,this,env,globals));
            }
            else
            {
                // Tried only when the record pattern failed, so a well-formed record pair never
                // reaches these cases.
                if ((bindresult = MatchPairForm(wfeTail,cframe,env,globals)) != KStream.theEmptyStream)
                {
                    env = env.adjoin((Frame)(object)bindresult.getHead());
                    return ExecuteFlagForm(env,globals);
                }
                else
                {
                    if ((bindresult = MatchSingleOperandForm(wfeTail,cframe,env,globals)) != KStream.theEmptyStream)
                    {
                        env = env.adjoin((Frame)(object)bindresult.getHead());
                        return ExecuteSwapForm(env, globals);
                    }
                    else
                    {
						// No shape matched: nothing is written, and `ProcessDefinitions` will keep
						// the pair.
						return Compound.nil;
					}
				}
			}
		}
        /// <summary>
        /// Marks the pair failed and writes `NoProp` into `PropertyTable` under both the child and
        /// the parent property. The first `PutHash` is forced, while the second is returned to the
        /// caller, which forces it through `DispatchForm`'s result.
        /// </summary>
        public Flowable ExecuteSwapForm(Environment env, Globals globals)
        {
			env.setVariable(MigrationSymbols.ThisPairFailed, Globals.TRUE)
                .forceAllSolutions();
            env.lookupVariable(MigrationSymbols.PutHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ChildProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(
                env.lookupVariable(MigrationSymbols.NoProp).crossCons(Compound.nil))),null,globals)
                .forceAllSolutions();
            
            return env.lookupVariable(MigrationSymbols.PutHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ParentProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(
                env.lookupVariable(MigrationSymbols.NoProp).crossCons(Compound.nil))),null,globals);
        }
		/// <summary>
		/// Third `DispatchForm` pattern: an `EPair` form whose second operand is `NoProp` or nil.
		/// </summary>
		public Flowable MatchSingleOperandForm(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MigrationSymbols.EPair)) != null)
            {
                return MatchSingleOperand(((Compound)(object)exp).cdr, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
        /// <summary>
        /// Ignores the first operand, which may be anything. Requires exactly one element after it,
        /// so (a b) is tried while (a) or (a b c) yield the empty stream.
        /// </summary>
        public Flowable MatchSingleOperand(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                exp = exp.cdr;
            }
            else
            {
                return KStream.theEmptyStream;
            }
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return MatchEqualityForm(exp.car, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Combines two alternatives with `interleave`: the operand is `NoProp` (checked now), or
        /// it is nil (checked lazily through label 3 of `call`). Either success passes on the frame
        /// unchanged.
        /// </summary>
        public Flowable MatchEqualityForm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame doubleCframe = cframe;
            Flowable bindresult = null;

            bindresult = MatchKeywordTerm(exp,cframe,env,globals);
			Flowable localbindresult = bindresult;
				ConditionalClosure c = this;
				int addr = 3;
				// The promise captures the original frame so the nil check does not see anything
				// added by the first alternative.
				object[] statearray = {exp,doubleCframe,env,globals};
				return localbindresult.interleave(new GenericPromise(c, addr, statearray));
		}
        /// <summary>
        /// Succeeds with the frame only when `exp` is nil.
        /// </summary>
        public Flowable MatchNilTail(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
				if(exp != Compound.nil)
					return KStream.theEmptyStream;
				return cframe;
		}
        /// <summary>
        /// Accepts `NoProp` itself, or a typed expression whose inner expression is `NoProp`.
        /// Anything else yields the empty stream.
        /// </summary>
        public Flowable MatchKeywordTerm(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp(MigrationSymbols.NoProp))
            {
                if (!exp.typedExpressionp() || !exp.getExpression().equalp(MigrationSymbols.NoProp))
                {
                    return KStream.theEmptyStream;
                }
            }
            return cframe;
        }
        /// <summary>
        /// Action for the second `DispatchForm` pattern; it performs the same three writes as
        /// `ExecuteSwapForm`.
        /// </summary>
        public Flowable ExecuteFlagForm(Environment env, Globals globals)
        {
			env.setVariable(MigrationSymbols.ThisPairFailed, Globals.TRUE)
                .forceAllSolutions();
            env.lookupVariable(MigrationSymbols.PutHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ChildProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(
                env.lookupVariable(MigrationSymbols.NoProp).crossCons(Compound.nil))),null,globals)
                .forceAllSolutions();
            
            return env.lookupVariable(MigrationSymbols.PutHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ParentProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(
                env.lookupVariable(MigrationSymbols.NoProp).crossCons(Compound.nil))),null,globals);
        }
		/// <summary>
		/// Second `DispatchForm` pattern: an `EPair` form whose first operand is `NoProp` or nil,
		/// followed by exactly one more operand.
		/// </summary>
		public Flowable MatchPairForm(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MigrationSymbols.EPair)) != null)
            {
                return MatchPairOperands(((Compound)(object)exp).cdr, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
        /// <summary>
        /// Matches the first operand, then checks the remaining operands through label 2 of `call`
        /// for every frame produced.
        /// </summary>
        public Flowable MatchPairOperands(Compound exp, Frame cframe, Environment env,Globals globals)
        {
            if (exp != Compound.nil)
            {
                Flowable cons_result = MatchKeywordPrefix(exp.car, cframe, env,globals);
                ConditionalClosure c = this;
                int addr = 2;
                object[] statearray = {exp.cdr,env,globals};
                return cons_result.flatmap(new GenericInternalFunction(c,addr,statearray));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Requires exactly one remaining element and binds nothing.
        /// </summary>
        public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Same two-way `NoProp`-or-nil test as `MatchEqualityForm`, with the nil case deferred
        /// through label 1 of `call`.
        /// </summary>
        public Flowable MatchKeywordPrefix(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Frame localFrame = cframe;
            Flowable bindresult = null;

            bindresult = MatchKeywordAtom(exp,cframe,env,globals);
			Flowable localbindresult = bindresult;
				ConditionalClosure c = this;
				int addr = 1;
				object[] statearray = {exp,localFrame,env,globals};
				return localbindresult.interleave(new GenericPromise(c, addr, statearray));
		}
        /// <summary>
        /// Succeeds with the frame only when `exp` is nil.
        /// </summary>
        public Flowable MatchEmptyTail(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
				if(exp != Compound.nil)
					return KStream.theEmptyStream;
				return cframe;
		}
        /// <summary>
        /// Accepts `NoProp` itself, or a typed expression wrapping it.
        /// </summary>
        public Flowable MatchKeywordAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if (!exp.equalp(MigrationSymbols.NoProp))
            {
                if (!exp.typedExpressionp() || !exp.getExpression().equalp(MigrationSymbols.NoProp))
                {
                    return KStream.theEmptyStream;
                }
            }
            return cframe;
        }
        /// <summary>
        /// Chosen through label 10 at the end of the record comparison chain; it performs the same
        /// writes as the other two failure actions.
        /// </summary>
        public Flowable ExecuteLoopForm(Environment env, Globals globals)
        {
			env.setVariable(MigrationSymbols.ThisPairFailed, Globals.TRUE)
                .forceAllSolutions();
            env.lookupVariable(MigrationSymbols.PutHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ChildProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(
                env.lookupVariable(MigrationSymbols.NoProp).crossCons(Compound.nil))),null,globals)
                .forceAllSolutions();
            
            return env.lookupVariable(MigrationSymbols.PutHash)
                .apply(
                env.lookupVariable(MigrationSymbols.ParentProperty).crossCons(
                env.lookupVariable(MigrationSymbols.PropertyTable).crossCons(
                env.lookupVariable(MigrationSymbols.NoProp).crossCons(Compound.nil))),null,globals);
        }
		/// <summary>
		/// First `DispatchForm` pattern: an `EPair` of two records. The child record is matched
		/// directly, and the parent record through label 0 of `call`.
		/// </summary>
		public Flowable MatchGuardForm(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MigrationSymbols.EPair)) != null)
            {
                return MatchGuardOperands(((Compound)(object)exp).cdr, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
        /// <summary>
        /// A nil operand list yields the empty stream before any record is examined.
        /// </summary>
        public Flowable MatchGuardOperands(Compound exp, Frame cframe, Environment env,Globals globals)
        {
            if (exp != Compound.nil)
            {
                Flowable cons_result = MatchWrappedForm(exp.car, cframe, env,globals);
                ConditionalClosure c = this;
                int addr = 0;
                object[] statearray = {exp.cdr,env,globals};
                return cons_result.flatmap(new GenericInternalFunction(c,addr,statearray));
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// The parent record must be the only remaining operand.
        /// </summary>
        public Flowable MatchSingleGuard(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return MatchQuotedForm(exp.car, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
		/// <summary>
		/// The parent record must itself be an `EPair` form with four fields.
		/// </summary>
		public Flowable MatchQuotedForm(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MigrationSymbols.EPair)) != null)
            {
                return BindFourTerms(((Compound)(object)exp).cdr, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
        /// <summary>
        /// Exactly four fields, bound in order to `ParentMods`, `ParentType`, `ParentGet` and
        /// `ParentSet`. Three or five fields yield the empty stream, so the whole record pattern
        /// fails.
        /// </summary>
        public Flowable BindFourTerms(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 4)
            {
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ParentMods, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ParentType, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ParentGet, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ParentSet, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
		/// <summary>
		/// The child record must be an `EPair` form with four fields.
		/// </summary>
		public Flowable MatchWrappedForm(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MigrationSymbols.EPair)) != null)
            {
                return BindFourArguments(((Compound)(object)exp).cdr, cframe, env,globals);
            }
            else
            {
                return KStream.theEmptyStream;
            }
		}
        /// <summary>
        /// Exactly four fields, bound in order to `ChildMods`, `ChildType`, `ChildGet` and
        /// `ChildSet`.
        /// </summary>
        public Flowable BindFourArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 4)
            {
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ChildMods, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ChildType, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ChildGet, exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(MigrationSymbols.ChildSet, exp.car));
                return cframe;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }
        /// <summary>
        /// Re-entry point for the continuations created in this class. Labels 0, 2, 4 and 5 come
        /// from `flatmap`, so `arg` is the next frame or result. Labels 1, 3 and 6 come from
        /// `GenericPromise`, whose captured state already holds everything needed. Each case
        /// unpacks `state` in the exact order in which its creator filled the array.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable return_value = null;
            switch (label)
            {
                case 0:
                    return_value = MatchSingleGuard((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 1:
                    return_value = MatchEmptyTail((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                    break;
                case 2:
                    return_value = MatchSingleElement((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 3:
                    return_value = MatchNilTail((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
                    break;
                case 4:
                    return_value = BindWholeSegment((Compound)state[0], (Frame)(object)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 5:
                {
                    // `env` here is the closure's own field, since `call` takes no environment.
                    // `arg` is one frame from closure 0's binder, so each frame gets its own
                    // `ProcessDefinitions` run.
                    Environment addjoinresult = env.adjoin((Frame)(object)arg.getHead());
                    return_value = ProcessDefinitions(addjoinresult, (Globals)state[0]);
                    break;
                }
                case 6:
                {
                    Flowable rest = null;
                    Flowable ThrownResult = null;
                    try
                    {
                        // Forcing the next part of the stream can itself throw, so it is guarded
                        // the same way as in `EvaluateProtected`. `InterleaveRest` then repeats
                        // this for the following element.
                        rest = ((Flowable)state[0]).tail();
                    }
                    catch (UserThrownKablokException e)
                    {
                        ThrownResult = HandleUserThrow(e, (Environment)state[1], (Globals)state[2]);
                    }
                    if (ThrownResult == null)
                        ThrownResult = InterleaveRest(rest, (Environment)state[1], (Globals)state[2]);
                    return_value = ThrownResult;
                    break;
                }
            }
            return return_value;
        }

        /// <summary>
        /// Selects which of the five callables `apply` runs; set once by the constructor.
        /// </summary>
        private int closureid = 0;

        public ConditionalClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Binds `args` with the binder for this `closureid` and, on success, runs the matching
        /// body in the environment adjoined with the first frame. `exp` carries the calling mode,
        /// compared by reference with `CallXOperator`. A `closureid` outside 0–4 leaves both locals
        /// null and returns null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable return_value = null;
            Flowable bindresult = null;
            switch (closureid)
            {
                case 4:
                    bindresult = BindSingleValue(args, env, globals);
                    if (bindresult != KStream.theEmptyStream)
                        return_value = RunWithQuotedResult(env.adjoin((Frame)(object)bindresult.getHead()), globals);
                    break;
                case 3:
                    bindresult = BindSingleOperand(args, env, globals);
                    if (bindresult != KStream.theEmptyStream)
                        return_value = EvaluateTry(env.adjoin((Frame)(object)bindresult.getHead()), globals);
                    break;
                case 2:
                    bindresult = BindWhenFalse(args, env, globals);
                    if (bindresult != KStream.theEmptyStream)
                        return_value = ReportFalseCase(env.adjoin((Frame)(object)bindresult.getHead()), globals);
                    break;
                case 1:
                    bindresult = BindWhenTrue(args, env, globals);
                    if (bindresult != KStream.theEmptyStream)
                        return_value = ExecuteTrueBranch(env.adjoin((Frame)(object)bindresult.getHead()), globals);
                    break;
                case 0:
                    bindresult = EvaluateSequence(args, env, globals);
                    if (bindresult != KStream.theEmptyStream)
                    {
                        // In the ordinary mode only the first binding frame is used. In
                        // `CallXOperator` mode every frame is processed lazily through label 5.
                        if ((object)exp != (object)MigrationSymbols.CallXOperator)
                        {
                            return_value = ProcessDefinitions(env.adjoin((Frame)(object)bindresult.getHead()), globals);
                        }
                        else
                        {
                            ConditionalClosure c = this;
                            int addr = 5;
                            object[] statearray = {globals};
                            return_value = bindresult.flatmap(new GenericInternalFunction(c, addr, statearray));
                        }
                    }
                    break;
            }
            // Failed binding: in `CallXOperator` mode this is just no solutions, a symbol `exp` is
            // returned as the value, and anything else raises `OutOfTheLanguageException`.
            if (bindresult == KStream.theEmptyStream)
            {
                if ((object)exp == (object)MigrationSymbols.CallXOperator)
                    return_value = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    return_value = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return return_value;
        }

    }
}
