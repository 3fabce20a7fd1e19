/*
 * Rewrites PHP syntax-tree fragments with four pattern rules held in one closure, and the id given
 * at construction picks the rule. Each rule matches the argument list against a fixed shape.
 * Chains of matcher methods build frames of bindings, passing the remaining list and the partial
 * frame forward through flatmap continuations. Those continuations come back through call with a
 * label that names the next step. A matched frame is adjoined onto the closure's environment, and
 * a Build or Evaluate method assembles the rewritten expression from the bound variables. When
 * nothing matches, apply returns the empty stream, returns the symbol itself, or throws.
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

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq
{

    /// <summary>
    /// Closure with four rules. Rule 0 rebuilds a method declaration and wraps its return type with
    /// the extra dims in an ArrayNode. Rule 1 folds a trailing dimension into an ArrayNode through
    /// PlusSymbol. Rule 2 strips an EmptyDims marker. Rule 3 turns a method named after its class
    /// into a constructor inside a class declaration.
    /// </summary>
    [System.Serializable]
    public class RuleClosure3 : ClosureAtom
    {
        /// <summary>
        /// Rule selector read by apply; the values 0 to 3 each pick one rule.
        /// </summary>
        private int closureid = 0;
        /// <summary>
        /// Continuation entry point for GenericInternalFunction and GenericPromise. The label picks
        /// the next matcher or builder, state holds what that step captured, and arg is the frame
        /// produced so far. Labels 0, 1, 2, 4, 6 and 8 expect state as (remaining list,
        /// environment, globals). Labels 3, 5 and 9 expect state as (globals) and build a result.
        /// Label 7 resumes a segment search.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable returnExp = null;
            switch (label)
            {
                case 0:
                    returnExp = MatchPairWithBindings((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 1:
                    returnExp = MatchHeadClause((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 2:
                    returnExp = MatchTripleClause((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 3:
                    // Labels 3, 5 and 9 serve the all-results mode of apply. The head of arg is
                    // adjoined onto the closure's own environment and stored in the static
                    // InternalFunction.addjoinresult. It is then handed to the builder of rule 0,
                    // 1 or 3 respectively.
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    returnExp = BuildRuleEvaluation(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 4:
                    returnExp = MatchSingleClause((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 5:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    returnExp = BuildPairQuery(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                case 6:
                    returnExp = MatchRestSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 7:
                    // Resumes MatchSegmentSequence one element past the position where a match was
                    // found. It uses the frame saved before Class0 was bound, so later method
                    // declarations in the block are also tried.
                    returnExp = MatchSegmentSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 8:
                    returnExp = MatchTail((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
                    break;
                case 9:
                    InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
                    returnExp = BuildQueryResult(InternalFunction.addjoinresult, (Globals)state[0]);
                    break;
                    
            }
            return (returnExp);
        }
        /// <summary>
        /// The globals argument is not stored; only the rule id and the environment passed to the
        /// base are kept.
        /// </summary>
        public RuleClosure3(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Matches args with the chosen rule's matcher. When exp is CallXOperator, every matched
        /// frame is rewritten through flatmap, giving a stream of results. Otherwise only the
        /// rewrite of the first frame is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable returnExp = null;
            Flowable protoframe = null;
            switch (closureid)
            {
                case 0:
                    protoframe = MatchChainedClauses(args, env, globals);
                    // A non-empty stream means at least one frame matched; the test compares by
                    // reference against the shared empty stream.
                    if (protoframe != KStream.theEmptyStream)
                        if (!(exp == CommonSymbols.CallXOperator))
                            returnExp = BuildRuleEvaluation(env.adjoin((Frame)protoframe.getHead()), globals);
                        else
                            returnExp = protoframe.flatmap(new GenericInternalFunction(this, 3, globals));
                    break;
                case 1:
                    protoframe = MatchSequenceClauses(args, env, globals);
                    if (protoframe != KStream.theEmptyStream)
                        if (!(exp == CommonSymbols.CallXOperator))
                            returnExp = BuildPairQuery(env.adjoin((Frame)protoframe.getHead()), globals);
                        else
                            returnExp = protoframe.flatmap(new GenericInternalFunction(this, 5, globals));
                    break;
                // Rule 2 returns the bound Type from the first frame whatever exp is.
                case 2:
                    protoframe = MatchBinaryClause(args, env, globals);
                    if (protoframe != KStream.theEmptyStream)
                        returnExp = EvaluateBinaryClause(env.adjoin((Frame)protoframe.getHead()), globals);
                    break;
                case 3:
                    protoframe = EvaluateRuleHead(args, env, globals);
                    if (protoframe != KStream.theEmptyStream)
                        if (!(exp == CommonSymbols.CallXOperator))
                            returnExp = BuildQueryResult(env.adjoin((Frame)protoframe.getHead()), globals);
                        else
                            returnExp = protoframe.flatmap(new GenericInternalFunction(this, 9, globals));
                    break;
            }
            // With no match, a CallXOperator call gets no results, and a symbol operator is
            // returned unchanged. Any other operator throws OutOfTheLanguageException.
            if (protoframe == KStream.theEmptyStream)
                if (exp == CommonSymbols.CallXOperator)
                    returnExp = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    returnExp = exp;
                else
                    throw new OutOfTheLanguageException(exp);
            return (returnExp);
        }
        /// <summary>
        /// Rule 3 matcher. Modifiers, ClassName, Extends and Implements are bound in order. The
        /// fifth element must be a BlockNode form, whose contents are searched for a method named
        /// after the class. Anything after the block is bound as Class2 by label 8, and fewer than
        /// five elements give the empty stream. Example: (m C e i (BlockNode ...) x y) binds
        /// Modifiers=m, ClassName=C, Extends=e and Implements=i, and on a match Class2=(x y).
        /// </summary>
        public Flowable EvaluateRuleHead(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                // Modifiers is bound here to a single element, whereas rule 0 binds the same
                // symbol as a segment.
                cframe = cframe.addBinding(new Binding(CommonSymbols.Modifiers, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.ClassName, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.Extends, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.Implements, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                Flowable protoframe=MatchFirstFunctor(exp.car, cframe, env, globals);
                // exp.cdr, the elements after the block form, is carried to label 8 and bound once
                // the block has matched.
                return protoframe.flatmap(new GenericInternalFunction(this, 8, exp.cdr, env, globals));
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Label 8 step: binds whatever follows the block form.
        /// </summary>
        public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTailSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// iseg is not used; the segment always runs from exp to the end of the list.
        /// </summary>
        public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            
            cframe = cframe.addBinding(new Binding(CommonSymbols.Class2, (Flowable)new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }

        /// <summary>
        /// Succeeds only if exp is a form headed by BlockNode; the arguments of the checked form go
        /// on to the segment search.
        /// </summary>
        public Flowable MatchFirstFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.BlockNode))!=null)
                return MatchTailAfterFunctor(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        public Flowable MatchTailAfterFunctor(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return MatchSegmentSequence(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Searches the list from the left for an element that matches a method named after the
        /// class, trying each position in turn. Class0 is bound to a SegmentAtom from iseg up to
        /// the current position, so it holds the skipped elements. On the first match, the result
        /// interleaves that match's frames with a promise that continues one element further.
        /// Example: in block (a m b) where only m matches, a fails, Class0 grows to (a), m matches,
        /// and label 6 binds Class1=(b).
        /// </summary>
        public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            // Saved before Class0 is added, so a search resumed at label 7 binds a fresh Class0
            // instead of carrying this one.
            Frame threadSafeCframe = cframe;
            Flowable protoframe;
            // Starts empty, since iseg and exp are the same list on the first call.
            SegmentAtom body = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(CommonSymbols.Class0, (Flowable)body));
            while (exp != Compound.nil)
            {
                protoframe = MatchFirstElement(exp, cframe, env, globals);
                if (protoframe != KStream.theEmptyStream)
                {
                    return protoframe.interleave(new GenericPromise(this,7, exp, iseg, threadSafeCframe, env, globals));
                }
                exp = exp.cdr;
                // setEnd is called on the same SegmentAtom already bound as Class0, extending the
                // prefix by the element just skipped.
                body.setEnd(exp);
            }
            // Reached only when exp is nil, where MatchFirstElement yields the empty stream, so
            // finding no match anywhere gives no frames.
            return MatchFirstElement(exp, cframe, env, globals);
        }

        /// <summary>
        /// Matches one element as a method declaration and, through label 6, binds the elements
        /// after it as Class1.
        /// </summary>
        public Flowable MatchFirstElement(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
                 return MatchSecondFunctor(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 6, exp.cdr, env, globals));
            else
                return (KStream.theEmptyStream);
        }

        public Flowable MatchRestSegment(Compound exp, Frame cframe, Environment env, Globals globals)
        {            
            return BindSegmentRest(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds everything after the matched method declaration; iseg is unused.
        /// </summary>
        public Flowable BindSegmentRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            
            cframe = cframe.addBinding(new Binding(CommonSymbols.Class1, (Flowable)new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }

        /// <summary>
        /// Requires a MethodDeclNode form; its arguments are checked by MatchPairBody.
        /// </summary>
        public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.MethodDeclNode))!=null)
                return MatchPairBody(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        /// <summary>
        /// MethodModifiers and MethodType are bound first. The third argument must equal the
        /// ClassName bound by EvaluateRuleHead, and the remainder becomes Method0. Fewer than three
        /// arguments give the empty stream.
        /// </summary>
        public Flowable MatchPairBody(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.MethodModifiers, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.MethodType, (Flowable)exp.car));
                // A type that is already an argument-free ConstructorNode form rejects the match,
                // so a declaration that already has that type is not rewritten again.
                if (MatchEmptyFunctor(exp.car, cframe, env, globals) != KStream.theEmptyStream)
                    return KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                // Compared with equalp against the first value of the ClassName binding; a
                // different name rejects this element, and the segment search moves on.
                if (!(cframe.getBinding(CommonSymbols.ClassName).firstValue().equalp(exp.car)))
                    return KStream.theEmptyStream;
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            return BindRemainderSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindRemainderSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {

            cframe = cframe.addBinding(new Binding(CommonSymbols.Method0, (Flowable)new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }

        /// <summary>
        /// Succeeds only for a ConstructorNode form with no arguments; MatchPairBody uses it as a
        /// negative test.
        /// </summary>
        public Flowable MatchEmptyFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ConstructorNode))!=null)
                return ExpectEndOfList(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        /// <summary>
        /// Returns the frame as a match only for an empty list.
        /// </summary>
        public Flowable ExpectEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp == Compound.nil)
                return cframe;
            else
                return (KStream.theEmptyStream);   
        }

        /// <summary>
        /// Builds the rule 3 result, a ClassDeclNode. It holds Modifiers, ClassName, Extends,
        /// Implements, and a BlockNode with Class0's elements, a MethodDeclNode and Class1's
        /// elements. The MethodDeclNode holds MethodModifiers, an empty ConstructorNode, ClassName
        /// and Method0's elements. Class2's elements follow the block. MethodType is never looked
        /// up, so the matched type is replaced by the constructor form.
        /// </summary>
        public Flowable BuildQueryResult(Environment env, Globals globals)
        { return (env.lookupVariable(CommonSymbols.ClassDeclNode).apply(env.lookupVariable(CommonSymbols.Modifiers).crossCons(env.lookupVariable(CommonSymbols.ClassName).crossCons(env.lookupVariable(CommonSymbols.Extends).crossCons(env.lookupVariable(CommonSymbols.Implements).crossCons(env.lookupVariable(CommonSymbols.BlockNode).apply(env.lookupVariable(CommonSymbols.Class0).crossAppend(env.lookupVariable(CommonSymbols.MethodDeclNode).apply(env.lookupVariable(CommonSymbols.MethodModifiers).crossCons(env.lookupVariable(CommonSymbols.ConstructorNode).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(CommonSymbols.ClassName).crossCons(env.lookupVariable(CommonSymbols.Method0).crossAppend((Flowable)Compound.nil)))), null, globals).crossCons(env.lookupVariable(CommonSymbols.Class1).crossAppend((Flowable)Compound.nil))), null, globals).crossCons(env.lookupVariable(CommonSymbols.Class2).crossAppend((Flowable)Compound.nil)))))), null, globals)); }

        /// <summary>
        /// Rule 2 matcher: args must be exactly two elements, the second equal to
        /// PhpSymbolTable.EmptyDimsSymbol, and the first is bound as Type. Example: (T EmptyDims)
        /// yields Type=T, while (T d) or (T) yields the empty stream.
        /// </summary>
        public Flowable MatchBinaryClause(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if(exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.Type, (Flowable)exp.car));
                exp = exp.cdr;

                if (!(exp.car.equalp(PhpSymbolTable.EmptyDimsSymbol)))
                    return KStream.theEmptyStream;
                else
                {
                    exp = exp.cdr;
                    return cframe;
                }
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 2 result: the bound Type alone, dropping the dimension marker.
        /// </summary>
        public Flowable EvaluateBinaryClause(Environment env, Globals globals)
        { return (env.lookupVariable(CommonSymbols.Type)); }

          /// <summary>
          /// Rule 1 matcher: the first element must be an ArrayNode form with exactly two
          /// arguments, and label 4 then requires exactly one element after it.
          /// </summary>
          public Flowable MatchSequenceClauses(Compound exp, Environment env,Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                Flowable protoframe=MatchWrappedFunctor(exp.car, cframe, env, globals);
                return protoframe.flatmap(new GenericInternalFunction(this, 4, exp.cdr, env, globals));
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Binds the single remaining element as Dims2. Example: (d2) binds Dims2=d2, while () and
        /// (d2 e) do not match.
        /// </summary>
        public Flowable MatchSingleClause(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil && exp.cdr == Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.Dims2, (Flowable)exp.car));

                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Requires an ArrayNode form and passes its arguments on.
        /// </summary>
        public Flowable MatchWrappedFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ArrayNode))!=null)
                return MatchPairClause(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        /// <summary>
        /// Binds Type and Dims1 from an argument list of exactly two elements; other lengths fail.
        /// </summary>
        public Flowable MatchPairClause(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.Type, (Flowable)exp.car));
                exp = exp.cdr;

                cframe = cframe.addBinding(new Binding(CommonSymbols.Dims1, (Flowable)exp.car));
                exp = exp.cdr;

                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Rule 1 result: an ArrayNode of Type and a PlusSymbol application to Dims1 and Dims2. For
        /// example, (ArrayNode T d1) d2 becomes (ArrayNode T (PlusSymbol d1 d2)).
        /// </summary>
        public Flowable BuildPairQuery(Environment env, Globals globals)
        { return (env.lookupVariable(CommonSymbols.ArrayNode).apply(env.lookupVariable(CommonSymbols.Type).crossCons(env.lookupVariable(CommonSymbols.PlusSymbol).apply(env.lookupVariable(CommonSymbols.Dims1).crossCons(env.lookupVariable(CommonSymbols.Dims2).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals)); }

        /// <summary>
        /// Rule 0 matcher and the start of a chain run through labels 2, 1 and 0. It expects a
        /// ModifiersNode form, then ReturnType and NameSymbol, a ParamListNode form and a
        /// ThrowsNode form. Exactly two elements must follow, bound as Body and ExtraDims. Any
        /// missing or extra piece yields the empty stream.
        /// </summary>
        public Flowable MatchChainedClauses(Compound exp, Environment env, Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp != Compound.nil)
            {
                Flowable protoframe = MatchFunctorC(exp.car, cframe, env, globals);
                return protoframe.flatmap(new GenericInternalFunction(this, 2, exp.cdr, env, globals));
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Label 2 step: binds ReturnType and NameSymbol from the next two elements. It then
        /// expects a ParamListNode form and hands what follows it to label 1.
        /// </summary>
        public Flowable MatchTripleClause(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.ReturnType, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.NameSymbol, (Flowable)exp.car));
                exp = exp.cdr;
            }
            else
                return KStream.theEmptyStream;
            if (exp != Compound.nil)
            {
                Flowable protoframe= MatchFunctorB(exp.car, cframe, env, globals);
                return protoframe.flatmap(new GenericInternalFunction(this, 1, exp.cdr, env, globals));
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Label 1 step: expects a ThrowsNode form and hands the rest to label 0.
        /// </summary>
        public Flowable MatchHeadClause(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                Flowable protoframe= MatchOptionalFunctor(exp.car, cframe, env, globals);
                return protoframe.flatmap(new GenericInternalFunction(this, 0, exp.cdr, env, globals));
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Label 0 step and the end of rule 0's chain: exactly two elements must remain, bound as
        /// Body and ExtraDims.
        /// </summary>
        public Flowable MatchPairWithBindings(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                cframe = cframe.addBinding(new Binding(CommonSymbols.Body, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(CommonSymbols.ExtraDims, (Flowable)exp.car));
                exp = exp.cdr;
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }

        /// <summary>
        /// Requires a ThrowsNode form; its arguments, possibly none, become the Throws segment.
        /// </summary>
        public Flowable MatchOptionalFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ThrowsNode))!=null)
                return MatchSegmentTail(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindBodySegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindBodySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            
            cframe = cframe.addBinding(new Binding(CommonSymbols.Throws, (Flowable)new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }

        /// <summary>
        /// Requires a ParamListNode form; its arguments become the Params segment.
        /// </summary>
        public Flowable MatchFunctorB(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ParamListNode))!=null)
                return MatchBodyTail(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        public Flowable MatchBodyTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindSuffixSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindSuffixSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            
            cframe = cframe.addBinding(new Binding(CommonSymbols.Params, (Flowable)new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }

        /// <summary>
        /// Requires a ModifiersNode form; its arguments become the Modifiers segment.
        /// </summary>
        public Flowable MatchFunctorC(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Sexp returnexp;
            if ((returnexp = WfeHelper.wfeFunctorCheckExpression(exp, CommonSymbols.ModifiersNode))!=null)
                return MatchFunctorCTail(((Compound)returnexp).cdr, cframe, env, globals);
            else return (KStream.theEmptyStream);
        }

        public Flowable MatchFunctorCTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindPrefixSegment(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// iseg is unused; the segment covers the form's arguments to the end.
        /// </summary>
        public Flowable BindPrefixSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            
            cframe = cframe.addBinding(new Binding(CommonSymbols.Modifiers, (Flowable)new SegmentAtom(exp, Compound.nil)));

            return cframe;
        }

        /// <summary>
        /// Rule 0 result, a MethodDeclNode. It holds a ModifiersNode with the Modifiers elements,
        /// an ArrayNode pairing ReturnType with ExtraDims, and NameSymbol. It also holds a
        /// ParamListNode with the Params elements, a ThrowsNode with the Throws elements, and Body.
        /// ExtraDims thus moves from the end of the argument list into the return type.
        /// </summary>
        public Flowable BuildRuleEvaluation(Environment env, Globals globals)
        { return (env.lookupVariable(CommonSymbols.MethodDeclNode).apply(env.lookupVariable(CommonSymbols.ModifiersNode).apply(env.lookupVariable(CommonSymbols.Modifiers).crossAppend((Flowable)Compound.nil), null, globals).crossCons(env.lookupVariable(CommonSymbols.ArrayNode).apply(env.lookupVariable(CommonSymbols.ReturnType).crossCons(env.lookupVariable(CommonSymbols.ExtraDims).crossCons((Flowable)Compound.nil)), null, globals).crossCons(env.lookupVariable(CommonSymbols.NameSymbol).crossCons(env.lookupVariable(CommonSymbols.ParamListNode).apply(env.lookupVariable(CommonSymbols.Params).crossAppend((Flowable)Compound.nil), null, globals).crossCons(env.lookupVariable(CommonSymbols.ThrowsNode).apply(env.lookupVariable(CommonSymbols.Throws).crossAppend((Flowable)Compound.nil), null, globals).crossCons(env.lookupVariable(CommonSymbols.Body).crossCons((Flowable)Compound.nil)))))), null, globals)); }
    }
}
