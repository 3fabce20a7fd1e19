/*
 * Builds an expression type with a left and a right side on top of the runtime's environments and
 * lazy streams. BitwiseOperators registers itself in the environment and turns a two-element
 * expression into LeftSide and RightSide bindings. In execbody it fills the type's environment
 * with member variables and method closures. Each method is a MethodClosure whose closureid picks
 * one body in apply: 0 gets the expression type, 1 records the self value, 2 returns it, and 3
 * renders text. The bodies read and write shared variables such as Type and TSelf, so they work
 * only after execbody has defined them.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
    /// <summary>
    /// Method bodies of the bitwise operator expression type.
    /// </summary>
    [System.Serializable]
    public class MethodClosure : ClosureAtom
    {
        /// <summary>
        /// Selects the body that apply runs; BitwiseOperators creates closures with 0 for
        /// GetExpType, 1 for MySelf, 2 for Clone and 3 for ToString.
        /// </summary>
        private int closureid = 0;

        public MethodClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Runs the branch chosen by GetExpTypeBody: label 939 reads the stored Type, and label 940
        /// calls CalcType with no arguments and stores its result through setVariable. Any other
        /// label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                case 939:
                    result = env.lookupVariable(SymbolCatalog.TypeSymbol);
                    break;
                case 940:
                    result = env.setVariable(SymbolCatalog.TypeSymbol,
                        env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, (Flowable)null, globals));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Renders the expression as "left * right ".
        /// </summary>
        public Flowable ToStringBody(Environment env, Globals globals)
        {
            // Each side is rendered by calling ToString* with a one-element list holding that
            // side's value; StringAppend then joins four pieces in order: left text, separator,
            // right text, trailing separator.
            Flowable leftText = env.lookupVariable(SymbolCatalog.ToStringStarSymbol)
                .apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            Flowable rightText = env.lookupVariable(SymbolCatalog.ToStringStarSymbol)
                .apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable)Compound.nil), (Flowable)null, globals);
            return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(
                leftText.crossCons(((Sexp)PhpLiterals.MultiplySeparator).crossCons(
                    rightText.crossCons(((Sexp)PhpLiterals.SpaceSeparator).crossCons((Flowable)Compound.nil)))),
                (Flowable)null, globals);
        }

        public Flowable CloneBody(Environment env, Globals globals)
        {
            // Returns whatever MySelf last stored in TSelf, with no new object built here; until
            // MySelf has run, TSelf still holds the nil that DefineSelfMembers gave it.
            return env.lookupVariable(SymbolCatalog.TSelfSymbol);
        }

        public Flowable MatchMySelfArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // Accepts exactly one argument: for (x) it binds Me to x, while an empty list or (x y)
            // yields the empty stream, which apply treats as a failed match.
            if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
            {
                frame = frame.addBinding(new Binding(SymbolCatalog.MeSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable MySelfBody(Environment env, Globals globals)
        {
            // Stores the bound argument as this expression's self, which CloneBody later returns.
            return env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
        }

        /// <summary>
        /// Returns the cached type, computing it first when it is not known yet.
        /// </summary>
        public Flowable GetExpTypeBody(Environment env, Globals globals)
        {
            // NullPredicate is applied to the current Type, and its result is flatmapped into an
            // internal conditional whose two labels lead back to ifmethod. CalcType is looked up
            // only when that branch runs, so it has to exist at call time, not when this closure
            // is created.
            return env.lookupVariable(SymbolCatalog.NullPredicateSymbol)
                .apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
                .flatmap(new ifinternalfunction(940, 939, this, env, globals));
        }

        /// <summary>
        /// Bodies run in the environment captured at construction, extended with the frame from
        /// matching, not in the caller's environment. Ids 0, 2 and 3 take no arguments and id 1
        /// takes one.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable bindings = null;
            switch (closureid)
            {
                case 3:
                    if ((object)args == (object)Compound.nil)
                    {
                        bindings = PairFrame.nil;
                        result = ToStringBody(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    }
                    else bindings = KStream.theEmptyStream;
                    break;
                case 2:
                    if ((object)args == (object)Compound.nil)
                    {
                        bindings = PairFrame.nil;
                        result = CloneBody(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    }
                    else bindings = KStream.theEmptyStream;
                    break;
                case 1:
                    bindings = MatchMySelfArgs(args, env, globals);
                    if ((object)bindings != (object)KStream.theEmptyStream)
                        result = MySelfBody(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    break;
                case 0:
                    if ((object)args == (object)Compound.nil)
                    {
                        bindings = PairFrame.nil;
                        result = GetExpTypeBody(env.adjoin((Frame)(object)bindings.getHead()), globals);
                    }
                    else bindings = KStream.theEmptyStream;
                    break;
            }
            // On a failed match the result depends on exp: the call-operator symbol gets the empty
            // stream, any other symbol is returned as is, and anything else throws
            // OutOfTheLanguageException.
            if ((object)bindings == (object)KStream.theEmptyStream)
            {
                if ((object)exp == (object)SymbolCatalog.CallXOperatorSymbol)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }

    /// <summary>
    /// Type constructor of bitwise operator expressions with a left and a right side.
    /// </summary>
    [System.Serializable]
    public class BitwiseOperators : TypeConstructor
    {
        /// <summary>
        /// Also registers the new instance under VjExpression in e, besides the name that Define
        /// binds it to.
        /// </summary>
        public BitwiseOperators(Environment e, Globals g) : base(SymbolCatalog.MultiplyAssignSymbol)
        {
            env = e;
            globals = g;
            type = SymbolCatalog.VjExpressionSymbol;
            e.defineVariable(SymbolCatalog.VjExpressionSymbol, (Flowable)this);
        }

        public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, (Flowable)new BitwiseOperators(env, globals));
        }

        /// <summary>
        /// The order matters: DefineMethods calls MySelf, which DefineSelfMembers has to define
        /// first. forceAllSolutions drives each lazy result stream so that the definitions actually
        /// take place.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            DefineTypeMembers(env, globals).forceAllSolutions();
            DefineSelfMembers(env, globals).forceAllSolutions();
            DefineMethods(env, globals).forceAllSolutions();
            env.defineVariable(SymbolCatalog.CalcTypeSymbol, (Flowable)new RuleClosure4(2, env, globals));
            env.defineVariable(SymbolCatalog.TransSymbol, (Flowable)new RuleClosure4(3, env, globals));
        }

        public Flowable DefineMethods(Environment env, Globals globals)
        {
            // Calls MySelf with the Self variable so that TSelf holds it before the other methods
            // are defined.
            env.lookupVariable(SymbolCatalog.MySelfSymbol)
                .apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons((Flowable)Compound.nil), (Flowable)null, globals)
                .forceAllSolutions();
            env.defineVariable(SymbolCatalog.ToStringSymbol, (Flowable)new MethodClosure(3, env, globals)).forceAllSolutions();
            env.defineVariable(SymbolCatalog.UpdateOperSymbol, (Flowable)new RuleClosure4(0, env, globals)).forceAllSolutions();
            return env.defineVariable(SymbolCatalog.ToTypeSymbol, (Flowable)new RuleClosure4(1, env, globals));
        }

        public Flowable DefineSelfMembers(Environment env, Globals globals)
        {
            env.defineVariable(SymbolCatalog.TSelfSymbol, (Flowable)Compound.nil).forceAllSolutions();
            env.defineVariable(SymbolCatalog.MySelfSymbol, (Flowable)new MethodClosure(1, env, globals)).forceAllSolutions();
            env.defineVariable(SymbolCatalog.MyTypeSymbol, (Flowable)Compound.nil).forceAllSolutions();
            return env.defineVariable(SymbolCatalog.CloneSymbol, (Flowable)new MethodClosure(2, env, globals));
        }

        public Flowable DefineTypeMembers(Environment env, Globals globals)
        {
            env.defineVariable(SymbolCatalog.TypeSymbol, (Flowable)Compound.nil).forceAllSolutions();
            return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, (Flowable)new MethodClosure(0, env, globals));
        }

        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frame = PairFrame.nil;
            // For (a b) this binds LeftSide to a and RightSide to b, which ToStringBody reads; a
            // list of one or three elements yields the empty stream instead of a frame.
            if (exp.Length() == 2)
            {
                frame = frame.addBinding(new Binding(SymbolCatalog.LeftSideSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                frame = frame.addBinding(new Binding(SymbolCatalog.RightSideSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                return frame;
            }
            return KStream.theEmptyStream;
        }
    }
}
