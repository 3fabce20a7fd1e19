/*
 * Matches argument lists against nested patterns and turns the resulting binding frames into
 * environments for further evaluation. ConditionalForms.apply uses its closure id to pick a
 * matcher, adjoins the first matched frame or, for the CallXOperator form, every matched frame to
 * the captured environment, and hands the result to the next step. call is the dispatcher that
 * resumes deferred steps by label. EnvironmentMatcher matches a DimListMarker form in stages: a
 * leading run of VbModifier elements bound to Modifiers, then a search for a ConstDeclMarker
 * element with the elements skipped before it bound to PrevDim. Inside that element it binds a
 * leading run to IsRenames and then checks a type/string/lang triplet. Each stage extends a Frame
 * with bindings, and a bound SegmentAtom keeps having its end moved after it is bound, so the
 * frame sees the final segment.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper
{
    public partial class ConditionalForms : ClosureAtom {
        /// <summary>
        /// Resumes a suspended step: label picks the method, state holds the values captured when
        /// the promise or internal function was built, and arg is the value being fed in, usually a
        /// matched Frame or an evaluated Sexp.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg) {
            Flowable result = null;
            switch (label) {
            // Labels 20, 22 and 27 are the flatmap continuations built in apply. Each takes the
            // head Frame of arg, adjoins it to the closure's environment, keeps that environment
            // in the static InternalFunction.addjoinresult, and continues just as apply's
            // single-frame path does.
            case 0: result = ReduceConstant((Sexp)arg, (Environment)state[0], (Globals)state[1]); break;
            case 1: result = MatchNilFormEntry((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
            case 2: result = ReduceConditional((Sexp)arg, (Environment)state[0], (Globals)state[1]); break;
            case 3: result = ProcessSegmentTail((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 4: result = ProcessSegment((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 5: result = MatchQuery((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
            // MatchPattern's frames come first, and MatchQuery on the same state is wrapped in a
            // promise with label 5, so its alternatives are interleaved and produced only when the
            // stream is forced.
            case 6: result = MatchPattern((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 5, (object)(Sexp)state[0], (object)(Frame)state[1], (object)(Environment)state[2], (object)(Globals)state[3])); break;
            case 7: result = ReduceConstant2((Sexp)arg, (Environment)state[0], (Globals)state[1]); break;
            case 8: result = ReduceIfFalse((Sexp)arg, (Environment)state[0], (Globals)state[1]); break;
            case 9: result = MatchSegmentLoop((Compound)((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
            case 10: result = EvaluateResolvedSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 11: result = EvaluateRemainderSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 12: result = EvaluateCollectedSequence((Compound)((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
            case 13: result = EvaluateTailSequence((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            case 14: result = EvaluateSplitSequence((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 15: result = EvaluateAlternatives((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 16: result = EvaluateBodyForms((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
            case 17: result = EvaluateSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            case 18: result = EvaluateInterleaved((Compound)((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
            case 19: result = EvaluateSingleDisjunct((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            case 20: InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead()); result = InitializeBindings(InternalFunction.addjoinresult, (Globals)state[0]); break;
            case 21: result = BindSingleArgument2((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            case 22: InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead()); result = DefineComposedRule(InternalFunction.addjoinresult, (Globals)state[0]); break;
            case 23: result = ReduceConditionValue((Sexp)arg, (Environment)state[0], (Globals)state[1]); break;
            case 24: result = ReduceConditionToConstant((Sexp)arg, (Environment)state[0], (Globals)state[1]); break;
            case 25: result = ParseOptionalBody((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
            case 26: result = MatchSingleArgument2((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            case 27: InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead()); result = InitializeEnvironment(InternalFunction.addjoinresult, (Globals)state[0]); break;
            }
            // An unknown label leaves result null.
            return result;
        }
        /// <summary>
        /// Chooses the apply branch: 0 disjuncts, 1 single element, 2 conjuncts, 3 sequence flow.
        /// </summary>
        private int closureid = 0; 
        public ConditionalForms(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    	/// <summary>
    	/// Runs the matcher chosen by closureid on args. On a match, a plain call keeps only the
    	/// first frame, while exp equal to CallXOperator flatmaps over every frame, so all
    	/// solutions flow on.
    	/// </summary>
    	public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null; Flowable args2 = null;
            switch (closureid) {
            // Closure 1 always uses only the first frame, whatever exp is.
            case 1: args2 = MatchSingleElement(args,env,globals); if (args2 != KStream.theEmptyStream) result = EvaluateGoal(env.adjoin((Frame)args2.getHead()), globals); break;
            // Example: if EvaluateSequenceFlow yields frames F1 and F2, a plain call gives
            // InitializeEnvironment(env+F1). With CallXOperator it gives the stream
            // InitializeEnvironment(env+F1) followed by InitializeEnvironment(env+F2), through
            // label 27.
            case 3: args2  = EvaluateSequenceFlow(args,env,globals); if (args2 != KStream.theEmptyStream) 
              if (exp!=TyperSymbols.CallXOperator) 
                result = InitializeEnvironment(env.adjoin((Frame)args2.getHead()), globals);
              else
                result = args2.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 27, (object)globals)); 
              break;
            case 2: args2  = EvaluateConjuncts(args,env,globals); if (args2 != KStream.theEmptyStream) 
              if (exp!=TyperSymbols.CallXOperator) 
                result = DefineComposedRule(env.adjoin((Frame)args2.getHead()), globals);
              else
                result = args2.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 22, (object)globals)); 
              break;
            case 0: args2  = EvaluateDisjuncts(args,env,globals); if (args2 != KStream.theEmptyStream) 
              if (exp!=TyperSymbols.CallXOperator) 
                result = InitializeBindings(env.adjoin((Frame)args2.getHead()), globals);
              else
                result = args2.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 20, (object)globals)); 
              break;
            }
            // No match: under CallXOperator it is an empty stream, a symbol exp is returned
            // unchanged, and any other exp raises OutOfTheLanguageException.
            if (args2 == KStream.theEmptyStream)
              if (exp==TyperSymbols.CallXOperator)
                result = KStream.theEmptyStream;
              else if (exp is SymbolAtom)
                result = exp;
              else { throw new OutOfTheLanguageException(exp); }
    	    // If closureid is not 0 to 3, args2 stays null and null is returned.
    	    return result;
    	}
    
    
      [Serializable]
    
      public partial class EnvironmentMatcher : SchMatcherFunc {
      
        /// <summary>
        /// The methods below take their own env parameter, which shadows this field inside them.
        /// </summary>
        Environment env = null;
        public EnvironmentMatcher(Environment e) { env = e;}
        
        /// <summary>
        /// Accepts only an expression whose functor is DimListMarker. Its argument list, the cdr,
        /// goes to segment matching, and any other shape yields the empty stream.
        /// </summary>
        public Flowable MatchExpression (Sexp exp, Frame cframe, Environment env, Globals globals) 
        {
          { Sexp wfestxp8188 = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.DimListMarker);
          if (wfestxp8188!=null) return MatchSegment((Compound)((Compound)wfestxp8188).cdr,cframe,env,globals);
          else return KStream.theEmptyStream; }
        }
        
        
        public Flowable MatchSegment
        (Compound exp, Frame cframe, Environment env, Globals globals) {return MatchSegmentSequence(exp,exp,cframe,env,globals);} 
        /// <summary>
        /// exp is the cursor and iseg the segment's start. The run of leading VbModifier elements
        /// becomes the Modifiers segment, and the rest goes to MatchTail.
        /// </summary>
        public Flowable MatchSegmentSequence
        (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
          Flowable result = null; 
          // Keeps the frame from before the Modifiers binding. Element checks run against it,
          // while the tail match gets the frame that has the binding.
          Frame cframe8185 = cframe;
          SegmentAtom seg8183 = new SegmentAtom(iseg,exp);
          // The SegmentAtom is bound before the loop. Later setEnd calls widen it in place, so the
          // binding covers every accepted element.
          cframe = ((Frame)(cframe.addBinding((new Binding(TyperSymbols.Modifiers,(Flowable)seg8183)))));
          // The run is maximal and never shortened: for (m1 m2 x) with m1 and m2 modifiers,
          // Modifiers becomes (m1 m2) and MatchTail starts at (x). If the first element fails,
          // Modifiers is empty.
          while(exp!=Compound.nil) {
           { if ((result = CheckElementType(exp.car,cframe8185,env,globals))!=KStream.theEmptyStream) 
              { exp = (Compound)exp.cdr;
               // A single result just moves on. Several results hand the rest of the work to this
               // matcher's continuation label 4, one per frame.
               if (result.isSingletonStream()) cframe8185 = (Frame)result.getHead();
               else return result.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this,4,(object)exp,(object)iseg,(object)env,(object)globals)); }
             else return MatchTail(exp,cframe,env,globals); }
           ((SegmentAtom)seg8183).setEnd(exp);
          }return MatchTail(exp,cframe,env,globals);
        }
        
        /// <summary>
        /// Adds no binding: if exp has type VbModifier, the same frame comes back as a one-frame
        /// result, otherwise the empty stream.
        /// </summary>
        public Flowable CheckElementType
        (Sexp exp, Frame cframe, Environment env, Globals globals){
          if (AMHelper.isType(TyperSymbols.VbModifier,exp,env,globals))
           return (Flowable)cframe;
          else return KStream.theEmptyStream; }
        
        public Flowable MatchTail
        (Compound exp, Frame cframe, Environment env, Globals globals) {return MatchTailSegment(exp,exp,cframe,env,globals);} 
        /// <summary>
        /// Tries the shortest skipped prefix first. PrevDim starts empty and grows by one element
        /// each time MatchRest2 fails at the cursor.
        /// </summary>
        public Flowable MatchTailSegment
        (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
          Frame cframe8185 = cframe;
          Flowable result = null;;
          SegmentAtom seg8183 = new SegmentAtom(iseg,exp);
          // cframe8185 is the frame from before PrevDim was bound. It is captured by the promise
          // below so that later tries can rebind PrevDim on their own.
          cframe = ((Frame)(cframe.addBinding((new Binding(TyperSymbols.PrevDim,(Flowable)seg8183)))));
          for(;exp!=Compound.nil;exp=(Compound)exp.cdr,((SegmentAtom)seg8183).setEnd(exp)) 
           {
            // Example on (a b c), where only b matches: the try at a fails, the cursor moves to (b
            // c) with PrevDim (a), and the try at b succeeds. The result is returned interleaved
            // with a promise, label 3, that lazily looks for matches further along.
            if ((result = MatchRest2(exp,cframe,env,globals))!=KStream.theEmptyStream) 
             return result.interleave((Forzable)new GenericPromise((DelayedCallInterface)this,3,(object)exp,(object)iseg,(object)cframe8185,(object)env,(object)globals)); }
          // Here exp is nil, so MatchRest2 returns the empty stream.
          return MatchRest2(exp,cframe,env,globals);
        }
        
        /// <summary>
        /// Matches the current element as a ConstDeclMarker form, then passes the remaining
        /// elements with each frame to continuation label 2. A nil list gives the empty stream.
        /// </summary>
        public Flowable MatchRest2 (Compound exp, Frame cframe, Environment env, Globals globals) {
          if (exp!=Compound.nil)
           return MatchHead(exp.car,cframe,env,globals).flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this,2,(object)exp.cdr,(object)env,(object)globals));
          else return KStream.theEmptyStream;
        }
        
        public Flowable BindRemainder (Compound exp, Frame cframe, Environment env, Globals globals) {return BindRemainderSegment(exp,exp,cframe,env,globals);} 
        /// <summary>
        /// Binds RestDim to everything from exp to the end of the list and returns the extended
        /// frame. iseg is not read.
        /// </summary>
        public Flowable BindRemainderSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
          return ((Frame)(cframe.addBinding((new Binding(TyperSymbols.RestDim,(Flowable)(new SegmentAtom(exp,Compound.nil)))))));} 
        /// <summary>
        /// Accepts only a ConstDeclMarker form and matches its arguments, otherwise the empty
        /// stream.
        /// </summary>
        public Flowable MatchHead
        (Sexp exp, Frame cframe, Environment env, Globals globals) {
          Sexp wfestxp8188 = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ConstDeclMarker);
          if (wfestxp8188!=null) return MatchHeadTail((Compound)((Compound)wfestxp8188).cdr,cframe,env,globals);
          else return KStream.theEmptyStream;
        }
        
        
        public Flowable MatchHeadTail(Compound exp, Frame cframe, Environment env, Globals globals) {
          return MatchLeadingSegment(exp,exp,cframe,env,globals);} 
        /// <summary>
        /// Same greedy scheme as MatchSegmentSequence. The maximal leading run accepted by
        /// MatchElement is bound as IsRenames, and the rest must form a triplet.
        /// </summary>
        public Flowable MatchLeadingSegment 
        (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
          Flowable result = null; 
          Frame cframe8185 = cframe;
          SegmentAtom seg8183 = new SegmentAtom(iseg,exp);
          cframe = ((Frame)(cframe.addBinding((new Binding(TyperSymbols.IsRenames,(Flowable)seg8183)))));
          while(exp!=Compound.nil) {
           {
             if ((result = MatchElement(exp.car,cframe8185,env,globals))!=KStream.theEmptyStream)
              { exp = (Compound)exp.cdr;
                if (result.isSingletonStream()) cframe8185 = (Frame)result.getHead();
                else return result.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this,1,(object)exp,(object)iseg,(object)env,(object)globals)); }
              else { return MatchTriplet(exp,cframe,env,globals); } }
           ((SegmentAtom)seg8183).setEnd(exp);
          }
          // Reached when the whole list was consumed by the run, so MatchTriplet sees nil and
          // fails its length check.
          return MatchTriplet(exp,cframe,env,globals);
        }
        
        /// <summary>
        /// Each IsRenames element is matched by handing it to MatchSegment.
        /// </summary>
        public Flowable MatchElement
        (Sexp exp, Frame cframe, Environment env, Globals globals) {
          return MatchSegment(exp,cframe,env,globals);} 
        
        
        /// <summary>
        /// Needs exactly three elements: a TType bound as OrigType, a TString equal to the frame's
        /// existing VAtom value, and a TLang bound as Value. Any other length or element gives the
        /// empty stream.
        /// </summary>
        public Flowable MatchTriplet
        (Compound exp, Frame cframe, Environment env, Globals globals){
          
          if (exp.Length() == 3)
            {
              if (AMHelper.isType(TyperSymbols.TType,exp.car,env,globals))
                  cframe = ((Frame)(cframe.addBinding((new Binding(TyperSymbols.OrigType,(Flowable)exp.car)))));
              else return KStream.theEmptyStream;
              
              exp = (Compound)exp.cdr;
              // The frame must already bind VAtom. The string is only compared with its first
              // value and is never bound, so ("x") against a VAtom of "y" fails.
              if (AMHelper.isType(TyperSymbols.TString,exp.car,env,globals))
                {if (!((Frame)cframe).getBinding((Atom)TyperSymbols.VAtom).firstValue().equalp((Sexp)exp.car)) return KStream.theEmptyStream;}
              else return KStream.theEmptyStream;
              
              exp = (Compound)exp.cdr;
              if (AMHelper.isType(TyperSymbols.TLang,exp.car,env,globals))
                  cframe = ((Frame)(cframe.addBinding((new Binding(TyperSymbols.Value,(Flowable)exp.car)))));
              else return KStream.theEmptyStream;
              
              exp = (Compound)exp.cdr;
              
              // The frame returned here carries IsRenames, OrigType and Value, plus any bindings
              // it already had.
              return cframe;
            }
          else return KStream.theEmptyStream; 
        }
        
        }
    	
    	
    
    }
}
