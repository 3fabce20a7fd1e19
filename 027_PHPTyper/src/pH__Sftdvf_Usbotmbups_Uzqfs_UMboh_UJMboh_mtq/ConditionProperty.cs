/*
 * Matches an expression when it reduces to a non-FALSE constant, and registers itself in the
 * environment under the tliteral symbol. smatch binds the expression to x in a fresh frame, and
 * FilterMatch adjoins that frame and starts a chain of continuations: the number?, string? and
 * boolean? predicates are applied to x in turn. Each step passes the first non-FALSE value
 * straight back and otherwise moves on to the next predicate, ending at ReduceConstant, which
 * returns FALSE. A symbolic value at any step throws UnknownErrorException. FilterMatch returns
 * the binding frame as the match when the final value is not FALSE, and the empty stream
 * otherwise.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_UMboh_UJMboh_mtq
{
    [System.Serializable]
    public class ConditionProperty : Property
    {
        #region Semantics: non-terminal functions

        #region Rule 0
        /// <summary>
        /// matchresult is the frame from BindExpression. A single result is tested here directly. A
        /// multi-valued result is filtered per value through call label 3, which keeps the frame
        /// for each non-FALSE value. Example: if number? yields FALSE and string? yields a
        /// non-FALSE value, that value comes back and the frame is returned as the match.
        /// </summary>
        public Flowable FilterMatch(Flowable matchresult, Environment env, Globals globals)
        {
            if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
            else
            {
                Flowable maybe = null;
                maybe = ReduceNumberTest(env.adjoin((Frame)matchresult), globals);

                if (maybe == KStream.theEmptyStream)
                    maybe = KStream.theEmptyStream;
                else
                    if (maybe.isSingletonStream())
                        if (maybe != Globals.FALSE)
                            maybe = matchresult;
                        else
                            maybe = KStream.theEmptyStream;
                    else
                        maybe = maybe.flatmap(new GenericInternalFunction(this, 3, matchresult));
                return maybe;
            }
        }

        public Flowable ReduceNumberTest(Environment env,
                       Globals globals)
        {
            Flowable maybe;

            maybe = env.lookupVariable(TranslationSymbols.NumberPredicateSymbol).apply(
                env.lookupVariable(TranslationSymbols.VariableSymbol).crossCons(Compound.nil),
                null,
                globals);
            // Label 2 continues with ReduceStringTest; env and globals travel as the
            // continuation's state so call can pass them on.
            return maybe.flatmap(new GenericInternalFunction(this, 2, env, globals));
        }

        public Flowable BindExpression(Sexp exp, Frame cframe,
                       Environment env,
                       Globals globals)
        {
            // Binds the candidate expression to the variable x, which each predicate is applied
            // to.
            cframe = cframe.addBinding((new Binding(TranslationSymbols.VariableSymbol, (Flowable)exp)));
            return cframe;
        }

        public Flowable ReduceStringTest(Sexp arg,
                       Environment env,
                       Globals globals)
        {
            // A result that is still symbolic cannot be judged as true or false, so the chain
            // stops with an exception rather than guessing.
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg != Globals.FALSE)
                return arg;
            else
                return env.lookupVariable(TranslationSymbols.StringPredicateSymbol).apply(
                        env.lookupVariable(TranslationSymbols.VariableSymbol).crossCons(Compound.nil),
                        null,
                        globals).flatmap(new GenericInternalFunction(this, 1, env, globals));
        }

        public Flowable ReduceBooleanTest(Sexp arg,
                        Environment env,
                        Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg != Globals.FALSE)
                return arg;
            else
            {
                return env.lookupVariable(TranslationSymbols.BooleanPredicateSymbol).apply(
                        env.lookupVariable(TranslationSymbols.VariableSymbol).crossCons(Compound.nil),
                        null,
                        globals).flatmap(new GenericInternalFunction(this, 0, env, globals));
            }
        }
        /// <summary>
        /// Last step of the chain: once the earlier predicates have all given FALSE, a non-symbolic
        /// value is returned as it stands.
        /// </summary>
        public Flowable ReduceConstant(Sexp arg,
                        Environment env,
                        Globals globals)
        {
            if (arg.symbolicP())
                throw new UnknownErrorException("Condition not reducible to constant");
            else if (arg != Globals.FALSE)
                return arg;
            else
                return Globals.FALSE;
        }
        /// <summary>
        /// Labels 0 to 2 carry (env, globals) in state and step the predicate chain backwards from
        /// ReduceConstant to ReduceStringTest. Label 3 carries the frame being matched in state[0].
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    result = ReduceConstant(arg, (Environment)state[0], (Globals)state[1]);
                    break;
                case 1:
                    result = ReduceBooleanTest(arg, (Environment)state[0], (Globals)state[1]);
                    break;
                case 2:
                    result = ReduceStringTest(arg, (Environment)state[0], (Globals)state[1]);
                    break;
                case 3:
                    if (arg != Globals.FALSE)
                        result = (Flowable)state[0];
                    else
                        return KStream.theEmptyStream;
                    break;
            }
            return result;
        }
        #endregion
        #endregion

        #region Constructors
        //Given the meta-environment it knows how to hook itself
        public ConditionProperty(Environment e, Globals g)
        {
            // The env and globals given here are kept as fields, while smatch receives its own env
            // and globals with each call.
            env = e;
            globals = g;
            type = TranslationSymbols.TLiteralSymbol;
            // Constructing the object is enough to register it: it becomes the value of tliteral
            // in the given environment.
            env.defineVariable(type, this);
        }
        #endregion

        #region Match Methods

        /// <summary>
        /// Each call starts from an empty frame, so bindings from earlier matches never carry over.
        /// </summary>
        public override Flowable smatch(Sexp exp, Environment env, Globals globals)
        {
            Flowable result = null;
            Frame f = PairFrame.nil;

            result = FilterMatch(BindExpression(exp, f, env, globals), env, globals);

            return result;
        }

        #endregion
    }//class ConditionProperty
}
