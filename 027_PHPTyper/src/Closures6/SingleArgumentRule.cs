/*
 * Defines two closure atoms whose apply method picks a rule clause by the closure id given at
 * construction. Each clause matches the argument list and yields either a frame (always the empty
 * PairFrame.nil, plus one binding in DefinitionRule) or KStream.theEmptyStream. On a match, the
 * clause runs its body in the environment adjoined with that frame. When exp is
 * KnownSymbols.z12789, the body is mapped over every frame through a GenericInternalFunction that
 * calls back into call with a label; otherwise only the head frame is used. A failed match yields
 * the empty stream in that mode, returns exp when it is a SymbolAtom, and throws
 * OutOfTheLanguageException otherwise.
 */
namespace PHPTyper.Closures6 {
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.builtin;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.errors;
using Zenletia.Kablok.Runtime.evaluator.relations;
using Zenletia.Kablok.Runtime.evaluator.rules;
using Zenletia.Kablok.Runtime.evaluator.state;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.types;
using Zenletia.Kablok.Runtime.utils;

/// <summary>
/// Four clauses: id 3 answers TRUE for a single argument that passes the z14383 functor check with
/// no arguments of its own, id 2 answers FALSE for any single argument, and ids 1 and 0 take no
/// arguments and call functions looked up in the environment.
/// </summary>
[Serializable]
public class SingleArgumentRule : ClosureAtom {
    /// <summary>
    /// Succeeds only for a one-element list: (X) goes on to check X, while () and (X Y) both give
    /// the empty stream. cframe starts as PairFrame.nil, so a match binds nothing.
    /// </summary>
    public Flowable CheckSingleArgument(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (!(exp == Compound.nil)) {
            if (exp.cdr == Compound.nil) {
                return MatchFunctorArguments(exp.car, cframe, env, globals);
            }
        }
        return KStream.theEmptyStream;
    }

