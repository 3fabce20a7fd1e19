/*
 * Builds the runtime objects behind a two-operand expression type registered under DollarGreater.
 * ListAppendConstructor.match binds the two operands to LeftSide and RightSide, and execbody
 * installs per-instance variables and RuleClosure9 closures in the instance environment.
 * RuleClosure9 and TypedExpressionClosure are each one class whose closureid picks which rule
 * apply runs. Rules that branch hand a test result to ifinternalfunction, which calls back into
 * the owning class's ifmethod with one of two numeric labels. Each define or set step is forced
 * with forceAllSolutions before the next, because later steps read the variables that earlier ones
 * bind.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.visitors.debug;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    /// <summary>
    /// Closure whose behaviour is fixed by closureid: 0 is bound to GetExpType, 1 to Myself, 2 to
    /// Clone and 3 to TostringName by ListAppendConstructor.
    /// </summary>
    [Serializable]
    public class RuleClosure9 : ClosureAtom
    {
        /// <summary>
        /// Applies StringAppend to a seven-element list built with right-nested crossCons ending in
        /// nil: OpenParenSpaced, tostring* of LeftSide, GreaterThanOp, SpaceText, tostring* of
        /// RightSide, EmptyString, CloseParenSpaced. For operands a and b, the pieces appear in
        /// exactly that order, with the two operand strings in the second and fifth places.
        /// </summary>
        public Flowable ApplyAppendRule(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.StringAppend).apply(((Sexp)OperatorTokens.OpenParenSpaced).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.GreaterThanOp).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.EmptyString).crossCons(((Sexp)OperatorTokens.CloseParenSpaced).crossCons(Compound.nil)))))))
                , null, globals);
        }

        /// <summary>
        /// Used by id 2 (Clone): returns whatever TSelf is currently bound to, which is nil until
        /// Myself has run.
        /// </summary>
        public Flowable LookupMatchedList(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.TSelf); }

        /// <summary>
        /// Succeeds only on a one-element argument list. For (x) it returns a frame binding Me to
        /// x; for () or (x y) it returns the empty stream, which apply treats as no match.
        /// </summary>
        public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame b = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                b = b.addBinding(new Binding(KnownSymbols.Me, exp.car));
                return b;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// TSelf is assigned here, not defined. ListAppendConstructor defines it as nil in
        /// DefineAppendRules before Myself is first called.
        /// </summary>
        public Flowable BindMatchedArgument(Environment env, Globals globals) { return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me)); }

        /// <summary>
        /// Tests TypeKeyword with NullQuestion and flatmaps the result into ifinternalfunction.
        /// That picks ifmethod label 794, which stores CalcType() in TypeKeyword, or label 793,
        /// which returns the stored value.
        /// </summary>
        public Flowable ExpandFirstArgument(Environment env, Globals globals) { return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(794, 793, this, env, globals)); }

        /// <summary>
        /// b holds the match result, either a frame or the empty stream, and h holds the rule's
        /// result. Ids 0, 2 and 3 accept only an empty argument list, and id 1 accepts exactly one
        /// argument.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable h = null;
            Flowable b = null;

            switch (closureid)
            {
                case 3:
                    // For an empty argument list, the empty frame PairFrame.nil is adjoined to the
                    // closure's captured env, so the rule body sees that env's variables plus no
                    // new bindings.
                    if (args == Compound.nil)
                    {
                        b = PairFrame.nil;
                        h = ApplyAppendRule(env.adjoin((Frame)b.getHead()),globals);
                    }
                    else
                        b = KStream.theEmptyStream;
                    break;
                case 2:
                    if (args == Compound.nil)
                    {
                        b = PairFrame.nil;
                        h = LookupMatchedList(env.adjoin((Frame)b.getHead()),globals);
                    }
                    else
                        b = KStream.theEmptyStream;
                    break;
                case 1:
                    // Unlike the zero-argument cases, the frame here comes from
                    // MatchSingleArgument and carries the Me binding into BindMatchedArgument.
                    b = MatchSingleArgument(args,env,globals);
                    if (b != KStream.theEmptyStream)
                        h = BindMatchedArgument(env.adjoin((Frame)b.getHead()), globals);
                    break;
                case 0:
                    if (args == Compound.nil)
                    {
                        b = PairFrame.nil;
                        h = ExpandFirstArgument(env.adjoin((Frame)b.getHead()), globals);
                    }
                    else
                        b = KStream.theEmptyStream;
                    break;
            }
            // On no match, the CallXOperator marker yields the empty stream, any other symbol is
            // returned as the result, and anything else raises OutOfTheLanguageException.
            if (b == KStream.theEmptyStream)
                if (exp == KnownSymbols.CallXOperator)
                    h = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    h = exp;
                else throw new OutOfTheLanguageException(exp);
            return h;
        }

        /// <summary>
        /// Set once by the constructor and read only by apply's switch.
        /// </summary>
        int closureid = 0;

        public RuleClosure9(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }



        /// <summary>
        /// Branch bodies for ifinternalfunction: label 794 computes and stores TypeKeyword, and
        /// label 793 reads it.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable b = null;

            switch (label)
            {
                case 793:
                    b = env.lookupVariable(KnownSymbols.TypeKeyword);
                    break;
                case 794:
                    b = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
                    break;
            }

            return b;
        }

    }

}

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{

    /// <summary>
    /// Type constructor registered under DollarGreater whose instances also record VjExpression as
    /// their type.
    /// </summary>
    [Serializable]
    public class ListAppendConstructor : TypeConstructor
    {
        /// <summary>
        /// Binds functor in env to a new constructor; the constructor itself also binds
        /// VjExpression in the same env.
        /// </summary>
        public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) { return env.defineVariable(functor, new ListAppendConstructor(env, globals)); }

        /// <summary>
        /// Last of the three definition steps. It relies on Myself and TSelf from DefineAppendRules
        /// and on Self being visible in env.
        /// </summary>
        public Flowable DefineTailRules(Environment env, Globals globals)
        {
            // Calls Myself with the value of Self, so TSelf ends up holding Self; the result is
            // forced so the assignment happens before the next definitions.
            env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
            env.defineVariable(KnownSymbols.TostringName, new RuleClosure9(3,env,globals)).forceAllSolutions();
            return env.defineVariable(KnownSymbols.ToType, new TypeQueryClosure(0, env, globals));
        }

        /// <summary>
        /// Defines TSelf and MyType as nil placeholders and binds Myself and Clone to RuleClosure9
        /// ids 1 and 2. TSelf must exist before Myself's setVariable can assign it.
        /// </summary>
        public Flowable DefineAppendRules(Environment env, Globals globals)
        {
            env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
            env.defineVariable(KnownSymbols.Myself, new RuleClosure9(1, env, globals)).forceAllSolutions();
            env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
            return env.defineVariable(KnownSymbols.Clone, new RuleClosure9(2, env, globals));
        }

        /// <summary>
        /// TypeKeyword starts as nil, and GetExpType (RuleClosure9 id 0) tests that binding for
        /// null.
        /// </summary>
        public Flowable DefineInitialRules(Environment env, Globals globals) { env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions(); return env.defineVariable(KnownSymbols.GetExpType, new RuleClosure9(0, env, globals)); }

        /// <summary>
        /// Order matters: initial rules, then append rules, then tail rules, because each step
        /// reads bindings made by the one before.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            DefineInitialRules(env, globals).forceAllSolutions();
            DefineAppendRules(env, globals).forceAllSolutions();
            DefineTailRules(env, globals).forceAllSolutions();
            
            // Replaces the nil TypeKeyword from DefineInitialRules with the result of
            // DollarBoolean().
            env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(KnownSymbols.Trans, new TypeQueryClosure(1, env, globals));
        }

        /// <summary>
        /// Accepts only a two-element expression. For (a b) the frame binds LeftSide to a and
        /// RightSide to b; any other length gives the empty stream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame b = PairFrame.nil;
            if (exp.Length() == 2) { b = b.addBinding(new Binding(KnownSymbols.LeftSide, exp.car)); exp = exp.cdr; b = b.addBinding(new Binding(KnownSymbols.RightSide, exp.car)); exp = exp.cdr; return b; } else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Stores env and globals for later body execution and registers this instance under
        /// VjExpression in e.
        /// </summary>
        public ListAppendConstructor(Environment e, Globals g) : base(KnownSymbols.DollarGreater) { env = e; globals = g; type = KnownSymbols.VjExpression; e.defineVariable(KnownSymbols.VjExpression, this); }
    }

}

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{

    /// <summary>
    /// Closure with two rules chosen by closureid: id 1 handles a CSharp target, and id 0 handles a
    /// Scope-typed argument.
    /// </summary>
    [Serializable]
    public class TypedExpressionClosure : ClosureAtom
    {
        /// <summary>
        /// Picks WinnerType from TypeExpQuestion over both operands and coerces each side to it
        /// with ForceType. It then applies PercentLessEqual to the coerced left and right, in that
        /// order.
        /// </summary>
        public Flowable BuildCompoundRule(Environment env, Globals globals) { env.defineVariable(KnownSymbols.WinnerType,env.lookupVariable(KnownSymbols.TypeExpQuestion).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.PercentLessEqual).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.WinnerType).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals); }

        /// <summary>
        /// Matches exactly one argument and binds nothing; the returned empty frame only signals
        /// success.
        /// </summary>
        public Flowable MatchSymbolArgument(Compound exp, Environment env, Globals globals)
        {
            Frame b = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // Accepts either CSharp itself or a typed expression whose inner expression equals
                // CSharp; any other single argument gives the empty stream.
                if (!exp.car.equalp(KnownSymbols.CSharp))
                    if (!exp.car.typedExpressionp() || !exp.car.getExpression().equalp(KnownSymbols.CSharp)) return KStream.theEmptyStream;
                return b;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Casts Self with CastRelationalOperator into Casted, then tests Casted with NullQuestion.
        /// The result selects ifmethod label 792, which builds a new result, or 791, which returns
        /// Casted.
        /// </summary>
        public Flowable ExpandTypedExpression(Environment env, Globals globals)
        {
            env.defineVariable(KnownSymbols.Casted, env.lookupVariable(KnownSymbols.CastRelationalOperator).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.Casted).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(792, 791, this, env, globals));
        }

        /// <summary>
        /// Converts RightSide into Tipo2 within scope Sco, then runs Joint on Tipo1 with Tipo2 as
        /// argument. Tipo1 must already be defined, which ApplyTypeCheck does first.
        /// </summary>
        public Flowable ExecuteTypeCheck(Environment env, Globals globals) { env.defineVariable(KnownSymbols.Tipo2, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions(); return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.Joint, env.lookupVariable(KnownSymbols.Tipo1)).apply(env.lookupVariable(KnownSymbols.Tipo2).crossCons(Compound.nil), null, globals); }

        /// <summary>
        /// Matches one argument that AMHelper.isType accepts as a Scope and binds it to Sco; any
        /// other input gives the empty stream.
        /// </summary>
        public Flowable MatchTypeArgument(Compound exp, Environment env, Globals globals)
        {
            Frame b = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(KnownSymbols.Scope, exp.car, env, globals))
                    b = b.addBinding(new Binding(KnownSymbols.Sco, exp.car));
                else return KStream.theEmptyStream;
                return b;
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Sets MyType to ColonBoolean(), converts LeftSide into Tipo1 in scope Sco, and forces
        /// ExecuteTypeCheck for its effect. It returns MyType rather than the Joint result.
        /// </summary>
        public Flowable ApplyTypeCheck(Environment env, Globals globals)
            {
            env.setVariable(KnownSymbols.MyType, env.lookupVariable(KnownSymbols.ColonBoolean).apply(Compound.nil, null, globals)).forceAllSolutions();
            env.defineVariable(KnownSymbols.Tipo1, env.lookupVariable(KnownSymbols.TotypeStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            ExecuteTypeCheck(env, globals).forceAllSolutions();
            return env.lookupVariable(KnownSymbols.MyType);
        }

        int closureid = 0;

        public TypedExpressionClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }



        /// <summary>
        /// Same dispatch and no-match handling as RuleClosure9.apply, but both rules take their
        /// frames from a matcher.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable h = null;
            Flowable b = null;

            switch (closureid)
            {
                case 1:
                    b = MatchSymbolArgument(args, env, globals);
                    if (b != KStream.theEmptyStream)
                        h = ExpandTypedExpression(env.adjoin((Frame)b.getHead()), globals);
                    break;
                case 0:
                    b = MatchTypeArgument(args, env, globals);
                    if (b != KStream.theEmptyStream)
                        h = ApplyTypeCheck(env.adjoin((Frame)b.getHead()), globals);
                    break;
            }
            // With no match, CallXOperator gives the empty stream, another symbol is returned
            // unchanged, and anything else raises OutOfTheLanguageException.
            if (b == KStream.theEmptyStream)
                if (exp == KnownSymbols.CallXOperator)
                    h = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    h = exp;
                else throw new OutOfTheLanguageException(exp);
            return h;
        }

        /// <summary>
        /// Branch bodies reached through ifinternalfunction: 791 and 792 from
        /// ExpandTypedExpression, and the others from the chain built under 792.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable h = null;
            switch ((int)label)
            {
                case 788:
                    h = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
                    break;
                case 787:
                    h = Globals.FALSE;
                    break;
                case 791:
                    h = env.lookupVariable(KnownSymbols.Casted);
                    break;
                case 790:
                    h = env.lookupVariable(KnownSymbols.PercentOr).apply(env.lookupVariable(KnownSymbols.PercentBang).apply(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).
                    crossCons(env.lookupVariable(KnownSymbols.Arrow).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
                    break;
                case 789:
                    h = BuildCompoundRule(env, globals);
                    break;
                case 792:
                    // Tests whether LeftSide's type equals DollarBoolean(). That result selects
                    // 788, which runs the same test on RightSide, or 787, which gives FALSE. The
                    // combined outcome then selects 790, which applies PercentOr to PercentBang of
                    // the left Arrow and the right Arrow, or 789, which runs BuildCompoundRule.
                    h = env.lookupVariable(KnownSymbols.EqualQuestion).apply(env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(KnownSymbols.DollarBoolean).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).
                        flatmap(new ifinternalfunction(788, 787, this, env, globals)).flatmap(new ifinternalfunction(790, 789, this, env, globals));
                    break;
            }
            return h;
        }

    }

}
