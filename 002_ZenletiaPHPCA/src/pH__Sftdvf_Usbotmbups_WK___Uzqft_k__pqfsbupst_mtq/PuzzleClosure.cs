/*
 * Holds the bodies of four closures in one class: the id given at construction picks which body
 * apply runs. Each body first checks the argument count, then runs in the closure's captured
 * environment extended with a new frame. Id 0 reads TypeKeyword through a null test whose branches
 * are ifmethod's labels, id 1 stores its single argument in TSelf, id 2 returns TSelf, and id 3
 * formats LeftSide and RightSide as text. The bodies share state only through these variables,
 * looked up when they run.
 */
using System;
using Zenletia.Kablok.Runtime.builtins.objects;
using Zenletia.Kablok.Runtime.builtins.objects.arrays;
using Zenletia.Kablok.Runtime.builtins.objects.iko.parallel;
using Zenletia.Kablok.Runtime.builtins.objects.iko.threads;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    [Serializable]
    public class PuzzleClosure : ClosureAtom
    {
        /// <summary>
        /// Branch bodies for the internal function built in EnumerateChoices: 629 returns
        /// TypeKeyword's value, 630 calls CalcType with no arguments and stores the result in
        /// TypeKeyword; other labels give null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
				case 629:
					result = env.lookupVariable(KnownSymbols.TypeKeyword);
					break;
				case 630:
					result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
					break;
            }
            return result;
        }
        /// <summary>
        /// Fixed per instance; an id outside 0 to 3 matches no case in apply, which then returns
        /// null.
        /// </summary>
        private int closureid = 0;
        public PuzzleClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }
        public Flowable ApplyPuzzleRule(Environment env, Globals globals)
        {
            // Each value is wrapped in a one-element list for tostring*, and the joined list is
            // text of LeftSide, SubtractOp, text of RightSide, SpaceText.
            return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.SubtractOp.crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.SpaceText.crossCons(Compound.nil)))), null, globals);
        }
        public Flowable FetchCandidates(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.TSelf);
        }
        public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
        {
            Frame bindings = PairFrame.nil;
            // Exactly one argument matches: for (x) Me is bound to x, while () or (x y) give the
            // empty stream for apply to handle.
            if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
            {
                bindings = bindings.addBinding(new Binding(KnownSymbols.Me, exp.car));
                return bindings;
            }
            else return KStream.theEmptyStream;
        }
        public Flowable StoreSingleOperand(Environment env, Globals globals)
        {
            return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
        }
        public Flowable EnumerateChoices(Environment env, Globals globals)
        {
            // Which of labels 630 and 629 runs is decided by ifinternalfunction from the null
            // test's answer.
            return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(630, 629, this, env, globals));
        }
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable lexp = null;
            switch (closureid)
            {
				case 3:
					if (args == Compound.nil)
					{
						lexp = PairFrame.nil;
						result = ApplyPuzzleRule(env.adjoin(lexp.getHead()), globals);
					}
					else lexp = KStream.theEmptyStream;
					break;
				case 2:
					if (args == Compound.nil)
					{
						lexp = PairFrame.nil;
						result = FetchCandidates(env.adjoin(lexp.getHead()), globals);
					}
					else lexp = KStream.theEmptyStream;
					break;
				case 1:
					lexp = BindSingleOperand(args, env, globals);
					if (!(lexp == KStream.theEmptyStream)) result = StoreSingleOperand(env.adjoin(lexp.getHead()), globals);
					break;
				case 0:
					if (args == Compound.nil)
					{
						lexp = PairFrame.nil;
						result = EnumerateChoices(env.adjoin(lexp.getHead()), globals);
					}
					else lexp = KStream.theEmptyStream;
					break;
            }
            // On a count mismatch, exp decides: CallXOperator gives the empty stream, another
            // symbol is returned as is, anything else throws; e.g. id 0 called with (a) and exp
            // the symbol f returns f.
            if (lexp == KStream.theEmptyStream) if (exp == KnownSymbols.CallXOperator) result = KStream.theEmptyStream;
            else if (exp is SymbolAtom) result = exp;
            else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
