/*
 * Implements a closure whose apply runs one of four behaviours, chosen by the id given at
 * construction; each first binds the argument list by arity and then acts on the extended
 * environment. Ids 3 and 2 take one argument and store it in TyperTemporaryScope or
 * TyperProjectScope. Id 1 takes one type form and returns the value of the next keyword in the
 * chain ByteKeyword, IntegerKeyword, LongKeyword, CurrencyKeyword, SingleKeyword, DoubleKeyword,
 * ending at DoubleKeyword. Id 0 takes two type forms: if both are nullary StringKeyword forms it
 * keeps one by comparing their Strength, and otherwise it hands the pair to
 * TyperHighestNumericType2. Every matcher returns a Frame on success or KStream.theEmptyStream on
 * failure, and callers test by reference for that empty stream before adjoining the frame.
 * Continuations run through flatmap and re-enter the class by integer label through call and
 * ifmethod.
 */
namespace PHPTyper.Closures5 {
    /// <summary>
    /// Serializable lets .NET serialization include instances of this closure, with their
    /// closureid.
    /// </summary>
    [global::System.Serializable()]
    public class LetFormClosure : global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        /// <summary>
        /// Continuation target for the ifinternalfunction built in RewriteLetExpression with labels
        /// 42 and 41, which calls back here with one of them: label 42 yields the current value of
        /// Type1 and label 41 the value of Type2. Both are read from the env captured when the
        /// continuation was built, which already holds the Type1/Type2 frame that BindTwoOperands
        /// made.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable return_ = null;
            switch (label) {
                case 41:
                {
                    return_ = env.lookupVariable(TyperSymbols.Type2);
                    break;
                }
                case 42:
                {
                    return_ = env.lookupVariable(TyperSymbols.Type1);
                    break;
                }
            }
            // Any label other than 41 or 42 leaves return_ null, and the caller gets null.
            return return_;
        }
        /// <summary>
        /// Arity check for closure id 3. It succeeds only when args holds exactly one element, and
        /// then returns a one-binding frame that maps ValSymbol to that element. apply adjoins this
        /// frame and calls StoreBoundArgument. The element is cast to Flowable as it stands, so an
        /// element of another type fails the cast.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Start from the empty frame; addBinding returns the extended frame, which is why
            // cframe is reassigned.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // exp != nil together with exp.cdr == nil means a list of length one, both tested by
            // reference against the shared Compound.nil; for (a) the test passes, while () or (a
            // b) fails it.
            if (((object) (exp) != (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ValSymbol, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                return cframe;
            } // end of if--then.
            // The empty stream is the failure signal; apply compares against it by reference and
            // then takes its fallback path.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Writes the argument that BindSingleArgument bound into the TyperTemporaryScope variable
        /// and returns whatever setVariable returns. env must already contain the ValSymbol frame,
        /// which is why apply adjoins the frame before calling this.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreBoundArgument(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.setVariable(TyperSymbols.TyperTemporaryScope, env.lookupVariable(TyperSymbols.ValSymbol));
        }
        /// <summary>
        /// Same one-element arity test and ValSymbol binding as BindSingleArgument, used for
        /// closure id 2; only the follow-up step, StoreSingleOperand, differs.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleOperand(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((object) (exp) != (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.ValSymbol, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Counterpart of StoreBoundArgument for id 2: copies ValSymbol's value into
        /// TyperProjectScope instead of TyperTemporaryScope.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreSingleOperand(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return env.setVariable(TyperSymbols.TyperProjectScope, env.lookupVariable(TyperSymbols.ValSymbol));
        }
        /// <summary>
        /// Arity check for closure id 1: a single argument is bound under TypeSymbol, the name
        /// DispatchExpression reads back, and any other count gives the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleExpression(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((object) (exp) != (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.TypeSymbol, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Forwarding step between apply and DispatchExpression; the env it receives already holds
        /// the TypeSymbol frame.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateExpression(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return DispatchExpression(env, globals);
        }
        /// <summary>
        /// Maps the type form bound to TypeSymbol to the next keyword in a fixed chain, and returns
        /// that keyword's value applied to no arguments. Each matcher accepts only a nullary form
        /// headed by its own keyword. A form headed by ByteKeyword fires the first arm and the
        /// result comes from IntegerKeyword. A form headed by DoubleKeyword, or anything unmatched
        /// such as a keyword form with arguments, ends at DoubleKeyword.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchExpression(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // getHead takes the first element of the looked-up value, so only that first form is
            // dispatched on.
            global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(TyperSymbols.TypeSymbol).getHead();
            // Every branch below returns, so the loop body runs once; the loop only holds the
            // chain of alternatives.
            while (true) {
                // Each matcher starts from the empty frame; the nullary forms bind nothing, so a
                // successful match hands back this same empty frame.
                global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                // First arm: a nullary ByteKeyword form maps to IntegerKeyword. The assignment
                // inside the condition keeps the matched frame in result for the adjoin on the
                // next line.
                if ((object) (result = MatchFirstForm(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // The keyword's value is applied with an empty argument list and a null
                    // expression, and its result is returned directly as the dispatch result.
                    return env.lookupVariable(TyperSymbols.IntegerKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of if--then
                else if ((object) (result = MatchSixthForm(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // A nullary IntegerKeyword form maps to LongKeyword.
                    return env.lookupVariable(TyperSymbols.LongKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of if--then.
                else if ((object) (result = MatchFifthForm(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // A nullary LongKeyword form maps to CurrencyKeyword.
                    return env.lookupVariable(TyperSymbols.CurrencyKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of if--then.
                else if ((object) (result = MatchFourthForm(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // A nullary CurrencyKeyword form maps to SingleKeyword.
                    return env.lookupVariable(TyperSymbols.SingleKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of if--then.
                else if ((object) (result = MatchThirdForm(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // A nullary SingleKeyword form maps to DoubleKeyword.
                    return env.lookupVariable(TyperSymbols.DoubleKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of if--then.
                else if ((object) (result = MatchSecondForm(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // A nullary DoubleKeyword form stays at DoubleKeyword, the end of the chain.
                    return env.lookupVariable(TyperSymbols.DoubleKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of if--then.
                else {
                    // No arm matched, for example a form headed by another symbol or a keyword
                    // form with arguments such as (ByteKeyword x); the result still comes from
                    // DoubleKeyword, after the head of PairFrame.nil is adjoined in place of a
                    // match frame.
                    result = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    return env.lookupVariable(TyperSymbols.DoubleKeyword).apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals);
                } // end of else--then.
            }
        }
        /// <summary>
        /// Recognises a form headed by DoubleKeyword. wfeFunctorCheckExpression returns non-null on
        /// a match, and the list after the functor goes to CollectSecondFormRest, which requires it
        /// to be empty.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DoubleKeyword)) != null) {
                return (CollectSecondFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Accepts only an empty argument list and returns the frame unchanged; any leftover
        /// argument makes the whole match fail with the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSecondFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Same functor test as MatchSecondForm, for SingleKeyword; the rest is checked by
        /// CollectThirdFormRest.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.SingleKeyword)) != null) {
                return (CollectThirdFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Nullary check for the SingleKeyword form: an empty rest returns cframe untouched, and
        /// anything else returns the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectThirdFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Functor test for CurrencyKeyword, followed by the nullary check in
        /// CollectFourthFormRest.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFourthForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.CurrencyKeyword)) != null) {
                return (CollectFourthFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Nullary check for the CurrencyKeyword form: an empty rest passes, and any argument fails
        /// the match.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectFourthFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Functor test for LongKeyword, followed by the nullary check in CollectFifthFormRest.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFifthForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.LongKeyword)) != null) {
                return (CollectFifthFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Nullary check for the LongKeyword form: an empty rest passes, and any argument fails the
        /// match.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectFifthFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Functor test for IntegerKeyword, followed by the nullary check in CollectSixthFormRest.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSixthForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.IntegerKeyword)) != null) {
                return (CollectSixthFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Nullary check for the IntegerKeyword form: an empty rest passes, and any argument fails
        /// the match.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSixthFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Functor test for ByteKeyword, the first arm DispatchExpression tries; the rest must be
        /// empty, which CollectFirstFormRest checks.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ByteKeyword)) != null) {
                return (CollectFirstFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Nullary check for the ByteKeyword form: an empty rest passes, and any argument fails the
        /// match.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectFirstFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Arity check for closure id 0: exactly two arguments are bound in order, the first to
        /// Type1 and the second to Type2. For args (a b) the frame holds Type1=a and Type2=b, while
        /// one or three arguments give the empty stream. Length is called on exp directly, so exp
        /// must not be null.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoOperands(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if ((exp.Length()) == (2)) {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Type1, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                // Step to the second cell so that its car becomes Type2.
                exp = exp.cdr;
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.Type2, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                exp = exp.cdr;
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Forwarding step for id 0; env carries the Type1/Type2 frame.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable RewriteWithBindings(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            return RewriteLetExpression(env, globals);
        }
        /// <summary>
        /// Reduces the two bound types to one result. It first builds a pair by applying EPair to
        /// Type1 and Type2, then matches that pair. If both members are nullary StringKeyword
        /// forms, their Strength values are compared and one of the original types is returned. Any
        /// other two-member EPair form goes to TyperHighestNumericType2, and anything else gives
        /// Globals.FALSE. The StringKeyword arm must be tried first, because MatchLetAlternative
        /// accepts every two-member EPair form and would otherwise take that case too.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable RewriteLetExpression(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            // Type1 and Type2 are consed into a two-element list in that order; the head of
            // EPair's result is the form both arms match against.
            global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (env.lookupVariable(TyperSymbols.EPair).apply(env.lookupVariable(TyperSymbols.Type1).crossCons(env.lookupVariable(TyperSymbols.Type2).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals))).getHead();
            while (true) {
                global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
                // Succeeds only for a form headed by EPair whose two members are both nullary
                // StringKeyword forms; this arm binds no new variables.
                if ((object) (result = MatchLetFunctor(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // the_sexecuting is applied with Strength to each of Type1 and Type2, and
                    // GreaterOrEqual compares the two results. flatmap feeds that comparison to an
                    // ifinternalfunction built with labels 42 and 41, which calls back into
                    // ifmethod, so the answer is Type1 (label 42) or Type2 (label 41). The current
                    // env is passed so that those lookups see the Type1/Type2 frame.
                    return env.lookupVariable(TyperSymbols.GreaterOrEqual).apply(global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Strength, env.lookupVariable(TyperSymbols.Type1)).crossCons(global::Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.Strength, env.lookupVariable(TyperSymbols.Type2)).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.ifinternalfunction(42, 41, this, env, globals));
                } // end of if--then
                else if ((object) (result = MatchLetAlternative(exp, cframe, env, globals)) != (object) (global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    // Adjoin the NewType1/NewType2 frame made by BindLetPair so the next line can
                    // look both names up.
                    env = env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead())));
                    // The two pair members go to TyperHighestNumericType2 in order, NewType1 then
                    // NewType2, and its result is returned as is.
                    return env.lookupVariable(TyperSymbols.TyperHighestNumericType2).apply(env.lookupVariable(TyperSymbols.NewType1).crossCons(env.lookupVariable(TyperSymbols.NewType2).crossCons(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
                } // end of if--then.
                else {
                    // Neither arm matched, for example when EPair produced a form with another
                    // head or with other than two members; FALSE is returned here, not the empty
                    // stream.
                    return global::Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
                } // end of else--then.
            }
        }
        /// <summary>
        /// General pair matcher: any form headed by EPair is passed on to BindLetPair, which checks
        /// the member count.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetAlternative(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null) {
                return (BindLetPair((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Binds the pair members to NewType1 and NewType2 when there are exactly two; for (x y)
        /// that gives NewType1=x and NewType2=y, and any other count yields the empty stream. exp
        /// must be non-null, since Length is called on it.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLetPair(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp.Length()) == (2)) {
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.NewType1, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                exp = exp.cdr;
                cframe = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(TyperSymbols.NewType2, ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (exp.car))));
                exp = exp.cdr;
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Stricter pair matcher, tried first: after the EPair functor check, ChainRemainingForms
        /// requires both members to be nullary StringKeyword forms.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLetFunctor(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EPair)) != null) {
                return (ChainRemainingForms((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// Matches the pair members left to right. The first member must pass MatchHeadForm, and
        /// each frame it yields is handed through flatmap to a GenericInternalFunction with label
        /// 0. That function re-enters this class through call and checks the remaining members with
        /// MatchSingleOperand. An empty member list fails at once.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable ChainRemainingForms(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) != (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                // The state array holds exp.cdr, env and globals in that order, matching the casts
                // in call's label 0 case; the element MatchHeadForm produces arrives there as arg
                // and is used as the frame.
                return ((global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable) (MatchHeadForm(exp.car, cframe, env, globals))).flatmap(new global::Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Second step of the pair match: the rest must be exactly one member, and that member must
        /// itself be a nullary StringKeyword form. For a pair with three members the rest has two,
        /// and the match fails.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleOperand(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if (((object) (exp) != (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object) (exp.cdr) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                return MatchSingleOperandForm(exp.car, cframe, env, globals);
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Checks that a form is headed by StringKeyword, and then, through
        /// CollectSingleOperandRest, that it has no arguments.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleOperandForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.StringKeyword)) != null) {
                return (CollectSingleOperandRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// An empty argument list passes and returns the frame unchanged; a form such as
        /// (StringKeyword x) fails.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectSingleOperandRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Same nullary StringKeyword test as MatchSingleOperandForm, applied to the first pair
        /// member.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((exp = global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.StringKeyword)) != null) {
                return (CollectHeadFormRest((((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp))).cdr, cframe, env, globals));
            } // end of if--then.
            else {
                return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            } // end of else--then.
        }
        /// <summary>
        /// An empty rest passes the head member with the frame unchanged; any argument fails it.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectHeadFormRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            if ((object) (exp) == (object) (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
                return cframe;
            } // end of if--then.
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Entry point for GenericInternalFunction continuations. Label 0 resumes the pair match
        /// from ChainRemainingForms, unpacking state as the remaining members, env and globals and
        /// treating arg as the current frame. Any other label returns null.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable return_ = null;
            switch (label) {
                case 0:
                {
                    // These casts must agree with the array built in ChainRemainingForms;
                    // reordering either side breaks the other.
                    return_ = MatchSingleOperand(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (state[0])), ((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (arg)), ((global::Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[1])), ((global::Zenletia.Kablok.Runtime.evaluator.Globals) (state[2])));
                }
                break;
            }
            return return_;
        }
        /// <summary>
        /// Selects which of apply's four behaviours this instance runs; the constructor sets it
        /// from cid.
        /// </summary>
        int closureid = 0;
        /// <summary>
        /// cid is stored as closureid to select what apply does; env is passed to the ClosureAtom
        /// base.
        /// </summary>
        public LetFormClosure(int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
                base(env) {
            closureid = cid;
        }
        /// <summary>
        /// Runs the behaviour chosen by closureid. Each case first binds args by arity and, on
        /// success, adjoins the resulting frame to env and returns the result of the follow-up
        /// step. If binding fails, the fallback below decides the result from exp.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (closureid) {
                // Id 3: one argument, stored in TyperTemporaryScope.
                case 3:
                {
                    result = BindSingleArgument(args, env, globals);
                    // Reference comparison with the shared empty stream; only a real frame reaches
                    // the adjoin.
                    if (result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        return StoreBoundArgument(env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead()))), globals);
                    } // end of if--then.
                    break;
                }
                // Id 2: one argument, stored in TyperProjectScope.
                case 2:
                {
                    result = BindSingleOperand(args, env, globals);
                    if (result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        return StoreSingleOperand(env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead()))), globals);
                    } // end of if--then.
                    break;
                }
                // Id 1: one type form, mapped along the keyword chain by DispatchExpression.
                case 1:
                {
                    result = BindSingleExpression(args, env, globals);
                    if (result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        return EvaluateExpression(env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead()))), globals);
                    } // end of if--then.
                    break;
                }
                // Id 0: two type forms, reduced to one by RewriteLetExpression.
                case 0:
                {
                    result = BindTwoOperands(args, env, globals);
                    if (result != global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                        return RewriteWithBindings(env.adjoin(((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame) (result.getHead()))), globals);
                    } // end of if--then.
                    break;
                }
            }
            // Reached after an arity mismatch, for example id 0 called with one argument. If exp
            // is CallXOperator the result is the empty stream, any other SymbolAtom is returned as
            // is, and every other expression raises OutOfTheLanguageException.
            if (result == global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // CallXOperator is compared by reference, so only that exact symbol object takes
                // this branch.
                if ((object) (exp) == (object) (TyperSymbols.CallXOperator)) {
                    return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                } // end of if--then
                else if (exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) {
                    return exp;
                } // end of if--then.
                else {
                    // The offending expression is carried in the exception.
                    throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                } // end of else--then.
            } // end of if--then.
            // Every successful case returns earlier and every failed one returns or throws above,
            // so this line is reached only when closureid is not 0 to 3, with result still null.
            return result;
        }
    }
}
