/*
 * Implements five callable closures, chosen by the id given at construction, that evaluate small
 * rules over a segment bound to S. They are an equality test against a captured X, a
 * segment-membership call, and three loops that walk S element by element while applying F and
 * recording an outcome in Ok. apply checks the argument count, binds the arguments in a frame
 * adjoined to the captured environment, and runs the matching body. Each loop defines Ok in that
 * frame, opens a child environment, repeats an emptiness test and a step until an exception ends
 * it, then reads Ok back. Conditional steps go through ifinternalfunction objects that call back
 * into ifmethod with numeric labels, and lazy result tails come back through call.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures5
{

    /// <summary>
    /// The only instance field is closureid; the values the bodies use live in the captured
    /// environment and in the frames adjoined to it on each call.
    /// </summary>
    [System.Serializable()]
    public class RuleClosureAtom : ClosureAtom
    {

        /// <summary>
        /// Continuation dispatcher: each ifinternalfunction built below carries two labels of this
        /// method, and the branches it can reach are listed here in pairs. Labels 17/18, 21/22,
        /// 27/28 and 33/34 map a test result onto the constants TRUE or FALSE. The other pairs
        /// either call Break or perform one loop step. A label not listed leaves the result null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable mmall_result=null;
            switch(label)
            {

                // Labels 35 and 36 form the second stage of SolveRepeatedly, and 35 calls Break to
                // leave the loop.
                case 35: 
                    mmall_result =env.lookupVariable(TyperSymbols.Break).apply(Compound.nil,null, globals);
                    break; 
                
                case 36: 
                    // Stores the first element of S into Ok, passes the value returned by
                    // setVariable to F, and sends F's result on to labels 31/32, which either
                    // advance S or break.
                    mmall_result =env.lookupVariable(TyperSymbols.FSymbol).apply(env.setVariable(TyperSymbols.Ok, env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals)).crossCons(Compound.nil),null, globals).flatmap(new ifinternalfunction(32,31,this,env,globals));
                    break;
                
                // Labels 33 and 34 turn the emptiness test of SolveRepeatedly into TRUE or FALSE
                // for the next stage.
                case 33: 
                    mmall_result =Globals.TRUE;
                    break; 
                
                case 34: 
                    mmall_result =Globals.FALSE;
                    break; 
                
                // Sets Ok back to X and drops the first element of S; see SetResultAndAdvance.
                case 31: 
                    mmall_result =SetResultAndAdvance(env,globals);
                    break; 
                
                case 32: 
                    mmall_result =env.lookupVariable(TyperSymbols.Break).apply(Compound.nil,null, globals);
                    break; 
                
                // Labels 29 and 30 form the second stage of SolveFailureLoop, and 29 leaves the
                // loop.
                case 29: 
                    mmall_result =env.lookupVariable(TyperSymbols.Break).apply(Compound.nil,null, globals);
                    break; 
                
                case 30: 
                    // Applies F to the first element of S and hands its result to labels 25/26.
                    // Label 25 moves on to the rest of S, and label 26 records TRUE in Ok and
                    // breaks.
                    mmall_result =env.lookupVariable(TyperSymbols.FSymbol).apply(env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals).crossCons(Compound.nil),null, globals).flatmap(new ifinternalfunction(26,25,this,env,globals));
                    break;
                
                // Labels 27 and 28 map the emptiness test of SolveFailureLoop to TRUE or FALSE.
                case 27: 
                    mmall_result =Globals.TRUE;
                    break; 
                
                case 28: 
                    mmall_result =Globals.FALSE;
                    break; 
                
                // Replaces S with SegmentRest of S, so the next pass looks at the following
                // element.
                case 25: 
                    mmall_result =env.setVariable(TyperSymbols.SSymbol, env.lookupVariable(TyperSymbols.SegmentRest).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals));
                    break; 
                
                case 26: 
                    mmall_result =RunTrueTerminal(env,globals);
                    break; 
                
                // Labels 23 and 24 form the second stage of SolveTrueLoop, and 23 leaves the loop.
                case 23: 
                    mmall_result =env.lookupVariable(TyperSymbols.Break).apply(Compound.nil,null, globals);
                    break; 
                
                case 24: 
                    // Applies F to the first element of S and maps its answer to TRUE or FALSE
                    // through labels 17/18. That value goes to labels 19/20: 19 advances S, and 20
                    // records FALSE in Ok and breaks.
                    mmall_result =env.lookupVariable(TyperSymbols.FSymbol).apply(env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals).crossCons(Compound.nil),null, globals).flatmap(new ifinternalfunction(18,17,this,env,globals)).flatmap(new ifinternalfunction(20,19,this,env,globals));
                    break;
                
                case 21: 
                    mmall_result =Globals.TRUE;
                    break; 
                
                case 22: 
                    mmall_result =Globals.FALSE;
                    break; 
                
                case 19: 
                    mmall_result =env.setVariable(TyperSymbols.SSymbol, env.lookupVariable(TyperSymbols.SegmentRest).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals));
                    break; 
                
                case 20: 
                    mmall_result =RunFalseTerminal(env,globals);
                    break; 
                
                // Labels 17 and 18 map F's answer inside SolveTrueLoop to TRUE or FALSE.
                case 17: 
                    mmall_result =Globals.TRUE;
                    break; 
                
                case 18: 
                    mmall_result =Globals.FALSE;
                    break; 
                
            } 
            return mmall_result;
        } 

        /// <summary>
        /// Binds a two-element argument list to X, then S, in a fresh frame and returns that frame
        /// as the Flowable that apply casts back through getHead. Any other length yields
        /// theEmptyStream, which apply treats as no match. For example, args (a b) give X=a and
        /// S=b, while (a) or (a b c) give no frame.
        /// </summary>
        public Flowable BindPairArguments(Compound exp, Environment env, Globals globals)
        {
            Frame aux_frame=PairFrame.nil;
            if(exp.Length()==2)
            {
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.XSymbol,exp.car));
                exp=exp.cdr;
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.SSymbol,exp.car));
                exp=exp.cdr;
                return aux_frame;
            } 
            else 
             return KStream.theEmptyStream;
        } 

        /// <summary>
        /// Calls InSegmentP with X, S and a new closure of id 4 built over this environment. When
        /// InSegmentP applies that closure to a candidate, the closure still sees the X bound here.
        /// </summary>
        public Flowable RunPairRelation(Environment env, Globals globals)
        {
            return env.lookupVariable(TyperSymbols.InSegmentP).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(env.lookupVariable(TyperSymbols.SSymbol).crossCons(new RuleClosureAtom(4,env,globals).crossCons(Compound.nil))),null, globals);
        } 

        /// <summary>
        /// Accepts exactly one argument, checked as a non-nil list whose cdr is nil, and binds it
        /// to Y. An empty or longer list gives theEmptyStream.
        /// </summary>
        public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
        {
            Frame aux_frame=PairFrame.nil;
            if(exp!=Compound.nil && exp.cdr==Compound.nil)
            {
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.YSymbol,exp.car));
                return aux_frame;
            } 
            else 
             return KStream.theEmptyStream;
        } 

        /// <summary>
        /// Body of closure 4: EqualP on the X from the captured environment and the Y just bound.
        /// </summary>
        public Flowable RunSingleRelation(Environment env, Globals globals)
        {
            return env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(env.lookupVariable(TyperSymbols.YSymbol).crossCons(Compound.nil)),null, globals);
        } 

        /// <summary>
        /// Same scheme as BindPairArguments for three arguments, bound in order to X, S and F.
        /// </summary>
        public Flowable BindTripleArguments(Compound exp, Environment env, Globals globals)
        {
            Frame aux_frame=PairFrame.nil;
            if(exp.Length()==3)
            {
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.XSymbol,exp.car));
                exp=exp.cdr;
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.SSymbol,exp.car));
                exp=exp.cdr;
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.FSymbol,exp.car));
                exp=exp.cdr;
                return aux_frame;
            } 
            else 
             return KStream.theEmptyStream;
        } 

        /// <summary>
        /// Body of closure 2: defines Ok as X in the argument frame before the loop, so the loop's
        /// setVariable calls on Ok update this binding.
        /// </summary>
        public Flowable DefineAndRunTriple(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.Ok, env.lookupVariable(TyperSymbols.XSymbol))).forceAllSolutions();
            return RunInChildEnvironment(env,globals);
        } 

        public Flowable RunInChildEnvironment(Environment env, Globals globals)
        {
            // The loop runs in a child environment whose parent is the argument frame, so lookups
            // and sets of Ok, S and F resolve to the bindings made above.
            env=new Environment(env);
            // Solutions are forced only for their effects. The value returned is whatever was last
            // stored in Ok, which stays X if no step changed it.
            RunWithRecovery(env,globals).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Ok);
        } 

        /// <summary>
        /// Catches only the loop's exit signal. If the exception's type is not the quoted End
        /// symbol it is rethrown unchanged; otherwise its contents become the result.
        /// </summary>
        public Flowable HandleUserThrow(UserThrownKablokException c, Environment env, Globals globals)
        {
            if(MatchCatchTag(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)
                throw c;
            return c.getContents();
        } 

        /// <summary>
        /// Keeps the result lazy. An empty or single-item stream is returned as it is. Otherwise
        /// the head is interleaved with a promise that later runs call with label 2 on the same
        /// result, environment and globals, so the tail is produced under the same End handler.
        /// </summary>
        public Flowable InterleaveRemaining(Flowable result, Environment env, Globals globals)
        {
            if(result==KStream.theEmptyStream || result.isSingletonStream()) { 
                return result;
            } else { 
                return result.getHead().interleave(new GenericPromise(((DelayedCallInterface)(this)),2,new object[] { result, env, globals }));
            } 
        } 

        /// <summary>
        /// Runs the loop under the End handler. mmm_ret stays null when nothing was thrown, and
        /// only then is the normal result passed through InterleaveRemaining.
        /// </summary>
        public Flowable RunWithRecovery(Environment env, Globals globals)
        {
            Flowable mmm_result= null;
            Flowable mmm_ret= null;
            try {
                mmm_result= SolveRepeatedly(env,globals);
            } catch (UserThrownKablokException c) {
                mmm_ret= HandleUserThrow(c,env,globals);
            }
            if (mmm_ret== null) 
                mmm_ret=InterleaveRemaining(mmm_result,env,globals);
            return mmm_ret;
        } 

        /// <summary>
        /// Returns theEmptyStream when the tag is not the quoted End symbol, which callers read as
        /// no match. When it is, cframe is returned; every caller passes PairFrame.nil.
        /// </summary>
        public Flowable MatchCatchTag(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable mvar_result=null;
            if(!exp.equalp(new QuotedAtom(TyperSymbols.End)))
            {
                return KStream.theEmptyStream;
            } 
            else 
            {
                mvar_result=cframe;
                return mvar_result;
            } 
        } 

        /// <summary>
        /// iter_flag is never cleared, so the loop is left only through an exception thrown from
        /// one of its steps, such as the one HandleUserThrow accepts. Each pass tests whether S is
        /// empty, maps that result through labels 33/34, then runs labels 35/36. Forcing all
        /// solutions completes each pass's side effects before the next test.
        /// </summary>
        public Flowable SolveRepeatedly(Environment env, Globals globals)
        {
            bool iter_flag=true;
            while(iter_flag)
            env.lookupVariable(TyperSymbols.EmptySegmentP).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals).flatmap(new ifinternalfunction(34,33,this,env,globals)).flatmap(new ifinternalfunction(36,35,this,env,globals)).forceAllSolutions();
            return Globals.TRUE;
            
        } 

        /// <summary>
        /// Labelled step 31: sets Ok back to X, then replaces S with its rest. The first set is
        /// forced before S is changed.
        /// </summary>
        public Flowable SetResultAndAdvance(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.Ok, env.lookupVariable(TyperSymbols.XSymbol)).forceAllSolutions();
            return env.setVariable(TyperSymbols.SSymbol, env.lookupVariable(TyperSymbols.SegmentRest).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals));
        } 

        /// <summary>
        /// Binds two arguments to F, then S, for closure 1; any other count gives theEmptyStream.
        /// </summary>
        public Flowable BindHeadAndRest(Compound exp, Environment env, Globals globals)
        {
            Frame aux_frame=PairFrame.nil;
            if(exp.Length()==2)
            {
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.FSymbol,exp.car));
                exp=exp.cdr;
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.SSymbol,exp.car));
                exp=exp.cdr;
                return aux_frame;
            } 
            else 
             return KStream.theEmptyStream;
        } 

        /// <summary>
        /// Body of closure 1: Ok starts as FALSE and only label 26 sets it to TRUE. The result is
        /// therefore TRUE only after label 26 has run for some element, and FALSE if the walk ends
        /// without it.
        /// </summary>
        public Flowable RunFalseBlock(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.Ok, Globals.FALSE)).forceAllSolutions();
            return RunFalseInChildEnvironment(env,globals);
        } 

        /// <summary>
        /// Same child-environment pattern as RunInChildEnvironment, but using the failure loop and
        /// its handlers.
        /// </summary>
        public Flowable RunFalseInChildEnvironment(Environment env, Globals globals)
        {
            env=new Environment(env);
            RunFailureWithRecovery(env,globals).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Ok);
        } 

        /// <summary>
        /// Same End-tag test as HandleUserThrow, done through MatchFailureTag.
        /// </summary>
        public Flowable HandleFailureThrow(UserThrownKablokException c, Environment env, Globals globals)
        {
            if(MatchFailureTag(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)
                throw c;
            return c.getContents();
        } 

        /// <summary>
        /// Like InterleaveRemaining, but the promise uses label 1, so later tails are handled by
        /// HandleFailureThrow.
        /// </summary>
        public Flowable InterleaveFailureTail(Flowable result, Environment env, Globals globals)
        {
            if(result==KStream.theEmptyStream || result.isSingletonStream()) { 
                return result;
            } else { 
                return result.getHead().interleave(new GenericPromise(((DelayedCallInterface)(this)),1,new object[] { result, env, globals }));
            } 
        } 

        /// <summary>
        /// Loop runner with End handling for closure 1, built the same way as RunWithRecovery.
        /// </summary>
        public Flowable RunFailureWithRecovery(Environment env, Globals globals)
        {
            Flowable mmm_result= null;
            Flowable mmm_ret= null;
            try {
                mmm_result= SolveFailureLoop(env,globals);
            } catch (UserThrownKablokException c) {
                mmm_ret= HandleFailureThrow(c,env,globals);
            }
            if (mmm_ret== null) 
                mmm_ret=InterleaveFailureTail(mmm_result,env,globals);
            return mmm_ret;
        } 

        /// <summary>
        /// Same test as MatchCatchTag: only the quoted End symbol yields cframe.
        /// </summary>
        public Flowable MatchFailureTag(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable mvar_result=null;
            if(!exp.equalp(new QuotedAtom(TyperSymbols.End)))
            {
                return KStream.theEmptyStream;
            } 
            else 
            {
                mvar_result=cframe;
                return mvar_result;
            } 
        } 

        /// <summary>
        /// Endless loop for closure 1. Each pass maps the emptiness of S through labels 27/28, then
        /// runs labels 29/30, and it stops only when a step throws.
        /// </summary>
        public Flowable SolveFailureLoop(Environment env, Globals globals)
        {
            bool iter_flag=true;
            while(iter_flag)
            env.lookupVariable(TyperSymbols.EmptySegmentP).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals).flatmap(new ifinternalfunction(28,27,this,env,globals)).flatmap(new ifinternalfunction(30,29,this,env,globals)).forceAllSolutions();
            return Globals.TRUE;
            
        } 

        /// <summary>
        /// Labelled step 26: stores TRUE in Ok and forces it before Break is applied, so the value
        /// is in place when the loop is left.
        /// </summary>
        public Flowable RunTrueTerminal(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.Ok, Globals.TRUE).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Break).apply(Compound.nil,null, globals);
        } 

        /// <summary>
        /// Binds two arguments to F, then S, for closure 0, under the same rules as
        /// BindHeadAndRest.
        /// </summary>
        public Flowable BindSecondPair(Compound exp, Environment env, Globals globals)
        {
            Frame aux_frame=PairFrame.nil;
            if(exp.Length()==2)
            {
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.FSymbol,exp.car));
                exp=exp.cdr;
                aux_frame=aux_frame.addBinding(new Binding(TyperSymbols.SSymbol,exp.car));
                exp=exp.cdr;
                return aux_frame;
            } 
            else 
             return KStream.theEmptyStream;
        } 

        /// <summary>
        /// Body of closure 0: the mirror of RunFalseBlock, with Ok starting as TRUE and only label
        /// 20 setting it to FALSE.
        /// </summary>
        public Flowable RunTrueBlock(Environment env, Globals globals)
        {
            ((Sexp)env.defineVariable(TyperSymbols.Ok, Globals.TRUE)).forceAllSolutions();
            return RunTrueInChildEnvironment(env,globals);
        } 

        /// <summary>
        /// Child-environment runner for closure 0; it returns Ok after the loop has been forced.
        /// </summary>
        public Flowable RunTrueInChildEnvironment(Environment env, Globals globals)
        {
            env=new Environment(env);
            RunTrueWithRecovery(env,globals).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Ok);
        } 

        /// <summary>
        /// End-tag filter for closure 0; any other tag is rethrown.
        /// </summary>
        public Flowable HandleTrueThrow(UserThrownKablokException c, Environment env, Globals globals)
        {
            if(MatchTrueTag(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)
                throw c;
            return c.getContents();
        } 

        /// <summary>
        /// Promise label 0 routes later tails of closure 0's result back through HandleTrueThrow.
        /// </summary>
        public Flowable InterleaveTrueTail(Flowable result, Environment env, Globals globals)
        {
            if(result==KStream.theEmptyStream || result.isSingletonStream()) { 
                return result;
            } else { 
                return result.getHead().interleave(new GenericPromise(((DelayedCallInterface)(this)),0,new object[] { result, env, globals }));
            } 
        } 

        /// <summary>
        /// Loop runner with End handling for closure 0.
        /// </summary>
        public Flowable RunTrueWithRecovery(Environment env, Globals globals)
        {
            Flowable mmm_result= null;
            Flowable mmm_ret= null;
            try {
                mmm_result= SolveTrueLoop(env,globals);
            } catch (UserThrownKablokException c) {
                mmm_ret= HandleTrueThrow(c,env,globals);
            }
            if (mmm_ret== null) 
                mmm_ret=InterleaveTrueTail(mmm_result,env,globals);
            return mmm_ret;
        } 

        /// <summary>
        /// Same quoted End comparison as the other two matchers.
        /// </summary>
        public Flowable MatchTrueTag(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            Flowable mvar_result=null;
            if(!exp.equalp(new QuotedAtom(TyperSymbols.End)))
            {
                return KStream.theEmptyStream;
            } 
            else 
            {
                mvar_result=cframe;
                return mvar_result;
            } 
        } 

        /// <summary>
        /// Endless loop for closure 0. The emptiness of S goes through labels 21/22, then labels
        /// 23/24 either break or test the next element.
        /// </summary>
        public Flowable SolveTrueLoop(Environment env, Globals globals)
        {
            bool iter_flag=true;
            while(iter_flag)
            env.lookupVariable(TyperSymbols.EmptySegmentP).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(Compound.nil),null, globals).flatmap(new ifinternalfunction(22,21,this,env,globals)).flatmap(new ifinternalfunction(24,23,this,env,globals)).forceAllSolutions();
            return Globals.TRUE;
            
        } 

        /// <summary>
        /// Labelled step 20: stores FALSE in Ok before applying Break.
        /// </summary>
        public Flowable RunFalseTerminal(Environment env, Globals globals)
        {
            env.setVariable(TyperSymbols.Ok, Globals.FALSE).forceAllSolutions();
            return env.lookupVariable(TyperSymbols.Break).apply(Compound.nil,null, globals);
        } 
        /// <summary>
        /// Selects which of the five bodies apply runs; ids outside 0 to 4 match no case.
        /// </summary>
        private int closureid=0;
        /// <summary>
        /// The environment is handed to the base class and becomes the env that apply extends with
        /// argument frames; cid fixes the behaviour.
        /// </summary>
        public RuleClosureAtom (int cid,Environment env, Globals globals):
        base (env)
        {
            closureid = cid;
        }

        /// <summary>
        /// Binds args for the body chosen by closureid and runs that body in env adjoined with the
        /// frame. When the arity check fails, the result depends on exp. The CallXOperator symbol
        /// gives theEmptyStream, any other SymbolAtom is returned itself, and anything else raises
        /// OutOfTheLanguageException. For example, closure 3 applied to (a) with exp a plain symbol
        /// returns that symbol.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals) {
            Flowable mmm_result=null;
            Flowable exparg=null;
            switch (closureid) {
                case  4: 
                    exparg =BindSingleArgument(args,env,globals);
                    if(exparg!=KStream.theEmptyStream)
                        mmm_result =RunSingleRelation(env.adjoin((Frame)exparg.getHead()),globals);
                        break; 
                case  3: 
                    exparg =BindPairArguments(args,env,globals);
                    if(exparg!=KStream.theEmptyStream)
                        mmm_result =RunPairRelation(env.adjoin((Frame)exparg.getHead()),globals);
                        break; 
                case  2: 
                    exparg =BindTripleArguments(args,env,globals);
                    if(exparg!=KStream.theEmptyStream)
                        mmm_result =DefineAndRunTriple(env.adjoin((Frame)exparg.getHead()),globals);
                       break; 
                case  1: 
                    exparg =BindHeadAndRest(args,env,globals);
                    if(exparg!=KStream.theEmptyStream)
                        mmm_result =RunFalseBlock(env.adjoin((Frame)exparg.getHead()),globals);
                    break; 
                case  0: 
                    exparg =BindSecondPair(args,env,globals);
                    if(exparg!=KStream.theEmptyStream)
                        mmm_result =RunTrueBlock(env.adjoin((Frame)exparg.getHead()),globals);
                    break; 
            }
            // exparg is compared by reference with theEmptyStream, the exact value each Bind
            // method returns on a count mismatch.
            if (exparg == KStream.theEmptyStream) 
                if(exp==TyperSymbols.CallXOperator)
                    mmm_result= KStream.theEmptyStream;
                else
                    if (exp is SymbolAtom)
                        mmm_result=exp;
                    else
                       throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
            return mmm_result;
        }

        /// <summary>
        /// Resumes a promise created by one of the Interleave methods. state holds the stream,
        /// environment and globals, and the label picks which handler pair to use. Taking the tail
        /// can run more of the loop, so it runs under the same End catch and its result is
        /// interleaved again. This unrolls the stream one head at a time.
        /// </summary>
        public override Flowable call(int label,object[] state,Sexp arg)
        { 
            Flowable mmm_result=null;
            switch (label)
            {
                // Label 0 belongs to closure 0 and pairs with InterleaveTrueTail.
                case  0:
                    Flowable mmm_result1= null;
                    Flowable mmm_ret1= null;
                    try {
                        mmm_result1= ((Flowable)state[0]).tail();
                    } catch (UserThrownKablokException c) {
                        mmm_ret1= HandleTrueThrow(c,(Environment)state[1],(Globals)state[2]);
                    }
                    if (mmm_ret1== null) 
                    mmm_ret1=InterleaveTrueTail(mmm_result1,(Environment)state[1],(Globals)state[2]);
                    mmm_result=mmm_ret1;
                    break; 
                
                // Label 1 belongs to closure 1 and pairs with InterleaveFailureTail.
                case  1:
                    Flowable mmm_result2= null;
                    Flowable mmm_ret2= null;
                    try {
                        mmm_result2= ((Flowable)state[0]).tail();
                    } catch (UserThrownKablokException c) {
                        mmm_ret2= HandleFailureThrow(c,(Environment)state[1],(Globals)state[2]);
                    }
                    if (mmm_ret2== null) 
                    mmm_ret2=InterleaveFailureTail(mmm_result2,(Environment)state[1],(Globals)state[2]);
                    mmm_result=mmm_ret2;
                    break; 
                
                // Label 2 belongs to closure 2 and pairs with InterleaveRemaining.
                case  2:
                    Flowable mmm_result3= null;
                    Flowable mmm_ret3= null;
                    try {
                        mmm_result3= ((Flowable)state[0]).tail();
                    } catch (UserThrownKablokException c) {
                        mmm_ret3= HandleUserThrow(c,(Environment)state[1],(Globals)state[2]);
                    }
                    if (mmm_ret3== null) 
                    mmm_ret3=InterleaveRemaining(mmm_result3,(Environment)state[1],(Globals)state[2]);
                    mmm_result=mmm_ret3;
                    break; 
                
            }
            return mmm_result;
        }
    } 

} 
