/*
 * Implements a multi-clause function for the Kablok runtime. The clause is fixed by the closure id
 * given at construction: apply matches the argument list against that clause's pattern and
 * evaluates its body in the environment extended by the resulting binding frame. Clauses 0 and 2
 * take exactly one argument and return it, and clause 1 passes AppendSegment of its first two
 * arguments, plus the remaining ones, to AppendSegments. Clause 3 takes one segment and searches
 * it for a list whose leading string has a prefix equal to the whole leading string of a later
 * list, checks a condition on their reference tails, and rebuilds the segment through
 * MergeReferencesSpec. Matching yields streams of frames, with segment variables tried shortest
 * first. Each further alternative is held in a GenericPromise or GenericInternalFunction whose
 * integer label is routed back through call, so the labels created here and the cases in call must
 * stay in step.
 */
using System;
using Zenletia.PHPCA;
using PHPCA.Visitors.Kablok;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq
{
    [Serializable]
    public class IndexedGoal:ClosureAtom
    {
        /// <summary>
        /// Returns the truth constants for the two labels handed to ifinternalfunction in
        /// EvaluateReferenceCondition: 2205 gives Globals.TRUE and 2206 gives Globals.FALSE, and
        /// any other label yields null.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env,Globals globals)
        {
            Flowable result = null;
            switch(label)
            {
            case 2205:
            result = Globals.TRUE;
            break;
            case 2206:
            result = Globals.FALSE;
            break;
            }
            return result;
        }
        /// <summary>
        /// Clause 3 accepts exactly one argument, which must be a SegmentAtom. Any other argument
        /// count gives the empty stream, which apply treats as no match. Matching starts from the
        /// empty frame PairFrame.nil.
        /// </summary>
        public Flowable MatchClause3Args(Compound exp,Environment env,Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp!=Compound.nil&&exp.cdr==Compound.nil)
            return MatchSegmentArgument(exp.car,cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        public Flowable MatchSegmentArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp is SegmentAtom)
            return MatchSegmentContent(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The content is split into Symbol1, a first list, Symbol2, a second list and Symbol3.
        /// iseg and exp both start at the head, so Symbol1 begins empty.
        /// </summary>
        public Flowable MatchSegmentContent(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return MatchSymbol1Segment(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Enumerates Symbol1 as each prefix of the content, shortest first. ancseg is the object
        /// held in the frame, so setEnd grows the bound prefix in place as exp advances. The first
        /// prefix after which a list item matches returns at once, interleaved with a label 9
        /// promise that resumes from exp.cdr using mcframe, the frame without this binding. Longer
        /// prefixes are therefore tried only when that stream is forced. For content (a b c) where
        /// only b matches, Symbol1 is tried as () and then (a), and it ends bound to (a).
        /// </summary>
        public Flowable MatchSymbol1Segment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {
            Frame mcframe = cframe;
            Flowable fonceptionner = null;
            SegmentAtom ancseg = new SegmentAtom(iseg,exp);
            cframe = cframe.addBinding(new Binding(SymbolNames.Symbol1,ancseg));
            
            while(exp!=Compound.nil)
            {
            if ((fonceptionner=MatchFirstListItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return fonceptionner.interleave(new GenericPromise(this,9,exp,iseg,mcframe,env,globals));
            exp = exp.cdr;
            ancseg.setEnd(exp);
            }
            // Reached with exp at the end of the content. MatchFirstListItem needs an item there,
            // so this gives the empty stream.
            return MatchFirstListItem(exp,cframe,env,globals);
        }
        /// <summary>
        /// Matches the head item of exp as the first list. Each resulting frame continues through
        /// label 8 into the Symbol2 search over the items after it.
        /// </summary>
        public Flowable MatchFirstListItem(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp!=Compound.nil)
            return MatchFirstList(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,8,exp.cdr,env,globals));
            else
            return KStream.theEmptyStream;
        }
        public Flowable MatchRestAfterFirstList(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return MatchSymbol2Segment(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Follows the same shortest-first enumeration as MatchSymbol1Segment. It binds Symbol2 to
        /// the items between the two lists and resumes through label 7.
        /// </summary>
        public Flowable MatchSymbol2Segment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {
            Frame mcframe = cframe;
            Flowable fonceptionner = null;
            SegmentAtom ancseg = new SegmentAtom(iseg,exp);
            cframe = cframe.addBinding(new Binding(SymbolNames.Symbol2,ancseg));
            
            while(exp!=Compound.nil)
            {
            if ((fonceptionner=MatchSecondListItem(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return fonceptionner.interleave(new GenericPromise(this,7,exp,iseg,mcframe,env,globals));
            exp = exp.cdr;
            ancseg.setEnd(exp);
            }
            return MatchSecondListItem(exp,cframe,env,globals);
        }
        /// <summary>
        /// A match of the second list is first filtered by EvaluateReferenceCondition through label
        /// 5. Label 6 then binds Symbol3 to everything after that item.
        /// </summary>
        public Flowable MatchSecondListItem(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp!=Compound.nil)
            return MatchSecondList(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,5,env,globals)).flatmap(new GenericInternalFunction(this,6,exp.cdr,env,globals));
            else
            return KStream.theEmptyStream;
        }
        public Flowable MatchTail(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return BindSymbol3Segment(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Binds Symbol3 to the segment from exp to the end of the list. This yields the frame
        /// itself, so the tail step never rejects a match.
        /// </summary>
        public Flowable BindSymbol3Segment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(SymbolNames.Symbol3,new SegmentAtom(exp,Compound.nil)));
        }
        /// <summary>
        /// Applies EqualPredicate to SegmentIntersection(References1, References2) and References1.
        /// The outcome is then mapped through ifinternalfunction onto labels 2206 and 2205 of
        /// ifmethod. Label 5 in call keeps a frame only when this value is not Globals.FALSE.
        /// </summary>
        public Flowable EvaluateReferenceCondition(Environment env,Globals globals)
        {
            return env.lookupVariable(SymbolNames.EqualPredicate).apply(env.lookupVariable(SymbolNames.SegmentIntersection).apply(env.lookupVariable(SymbolNames.References1).crossCons(env.lookupVariable(SymbolNames.References2).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolNames.References1).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2206,2205,this,env,globals));
        }
        public Flowable MatchSecondList(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            return MatchSecondListAtom(exp,cframe,env,globals);
        }
        /// <summary>
        /// The second item must be a ListAtom. Its expanded content supplies the key string and the
        /// references.
        /// </summary>
        public Flowable MatchSecondListAtom(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp is ListAtom)
            return MatchSecondListContent(((ListAtom)exp).getExpandedListContent(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The list needs a leading element that matches as the key string. Label 3 then binds
        /// References1 from the elements after it.
        /// </summary>
        public Flowable MatchSecondListContent(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp!=Compound.nil)
            return MatchSecondKeyString(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,3,exp.cdr,env,globals));
            else
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// A second list that holds only its key has no references and fails. The references taken
        /// here become References1, while those of the first list become References2.
        /// </summary>
        public Flowable MatchSecondListReferences(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp!=Compound.nil)
            return BindReferences1(exp.withEndingAtomToKons(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        public Flowable BindReferences1(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            cframe = cframe.addBinding(new Binding(SymbolNames.References1,exp));
            return cframe;
        }
        public Flowable MatchSecondKeyString(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp is StringAtom)
            return MatchSecondKeyChars(((StringAtom)exp).toCharList(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        public Flowable MatchSecondKeyChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return MatchBoundKeyChars(exp,cframe,env,globals);
        }
        /// <summary>
        /// Requires the characters of this string to equal the KeyChars prefix chosen for the first
        /// list exactly. The loop walks the bound segment from its start to its end comparing each
        /// character with equalp, and MatchEndOfChars then rejects any leftover characters. With
        /// KeyChars bound to "ab" out of "abc", the string "ab" matches while "a" and "abd" fail.
        /// </summary>
        public Flowable MatchBoundKeyChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            Compound ending = null,cstart = null;
            Sexp seg = cframe.getBinding(SymbolNames.KeyChars).firstValue();
            if (seg is SegmentAtom)
            {
            SegmentAtom os = (SegmentAtom)seg;
            ending = os.getEnd();
            cstart = os.getStart();
            }
            else
            throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
            while (cstart!=ending)
            {
            if (exp !=Compound.nil)
            {
            if (!exp.car.equalp(cstart.car))
            return KStream.theEmptyStream;
            
            cstart = cstart.cdr;
            }
            else
            return KStream.theEmptyStream;
            exp = exp.cdr;
            }
            return MatchEndOfChars(exp,cframe,env,globals);
        }
        /// <summary>
        /// Succeeds with the current frame only once every character has been consumed.
        /// </summary>
        public Flowable MatchEndOfChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp==Compound.nil)
            return cframe;
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// The first item must be a ListAtom whose content starts with a string. Label 2 binds
        /// References2 from the rest of that content.
        /// </summary>
        public Flowable MatchFirstList(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp is ListAtom)
            return MatchFirstListContent(((ListAtom)exp).getExpandedListContent(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        public Flowable MatchFirstListContent(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp!=Compound.nil)
            return MatchFirstKeyString(exp.car,cframe,env,globals).flatmap(new GenericInternalFunction(this,2,exp.cdr,env,globals));
            else
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// As with the second list, a first list with no elements after its key fails.
        /// </summary>
        public Flowable MatchFirstListReferences(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp!=Compound.nil)
            return BindReferences2(exp.withEndingAtomToKons(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        public Flowable BindReferences2(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            cframe = cframe.addBinding(new Binding(SymbolNames.References2,exp));
            return cframe;
        }
        public Flowable MatchFirstKeyString(Sexp exp,Frame cframe,Environment env,Globals globals)
        {
            if (exp is StringAtom)
            return MatchFirstKeyChars(((StringAtom)exp).toCharList(),cframe,env,globals);
            else
            return KStream.theEmptyStream;
        }
        public Flowable MatchFirstKeyChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return MatchKeyCharsSegment(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// Splits the first key's characters into the prefix KeyChars and the remainder RestChars.
        /// Binding RestChars yields the frame, so the first pass returns at once with an empty
        /// KeyChars, and the label 1 promise resumes one character further on. For "ab" the splits
        /// come out as ("", "ab"), ("a", "b") and then ("ab", ""). The last split comes from the
        /// call after the loop, once exp has reached the end.
        /// </summary>
        public Flowable MatchKeyCharsSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {
            Frame mcframe = cframe;
            Flowable fonceptionner = null;
            SegmentAtom ancseg = new SegmentAtom(iseg,exp);
            cframe = cframe.addBinding(new Binding(SymbolNames.KeyChars,ancseg));
            
            while(exp!=Compound.nil)
            {
            if ((fonceptionner=MatchRestChars(exp,cframe,env,globals))!=KStream.theEmptyStream)
            return fonceptionner.interleave(new GenericPromise(this,1,exp,iseg,mcframe,env,globals));
            exp = exp.cdr;
            ancseg.setEnd(exp);
            }
            return MatchRestChars(exp,cframe,env,globals);
        }
        public Flowable MatchRestChars(Compound exp,Frame cframe,Environment env,Globals globals)
        {
            return BindRestChars(exp,exp,cframe,env,globals);
        }
        public Flowable BindRestChars(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(SymbolNames.RestChars,new SegmentAtom(exp,Compound.nil)));
        }
        /// <summary>
        /// Rebuilds the segment as a sequence of parts. First comes Symbol1, then a ListStar of the
        /// full first key (KeyChars followed by RestChars) with a Segment of References2 followed
        /// by References1. Then comes Symbol2, then a ListStar of the shared key KeyChars with
        /// References1, and finally Symbol3. That single Segment is passed to MergeReferencesSpec.
        /// </summary>
        public Flowable EvaluateClause3(Environment env,Globals globals)
        {
            return env.lookupVariable(SymbolNames.MergeReferencesSpec).apply(env.lookupVariable(SymbolNames.Segment).apply(env.lookupVariable(SymbolNames.Symbol1).crossAppend(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.StringSymbol).apply(env.lookupVariable(SymbolNames.KeyChars).crossAppend(env.lookupVariable(SymbolNames.RestChars).crossAppend(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolNames.Segment).apply(env.lookupVariable(SymbolNames.References2).crossAppend(env.lookupVariable(SymbolNames.References1).crossAppend(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolNames.Symbol2).crossAppend(env.lookupVariable(SymbolNames.ListStar).apply(env.lookupVariable(SymbolNames.StringSymbol).apply(env.lookupVariable(SymbolNames.KeyChars).crossAppend(Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolNames.References1).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolNames.Symbol3).crossAppend(Compound.nil))))),null,globals).crossCons(Compound.nil),null,globals);
        }
        /// <summary>
        /// Clause 2 binds its single argument to XSymbol; any other argument count fails.
        /// </summary>
        public Flowable MatchClause2Args(Compound exp,Environment env,Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp!=Compound.nil&&exp.cdr==Compound.nil)
            {
            cframe = cframe.addBinding(new Binding(SymbolNames.XSymbol,exp.car));
            return cframe;
            }
            else
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Returns the argument bound by MatchClause2Args unchanged.
        /// </summary>
        public Flowable EvaluateClause2(Environment env,Globals globals)
        {
            return env.lookupVariable(SymbolNames.XSymbol);
        }
        /// <summary>
        /// Clause 1 needs at least two arguments. The first two bind XSymbol and YSymbol, and the
        /// rest, possibly none, become the Rest segment. With arguments (p q r s), Rest is (r s).
        /// </summary>
        public Flowable MatchClause1Args(Compound exp,Environment env,Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp!=Compound.nil)
            {
            cframe = cframe.addBinding(new Binding(SymbolNames.XSymbol,exp.car));
            exp = exp.cdr;
            }
            else
            return KStream.theEmptyStream;
            if (exp!=Compound.nil)
            {
            cframe = cframe.addBinding(new Binding(SymbolNames.YSymbol,exp.car));
            exp = exp.cdr;
            }
            else
            return KStream.theEmptyStream;
            return BindRest(exp,exp,cframe,env,globals);
        }
        public Flowable BindRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
        {
            return cframe = cframe.addBinding(new Binding(SymbolNames.Rest,new SegmentAtom(exp,Compound.nil)));
        }
        /// <summary>
        /// Combines the first two arguments with AppendSegment and passes that result, followed by
        /// the elements of Rest, to AppendSegments.
        /// </summary>
        public Flowable EvaluateClause1(Environment env,Globals globals)
        {
            return env.lookupVariable(SymbolNames.AppendSegments).apply(env.lookupVariable(SymbolNames.AppendSegment).apply(env.lookupVariable(SymbolNames.XSymbol).crossCons(env.lookupVariable(SymbolNames.YSymbol).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolNames.Rest).crossAppend(Compound.nil)),null,globals);
        }
        /// <summary>
        /// Clause 0 has the same one-argument shape and the same body as clause 2.
        /// </summary>
        public Flowable MatchClause0Args(Compound exp,Environment env,Globals globals)
        {
            Frame cframe = PairFrame.nil;
            if (exp!=Compound.nil&&exp.cdr==Compound.nil)
            {
            cframe = cframe.addBinding(new Binding(SymbolNames.XSymbol,exp.car));
            return cframe;
            }
            else
            return KStream.theEmptyStream;
        }
        public Flowable EvaluateClause0(Environment env,Globals globals)
        {
            return env.lookupVariable(SymbolNames.XSymbol);
        }
        /// <summary>
        /// Resumes a deferred matching step. label selects the step, state holds the values
        /// captured when the GenericPromise or GenericInternalFunction was created, and arg is the
        /// frame or value produced by the preceding stream.
        /// </summary>
        public override Flowable call(int label,object[] state,Sexp arg)
        {
            Flowable result = null;
            switch(label)
            {
            case 0:
            // Labels 0 and 10 run a clause body for one frame of a CallXOperator match. The
            // extended environment is stored in InternalFunction.addjoinresult before the body is
            // evaluated.
            InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
            result = EvaluateClause1(InternalFunction.addjoinresult,(Globals)state[0]);
            break;
            case 1:
            // Promise labels 1, 7 and 9 restart a segment search one element further along, from
            // the frame saved before that segment was bound.
            result = MatchKeyCharsSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
            break;
            case 2:
            result = MatchFirstListReferences((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
            break;
            case 3:
            result = MatchSecondListReferences((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
            break;
            case 4:
            // Keeps the frame held in state[0] for each condition value that is not Globals.FALSE.
            if (arg!=Globals.FALSE)
            result = (Flowable)state[0];
            else
            return KStream.theEmptyStream;
            break;
            case 5:
            Flowable tmp = null;
            // Evaluates the reference condition with this frame's bindings. An empty result drops
            // the frame, and a single value keeps it unless that value is Globals.FALSE. A longer
            // stream is filtered value by value through label 4.
            tmp = EvaluateReferenceCondition(((Environment)state[0]).adjoin((Frame)arg),(Globals)state[1]);
            if (tmp==KStream.theEmptyStream)
            result = KStream.theEmptyStream;
            else
            if (tmp.isSingletonStream())
            {
            if (tmp!=Globals.FALSE)
            return arg;
            result = KStream.theEmptyStream;
            }
            else
            return tmp.flatmap(new GenericInternalFunction(this,4,arg));
            break;
            case 6:
            result = MatchTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
            break;
            case 7:
            result = MatchSymbol2Segment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
            break;
            case 8:
            result = MatchRestAfterFirstList((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
            break;
            case 9:
            result = MatchSymbol1Segment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
            break;
            case 10:
            InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
            result = EvaluateClause3(InternalFunction.addjoinresult,(Globals)state[0]);
            break;
            }
            return result;
        }
        /// <summary>
        /// Selects which clause apply matches; the cases handled are 0 to 3.
        /// </summary>
        private int closureid = 0;

        public IndexedGoal(int cid,Environment env,Globals globals):base (env)
        {
            closureid = cid;
        }
        /// <summary>
        /// Matches args against the clause chosen by closureid. Normally only the first frame of
        /// the match is used. When exp is CallXOperator, clauses 3 and 1 instead evaluate their
        /// body for every frame, through labels 10 and 0.
        /// </summary>
        public override Flowable apply(Compound args,Flowable exp,Globals globals)
        {
            Flowable result = null;
            Flowable stmp = null;
            switch(closureid)
            {
            case 3:
            stmp = MatchClause3Args(args,env,globals);
            if (stmp!=KStream.theEmptyStream)
            if (exp!=SymbolNames.CallXOperator)
            result = EvaluateClause3(env.adjoin((Frame)stmp.getHead()),globals);
            else
            result = stmp.flatmap(new GenericInternalFunction(this,10,globals));
            break;
            case 2:
            stmp = MatchClause2Args(args,env,globals);
            if (stmp!=KStream.theEmptyStream)
            result = EvaluateClause2(env.adjoin((Frame)stmp.getHead()),globals);
            break;
            case 1:
            stmp = MatchClause1Args(args,env,globals);
            if (stmp!=KStream.theEmptyStream)
            if (exp!=SymbolNames.CallXOperator)
            result = EvaluateClause1(env.adjoin((Frame)stmp.getHead()),globals);
            else
            result = stmp.flatmap(new GenericInternalFunction(this,0,globals));
            break;
            case 0:
            stmp = MatchClause0Args(args,env,globals);
            if (stmp!=KStream.theEmptyStream)
            result = EvaluateClause0(env.adjoin((Frame)stmp.getHead()),globals);
            break;
            }
            // When nothing matches, a CallXOperator call gives the empty stream and a call from a
            // SymbolAtom returns that symbol. Any other form raises OutOfTheLanguageException.
            if (stmp==KStream.theEmptyStream)
            if (exp==SymbolNames.CallXOperator)
            result = KStream.theEmptyStream;
            else
            if (exp is SymbolAtom)
            result = exp;
            else
            throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
}
