/*
 * Rule closures that fold the entries of the segment DAtom into the value CAtom, plus a pair of
 * closures that write an expression to a file. apply picks a body by closureid. Closures 4 and 2
 * bind CAtom and DAtom, run SegmentIterate with closure 5 or 3, and finish with AddPublicVars.
 * Closures 5 and 3 load one element into Elem and match its (EPair v t) parts against four shapes,
 * each ending in a ChangeSubDecl, ChangeEventDecl, ChangeVarDecl or ChangeTypeDecl update of
 * CAtom. Matchers return a Frame on success or KStream.theEmptyStream on failure, and call and
 * ifmethod resume split matches and conditionals by integer label.
 */
using System;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.interpreter;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper { 
   /// <summary>
   /// Each instance holds one closureid, which fixes the parameter list and body that apply runs.
   /// The environment given to the constructor goes to ClosureAtom and is the env that apply
   /// extends with bound arguments. Because of this, a closure created inside a body, such as
   /// closure 5 in ExecuteQuery or closure 1 in ExecutePairGoal, can see the variables of that
   /// body.
   /// </summary>
   [System.Serializable]public class RuleClosure2 : ClosureAtom{
      /// <summary>
      /// Runs one branch of a compiled conditional. Each ifinternalfunction built in this class
      /// carries two labels of this switch and the environment current when it was built, and the
      /// value flowing through its flatmap selects one of the labels. Pairs 743/744, 747/748 and
      /// 753/754 yield TRUE or FALSE. Pairs 745/746 and 755/756 yield nil or a ChangeTypeDecl
      /// update. Pair 749/750 yields TRUE or DispatchGoal, and pairs 741/742 and 751/752 choose
      /// ChangeSubDecl or ChangeEventDecl.
      /// </summary>
      public override Flowable ifmethod(int label,Environment env,Globals globals){
         Flowable result = null;
         switch(label){
         case 755:
            // Branch that makes no update; nil becomes the element result that DispatchClause
            // returns for the ClassKeyword shape.
            result = Compound.nil; break;
         case 756:
            // Runs with the environment DispatchClause adjoined, so VAtom, TAtom and ParentEnv
            // resolve inside CommitExpansion.
            result = CommitExpansion(env, globals); break;
         case 753:
            result = Globals.TRUE; break;
         case 754:
            result = Globals.FALSE; break;
         case 751:
            // Sets CAtom to ChangeSubDecl(EPair(Eval(GetRightSide(VAtom), ParentEnv), TAtom),
            // CAtom). GetRightSide is taken from TyperUtils through MUtils.the_sexecuting, and its
            // result is evaluated in ParentEnv before it is paired with TAtom. The old CAtom is
            // read before the assignment, so each update builds on the previous one.
            result = env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeSubDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)); break;
         case 752:
            // The partner of 751 selected through the IsProcessingEvents flatmap in
            // ApplyFirstRule. It builds the same EPair but passes it to ChangeEventDecl instead of
            // ChangeSubDecl.
            result = env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeEventDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)); break;
         case 749:
            result = Globals.TRUE; break;
         case 750:
            // Reached from DispatchRuleClause after the SegmentIncludes answer has been turned
            // into TRUE or FALSE by labels 747/748. Its partner, 749, yields TRUE and leaves CAtom
            // alone, so only this label goes on to inspect TAtom.
            result = DispatchGoal(env, globals); break;
         case 747:
            result = Globals.TRUE; break;
         case 748:
            result = Globals.FALSE; break;
         case 745:
            result = Compound.nil; break;
         case 746:
            // ClassKeyword branch of DispatchGoal that updates CAtom through ChangeTypeDecl. Its
            // partner, 745, returns nil without an update.
            result = CommitGoal(env, globals); break;
         case 743:
            result = Globals.TRUE; break;
         case 744:
            result = Globals.FALSE; break;
         case 741:
            // Same ChangeSubDecl update as 751, reached from CommitFallbackResult on the
            // DispatchGoal path instead of from ApplyFirstRule.
            result = env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeSubDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)); break;
         case 742:
            // Same ChangeEventDecl update as 752, chosen by IsProcessingEvents in
            // CommitFallbackResult.
            result = env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeEventDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)); break;
         }
         return result;
      }
      /// <summary>
      /// Parameter list of closure 4. It accepts exactly two arguments, binding the first to CAtom
      /// and the second to DAtom in a fresh frame. Any other count returns KStream.theEmptyStream,
      /// which apply treats as an arity failure. For example, args (c d) yields the frame {CAtom=c,
      /// DAtom=d}, while (c) or (c d e) yields the empty stream.
      /// </summary>
      public  Flowable BindPairArguments(Compound exp,Environment env,Globals globals){
         Frame cframe = PairFrame.nil;
         if((exp.Length()==2)) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.CAtom,(Flowable)exp.car));
            // Moves to the second argument. Length()==2 guarantees that exp.cdr.car exists.
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Body of closure 4, where the order of steps matters. SegLength and Elem are defined in
      /// this environment before closure 5 is built from it, so every iteration finds both
      /// bindings, and the per-element bodies assign Elem with setVariable. CAtom is read again
      /// only after the SegmentIterate result has been forced, and the value AddPublicVars produces
      /// from NewVarDecls and CAtom is both stored in CAtom and returned.
      /// </summary>
      public  Flowable ExecuteQuery(Environment env,Globals globals){
         ((Sexp)env.defineVariable(TyperSymbols.SegLength,(Flowable)env.lookupVariable(TyperSymbols.SegmentLength).apply((Flowable)env.lookupVariable(TyperSymbols.DAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
         ((Sexp)env.defineVariable(TyperSymbols.Elem,Compound.nil)).forceAllSolutions();
         // Gives SegmentIterate a new closure 5, CachedConstants.FirstIndex and SegLength. Closure
         // 5 takes exactly one argument per call, which ProcessAssertion combines with FirstIndex
         // through MinusOp to index DAtom.
         env.lookupVariable(TyperSymbols.SegmentIterate).apply((Flowable)new RuleClosure2(5,env,globals).crossCons((Flowable)CachedConstants.FirstIndex.crossCons((Flowable)env.lookupVariable(TyperSymbols.SegLength).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).forceAllSolutions();
         // Runs after the iteration has been forced, so NewVarDecls is combined with the CAtom
         // left by the last per-element update.
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.AddPublicVars).apply((Flowable)env.lookupVariable(TyperSymbols.NewVarDecls).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return env.lookupVariable(TyperSymbols.CAtom);
      }
      /// <summary>
      /// Parameter list of closure 5: exactly one argument, bound to IAtom. The test exp!=nil
      /// &amp;&amp; cdr==nil rejects both an empty list and two or more arguments, so (i) binds
      /// IAtom=i while () and (i j) give the empty stream.
      /// </summary>
      public  Flowable BindSingleArgument(Compound exp,Environment env,Globals globals){
         Frame cframe = PairFrame.nil;
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.IAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Body of closure 5. It has a single step and continues into ProcessAssertion with the
      /// environment that apply built.
      /// </summary>
      public  Flowable RunAssertion(Environment env,Globals globals){
         return ProcessAssertion(env,globals);;
      }
      /// <summary>
      /// Sets Elem to the DAtom element that SegmentRef returns for the value MinusOp computes from
      /// IAtom and FirstIndex, then dispatches on that element. Elem must already be bound, which
      /// ExecuteQuery ensures before iterating. Forcing the assignment first guarantees that
      /// DispatchStatement reads the new element rather than the one from the previous iteration.
      /// </summary>
      public  Flowable ProcessAssertion(Environment env,Globals globals){
         env.setVariable(TyperSymbols.Elem,(Flowable)env.lookupVariable(TyperSymbols.SegmentRef).apply((Flowable)env.lookupVariable(TyperSymbols.MinusOp).apply((Flowable)env.lookupVariable(TyperSymbols.IAtom).crossCons((Flowable)CachedConstants.FirstIndex.crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.DAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return DispatchStatement(env,globals);;
      }
      /// <summary>
      /// Only an Elem shaped (EPair v t) with exactly two parts goes further. Its parts are bound
      /// to VAtom and TAtom in a frame adjoined to env, and DispatchClause then inspects TAtom. Any
      /// other element returns nil, which leaves CAtom unchanged for that element.
      /// </summary>
      public  Flowable DispatchStatement(Environment env,Globals globals){
         Sexp exp = env.lookupVariable(TyperSymbols.Elem).getHead();
         Flowable t = null;
         Frame cframe = PairFrame.nil;
         // Only the head of the match stream is adjoined, so if a pattern could produce several
         // frames, only the first one is used.
         if(((t = MatchTailFunctor(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return DispatchClause(env,globals);;
         }
         else{
            return Compound.nil;;
         }
      }
      /// <summary>
      /// Tries four shapes of TAtom in a fixed order and commits to the first that matches. Three
      /// shapes share the RestKeyword head and differ in their first argument: an ArrowKeyword form
      /// selects the call clause, a bare argument-less VariantKeyword or ObjectKeyword form selects
      /// the alt clause, and an ArrayKeyword form selects the second clause. A ClassKeyword form is
      /// checked last, and anything else yields nil.
      /// </summary>
      public  Flowable DispatchClause(Environment env,Globals globals){
         Sexp exp = env.lookupVariable(TyperSymbols.TAtom).getHead();
         Flowable t = null;
         Frame cframe = PairFrame.nil;
         // Shape (RestKeyword (ArrowKeyword r...) (ArrowKeyword r1...)). RAtom and R1 receive the
         // two argument tails, and ApplyFirstRule then chooses between ChangeSubDecl and
         // ChangeEventDecl.
         if(((t = MatchCallClause(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return ApplyFirstRule(env,globals);;
         }
         else if(((t = MatchAltFunctor(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return CommitPatternAtom(env,globals);;
         }
         else if(((t = MatchSecondFunctor(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return CommitRestExpansion(env,globals);;
         }
         else if(((t = MatchLeadingFunctor(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            // Calls GetHash with RemoveProject(VAtom) and TypeDeclInfo, then passes that result to
            // IsNull. Labels 753/754 turn the IsNull result into TRUE or FALSE, and Eval evaluates
            // that value with ParentEnv. The result of Eval chooses between label 755, which
            // returns nil, and label 756, which runs CommitExpansion. The stream from that last
            // flatmap is returned as this element's result.
            return (Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)env.lookupVariable(TyperSymbols.IsNull).apply((Flowable)env.lookupVariable(TyperSymbols.GetHash).apply((Flowable)env.lookupVariable(TyperSymbols.RemoveProject).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TypeDeclInfo).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(754,753,this,env,globals)).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(756,755,this,env,globals));;
         }
         else{
            return Compound.nil;;
         }
      }
      /// <summary>
      /// Counterpart of DispatchClause for closure 3, reached only through ifmethod label 750. It
      /// tries the same four TAtom shapes in the same order using its own matcher methods, and each
      /// shape leads to the same kind of CAtom update as its DispatchClause twin.
      /// </summary>
      public  Flowable DispatchGoal(Environment env,Globals globals){
         Sexp exp = env.lookupVariable(TyperSymbols.TAtom).getHead();
         Flowable t = null;
         Frame cframe = PairFrame.nil;
         // Shape with two ArrowKeyword forms, as in MatchCallClause. It binds RAtom and R1, then
         // CommitFallbackResult chooses between ChangeSubDecl and ChangeEventDecl.
         if(((t = MatchGoalRetry(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return CommitFallbackResult(env,globals);;
         }
         else if(((t = MatchGoalFallback(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return CommitGoalMatch(env,globals);;
         }
         else if(((t = MatchGoalAlt(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return CommitGoalExpansion(env,globals);;
         }
         else if(((t = MatchGoalFunctor(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            // Same check chain as the ClassKeyword branch of DispatchClause. Labels 743/744
            // produce the TRUE or FALSE value that Eval receives, and labels 745/746 choose
            // between nil and CommitGoal.
            return (Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)env.lookupVariable(TyperSymbols.IsNull).apply((Flowable)env.lookupVariable(TyperSymbols.GetHash).apply((Flowable)env.lookupVariable(TyperSymbols.RemoveProject).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TypeDeclInfo).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(744,743,this,env,globals)).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(746,745,this,env,globals));;
         }
         else{
            return Compound.nil;;
         }
      }
      /// <summary>
      /// Sets CAtom to ChangeTypeDecl(EPair(Eval(GetRightSide(VAtom), ParentEnv), TAtom), CAtom)
      /// and forces the assignment. It returns nil, so the only effect a caller can observe is the
      /// new CAtom.
      /// </summary>
      public  Flowable CommitGoal(Environment env,Globals globals){
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeTypeDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// Same ChangeTypeDecl update as CommitGoal, reached through ifmethod label 756 on the
      /// closure 5 path.
      /// </summary>
      public  Flowable CommitExpansion(Environment env,Globals globals){
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeTypeDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// Accepts a compound headed by ClassKeyword and passes the arguments after the head to
      /// MatchArgumentList. A null from WfeHelper.wfeFunctorCheckExpression counts as no match,
      /// here and in every other Match method of this class.
      /// </summary>
      public  Flowable MatchLeadingFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ClassKeyword))!=null))) return MatchArgumentList((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Needs at least one argument, so a bare (ClassKeyword) fails. The first argument must match
      /// (TypeMarker name). Each frame that match yields is passed, together with the remaining
      /// arguments, to call label 11, which binds those arguments as SAtom.
      /// </summary>
      public  Flowable MatchArgumentList(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchFirstFunctor(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,11,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 11 with the arguments left after the TypeMarker form.
      /// </summary>
      public  Flowable MatchSegmentTail(Compound exp,Frame cframe,Environment env,Globals globals){
         return BindSegment(exp,exp,cframe,env,globals);;
      }
      /// <summary>
      /// Wraps the list in a SegmentAtom bound to SAtom, so this step never fails. For example,
      /// remaining arguments (a b) bind SAtom to a segment of (a b), and no remaining arguments
      /// bind an empty segment.
      /// </summary>
      public  Flowable BindSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
         return cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom,(Flowable)new SegmentAtom(exp,Compound.nil)));;
      }
      /// <summary>
      /// Matches a TypeMarker form; MatchSingleFunctorArg then requires it to have exactly one
      /// argument.
      /// </summary>
      public  Flowable MatchFirstFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.TypeMarker))!=null))) return MatchSingleFunctorArg((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// For example, (n) binds Name=n, while () and (n m) return the empty stream.
      /// </summary>
      public  Flowable MatchSingleFunctorArg(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.Name,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Builds the same EPair as the other commit steps but applies ChangeVarDecl. It serves the
      /// (RestKeyword (ArrayKeyword X) r) shape of DispatchClause and returns nil after forcing the
      /// assignment.
      /// </summary>
      public  Flowable CommitRestExpansion(Environment env,Globals globals){
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeVarDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// RestKeyword head again. Here the first argument must be an ArrayKeyword form, which
      /// separates this shape from the call and alt clauses.
      /// </summary>
      public  Flowable MatchSecondFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword))!=null))) return MatchArgumentListTail((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// An empty argument list fails. Otherwise the first argument must be (ArrayKeyword X), and
      /// call label 10 checks what remains.
      /// </summary>
      public  Flowable MatchArgumentListTail(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchHeadFunctor(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,10,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 10 and binds the single trailing argument to RAtom. For
      /// example, remaining (r) binds RAtom=r, while remaining () or (r s) fails.
      /// </summary>
      public  Flowable MatchRestSingleArg(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Requires the ArrayKeyword head; the inner form is checked by MatchSingleHeadArg and
      /// MatchHeadWithInterleave.
      /// </summary>
      public  Flowable MatchHeadFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrayKeyword))!=null))) return MatchSingleHeadArg((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Fails unless the ArrayKeyword form has exactly one argument; that argument is then tested
      /// against both alternatives.
      /// </summary>
      public  Flowable MatchSingleHeadArg(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) return MatchHeadWithInterleave(exp.car,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Builds a stream from the VariantKeyword match and appends the ObjectKeyword match through
      /// interleave, using a GenericPromise that call resumes as label 9. The frame is saved in
      /// cframe0 before the first attempt so that the promise starts from the same bindings. Both
      /// alternatives require an argument-less form, such as (VariantKeyword) or (ObjectKeyword).
      /// </summary>
      public  Flowable MatchHeadWithInterleave(Sexp exp,Frame cframe,Environment env,Globals globals){
         Frame cframe0 = cframe;
         Flowable _stream = null;
         _stream = MatchPatternFunctor(exp,cframe,env,globals);
         return _stream.interleave(new GenericPromise(this,9,exp,cframe0,env,globals));;
      }
      /// <summary>
      /// Resumed through call label 9 with the saved expression and frame; it tries the
      /// ObjectKeyword alternative.
      /// </summary>
      public  Flowable MatchSexpBody(Sexp exp,Frame cframe,Environment env,Globals globals){
         return MatchPatternHead(exp,cframe,env,globals);;
      }
      /// <summary>
      /// ObjectKeyword alternative; MatchEmptyTail accepts it only when the form has no arguments.
      /// </summary>
      public  Flowable MatchPatternHead(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ObjectKeyword))!=null))) return MatchEmptyTail((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// On success, returns the incoming frame unchanged because this form binds nothing.
      /// </summary>
      public  Flowable MatchEmptyTail(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// VariantKeyword alternative, the first one in the interleaved stream.
      /// </summary>
      public  Flowable MatchPatternFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.VariantKeyword))!=null))) return MatchEmptyFrame((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Same rule as MatchEmptyTail: no arguments are allowed, and nothing is bound.
      /// </summary>
      public  Flowable MatchEmptyFrame(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// ChangeVarDecl update for the (RestKeyword X (BangKeyword refv)) shape of DispatchClause.
      /// The assignment is forced before nil is returned.
      /// </summary>
      public  Flowable CommitPatternAtom(Environment env,Globals globals){
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeVarDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// Same RestKeyword head as MatchCallClause and MatchSecondFunctor. Only the arguments decide
      /// which of the three succeeds, and this one is tried second.
      /// </summary>
      public  Flowable MatchAltFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword))!=null))) return MatchAltArgumentList((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The first argument must be the Variant-or-Object alternative, and call label 8 then checks
      /// the rest. An empty argument list fails.
      /// </summary>
      public  Flowable MatchAltArgumentList(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchInterleaveCase(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,8,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 8. Exactly one argument must remain, and it must be a
      /// BangKeyword form.
      /// </summary>
      public  Flowable MatchAltSingle(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) return MatchAltSingleArg(exp.car,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Requires the BangKeyword head; BindAltRefArg checks its argument count.
      /// </summary>
      public  Flowable MatchAltSingleArg(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.BangKeyword))!=null))) return BindAltRefArg((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// For example, (BangKeyword x) binds RefV=x, while (BangKeyword) and (BangKeyword x y) fail.
      /// </summary>
      public  Flowable BindAltRefArg(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.RefV,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Same interleave as MatchHeadWithInterleave, with the ObjectKeyword attempt deferred
      /// through call label 7 and starting from the saved frame cframe0.
      /// </summary>
      public  Flowable MatchInterleaveCase(Sexp exp,Frame cframe,Environment env,Globals globals){
         Frame cframe0 = cframe;
         Flowable _stream = null;
         _stream = MatchEmptyFunctor(exp,cframe,env,globals);
         return _stream.interleave(new GenericPromise(this,7,exp,cframe0,env,globals));;
      }
      /// <summary>
      /// Resumed through call label 7; it tries the ObjectKeyword form.
      /// </summary>
      public  Flowable MatchInterleaveWrapper(Sexp exp,Frame cframe,Environment env,Globals globals){
         return MatchEmptyCheck(exp,cframe,env,globals);;
      }
      /// <summary>
      /// Accepts only an ObjectKeyword form, which MatchEndOfList further restricts to no
      /// arguments.
      /// </summary>
      public  Flowable MatchEmptyCheck(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ObjectKeyword))!=null))) return MatchEndOfList((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// An argument-less form succeeds with the frame unchanged.
      /// </summary>
      public  Flowable MatchEndOfList(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// VariantKeyword alternative, tried first in MatchInterleaveCase.
      /// </summary>
      public  Flowable MatchEmptyFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.VariantKeyword))!=null))) return MatchEndOfArgs((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// No arguments are allowed, and nothing is bound.
      /// </summary>
      public  Flowable MatchEndOfArgs(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// Flatmaps over IsProcessingEvents. Labels 751 and 752 both replace CAtom, using
      /// ChangeSubDecl or ChangeEventDecl respectively. The stream is forced so that the chosen
      /// assignment is made before nil is returned.
      /// </summary>
      public  Flowable ApplyFirstRule(Environment env,Globals globals){
         env.lookupVariable(TyperSymbols.IsProcessingEvents).flatmap(new ifinternalfunction(752,751,this,env,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// Tried first by DispatchClause: a RestKeyword form whose two arguments are both
      /// ArrowKeyword forms.
      /// </summary>
      public  Flowable MatchCallClause(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword))!=null))) return MatchCallArgs((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The first argument goes to MatchCallFirst, and call label 6 requires exactly one more
      /// argument. An empty argument list fails.
      /// </summary>
      public  Flowable MatchCallArgs(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchCallFirst(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,6,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 6. Exactly one argument must remain, and it must be an
      /// ArrowKeyword form.
      /// </summary>
      public  Flowable MatchCallPair(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) return MatchCallFunctorSingle(exp.car,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Requires the second ArrowKeyword head; its arguments become R1.
      /// </summary>
      public  Flowable MatchCallFunctorSingle(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword))!=null))) return MatchCallTail((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Passes the argument list along so it can be bound whole.
      /// </summary>
      public  Flowable MatchCallTail(Compound exp,Frame cframe,Environment env,Globals globals){
         return BindCallSegment(exp,exp,cframe,env,globals);;
      }
      /// <summary>
      /// Binds every argument of the second ArrowKeyword form as segment R1, so even an
      /// argument-less (ArrowKeyword) matches, with an empty segment.
      /// </summary>
      public  Flowable BindCallSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
         return cframe = cframe.addBinding(new Binding(TyperSymbols.R1,(Flowable)new SegmentAtom(exp,Compound.nil)));;
      }
      /// <summary>
      /// Requires the first ArrowKeyword head; any number of arguments, including none, is
      /// accepted.
      /// </summary>
      public  Flowable MatchCallFirst(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword))!=null))) return MatchCallSegment((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Passes the argument list along so it can be bound whole.
      /// </summary>
      public  Flowable MatchCallSegment(Compound exp,Frame cframe,Environment env,Globals globals){
         return BindCallSegmentTail(exp,exp,cframe,env,globals);;
      }
      /// <summary>
      /// Binds the first ArrowKeyword form's arguments as segment RAtom.
      /// </summary>
      public  Flowable BindCallSegmentTail(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
         return cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)new SegmentAtom(exp,Compound.nil)));;
      }
      /// <summary>
      /// Entry pattern for an element in DispatchStatement: an EPair form, whose parts BindTwoArgs
      /// checks.
      /// </summary>
      public  Flowable MatchTailFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.EPair))!=null))) return BindTwoArgs((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// For example, (EPair v t) binds VAtom=v and TAtom=t, while (EPair v) or (EPair v t u)
      /// fails, and DispatchStatement then returns nil for that element.
      /// </summary>
      public  Flowable BindTwoArgs(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp.Length()==2)) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom,(Flowable)exp.car));
            // Moves to the second part; Length()==2 guarantees that it exists.
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Parameter list of closure 2, matching BindPairArguments: exactly (c d), bound to CAtom and
      /// DAtom, with the empty stream for any other count.
      /// </summary>
      public  Flowable BindTwoArgumentPair(Compound exp,Environment env,Globals globals){
         Frame cframe = PairFrame.nil;
         if((exp.Length()==2)) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.CAtom,(Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(TyperSymbols.DAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Body of closure 2 and the same sequence as ExecuteQuery. SegLength and Elem are defined,
      /// SegmentIterate runs a new closure 3 from FirstIndex over SegLength elements, and
      /// AddPublicVars combines NewVarDecls with the resulting CAtom. The difference is that
      /// closure 3 guards each element with the SymbDeclsToIgnore check before it inspects TAtom.
      /// </summary>
      public  Flowable ExecuteSequence(Environment env,Globals globals){
         ((Sexp)env.defineVariable(TyperSymbols.SegLength,(Flowable)env.lookupVariable(TyperSymbols.SegmentLength).apply((Flowable)env.lookupVariable(TyperSymbols.DAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
         ((Sexp)env.defineVariable(TyperSymbols.Elem,Compound.nil)).forceAllSolutions();
         // Closure 3 is built from this environment after SegLength and Elem are defined, so each
         // iteration sees both bindings and can assign Elem.
         env.lookupVariable(TyperSymbols.SegmentIterate).apply((Flowable)new RuleClosure2(3,env,globals).crossCons((Flowable)CachedConstants.FirstIndex.crossCons((Flowable)env.lookupVariable(TyperSymbols.SegLength).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).forceAllSolutions();
         // Runs only after the iteration has been forced, so it sees the final CAtom.
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.AddPublicVars).apply((Flowable)env.lookupVariable(TyperSymbols.NewVarDecls).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return env.lookupVariable(TyperSymbols.CAtom);
      }
      /// <summary>
      /// Parameter list of closure 3: exactly one argument, bound to IAtom. An empty list or two or
      /// more arguments gives the empty stream.
      /// </summary>
      public  Flowable BindSingleArgumentPair(Compound exp,Environment env,Globals globals){
         Frame cframe = PairFrame.nil;
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.IAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Body of closure 3; it continues into EvaluateRuleBody with the environment apply built.
      /// </summary>
      public  Flowable RunRuleBody(Environment env,Globals globals){
         return EvaluateRuleBody(env,globals);;
      }
      /// <summary>
      /// Same element fetch as ProcessAssertion. Elem is set to the DAtom element that SegmentRef
      /// returns for the value MinusOp computes from IAtom and FirstIndex. The assignment is forced
      /// before DispatchRuleClause reads Elem.
      /// </summary>
      public  Flowable EvaluateRuleBody(Environment env,Globals globals){
         env.setVariable(TyperSymbols.Elem,(Flowable)env.lookupVariable(TyperSymbols.SegmentRef).apply((Flowable)env.lookupVariable(TyperSymbols.MinusOp).apply((Flowable)env.lookupVariable(TyperSymbols.IAtom).crossCons((Flowable)CachedConstants.FirstIndex.crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.DAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return DispatchRuleClause(env,globals);;
      }
      /// <summary>
      /// Requires Elem to be (EPair v t). It evaluates GetRightSide(VAtom) in ParentEnv and passes
      /// the result and SymbDeclsToIgnore to SegmentIncludes. Labels 747/748 turn the answer into
      /// TRUE or FALSE, and labels 749/750 then choose between yielding TRUE without any update and
      /// running DispatchGoal on TAtom.
      /// </summary>
      public  Flowable DispatchRuleClause(Environment env,Globals globals){
         Sexp exp = env.lookupVariable(TyperSymbols.Elem).getHead();
         Flowable t = null;
         Frame cframe = PairFrame.nil;
         // VAtom and TAtom must be adjoined before the check, because both the SegmentIncludes
         // call and DispatchGoal read them from env.
         if(((t = MatchGoalPrimary(exp,cframe,env,globals))!=KStream.theEmptyStream)) {
            env = env.adjoin((Frame)t.getHead());
            return (Flowable)env.lookupVariable(TyperSymbols.SegmentIncludes).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.SymbDeclsToIgnore).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(748,747,this,env,globals)).flatmap(new ifinternalfunction(750,749,this,env,globals));;
         }
         else{
            // An element that is not shaped (EPair v t) yields nil and leaves CAtom unchanged.
            return Compound.nil;;
         }
      }
      /// <summary>
      /// ClassKeyword shape for DispatchGoal, which is tried last.
      /// </summary>
      public  Flowable MatchGoalFunctor(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ClassKeyword))!=null))) return MatchGoalArgs((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The first argument must be (TypeMarker name), and call label 5 binds what follows as
      /// SAtom. An empty argument list fails.
      /// </summary>
      public  Flowable MatchGoalArgs(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchGoalFirst(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,5,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 5; like MatchSegmentTail, it never fails.
      /// </summary>
      public  Flowable BindGoalSegment(Compound exp,Frame cframe,Environment env,Globals globals){
         return BindGoalSegmentTail(exp,exp,cframe,env,globals);;
      }
      /// <summary>
      /// Wraps the remaining arguments, possibly none, in a SegmentAtom bound to SAtom.
      /// </summary>
      public  Flowable BindGoalSegmentTail(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
         return cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom,(Flowable)new SegmentAtom(exp,Compound.nil)));;
      }
      /// <summary>
      /// Requires the TypeMarker head; BindGoalSingle demands exactly one argument.
      /// </summary>
      public  Flowable MatchGoalFirst(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.TypeMarker))!=null))) return BindGoalSingle((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// For example, (n) binds Name=n, while () and (n m) fail.
      /// </summary>
      public  Flowable BindGoalSingle(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.Name,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// ChangeVarDecl update for the (RestKeyword (ArrayKeyword X) r) shape of DispatchGoal. It is
      /// forced, and nil is returned.
      /// </summary>
      public  Flowable CommitGoalExpansion(Environment env,Globals globals){
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeVarDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// RestKeyword shape whose first argument is an ArrayKeyword form, tried third by
      /// DispatchGoal.
      /// </summary>
      public  Flowable MatchGoalAlt(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword))!=null))) return MatchGoalArgumentList((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The first argument must match (ArrayKeyword X), and call label 4 then binds the single
      /// argument after it. An empty list fails.
      /// </summary>
      public  Flowable MatchGoalArgumentList(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchGoalHead(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,4,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 4. Exactly one argument must remain, and it is bound to RAtom.
      /// </summary>
      public  Flowable MatchGoalSingleArg(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Requires the ArrayKeyword head; MatchGoalSingleHead requires exactly one argument.
      /// </summary>
      public  Flowable MatchGoalHead(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrayKeyword))!=null))) return MatchGoalSingleHead((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Fails unless the ArrayKeyword form has exactly one argument.
      /// </summary>
      public  Flowable MatchGoalSingleHead(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) return MatchGoalInterleave(exp.car,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The VariantKeyword attempt comes first, and the ObjectKeyword attempt is deferred through
      /// call label 3 and starts from the saved frame cframe0.
      /// </summary>
      public  Flowable MatchGoalInterleave(Sexp exp,Frame cframe,Environment env,Globals globals){
         Frame cframe0 = cframe;
         Flowable _stream = null;
         _stream = MatchGoalSecond(exp,cframe,env,globals);
         return _stream.interleave(new GenericPromise(this,3,exp,cframe0,env,globals));;
      }
      /// <summary>
      /// Resumed through call label 3; it tries the ObjectKeyword form.
      /// </summary>
      public  Flowable MatchGoalInterleaveWrapper(Sexp exp,Frame cframe,Environment env,Globals globals){
         return MatchGoalEmpty(exp,cframe,env,globals);;
      }
      /// <summary>
      /// ObjectKeyword form; MatchGoalEndOfList accepts it only without arguments.
      /// </summary>
      public  Flowable MatchGoalEmpty(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ObjectKeyword))!=null))) return MatchGoalEndOfList((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Success returns the frame unchanged.
      /// </summary>
      public  Flowable MatchGoalEndOfList(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// VariantKeyword form, the first alternative of the interleave.
      /// </summary>
      public  Flowable MatchGoalSecond(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.VariantKeyword))!=null))) return MatchGoalTerminal((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// No arguments are allowed, and nothing is bound.
      /// </summary>
      public  Flowable MatchGoalTerminal(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// ChangeVarDecl update for the Variant-or-Object then BangKeyword shape of DispatchGoal. The
      /// update is the same as in CommitPatternAtom.
      /// </summary>
      public  Flowable CommitGoalMatch(Environment env,Globals globals){
         env.setVariable(TyperSymbols.CAtom,(Flowable)env.lookupVariable(TyperSymbols.ChangeVarDecl).apply((Flowable)env.lookupVariable(TyperSymbols.EPair).apply((Flowable)env.lookupVariable(TyperSymbols.Eval).apply((Flowable)MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply((Flowable)env.lookupVariable(TyperSymbols.VAtom).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.TAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(TyperSymbols.CAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// RestKeyword shape whose first argument is the bare Variant-or-Object form, tried second by
      /// DispatchGoal.
      /// </summary>
      public  Flowable MatchGoalFallback(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword))!=null))) return MatchGoalFallbackArgs((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The first argument goes through the interleave, and call label 2 then checks the remaining
      /// argument. An empty list fails.
      /// </summary>
      public  Flowable MatchGoalFallbackArgs(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchGoalFallbackInterleave(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,2,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 2. Exactly one argument must remain, and it must be a
      /// BangKeyword form.
      /// </summary>
      public  Flowable MatchGoalFallbackSingle(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) return MatchGoalFallbackHead(exp.car,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Requires the BangKeyword head; BindGoalFallbackSingle then requires one argument.
      /// </summary>
      public  Flowable MatchGoalFallbackHead(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.BangKeyword))!=null))) return BindGoalFallbackSingle((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// For example, (BangKeyword x) binds RefV=x, while any other argument count fails.
      /// </summary>
      public  Flowable BindGoalFallbackSingle(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.RefV,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The VariantKeyword attempt comes first, and the ObjectKeyword attempt is deferred through
      /// call label 1 and starts from the saved frame.
      /// </summary>
      public  Flowable MatchGoalFallbackInterleave(Sexp exp,Frame cframe,Environment env,Globals globals){
         Frame cframe0 = cframe;
         Flowable _stream = null;
         _stream = MatchGoalFallbackFirst(exp,cframe,env,globals);
         return _stream.interleave(new GenericPromise(this,1,exp,cframe0,env,globals));;
      }
      /// <summary>
      /// Resumed through call label 1; it tries the ObjectKeyword form.
      /// </summary>
      public  Flowable MatchGoalFallbackWrapper(Sexp exp,Frame cframe,Environment env,Globals globals){
         return MatchGoalFallbackEmpty(exp,cframe,env,globals);;
      }
      /// <summary>
      /// ObjectKeyword form, accepted only without arguments.
      /// </summary>
      public  Flowable MatchGoalFallbackEmpty(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ObjectKeyword))!=null))) return MatchGoalFallbackEnd((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Success returns the frame unchanged.
      /// </summary>
      public  Flowable MatchGoalFallbackEnd(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// VariantKeyword form, the first alternative of the interleave.
      /// </summary>
      public  Flowable MatchGoalFallbackFirst(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.VariantKeyword))!=null))) return MatchGoalFallbackTerminal((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// No arguments are allowed, and nothing is bound.
      /// </summary>
      public  Flowable MatchGoalFallbackTerminal(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp==Compound.nil)) return cframe;
         else return KStream.theEmptyStream;;
      }
      /// <summary>
      /// Same choice as ApplyFirstRule, using labels 741 and 742. The forced flatmap over
      /// IsProcessingEvents assigns CAtom through ChangeSubDecl or ChangeEventDecl before nil is
      /// returned.
      /// </summary>
      public  Flowable CommitFallbackResult(Environment env,Globals globals){
         env.lookupVariable(TyperSymbols.IsProcessingEvents).flatmap(new ifinternalfunction(742,741,this,env,globals)).forceAllSolutions();
         return Compound.nil;;
      }
      /// <summary>
      /// RestKeyword shape with two ArrowKeyword forms, tried first by DispatchGoal.
      /// </summary>
      public  Flowable MatchGoalRetry(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.RestKeyword))!=null))) return MatchGoalRetryArgs((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// The first argument goes to MatchGoalRetryFirst, and call label 0 requires exactly one
      /// more. An empty list fails.
      /// </summary>
      public  Flowable MatchGoalRetryArgs(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp!=Compound.nil)) {
            Flowable cstream = MatchGoalRetryFirst(exp.car,cframe,env,globals);
            return cstream.flatmap(new GenericInternalFunction(this,0,exp.cdr,env,globals));;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Resumed through call label 0. Exactly one argument must remain, and it must be an
      /// ArrowKeyword form.
      /// </summary>
      public  Flowable MatchGoalRetrySingle(Compound exp,Frame cframe,Environment env,Globals globals){
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) return MatchGoalRetryHead(exp.car,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Second ArrowKeyword form; all of its arguments become R1.
      /// </summary>
      public  Flowable MatchGoalRetryHead(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword))!=null))) return MatchGoalRetryTail((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Passes the argument list along so it can be bound whole.
      /// </summary>
      public  Flowable MatchGoalRetryTail(Compound exp,Frame cframe,Environment env,Globals globals){
         return BindGoalRetrySegment(exp,exp,cframe,env,globals);;
      }
      /// <summary>
      /// Binds the arguments as segment R1, so an argument-less ArrowKeyword form still matches.
      /// </summary>
      public  Flowable BindGoalRetrySegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
         return cframe = cframe.addBinding(new Binding(TyperSymbols.R1,(Flowable)new SegmentAtom(exp,Compound.nil)));;
      }
      /// <summary>
      /// First ArrowKeyword form; all of its arguments become RAtom.
      /// </summary>
      public  Flowable MatchGoalRetryFirst(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.ArrowKeyword))!=null))) return MatchGoalRetryBody((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Passes the argument list along so it can be bound whole.
      /// </summary>
      public  Flowable MatchGoalRetryBody(Compound exp,Frame cframe,Environment env,Globals globals){
         return BindGoalRetryBody(exp,exp,cframe,env,globals);;
      }
      /// <summary>
      /// Binds the first ArrowKeyword form's arguments as segment RAtom.
      /// </summary>
      public  Flowable BindGoalRetryBody(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
         return cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom,(Flowable)new SegmentAtom(exp,Compound.nil)));;
      }
      /// <summary>
      /// Entry pattern for an element in DispatchRuleClause: an EPair form whose parts BindGoalPair
      /// checks.
      /// </summary>
      public  Flowable MatchGoalPrimary(Sexp exp,Frame cframe,Environment env,Globals globals){
         if((((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)TyperSymbols.EPair))!=null))) return BindGoalPair((exp as Compound).cdr,cframe,env,globals);
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// For example, (EPair v t) binds VAtom=v and TAtom=t, while any other length fails and the
      /// element yields nil.
      /// </summary>
      public  Flowable BindGoalPair(Compound exp,Frame cframe,Environment env,Globals globals){
         if((exp.Length()==2)) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom,(Flowable)exp.car));
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Parameter list of closure 0: exactly two arguments, bound to FileName and Exp. Any other
      /// count gives the empty stream.
      /// </summary>
      public  Flowable BindGoalPairFrame(Compound exp,Environment env,Globals globals){
         Frame cframe = PairFrame.nil;
         if((exp.Length()==2)) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.FileName,(Flowable)exp.car));
            // Moves to the second argument; Length()==2 guarantees that it exists.
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(TyperSymbols.Exp,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Calls CallWithOutputFile with FileName, a closure 1 built from this environment and
      /// CachedConstants.OutputMode, in that order. Closure 1 sees Exp through the captured
      /// environment and expects the port as its only argument. The result of CallWithOutputFile is
      /// returned unchanged.
      /// </summary>
      public  Flowable ExecutePairGoal(Environment env,Globals globals){
         return (Flowable)env.lookupVariable(TyperSymbols.CallWithOutputFile).apply((Flowable)env.lookupVariable(TyperSymbols.FileName).crossCons((Flowable)new RuleClosure2(1,env,globals).crossCons((Flowable)CachedConstants.OutputMode.crossCons((Flowable)Compound.nil))),(Flowable)null,globals);;
      }
      /// <summary>
      /// Parameter list of closure 1: exactly one argument, bound to Port.
      /// </summary>
      public  Flowable BindPairSingle(Compound exp,Environment env,Globals globals){
         Frame cframe = PairFrame.nil;
         if((((exp!=Compound.nil)&&(exp.cdr==Compound.nil)))) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.Port,(Flowable)exp.car));
            return cframe;
         }
         else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Applies Write to Exp and Port. Exp comes from closure 0's environment, not from an
      /// argument.
      /// </summary>
      public  Flowable CommitSingleGoal(Environment env,Globals globals){
         return (Flowable)env.lookupVariable(TyperSymbols.Write).apply((Flowable)env.lookupVariable(TyperSymbols.Exp).crossCons((Flowable)env.lookupVariable(TyperSymbols.Port).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);;
      }
      /// <summary>
      /// Resumes matches that were split at a flatmap or an interleave. For flatmap steps (labels
      /// 0, 2, 4, 5, 6, 8, 10 and 11), state holds the remaining arguments, env and globals, and
      /// arg is the frame from the earlier step. For interleave promises (labels 1, 3, 7 and 9),
      /// state holds the expression, the saved frame, env and globals, and arg is not read.
      /// </summary>
      public override Flowable call(int label,object[] state,Sexp arg){
         Flowable result= null;
         switch(label){
         case 0:
            result = MatchGoalRetrySingle((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 1:
            result = MatchGoalFallbackWrapper((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
         case 2:
            result = MatchGoalFallbackSingle((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 3:
            result = MatchGoalInterleaveWrapper((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
         case 4:
            result = MatchGoalSingleArg((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 5:
            result = BindGoalSegment((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 6:
            result = MatchCallPair((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 7:
            result = MatchInterleaveWrapper((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
         case 8:
            result = MatchAltSingle((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 9:
            result = MatchSexpBody((Sexp)state[0],(Frame)state[1],(Environment)state[2],(Globals)state[3]); break;
         case 10:
            result = MatchRestSingleArg((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         case 11:
            result = MatchSegmentTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
         }
         return result;
      }
      /// <summary>
      /// Chooses the body that apply runs; only the constructor sets it.
      /// </summary>
      int closureid = 0;
      /// <summary>
      /// Stores cid; env goes to ClosureAtom and is read back in apply as the env field.
      /// </summary>
      public RuleClosure2 (int cid,Environment env,Globals globals) : base(env) {
         closureid = cid;
      }
      /// <summary>
      /// Binds args with the parameter list for closureid, adjoins the resulting frame to the
      /// captured env and runs the body. Each branch passes env.adjoin's result along without
      /// reassigning the env field, so every call starts from the environment captured at
      /// construction, and bindings such as IAtom from one iteration do not carry into the next.
      /// </summary>
      public override Flowable apply(Compound args, Flowable exp, Globals globals){
         Flowable f= null;
         Flowable env0 = null;
         switch(closureid) {
            case 5: 
               env0 = BindSingleArgument(args,env,globals);
               if(env0 != KStream.theEmptyStream) f = RunAssertion(env.adjoin((Frame)env0.getHead()),globals);
               break;
            case 3: 
               env0 = BindSingleArgumentPair(args,env,globals);
               if(env0 != KStream.theEmptyStream) f = RunRuleBody(env.adjoin((Frame)env0.getHead()),globals);
               break;
            case 1: 
               env0 = BindPairSingle(args,env,globals);
               if(env0 != KStream.theEmptyStream) f = CommitSingleGoal(env.adjoin((Frame)env0.getHead()),globals);
               break;
            case 4: 
               env0 = BindPairArguments(args,env,globals);
               if(env0 != KStream.theEmptyStream) f = ExecuteQuery(env.adjoin((Frame)env0.getHead()),globals);
               break;
            case 2: 
               env0 = BindTwoArgumentPair(args,env,globals);
               if(env0 != KStream.theEmptyStream) f = ExecuteSequence(env.adjoin((Frame)env0.getHead()),globals);
               break;
            case 0: 
               env0 = BindGoalPairFrame(args,env,globals);
               if(env0 != KStream.theEmptyStream) f = ExecutePairGoal(env.adjoin((Frame)env0.getHead()),globals);
               break;
         }
         // Arity failure: env0 is the empty stream. If exp is TyperSymbols.CallXOperator, the
         // result is the empty stream. If exp is a SymbolAtom, exp itself is returned. Anything
         // else throws OutOfTheLanguageException. For example, closure 5 called with (i j) fails
         // BindSingleArgument and ends up here.
         if(env0 ==KStream.theEmptyStream) if(exp == TyperSymbols.CallXOperator) f =  KStream.theEmptyStream; else if(exp is SymbolAtom) f = exp; else throw new OutOfTheLanguageException((Sexp)exp);
         return f;
      }
   }
}
