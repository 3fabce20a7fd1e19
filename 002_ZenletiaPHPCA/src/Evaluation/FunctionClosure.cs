/*
 * Implements five translator functions in one closure class, picked by the id passed to the
 * constructor. apply first runs the case's argument matcher on the argument list. The matcher
 * returns either a frame of bindings or KStream.theEmptyStream. On a match, the frame is adjoined
 * to the captured environment and the case's body reads its variables back through lookupVariable,
 * often applying other functions bound in that environment. Closure 1 builds closures 2 and 3 over
 * its own environment. Closure 3 can defer its lookup through flatmap into call, which shares the
 * adjoined environment through the static InternalFunction.addjoinresult.
 */
using Object = System.Object;
namespace Zenletia.PHPCA.Evaluation {
    
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.exceptions;
    
    [System.Serializable()]
    public class FunctionClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
        
        /// <summary>
        /// Accepts only an argument list of exactly one element: (a) yields a frame binding Name to
        /// a, while () and (a b) yield the empty stream. The nil test comes first, so cdr is never
        /// read from the empty list.
        /// </summary>
        public Flowable ExtractSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Environment env, Globals globals) {
            Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(((((Sexp)exp) != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (((Compound)exp).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                frame = frame.addBinding(new Binding(TranslatorSymbols.NameSymbol, (Flowable)((Compound)exp).car));
                return (frame);
            } else
                return KStream.theEmptyStream;
        }
        
        public Flowable ResolveConditional(Environment env, Globals globals) {
            return (ResolveConditionalBody(env, globals));
        }
        
        /// <summary>
        /// Works on the head of the Name value: if it is equalp to the DollarText literal,
        /// DefaultText is returned in its place; otherwise it is bound to X in a fresh frame and
        /// read back, so it comes out unchanged.
        /// </summary>
        public Flowable ResolveConditionalBody(Environment env, Globals globals) {
            Sexp r = env.lookupVariable(TranslatorSymbols.NameSymbol).getHead();
            Flowable exp0 = null;
            Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            // Matching starts from an empty frame because this pattern adds no bindings of its
            // own.
            exp0 = MatchConstantExpression(r, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals);
            if((exp0 != KStream.theEmptyStream))
                return LiteralAtoms.DefaultText;
            else {
                exp0 = BindExpressionFrame(r, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals);
                if((exp0 != KStream.theEmptyStream)) {
                    // The frame is taken with getHead, the same way apply unwraps every matcher
                    // result.
                    env = env.adjoin(((Frame)(exp0.getHead())));
                    return env.lookupVariable(TranslatorSymbols.XSymbol);
                } else
                    return Globals.FALSE;
            }
        }
        
        /// <summary>
        /// Catch-all pattern: it has no condition and returns the frame with X bound to the whole
        /// expression.
        /// </summary>
        public Flowable BindExpressionFrame(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.XSymbol, (Flowable)expr));
            return (cframe);
        }
        
        /// <summary>
        /// Succeeds only on equality with DollarText and then returns cframe as it was given.
        /// </summary>
        public Flowable MatchConstantExpression(Sexp expr, Frame cframe, Environment env, Globals globals) {
            if(!expr.equalp((Sexp)LiteralAtoms.DollarText))
                return KStream.theEmptyStream;
            else
                return (cframe);
        }
        
        /// <summary>
        /// Same one-element rule as ExtractSingleArgument, but binds Str; closure 1 uses it.
        /// </summary>
        public Flowable ExtractCallArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(((((Sexp)exp) != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (((Compound)exp).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.StrSymbol, (Flowable)((Compound)exp).car));
                return (cframe);
            } else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Closure 3 is applied to (str) with a null exp, so it returns the Letters segment, or
        /// throws OutOfTheLanguageException(null) when str is no string atom. The function bound to
        /// MapSegmentSymbol then gets a two-element list: a new closure 2, which applies
        /// CharToInteger to one element, and that segment. Both new closures capture this env,
        /// including the Str binding.
        /// </summary>
        public Flowable ExpandListApplication(Environment env, Globals globals) {
            return (env.lookupVariable(TranslatorSymbols.MapSegmentSymbol).apply(new FunctionClosure(2, env, globals).crossCons(new FunctionClosure(3, env, globals).apply(env.lookupVariable(TranslatorSymbols.StrSymbol).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals));
        }
        
        /// <summary>
        /// Needs exactly one argument, then hands it to MatchStringAtom. Any other count fails
        /// before the string test.
        /// </summary>
        public Flowable MatchStringLiteral(Compound exp, Environment env, Globals globals) {
            Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(((((Sexp)exp) != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (((Compound)exp).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))
                return (MatchStringAtom(((Compound)exp).car, cframe, env, globals));
            else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Only a StringAtom matches; its text is turned into a character list with toCharList
        /// before binding.
        /// </summary>
        public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
            if((((Object)exp) is StringAtom))
                return (ConvertStringLiteral(((StringAtom)exp).toCharList(), cframe, env, globals));
            else
                return KStream.theEmptyStream;
        }
        
        public Flowable ConvertStringLiteral(Compound exp, Frame cframe, Environment env, Globals globals) {
            return (BindStringSegment(exp, exp, cframe, env, globals));
        }
        
        /// <summary>
        /// Binds Letters to a SegmentAtom built from the whole character list and the empty list,
        /// so the segment covers every character of the string.
        /// </summary>
        public Flowable BindStringSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
            return (cframe.addBinding(new Binding(TranslatorSymbols.LettersSymbol, (Flowable)new SegmentAtom(exp, ((Compound)(Compound.nil))))));
        }
        
        /// <summary>
        /// Reads back the segment bound by BindStringSegment; both apply case 3 and call label 0
        /// end here.
        /// </summary>
        public Flowable LookupStringSegment(Environment env, Globals globals) {
            return (env.lookupVariable(TranslatorSymbols.LettersSymbol));
        }
        
        /// <summary>
        /// One-element rule again, binding X; closure 2 uses it.
        /// </summary>
        public Flowable ExtractExpressionArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(((((Sexp)exp) != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (((Compound)exp).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.XSymbol, (Flowable)((Compound)exp).car));
                return (cframe);
            } else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Applies the function bound to CharToIntegerSymbol to the one-element list (x) and
        /// returns its result directly.
        /// </summary>
        public Flowable ExpandExpressionApplication(Environment env, Globals globals) {
            return (env.lookupVariable(TranslatorSymbols.CharToIntegerSymbol).apply(env.lookupVariable(TranslatorSymbols.XSymbol).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals));
        }
        
        /// <summary>
        /// One-element rule binding Expression; closure 0 uses it.
        /// </summary>
        public Flowable ExtractConditionArgument(Compound exp, Environment env, Globals globals) {
            Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if(((((Sexp)exp) != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (((Compound)exp).cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.ExpressionSymbol, (Flowable)((Compound)exp).car));
                return (cframe);
            } else
                return KStream.theEmptyStream;
        }
        
        public Flowable ResolveNestedConditional(Environment env, Globals globals) {
            return (ResolveNestedConditionalBody(env, globals));
        }
        
        /// <summary>
        /// Tries three patterns on the head of Expression in order: a Dot form, an Array form, then
        /// the catch-all that returns the expression itself. The catch-all always matches, so it
        /// must stay last or the other two would never run.
        /// </summary>
        public Flowable ResolveNestedConditionalBody(Environment env, Globals globals) {
            Sexp r = env.lookupVariable(TranslatorSymbols.ExpressionSymbol).getHead();
            Flowable exp0 = null;
            Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            exp0 = MatchSecondPattern(r, cframe, env, globals);
            if((exp0 != KStream.theEmptyStream)) {
                env = env.adjoin(((Frame)(exp0.getHead())));
                // For a Dot form with operands e and n, the result is Id applied to (StringAppend
                // applied to (PlIdAux applied to (e), DotText, n)).
                return env.lookupVariable(TranslatorSymbols.IdSymbol).apply(env.lookupVariable(TranslatorSymbols.StringAppendSymbol).apply(env.lookupVariable(TranslatorSymbols.PlIdAuxSymbol).apply(env.lookupVariable(TranslatorSymbols.ExpSymbol).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(((Sexp)LiteralAtoms.DotText).crossCons(env.lookupVariable(TranslatorSymbols.NameSymbol).crossCons(((Flowable)(Compound.nil))))), ((Flowable)(null)), globals).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals);
            } else {
                exp0 = MatchFirstPattern(r, cframe, env, globals);
                if((exp0 != KStream.theEmptyStream)) {
                    env = env.adjoin(((Frame)(exp0.getHead())));
                    // For an Array form with operands t and d, the result is Array applied to
                    // (PlId applied to (t), d); d is passed through untouched.
                    return env.lookupVariable(TranslatorSymbols.ArraySymbol).apply(env.lookupVariable(TranslatorSymbols.PlIdSymbol).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(((Flowable)(Compound.nil))), ((Flowable)(null)), globals).crossCons(env.lookupVariable(TranslatorSymbols.DimsSymbol).crossCons(((Flowable)(Compound.nil)))), ((Flowable)(null)), globals);
                } else {
                    exp0 = BindConditionExpression(r, cframe, env, globals);
                    if((exp0 != KStream.theEmptyStream)) {
                        env = env.adjoin(((Frame)(exp0.getHead())));
                        return env.lookupVariable(TranslatorSymbols.XSymbol);
                    } else
                        return Globals.FALSE;
                }
            }
        }
        
        public Flowable BindConditionExpression(Sexp expr, Frame cframe, Environment env, Globals globals) {
            cframe = cframe.addBinding(new Binding(TranslatorSymbols.XSymbol, (Flowable)expr));
            return (cframe);
        }
        
        /// <summary>
        /// The form is checked against ArraySymbol by WfeHelper.wfeFunctorCheckExpression. When
        /// that returns non-null, the cdr of what it returned is taken as the operand list.
        /// </summary>
        public Flowable MatchFirstPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Sexp exp0 = null;
            if((exp0 = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.ArraySymbol)) != null)
                return (BindPairPattern(((Compound)exp0).cdr, cframe, env, globals));
            else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Requires exactly two operands: the first is bound to Type and the second to Dims. Any
        /// other count gives the empty stream, so the next pattern is tried.
        /// </summary>
        public Flowable BindPairPattern(Compound exp, Frame cframe, Environment env, Globals globals) {
            if(((exp.Length()) == 2)) {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.TypeSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.DimsSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                return (cframe);
            } else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Same shape as MatchFirstPattern but keyed on DotSymbol. A non-null check result leads to
        /// BindSecondPair on its operands.
        /// </summary>
        public Flowable MatchSecondPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
            Sexp exp0 = null;
            if((exp0 = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.DotSymbol)) != null)
                return (BindSecondPair(((Compound)exp0).cdr, cframe, env, globals));
            else
                return KStream.theEmptyStream;
        }
        
        /// <summary>
        /// Exactly two operands: the first is bound to Exp and the second to Name. Any other count
        /// fails.
        /// </summary>
        public Flowable BindSecondPair(Compound exp, Frame cframe, Environment env, Globals globals) {
            if(((exp.Length()) == 2)) {
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.ExpSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(TranslatorSymbols.NameSymbol, (Flowable)exp.car));
                exp = exp.cdr;
                return (cframe);
            } else
                return KStream.theEmptyStream;
        }

/// <summary>
/// Called back through flatmap from apply case 3. Label 0 adjoins the frame at the head of arg to
/// the closure's env and stores the result in the static InternalFunction.addjoinresult. It then
/// reads Letters using the Globals kept in state slot 0. Any other label returns null.
/// </summary>
public override Flowable call (int label, object[] state, Sexp arg){
            Flowable closureResult = (Flowable)null;
            switch (label) {
                
    case 0:
        InternalFunction.addjoinresult = env.adjoin(((Frame)(arg.getHead())));
        closureResult = LookupStringSegment(InternalFunction.addjoinresult, ((Globals)(state[0])));
        break;
}
            return closureResult;
        }
/// <summary>
/// Selects which apply case this instance runs; it is set only by the constructor.
/// </summary>
private int closureid = 0;


        /// <summary>
        /// The environment goes to the base class, which gives the env that every apply case and
        /// call extend.
        /// </summary>
        public FunctionClosure(int cid, Environment env, Globals globals) : 
                base(env) {
            closureid = cid;
        }

/// <summary>
/// exp works as a mode flag. CallXOperatorSymbol asks for stream results and empty streams on
/// failure; other values ask for a direct result.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable rexp = null;
            Flowable result = null;
            switch(closureid) {
                
                case 3 : result = MatchStringLiteral(args, env, globals);
                if(result != KStream.theEmptyStream)
                    if((exp != TranslatorSymbols.CallXOperatorSymbol))
                        rexp = LookupStringSegment(env.adjoin(((Frame)(result.getHead()))), globals);
                    else
                        rexp = result.flatmap(new GenericInternalFunction(this, 0, new object[] { 
                                        globals}));
                
                
                break;
                
                case 2 : result = ExtractExpressionArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    rexp = ExpandExpressionApplication(env.adjoin(((Frame)(result.getHead()))), globals);
                
                
                break;
                
                case 4 : result = ExtractSingleArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    rexp = ResolveConditional(env.adjoin(((Frame)(result.getHead()))), globals);
                
                
                break;
                
                case 1 : result = ExtractCallArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    rexp = ExpandListApplication(env.adjoin(((Frame)(result.getHead()))), globals);
                
                
                break;
                
                case 0 : result = ExtractConditionArgument(args, env, globals);
                if(result != KStream.theEmptyStream)
                    rexp = ResolveNestedConditional(env.adjoin(((Frame)(result.getHead()))), globals);
                
                
                break;
                

}
            // When the matcher failed, CallX mode returns the empty stream so the caller sees no
            // results. A SymbolAtom exp is returned unchanged, and any other exp, null included,
            // raises OutOfTheLanguageException.
            if((result == KStream.theEmptyStream))
                if((exp == TranslatorSymbols.CallXOperatorSymbol))
                    rexp = KStream.theEmptyStream;
                else
                    if((exp is SymbolAtom))
                        rexp = exp;
                    else
                        throw new OutOfTheLanguageException(exp);


            return (rexp);
        }
    }
}
