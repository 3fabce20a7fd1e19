/*
 * Implements four closures in one class, chosen by the closure id given to the constructor. Ids 3,
 * 2 and 1 each take one symbol term and branch on whether it is an AmpersandId, AmpersandType or
 * AmpersandFunction compound, while id 0 takes a class name and yields the name of its parent.
 * apply checks that there is exactly one argument, binds it in a fresh frame, adjoins that frame
 * to the captured environment and runs the selected body. Each body reads its argument back from
 * the environment, tries its pattern matchers in a fixed order and adjoins the first matching
 * frame before computing its result. The lookup body finishes through numbered labels that it
 * passes to ifinternalfunction and that ifmethod switches on, so the two sets of labels must stay
 * in step.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using System.Xml.Serialization;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace PHPTyper.Closures
{
    /// <summary>
    /// A closure whose behaviour depends only on closureid. Every method receives the environment
    /// and globals as parameters, and the only state the class holds is closureid plus the
    /// environment given to the base constructor.
    /// </summary>
    [Serializable()]
    public class SlotStream : ClosureAtom
    {
        /// <summary>
        /// Holds the continuation branches of the lookup body. MatchSymbLookup passes one label
        /// pair to each ifinternalfunction: 588 and 587 for ids, 590 and 589 for types, and 592 and
        /// 591 for functions. The matching case here produces the final value, and any label not
        /// listed returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable ret = null;
            switch (label)
            {
                // 591, 589 and 587 are the second label of their pairs, and each of them yields
                // nil.
                case (591):
                    ret = Compound.nil;
                    break;
                case (592):
                    // Function branch: the GetFunction method is resolved against the SymbolSource
                    // value and called with a single argument, X, which holds the argument taken
                    // from the AmpersandFunction compound.
                    ret = MUtils.the_sexecuting(TyperSymbols.GetFunction, env.lookupVariable(TyperSymbols.SymbolSource)).apply(env.lookupVariable(TyperSymbols.X).crossCons(Compound.nil), null, globals);
                    break;
                case (589):
                    ret = Compound.nil;
                    break;
                case (590):
                    // Class branch: same shape as the function branch, but GetClass is resolved
                    // against SymbolSource and called with X taken from the AmpersandType
                    // compound.
                    ret = MUtils.the_sexecuting(TyperSymbols.GetClass, env.lookupVariable(TyperSymbols.SymbolSource)).apply(env.lookupVariable(TyperSymbols.X).crossCons(Compound.nil), null, globals);
                    break;
                case (587):
                    ret = Compound.nil;
                    break;
                case (588):
                    // The id branch does not use X. It reads Symb again, which is the whole
                    // AmpersandId compound, passes it through GetMigSymb, and hands that one
                    // result to GetType.
                    ret = env.lookupVariable(TyperSymbols.GetType).apply(env.lookupVariable(TyperSymbols.GetMigSymb).apply(env.lookupVariable(TyperSymbols.Symb).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
                    break;
            }
            return ret;

        }

        /// <summary>
        /// Binder for closure 3. It succeeds only when args is a one-element list: for example (s)
        /// binds Symb to s. An empty list or (s t) returns the empty stream, and apply treats that
        /// as a failed binding.
        /// </summary>
        public Flowable BindSymbArgsForLookup(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Body for closure 3. The env passed in already has Symb bound by the binder.
        /// </summary>
        public Flowable LookupBody(Environment env, Globals globals)
        {
            return MatchSymbLookup(env, globals);
        }

        public Flowable MatchSymbLookup(Environment env, Globals globals)
        {
            // Only the head of Symb's value is matched against the patterns.
            Sexp exp = env.lookupVariable(TyperSymbols.Symb).getHead();
            Flowable nframe = null;
            Frame cframe = PairFrame.nil;
            // The patterns are tried in the order id, type, function. Each one checks a different
            // functor, so at most one can match, and a term that matches none of them yields nil.
            if ((nframe = MatchAmpersandIdForLookup(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // The binder returns the frame itself, so getHead gets it back and the cast
                // restores its Frame type before it is adjoined.
                env = env.adjoin((Frame)nframe.getHead());
                // The adjoined frame binds X to the id's argument. IsBuiltinId(X) is then
                // flat-mapped into an ifinternalfunction that carries labels 588 and 587 and this
                // env, and those labels pick the ifmethod case that ends the lookup.
                return env.lookupVariable(TyperSymbols.IsBuiltinId).apply(env.lookupVariable(TyperSymbols.X).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(588, 587, this, env, globals));
            }
            else if ((nframe = MatchAmpersandTypeForLookup(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                // Same step for types: X is the argument of AmpersandType, the test is
                // IsBuiltinClass, and the labels are 590 and 589.
                return env.lookupVariable(TyperSymbols.IsBuiltinClass).apply(env.lookupVariable(TyperSymbols.X).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(590, 589, this, env, globals));
            }
            else if ((nframe = MatchAmpersandFunctionForLookup(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                // Same step for functions: X is the argument of AmpersandFunction, the test is
                // IsBuiltinFunc, and the labels are 592 and 591.
                return env.lookupVariable(TyperSymbols.IsBuiltinFunc).apply(env.lookupVariable(TyperSymbols.X).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(592, 591, this, env, globals));
            }
            else
            {
                nframe = PairFrame.nil;
                return Compound.nil;
            }
        }

        /// <summary>
        /// wfeFunctorCheckExpression returns null when exp is not headed by AmpersandFunction.
        /// Otherwise the cdr of its result is the argument list, and the binder requires that list
        /// to have exactly one element.
        /// </summary>
        public Flowable MatchAmpersandFunctionForLookup(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandFunction)) != null)
                return BindAmpersandFunctionForLookup(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds X to the single argument, so (AmpersandFunction f) gives X = f.
        /// (AmpersandFunction) or (AmpersandFunction f g) gives the empty stream instead, and the
        /// caller moves on to its next branch.
        /// </summary>
        public Flowable BindAmpersandFunctionForLookup(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same check as the function matcher, here for the AmpersandType functor.
        /// </summary>
        public Flowable MatchAmpersandTypeForLookup(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null)
                return BindAmpersandTypeForLookup(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// In the lookup family every binder uses X, so the branches of MatchSymbLookup can all
        /// read X.
        /// </summary>
        public Flowable BindAmpersandTypeForLookup(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Same check, here for the AmpersandId functor.
        /// </summary>
        public Flowable MatchAmpersandIdForLookup(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandId)) != null)
                return BindAmpersandIdForLookup(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        public Flowable BindAmpersandIdForLookup(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binder for closure 2. Like the lookup binder, it needs exactly one argument and binds it
        /// to Symb.
        /// </summary>
        public Flowable BindSymbArgsForName(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable SymbNameBody(Environment env, Globals globals)
        {
            return MatchSymbName(env, globals);
        }

        /// <summary>
        /// Returns the argument of the matched compound itself. For example, Symb = (AmpersandType
        /// t) binds Y to t and returns t. When nothing matches the result is EmptyText, not the nil
        /// that the lookup and dollar bodies return.
        /// </summary>
        public Flowable MatchSymbName(Environment env, Globals globals)
        {
            Sexp exp = env.lookupVariable(TyperSymbols.Symb).getHead();
            Flowable nframe = null;
            Frame cframe = PairFrame.nil;
            // Each binder in the name family uses its own variable: X for id, Y for type and Z for
            // function. Each return below must read the same variable that its binder set.
            if ((nframe = MatchAmpersandIdForName(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.X);
            }
            else if ((nframe = MatchAmpersandTypeForName(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.Y);
            }
            else if ((nframe = MatchAmpersandFunctionForName(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.Z);
            }
            else
            {
                nframe = PairFrame.nil;
                return ConstantAtoms.EmptyText;
            }
        }

        public Flowable MatchAmpersandFunctionForName(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandFunction)) != null)
                return BindAmpersandFunctionForName(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Z, which is the variable that MatchSymbName reads in the function branch.
        /// </summary>
        public Flowable BindAmpersandFunctionForName(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Z, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable MatchAmpersandTypeForName(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null)
                return BindAmpersandTypeForName(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Y, which is the variable that MatchSymbName reads in the type branch.
        /// </summary>
        public Flowable BindAmpersandTypeForName(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Y, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable MatchAmpersandIdForName(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandId)) != null)
                return BindAmpersandIdForName(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds X, which is the variable that MatchSymbName reads in the id branch.
        /// </summary>
        public Flowable BindAmpersandIdForName(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binder for closure 1. It needs exactly one argument and binds it to Symb.
        /// </summary>
        public Flowable BindSymbArgsForDollar(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable ToDollarIdBody(Environment env, Globals globals)
        {
            return MatchSymbToDollarId(env, globals);
        }

        /// <summary>
        /// Uses the same three-way match as the name body, but wraps the matched argument by
        /// applying DollarId to it. For example, (AmpersandId a) yields DollarId(a). When nothing
        /// matches the result is nil.
        /// </summary>
        public Flowable MatchSymbToDollarId(Environment env, Globals globals)
        {
            Sexp exp = env.lookupVariable(TyperSymbols.Symb).getHead();
            Flowable nframe = null;
            Frame cframe = PairFrame.nil;
            // The variables match the name family: X for id, Y for type and Z for function, and
            // each branch applies DollarId to its own variable.
            if ((nframe = MatchAmpersandIdForDollar(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.DollarId).apply(env.lookupVariable(TyperSymbols.X).crossCons(Compound.nil), null, globals);
            }
            else if ((nframe = MatchAmpersandTypeForDollar(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.DollarId).apply(env.lookupVariable(TyperSymbols.Y).crossCons(Compound.nil), null, globals);
            }
            else if ((nframe = MatchAmpersandFunctionForDollar(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.DollarId).apply(env.lookupVariable(TyperSymbols.Z).crossCons(Compound.nil), null, globals);
            }
            else
            {
                nframe = PairFrame.nil;
                return Compound.nil;
            }
        }

        public Flowable MatchAmpersandFunctionForDollar(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandFunction)) != null)
                return BindAmpersandFunctionForDollar(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Z for the function branch of MatchSymbToDollarId.
        /// </summary>
        public Flowable BindAmpersandFunctionForDollar(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Z, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable MatchAmpersandTypeForDollar(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null)
                return BindAmpersandTypeForDollar(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Y for the type branch of MatchSymbToDollarId.
        /// </summary>
        public Flowable BindAmpersandTypeForDollar(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Y, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        public Flowable MatchAmpersandIdForDollar(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandId)) != null)
                return BindAmpersandIdForDollar(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds X for the id branch of MatchSymbToDollarId.
        /// </summary>
        public Flowable BindAmpersandIdForDollar(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binder for closure 0. It needs exactly one argument and binds it to ClassName.
        /// </summary>
        public Flowable BindClassNameArgs(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.ClassName, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Each step reads the variable defined by the step before it, so the order must stay as it
        /// is. forceAllSolutions is called on the result of each define and set.
        /// </summary>
        public Flowable AncestorNameBody(Environment env, Globals globals)
        {
            // ClassRef is DollarId applied to the class name.
            env.defineVariable(TyperSymbols.ClassRef, env.lookupVariable(TyperSymbols.DollarId).apply(env.lookupVariable(TyperSymbols.ClassName).crossCons(Compound.nil), null, globals)).forceAllSolutions();
            // Ancestor is first the result of the GetParent method, resolved against ClassRef and
            // called with no arguments.
            env.defineVariable(TyperSymbols.Ancestor, MUtils.the_sexecuting(TyperSymbols.GetParent, env.lookupVariable(TyperSymbols.ClassRef)).apply(Compound.nil, null, globals)).forceAllSolutions();
            // MatchAncestor reads the Ancestor value set just above and replaces it. If that value
            // is a DollarId compound with one argument, Ancestor becomes that argument; otherwise
            // it becomes nil.
            env.setVariable(TyperSymbols.Ancestor, MatchAncestor(env, globals)).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Ancestor);
        }

        public Flowable MatchAncestor(Environment env, Globals globals)
        {
            // Only the head of the GetParent result is inspected.
            Sexp exp = env.lookupVariable(TyperSymbols.Ancestor).getHead();
            Flowable nframe = null;
            Frame cframe = PairFrame.nil;
            if ((nframe = MatchDollarIdFunctor(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin((Frame)nframe.getHead());
                return env.lookupVariable(TyperSymbols.Name);
            }
            else
            {
                nframe = PairFrame.nil;
                return Compound.nil;
            }
        }

        /// <summary>
        /// Returns the empty stream unless exp is headed by DollarId. Otherwise its argument list
        /// goes to BindDollarIdName.
        /// </summary>
        public Flowable MatchDollarIdFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DollarId)) != null)
                return BindDollarIdName(((Compound)exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds Name to the single argument, so DollarId(p) yields Name = p. A wrong number of
        /// arguments makes MatchAncestor return nil.
        /// </summary>
        public Flowable BindDollarIdName(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
                return cframe;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Chooses which of the four bodies apply runs. It is set only by the constructor.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// env goes to the base class, and apply later reads it back as the field env. Any cid
        /// outside the range 0 to 3 makes apply throw.
        /// </summary>
        public SlotStream(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }

        /// <summary>
        /// Binds args for the body that closureid selects and runs that body in the captured env
        /// adjoined with the new frame. exp is used only when the binding fails.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable cframe = null;
            switch (closureid)
            {
                case (3):
                    if ((cframe = BindSymbArgsForLookup(args, env, globals)) != KStream.theEmptyStream)
                        result = LookupBody(env.adjoin((Frame)cframe.getHead()), globals);
                    break;
                case (2):
                    if ((cframe = BindSymbArgsForName(args, env, globals)) != KStream.theEmptyStream)
                        result = SymbNameBody(env.adjoin((Frame)cframe.getHead()), globals);
                    break;
                case (1):
                    if ((cframe = BindSymbArgsForDollar(args, env, globals)) != KStream.theEmptyStream)
                        result = ToDollarIdBody(env.adjoin((Frame)cframe.getHead()), globals);
                    break;
                case (0):
                    if ((cframe = BindClassNameArgs(args, env, globals)) != KStream.theEmptyStream)
                        result = AncestorNameBody(env.adjoin((Frame)cframe.getHead()), globals);
                    break;
                // An unknown id throws before any binding is tried.
                default:
                    throw new OutOfTheLanguageException(args);
            }
            // Fallback when binding fails. If exp is Callxoperator the result is the empty stream,
            // if exp is any other symbol that symbol is returned unchanged, and any other exp
            // throws. After a successful binding, result is the body's value and exp is ignored.
            if (cframe == KStream.theEmptyStream)
                if (exp == TyperSymbols.Callxoperator) result = KStream.theEmptyStream;
                else if (exp is SymbolAtom) result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;

        }
    }

}
