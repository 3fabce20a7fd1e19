/*
 * Implements a pattern-matching closure whose behaviour is picked by a numeric clause id. apply
 * matches the argument list against that clause's pattern, adjoins the resulting frame to the
 * closure's environment, and evaluates the clause's template there. Clause 2 rewrites a string
 * datum by scanning its characters for a trailing '.', a '.e' or an 'e'. These scans yield matches
 * lazily: each match is interleaved with a promise that call later resumes from saved state.
 * Clause 0 chains a query into a flatmap whose callback labels are served by ifmethod. When no
 * clause matches, apply returns the expression symbol or an empty stream, or throws.
 */
namespace Zenletia.PHPCA.Closures5
{
    using Zenletia.PHPCA.Closures5;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.utils.AMUtils;
    using Zenletia.Kablok.Runtime.evaluator.objects;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.ontologies;
    using Zenletia.Kablok.Runtime.ontologies.concept;

    [System.Serializable]
    public class PatternClosure : ClosureAtom
    {
        /// <summary>
        /// Selects which of the four clauses apply runs (0 to 3); it is assigned only in the
        /// constructor.
        /// </summary>
        private int closureid;
        public PatternClosure(int cid,  Environment env, Globals globals) : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Runs the matcher for the clause chosen by closureid against args. A match returns a
        /// stream whose head is a Frame, and only that first frame is adjoined to the closure's own
        /// env before the template is expanded. The exp parameter is used only in the no-match
        /// fallback. An id outside 0 to 3 leaves both locals null, so null is returned.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable ret = null;
            Flowable matchResult = null;
            switch (closureid)
            {
                case 3:
                    matchResult = this.MatchKeywordForm(args, env, globals);
                    if (matchResult != KStream.theEmptyStream)
                        ret = this.BuildKeywordExpansion(env.adjoin((Frame)matchResult.getHead()), globals);
                    break;                    
                case 2:
                    matchResult = this.BindSingleDatum(args, env, globals);
                    if (matchResult != KStream.theEmptyStream)
                        ret = this.ExpandTemplate(env.adjoin((Frame)matchResult.getHead()), globals);
                    break;                    
                case 1:
                    matchResult = this.MatchTypedPattern(args, env, globals);
                    if (matchResult != KStream.theEmptyStream)
                        ret = this.ExpandEmptyMatch(env.adjoin((Frame)matchResult.getHead()), globals);
                    break;             
                // Clause 0 takes no arguments: an empty list matches with an empty frame, and
                // anything else counts as no match.
                case 0:
                    if (args == Compound.nil)
                    {
                        matchResult = PairFrame.nil;
                        ret = this.ExpandFlatmapTemplate(env.adjoin((Frame)matchResult.getHead()), globals);
                    }
                    else
                        matchResult = KStream.theEmptyStream;
                    break;
            }
            // No match: a CallXOperator call yields an empty stream, any other symbol is returned
            // as it is, and a non-symbol expression raises OutOfTheLanguageException.
            if (matchResult == KStream.theEmptyStream)
                if (exp == TranslatorSymbols.CallXOperator)
                    ret = KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                        ret = exp;
                    else
                        throw new OutOfTheLanguageException(exp);
            return ret;
        }

