/*
 * Implements a rule closure that scans an argument list for a nested list whose first item is a
 * separator, binds the pieces around it, and builds a call to a rule function from them. apply
 * picks one of four variants by closureid, and each variant has its own chain: MatchArgs,
 * MatchSegment, MatchElement, CheckElement, MatchHead, BindRest, MatchTail, BindTail and Rewrite.
 * The variants differ only in the separator they test (AltSeparatorKey for 0 and 1, SeparatorKey
 * for 2 and 3) and the RuleFunction they call. Matching yields a stream of frames; deferred steps
 * are GenericInternalFunction or GenericPromise objects carrying a label and a state array that
 * come back through call. Labels 0–2 serve variant 0, 3–5 variant 1, 6–8 variant 2 and 9–11
 * variant 3, so label numbers and state layouts must agree between their creators and call.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.models;
using Zenletia.Kablok.Runtime.evaluator.models.http;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	/// <summary>
	/// The closure's environment comes from ClosureAtom; closureid is the only field declared here.
	/// </summary>
	[System.Serializable]
	public class PatternRuleClosure : ClosureAtom
	{
		/// <summary>
		/// Selects which variant apply runs; only the values 0 to 3 have a case in apply's switch.
		/// </summary>
		int closureid = 0;
		
		/// <summary>
		/// Only the environment goes to the base class; globals reaches the closure again through
		/// each apply and call.
		/// </summary>
		public PatternRuleClosure(int cid, Environment env, Globals globals):base(env){closureid=cid;}
		
		/// <summary>
		/// With an ordinary exp, only the first matching frame is used: it is adjoined onto the
		/// closure's env and the variant's Rewrite runs there. With exp equal to TerminatorKey,
		/// every frame in the match stream is rewritten through flatmap and the variant's rewrite
		/// label (2, 5, 8 or 11), giving a stream of results.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable exprv = null;
			
			switch(closureid)
			{
		
		case 3: exprv=MatchArgs3(args,env,globals);
		// Reference comparison against the shared empty-stream instance, which the match methods
		// return when nothing matches.
		if(exprv!=KStream.theEmptyStream)
		if(exp!=PatternSymbols.TerminatorKey)
		result = Rewrite3(env.adjoin((Frame)exprv.getHead()), globals);
		else
		result = exprv.flatmap(new GenericInternalFunction(this,11,new object[]{globals}));
		break;
		
		case 2: exprv=MatchArgs2(args,env,globals);
		if(exprv!=KStream.theEmptyStream)
		if(exp!=PatternSymbols.TerminatorKey)
		result = Rewrite2(env.adjoin((Frame)exprv.getHead()), globals);
		else
		result = exprv.flatmap(new GenericInternalFunction(this,8,new object[]{globals}));
		break;
		
		case 1: exprv=MatchArgs1(args,env,globals);
		if(exprv!=KStream.theEmptyStream)
		if(exp!=PatternSymbols.TerminatorKey)
		result = Rewrite1(env.adjoin((Frame)exprv.getHead()), globals);
		else
		result = exprv.flatmap(new GenericInternalFunction(this,5,new object[]{globals}));
		break;
		
		case 0: exprv=MatchArgs0(args,env,globals);
		if(exprv!=KStream.theEmptyStream)
		if(exp!=PatternSymbols.TerminatorKey)
		result = Rewrite0(env.adjoin((Frame)exprv.getHead()), globals);
		else
		result = exprv.flatmap(new GenericInternalFunction(this,2,new object[]{globals}));
		break;
		
			}
			
			// No match: with TerminatorKey the result is an empty stream, a symbol exp is returned
			// as it is, and any other exp raises OutOfTheLanguageException.
			if(exprv==KStream.theEmptyStream)
			if(exp==PatternSymbols.TerminatorKey)
			result = KStream.theEmptyStream;
			else
			if(exp is SymbolAtom)
			result = exp;
			else
			throw new OutOfTheLanguageException(exp);
			
			return result;
		}
		
		/// <summary>
		/// Resumes a deferred step. Tail labels get state {arguments after the matched element,
		/// env, globals} with arg as the frame from CheckElement. Segment labels get {matched
		/// position, iseg, frame before SegmentKey was bound, env, globals}. Rewrite labels get
		/// {globals} and take the frame from arg.getHead().
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			
			switch(label)
			{
		
		// Runs after CheckElement0 has produced a frame, so MatchTail0 can add the tail binding to
		// that frame.
		case 0: result = MatchTail0((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
		break;
		
		// Restarts the scan one element past the position that last matched, from the frame as it
		// was before SegmentKey was bound, so the new segment binding does not sit on top of the
		// old one.
		case 1: result = MatchSegment0(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
		break;
		
		// The adjoined environment is stored in InternalFunction.addjoinresult and read back at
		// once; every rewrite label overwrites that field.
		case 2: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		result = Rewrite0(InternalFunction.addjoinresult,(Globals)state[0]);
		break;
		
		case 3: result = MatchTail1((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
		break;
		
		case 4: result = MatchSegment1(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
		break;
		
		case 5: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		result = Rewrite1(InternalFunction.addjoinresult,(Globals)state[0]);
		break;
		
		case 6: result = MatchTail2((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
		break;
		
		case 7: result = MatchSegment2(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
		break;
		
		case 8: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		result = Rewrite2(InternalFunction.addjoinresult,(Globals)state[0]);
		break;
		
		case 9: result = MatchTail3((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
		break;
		
		case 10: result = MatchSegment3(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
		break;
		
		case 11: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
		result = Rewrite3(InternalFunction.addjoinresult,(Globals)state[0]);
		break;
		
			}
			
			return result;
		}
		
		/// <summary>
		/// Starts from an empty frame with exp and iseg both at the head of the argument list, so
		/// the first segment tried is empty.
		/// </summary>
		public Flowable MatchArgs3(Compound exp, Environment env, Globals globals)
		{
			
			Frame cframe = PairFrame.nil;
            return MatchSegment3(exp,exp,cframe,env,globals);
        
		}
		
        /// <summary>
        /// Searches left to right for the first argument CheckElement3 accepts. newSegment runs
        /// from iseg to the current position and is bound under SegmentKey, so in each resulting
        /// frame it holds the arguments before the matched one. Example: args (a b (s x) c) with s
        /// the separator; if a and b are rejected, the end moves to (s x), which matches, and the
        /// frame gets Segment (a b), Head s, Rest (x), Tail (c).
        /// </summary>
        public Flowable MatchSegment3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
        Frame initialFrame = cframe;
        Flowable result = null;
        // A new SegmentAtom is made on each call because the loop below moves its end with setEnd.
        SegmentAtom newSegment = new SegmentAtom(iseg,exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey,newSegment));
        // The end moves only after a failed position; on a hit the method returns, so the segment
        // in the returned frames stops at the matched element. Later matches are left to a
        // GenericPromise labelled 10, which call turns into MatchSegment3 from the next position,
        // and interleave merges both streams.
        for(;exp != Compound.nil; exp=exp.cdr, newSegment.setEnd(exp))
            if((result=MatchElement3(exp,cframe,env,globals)) != KStream.theEmptyStream)
                return result.interleave(new GenericPromise(this,10,new object[]{exp,iseg,initialFrame,env,globals}));
        // Reached only with exp at nil, where MatchElement3 returns the empty stream, so a list
        // with no accepted element gives no frames.
        return MatchElement3(exp,cframe,env,globals);
        }
		
        /// <summary>
        /// Each frame CheckElement3 yields is passed through label 9, so call runs MatchTail3 on
        /// the arguments after this element.
        /// </summary>
        public Flowable MatchElement3(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        if(exp != Compound.nil )
            return CheckElement3(exp.car,cframe,env,globals).flatmap(
              new GenericInternalFunction(this,9,new object[]{exp.cdr,env,globals}));
        return KStream.theEmptyStream;
        }
        public Flowable MatchTail3(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTail3(exp,exp,cframe,env,globals);
        }
        public Flowable BindTail3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

        {
            // Binds TailSegmentKey to everything from exp to the end of the argument list; the
            // frame itself is returned as the Flowable result.
            return cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        public Flowable CheckElement3(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        
            // A null from wfeCheckExpression rejects the element; any other result is cast to
            // Compound and checked for a separator head.
            if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            return MatchHead3((Compound)exp,cframe,env,globals);
        return KStream.theEmptyStream;
        }
        public Flowable MatchHead3(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        
            if(exp != Compound.nil){
                // The first item must be SeparatorKey itself or a typed expression wrapping it;
                // any other first item, or an empty list, rejects the element.
                if(!exp.car.equalp(PatternSymbols.SeparatorKey))
                    if(!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.SeparatorKey)))
                        return KStream.theEmptyStream;
                // HeadKey keeps the first item as found, typed wrapper included, because Rewrite3
                // applies it as a function.
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }else
             return KStream.theEmptyStream;
            return BindRest3(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Binds RestSegmentKey to the items after the separator, up to the end of the element's
        /// list.
        /// </summary>
        public Flowable BindRest3(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        public Flowable Rewrite3( Environment env, Globals globals)
        {  
            // Built from the inside out: the bound head is applied to the rest items, that result
            // is passed in a one-item list to ConcatFunction, its result goes before the tail, and
            // the segment goes before that; RuleFunction3 is applied to the whole. With Segment (a
            // b) and Tail (c), the rule gets a, b, the concatenated head result, then c.
            return env.lookupVariable(PatternSymbols.RuleFunction3).apply(
              env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
              env.lookupVariable(PatternSymbols.ConcatFunction).apply(
              env.lookupVariable(PatternSymbols.HeadKey).apply(
              env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
              null,globals).crossCons(Compound.nil),null,globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
        }

        /// <summary>
        /// Variant 2 repeats variant 3 step for step with labels 6 to 8; only Rewrite2, which calls
        /// RuleFunction2, differs.
        /// </summary>
        public Flowable MatchArgs2(Compound exp, Environment env, Globals globals)
        {
            
            Frame cframe = PairFrame.nil;
            return MatchSegment2(exp,exp,cframe,env,globals);
        
        }
		
        /// <summary>
        /// Same scan as MatchSegment3; the promise carries label 7, which call maps back to
        /// MatchSegment2.
        /// </summary>
        public Flowable MatchSegment2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
        Frame initialFrame = cframe;
        Flowable result = null;
        SegmentAtom newSegment = new SegmentAtom(iseg,exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey,newSegment));
        for(;exp != Compound.nil; exp=exp.cdr, newSegment.setEnd(exp))
            if((result=MatchElement2(exp,cframe,env,globals)) != KStream.theEmptyStream)
                return result.interleave(new GenericPromise(this,7,new object[]{exp,iseg,initialFrame,env,globals}));
        return MatchElement2(exp,cframe,env,globals);
        }
		
        public Flowable MatchElement2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        if(exp != Compound.nil )
            return CheckElement2(exp.car,cframe,env,globals).flatmap(
              new GenericInternalFunction(this,6,new object[]{exp.cdr,env,globals}));
        return KStream.theEmptyStream;
        }
        public Flowable MatchTail2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTail2(exp,exp,cframe,env,globals);
        }
        public Flowable BindTail2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        public Flowable CheckElement2(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        
            if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            return MatchHead2((Compound)exp,cframe,env,globals);
        return KStream.theEmptyStream;
        }
        /// <summary>
        /// Tests SeparatorKey, as variant 3 does.
        /// </summary>
        public Flowable MatchHead2(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        
            if(exp != Compound.nil){
                if(!exp.car.equalp(PatternSymbols.SeparatorKey))
                    if(!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.SeparatorKey)))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }else
             return KStream.theEmptyStream;
            return BindRest2(exp,exp,cframe,env,globals);
        }
        public Flowable BindRest2(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        /// <summary>
        /// Same argument construction as Rewrite3, but the rule applied is RuleFunction2.
        /// </summary>
        public Flowable Rewrite2( Environment env, Globals globals)
        {  
            return env.lookupVariable(PatternSymbols.RuleFunction2).apply(
              env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
              env.lookupVariable(PatternSymbols.ConcatFunction).apply(
              env.lookupVariable(PatternSymbols.HeadKey).apply(
              env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
              null,globals).crossCons(Compound.nil),null,globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
        }

        /// <summary>
        /// Variant 1 uses labels 3 to 5 and, unlike variants 2 and 3, requires AltSeparatorKey as
        /// the head of the matched element.
        /// </summary>
        public Flowable MatchArgs1(Compound exp, Environment env, Globals globals)
        {
            
            Frame cframe = PairFrame.nil;
            return MatchSegment1(exp,exp,cframe,env,globals);
        
        }
		
        /// <summary>
        /// Same scan as the other variants; label 4 resumes it from the next position.
        /// </summary>
        public Flowable MatchSegment1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
        Frame initialFrame = cframe;
        Flowable result = null;
        SegmentAtom newSegment = new SegmentAtom(iseg,exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey,newSegment));
        for(;exp != Compound.nil; exp=exp.cdr, newSegment.setEnd(exp))
            if((result=MatchElement1(exp,cframe,env,globals)) != KStream.theEmptyStream)
                return result.interleave(new GenericPromise(this,4,new object[]{exp,iseg,initialFrame,env,globals}));
        return MatchElement1(exp,cframe,env,globals);
        }
		
        public Flowable MatchElement1(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        if(exp != Compound.nil )
            return CheckElement1(exp.car,cframe,env,globals).flatmap(
              new GenericInternalFunction(this,3,new object[]{exp.cdr,env,globals}));
        return KStream.theEmptyStream;
        }
        public Flowable MatchTail1(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTail1(exp,exp,cframe,env,globals);
        }
        public Flowable BindTail1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        public Flowable CheckElement1(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        
            if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            return MatchHead1((Compound)exp,cframe,env,globals);
        return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts AltSeparatorKey, bare or inside a typed expression, in place of SeparatorKey.
        /// </summary>
        public Flowable MatchHead1(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        
            if(exp != Compound.nil){
                if(!exp.car.equalp(PatternSymbols.AltSeparatorKey))
                    if(!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.AltSeparatorKey)))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }else
             return KStream.theEmptyStream;
            return BindRest1(exp,exp,cframe,env,globals);
        }
        public Flowable BindRest1(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        /// <summary>
        /// Same argument construction as the other rewrites, applied to RuleFunction1.
        /// </summary>
        public Flowable Rewrite1( Environment env, Globals globals)
        {  
            return env.lookupVariable(PatternSymbols.RuleFunction1).apply(
              env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
              env.lookupVariable(PatternSymbols.ConcatFunction).apply(
              env.lookupVariable(PatternSymbols.HeadKey).apply(
              env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
              null,globals).crossCons(Compound.nil),null,globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
        }

        /// <summary>
        /// Variant 0 uses labels 0 to 2 and, like variant 1, requires AltSeparatorKey at the head
        /// of the matched element.
        /// </summary>
        public Flowable MatchArgs0(Compound exp, Environment env, Globals globals)
        {
            
            Frame cframe = PairFrame.nil;
            return MatchSegment0(exp,exp,cframe,env,globals);
        
        }
		
        /// <summary>
        /// Same scan as the other variants; label 1 resumes it from the next position.
        /// </summary>
        public Flowable MatchSegment0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
        Frame initialFrame = cframe;
        Flowable result = null;
        SegmentAtom newSegment = new SegmentAtom(iseg,exp);
        cframe = cframe.addBinding(new Binding(PatternSymbols.SegmentKey,newSegment));
        for(;exp != Compound.nil; exp=exp.cdr, newSegment.setEnd(exp))
            if((result=MatchElement0(exp,cframe,env,globals)) != KStream.theEmptyStream)
                return result.interleave(new GenericPromise(this,1,new object[]{exp,iseg,initialFrame,env,globals}));
        return MatchElement0(exp,cframe,env,globals);
        }
		
        public Flowable MatchElement0(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        if(exp != Compound.nil )
            return CheckElement0(exp.car,cframe,env,globals).flatmap(
              new GenericInternalFunction(this,0,new object[]{exp.cdr,env,globals}));
        return KStream.theEmptyStream;
        }
        public Flowable MatchTail0(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return BindTail0(exp,exp,cframe,env,globals);
        }
        public Flowable BindTail0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)

        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        public Flowable CheckElement0(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
        
            if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) != null)
            return MatchHead0((Compound)exp,cframe,env,globals);
        return KStream.theEmptyStream;
        }
        /// <summary>
        /// Accepts AltSeparatorKey, bare or inside a typed expression; the rest of the check
        /// matches the other variants.
        /// </summary>
        public Flowable MatchHead0(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        
            if(exp != Compound.nil){
                if(!exp.car.equalp(PatternSymbols.AltSeparatorKey))
                    if(!(exp.car.typedExpressionp() && exp.car.getExpression().equalp(PatternSymbols.AltSeparatorKey)))
                        return KStream.theEmptyStream;
                cframe = cframe.addBinding(new Binding(PatternSymbols.HeadKey, exp.car));
                exp = exp.cdr;
            }else
             return KStream.theEmptyStream;
            return BindRest0(exp,exp,cframe,env,globals);
        }
        public Flowable BindRest0(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,
              new SegmentAtom(exp,Compound.nil)));
        }
        
        /// <summary>
        /// Same argument construction as the other rewrites, applied to RuleFunction0.
        /// </summary>
        public Flowable Rewrite0( Environment env, Globals globals)
        {  
            return env.lookupVariable(PatternSymbols.RuleFunction0).apply(
              env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(
              env.lookupVariable(PatternSymbols.ConcatFunction).apply(
              env.lookupVariable(PatternSymbols.HeadKey).apply(
              env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend(Compound.nil),
              null,globals).crossCons(Compound.nil),null,globals).crossCons(
              env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend(Compound.nil))),null,globals);
        }
	}
}
