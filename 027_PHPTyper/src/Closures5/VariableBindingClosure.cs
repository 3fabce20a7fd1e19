/*
 * Two serializable closures, each of which copies its single call argument into one of four fixed
 * environment variables, chosen by the id given at construction. In apply, the id picks a
 * Bind/Store pair. Bind checks that the argument list has exactly one element and wraps it in a
 * new frame under a parameter symbol. Store then runs in the closure's environment extended with
 * that frame, looks the parameter up and passes it to setVariable under a target symbol. If the
 * argument count is wrong, apply falls back to a rule based on the expression kind.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using atom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Atom;
using string_atom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures5 {
    /// <summary>
    /// Ids 3, 2, 1 and 0 store into ExtSymboltableType, ExtSymboltableEnvStar, TyperProjectName and
    /// ModuleName, in that order.
    /// </summary>
    [System.Serializable]
    public class VariableBindingClosure : ClosureAtom{
        
        /// <summary>
        /// Fixed at construction and read only by the switch in apply, so one instance always
        /// writes the same target variable.
        /// </summary>
        private int closureid=0;
        public VariableBindingClosure
            (int cid, Environment env, Globals globals) : 
                base(env){
            closureid = cid;
        }

        /// <summary>
        /// For args (t) this returns a frame binding ValueSymbol to t. For no arguments, or for two
        /// or more such as (t u) where cdr is not nil, it returns theEmptyStream, which apply
        /// treats as a failed match.
        /// </summary>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValueSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// The lookup finds the value only because apply adjoined the frame from BindFirstArgument
        /// before calling this. The result of setVariable is returned as the closure's result.
        /// </summary>
        public Flowable StoreFirstArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.ExtSymboltableType, env.lookupVariable(TyperSymbols.ValueSymbol));
        }

        /// <summary>
        /// Binds EnvSymbol, not ValSymbol, so StoreSecondArgument must look up EnvSymbol to find
        /// the value.
        /// </summary>
        public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.EnvSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreSecondArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.ExtSymboltableEnvStar, env.lookupVariable(TyperSymbols.EnvSymbol));
        }

        /// <summary>
        /// Both the third and fourth pairs bind ValSymbol; only their Store targets differ.
        /// </summary>
        public Flowable BindThirdArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreThirdArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.TyperProjectName, env.lookupVariable(TyperSymbols.ValSymbol));
        }

        public Flowable BindFourthArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreFourthArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.ModuleName, env.lookupVariable(TyperSymbols.ValSymbol));
        }

        /// <summary>
        /// With a matching argument count the result is whatever setVariable returns. With a wrong
        /// count, a CallXOperator expression yields theEmptyStream, any other symbol is returned
        /// unchanged, and any non-symbol raises OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable outResult = null;
            Flowable bindings = null;
            
            // An id outside 0–3 matches no case, so bindings and outResult both stay null. The
            // fallback test is then false and apply returns null.
            switch(closureid){
                case 3: 
                    bindings = BindFirstArgument(args, env, globals);
                    // The frame is adjoined to a fresh environment value for this call only, so
                    // the parameter binding is seen by the Store step alone. The closure's own env
                    // field is not reassigned.
                    if (bindings != KStream.theEmptyStream) outResult = StoreFirstArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
                case 2: 
                    bindings = BindSecondArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreSecondArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
                case 1: 
                    bindings = BindThirdArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreThirdArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
                case 0: 
                    bindings = BindFourthArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreFourthArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
            }
            
            // The fallback is reached only when a Bind step reported a wrong argument count. The
            // CallXOperator test comes first, because that operator may itself be a SymbolAtom and
            // would otherwise be returned as is.
            if (bindings == KStream.theEmptyStream)
                if (exp == TyperSymbols.CallXOperator)
                    outResult = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    outResult = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return outResult;
        }
    }
}
namespace PHPTyper.Closures5{ 
    /// <summary>
    /// Same dispatch as VariableBindingClosure, but every pair binds ValSymbol. Ids 3, 2, 1 and 0
    /// store into TyperCurrentFileName, TyperTmpdir, TyperCurrentModule and
    /// TyperCurrentModuleScope.
    /// </summary>
    [System.Serializable]
    
    public class ArgumentBindingClosure : ClosureAtom{
        
        /// <summary>
        /// Selects which of the four target variables apply writes. It is serialized with the
        /// closure, so a restored instance keeps its target.
        /// </summary>
        private int closureid=0;
        public ArgumentBindingClosure
            (int cid, Environment env, Globals globals) : 
                base(env){
            closureid = cid;
        }

        /// <summary>
        /// Accepts only a one-element list. For args (f) the frame binds ValSymbol to f, while nil
        /// or a longer list gives theEmptyStream.
        /// </summary>
        public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Reads ValSymbol from the frame adjoined by apply, so it must not be called with the
        /// closure's bare environment.
        /// </summary>
        public Flowable StoreFirstArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.TyperCurrentFileName, env.lookupVariable(TyperSymbols.ValSymbol));
        }

        public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// The target is TyperTmpdir. The value is stored exactly as passed, since nothing here
        /// inspects or converts it.
        /// </summary>
        public Flowable StoreSecondArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.TyperTmpdir, env.lookupVariable(TyperSymbols.ValSymbol));
        }

        public Flowable BindThirdArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreThirdArgument(Environment env, Globals globals) {
            return env.setVariable(TyperSymbols.TyperCurrentModule, env.lookupVariable(TyperSymbols.ValSymbol));
        }

        public Flowable BindFourthArgument(Compound exp, Environment env, Globals globals) {
            Frame frame = PairFrame.nil;
            if (exp != Compound.nil && exp.cdr == Compound.nil) {
                frame = frame.addBinding(new Binding(TyperSymbols.ValSymbol, (Flowable)exp.car));
                return frame;
            }
            return KStream.theEmptyStream;
        }

        public Flowable StoreFourthArgument(Environment env, Globals globals) {
            // Writes TyperCurrentModuleScope and is reached only when the id is 0.
            return env.setVariable(TyperSymbols.TyperCurrentModuleScope, env.lookupVariable(TyperSymbols.ValSymbol));
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable outResult = null;
            Flowable bindings = null;
            
            // Each case pairs a Bind step with the Store step of the same ordinal. Changing only
            // one half would leave Store looking up a symbol the frame never bound.
            switch(closureid){
                case 3: 
                    bindings = BindFirstArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreFirstArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
                case 2: 
                    bindings = BindSecondArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreSecondArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
                case 1: 
                    bindings = BindThirdArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreThirdArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
                case 0: 
                    bindings = BindFourthArgument(args, env, globals);
                    if (bindings != KStream.theEmptyStream) outResult = StoreFourthArgument(env.adjoin((Frame)bindings.getHead()), globals);
                    break;
            }
            
            // Same fallback as above, taken only when the argument count was wrong. An expression
            // that is neither CallXOperator nor a symbol stops evaluation with
            // OutOfTheLanguageException.
            if (bindings == KStream.theEmptyStream)
                if (exp == TyperSymbols.CallXOperator)
                    outResult = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    outResult = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            // On success this is the setVariable result, on fallback theEmptyStream or exp, and
            // for an unknown id null.
            return outResult;
        }
    }
}
