/*
 * Four-way closures whose constructor id picks which body apply runs. The chosen body first
 * matches the argument list against a fixed pattern (the empty list, or exactly one element,
 * sometimes type-checked) and builds a frame of bindings. It then runs the body in the captured
 * environment extended by that frame. When the pattern fails, apply falls back on exp instead of
 * running a body. IfClosure also chains later steps through flatmap continuations, which re-enter
 * it by label through ifmethod and call.
 */
using System;
using Zenletia.Kablok;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.builtins;
using Zenletia.Kablok.Runtime.builtins.atoms;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures8 {
    [Serializable]
    public class IfClosure: ClosureAtom
    {
        /// <summary>
        /// Continuation dispatch for the labels 453 to 456, which EvaluateTest hands in pairs to
        /// ifinternalfunction. Any other label leaves result null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 455:
                    // Calls the closure stored under z18025 with an empty argument list.
                    result = env.lookupVariable(SymbolTable2.z18025).apply(Compound.nil, null, globals);
                    break;
                case 456:
                    result = MUtils.the_sexecuting(SymbolTable2.m8302, env.lookupVariable(SymbolTable2.m8210));
                    break;
                case 453:
                    result = Globals.TRUE;
                    break;
                case 454:
                    // Copies the current value of z18349, bound by BindTypedArgument, into z18213
                    // through setVariable.
                    result = env.setVariable(SymbolTable2.z18213, env.lookupVariable(SymbolTable2.z18349));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Matches a one-element argument list whose element passes the m8030 type test, and binds
        /// that element to z18349. For example, (x) with x of that type yields a frame with z18349
        /// = x, while () or (x y) yield the empty stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                // A failed type test also yields the empty stream, so apply treats it the same as
                // a wrong argument count.
                if (AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals))
                    f = f.addBinding(new Binding(SymbolTable2.z18349, (Flowable)exp.car));
                else return KStream.theEmptyStream;
                return f;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ExpandCondition(Environment env, Globals globals)
        {
            return EvaluateTest(env, globals);
        }

        public Flowable EvaluateTest(Environment env, Globals globals)
        {
            // forceAllSolutions drives this flatmap to completion now, so any environment changes
            // it makes happen before the next statement reads the environment. The stream itself
            // is discarded.
            env.lookupVariable(SymbolTable2.z18219).flatmap(new ifinternalfunction(454, 453, this, env, globals)).forceAllSolutions();
            // Runs the z18303 member of the m8210 object with the one-element list (z18349 value),
            // flatmaps each result through labels 456/455, and stores that stream in z18299. The
            // crossCons chains build lists, so a.crossCons(nil) is (a).
            return env.setVariable(SymbolTable2.z18299, MUtils.the_sexecuting(SymbolTable2.z18303, env.lookupVariable(SymbolTable2.m8210)).apply(env.lookupVariable(SymbolTable2.z18349).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(456, 455, this, env, globals)));
        }

        public Flowable PrepareSequence(Environment env, Globals globals)
        {
            env.defineVariable(SymbolTable2.m8340, env.lookupVariable(SymbolTable2.z18341).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(MUtils.the_sexecuting(SymbolTable2.z18031, env.lookupVariable(SymbolTable2.m8210)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            // Replaces m8300 with m8342 applied to (m8340, old m8300). The old value is read
            // before setVariable overwrites it.
            env.setVariable(SymbolTable2.m8300, env.lookupVariable(SymbolTable2.m8342).apply(env.lookupVariable(SymbolTable2.m8340).crossCons(env.lookupVariable(SymbolTable2.m8300).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
            // Calls the z18055 member of m8340 only for its effect, with the result of the
            // zero-argument m8052 call as its single argument.
            MUtils.the_sexecuting(SymbolTable2.z18055, env.lookupVariable(SymbolTable2.m8340)).apply(env.lookupVariable(SymbolTable2.m8052).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
            return env.lookupVariable(SymbolTable2.m8340);
        }

        public Flowable ApplyPredicate(Environment env, Globals globals)
        {
            // Applies z18093 to the two-element list (ClassSlash, result of the zero-argument
            // z17957 call on the z18207 object).
            return env.lookupVariable(SymbolTable2.z18093).apply(Literals.ClassSlash.crossCons(MUtils.the_sexecuting(SymbolTable2.z17957, env.lookupVariable(SymbolTable2.z18207)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Same one-element, type-checked match as BindTypedArgument, but it tests m8334 and binds
        /// the element to z18109.
        /// </summary>
        public Flowable BindTypedCondition(Compound exp, Environment env, Globals globals)
        {
            Frame f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(SymbolTable2.m8334, exp.car, env, globals))
                    f = f.addBinding(new Binding(SymbolTable2.z18109, (Flowable)exp.car));
                else return KStream.theEmptyStream;
                return f;
            }
            return KStream.theEmptyStream;
        }

        public Flowable ResolveBranch(Environment env, Globals globals)
        {
            // Applies m8330 to (z17997 value, z18109 value) and passes each result to call with
            // label 1, which is ReduceWhenFalse. The env and globals pair is packed as state[0]
            // and state[1].
            return env.lookupVariable(SymbolTable2.m8330).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 1, new object[] { env, globals }));
        }

        /// <summary>
        /// A symbolic result cannot be decided, so it throws. Globals.FALSE triggers a second
        /// computation whose results go through label 0 (ReduceConstant). Any other constant is
        /// returned as it is.
        /// </summary>
        public Flowable ReduceWhenFalse(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");

            // Reference comparison, so only the Globals.FALSE instance takes this branch.
            if (arg == Globals.FALSE)
            {
                // Calls the z17943 member of the z18207 object with one argument, the z18207
                // member of the z18109 object.
                return MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.z18207)).apply(MUtils.the_sexecuting(SymbolTable2.z18207, env.lookupVariable(SymbolTable2.z18109)).crossCons(Compound.nil), null, globals).flatmap(new GenericInternalFunction(this, 0, new object[] { env, globals }));
            }
            else return arg;
        }

        /// <summary>
        /// After the symbolic check this returns arg in both branches, because the FALSE test
        /// returns that same instance.
        /// </summary>
        public Flowable ReduceConstant(Sexp arg, Environment env, Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");

            if (arg == Globals.FALSE)
                return Globals.FALSE;
            return arg;
        }

        /// <summary>
        /// Continuation entry used by GenericInternalFunction. Label 0 goes to ReduceConstant and
        /// label 1 to ReduceWhenFalse, and state must be the {env, globals} array built in
        /// ResolveBranch or ReduceWhenFalse. Other labels return null.
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    result = ReduceConstant(arg,(Environment)state[0],(Globals)state[1]);
                    break;
                case 1:
                    result = ReduceWhenFalse(arg,(Environment)state[0],(Globals)state[1]);
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Chooses the body that apply runs; it is set only by the constructor.
        /// </summary>
        int closureid = 0;

        /// <summary>
        /// Only env reaches the base class; globals is not kept, and apply receives it again on
        /// each call.
        /// </summary>
        public IfClosure(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// pairf holds the match result: a frame, or the empty stream for no match. For a closureid
        /// outside 0 to 3 neither pairf nor v is assigned, so null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable v = null;
            Flowable pairf = null;
            switch (closureid)
            {
                case 3:
                    pairf = BindTypedArgument(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = ExpandCondition(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
                case 2:
                    // A zero-argument body matches only the empty list, and it uses PairFrame.nil
                    // as the frame with no bindings.
                    if (args == Compound.nil)
                    {
                        pairf = PairFrame.nil;
                        v = PrepareSequence(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    }
                    else pairf = KStream.theEmptyStream;
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        pairf = PairFrame.nil;
                        v = ApplyPredicate(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    }
                    else pairf = KStream.theEmptyStream;
                    break;
                case 0:
                    pairf = BindTypedCondition(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = ResolveBranch(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
            }
            // On a failed match, exp decides the outcome. The m7956 symbol gives the empty stream,
            // meaning no solutions. Any other symbol is returned as the value. A non-symbol throws
            // OutOfTheLanguageException.
            if (pairf == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    v = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    v = exp;
                else throw new OutOfTheLanguageException(exp);
            return v;
        }

    }

    /// <summary>
    /// Same dispatch scheme as IfClosure, with four bodies chosen by closureid: 3 =
    /// ValidateType/FalseResult, 2 = EmptyFrame/FalseConstant, 1 = LookupDefault, 0 =
    /// BindValue/StoreValue.
    /// </summary>
    [Serializable]
    public class AssignClosure2: ClosureAtom
    {

        /// <summary>
        /// Accepts one element of the z17993 type but binds nothing, so the returned frame stays
        /// empty. For example, (x) of that type gives PairFrame.nil, and (x y) gives the empty
        /// stream.
        /// </summary>
        public Flowable ValidateType(Compound exp, Environment env, Globals globals)
        {
            var f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals))
                {
                }
                else return KStream.theEmptyStream;
                return f;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Ignores the adjoined environment and yields Globals.FALSE.
        /// </summary>
        public Flowable FalseResult(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }

        /// <summary>
        /// Any single element matches with no type test, and no binding is made. An empty or longer
        /// list fails.
        /// </summary>
        public Flowable EmptyFrame(Compound exp, Environment env, Globals globals)
        {
            var f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                return f;
            return KStream.theEmptyStream;
        }

        public Flowable FalseConstant(Environment env, Globals globals)
        {
            return Globals.FALSE;
        }

        public Flowable LookupDefault(Environment env, Globals globals)
        {
            // Reads z17997 from the captured environment; nothing from the matched frame is
            // involved.
            return env.lookupVariable(SymbolTable2.z17997);
        }

        /// <summary>
        /// Any single element matches without a type test and is bound to z18311 for StoreValue.
        /// </summary>
        public Flowable BindValue(Compound exp, Environment env, Globals globals)
        {
            Frame f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                f = f.addBinding(new Binding(SymbolTable2.z18311, (Flowable)exp.car));
                return f;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreValue(Environment env, Globals globals)
        {
            // Depends on the z18311 binding made by BindValue in the adjoined frame, and copies it
            // into m8308.
            return env.setVariable(SymbolTable2.m8308, env.lookupVariable(SymbolTable2.z18311));
        }

        int closureid = 0;

        /// <summary>
        /// As in IfClosure, only env is passed on to ClosureAtom.
        /// </summary>
        public AssignClosure2(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Same match-then-run flow as IfClosure.apply.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable v = null;
            Flowable pairf = null;
            switch (closureid)
            {
                case 3:
                    pairf = ValidateType(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = FalseResult(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
                case 2:
                    pairf = EmptyFrame(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = FalseConstant(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        pairf = PairFrame.nil;
                        v = LookupDefault(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    }
                    else pairf = KStream.theEmptyStream;
                    break;
                case 0:
                    pairf = BindValue(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = StoreValue(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
            }
            // Same failure fallback as IfClosure: the m7956 symbol gives the empty stream, any
            // other symbol is returned, and anything else throws.
            if (pairf == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    v = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    v = exp;
                else throw new OutOfTheLanguageException(exp);
            return v;
        }

    }

    /// <summary>
    /// Third closure family on the same scheme: 3 = LookupResult, 2 = BindName/StoreName, 1 =
    /// LookupEmpty, 0 = CheckIsType/FalseOutcome.
    /// </summary>
    [Serializable]
    public class LetClosure:ClosureAtom 
    {

        public Flowable LookupResult(Environment env, Globals globals)
        {
            // Returns whatever is stored under z18299, the same variable IfClosure.EvaluateTest
            // writes, when both resolve in one environment.
            return env.lookupVariable(SymbolTable2.z18299);
        }

        /// <summary>
        /// Any single element matches and is bound to m8066 for StoreName.
        /// </summary>
        public Flowable BindName(Compound exp, Environment env, Globals globals)
        {
            Frame f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                f = f.addBinding(new Binding(SymbolTable2.m8066, (Flowable)exp.car));
                return f;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreName(Environment env, Globals globals)
        {
            // Copies the m8066 binding from BindName into m8292.
            return env.setVariable(SymbolTable2.m8292, env.lookupVariable(SymbolTable2.m8066));
        }

        public Flowable LookupEmpty(Environment env, Globals globals)
        {
            return env.lookupVariable(SymbolTable2.z17997);
        }

        /// <summary>
        /// The else pairs with the inner if. A single element that passes the m8080 test gives an
        /// empty frame, and one that fails gives the empty stream. Any other list length reaches
        /// the final return.
        /// </summary>
        public Flowable CheckIsType(Compound exp, Environment env, Globals globals)
        {
            var f = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
                if (!AMHelper.isType(SymbolTable2.m8080, exp.car, env, globals))
                    return KStream.theEmptyStream;
                else return f;
            return KStream.theEmptyStream;
        }

        public Flowable FalseOutcome(Environment env, Globals globals)
        {
            // Constant result for case 0 once CheckIsType has matched; the frame holds no bindings
            // to use.
            return Globals.FALSE;
        }

        /// <summary>
        /// Fixed at construction and read only by apply.
        /// </summary>
        int closureid = 0;

        public LetClosure(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Same match-then-run flow as the other two apply methods.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable v = null;
            Flowable pairf = null;
            switch (closureid)
            {
                case 3:
                    if (args == Compound.nil)
                    {
                        pairf = PairFrame.nil;
                        v = LookupResult(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    }
                    else pairf = KStream.theEmptyStream;
                    break;
                case 2:
                    pairf = BindName(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = StoreName(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
                case 1:
                    if (args == Compound.nil)
                    {
                        pairf = PairFrame.nil;
                        v = LookupEmpty(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    }
                    else pairf = KStream.theEmptyStream;
                    break;
                case 0:
                    pairf = CheckIsType(args as Compound, env, globals);
                    if (pairf != KStream.theEmptyStream)
                        v = FalseOutcome(
                            env.adjoin(pairf.getHead() as Frame), globals);
                    break;
            }
            // The fallback matches the other classes, so a no-match result is the same whichever
            // closure family was called.
            if (pairf == KStream.theEmptyStream)
                if (exp == SymbolTable2.m7956)
                    v = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    v = exp;
                else throw new OutOfTheLanguageException(exp);
            return v;
        }

    }


}
