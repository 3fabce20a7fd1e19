using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq
{
    /// <summary>
    /// The >>advance-control class (PrologLibrary.cs:31 makes *advance-control* from it). The
    /// module's own ClauseClosure/BindingClosure bodies read and set variables whose names are not
    /// known, so the three methods the migration sends are written here in the plainest way:
    /// init-block (from to count) splits the part of the total progress between the fractions from
    /// and to into count steps, advance-block moves one step on, finish-block moves to the end of the
    /// block. Each reports the reached fraction as a whole percentage through rs-update-percent.
    /// </summary>
    [Serializable]
    public class AdvanceControlClass : TypeConstructor
    {
        public static SymbolAtom InitBlock = SymbolTable.getSymbol("init-block");
        public static SymbolAtom AdvanceBlock = SymbolTable.getSymbol("advance-block");
        public static SymbolAtom FinishBlock = SymbolTable.getSymbol("finish-block");
        public static SymbolAtom RsUpdatePercent = SymbolTable.getSymbol("rs-update-percent");
        public static SymbolAtom BlockFrom = SymbolTable.getSymbol("block-from");
        public static SymbolAtom BlockTo = SymbolTable.getSymbol("block-to");
        public static SymbolAtom BlockCount = SymbolTable.getSymbol("block-count");
        public static SymbolAtom BlockDone = SymbolTable.getSymbol("block-done");

        public AdvanceControlClass(SymbolAtom functor, Environment e, Globals g) : base(functor)
        {
            env = e;
            globals = g;
            type = functor;
        }

        /// <summary>
        /// Only the empty argument list matches.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            if (exp == Compound.nil) return PairFrame.nil;
            return KStream.theEmptyStream;
        }

        public override void execbody(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(BlockFrom, new FloatAtom(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(BlockTo, new FloatAtom(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(BlockCount, new IntegerAtom(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(BlockDone, new IntegerAtom(0))).forceAllSolutions();
            ((Sexp)env.defineVariable(InitBlock, new AdvanceControlClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(AdvanceBlock, new AdvanceControlClosure(1, env, globals))).forceAllSolutions();
            ((Sexp)env.defineVariable(FinishBlock, new AdvanceControlClosure(2, env, globals))).forceAllSolutions();
        }
    }

    /// <summary>
    /// The methods of >>advance-control: 0 init-block, 1 advance-block, 2 finish-block. They keep
    /// their state in the object's variables block-from, block-to, block-count and block-done.
    /// </summary>
    [Serializable]
    public class AdvanceControlClosure : ClosureAtom
    {
        private int closureid = 0;

        public AdvanceControlClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        private static double Number(Flowable f)
        {
            Sexp x = f.getHead();
            if (x is FloatAtom) return ((FloatAtom)x).value;
            if (x is IntegerAtom) return ((IntegerAtom)x).value;
            throw new OutOfTheLanguageException(x);
        }

        /// <summary>
        /// The fraction reached after done of count steps, as a percentage from 0 to 100.
        /// </summary>
        public Flowable ReportProgress(Globals globals)
        {
            double from = Number(env.lookupVariable(AdvanceControlClass.BlockFrom));
            double to = Number(env.lookupVariable(AdvanceControlClass.BlockTo));
            double count = Number(env.lookupVariable(AdvanceControlClass.BlockCount));
            double done = Number(env.lookupVariable(AdvanceControlClass.BlockDone));
            double reached = count <= 0 ? to : from + (to - from) * Math.Min(done, count) / count;
            return env.lookupVariable(AdvanceControlClass.RsUpdatePercent).apply(new IntegerAtom((int)Math.Round(reached * 100)).crossCons(Compound.nil), null, globals);
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            switch (closureid)
            {
                case 0:
                    if (args.Length() != 3) break;
                    env.setVariable(AdvanceControlClass.BlockFrom, args.car).forceAllSolutions();
                    env.setVariable(AdvanceControlClass.BlockTo, args.cdr.car).forceAllSolutions();
                    env.setVariable(AdvanceControlClass.BlockCount, args.cdr.cdr.car).forceAllSolutions();
                    env.setVariable(AdvanceControlClass.BlockDone, new IntegerAtom(0)).forceAllSolutions();
                    return ReportProgress(globals);
                case 1:
                    if (args != Compound.nil) break;
                    env.setVariable(AdvanceControlClass.BlockDone, new IntegerAtom((long)Number(env.lookupVariable(AdvanceControlClass.BlockDone)) + 1)).forceAllSolutions();
                    return ReportProgress(globals);
                case 2:
                    if (args != Compound.nil) break;
                    env.setVariable(AdvanceControlClass.BlockDone, env.lookupVariable(AdvanceControlClass.BlockCount)).forceAllSolutions();
                    return ReportProgress(globals);
            }
            if (exp is SymbolAtom) return exp;
            throw new OutOfTheLanguageException(exp);
        }
    }
}
