/*
 * Matches an s-expression against four alternative forms and streams each frame of bindings that
 * fits. smatch starts from an empty frame. MatchAll runs the no-argument form at once and defers
 * the segment, TRUE and FALSE forms as promises. Each promise is dispatched through call by its
 * label and interleaved with the stream before it. Each form checks the functor, walks the
 * argument list one element at a time, tests one element with AMHelper.isType, and binds a
 * remaining list or a prefix as a SegmentAtom. A form that does not fit yields
 * KStream.theEmptyStream.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.ids;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.continuations;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.generic;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.trace;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.main;
using Zenletia.Kablok.Runtime.expresser;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
    /// <summary>
    /// The promise labels 0 to 3 created below must stay in step with the cases of call, which
    /// casts each state array entry back by its position.
    /// </summary>
    [global::System.Serializable]
    public class CastRule:Property {
        /// <summary>
        /// Yields the solutions of all four forms for exp. The empty form is evaluated eagerly, and
        /// label 3 defers the rest. call chains label 3 to 2 to 1, so the order is empty, segment,
        /// TRUE, FALSE, merged by interleave rather than appended.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAll(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame =cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =null;
            result=MatchEmptyForm(exp,cframe,env,globals);
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable first =result;
            CastRule target=this;
            // Cases 1 to 3 of call expect exactly expression, frame, environment and globals in
            // this order. Reordering them makes the casts there fail.
            int label=3;global::System.Object[] state = {exp,savedFrame,env,globals};
            return first.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(target,label,state));
        }
        /// <summary>
        /// Called from case 1 of call; it adds nothing to MatchFalseForm.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryFalseForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return MatchFalseForm(exp,cframe,env,globals);
        }
        /// <summary>
        /// Called from case 2 of call; it adds nothing to MatchTrueForm.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryTrueForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return MatchTrueForm(exp,cframe,env,globals);
        }
        /// <summary>
        /// Called from case 3 of call; it adds nothing to MatchSegmentForm.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable TrySegmentForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return MatchSegmentForm(exp,cframe,env,globals);
        }
        /// <summary>
        /// A null result from wfeFunctorCheckExpression is treated as a functor mismatch and gives
        /// the empty stream. Otherwise the value is cast to Compound and its cdr, the argument
        /// list, is matched. MatchTrueForm checks the same functor m12910, so one expression is
        /// tried against both forms.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12910))!=null)
            return MatchFalseArguments(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Walks the arguments in fixed steps. First comes an element equalp to Globals.FALSE, then
        /// any one element that is skipped without a check, then an element that must satisfy
        /// isType for m13068. For example, with arguments (FALSE w x y z), w is skipped, x is
        /// type-checked, and (y z) is bound. A list that runs out at any step, a wrong first
        /// element or a failed type check gives the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if(!System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(global::Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))
            exp=exp.cdr;else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;if(!System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            exp=exp.cdr;else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;if(System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;else{if(!global::Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m13068,exp.car,env,globals))
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;exp=exp.cdr;
            }return BindFalseRest(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Binds m12914 to everything from exp to the end of the list, which may be empty. It
        /// returns the extended frame as the result, so a successful FALSE form produces this frame
        /// as its solution.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFalseRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12914,new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Same functor test as MatchFalseForm; the first argument decides which of the two
        /// argument matchers can succeed.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12910))!=null)
            return MatchTrueArguments(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Like MatchFalseArguments, but there is no skipped element. With arguments (TRUE x y z),
        /// x must satisfy isType for m13068 and (y z) is bound. Fewer than two arguments gives the
        /// empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if(!System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)&&exp.car.equalp(global::Zenletia.Kablok.Runtime.evaluator.Globals.TRUE))
            exp=exp.cdr;else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;if(System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;else{if(!global::Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.m13068,exp.car,env,globals))
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;exp=exp.cdr;
            }return BindTrueRest(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// The rest after the typed element is bound under m12798. MatchSegment also binds that
        /// symbol, but only in a different alternative's frame.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTrueRest(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798,new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Accepts only the z112905 functor. Its argument list goes to the segment scan, and
        /// anything else gives the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z112905))!=null)
            return MatchSegmentArguments(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Passes the first argument as both the segment start and the scan position, so the first
        /// prefix tried is empty.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return MatchSegment(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Searches for an element of the rule's own type, from left to right. The elements before
        /// it are bound to m12798, and MatchTypedTail binds the elements after it. The first
        /// position that matches is returned at once, interleaved with a promise (label 0) that
        /// resumes the scan one element further on. For example, with arguments (a b c) where only
        /// b matches, a fails, the prefix grows to (a), and b succeeds with z112819 bound to (c).
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            // The resume promise starts again from this caller frame, not from the frame carrying
            // this attempt's prefix binding, so each later solution gets its own prefix.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame =cframe;
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =null;
            // The prefix runs from iseg up to, but not including, exp. It is empty on the first
            // call and one element longer after each failed position.
            global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom segment =new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg,exp);
            // The bound SegmentAtom is the same object that setEnd changes as the loop advances. A
            // match found later therefore sees the prefix that is current at that moment.
            cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m12798,segment));
            // Emptiness is detected by reference to KStream.theEmptyStream, so a matcher that has
            // no solutions must return that exact object. Once exp reaches nil, the final
            // MatchTypedTail call after the loop sees nil and also returns the empty stream.
            for(;System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)!=true;exp=exp.cdr,segment.setEnd(exp))
            if(!System.Object.ReferenceEquals((result=MatchTypedTail(exp,cframe,env,globals)),global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable first =result;
            CastRule target=this;
            // exp is stored as the position that just matched. Case 0 of call resumes from its cdr
            // with the original iseg and frame, which builds a fresh SegmentAtom for the next
            // solution.
            int label=0;global::System.Object[] state = {exp,iseg,savedFrame,env,globals};
            return first.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(target,label,state));
            }return MatchTypedTail(exp,cframe,env,globals);
        }
        /// <summary>
        /// Requires the element at exp to satisfy isType for z113103. This is the symbol the
        /// constructor stores as this rule's type, so the test refers back to this rule's own type.
        /// A nil list or a failed test gives the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if(System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;else{if(!global::Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Symbols.z113103,exp.car,env,globals))
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;exp=exp.cdr;
            }return BindTail(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Binds z112819 to the list after the typed element, possibly empty, and returns the frame
        /// as the single solution.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTail(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            return cframe=cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z112819,new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
        }
        /// <summary>
        /// Accepts only the z113065 functor, and only with no arguments.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyForm(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z113065))!=null)
            return MatchNoArguments(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr,cframe,env,globals);else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// With no arguments, the incoming frame is returned unchanged as a solution without adding
        /// any binding. Any argument at all gives the empty stream.
        /// </summary>
        public global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNoArguments(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            if(System.Object.ReferenceEquals(exp,global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
            return cframe;else
            return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        /// <summary>
        /// Runs a deferred step when a promise created in this class is forced; arg is not read.
        /// The state layout depends on the label. Label 0 holds the scan position, the segment
        /// start, the frame, the environment and the globals. Labels 1 to 3 hold the expression,
        /// the frame, the environment and the globals.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =null;
            
            // Label 0 continues the segment scan past the last matched element.
            switch(label)
            {case 0:
            result=MatchSegment(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr,(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2],(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[4]);
            // Label 1 is the last alternative and creates no further promise.
            break;case 1:
            result=TryFalseForm((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
            // Label 2 runs the TRUE form and chains label 1 for the FALSE form, passing the same
            // state on.
            break;case 2:
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable trueResult =TryTrueForm((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
            CastRule trueTarget=this;
            int trueLabel=1;global::System.Object[] trueState = {(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]};
            result=trueResult.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(trueTarget,trueLabel,trueState));
            // Label 3 runs the segment form and chains label 2, so the three deferred forms unfold
            // one at a time as the stream is consumed.
            break;case 3:
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable segmentResult =TrySegmentForm((global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
            CastRule segmentTarget=this;
            int segmentLabel=2;global::System.Object[] segmentState = {(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[3]};
            result=segmentResult.interleave(new global::Zenletia.Kablok.Runtime.utils.GenericPromise(segmentTarget,segmentLabel,segmentState));
            break;
            }return result;
        }
        /// <summary>
        /// Stores the environment, the globals and the type symbol on the instance, then registers
        /// the rule in the environment under that same symbol. Lookups of z113103 there then reach
        /// this object.
        /// </summary>
        public CastRule(global::Zenletia.Kablok.Runtime.evaluator.environments.Environment e,global::Zenletia.Kablok.Runtime.evaluator.Globals g){
            this.env=e;
            this.globals=g;
            this.type=Symbols.z113103;
            this.env.defineVariable(Symbols.z113103,this);
        }
        /// <summary>
        /// The env and globals parameters shadow the fields set in the constructor, and the
        /// parameters are the ones used.
        /// </summary>
        public override global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals){
            global::Zenletia.Kablok.Runtime.evaluator.streams.Flowable result =null;
            // Matching begins with PairFrame.nil, so the only bindings in a solution are the ones
            // this rule adds.
            global::Zenletia.Kablok.Runtime.evaluator.environments.Frame startFrame =global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result=MatchAll(exp,startFrame,env,globals);
            return result;
        }
    }
}
