/*
 * Three closure types run small interpreter routines against a captured Environment, each instance
 * picking one routine through the integer id passed to its constructor. Every apply call follows
 * one path: check the argument list's shape, build a Frame binding the single argument if there is
 * one, run the body in an environment adjoined with that frame, and return the resulting Flowable.
 * When the argument count does not match, apply returns the empty stream for a CallXOperator
 * caller, echoes a symbol caller, and otherwise throws OutOfTheLanguageException.
 * RecursiveLoopClosure also implements ifmethod, so its loop step can branch through
 * ifinternalfunction.
 */
namespace Zenletia.PHPCA.Closures6 {
    using JString=System.String;
    using System.Xml.Serialization;
    using System;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.AtomTypes;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.lexer;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.variables;
    using Zenletia.Kablok.Runtime.utils;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// Closure whose id 3 runs name correction, id 2 stores a classification into the context, id 1
    /// computes a dollar id from Name and id 0 returns Name.
    /// </summary>
    [Serializable]
    public class ForEachClosure2 : ClosureAtom {
        /// <summary>
        /// Accepts exactly one argument: for (x) it returns a frame binding Name to x, and for an
        /// empty list or a longer list it returns KStream.theEmptyStream, which apply treats as an
        /// arity mismatch.
        /// </summary>
        public Flowable BindName(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.Name, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Looks up the correction function and applies it to Name, which crossCons with the empty
        /// list turns into the argument list, passing null as the calling expression.
        /// </summary>
        public Flowable CorrectName(Environment env, Globals globals) => env.lookupVariable (WellKnownSymbols.GeneralNameCorrection).apply(env.lookupVariable (WellKnownSymbols.Name).crossCons((Flowable)Compound.nil), null, globals);

        public Flowable BindClassification(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.Classification, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Copies the Classification bound by BindClassification into ContextClassification through
        /// setVariable, so the change outlives the adjoined frame only if setVariable reaches an
        /// outer binding.
        /// </summary>
        public Flowable SetContextClassification(Environment env, Globals globals) => env.setVariable (WellKnownSymbols.ContextClassification, env.lookupVariable (WellKnownSymbols.Classification));

        /// <summary>
        /// Same call shape as CorrectName, but through the DollarId function.
        /// </summary>
        public Flowable DollarIdOfName(Environment env, Globals globals) => env.lookupVariable (WellKnownSymbols.DollarId).apply(env.lookupVariable (WellKnownSymbols.Name).crossCons((Flowable)Compound.nil), null, globals);

        public Flowable GetName(Environment env, Globals globals) => env.lookupVariable (WellKnownSymbols.Name);

        /// <summary>
        /// Chosen once at construction and never changed, so each instance always runs the same
        /// branch of apply.
        /// </summary>
        private int closureid=0;

        /// <summary>
        /// The globals parameter is not stored; each apply call receives its own Globals.
        /// </summary>
        public ForEachClosure2 (int cid,Environment env, Globals globals):base (env){ closureid = cid; }

        /// <summary>
        /// args is the evaluated argument list and exp is the calling expression, used only when
        /// the arity check fails.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable newExp = null;
            Flowable temp = null;
            // An id outside 0 to 3 matches no case, so temp and newExp stay null and apply returns
            // null.
            switch (closureid) {
                case 3:
                    temp = BindName(args, env, globals); 
                    // The body runs in env adjoined with the new frame, so Name is visible only
                    // for this call.
                    if (temp!=KStream.theEmptyStream) newExp = CorrectName(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
                case 2:
                    temp = BindClassification(args, env, globals); 
                    if (temp!=KStream.theEmptyStream) newExp = SetContextClassification(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
                case 1:
                    // Zero-argument branch: any non-empty args list is a mismatch.
                    if (args==Compound.nil) {temp = PairFrame.nil;
                        newExp = DollarIdOfName(env.adjoin( (Frame)temp.getHead ()), globals);
                    } else temp = KStream.theEmptyStream;
                    break;
                case 0:
                    if (args==Compound.nil) {temp = PairFrame.nil;
                        newExp = GetName(env.adjoin( (Frame)temp.getHead ()), globals);
                    } else temp = KStream.theEmptyStream;
                    break;
            }

            // Mismatch handling: with exp equal to CallXOperator the result is an empty stream;
            // with a symbol it is the symbol itself; internal calls that pass null as exp throw,
            // because null is not a SymbolAtom.
            if (temp == KStream.theEmptyStream) if (exp==WellKnownSymbols.CallXOperator) newExp =KStream.theEmptyStream; else if (exp is SymbolAtom) newExp = exp; else throw new OutOfTheLanguageException(exp);
            return newExp;
        }
    }
    /// <summary>
    /// Closure whose id 3 sets Handle, id 2 sets IsVariableFunction, id 1 returns TSelf and id 0
    /// sets TSelf from its argument.
    /// </summary>
    [Serializable]
    public class SequenceClosure : ClosureAtom {
        /// <summary>
        /// Single-argument binder for NewHandle, returning the empty stream for zero or several
        /// arguments.
        /// </summary>
        public Flowable BindNewHandle(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.NewHandle, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// The returned value is whatever setVariable yields, not necessarily the new handle.
        /// </summary>
        public Flowable SetHandle(Environment env, Globals globals) => env.setVariable (WellKnownSymbols.Handle, env.lookupVariable (WellKnownSymbols.NewHandle));

        public Flowable BindV(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.V, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Stores the argument bound as V under IsVariableFunction.
        /// </summary>
        public Flowable SetIsVariableFunction(Environment env, Globals globals) => env.setVariable (WellKnownSymbols.IsVariableFunction, env.lookupVariable (WellKnownSymbols.V));

        public Flowable GetTSelf(Environment env, Globals globals) => env.lookupVariable (WellKnownSymbols.TSelf);

        public Flowable BindMe(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.Me, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Ids 0 and 1 pair up: id 0 writes TSelf from Me and id 1 reads it back with no arguments.
        /// </summary>
        public Flowable SetTSelf(Environment env, Globals globals) => env.setVariable (WellKnownSymbols.TSelf, env.lookupVariable (WellKnownSymbols.Me));

        private int closureid=0;

        public SequenceClosure (int cid,Environment env, Globals globals):base (env){ closureid = cid; }

        /// <summary>
        /// Same dispatch and mismatch rules as ForEachClosure2.apply.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable newExp = null;
            Flowable temp = null;
            switch (closureid) {
                case 3:
                    temp = BindNewHandle(args, env, globals); 
                    if (temp!=KStream.theEmptyStream) newExp = SetHandle(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
                case 2:
                    temp = BindV(args, env, globals); 
                    if (temp!=KStream.theEmptyStream) newExp = SetIsVariableFunction(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
                case 1:
                    if (args==Compound.nil) {temp = PairFrame.nil;
                        newExp = GetTSelf(env.adjoin( (Frame)temp.getHead ()), globals);
                    } else temp = KStream.theEmptyStream;
                    break;
                case 0:
                    // Unlike the other getter-style ids, id 0 here takes one argument.
                    temp = BindMe(args, env, globals); 
                    if (temp!=KStream.theEmptyStream) newExp = SetTSelf(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
            }

            // For example, applying an id 1 instance to (x) from a symbol caller returns that
            // symbol.
            if (temp == KStream.theEmptyStream) if (exp==WellKnownSymbols.CallXOperator) newExp =KStream.theEmptyStream; else if (exp is SymbolAtom) newExp = exp; else throw new OutOfTheLanguageException(exp);
            return newExp;
        }
    }
    /// <summary>
    /// Closure whose id 0 starts a loop step, id 1 performs it, id 2 binds Value and returns nil,
    /// and id 3 stores a parameter list.
    /// </summary>
    [Serializable]
    public class RecursiveLoopClosure : ClosureAtom {

        /// <summary>
        /// Branch bodies run by ifinternalfunction; labels other than 449 and 450 return null.
        /// </summary>
        public override Flowable ifmethod (Int32 label, Environment env, Globals globals) {
            Flowable retval = null;
            switch (label) {
                // Yields the value LoopStep saved in Temp.
                case 449:
                    retval = env.lookupVariable (WellKnownSymbols.Temp);
                    break;
                case 450:
                    // Calls GetHandle with no arguments, passes its result as the only argument to
                    // StIsFromUser, and stores that in IsFromUser.
                    retval = env.setVariable (WellKnownSymbols.IsFromUser, env.lookupVariable (WellKnownSymbols.StIsFromUser).apply (env.lookupVariable (WellKnownSymbols.GetHandle).apply ((Compound)Compound.nil, null, globals).crossCons ((Flowable)Compound.nil), null, globals));
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Single-argument binder for Params, returning the empty stream otherwise.
        /// </summary>
        public Flowable BindParams(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.Params, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Makes the bound Params available under ParametersList.
        /// </summary>
        public Flowable SetParametersList(Environment env, Globals globals) => env.setVariable (WellKnownSymbols.ParametersList, env.lookupVariable (WellKnownSymbols.Params));

        public Flowable BindValue(Compound exp, Environment env, Globals globals) {
            Frame newFrame = PairFrame.nil;
            if (exp!=Compound.nil && exp.cdr==Compound.nil) {
                newFrame = newFrame.addBinding(new Binding(WellKnownSymbols.Value, (Flowable)exp.car));
                return newFrame;
            } else return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Ignores the Value it was given and returns the empty compound.
        /// </summary>
        public Flowable ReturnNil(Environment env, Globals globals) => Compound.nil;

        /// <summary>
        /// Builds a fresh id 1 instance over the current environment and applies it to no
        /// arguments, which runs LoopStep immediately.
        /// </summary>
        public Flowable StartLoop(Environment env, Globals globals) => new RecursiveLoopClosure (1,env, globals).apply((Compound)Compound.nil,null,globals);

        /// <summary>
        /// Temp is defined from IsFromUser, and forceAllSolutions is called on the defineVariable
        /// result before IsNull reads Temp.
        /// </summary>
        public Flowable LoopStep(Environment env, Globals globals) {
            ((Sexp)env.defineVariable (WellKnownSymbols.Temp, env.lookupVariable (WellKnownSymbols.IsFromUser))).forceAllSolutions();
            // IsNull is applied to Temp, and each result is flat-mapped through
            // ifinternalfunction, which selects label 450 or 449 on this closure to run in env.
            return env.lookupVariable (WellKnownSymbols.IsNull).apply(env.lookupVariable (WellKnownSymbols.Temp).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(450,449,(Ifable)this,env, globals));
        }

        private int closureid=0;

        public RecursiveLoopClosure (int cid,Environment env, Globals globals):base (env){ closureid = cid; }

        /// <summary>
        /// Same mismatch rules as the other closures; StartLoop always calls id 1 with nil args, so
        /// its arity check passes.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable newExp = null;
            Flowable temp = null;
            switch (closureid) {
                // Zero-argument branch running LoopStep in an adjoined environment.
                case 1:
                    if (args==Compound.nil) {temp = PairFrame.nil;
                        newExp = LoopStep(env.adjoin( (Frame)temp.getHead ()), globals);
                    } else temp = KStream.theEmptyStream;
                    break;
                case 3:
                    temp = BindParams(args, env, globals); 
                    if (temp!=KStream.theEmptyStream) newExp = SetParametersList(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
                case 2:
                    temp = BindValue(args, env, globals); 
                    if (temp!=KStream.theEmptyStream) newExp = ReturnNil(env.adjoin( (Frame)temp.getHead ()), globals);
                    break;
                case 0:
                    if (args==Compound.nil) {temp = PairFrame.nil;
                        newExp = StartLoop(env.adjoin( (Frame)temp.getHead ()), globals);
                    } else temp = KStream.theEmptyStream;
                    break;
            }

            // For example, calling an id 2 instance with no arguments from CallXOperator yields
            // KStream.theEmptyStream instead of nil.
            if (temp == KStream.theEmptyStream) if (exp==WellKnownSymbols.CallXOperator) newExp =KStream.theEmptyStream; else if (exp is SymbolAtom) newExp = exp; else throw new OutOfTheLanguageException(exp);
            return newExp;
        }
    }
}
