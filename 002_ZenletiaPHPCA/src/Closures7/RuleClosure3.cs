/*
 * Implements four rule bodies for the Kablok s-expression runtime, picked by the id given at
 * construction, that record and query constants and global variable names in hash tables reached
 * through the environment. apply matches the argument list against the chosen rule's shape,
 * extends the environment with the resulting bindings and runs that rule's body. The bodies branch
 * on null? tests by passing numbered labels to ifinternalfunction, and those labels are resolved
 * back through ifmethod. Constants live in a table stored under ConstantsName in WorkingSet, and
 * per-constant entries sit under a key built from KPrefix and the name. When the arguments do not
 * fit the rule's shape, the result depends on what exp holds.
 */
using System.Collections.Generic;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.scanning;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Closures7
{
    [Serializable()]
    public class RuleClosure3 : ClosureAtom
    {
        /// <summary>
        /// Selects the rule body that apply runs: ids 0 to 3 each have a binder and a body below.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// cid picks the rule; globals is not kept here, because apply and every body receive it on
        /// each call.
        /// </summary>
        public RuleClosure3 (int cid, Environment env, Globals globals ) : base( env ) {
            this.closureid = cid ;
        }
        /// <summary>
        /// Each case first runs a binder, which returns a frame when args has the rule's shape and
        /// KStream.theEmptyStream when it does not. Only on a match is the body run, in env
        /// adjoined with the head of that frame, so the bound names become visible to the body's
        /// variable lookups.
        /// </summary>
        public override Flowable apply( Compound args , Flowable exp , Globals globals )
        {
            Flowable cosures_waitingon_seen_that_result=null;
            Flowable seen_that = null;
            switch ( closureid ) {
            case 3:
                seen_that =  BindSingleArgument(args,env,globals);
                if(seen_that != KStream.theEmptyStream )
                    cosures_waitingon_seen_that_result = ResolveSingleBinding(env.adjoin((Frame)seen_that.getHead()), globals);
                break;
            case 2:
                seen_that =  BindPairArguments(args,env,globals);
                if(seen_that != KStream.theEmptyStream )
                    cosures_waitingon_seen_that_result = ProcessPairQuery(env.adjoin((Frame)seen_that.getHead()), globals);
                break;
            case 1:
                seen_that =  BindSingleGoal(args,env,globals);
                if(seen_that != KStream.theEmptyStream )
                    cosures_waitingon_seen_that_result = ResolveGoalChain(env.adjoin((Frame)seen_that.getHead()), globals);
                break;
            case 0:
                seen_that =  BindGoalArgument(args,env,globals);
                if(seen_that != KStream.theEmptyStream )
                    cosures_waitingon_seen_that_result = ResolveGoal(env.adjoin((Frame)seen_that.getHead()), globals);
                break;
            default:
                break; } 
            // A failed match is not an error by itself: the CallXOperator symbol yields the empty
            // stream, any other symbol is returned unchanged, and any non-symbol exp raises
            // OutOfTheLanguageException. For example, id 3 called with two arguments ends up here.
            if (seen_that == KStream.theEmptyStream) {
                if (exp == PredefinedSymbols.CallXOperator)
                    cosures_waitingon_seen_that_result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    cosures_waitingon_seen_that_result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return cosures_waitingon_seen_that_result;
        }


        /// <summary>
        /// Resolves the labels that the rule bodies hand to ifinternalfunction. Each pair gives one
        /// label to each outcome of a null? test; for example, 1780 and 1779 from
        /// ResolveSingleBinding yield FALSE or the looked-up ConstantInfo. Labels not listed return
        /// null.
        /// </summary>
        public override Flowable ifmethod ( int label, Environment env, Globals globals )
        {
            Flowable ifmethod_result = null;
            switch ( label ) {
            // The lookup found the constant, so the result is the info itself.
            case 1779:
                ifmethod_result = env.lookupVariable(PredefinedSymbols.ConstantInfo);
                break;
            case 1780:
                ifmethod_result = Globals.FALSE;
                break;
            case 1777:
                // The constant already has an entry, so its type is set by applying
                // StSetSymbolType to the list (KInfo Type).
                ifmethod_result = env.lookupVariable(PredefinedSymbols.StSetSymbolType).apply(env.lookupVariable(PredefinedSymbols.KInfo).crossCons(
                env.lookupVariable(PredefinedSymbols.Type).crossCons(
                Compound.nil)),
                null,globals);
                break;
            case 1778:
                // There is no entry yet, so ExecuteQueryBody creates and registers one.
                ifmethod_result = ExecuteQueryBody(env,globals);
                break;
            case 1775:
                // The current table already has a constants hash, so 1775 fetches it again under
                // ConstantsName from the table's cdr; 1776 makes a fresh hash otherwise.
                ifmethod_result = env.lookupVariable(PredefinedSymbols.Gethash).apply(
                WellKnownAtoms.ConstantsName.crossCons(
                env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(
                Compound.nil),
                null,globals).crossCons(
                Compound.nil)),
                null,globals);
                break;
            case 1776:
                ifmethod_result = env.lookupVariable(PredefinedSymbols.Makehash).apply(
                Compound.nil,
                null,globals);
                break;
            case 1773:
                // The TRUE/FALSE pairs 1773/1774 and 1771/1772 answer ResolveGoalChain and
                // ResolveGoal, turning a null? test on a lookup into a found or not-found boolean.
                ifmethod_result = Globals.TRUE;
                break;
            case 1774:
                ifmethod_result = Globals.FALSE;
                break;
            case 1771:
                ifmethod_result = Globals.TRUE;
                break;
            case 1772:
                ifmethod_result = Globals.FALSE;
                break;
            default:
                break; } 
            return ifmethod_result;
        }

        public Flowable BindSingleArgument( Compound exp, Environment env, Globals globals )
        {
            Frame unified_frame=PairFrame.nil;
            // Matches exactly one argument, meaning a non-nil list whose cdr is nil. For example,
            // (foo) binds ConstantName to foo, while () or (foo bar) give the empty stream.
            if( !(exp == Compound.nil) && exp.cdr == Compound.nil ) {
                unified_frame = unified_frame.addBinding(new Binding(PredefinedSymbols.ConstantName,
                exp.car));return unified_frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ResolveSingleBinding( Environment env, Globals globals )
        {
            // Looks the constant up by its upcased name in the constants table found under
            // ConstantsName in WorkingSet. The hit is kept in ConstantInfo, which ifmethod reads
            // back for label 1779.
            env.defineVariable(PredefinedSymbols.ConstantInfo,env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.SecureUpcase).apply(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(
            Compound.nil),
            null,globals).crossCons(
            env.lookupVariable(PredefinedSymbols.Gethash).apply(
            WellKnownAtoms.ConstantsName.crossCons(
            env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(
            Compound.nil
            )
            ),
            null,globals).crossCons(
            Compound.nil)),
            null,globals)).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.ConstantInfo).crossCons(
            Compound.nil)
            ,null,globals).flatmap(new ifinternalfunction(1780, 1779,this,env,globals));
        }

        public Flowable BindPairArguments( Compound exp, Environment env, Globals globals )
        {
            Frame unified_frame=PairFrame.nil;
            // Matches by length exactly two arguments. The first is bound to ConstantName; exp
            // then advances to its cdr so that the second is bound to Type.
            if( exp.Length( ) == 2 ) {
                unified_frame = unified_frame.addBinding(new Binding(PredefinedSymbols.ConstantName,
                exp.car));
                exp = ((Compound)exp.cdr);
                unified_frame = unified_frame.addBinding(new Binding(PredefinedSymbols.Type,
                exp.car));
                return unified_frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ProcessPairQuery( Environment env, Globals globals )
        {
            // Marks the upcased name as TRUE in the working set's constants table. The following
            // lookup instead uses KPrefix joined to the name as given, without upcasing.
            env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.SecureUpcase).apply(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(
            Compound.nil),
            null,globals).crossCons(
            env.lookupVariable(PredefinedSymbols.Gethash).apply(
            WellKnownAtoms.ConstantsName.crossCons(
            env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(
            Compound.nil
            )
            ),
            null,globals).crossCons(
            Globals.TRUE.crossCons(
            Compound.nil))),
            null,globals).forceAllSolutions();
            env.defineVariable(PredefinedSymbols.KInfo,env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.StringAppend).apply(
            WellKnownAtoms.KPrefix.crossCons(
            env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(
            Compound.nil)),
            null,globals).crossCons(
            env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(
            Compound.nil)),
            null,globals)).forceAllSolutions();
            // The branch result is forced and then dropped; the method returns the result of
            // setting KInfo to its current value.
            env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.KInfo).crossCons(
            Compound.nil)
            ,null,globals).flatmap(new ifinternalfunction(1778, 1777,this,env,globals)).forceAllSolutions();
            return env.setVariable(PredefinedSymbols.KInfo,
            env.lookupVariable(PredefinedSymbols.KInfo));
        }

        public Flowable ExecuteQueryBody( Environment env, Globals globals )
        {
            // Builds a new entry for ConstantName in the current table and in the working set. The
            // steps run in this order because each reads variables defined by earlier ones: Table
            // comes before K and Constants, and Constants comes before the puthash calls that
            // store it.
            env.defineVariable(PredefinedSymbols.Table,env.lookupVariable(PredefinedSymbols.GetCurrentTable).apply(
            Compound.nil,
            null,globals)).forceAllSolutions();
            env.defineVariable(PredefinedSymbols.K,env.lookupVariable(PredefinedSymbols.StringAppend).apply(
            WellKnownAtoms.KPrefix.crossCons(
            env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(
            Compound.nil)),
            null,globals)).forceAllSolutions();
            // Constants becomes the table's existing constants hash, or a new one if the lookup is
            // null.
            env.defineVariable(PredefinedSymbols.Constants,env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(
            WellKnownAtoms.ConstantsName.crossCons(
            env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(
            Compound.nil),
            null,globals).crossCons(
            Compound.nil)),
            null,globals).crossCons(
            Compound.nil)
            ,null,globals).flatmap(new ifinternalfunction(1776, 1775,this,env,globals))).forceAllSolutions();
            // Replaces the car of Table with TRUE; every hash lookup here goes through the cdr, so
            // the car is free for this value.
            env.lookupVariable(PredefinedSymbols.SetCarBang).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(
            Globals.TRUE.crossCons(
            Compound.nil))
            ,null,globals).forceAllSolutions();
            // Adds the name, as given, to Constants with value TRUE. Constants is then stored back
            // under ConstantsName, so a newly made hash becomes reachable from the table.
            env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.ConstantName).crossCons(
            env.lookupVariable(PredefinedSymbols.Constants).crossCons(
            Globals.TRUE.crossCons(
            Compound.nil)))
            ,null,globals).forceAllSolutions();
            env.lookupVariable(PredefinedSymbols.Puthash).apply(
            WellKnownAtoms.ConstantsName.crossCons(
            env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(
            Compound.nil),
            null,globals).crossCons(
            env.lookupVariable(PredefinedSymbols.Constants).crossCons(
            Compound.nil)))
            ,null,globals).forceAllSolutions();
            // The entry value is a two-element list of Type and the empty list. It is stored under
            // K first in the table's hash, then wrapped by MakeEntry with Table and K and stored
            // in WorkingSet; the result of that last puthash is the method's result.
            env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(
            env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(
            Compound.nil),
            null,globals).crossCons(
            env.lookupVariable(PredefinedSymbols.List).apply(env.lookupVariable(PredefinedSymbols.Type).crossCons(
            Compound.nil.crossCons(
            Compound.nil)),
            null,globals).crossCons(
            Compound.nil)))
            ,null,globals).forceAllSolutions();
            return env.lookupVariable(PredefinedSymbols.Puthash).apply(env.lookupVariable(PredefinedSymbols.K).crossCons(
            env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(
            env.lookupVariable(PredefinedSymbols.MakeEntry).apply(env.lookupVariable(PredefinedSymbols.Table).crossCons(
            env.lookupVariable(PredefinedSymbols.K).crossCons(
            env.lookupVariable(PredefinedSymbols.List).apply(env.lookupVariable(PredefinedSymbols.Type).crossCons(
            Compound.nil.crossCons(
            Compound.nil)),
            null,globals).crossCons(
            Compound.nil))),
            null,globals).crossCons(
            Compound.nil)))
            ,null,globals);
        }

        public Flowable BindSingleGoal( Compound exp, Environment env, Globals globals )
        {
            Frame unified_frame=PairFrame.nil;
            // Same one-argument shape as BindSingleArgument, but it binds VarName instead.
            // BindGoalArgument below is identical.
            if( !(exp == Compound.nil) && exp.cdr == Compound.nil ) {
                unified_frame = unified_frame.addBinding(new Binding(PredefinedSymbols.VarName,
                exp.car));return unified_frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ResolveGoalChain( Environment env, Globals globals )
        {
            // Yields TRUE when VarName has an entry in the globals table kept under GlobalsName in
            // WorkingSet, and FALSE when that lookup is null.
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.VarName).crossCons(
            env.lookupVariable(PredefinedSymbols.Gethash).apply(
            WellKnownAtoms.GlobalsName.crossCons(
            env.lookupVariable(PredefinedSymbols.WorkingSet).crossCons(
            Compound.nil)),
            null,globals).crossCons(
            Compound.nil)),
            null,globals).crossCons(
            Compound.nil)
            ,null,globals).flatmap(new ifinternalfunction(1774, 1773,this,env,globals));
        }

        public Flowable BindGoalArgument( Compound exp, Environment env, Globals globals )
        {
            Frame unified_frame=PairFrame.nil;
            if( !(exp == Compound.nil) && exp.cdr == Compound.nil ) {
                unified_frame = unified_frame.addBinding(new Binding(PredefinedSymbols.VarName,
                exp.car));return unified_frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ResolveGoal( Environment env, Globals globals )
        {
            // Runs the same test against the GlobalReferences table held directly in the
            // environment, rather than a table inside WorkingSet.
            return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Gethash).apply(env.lookupVariable(PredefinedSymbols.VarName).crossCons(
            env.lookupVariable(PredefinedSymbols.GlobalReferences).crossCons(
            Compound.nil)),
            null,globals).crossCons(
            Compound.nil)
            ,null,globals).flatmap(new ifinternalfunction(1772, 1771,this,env,globals));
        }

    }
}
