/*
 * Two closure objects for the runtime evaluator. Each matches its argument list against a pattern,
 * pushes the bindings as a new frame onto the environment it captured, and evaluates a body there.
 * The integer id passed at construction selects which pattern and body apply runs; an id with no
 * case makes apply return null. FlattenClosure binds the whole argument list as segment S and
 * forwards it to the function bound to PlusKeyword. ArgumentMatchClosure2 with id 0 accepts only
 * an empty argument list, and its body creates id-1 instances that each accept exactly one
 * argument. When nothing matches, both return the empty stream for CallXOperator, echo a symbol
 * exp back, and throw OutOfTheLanguageException for anything else.
 */
using System;
using Zenletia.Kablok.Runtime.containers;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures7
{
    [Serializable]
    public class FlattenClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Starts from the empty PairFrame and lets BindSegment add the only binding. The argument
        /// list is passed both as the expression and as the segment start.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CollectArguments(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            return BindSegment(exp,exp,cframe,env,globals);
        }
        
        /// <summary>
        /// Binds S to a SegmentAtom that wraps the whole list exp, with nil as its tail, and does
        /// no length or shape test. Any argument list, such as (1 2 3) or (), therefore gets a
        /// binding. The assignment's value, the extended frame, is what this method returns.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            ) => cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures7.SymbolConstants.S,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        
        /// <summary>
        /// Reads S from the environment, joins it to an empty tail with crossAppend, and applies
        /// the PlusKeyword function to the resulting argument list with a null exp. For example,
        /// arguments (1 2 3) bound as S reach that function as its argument list.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendEnvironment(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            ) => env.lookupVariable(PHPTyper.Closures7.SymbolConstants.PlusKeyword).apply(env.lookupVariable(PHPTyper.Closures7.SymbolConstants.S).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
        
        /// <summary>
        /// Callback reached through the GenericInternalFunction built in apply. Label 0 adjoins the
        /// frame at the head of arg onto the captured env and evaluates the body with the globals
        /// stored in state[0]. Any other label returns null.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(
            int label,
            object[] state,
            Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg            )
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            switch (label) {
            case 0: {
                // The adjoined environment is stored in the static InternalFunction.addjoinresult
                // field and then read back on the next line. That field is shared by every user of
                // InternalFunction until its next assignment.
                Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
                // globals comes from state because this override has no globals parameter; apply
                // puts it in slot 0 before calling flatmap.
                result = ExtendEnvironment(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                break;
            }
            }
            return result;
        }
        /// <summary>
        /// Chosen at construction and used only to pick a case in apply. This class handles only id
        /// 0.
        /// </summary>
        private int closureid = 0;
        
        /// <summary>
        /// The base class keeps env as the captured environment. globals is not stored, because
        /// apply and call receive their own.
        /// </summary>
        public FlattenClosure(
            int cid,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            ) : base(env)
        {
            closureid=cid;
        }
        
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null;
            switch (closureid) {
            case 0: {
                matched = CollectArguments(args,env,globals);
                // A non-empty result from CollectArguments means at least one frame is available
                // to bind the body against.
                if (matched!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                    // Without CallXOperator, only the first frame of the matched stream is used,
                    // and later solutions are ignored.
                    if (exp!=PHPTyper.Closures7.SymbolConstants.CallXOperator) result = ExtendEnvironment(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()),globals);
                    else {
                        // With CallXOperator, every frame is evaluated: flatmap hands each element
                        // to call with label 0 and merges the resulting streams. The one-slot
                        // state array carries globals into call.
                        object[] state = new object[1];
                        state[0] = globals;
                        result = matched.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,state));
                    }
                }
                break;
            }
            }
            // For an id with no case, matched stays null, so this fallback is skipped and null is
            // returned.
            if (matched==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                // The same rule applies in both classes: CallXOperator gets an empty stream, a
                // symbol exp is returned unchanged, and any other exp, including null, leads to
                // OutOfTheLanguageException.
                if (exp==PHPTyper.Closures7.SymbolConstants.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
    
    [Serializable]
    public class ArgumentMatchClosure2 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Applies MyConstructor with no arguments to get a function, then calls that function. Its
        /// arguments are MapSegment applied to a new id-1 closure and Args, with ExpLastArray
        /// appended as the last element. For example, if the mapping yields (a b), the call
        /// receives (a b e), where e is ExpLastArray's value. The new closure captures this env, so
        /// its body sees the same bindings.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateEmptyArgs(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            ) => env.lookupVariable(PHPTyper.Closures7.SymbolConstants.MyConstructor).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).apply(env.lookupVariable(PHPTyper.Closures7.SymbolConstants.MapSegment).apply(new PHPTyper.Closures7.ArgumentMatchClosure2(1,env,globals).crossCons(env.lookupVariable(PHPTyper.Closures7.SymbolConstants.Args).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossAppend(env.lookupVariable(PHPTyper.Closures7.SymbolConstants.ExpLastArray).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
        
        /// <summary>
        /// Matches only a one-element list. (7) binds X to 7 in a fresh frame, while () and (7 8)
        /// return the empty stream, which sends apply to its fallback.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArg(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PHPTyper.Closures7.SymbolConstants.X,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
                return cframe;
            }
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Passes Deref and the value bound to X to MUtils.the_sexecuting, then applies the result
        /// with no arguments and a null exp.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateMatched(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            ) => Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PHPTyper.Closures7.SymbolConstants.Deref,env.lookupVariable(PHPTyper.Closures7.SymbolConstants.X)).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
        /// <summary>
        /// Id 0 runs the empty-argument body, and id 1 runs the single-argument body whose
        /// instances EvaluateEmptyArgs creates. Any other id makes apply return null.
        /// </summary>
        private int closureid = 0;
        
        public ArgumentMatchClosure2(
            int cid,
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            ) : base(env)
        {
            closureid=cid;
        }
        
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = null;
            switch (closureid) {
            // Only the first matching frame is used here; unlike FlattenClosure, this case has no
            // separate path for CallXOperator.
            case 1: {
                matched = MatchSingleArg(args,env,globals);
                if (matched!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = EvaluateMatched(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()),globals);
                break;
            }
            // Matches only the empty list. Setting matched to the empty PairFrame keeps the
            // fallback below from running, and any non-empty list sets theEmptyStream, which sends
            // the call into that fallback.
            case 0: {
                if (args==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
                    matched = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    result = EvaluateEmptyArgs(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)matched.getHead()),globals);
                } else matched = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                break;
            }
            }
            // An unknown id leaves matched null, so this branch is skipped and the method returns
            // null.
            if (matched==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
                if (exp==PHPTyper.Closures7.SymbolConstants.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp; else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            }
            return result;
        }
    }
}