    public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // A null result from wfeFunctorCheckExpression means no match; otherwise the result is
        // treated as a Compound whose cdr holds the functor's own arguments.
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z14383)) != null) {
            return RequireEmptyArguments(((Compound)exp).cdr, cframe, env, globals);
        }else
            return KStream.theEmptyStream;
    }

    /// <summary>
    /// Returns the incoming frame unchanged only when no arguments remain, so the functor must
    /// appear with none.
    /// </summary>
    public Flowable RequireEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp == Compound.nil) {
            return cframe;
        } else {
            return KStream.theEmptyStream;
        }
    }

    public Flowable ReturnTrue(Environment env, Globals globals) {
        return Globals.TRUE;
    }

    /// <summary>
    /// Same one-element test as CheckSingleArgument, but with no check on the element itself.
    /// </summary>
    public Flowable SingleArgumentFrame(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (!(exp == Compound.nil)) {
            if (exp.cdr == Compound.nil) {
                return cframe;
            }
        }
        return KStream.theEmptyStream;
    }

    public Flowable ReturnFalse(Environment env, Globals globals) {
        return Globals.FALSE;
    }

    public Flowable InvokeWithNoArguments(Environment env, Globals globals) {
        // Applies the function bound to z14383 to an empty argument list, with a null exp.
        return env.lookupVariable(KnownSymbols.z14383).apply(Compound.nil, null, globals);
    }

    public Flowable InvokeWithCachedArguments(Environment env, Globals globals) {
        Flowable function = env.lookupVariable(KnownSymbols.m2742);
        // The one-element list holding m4386 is built on first use and kept in the static
        // TypeLabels.z14387, so later calls reuse the same Compound.
        if (TypeLabels.z14387 == null) {
            TypeLabels.z14387 = new Compound((Sexp)TypeLabels.m4386, Compound.nil);
        }
        return function.apply(TypeLabels.z14387, null, globals);
    }

    /// <summary>
    /// Chooses the clause apply runs; it is set only by the constructor.
    /// </summary>
    private int closureid = 0;
    public SingleArgumentRule(int cid, Environment env, Globals globals) : base(env) {
        closureid = cid;
    }

    override
    public Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        // Holds the match outcome: a frame, or KStream.theEmptyStream when the clause does not
        // match. An id outside 0 to 3 leaves both this and result null, so apply returns null.
        Flowable foo__protected__ = null;
        switch (closureid) {

        case 3:
            foo__protected__ = CheckSingleArgument(args, this.env, globals);
            if (foo__protected__ != KStream.theEmptyStream) {
                // Any exp other than z12789 uses only the first frame; z12789 maps the body over
                // all frames via call label 0.
                if (exp != KnownSymbols.z12789) {
                    result = ReturnTrue(env.adjoin(foo__protected__.getHead()), globals);
                } else {
                    result = foo__protected__.flatmap((InternalFunction)(new GenericInternalFunction(this, 0, globals)));
                }
            }            
            break;

        case 2:
            foo__protected__ = SingleArgumentFrame(args, this.env, globals);
            if (foo__protected__ != KStream.theEmptyStream) {
                // This clause has no z12789 branch, so a match returns FALSE directly in either
                // mode.
                result = ReturnFalse(env.adjoin(foo__protected__.getHead()), globals);
            }            
            break;

        case 1:
            // Zero-argument clause: the frame is PairFrame.nil, and any argument makes the clause
            // fail.
            if (args == Compound.nil) {
                foo__protected__ = PairFrame.nil;
                result = InvokeWithNoArguments(env.adjoin(foo__protected__.getHead()), globals);
            } else foo__protected__ = KStream.theEmptyStream;
            break;

        case 0:
            if (args == Compound.nil) {
                foo__protected__ = PairFrame.nil;
                result = InvokeWithCachedArguments(env.adjoin(foo__protected__.getHead()), globals);
            } else foo__protected__ = KStream.theEmptyStream;
            break;
        }
        // Shared failure handling. For example, case 1 given (X) sets the empty stream; exp then
        // decides between returning the empty stream, returning exp itself as a symbol, or
        // throwing for any other exp.
        if (foo__protected__ == KStream.theEmptyStream) {
            if (exp == KnownSymbols.z12789) {
                result = KStream.theEmptyStream;
            } else if (exp is SymbolAtom) {
                result = exp;
            } else
                throw new OutOfTheLanguageException(exp);
        }
        return result;
    }

    override
    public Flowable call(int label, object[] state, Sexp arg) {
        Flowable result__protected__ = null;
        switch (label) {

        case (0):
            // The adjoined environment is stored in the static InternalFunction.addjoinresult
            // before use, so it is shared across instances and overwritten by each callback.
            InternalFunction.addjoinresult = env.adjoin(arg.getHead());
            // state[0] is read as the Globals supplied with label 0 in apply.
            result__protected__ = ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        }
        return result__protected__;
    }
}
/// <summary>
/// Four clauses: ids 3 and 2 take no arguments and call looked-up functions; id 1 matches a single
/// m2624 form with exactly one argument and runs DefineAndApplyVariable; id 0 matches a single
/// z12809 form with no arguments and returns the value of m2644.
/// </summary>
[Serializable]
public class DefinitionRule : ClosureAtom {
    public Flowable RunWithNoArguments(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.z14383).apply(Compound.nil, null, globals);
    }

    public Flowable RunWithCrossedArguments(Environment env, Globals globals) {
        // Calls the value of m2624 on the list that crossCons builds from the value of m2644 and
        // Compound.nil.
        return env.lookupVariable(KnownSymbols.m2624).apply(((Flowable)env.lookupVariable(KnownSymbols.m2644)).crossCons(Compound.nil), null, globals);
    }

    public Flowable ExtractSingleExpression(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (!(exp == Compound.nil)) {
            if (exp.cdr == Compound.nil) {
                return FlatMapExpression(exp.car, cframe, env, globals);
            }
        }
        return KStream.theEmptyStream;
    }

    public Flowable FlatMapExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Flowable result = null;
        result = MatchDefinitionFunctor(exp, cframe, env, globals);
        // Each matching frame goes through call label 1, which binds z12761. The exp placed in
        // state is this method's own parameter, the argument as it was before the functor check.
        return result.flatmap((InternalFunction)(new GenericInternalFunction(this, 1, new object[] { exp, env, globals })));
    }

    public Flowable AddBindingFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
        // The frame that addBinding returns is the clause result; it binds z12761 to the whole
        // matched expression.
        cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable)exp));
        return cframe;
    }

    public Flowable MatchDefinitionFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null) {
            return RequireSingleFrame(((Compound)exp).cdr, cframe, env, globals);
        }else
            return KStream.theEmptyStream;
    }

    /// <summary>
    /// Requires exactly one argument after the functor: an m2624 form with one argument passes,
    /// while one with none or two fails.
    /// </summary>
    public Flowable RequireSingleFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (!(exp == Compound.nil)) {
            if (exp.cdr == Compound.nil) {
                return cframe;
            }
        }
        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Runs three steps in a fixed order. First it defines m2772 as the result of applying
    /// the_sexecuting(m2766, value of z12761) to a list built from m2644. Then it calls m2760 with
    /// the values of m2772 and z12761, and finally it returns m2772's value. The second step reads
    /// m2772, so it must run after the definition; forceAllSolutions is called on both results.
    /// </summary>
    public Flowable DefineAndApplyVariable(Environment env, Globals globals) {
        ((Sexp)env.defineVariable(KnownSymbols.m2772, MUtils.the_sexecuting(KnownSymbols.m2766, (Flowable)env.lookupVariable(KnownSymbols.z12761)).apply(((Flowable)env.lookupVariable(KnownSymbols.m2644)).crossCons(Compound.nil), null, globals))).forceAllSolutions();
        ((Flowable)env.lookupVariable(KnownSymbols.m2760).apply(((Flowable)env.lookupVariable(KnownSymbols.m2772)).crossCons(((Flowable)env.lookupVariable(KnownSymbols.z12761)).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
        return env.lookupVariable(KnownSymbols.m2772);
    }

    /// <summary>
    /// Same one-element shape as ExtractSingleExpression, but the element must be a z12809 form
    /// with no arguments.
    /// </summary>
    public Flowable ExtractSingleFunctorArgument(Compound exp, Environment env, Globals globals) {
        Frame cframe = PairFrame.nil;
        if (!(exp == Compound.nil)) {
            if (exp.cdr == Compound.nil) {
                return MatchSingleFunctor(exp.car, cframe, env, globals);
            }
        }
        return KStream.theEmptyStream;
    }

    public Flowable MatchSingleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12809)) != null) {
            return RequireEmptyFrame(((Compound)exp).cdr, cframe, env, globals);
        }else
            return KStream.theEmptyStream;
    }

    public Flowable RequireEmptyFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
        if (exp == Compound.nil) {
            return cframe;
        } else {
            return KStream.theEmptyStream;
        }
    }

    /// <summary>
    /// Body of clause 0: returns the value bound to m2644 in the environment, since the matched
    /// frame carries no bindings.
    /// </summary>
    public Flowable LookupArgumentList(Environment env, Globals globals) {
        return env.lookupVariable(KnownSymbols.m2644);
    }

    private int closureid = 0;
    public DefinitionRule(int cid, Environment env, Globals globals) : base(env) {
        closureid = cid;
    }

    override
    public Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable foo__protected__ = null;
        switch (closureid) {

        case 3:
            if (args == Compound.nil) {
                foo__protected__ = PairFrame.nil;
                result = RunWithNoArguments(env.adjoin(foo__protected__.getHead()), globals);
            } else foo__protected__ = KStream.theEmptyStream;
            break;

        case 2:
            if (args == Compound.nil) {
                foo__protected__ = PairFrame.nil;
                result = RunWithCrossedArguments(env.adjoin(foo__protected__.getHead()), globals);
            } else foo__protected__ = KStream.theEmptyStream;
            break;

        case 1:
            foo__protected__ = ExtractSingleExpression(args, this.env, globals);
            if (foo__protected__ != KStream.theEmptyStream) {
                // Single-answer mode adjoins only the first frame, which carries the z12761
                // binding made by AddBindingFrame.
                if (exp != KnownSymbols.z12789) {
                    result = DefineAndApplyVariable(env.adjoin(foo__protected__.getHead()), globals);
                } else {
                    result = foo__protected__.flatmap((InternalFunction)(new GenericInternalFunction(this, 2, globals)));
                }
            }            
            break;

        case 0:
            foo__protected__ = ExtractSingleFunctorArgument(args, this.env, globals);
            if (foo__protected__ != KStream.theEmptyStream) {
                if (exp != KnownSymbols.z12789) {
                    result = LookupArgumentList(env.adjoin(foo__protected__.getHead()), globals);
                } else {
                    result = foo__protected__.flatmap((InternalFunction)(new GenericInternalFunction(this, 0, globals)));
                }
            }            
            break;
        }
        // Same failure rule as SingleArgumentRule.apply.
        if (foo__protected__ == KStream.theEmptyStream) {
            if (exp == KnownSymbols.z12789) {
                result = KStream.theEmptyStream;
            } else if (exp is SymbolAtom) {
                result = exp;
            } else
                throw new OutOfTheLanguageException(exp);
        }
        return result;
    }

    override
    public Flowable call(int label, object[] state, Sexp arg) {
        Flowable result__protected__ = null;
        switch (label) {

        case (0):
            InternalFunction.addjoinresult = env.adjoin(arg.getHead());
            result__protected__ = LookupArgumentList(InternalFunction.addjoinresult, (Globals)state[0]);
            break;

        case (1):
            // Label 1 is part of matching rather than a clause body: arg is a frame from
            // MatchDefinitionFunctor, and state holds exp, env and globals in the order
            // FlatMapExpression packed them.
            result__protected__ = AddBindingFrame((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);            
            break;

        case (2):
            // Label 2 runs clause 1's body for each frame in z12789 mode, reading state[0] as the
            // Globals given in apply.
            InternalFunction.addjoinresult = env.adjoin(arg.getHead());
            result__protected__ = DefineAndApplyVariable(InternalFunction.addjoinresult, (Globals)state[0]);
            break;
        }
        return result__protected__;
    }
}
}
