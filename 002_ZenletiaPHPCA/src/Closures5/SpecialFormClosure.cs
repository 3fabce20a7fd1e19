/*
 * Implements four closures picked by an integer id, and all of them share one apply entry point.
 * That entry point first binds the argument list into a frame, then evaluates a body in the
 * closure's environment extended by that frame. Bodies call procedures looked up by symbol and
 * pass their stream results through flatmap with an ifinternalfunction whose two labels name cases
 * of ifmethod. Id 0 turns a single value into a digit string by testing it against 15 down to 10.
 * Id 1 splits Number by quotient and remainder with 16, stopping at zero. Id 2 yields StringZero,
 * and id 3 guards on IntegerQuery before filling HexNumber.
 */
namespace Zenletia.PHPCA.Closures5
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.automation;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    [System.Serializable]
    public class SpecialFormClosure : ClosureAtom
    {
        /// <summary>
        /// Selects which binder and body apply runs; only the values 0 to 3 match a case there.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The globals argument is not stored; the closure keeps only the environment passed to the
        /// base class and the id.
        /// </summary>
        public SpecialFormClosure (int cid, Environment env, Globals globals)
            : base (env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Each case binds the arguments first and runs its body only when binding produced a
        /// frame. The body runs in this.env adjoined with that frame, so bound names such as Number
        /// or Remainder shadow outer ones only for this call.
        /// </summary>
        public override Flowable apply (Compound args, Flowable exp, Globals globals)
        {
            Flowable r = null;
            Flowable tres = null;

            // An id outside 0 to 3 matches no case, so neither tres nor r is assigned here.
            switch (this.closureid)
            {
                // One-argument form: binds Number and hands it to EvaluateFromArgument, which
                // branches on IntegerQuery.
                case 3:
                    tres = this.BindSingleArgument (args, this.env, globals);
                    if (tres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        r = EvaluateFromArgument (this.env.adjoin ((Frame)tres.getHead ()), globals);
                    }
                    break;

                // Accepts exactly one argument but binds nothing, since GetDefaultValue never
                // reads it.
                case 2:
                    tres = this.MatchSingleArgument (args, this.env, globals);
                    if (tres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        r = GetDefaultValue (this.env.adjoin ((Frame)tres.getHead ()), globals);
                    }
                    break;

                // Binds Number; the body recurses through CalcDecToHex until Number equals zero.
                case 1:
                    tres = this.BindSingleValue (args, this.env, globals);
                    if (tres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        r = ApplyFunctionToArgument (this.env.adjoin ((Frame)tres.getHead ()), globals);
                    }
                    break;

                // Binds the argument under Remainder, not Number, because ApplyInitialCall and the
                // digit tests in ifmethod read Remainder.
                case 0:
                    tres = this.BindFirstArgument (args, this.env, globals);
                    if (tres != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                    {
                        r = ApplyInitialCall (this.env.adjoin ((Frame)tres.getHead ()), globals);
                    }
                    break;
            }

            // A failed binding means the argument list was empty or had more than one element; the
            // result then depends on the call expression instead of the body.
            if (tres == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // For the CallXOperator expression the failure is passed on as an empty stream
                // rather than raised.
                if (exp == TranslatorSymbols.CallXOperator)
                {
                    r = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if (exp is SymbolAtom)
                {
                    r = exp;
                }
                else
                {
                    // Any other non-symbol expression is treated as outside the supported
                    // language.
                    throw new OutOfTheLanguageException (exp);
                }
            }
            return r;
        }

        /// <summary>
        /// Runs the branch selected by a label from an ifinternalfunction created in this class.
        /// Labels come in pairs: one of each pair gives the result for a match, and the other
        /// continues the test chain.
        /// </summary>
        public override Flowable ifmethod (int label, Environment env, Globals globals)
        {
            Flowable r = null;
            switch (label)
            {
                // Called with Compound.nil, so the looked-up procedure receives an empty argument
                // list.
                case 523:
                    r = env
                        .lookupVariable (TranslatorSymbols.DecimalToHexadecimal)
                        .apply (Compound.nil, null, globals);
                    break;

                // Taken from the IntegerQuery test in EvaluateFromArgument, alongside 523.
                case 524:
                    r = this.InitializeVariable (env, globals);
                    break;

                // Stops the recursion of id 1 when Number is zero: the empty string adds nothing
                // to the text built by the outer StringAppend calls.
                case 521:
                    r = AtomConstants.EmptyString;
                    break;

                // Builds (StringAppend (CalcDecToHex (Quotient Number 16)) (GetSymbolCalcDecToHex
                // (Remainder Number 16))). For Number 255 both inner calls receive the list (255
                // 16). The higher part is produced recursively before the lower digit is appended.
                case 522:
                    r = env
                        .lookupVariable (TranslatorSymbols.StringAppend)
                        .apply (env
                            .lookupVariable (TranslatorSymbols.CalcDecToHex)
                            .apply (env
                                .lookupVariable (TranslatorSymbols.Quotient)
                                .apply (env.lookupVariable (TranslatorSymbols.Number).crossCons (AtomConstants.SixteenInteger.crossCons (Compound.nil)), null, globals)
                                .crossCons (Compound.nil), null, globals)
                            .crossCons (env
                                .lookupVariable (TranslatorSymbols.GetSymbolCalcDecToHex)
                                .apply (env
                                    .lookupVariable (TranslatorSymbols.Remainder)
                                    .apply (env.lookupVariable (TranslatorSymbols.Number).crossCons (AtomConstants.SixteenInteger.crossCons (Compound.nil)), null, globals)
                                    .crossCons (Compound.nil), null, globals)
                                .crossCons (Compound.nil)), null, globals);
                    break;

                // Next step of the chain after the test against 15: compares Remainder with 14 and
                // continues with labels 518 and 517.
                case 519:
                    r = env
                        .lookupVariable (TranslatorSymbols.EqualQuery)
                        .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (AtomConstants.FourteenInteger.crossCons (Compound.nil)), null, globals)
                        .flatmap (new ifinternalfunction (518, 517, this, env, globals));
                    break;

                case 520:
                    r = AtomConstants.StringF;
                    break;

                // Compares Remainder with 13; labels 516 and 515 continue the chain.
                case 517:
                    r = env
                        .lookupVariable (TranslatorSymbols.EqualQuery)
                        .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (AtomConstants.ThirteenInteger.crossCons (Compound.nil)), null, globals)
                        .flatmap (new ifinternalfunction (516, 515, this, env, globals));
                    break;

                case 518:
                    r = AtomConstants.StringE;
                    break;

                case 515:
                    r = env
                        .lookupVariable (TranslatorSymbols.EqualQuery)
                        .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (AtomConstants.TwelveInteger.crossCons (Compound.nil)), null, globals)
                        .flatmap (new ifinternalfunction (514, 513, this, env, globals));
                    break;

                case 516:
                    r = AtomConstants.StringD;
                    break;

                // Compares Remainder with 11; labels 512 and 511 continue the chain.
                case 513:
                    r = env
                        .lookupVariable (TranslatorSymbols.EqualQuery)
                        .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (AtomConstants.ElevenInteger.crossCons (Compound.nil)), null, globals)
                        .flatmap (new ifinternalfunction (512, 511, this, env, globals));
                    break;

                case 514:
                    r = AtomConstants.StringC;
                    break;

                // Last equality test, against 10; labels 510 and 509 continue the chain.
                case 511:
                    r = env
                        .lookupVariable (TranslatorSymbols.EqualQuery)
                        .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (AtomConstants.TenInteger.crossCons (Compound.nil)), null, globals)
                        .flatmap (new ifinternalfunction (510, 509, this, env, globals));
                    break;

                case 512:
                    r = AtomConstants.StringB;
                    break;

                // Fallback once all equality tests from 15 down to 10 have been passed through:
                // converts Remainder with NumberToString.
                case 509:
                    r = env
                        .lookupVariable (TranslatorSymbols.NumberToString)
                        .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (Compound.nil), null, globals);
                    break;

                case 510:
                    r = AtomConstants.StringA;
                    break;
            }

            return r;
        }

        /// <summary>
        /// Defines HexNumber as StringZero in env, then overwrites it with CalcDecToHex applied to
        /// Number and returns what setVariable returns. The define's result is forced with
        /// forceAllSolutions before the set, so the variable exists when setVariable looks it up.
        /// </summary>
        public Flowable InitializeVariable (Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable (TranslatorSymbols.HexNumber, AtomConstants.StringZero))
                .forceAllSolutions ();
            return env.setVariable (TranslatorSymbols.HexNumber, env
                .lookupVariable (TranslatorSymbols.CalcDecToHex)
                .apply (env.lookupVariable (TranslatorSymbols.Number).crossCons (Compound.nil), null, globals));
        }

        /// <summary>
        /// Succeeds only for a list of exactly one element and returns a frame binding Number to
        /// it. The empty list and longer lists give theEmptyStream, which apply treats as a failed
        /// match.
        /// </summary>
        public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals)
        {
            Frame r = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                r = r.addBinding (new Binding (TranslatorSymbols.Number, exp.car));
                return r;
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Tests Number with IntegerQuery and flatmaps the outcome into label 524, which fills
        /// HexNumber, or label 523, which calls DecimalToHexadecimal with no arguments.
        /// </summary>
        public Flowable EvaluateFromArgument (Environment env, Globals globals)
        {
            return env
                .lookupVariable (TranslatorSymbols.IntegerQuery)
                .apply (env.lookupVariable (TranslatorSymbols.Number).crossCons (Compound.nil), null, globals)
                .flatmap (new ifinternalfunction (524, 523, this, env, globals));
        }

        /// <summary>
        /// Same single-element check and Number binding as BindSingleArgument, used by id 1.
        /// </summary>
        public Flowable BindSingleValue (Compound exp, Environment env, Globals globals)
        {
            Frame r = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                r = r.addBinding (new Binding (TranslatorSymbols.Number, exp.car));
                return r;
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Checks only the arity and returns the empty frame PairFrame.nil, so the lone argument
        /// stays unbound.
        /// </summary>
        public Flowable MatchSingleArgument (Compound exp, Environment env, Globals globals)
        {
            Frame r = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                return r;
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Ignores env entirely; the argument accepted by MatchSingleArgument has no effect on the
        /// result.
        /// </summary>
        public Flowable GetDefaultValue (Environment env, Globals globals)
        {
            return AtomConstants.StringZero;
        }

        /// <summary>
        /// Applies NotEqualOperator to (Number 0). The flatmap then picks label 522, which recurses
        /// on the quotient, or label 521, which gives the empty string.
        /// </summary>
        public Flowable ApplyFunctionToArgument (Environment env, Globals globals)
        {
            return env
                .lookupVariable (TranslatorSymbols.NotEqualOperator)
                .apply (env.lookupVariable (TranslatorSymbols.Number).crossCons (AtomConstants.ZeroInteger.crossCons (Compound.nil)), null, globals)
                .flatmap (new ifinternalfunction (522, 521, this, env, globals));
        }

        /// <summary>
        /// Same arity rule as the other binders, but names the value Remainder for the digit tests.
        /// </summary>
        public Flowable BindFirstArgument (Compound exp, Environment env, Globals globals)
        {
            Frame r = PairFrame.nil;

            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                r = r.addBinding (new Binding (TranslatorSymbols.Remainder, exp.car));
                return r;
            }

            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Starts the digit chain by comparing Remainder with 15. Label 520 yields StringF, while
        /// 519 continues with 14, 13, 12, 11 and 10 before falling back on NumberToString.
        /// </summary>
        public Flowable ApplyInitialCall (Environment env, Globals globals)
        {
            return env
                .lookupVariable (TranslatorSymbols.EqualQuery)
                .apply (env.lookupVariable (TranslatorSymbols.Remainder).crossCons (AtomConstants.FifteenInteger.crossCons (Compound.nil)), null, globals)
                .flatmap (new ifinternalfunction (520, 519, this, env, globals));
        }
    }
}