        /// <summary>
        /// Callback for the flatmap built in ExpandFlatmapTemplate, which passes labels 536 and
        /// 535. Label 535 reads TypeSymbol, and 536 stores into TypeSymbol the result of calling
        /// CalcType with no arguments. Any other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable ret = null;
            switch(label){
                case 535:
                    ret = env.lookupVariable(TranslatorSymbols.TypeSymbol);
                    break;
                case 536:
                    ret = env.setVariable(TranslatorSymbols.TypeSymbol,
                    env.lookupVariable(TranslatorSymbols.CalcType).apply(Compound.nil,null,globals));
                    break;
            
            }
            return ret;
        }

        /// <summary>
        /// Resumes one of the three scanning loops when a promise created there is forced; labels
        /// 0, 1 and 2 belong to MatchRepeatLoop, MatchEllipsisLoop and MatchSegmentLoop. The state
        /// holds the promise's arguments in order: the position that just matched, the start of the
        /// string, the frame before FValue was bound, the environment and globals. Taking cdr of
        /// that position restarts the scan one character later, so no position is tried twice.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable ret = null;
            switch(label){
                case 0:
                    ret = MatchRepeatLoop(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 1:
                    ret = MatchEllipsisLoop(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
                case 2:
                    ret = MatchSegmentLoop(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Matches a one-argument list whose element equals CSharp, either directly or as the
        /// expression inside a typed expression. A match binds nothing and returns the empty frame;
        /// zero, two or more arguments never match.
        /// </summary>
        public Flowable MatchKeywordForm(Compound exp,Environment env, Globals globals){
            Frame cframe = PairFrame.nil;
            if(exp!=Compound.nil &&
            exp.cdr==Compound.nil){
                if(!exp.car.equalp(TranslatorSymbols.CSharp) &&
                    (!exp.car.typedExpressionp() ||
                    !exp.car.getExpression().equalp(TranslatorSymbols.CSharp)))
                    return KStream.theEmptyStream;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Wraps the value of Value in a one-element argument list and calls ReviewFloatCs with it,
        /// then calls FloatValueMarker with that result as its only argument.
        /// </summary>
        public Flowable BuildKeywordExpansion(Environment env, Globals globals){
            return env.lookupVariable(TranslatorSymbols.FloatValueMarker).apply(
                env.lookupVariable(TranslatorSymbols.ReviewFloatCs).apply(env.lookupVariable(TranslatorSymbols.Value).crossCons((Flowable)Compound.nil),null,globals)
                .crossCons((Flowable)Compound.nil),null,globals);
        }

        /// <summary>
        /// Matches exactly one argument and binds it, unevaluated, to FloatValue.
        /// </summary>
        public Flowable BindSingleDatum(Compound exp,Environment env, Globals globals){
            Frame cframe = PairFrame.nil;
            if(exp!=Compound.nil &&
            exp.cdr==Compound.nil){
                cframe=cframe.addBinding(new Binding(TranslatorSymbols.FloatValue,exp.car));
                return cframe;
            }
            return KStream.theEmptyStream;
        }


        public Flowable ExpandTemplate(Environment env, Globals globals){
            return ExpandPattern(env,globals);
        }

        /// <summary>
        /// Rewrites the FloatValue datum using only the first match of the first string pattern
        /// that succeeds. A string ending in a lone '.' gets '0' appended ("3." becomes "3.0"). A
        /// '.e' loses its dot ("1.e5" becomes "1e5"). A string holding an 'e' is rebuilt unchanged
        /// ("2e3"). Each rebuilt character list goes to StringKeyword. Order matters: "1.e5" also
        /// contains 'e', so testing the segment pattern first would keep the dot. Any other datum,
        /// including a non-string, is bound to XSymbol and returned as it is.
        /// </summary>
        public Flowable ExpandPattern(Environment env, Globals globals){
            Sexp context = env.lookupVariable(TranslatorSymbols.FloatValue).getHead();
            Frame cframe=PairFrame.nil;
            Flowable matchResult=null;
            if((matchResult=MatchStringRepeat( context, cframe, env, globals))!=KStream.theEmptyStream){
                env=env.adjoin((Frame)matchResult.getHead());
                return env.lookupVariable(TranslatorSymbols.StringKeyword).apply(env.lookupVariable(TranslatorSymbols.FValue)
                .crossAppend(((Sexp)AtomConstants.DotChar).crossCons(((Sexp)AtomConstants.CharZero).crossCons((Flowable)Compound.nil))),null,globals);
            }else if((matchResult=MatchStringEllipsis( context, cframe, env, globals))!=KStream.theEmptyStream){
                env=env.adjoin((Frame)matchResult.getHead());
                return env.lookupVariable(TranslatorSymbols.StringKeyword).apply(env.lookupVariable(TranslatorSymbols.FValue)
                .crossAppend(((Sexp)AtomConstants.CharLowerE).crossCons(env.lookupVariable(TranslatorSymbols.FValue2).crossAppend((Flowable)Compound.nil))),null,globals);
            }else if((matchResult=MatchStringSegment( context, cframe, env, globals))!=KStream.theEmptyStream){
                env=env.adjoin((Frame)matchResult.getHead());
                return env.lookupVariable(TranslatorSymbols.StringKeyword).apply(env.lookupVariable(TranslatorSymbols.FValue)
                .crossAppend(((Sexp)AtomConstants.CharLowerE).crossCons(env.lookupVariable(TranslatorSymbols.FValue2).crossAppend((Flowable)Compound.nil))),null,globals);
            }else if((matchResult=AddBindingFrame( context, PairFrame.nil, env, globals))!=KStream.theEmptyStream){
                env=env.adjoin((Frame)matchResult.getHead());
                return env.lookupVariable(TranslatorSymbols.XSymbol);
            } else return Globals.FALSE;
        }


        /// <summary>
        /// Binds expr to XSymbol in the given frame and returns that frame, never the empty stream.
        /// </summary>
        public Flowable AddBindingFrame(Sexp expr, Frame cframe, Environment env, Globals globals){
            return cframe=cframe.addBinding(new Binding(TranslatorSymbols.XSymbol, expr));
        }

        /// <summary>
        /// Only string atoms are scanned, as character lists; any other datum does not match.
        /// </summary>
        public Flowable MatchStringSegment(Sexp exp, Frame cframe, Environment env, Globals globals){
            if(exp is StringAtom){
                return this.MatchSegment(
                    ((StringAtom)exp).toCharList(), cframe, env,globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchSegment(Compound exp, Frame cframe, Environment env, Globals globals){
            return MatchSegmentLoop(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Scans exp left to right for the first position where MatchSegmentTail succeeds. FValue
        /// is bound to one SegmentAtom running from iseg to the current position, and setEnd moves
        /// its end as the scan advances, so at a match it holds exactly the characters before that
        /// position. For "2e3" the check fails at '2' and succeeds at 'e', with FValue covering
        /// "2". frame keeps the caller's frame so a resumed scan binds FValue afresh. If nothing
        /// matches, the final check at the empty tail returns the empty stream.
        /// </summary>
        public Flowable MatchSegmentLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
            Frame frame=cframe;
            Flowable matchResult=null;
            SegmentAtom iter = new SegmentAtom(iseg,exp);
            cframe=cframe.addBinding(new Binding(TranslatorSymbols.FValue, iter));
            while(exp != Compound.nil){
                if((matchResult=MatchSegmentTail(exp, cframe, env, globals))!=KStream.theEmptyStream){
                    return matchResult.interleave(
                        new GenericPromise(this,2,exp,iseg,frame,env,globals));
                }
                exp=exp.cdr;
                iter.setEnd(exp);
            }
            return MatchSegmentTail(exp, cframe, env, globals);
        }

        /// <summary>
        /// Succeeds only when the current character is 'e'; everything after it becomes FValue2.
        /// </summary>
        public Flowable MatchSegmentTail(Compound exp, Frame cframe, Environment env, Globals globals){
            if(exp != Compound.nil && exp.car.equalp(AtomConstants.CharLowerE)){
                exp = exp.cdr;
            }else return KStream.theEmptyStream;
            return BindSegmentTail(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Binds FValue2 to the segment from exp to the end of the list, which is empty when 'e' is
        /// the last character.
        /// </summary>
        public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
            return cframe=cframe.addBinding(new Binding(TranslatorSymbols.FValue2, new SegmentAtom(exp,Compound.nil))); 
        }

        public Flowable MatchStringEllipsis(Sexp exp, Frame cframe, Environment env, Globals globals){
            if(exp is StringAtom){
                return this.MatchCompoundEllipsis(
                    ((StringAtom)exp).toCharList(), cframe, env,globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchCompoundEllipsis(Compound exp, Frame cframe, Environment env, Globals globals){
            return MatchEllipsisLoop(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same scan as MatchSegmentLoop, testing MatchEllipsisPrefix at each position and resuming
        /// through call label 1. For "1.e5" the check fails at '1' and succeeds at '.', so FValue
        /// covers "1" and FValue2 "5".
        /// </summary>
        public Flowable MatchEllipsisLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
            Frame frame=cframe;
            Flowable matchResult=null;
            SegmentAtom iter = new SegmentAtom(iseg,exp);
            cframe=cframe.addBinding(new Binding(TranslatorSymbols.FValue, iter));
            while(exp != Compound.nil){
                if((matchResult=MatchEllipsisPrefix(exp, cframe, env, globals))!=KStream.theEmptyStream){
                    return matchResult.interleave(
                        new GenericPromise(this,1,exp,iseg,frame,env,globals));
                }
                exp=exp.cdr;
                iter.setEnd(exp);
            }
            return MatchEllipsisPrefix(exp, cframe, env, globals);
        }

        /// <summary>
        /// Requires '.' immediately followed by 'e'; a '.' at the end or before any other character
        /// does not match. The characters after the 'e' go to FValue2.
        /// </summary>
        public Flowable MatchEllipsisPrefix(Compound exp, Frame cframe, Environment env, Globals globals){
            if(exp != Compound.nil && exp.car.equalp(AtomConstants.DotChar)){
                exp = exp.cdr;
            }else return KStream.theEmptyStream;
            if(exp != Compound.nil && exp.car.equalp(AtomConstants.CharLowerE)){
                exp = exp.cdr;
            }else return KStream.theEmptyStream;
            return BindEllipsisSegment(exp, exp, cframe, env, globals);
        }

        public Flowable BindEllipsisSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
            return cframe=cframe.addBinding(new Binding(TranslatorSymbols.FValue2, new SegmentAtom(exp,Compound.nil))); 
        }

        public Flowable MatchStringRepeat(Sexp exp, Frame cframe, Environment env, Globals globals){
            if(exp is StringAtom){
                return this.MatchCompoundRepeat(
                    ((StringAtom)exp).toCharList(), cframe, env,globals);
            }
            return KStream.theEmptyStream;
        }

        public Flowable MatchCompoundRepeat(Compound exp, Frame cframe, Environment env, Globals globals){
            return MatchRepeatLoop(exp, exp, cframe, env, globals);
        }

        /// <summary>
        /// Same scan with MatchSingleRepeat and call label 0. A match needs the '.' to be the last
        /// character, so at most one position can succeed, and the resumed promise reaches the end
        /// and yields the empty stream.
        /// </summary>
        public Flowable MatchRepeatLoop(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
            Frame frame=cframe;
            Flowable matchResult=null;
            SegmentAtom iter = new SegmentAtom(iseg,exp);
            cframe=cframe.addBinding(new Binding(TranslatorSymbols.FValue, iter));
            while(exp != Compound.nil){
                if((matchResult=MatchSingleRepeat(exp, cframe, env, globals))!=KStream.theEmptyStream){
                    return matchResult.interleave(
                        new GenericPromise(this,0,exp,iseg,frame,env,globals));
                }
                exp=exp.cdr;
                iter.setEnd(exp);
            }
            return MatchSingleRepeat(exp, cframe, env, globals);
        }

        /// <summary>
        /// Matches only a one-character tail equal to '.'; it binds nothing and returns the frame
        /// already carrying FValue.
        /// </summary>
        public Flowable MatchSingleRepeat(Compound exp, Frame cframe, Environment env, Globals globals){
            if(exp != Compound.nil && exp.cdr == Compound.nil && exp.car.equalp(AtomConstants.DotChar)){
                exp = exp.cdr;
            }else return KStream.theEmptyStream;
            return cframe; 
        }

        /// <summary>
        /// Matches exactly one argument that AMHelper.isType accepts as Scope in this environment,
        /// and binds it to ScopeSymbol.
        /// </summary>
        public Flowable MatchTypedPattern(Compound exp,Environment env, Globals globals){
            Frame cframe = PairFrame.nil;
            if(exp!=Compound.nil &&
            exp.cdr==Compound.nil){
                if(AMHelper.isType(TranslatorSymbols.Scope,exp.car,env,globals))
                    cframe=cframe.addBinding(new Binding(TranslatorSymbols.ScopeSymbol,exp.car));
                else
                    return KStream.theEmptyStream;
                return cframe;
            }
            return KStream.theEmptyStream;
        }

        /// <summary>
        /// Calls DoubleKeyword with no arguments; the ScopeSymbol binding made by MatchTypedPattern
        /// sits in env and is not passed as an argument.
        /// </summary>
        public Flowable ExpandEmptyMatch(Environment env, Globals globals){
            return env.lookupVariable(TranslatorSymbols.DoubleKeyword).apply(Compound.nil,null,globals);
        }

        /// <summary>
        /// Calls NullQuery with the value of TypeSymbol as its only argument. It then flatmaps the
        /// resulting stream through an ifinternalfunction built with labels 536 and 535, the two
        /// labels ifmethod handles, together with this closure and env.
        /// </summary>
        public Flowable ExpandFlatmapTemplate(Environment env, Globals globals){
            return env.lookupVariable(TranslatorSymbols.NullQuery).apply((Flowable)env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons((Flowable)Compound.nil),null,globals)
                .flatmap((InternalFunction)(new ifinternalfunction(536,535,this,env,globals)));
        }

    }
}
