/*
 * Three closure classes, each a set of numbered cases that a single apply method selects between
 * using the id passed to the constructor. For most cases a Match method checks that the argument
 * list holds exactly one value, sometimes of a required type, and binds it in a fresh frame. apply
 * then adjoins that frame to the captured environment and runs the matching Eval method. Eval
 * methods read, set or define variables through that environment, so symbols such as z18003,
 * z18005 and z17997 that one class sets are the ones other cases here read. When no case matches,
 * apply returns an empty stream, returns the symbol it was given, or throws.
 */
using PHPTyper;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;

namespace PHPTyper.Closures8{
/// <summary>
/// Five cases, numbered 0 to 4. Case 3 builds a case-4 instance of this class over its own adjoined
/// environment, so case 4 is only ever reached as a callback created here or elsewhere.
/// </summary>
[System.Serializable]
public class PairFunctor : ClosureAtom {
    /// <summary>
    /// Accepts only a one-element list. For (v), m7916 is bound to v. For () or (a b) it returns
    /// the empty stream, which apply treats as no match.
    /// </summary>
    public Flowable MatchCase3(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(new Binding(SymbolTable2.m7916, (Flowable) (exp.car)));

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Calls the function held in m8064 with two arguments: a new case-4 closure over env, then the
    /// value bound to m7916. The argument list is built by consing onto Compound.nil.
    /// </summary>
    public Flowable EvalCase3(Environment env, Globals globals) {
        return env.lookupVariable(SymbolTable2.m8064).apply(new PairFunctor(4, env, globals).crossCons(env.lookupVariable(SymbolTable2.m7916).crossCons(Compound.nil)), null, globals);
    }

    public Flowable MatchCase4(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(new Binding(SymbolTable2.m8066, (Flowable) (exp.car)));

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Applies the callable that MUtils.the_sexecuting yields for z17943 and the value bound to
    /// m8066. It passes the current value of z17997 as the only argument.
    /// </summary>
    public Flowable EvalCase4(Environment env, Globals globals) {
        return MUtils.the_sexecuting(SymbolTable2.z17943, env.lookupVariable(SymbolTable2.m8066)).apply(env.lookupVariable(SymbolTable2.z17997).crossCons(Compound.nil), null, globals);
    }

    public Flowable MatchCase2(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(new Binding(SymbolTable2.z18059, (Flowable) (exp.car)));

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Stores the bound argument into z18005 and forces that assignment, so the set has taken
    /// effect before z17997 is read and returned.
    /// </summary>
    public Flowable EvalCase2(Environment env, Globals globals) {
        env.setVariable(SymbolTable2.z18005, env.lookupVariable(SymbolTable2.z18059)).forceAllSolutions();

        return env.lookupVariable(SymbolTable2.z17997);
    }

    /// <summary>
    /// Takes no arguments; it reads back the value that case 2 stores in z18005.
    /// </summary>
    public Flowable EvalCase1(Environment env, Globals globals) {
        return env.lookupVariable(SymbolTable2.z18005);
    }

    public Flowable MatchCase0(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            // The type check runs only after the one-element shape test succeeds. A failed check
            // returns the empty stream rather than a frame without the binding.
            if (AMHelper.isType(SymbolTable2.z17993, exp.car, env, globals)) {
                frame = frame.addBinding(new Binding(SymbolTable2.z18109, (Flowable) (exp.car)));
            }
            else {
                return KStream.theEmptyStream;
            }

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Runs four steps in order, forcing each one before the next. First it defines z18107 locally
    /// as the result of calling z18031 with no arguments, and every later step reads that new
    /// value.
    /// </summary>
    public Flowable EvalCase0(Environment env, Globals globals) {
        ((Sexp) (env.defineVariable(SymbolTable2.z18107, env.lookupVariable(SymbolTable2.z18031).apply(Compound.nil, null, globals)))).forceAllSolutions();

        // Applies the callable that MUtils.the_sexecuting yields for m8034 and z18107, passing the
        // current z18003 as its single argument.
        MUtils.the_sexecuting(SymbolTable2.m8034, env.lookupVariable(SymbolTable2.z18107)).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(Compound.nil), null, globals).forceAllSolutions();

        // Calls m8108 with the two-element list made of the new z18107 and the matched argument
        // z18109.
        env.lookupVariable(SymbolTable2.m8108).apply(env.lookupVariable(SymbolTable2.z18107).crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)), null, globals).forceAllSolutions();

        // The inner call runs first. It applies the callable that MUtils.the_sexecuting yields for
        // z18043 and the argument to no arguments, and its result becomes the single argument of
        // the m8046 callable on z18107.
        MUtils.the_sexecuting(SymbolTable2.m8046, env.lookupVariable(SymbolTable2.z18107)).apply(MUtils.the_sexecuting(SymbolTable2.z18043, env.lookupVariable(SymbolTable2.z18109)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();

        // Returns the object defined in the first step, after all three forced steps have run
        // against it.
        return env.lookupVariable(SymbolTable2.z18107);
    }

    /// <summary>
    /// Chooses which Match/Eval pair apply uses. It is fixed at construction.
    /// </summary>
    int closureid = 0;

    /// <summary>
    /// The environment goes to the ClosureAtom base and is read back as env in apply. Each
    /// Match/Eval pair runs against that captured environment, not the caller's.
    /// </summary>
    public PairFunctor(int cid, Environment env, Globals globals) : base(env) {
        closureid = cid;
    }

    /// <summary>
    /// frame doubles as a flag. It stays null when closureid has no case, so both result and the
    /// return value stay null and the fallback block below is skipped.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable frame = null;
        switch (closureid) {
            case 4: frame = MatchCase4(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase4(_env, globals);
                }

                break;
            case 3: frame = MatchCase3(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase3(_env, globals);
                }

                break;
            case 2: frame = MatchCase2(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase2(_env, globals);
                }

                break;
            // Case 1 has no Match method. It accepts only an empty argument list and adjoins the
            // empty PairFrame.nil.
            case 1:

                if (args == Compound.nil) {
                    frame = PairFrame.nil;

                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase1(_env, globals);
                }
                else {
                    frame = KStream.theEmptyStream;
                }

                break;
            case 0: frame = MatchCase0(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase0(_env, globals);
                }

                break;
        }

        // Reached when the selected case rejected the arguments. exp decides the outcome: the
        // m7956 symbol gives the empty stream, any other SymbolAtom is returned unchanged, and
        // anything else throws OutOfTheLanguageException.
        if (frame == KStream.theEmptyStream) {
            if (exp == SymbolTable2.m7956) {
                result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom) {
                result = exp;
            }
            else {
                throw new OutOfTheLanguageException(exp);
            }
        }

        return result;
    }
}

/// <summary>
/// Four cases, numbered 0 to 3. Cases 1 and 3 take one argument of type m8042, case 2 takes none,
/// and case 0 takes one argument of type m8030.
/// </summary>
[System.Serializable]
public class ListFunctor : ClosureAtom {
    public Flowable MatchCase3(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            if (AMHelper.isType(SymbolTable2.m8042, exp.car, env, globals)) {
                frame = frame.addBinding(new Binding(SymbolTable2.m8038, (Flowable) (exp.car)));
            }
            else {
                return KStream.theEmptyStream;
            }

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Calls m8048 with the current z18003 and the argument, then stores the result back into
    /// z18003. The return value is whatever setVariable returns.
    /// </summary>
    public Flowable EvalCase3(Environment env, Globals globals) {
        return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8048).apply(env.lookupVariable(SymbolTable2.z18003).crossCons(env.lookupVariable(SymbolTable2.m8038).crossCons(Compound.nil)), null, globals));
    }

    /// <summary>
    /// Reads back the value that cases 1 and 3 write to z18003.
    /// </summary>
    public Flowable EvalCase2(Environment env, Globals globals) {
        return env.lookupVariable(SymbolTable2.z18003);
    }

    public Flowable MatchCase1(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            if (AMHelper.isType(SymbolTable2.m8042, exp.car, env, globals)) {
                frame = frame.addBinding(new Binding(SymbolTable2.m8038, (Flowable) (exp.car)));
            }
            else {
                return KStream.theEmptyStream;
            }

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Same pattern as case 3, but it overwrites z18003 with the argument itself instead of
    /// combining it with the old value.
    /// </summary>
    public Flowable EvalCase1(Environment env, Globals globals) {
        return env.setVariable(SymbolTable2.z18003, env.lookupVariable(SymbolTable2.m8038));
    }

    public Flowable MatchCase0(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            // Checks a different type (m8030) than cases 1 and 3, and binds the argument under
            // m8028.
            if (AMHelper.isType(SymbolTable2.m8030, exp.car, env, globals)) {
                frame = frame.addBinding(new Binding(SymbolTable2.m8028, (Flowable) (exp.car)));
            }
            else {
                return KStream.theEmptyStream;
            }

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// The matched m8028 binding is not read here. The result is z18025 called with no arguments.
    /// </summary>
    public Flowable EvalCase0(Environment env, Globals globals) {
        return env.lookupVariable(SymbolTable2.z18025).apply(Compound.nil, null, globals);
    }

    int closureid = 0;

    public ListFunctor(int cid, Environment env, Globals globals) : base(env) {
        closureid = cid;
    }

    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable frame = null;
        switch (closureid) {
            case 3: frame = MatchCase3(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase3(_env, globals);
                }

                break;
            // Accepts only (). Any argument makes frame the empty stream, which sends control to
            // the fallback below.
            case 2:

                if (args == Compound.nil) {
                    frame = PairFrame.nil;

                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase2(_env, globals);
                }
                else {
                    frame = KStream.theEmptyStream;
                }

                break;
            case 1: frame = MatchCase1(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase1(_env, globals);
                }

                break;
            case 0: frame = MatchCase0(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase0(_env, globals);
                }

                break;
        }

        // Same rejection handling as in PairFunctor: the m7956 symbol gives the empty stream,
        // another SymbolAtom is returned as is, and other values throw.
        if (frame == KStream.theEmptyStream) {
            if (exp == SymbolTable2.m7956) {
                result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom) {
                result = exp;
            }
            else {
                throw new OutOfTheLanguageException(exp);
            }
        }

        return result;
    }
}

/// <summary>
/// Four cases, numbered 0 to 3. Cases 0 and 3 each take one untyped argument and store it, and
/// cases 1 and 2 take none. Case 0 writes z17997, which PairFunctor's cases 2 and 4 read.
/// </summary>
[System.Serializable]
public class CountFunctor : ClosureAtom {
    public Flowable MatchCase3(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(new Binding(SymbolTable2.z18017, (Flowable) (exp.car)));

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Stores the argument into z18001, the value that case 2 returns.
    /// </summary>
    public Flowable EvalCase3(Environment env, Globals globals) {
        return env.setVariable(SymbolTable2.z18001, env.lookupVariable(SymbolTable2.z18017));
    }

    public Flowable EvalCase2(Environment env, Globals globals) {
        return env.lookupVariable(SymbolTable2.z18001);
    }

    /// <summary>
    /// Ignores the environment and always yields Globals.FALSE.
    /// </summary>
    public Flowable EvalCase1(Environment env, Globals globals) {
        return Globals.FALSE;
    }

    public Flowable MatchCase0(Compound exp, Environment env, Globals globals) {
        Frame frame = PairFrame.nil;

        if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(new Binding(SymbolTable2.m7998, (Flowable) (exp.car)));

            return frame;
        }

        return KStream.theEmptyStream;
    }

    /// <summary>
    /// Sets z17997 to the matched argument and returns the result of setVariable.
    /// </summary>
    public Flowable EvalCase0(Environment env, Globals globals) {
        return env.setVariable(SymbolTable2.z17997, env.lookupVariable(SymbolTable2.m7998));
    }

    int closureid = 0;

    public CountFunctor(int cid, Environment env, Globals globals) : base(env) {
        closureid = cid;
    }

    public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable result = null;
        Flowable frame = null;
        switch (closureid) {
            case 3: frame = MatchCase3(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase3(_env, globals);
                }

                break;
            // Cases 2 and 1 share the same empty-argument rule and differ only in which Eval
            // method runs.
            case 2:

                if (args == Compound.nil) {
                    frame = PairFrame.nil;

                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase2(_env, globals);
                }
                else {
                    frame = KStream.theEmptyStream;
                }

                break;
            case 1:

                if (args == Compound.nil) {
                    frame = PairFrame.nil;

                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase1(_env, globals);
                }
                else {
                    frame = KStream.theEmptyStream;
                }

                break;
            case 0: frame = MatchCase0(args, env, globals);

                if (frame != KStream.theEmptyStream) {
                    var _env = env.adjoin((Frame) (frame.getHead()));

                    result = EvalCase0(_env, globals);
                }

                break;
        }

        // If both Match and the empty-argument test fail, exp alone decides between the empty
        // stream, echoing the symbol, or throwing.
        if (frame == KStream.theEmptyStream) {
            if (exp == SymbolTable2.m7956) {
                result = KStream.theEmptyStream;
            }
            else if (exp is SymbolAtom) {
                result = exp;
            }
            else {
                throw new OutOfTheLanguageException(exp);
            }
        }

        return result;
    }
}
}
