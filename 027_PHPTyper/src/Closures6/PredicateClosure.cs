/*
 * Two closure classes, each of which picks its behaviour from an integer id given at construction,
 * so one class serves several small functions. apply first checks the argument list against a
 * pattern: no arguments, or exactly one argument of a given shape. A match yields a frame, which
 * is adjoined to the captured environment before the body for that id runs. When exp is
 * KnownSymbols.z12789, the frame stream is flatmapped through a GenericInternalFunction that
 * re-enters call with a label and a saved state array, so the labels in call must match the
 * __method__index__ values set in apply. When the match fails, apply returns the empty stream,
 * returns exp if it is a symbol, or throws.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6 {

[Serializable]
public class PredicateClosure : ClosureAtom
{

    /// <summary>
    /// Re-entry point for the flatmap continuation that apply builds in case 3. Label 0 is the only
    /// label handled; any other label returns null. state[0] carries the Globals because this
    /// signature has no Globals parameter.
    /// </summary>
    public override Flowable call(int  label, object[] state, Sexp arg)
    {
        Flowable result = null;
        
        switch(label) {
        case 0: {
            // The static InternalFunction.addjoinresult is written here and read on the next line,
            // so its value only matters between these two statements.
            InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
            result = ReturnTrue(InternalFunction.addjoinresult, (Globals)state[0]);
            break; }
        }


        return result;
    }

    /// <summary>
    /// Chooses the branch of apply; it is set once by the constructor and keeps its default of 0
    /// otherwise.
    /// </summary>
    int closureid =  0;

    public PredicateClosure(int  cid, Environment env, Globals globals) : base(env)
    {
        this.closureid = cid;
    }
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
        Flowable result = null;
        Flowable argsValue = null;
        
        // Each case leaves argsValue as either a frame or KStream.theEmptyStream, and the fallback
        // after the switch depends on that. An id outside 0 to 3 leaves argsValue and result null,
        // so apply returns null.
        switch(closureid) {
        case 3: {
            argsValue = EvaluateSingleArgument(args, env, globals);
            if (argsValue != KStream.theEmptyStream) {
            // For any exp other than z12789, only the head frame of the match is used. For z12789,
            // every element of the stream is processed by flatmap.
            if (exp != KnownSymbols.z12789) {
            result = ReturnTrue(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            Flowable stream = argsValue;
            PredicateClosure __Context__ = this;
            int __method__index__ = 0;
            object[] __state__ = new object[] { globals };
            // Index 0 routes each stream element back to call label 0, which rebuilds the
            // environment and returns TRUE.
            GenericInternalFunction continuation = new GenericInternalFunction(__Context__, __method__index__, __state__);
            result = stream.flatmap(continuation);
            }}
            break; }
        case 2: {
            // Checks only that there is exactly one argument, then answers FALSE for it.
            argsValue = BindSingleArgument(args, env, globals);
            if (argsValue != KStream.theEmptyStream) {
            result = ReturnFalse(env.adjoin((Frame)argsValue.getHead()), globals);
            }
            break; }
        case 1: {
            // Cases 1 and 0 accept only an empty argument list and use PairFrame.nil as the frame;
            // any argument makes the call fail.
            if (args == Compound.nil) {
            argsValue = PairFrame.nil;
            result = ApplyEmptyCall(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            argsValue = KStream.theEmptyStream;
            }
            break; }
        case 0: {
            if (args == Compound.nil) {
            argsValue = PairFrame.nil;
            result = ApplyCachedCall(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            argsValue = KStream.theEmptyStream;
            }
            break; }
        }


        // Failure handling shared by all cases. Under z12789 the result is an empty stream, a
        // symbol exp is passed through unchanged, and any other exp raises
        // OutOfTheLanguageException.
        if (argsValue == KStream.theEmptyStream) {
        if (exp == KnownSymbols.z12789) {
        result = KStream.theEmptyStream;
 } else {
        if (exp is SymbolAtom) {
        result = exp;
 } else {
        throw new OutOfTheLanguageException(exp);
        }}}
        return result;
    }

    /// <summary>
    /// Requires exactly one argument. For example, (x) goes on to EvaluateFunctorArguments with x,
    /// while () or (x y) gives the empty stream.
    /// </summary>
    public Flowable EvaluateSingleArgument(Compound exp, Environment env, Globals globals) {
        Flowable result = null;

        Frame cframe = PairFrame.nil;
        if (exp != Compound.nil) {
        if (exp.cdr == Compound.nil) {
        result = EvaluateFunctorArguments(exp.car, cframe, env, globals);
 } else {
        result = KStream.theEmptyStream;
        }} else {
        result = KStream.theEmptyStream;
        }

        return result;
    }

    public Flowable EvaluateFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Flowable result = null;

        // The reassigned exp is non-null only when the check against z12841 passes. Its cdr must
        // then be nil, so a checked form with trailing elements fails.
        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12841)) != null) {
        result = ReturnFrameIfEmpty(((Compound)exp).cdr, cframe, env, globals);
 } else {
        result = KStream.theEmptyStream;
        }

        return result;
    }

    /// <summary>
    /// Returns the unchanged frame as the success value, or the empty stream as the failure marker.
    /// </summary>
    public Flowable ReturnFrameIfEmpty(Compound exp, Frame cframe, Environment env, Globals globals) {
        Flowable result = null;

        if (exp == Compound.nil) {
        result = cframe;
 } else {
        result = KStream.theEmptyStream;
        }

        return result;
    }

    /// <summary>
    /// Ignores both parameters; the adjoined environment exists only for a uniform calling shape.
    /// </summary>
    public Flowable ReturnTrue(Environment env, Globals globals) {
        Flowable result = null;

        result = Globals.TRUE;

        return result;
    }

    /// <summary>
    /// Has the same arity rule as EvaluateSingleArgument but does not inspect or bind the argument.
    /// </summary>
    public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
        Flowable result = null;

        Frame cframe = PairFrame.nil;
        if (exp != Compound.nil) {
        if (exp.cdr == Compound.nil) {
        result = cframe;
 } else {
        result = KStream.theEmptyStream;
        }} else {
        result = KStream.theEmptyStream;
        }

        return result;
    }

    public Flowable ReturnFalse(Environment env, Globals globals) {
        Flowable result = null;

        result = Globals.FALSE;

        return result;
    }

    public Flowable ApplyEmptyCall(Environment env, Globals globals) {
        Flowable result = null;

        // Calls the value bound to z12841 with an empty argument list and a null exp.
        result = env.lookupVariable(KnownSymbols.z12841).apply(Compound.nil, null, globals);

        return result;
    }

    public Flowable ApplyCachedCall(Environment env, Globals globals) {
        Flowable result = null;

        Flowable function = env.lookupVariable(KnownSymbols.m2742);
        Compound arguments;
        // Builds the one-element argument list holding TypeLabels.m5166 on first use and stores it
        // in TypeLabels.z15167. Later calls reuse that same Compound.
        if (TypeLabels.z15167 == null) {
        arguments = new Compound(TypeLabels.m5166, Compound.nil);
        TypeLabels.z15167 = arguments;
 } else {
        arguments = TypeLabels.z15167;
        }
        result = function.apply(arguments, null, globals);

        return result;
    }

}


[Serializable]
public class MatchClosure2 : ClosureAtom
{

    /// <summary>
    /// Label 0 filters the results of ContinueWithMatch: state[0] is the match frame, and each
    /// non-FALSE element yields that frame. Label 1 serves apply case 2 with state[0] as the
    /// Globals.
    /// </summary>
    public override Flowable call(int  label, object[] state, Sexp arg)
    {
        Flowable result = null;
        
        switch(label) {
        case 0: {
            if (arg != Globals.FALSE) {
            result = (Flowable)state[0];
 } else {
            // Returns directly, so a FALSE element contributes nothing to the flatmapped stream.
            return KStream.theEmptyStream;
            }
            break; }
        case 1: {
            InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
            result = ResolveMatchValue(InternalFunction.addjoinresult, (Globals)state[0]);
            break; }
        }


        return result;
    }

    /// <summary>
    /// Chooses the branch of apply; it is set once in the constructor.
    /// </summary>
    int closureid =  0;

    public MatchClosure2(int  cid, Environment env, Globals globals) : base(env)
    {
        this.closureid = cid;
    }
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
        Flowable result = null;
        Flowable argsValue = null;
        
        switch(closureid) {
        // Case 3 accepts only an empty argument list and calls the value bound to z12841.
        case 3: {
            if (args == Compound.nil) {
            argsValue = PairFrame.nil;
            result = EvaluateNoArguments(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            argsValue = KStream.theEmptyStream;
            }
            break; }
        case 2: {
            argsValue = MatchSingleArgument(args, env, globals);
            if (argsValue != KStream.theEmptyStream) {
            // Mirrors PredicateClosure case 3, but the result is the value of m2644 in the
            // extended environment instead of TRUE.
            if (exp != KnownSymbols.z12789) {
            result = ResolveMatchValue(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            Flowable stream = argsValue;
            MatchClosure2 __Context__ = this;
            int __method__index__ = 1;
            object[] __state__ = new object[] { globals };
            // Index 1 routes each frame in the stream to call label 1.
            GenericInternalFunction continuation = new GenericInternalFunction(__Context__, __method__index__, __state__);
            result = stream.flatmap(continuation);
            }}
            break; }
        case 1: {
            if (args == Compound.nil) {
            argsValue = PairFrame.nil;
            result = ReturnMatchTrue(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            argsValue = KStream.theEmptyStream;
            }
            break; }
        case 0: {
            if (args == Compound.nil) {
            argsValue = PairFrame.nil;
            result = ApplyMatchCall(env.adjoin((Frame)argsValue.getHead()), globals);
 } else {
            argsValue = KStream.theEmptyStream;
            }
            break; }
        }


        if (argsValue == KStream.theEmptyStream) {
        if (exp == KnownSymbols.z12789) {
        result = KStream.theEmptyStream;
 } else {
        if (exp is SymbolAtom) {
        result = exp;
 } else {
        throw new OutOfTheLanguageException(exp);
        }}}
        return result;
    }

    /// <summary>
    /// Identical in effect to PredicateClosure.ApplyEmptyCall.
    /// </summary>
    public Flowable EvaluateNoArguments(Environment env, Globals globals) {
        Flowable result = null;

        result = env.lookupVariable(KnownSymbols.z12841).apply(Compound.nil, null, globals);

        return result;
    }

    /// <summary>
    /// Accepts exactly one argument and passes it on to MatchIfType; zero or several arguments give
    /// the empty stream.
    /// </summary>
    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
        Flowable result = null;

        Frame cframe = PairFrame.nil;
        if (exp != Compound.nil) {
        if (exp.cdr == Compound.nil) {
        result = MatchIfType(exp.car, cframe, env, globals);
 } else {
        result = KStream.theEmptyStream;
        }} else {
        result = KStream.theEmptyStream;
        }

        return result;
    }

    public Flowable MatchIfType(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Flowable result = null;

        // The argument must satisfy AMHelper.isType for z12765. It is then bound to z12761, and
        // the resulting frame goes through ContinueWithMatch.
        if (AMHelper.isType(KnownSymbols.z12765, exp, env, globals)) {
        result = ContinueWithMatch(AddMatchBinding(exp, cframe, env, globals), env, globals);
 } else {
        result = KStream.theEmptyStream;
        }

        return result;
    }

    /// <summary>
    /// Runs the test in ApplyMatchBinding against the new binding and keeps matchresult only where
    /// that test is not FALSE. An empty test result gives empty, and a singleton FALSE gives empty.
    /// A singleton of any other value returns the frame itself. A longer stream is flatmapped
    /// through call label 0, so a stream of TRUE, FALSE, TRUE yields the frame twice.
    /// </summary>
    public Flowable ContinueWithMatch(Flowable matchresult, Environment env, Globals globals) {
        Flowable result = null;

        if (matchresult == KStream.theEmptyStream) {
        result = KStream.theEmptyStream;
 } else {
        Flowable newenv = null;
        // matchresult has been checked against the empty stream above, so it is cast to a Frame
        // here.
        newenv = ApplyMatchBinding(env.adjoin((Frame)matchresult), globals);
        if (newenv == KStream.theEmptyStream) {
        newenv = KStream.theEmptyStream;
 } else {
        if (newenv.isSingletonStream()) {
        if (newenv != Globals.FALSE) {
        newenv = matchresult;
 } else {
        newenv = KStream.theEmptyStream;
        }} else {
        Flowable stream = newenv;
        MatchClosure2 __Context__ = this;
        int __method__index__ = 0;
        object[] __state__ = new object[] { matchresult };
        GenericInternalFunction continuation = new GenericInternalFunction(__Context__, __method__index__, __state__);
        newenv = stream.flatmap(continuation);
        }}
        result = newenv;
        }

        return result;
    }

    public Flowable ApplyMatchBinding(Environment env, Globals globals) {
        Flowable result = null;

        // Calls the value bound to z15155 with the two-element list (value of z12761, value of
        // m2644), built by crossCons onto nil.
        Flowable outputenv = env.lookupVariable(KnownSymbols.z15155).apply(env.lookupVariable(KnownSymbols.z12761).crossCons(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil)), null, globals);
        result = outputenv;

        return result;
    }

    /// <summary>
    /// Returns the result of addBinding on cframe, which then serves as the frame ContinueWithMatch
    /// adjoins.
    /// </summary>
    public Flowable AddMatchBinding(Sexp exp, Frame cframe, Environment env, Globals globals) {
        Flowable result = null;

        result = 
                cframe.addBinding(new Binding(KnownSymbols.z12761, exp));
        return result;
    }

    public Flowable ResolveMatchValue(Environment env, Globals globals) {
        Flowable result = null;

        // Returns the value bound to m2644 as the closure result, with no further evaluation.
        result = env.lookupVariable(KnownSymbols.m2644);

        return result;
    }

    public Flowable ReturnMatchTrue(Environment env, Globals globals) {
        Flowable result = null;

        // Ignores the environment and always yields Globals.TRUE.
        result = Globals.TRUE;

        return result;
    }

    public Flowable ApplyMatchCall(Environment env, Globals globals) {
        Flowable result = null;

        Flowable e = env.lookupVariable(KnownSymbols.m2644);
        // Calls the value bound to m2624 with a one-element list that holds the value of m2644.
        result = env.lookupVariable(KnownSymbols.m2624).apply(e.crossCons(Compound.nil), null, globals);

        return result;
    }

}

}
