/*
 * Implements runtime atoms for a Kablok-based typer. TypeDefinitionAtom is a type constructor: its
 * match splits an argument list into Num (the first item) and Params (the rest, as a segment), and
 * its execbody defines three zero-argument ReferenceClosureAtom instances in the environment.
 * ClosureBindingAtom and ReferenceClosureAtom each hold an integer id fixed at construction. In
 * apply, that id selects a matcher that checks the arguments and builds a frame, then runs the
 * matching body in the closure's environment adjoined with that frame. On a failed match both
 * classes fall back the same way: an empty stream for Callxoperator, the exp itself for any other
 * symbol, otherwise an OutOfTheLanguageException.
 */
namespace PHPTyper.Closures
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.citizens;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.resolvers;
    using Zenletia.Kablok.Runtime.types;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    [Serializable]
    public class ClosureBindingAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Accepts exactly one argument (a non-nil list whose cdr is nil) that AMHelper.isType
        /// accepts as TsymtableKey, and binds it to Symb. An empty list, a list of two or more
        /// items, or a rejected item yields theEmptyStream, which apply reads as no match.
        /// </summary>
        public Flowable MatchIsBoundArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frames = PairFrame.nil;
            if (Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                if (AMHelper.isType(PHPTyper.Closures.TyperSymbols.TsymtableKey, exp.car, env, globals))
                    frames = frames.addBinding((Binding)new Binding(PHPTyper.Closures.TyperSymbols.Symb, exp.car));
                else
                    return KStream.theEmptyStream;
                return frames;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Gets a callable through MUtils.the_sexecuting from IsBound and the value of
        /// PrimitivesSymboltable. It applies that callable to a one-element list holding Symb's
        /// value, with null as exp.
        /// </summary>
        public Flowable ApplyIsBound(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(PHPTyper.Closures.TyperSymbols.IsBound, env.lookupVariable(PHPTyper.Closures.TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(PHPTyper.Closures.TyperSymbols.Symb).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Binds the single argument to X without any type check, using the same one-item shape
        /// rule as MatchIsBoundArgs. For example, (7) binds X to 7, while () or (7 8) give
        /// theEmptyStream.
        /// </summary>
        public Flowable MatchIdentityArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frames1 = PairFrame.nil;
            if (Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                frames1 = frames1.addBinding(new Binding(PHPTyper.Closures.TyperSymbols.X, exp.car));
                return frames1;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Returns X from the frame MatchIdentityArgs built, because apply runs this in the
        /// environment adjoined with that frame.
        /// </summary>
        public Flowable ReturnIdentity(Environment env, Globals globals)
        {
            return env.lookupVariable(PHPTyper.Closures.TyperSymbols.X);
        }

        /// <summary>
        /// Uses the same rule as MatchIsBoundArgs: one TsymtableKey item, bound to Symb. Its frame
        /// feeds ApplyBoundTo.
        /// </summary>
        public Flowable MatchBoundToArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frames = PairFrame.nil;
            if (Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                if (AMHelper.isType(PHPTyper.Closures.TyperSymbols.TsymtableKey, exp.car, env, globals))
                    frames = frames.addBinding((Binding)new Binding(PHPTyper.Closures.TyperSymbols.Symb, exp.car));
                else
                    return KStream.theEmptyStream;
                return frames;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Follows the same call pattern as ApplyIsBound, but with the BoundTo entry.
        /// </summary>
        public Flowable ApplyBoundTo(Environment env, Globals globals)
        {
            return MUtils.the_sexecuting(PHPTyper.Closures.TyperSymbols.BoundTo, env.lookupVariable(PHPTyper.Closures.TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(PHPTyper.Closures.TyperSymbols.Symb).crossCons(Compound.nil), null, globals);
        }

        /// <summary>
        /// Same rule as MatchIdentityArgs: the single argument is bound to X unchecked.
        /// </summary>
        public Flowable MatchPassThroughArgs(Compound exp, Environment env, Globals globals)
        {
            Frame frames1 = PairFrame.nil;
            if (Object.ReferenceEquals(exp, Compound.nil) == false && Object.ReferenceEquals(exp.cdr, Compound.nil))
            {
                frames1 = frames1.addBinding(new Binding(PHPTyper.Closures.TyperSymbols.X, exp.car));
                return frames1;
            }
            else
                return KStream.theEmptyStream;
        }

        public Flowable ReturnPassThrough(Environment env, Globals globals)
        {
            return env.lookupVariable(PHPTyper.Closures.TyperSymbols.X);
        }

        /// <summary>
        /// Selects the matcher and body pair in apply: 3 is IsBound, 2 is identity, 1 is BoundTo
        /// and 0 is pass-through.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Only env reaches the base, which makes it this.env for apply; globals is not stored.
        /// </summary>
        public ClosureBindingAtom(int closureId, Environment env, Globals globals) : base(env)
        {
            this.closureid = closureId;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable aux = null;
            // Each case adjoins the matched frame (the head of aux) to the captured environment
            // only when the match succeeds, so the body sees the closure's bindings plus the new
            // ones. An id outside 0 to 3 matches no case, leaving aux and result null, so the
            // fallback is skipped and null is returned.
            switch (closureid)
            {
                case 3:
                aux = (Flowable)this.MatchIsBoundArgs(args, this.env, globals);
                if (Object.ReferenceEquals(aux, KStream.theEmptyStream) == false)
                    result = this.ApplyIsBound(this.env.adjoin((Frame)aux.getHead()), globals);
                break;
                case 2:
                aux = (Flowable)this.MatchIdentityArgs(args, this.env, globals);
                if (Object.ReferenceEquals(aux, KStream.theEmptyStream) == false)
                    result = this.ReturnIdentity(this.env.adjoin((Frame)aux.getHead()), globals);
                break;
                case 1:
                aux = (Flowable)this.MatchBoundToArgs(args, this.env, globals);
                if (Object.ReferenceEquals(aux, KStream.theEmptyStream) == false)
                    result = this.ApplyBoundTo(this.env.adjoin((Frame)aux.getHead()), globals);
                break;
                case 0:
                aux = (Flowable)this.MatchPassThroughArgs(args, this.env, globals);
                if (Object.ReferenceEquals(aux, KStream.theEmptyStream) == false)
                    result = this.ReturnPassThrough(this.env.adjoin((Frame)aux.getHead()), globals);
                break;
            }
            // Reached only when a matcher returned theEmptyStream. Callxoperator turns the failure
            // into an empty stream, any other symbol is returned unchanged, and any non-symbol exp
            // throws.
            if (Object.ReferenceEquals(aux, KStream.theEmptyStream))
            {
                if (Object.ReferenceEquals(exp, PHPTyper.Closures.TyperSymbols.Callxoperator))
                    result = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                    result = (Flowable)exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }

    [Serializable]
    public class ReferenceClosureAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Calls the value of UpgradeTodoKeyword with an argument list built from Num consed onto
        /// Params crossAppended to nil. Neither name is bound here; both are looked up in the
        /// captured environment, and TypeDefinitionAtom.match is what binds them.
        /// </summary>
        public Flowable ApplyUpgradeTodoKeyword(Environment env, Globals globals)
        {
            return env.lookupVariable(PHPTyper.Closures.TyperSymbols.UpgradeTodoKeyword).apply(env.lookupVariable(PHPTyper.Closures.TyperSymbols.Num).crossCons(env.lookupVariable(PHPTyper.Closures.TyperSymbols.Params).crossAppend(Compound.nil)), null, globals);
        }

        /// <summary>
        /// Ignores env and returns the shared constant.
        /// </summary>
        public Flowable ReturnRemTyperName(Environment env, Globals globals)
        {
            return ConstantAtoms.RemTyperName;
        }

        public Flowable ReturnEmptyText(Environment env, Globals globals)
        {
            return ConstantAtoms.EmptyText;
        }

        /// <summary>
        /// Ids 2, 1 and 0 choose the UpgradeTodoKeyword call, RemTyperName and EmptyText.
        /// TypeDefinitionAtom.execbody creates them for ToRes, Lprint and GetStr respectively.
        /// </summary>
        private int closureid = 0;

        public ReferenceClosureAtom(int closureId, Environment env, Globals globals) : base(env)
        {
            this.closureid = closureId;
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable aux = null;
            switch (closureid)
            {
                // Every case here takes no arguments. Only an empty args list matches, and it adds
                // the empty PairFrame, so no new names appear. Any argument sets aux to
                // theEmptyStream and goes to the shared fallback.
                case 2:
                if (Object.ReferenceEquals(args, Compound.nil))
                {
                    aux = (Flowable)PairFrame.nil;
                    result = this.ApplyUpgradeTodoKeyword(this.env.adjoin((Frame)aux.getHead()), globals);
                }
                else
                    aux = KStream.theEmptyStream;
                break;
                case 1:
                if (Object.ReferenceEquals(args, Compound.nil))
                {
                    aux = (Flowable)PairFrame.nil;
                    result = this.ReturnRemTyperName(this.env.adjoin((Frame)aux.getHead()), globals);
                }
                else
                    aux = KStream.theEmptyStream;
                break;
                case 0:
                if (Object.ReferenceEquals(args, Compound.nil))
                {
                    aux = (Flowable)PairFrame.nil;
                    result = this.ReturnEmptyText(this.env.adjoin((Frame)aux.getHead()), globals);
                }
                else
                    aux = KStream.theEmptyStream;
                break;
            }
            if (Object.ReferenceEquals(aux, KStream.theEmptyStream))
            {
                if (Object.ReferenceEquals(exp, PHPTyper.Closures.TyperSymbols.Callxoperator))
                    result = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                    result = (Flowable)exp;
                else
                    throw new OutOfTheLanguageException(exp);
            }
            return result;
        }
    }

    [Serializable]
    public class TypeDefinitionAtom : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
    {
        /// <summary>
        /// Binds functor to a new instance. The constructor also binds VbCommentStatement to that
        /// same instance in env, so one call defines two names.
        /// </summary>
        public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
        {
            return env.defineVariable(functor, new TypeDefinitionAtom(env, globals));
        }

        /// <summary>
        /// Each closure captures env, so ToRes's later lookups of Num and Params resolve through
        /// it.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
        {
            env.defineVariable(PHPTyper.Closures.TyperSymbols.GetStr, (Flowable)new ReferenceClosureAtom(0, env, globals));
            env.defineVariable(PHPTyper.Closures.TyperSymbols.Lprint, (Flowable)new ReferenceClosureAtom(1, env, globals));
            env.defineVariable(PHPTyper.Closures.TyperSymbols.ToRes, (Flowable)new ReferenceClosureAtom(2, env, globals));
        }

        /// <summary>
        /// Needs at least one argument: the first is bound to Num and the tail goes to
        /// MatchParamsSegment. For (5 a b), Num is 5 and Params is a segment over (a b); for (5),
        /// Params is a segment over nil. An empty list yields theEmptyStream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame frames = PairFrame.nil;
            if (Object.ReferenceEquals(exp, Compound.nil) == false)
            {
                frames = frames.addBinding(new Binding(PHPTyper.Closures.TyperSymbols.Num, exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return this.MatchParamsSegment(exp, exp, frames, env, globals);
        }

        /// <summary>
        /// Wraps the whole remaining list in one SegmentAtom bound to Params, so this step cannot
        /// fail. The iseg, env and globals parameters are not read.
        /// </summary>
        public Flowable MatchParamsSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            cframe = cframe.addBinding(new Binding(PHPTyper.Closures.TyperSymbols.Params, new SegmentAtom(exp, Compound.nil)));
            return cframe;
        }

        /// <summary>
        /// Stores env and globals in inherited fields, sets type to VbCommentStatement, and defines
        /// that symbol in e as this instance.
        /// </summary>
        public TypeDefinitionAtom(Environment e, Globals g) : base(PHPTyper.Closures.TyperSymbols.AmpersandRemtyper)
        {
            env = e;
            globals = g;
            type = PHPTyper.Closures.TyperSymbols.VbCommentStatement;
            e.defineVariable(PHPTyper.Closures.TyperSymbols.VbCommentStatement, this);
        }
    }
}
