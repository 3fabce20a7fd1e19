/*
 * Implements four closures, selected by closureid, that read and write variables in their captured
 * environment. Ids 1 and 2 set and return TSelf. Id 0 returns TypeKeyword after computing it with
 * CalcType when NullQuestion reports it missing. Id 3 asks GetType for the type of Expression and
 * maps a bare DollarChar type to the result of DollarInteger, passing any other type through
 * unchanged. Argument patterns and the failed-match fallback follow the same frame-or-empty-stream
 * protocol in each case.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    [System.Serializable]
    public class VariableClosure : ClosureAtom
    {
        /// <summary>
        /// Chooses the case in apply; ids outside 0–3 make apply return null.
        /// </summary>
        private int closureid = 0;

        public VariableClosure(int cid, Environment env, Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Branch bodies for ReadVariableFlat: 635 returns the stored TypeKeyword, 636 stores a
        /// fresh CalcType() result in it and returns what setVariable gives.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 635:
                    result = env.lookupVariable(KnownSymbols.TypeKeyword);
                    break;

                case 636:
                    result = env.setVariable(KnownSymbols.TypeKeyword,
                        env.lookupVariable(KnownSymbols.CalcType)
                            .apply(Compound.nil, null, globals));
                    break;
            }

            return result;
        }

        public Flowable RunAssignment(Environment env, Globals globals)
        {
            return ResolveTarget(env, globals);
        }
        /// <summary>
        /// Matching is tried in order: a DollarChar form with no arguments returns DollarInteger(),
        /// else BindTarget returns the type via X. For a type (DollarChar) the result is
        /// DollarInteger(); for (DollarChar c) or any other value the type comes back unchanged.
        /// </summary>
        public Flowable ResolveTarget(Environment env, Globals globals)
        {
            Sexp exp = env.lookupVariable(KnownSymbols.GetType).apply(env.lookupVariable(KnownSymbols.Expression).crossCons(Compound.nil), null, globals).getHead();
            Flowable result;
            Frame frame = PairFrame.nil;
            if ((result = MatchTarget(exp, frame, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(KnownSymbols.DollarInteger).apply(Compound.nil, null, globals);
            }
            if ((result = BindTarget(exp, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)result.getHead());
                return env.lookupVariable(KnownSymbols.XVariable);
            }
            return Globals.FALSE;
        }
        /// <summary>
        /// Unconditional fallback clause binding X to the whole type.
        /// </summary>
        public Flowable BindTarget(Sexp expr, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(KnownSymbols.XVariable, expr));
            return cframe;
        }

        /// <summary>
        /// Only a DollarChar form whose argument list is empty matches, as checked by
        /// MatchEmptyRest.
        /// </summary>
        public Flowable MatchTarget(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.DollarChar)) != null)
            {
                return MatchEmptyRest(((Compound)exp).cdr, cframe, env, globals);
            }
            return KStream.theEmptyStream;
        }
        public Flowable MatchEmptyRest(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
            {
                return cframe;
            }
            return KStream.theEmptyStream;
        }
        public Flowable ReturnVariable(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.TSelf);
        }
        /// <summary>
        /// Binds the only argument to Me; zero or several arguments give the empty stream.
        /// </summary>
        public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                frame = frame.addBinding(new Binding(KnownSymbols.Me, exp.car));
                return frame;
            }
            else
            {
                return KStream.theEmptyStream;
            }
        }

        /// <summary>
        /// Writes the Me argument into TSelf, which id 2 later reads.
        /// </summary>
        public Flowable AssignValue(Environment env, Globals globals)
        {
            return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
        }

        /// <summary>
        /// NullQuestion is applied to the current TypeKeyword, and its result selects ifmethod
        /// label 636 or 635.
        /// </summary>
        public Flowable ReadVariableFlat(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(636, 635, this, env, globals));
        }

        /// <summary>
        /// Cases 0, 2 and 3 accept only an empty argument list; case 1 needs exactly one argument.
        /// </summary>
        public override Flowable apply(
            Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable cframe = null;

            switch (this.closureid)
            {
                case 3:

                    if (args == Compound.nil)
                    {
                        cframe = PairFrame.nil;
                        result = RunAssignment(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    else
                    {
                        cframe = KStream.theEmptyStream;
                    }
                    break;
                case 2:

                    if (args == Compound.nil)
                    {
                        cframe = PairFrame.nil;
                        result = ReturnVariable(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    else
                    {
                        cframe = KStream.theEmptyStream;
                    }
                    break;

                case 1:

                    cframe = BindSingleValue(args, env, globals);
                    if (cframe != KStream.theEmptyStream)
                    {
                        result = AssignValue(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    break;

                case 0:

                    if (args == Compound.nil)
                    {
                        cframe = PairFrame.nil;
                        result = ReadVariableFlat(env.adjoin((Frame)cframe.getHead()), globals);
                    }
                    else
                    {
                        cframe = KStream.theEmptyStream;
                    }
                    break;
            }

            // A failed match yields the empty stream for CallXOperator, the exp itself for a
            // symbol, and an OutOfTheLanguageException otherwise.
            if (cframe == KStream.theEmptyStream)
            {
                if (exp == KnownSymbols.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }

            return result;
        }
    }
}
