/*
 * Installs a set of builtin bindings into an interpreter environment. BuiltinInstaller is a type
 * constructor: constructing it registers it under z12765, and its execbody defines a fixed
 * sequence of symbols. Some symbols copy existing bindings, some are set to TRUE or FALSE, one is
 * computed by calling m2736, and most are bound to closure objects. Each closure class keeps the
 * environment it was built in plus a numeric id, and its apply uses that id to pick one argument
 * pattern and body. A successful match yields a frame that is adjoined to the captured environment
 * before the body runs; a failed match falls back on the exp argument.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.illformedness;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.booleans;
using Zenletia.Kablok.Runtime.parser.sexpressions.numbers;
using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
using Zenletia.Kablok.Runtime.parser.sexpressions.chars;
using Zenletia.Kablok.Runtime.typeinference.statement;
using Zenletia.Kablok.Runtime.typeinference.expression;
using Zenletia.Kablok.Runtime.typeinference.script;
using Zenletia.Kablok.Runtime.symboltable;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures6
{
    /// <summary>
    /// Four closures in one class, chosen by closureid: ids 0 and 2 take no arguments and read
    /// m2644, id 1 takes one typed argument and calls the procedure in m2672, and id 3 takes one
    /// typed argument and stores it in m2650.
    /// </summary>
    [Serializable]
    public class VariableClosure3 : ClosureAtom
    {
        /// <summary>
        /// Succeeds only for a list of exactly one element that passes the z12689 type test,
        /// returning a one-binding frame from z12685 to that element. An empty list, a longer list
        /// such as (a b), or a failed type test all give theEmptyStream, which apply treats as no
        /// match.
        /// </summary>
        public Flowable
        BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame theFrame = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12689, ((Compound)exp).car, env, globals)) theFrame = theFrame.addBinding(new Binding(KnownSymbols.z12685, (Flowable)((Compound)exp).car)); else return KStream.theEmptyStream;
                return theFrame;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Runs in the environment extended by BindTypedArgument's frame, so z12685 resolves to the
        /// matched argument. That value is written into m2650 through setVariable, and whatever
        /// setVariable returns becomes the closure's result.
        /// </summary>
        public Flowable
        AssignArgumentValue(Environment env, Globals globals)
        {
            return env.setVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12685));
        }

        public Flowable
        LookupCurrentValue(Environment env, Globals globals)
        {
            // Reads m2644 as seen from the captured environment; execbody gives it its first value
            // and DefinitionClosure3 id 0 can overwrite it.
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Same one-argument shape as BindTypedArgument, but tests against z12677 and binds z12675.
        /// </summary>
        public Flowable
        BindTypedOperand(Compound exp, Environment env, Globals globals)
        {
            Frame theFrame = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.z12677, ((Compound)exp).car, env, globals)) theFrame = theFrame.addBinding(new Binding(KnownSymbols.z12675, (Flowable)((Compound)exp).car)); else return KStream.theEmptyStream;
                return theFrame;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable
        InvokeOperator(Environment env, Globals globals)
        {
            // Calls the value of m2672 with an empty argument list and a null exp; the matched
            // operand sits in z12675 of the adjoined environment but is not passed in the call.
            return (Flowable)(env.lookupVariable(KnownSymbols.m2672).apply((Compound)Compound.nil, (Flowable)(null), globals));
        }

        public Flowable
        LookupCurrentResult(Environment env, Globals globals)
        {
            // Same body as LookupCurrentValue; ids 0 and 2 differ only in the names execbody binds
            // them to.
            return env.lookupVariable(KnownSymbols.m2644);
        }

        /// <summary>
        /// Selects which pattern and body apply runs; set once by the constructor, and execbody
        /// creates ids 0 through 3.
        /// </summary>
        int closureid = 0;
        public
        VariableClosure3(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Each case either calls a matcher that returns a frame or theEmptyStream, or, for a
        /// zero-argument case, tests args against nil itself. On a match, the body runs in env
        /// adjoined with the head of that frame, so the body can look up the pattern variables.
        /// </summary>
        public override Flowable
        apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            // Holds the match outcome: a frame on success, theEmptyStream on failure. For a
            // closureid with no case it stays null, so the fallback below is skipped and null is
            // returned.
            Flowable tempHasToMatchCheckVarName_932954129 = null;
            switch (closureid)
            {
                case (3):
                    tempHasToMatchCheckVarName_932954129 = BindTypedArgument(args, env, globals);
                    if (tempHasToMatchCheckVarName_932954129 != KStream.theEmptyStream)
                        result = AssignArgumentValue((env.adjoin((Frame)(tempHasToMatchCheckVarName_932954129.getHead()))), globals);
                    break;
                case (2):
                    if (args == Compound.nil)
                    {
                        // Zero-argument cases need no matcher; the empty frame marks success.
                        tempHasToMatchCheckVarName_932954129 = PairFrame.nil;
                        result = LookupCurrentValue((env.adjoin((Frame)(tempHasToMatchCheckVarName_932954129.getHead()))), globals);
                    }
                    else
                        tempHasToMatchCheckVarName_932954129 = KStream.theEmptyStream;
                    break;
                case (1):
                    tempHasToMatchCheckVarName_932954129 = BindTypedOperand(args, env, globals);
                    if (tempHasToMatchCheckVarName_932954129 != KStream.theEmptyStream)
                        result = InvokeOperator((env.adjoin((Frame)(tempHasToMatchCheckVarName_932954129.getHead()))), globals);
                    break;
                case (0):
                    if (args == Compound.nil)
                    {
                        tempHasToMatchCheckVarName_932954129 = PairFrame.nil;
                        result = LookupCurrentResult((env.adjoin((Frame)(tempHasToMatchCheckVarName_932954129.getHead()))), globals);
                    }
                    else
                        tempHasToMatchCheckVarName_932954129 = KStream.theEmptyStream;
                    break;
                default:
                    break;
            }
            // Fallback after a failed match, driven by exp: the symbol z12789 gives an empty
            // result stream, any other symbol is returned unchanged, and anything else, including
            // a null exp, raises OutOfTheLanguageException. For example, a call that passes a null
            // exp and two arguments to id 0 throws.
            if (tempHasToMatchCheckVarName_932954129 == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }

    /// <summary>
    /// Four closures chosen by closureid: id 0 stores its single argument in m2644, id 1 returns
    /// FALSE for an empty call, id 2 reads m2648, and id 3 stores its single argument in m2648.
    /// </summary>
    [Serializable]
    public class DefinitionClosure3 : ClosureAtom
    {
        /// <summary>
        /// Accepts any single element, with no type test, and binds it to m2664; zero arguments or
        /// two or more fail.
        /// </summary>
        public Flowable
        MatchDefinitionArgument(Compound exp, Environment env, Globals globals)
        {
            Frame theFrame = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                theFrame = theFrame.addBinding(new Binding(KnownSymbols.m2664, (Flowable)((Compound)exp).car));
                return theFrame;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable
        DefineFromArgument(Environment env, Globals globals)
        {
            // m2648 starts as a copy of z12649 made in execbody; this call replaces it with the
            // argument bound by MatchDefinitionArgument.
            return env.setVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.m2664));
        }

        public Flowable
        LookupDefinedValue(Environment env, Globals globals)
        {
            return env.lookupVariable(KnownSymbols.m2648);
        }

        public Flowable
        ReturnFalse(Environment env, Globals globals)
        {
            // Ignores the environment; reached only through id 1, after an empty argument list has
            // matched.
            return Globals.FALSE;
        }

        /// <summary>
        /// Untyped one-argument matcher like MatchDefinitionArgument, but it binds z12645.
        /// </summary>
        public Flowable
        MatchNameArgument(Compound exp, Environment env, Globals globals)
        {
            Frame theFrame = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                theFrame = theFrame.addBinding(new Binding(KnownSymbols.z12645, (Flowable)((Compound)exp).car));
                return theFrame;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable
        BindNameArgument(Environment env, Globals globals)
        {
            // Overwrites m2644, the variable that execbody initialises from m2736 and that
            // VariableClosure3 ids 0 and 2 read.
            return env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645));
        }

        int closureid = 0;
        public
        DefinitionClosure3(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Same dispatch and fallback scheme as VariableClosure3.apply. Ids 1 and 2 take no
        /// arguments, and ids 0 and 3 take exactly one.
        /// </summary>
        public override Flowable
        apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable tempHasToMatchCheckVarName_332418602 = null;
            switch (closureid)
            {
                case (3):
                    tempHasToMatchCheckVarName_332418602 = MatchDefinitionArgument(args, env, globals);
                    if (tempHasToMatchCheckVarName_332418602 != KStream.theEmptyStream)
                        result = DefineFromArgument((env.adjoin((Frame)(tempHasToMatchCheckVarName_332418602.getHead()))), globals);
                    break;
                case (2):
                    if (args == Compound.nil)
                    {
                        tempHasToMatchCheckVarName_332418602 = PairFrame.nil;
                        result = LookupDefinedValue((env.adjoin((Frame)(tempHasToMatchCheckVarName_332418602.getHead()))), globals);
                    }
                    else
                        tempHasToMatchCheckVarName_332418602 = KStream.theEmptyStream;
                    break;
                case (1):
                    if (args == Compound.nil)
                    {
                        tempHasToMatchCheckVarName_332418602 = PairFrame.nil;
                        result = ReturnFalse((env.adjoin((Frame)(tempHasToMatchCheckVarName_332418602.getHead()))), globals);
                    }
                    else
                        tempHasToMatchCheckVarName_332418602 = KStream.theEmptyStream;
                    break;
                case (0):
                    tempHasToMatchCheckVarName_332418602 = MatchNameArgument(args, env, globals);
                    if (tempHasToMatchCheckVarName_332418602 != KStream.theEmptyStream)
                        result = BindNameArgument((env.adjoin((Frame)(tempHasToMatchCheckVarName_332418602.getHead()))), globals);
                    break;
                default:
                    break;
            }
            // With (a b) as args for id 0, MatchNameArgument fails, so exp decides the result
            // exactly as in VariableClosure3.
            if (tempHasToMatchCheckVarName_332418602 == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }

    /// <summary>
    /// Holds a single closure, id 0; any other id matches nothing and leaves the match holder null.
    /// </summary>
    [Serializable]
    public class SolutionClosure2 : ClosureAtom
    {
        /// <summary>
        /// Requires one argument that passes the m2864 type test, and binds it to z12761.
        /// </summary>
        public Flowable
        MatchSolutionArgument(Compound exp, Environment env, Globals globals)
        {
            Frame theFrame = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                if (AMHelper.isType(KnownSymbols.m2864, ((Compound)exp).car, env, globals)) theFrame = theFrame.addBinding(new Binding(KnownSymbols.z12761, (Flowable)((Compound)exp).car)); else return KStream.theEmptyStream;
                return theFrame;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable
        ForceSolutions(Environment env, Globals globals)
        {
            // Obtains a procedure from MUtils.the_sexecuting using the symbol z12713 and the
            // matched argument. It then applies that procedure to an argument list built by
            // crossCons from the current value of m2644 and nil.
            return (Flowable)(MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply((Compound)env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), (Flowable)(null), globals));
        }

        int closureid = 0;
        public
        SolutionClosure2(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }

        public override Flowable
        apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable tempHasToMatchCheckVarName_387299408 = null;
            switch (closureid)
            {
                case (0):
                    tempHasToMatchCheckVarName_387299408 = MatchSolutionArgument(args, env, globals);
                    if (tempHasToMatchCheckVarName_387299408 != KStream.theEmptyStream)
                        result = ForceSolutions((env.adjoin((Frame)(tempHasToMatchCheckVarName_387299408.getHead()))), globals);
                    break;
                default:
                    break;
            }
            if (tempHasToMatchCheckVarName_387299408 == KStream.theEmptyStream)
                if (exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }

    /// <summary>
    /// A type constructor that fills an environment with the builtins above when it is executed;
    /// construction alone already binds z12765 to the new instance.
    /// </summary>
    [Serializable]
    public class BuiltinInstaller : TypeConstructor
    {
        /// <summary>
        /// Binds functor to a fresh installer; the constructor also binds z12765 in the same env,
        /// so one call defines two names.
        /// </summary>
        public static Flowable
        DefineSelfProcedure(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, (Flowable)(new BuiltinInstaller(env, globals)));
        }

        /// <summary>
        /// Order matters here. The copies at the top read z12649, z12651 and z12653, which must
        /// already be bound in env. m2644 is computed by calling m2736, which this method never
        /// defines. The later call through z12737 needs both z12737 and m2644 defined before it.
        /// </summary>
        public override void
        execbody(Environment env, Globals globals)
        {
            env.defineVariable(KnownSymbols.z12641, (Flowable)(new DefinitionClosure3(0, env, globals)));
            // These three copy values at install time, so later rebinding of z12649, z12651 or
            // z12653 leaves m2648, m2650 and m2652 as they were.
            env.defineVariable(KnownSymbols.m2648, env.lookupVariable(KnownSymbols.z12649));
            env.defineVariable(KnownSymbols.m2650, env.lookupVariable(KnownSymbols.z12651));
            env.defineVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.z12653));
            env.defineVariable(KnownSymbols.m2654, (Flowable)(new DefinitionClosure3(1, env, globals)));
            env.defineVariable(KnownSymbols.z12657, (Flowable)(new DefinitionClosure3(2, env, globals)));
            env.defineVariable(KnownSymbols.m2660, (Flowable)(new DefinitionClosure3(3, env, globals)));
            env.defineVariable(KnownSymbols.z12667, (Flowable)(new VariableClosure3(0, env, globals)));
            env.defineVariable(KnownSymbols.m2670, (Flowable)(new VariableClosure3(1, env, globals)));
            env.defineVariable(KnownSymbols.m2678, (Flowable)(new VariableClosure3(2, env, globals)));
            env.defineVariable(KnownSymbols.z12681, (Flowable)(new VariableClosure3(3, env, globals)));
            env.defineVariable(KnownSymbols.m2690, (Flowable)(new VariableClosure2(0, env, globals)));
            env.defineVariable(KnownSymbols.z12693, (Flowable)(new VariableClosure2(1, env, globals)));
            env.defineVariable(KnownSymbols.z12699, (Flowable)(new VariableClosure2(2, env, globals)));
            env.defineVariable(KnownSymbols.m2702, (Flowable)(new VariableClosure2(3, env, globals)));
            env.defineVariable(KnownSymbols.z12709, (Flowable)(new SequenceClosure(0, env, globals)));
            env.defineVariable(KnownSymbols.z12719, (Flowable)(new SequenceClosure(2, env, globals)));
            // m2722 is defined here and again on the next line; which closure a later lookup finds
            // follows defineVariable's handling of a name already present.
            env.defineVariable(KnownSymbols.m2722, (Flowable)(new SequenceClosure(3, env, globals)));
            env.defineVariable(KnownSymbols.m2722, (Flowable)(new BindingClosure4(0, env, globals)));
            env.defineVariable(KnownSymbols.z12731, (Flowable)(new BindingClosure4(1, env, globals)));
            env.defineVariable(KnownSymbols.z12735, (Flowable)(Globals.FALSE));
            // m2644's starting value is the result of calling m2736 with an empty argument list
            // and a null exp.
            env.defineVariable(KnownSymbols.m2644, (Flowable)(env.lookupVariable(KnownSymbols.m2736).apply((Compound)Compound.nil, (Flowable)(null), globals)));
            env.defineVariable(KnownSymbols.z12737, (Flowable)(new BindingClosure4(2, env, globals)));
            env.defineVariable(KnownSymbols.z12741, (Flowable)(Globals.TRUE));
            env.defineVariable(KnownSymbols.m2742, (Flowable)(new BindingClosure4(3, env, globals)));
            env.defineVariable(KnownSymbols.m2756, (Flowable)(new ProcedureClosure(0, env, globals)));
            // m2766 is passed to defineVariable five times in a row with different closures; as
            // with m2722, which binding stays in effect follows defineVariable's rules for
            // repeated names.
            env.defineVariable(KnownSymbols.m2766, (Flowable)(new ProcedureClosure(1, env, globals)));
            env.defineVariable(KnownSymbols.m2766, (Flowable)(new ProcedureClosure(2, env, globals)));
            env.defineVariable(KnownSymbols.m2766, (Flowable)(new ProcedureClosure(3, env, globals)));
            env.defineVariable(KnownSymbols.m2766, (Flowable)(new ApplyClosure2(0, env, globals)));
            env.defineVariable(KnownSymbols.m2766, (Flowable)(new ApplyClosure2(1, env, globals)));
            env.defineVariable(KnownSymbols.z12819, (Flowable)(new ApplyClosure2(2, env, globals)));
            ((Sexp)Compound.nil).forceAllSolutions();
            // Runs the BindingClosure4 id 2 stored in z12737 once during installation, on a list
            // built from m2644's value. It forces every solution of the returned stream before
            // installation continues.
            env.lookupVariable(KnownSymbols.z12737).apply((Compound)((Compound)env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil)), (Flowable)(null), globals).forceAllSolutions();
            env.defineVariable(KnownSymbols.z12839, (Flowable)(new ApplyClosure2(3, env, globals)));
            env.defineVariable(KnownSymbols.z12843, (Flowable)(new FilterClosure(0, env, globals)));
            env.defineVariable(KnownSymbols.z12759, (Flowable)(new FilterClosure(1, env, globals)));
            // z12713 is defined three times in a row, and SolutionClosure2 hands this symbol to
            // MUtils.the_sexecuting, so that call works with whichever definition is in effect.
            env.defineVariable(KnownSymbols.z12713, (Flowable)(new FilterClosure(2, env, globals)));
            env.defineVariable(KnownSymbols.z12713, (Flowable)(new FilterClosure(3, env, globals)));
            env.defineVariable(KnownSymbols.z12713, (Flowable)(new TypeExecutionAtom(0, env, globals)));
        }

        /// <summary>
        /// Accepts only an empty argument list and returns an empty frame; any argument makes the
        /// match fail with theEmptyStream.
        /// </summary>
        public override Flowable
        match(Compound exp, Environment env, Globals globals)
        {
            Frame theFrame = PairFrame.nil;
            if (exp == Compound.nil) return theFrame; else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Stores env and globals for execbody, sets type to z12765, and binds z12765 in e to this
        /// instance before any builtins are installed.
        /// </summary>
        public
        BuiltinInstaller(Environment e, Globals g)
            : base(KnownSymbols.z13459)
        {
            env = e;
            globals = g;
            type = KnownSymbols.z12765;
            e.defineVariable(KnownSymbols.z12765, (Flowable)(this));
        }
    }
}
