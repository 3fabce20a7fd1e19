/*
 * Tests whether an expression passes the type-literal rule. It binds the expression to x in a
 * fresh frame, adjoins that frame to the environment, and applies number?, then string?, then
 * boolean? to x until one yields something other than FALSE. Each step flatmaps its result into a
 * GenericInternalFunction built with a label and state, and the labels 0 to 3 used here match the
 * cases in call, which runs the next step. A match yields the binding frame, no match yields the
 * empty stream, and a symbolic predicate result throws.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.given;
using ASTNode = Zenletia.Kablok.Runtime.utils.ASTNode;
using MatchableUnparser = Zenletia.Kablok.Runtime.utils.MatchableUnparser;
using SymbolTable = Zenletia.Kablok.Runtime.parser.SymbolTable;
using actinstance = Zenletia.Kablok.Runtime.evaluator.actinstance;
using Sexp = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using BooleanAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BooleanAtom;
using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using InternalSymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.InternalSymbolAtom;
using IntegerAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom;
using DecimalAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.DecimalAtom;
using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using Cons = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Cons;
using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using KStream = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Frame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using PairFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using Property = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property;
using Arity = Zenletia.Kablok.Runtime.evaluator.environments.Arity;
using UnknownArityException = Zenletia.Kablok.Runtime.evaluator.environments.UnknownArityException;
using ArityVerifier = Zenletia.Kablok.Runtime.evaluator.environments.ArityVerifier;
using VerifyResult = Zenletia.Kablok.Runtime.evaluator.environments.VerifyResult;
using DynamicFunction = Zenletia.Kablok.Runtime.evaluator.streams.DynamicFunction;
using GenericInternalFunction = Zenletia.Kablok.Runtime.utils.GenericInternalFunction;
using Callcc = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Callcc;
using Dynamicwind = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Dynamicwind;
using Continuation = Zenletia.Kablok.Runtime.evaluator.streams.continuations.Continuation;
using UnknownVariableException = Zenletia.Kablok.Runtime.exceptions.UnknownVariableException;
using UnknownErrorException = Zenletia.Kablok.Runtime.exceptions.UnknownErrorException;
using ArgumentException = Zenletia.Kablok.Runtime.exceptions.ArgumentException;
using RuntimeException = Zenletia.Kablok.Runtime.exceptions.RuntimeException;
using Evaluator = Zenletia.Kablok.Runtime.evaluator.Evaluator;
using evalInfo = Zenletia.Kablok.Runtime.evaluator.evalInfo;
using Evaluable = Zenletia.Kablok.Runtime.evaluator.Evaluable;
using Globals = Zenletia.Kablok.Runtime.evaluator.Globals;
using Corefuncs = Zenletia.Kablok.Runtime.evaluator.Corefuncs;
using AnnotationAPI = Zenletia.Kablok.Runtime.evaluator.AnnotationAPI;
using PrimitiveFunction = Zenletia.Kablok.Runtime.evaluator.PrimitiveFunction;
using PrimitiveProcedure = Zenletia.Kablok.Runtime.evaluator.PrimitiveProcedure;

namespace PHPTyper.PairTypes
{
    [Serializable()]
    public class TypeLiteralRule : Property
    {
        /// <summary>
        /// The label picks the continuation. Label 2 follows number?, 1 follows string?, 0 follows
        /// boolean?, and 3 is FilterMatches' check of each element, where state[0] is the match
        /// frame. For labels 0 to 2, state[0] and state[1] are the environment and globals. Any
        /// other label leaves result null.
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            Flowable result = null;
            switch(label) {
            case 0: result =  ReduceFalseConstant(arg, (Environment)state[0], (Globals)state[1]); break;
            case 1: result =  ReduceBooleanPredicate(arg, (Environment)state[0], (Globals)state[1]); break;
            case 2: result =  ReduceStringPredicate(arg, (Environment)state[0], (Globals)state[1]); break;
            // For label 3, a non-FALSE element keeps the match by yielding the frame, while FALSE
            // yields the empty stream, so the flatmap drops it.
            case 3: if (arg != Globals.FALSE) result = (Flowable)state[0];
                else return KStream.theEmptyStream; break;
            }
            return result;
        }
        /// <summary>
        /// Construction registers the rule itself as a variable under TypeLiteralSymbol in the
        /// given environment, besides storing env and globals.
        /// </summary>
        public TypeLiteralRule(Environment e,Globals g) {
            this.env = e;
            this.globals = g;
            this.type       = KnownSymbols.TypeLiteralSymbol;
            env.defineVariable(KnownSymbols.TypeLiteralSymbol, this);
        }

        /// <summary>
        /// The env and globals passed to this method, not the ones stored by the constructor, are
        /// the ones in which the predicates and x are looked up.
        /// </summary>
        public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
            Flowable resEval = null;
            // Starting from PairFrame.nil makes x the only binding the match adds on top of the
            // environment.
            Frame cframe = PairFrame.nil;

            resEval =  FilterMatches(BindExpression(exp, cframe, env, globals), env, globals);
                return resEval;
            
        }
        public Flowable FilterMatches(Flowable matchresult, Environment env, Globals globals) {
            if (matchresult == KStream.theEmptyStream)
                return KStream.theEmptyStream;
            else {
                Flowable satype = null;
                // Adjoining the match frame to env makes the lookups of x in ApplyToEnvironment
                // resolve to the matched expression.
                satype =  ApplyToEnvironment(env.adjoin((Frame)matchresult), globals);
                if (satype == KStream.theEmptyStream)
                    satype =  KStream.theEmptyStream;
                else if (satype.isSingletonStream()) {
                    if (satype != Globals.FALSE)
                        satype =  matchresult;
                            else
                        satype =  KStream.theEmptyStream;
                    }
                else satype =  satype.flatmap(new GenericInternalFunction(this, 3, matchresult));
                return satype;
            }
        }

        public Flowable ApplyToEnvironment(Environment env, Globals globals) {
            // Passes the value of x as the only argument to number?, then hands each result on to
            // ReduceStringPredicate through label 2.
            Flowable ares = env.lookupVariable(KnownSymbols.NumberQuerySymbol).apply(env.lookupVariable(KnownSymbols.FrameVariableSymbol).crossCons(Compound.nil), null, globals);
            return ares.flatmap(new GenericInternalFunction(this, 2, env, globals));
        }

        public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
            // addBinding's return value is what carries the new binding, so the reassigned cframe,
            // not the parameter as passed, is returned as the match.
            cframe = cframe.addBinding(new Binding(KnownSymbols.FrameVariableSymbol, exp));
            return cframe;
        }

        public Flowable ReduceStringPredicate(Sexp arg, Environment env, Globals globals) {
            // Each reduce step throws if the previous predicate returned a symbolic value, so a
            // predicate that does not reduce to a constant aborts the whole match instead of
            // counting as FALSE.
            if (arg.symbolicP())
                throw new UnknownErrorException(@"Condition not reducible to constant");
            // Only FALSE moves on to the next predicate. Any other constant is returned as it is
            // and ends the chain.
            if (arg == Globals.FALSE) {
                Flowable tres222 = env.lookupVariable(KnownSymbols.StringQuerySymbol).apply(env.lookupVariable(KnownSymbols.FrameVariableSymbol).crossCons(Compound.nil), null, globals);
                return tres222.flatmap(new GenericInternalFunction(this, 1, env,globals));
            }
            else
                return arg;
        }
        
        public Flowable ReduceBooleanPredicate(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP())
                throw new UnknownErrorException(@"Condition not reducible to constant");
            if (arg == Globals.FALSE) {
                Flowable tres211 = env.lookupVariable(KnownSymbols.BooleanQuerySymbol).apply(env.lookupVariable(KnownSymbols.FrameVariableSymbol).crossCons(Compound.nil), null, globals);
                return tres211.flatmap(new GenericInternalFunction(this, 0, env,globals));
            }
            else
                return arg;
        }

        /// <summary>
        /// Last step of the chain: after the symbolic check it passes the boolean? result through
        /// unchanged, so FALSE here means none of the three predicates held.
        /// </summary>
        public Flowable ReduceFalseConstant(Sexp arg, Environment env, Globals globals) {
            if (arg.symbolicP())
                throw new UnknownErrorException(@"Condition not reducible to constant");
            if (arg == Globals.FALSE)
                    return Globals.FALSE;
                else
                    return arg;
        }
    } // end of TypeLiteralRule
} // end of PHPTyper.PairTypes
