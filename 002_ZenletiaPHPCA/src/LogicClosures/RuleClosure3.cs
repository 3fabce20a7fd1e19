/*
 * Implements four rewrite rules over parsed assignment and array-access expressions as one closure
 * object. apply picks a rule by closureid and runs a matcher chain that tests functor symbols and
 * binds pattern variables into a Frame. On a match, apply evaluates a rule body in the closure
 * environment extended by that frame. Each matcher returns either the extended frame or
 * KStream.theEmptyStream, and multi-step matches chain through flatmap with
 * GenericInternalFunction continuations whose numeric labels call routes back to the binding
 * methods. Rule bodies look up helper functions such as MtMap3, DollarCall and IsBuiltin in the
 * environment, and branch through ifinternalfunction labels that ifmethod resolves.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;

namespace Zenletia.PHPCA.LogicClosures 
{
	/// <summary>
	/// Closure whose behaviour is fixed by closureid, one rule per id from 0 to 3. Besides the
	/// dispatchers apply, call and ifmethod, its methods are matcher steps, binders that add one
	/// variable to a frame, or rule bodies that read those variables back from the environment.
	/// </summary>
	[System.Serializable]
	public class RuleClosure3 : ClosureAtom
	{
        /// <summary>
        /// Resolves the branch labels handed to ifinternalfunction. Each test in a rule body names
        /// two labels, and the result of whichever label is chosen becomes the value of that
        /// branch.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable internalresult = null;
        
            
        
            //return the phi result or KStream nil
            switch (label)
            {
            
                
                
                // Labels 2154 and 2153 are the pair passed by EvaluateHead's IsBuiltin test; 2153
                // ends that branch with an empty list.
                case 2153: internalresult = Compound.nil; break;
                
            
                
                
                // 2154 defines Res and runs the null test in BuildSequence, which dispatches again
                // through labels 2149 to 2152.
                case 2154: internalresult = this.BuildSequence(env,globals); break;
                
            
            
                
                
                // 2151 and 2152 are the two outcomes of the second test chained in BuildSequence;
                // 2151 yields nil.
                case 2151: internalresult = Compound.nil; break;
                
            
                
                
                // Applies Arrow to a one-element list holding Right, then calls PercentAssign with
                // the two arguments Res and that result. Res is read here, so BuildSequence must
                // have defined it in this same environment before the test that selects this
                // label.
                case 2152: internalresult = env.lookupVariable(MappingSymbols.PercentAssign).apply(env.lookupVariable(MappingSymbols.Res).crossCons(env.lookupVariable(MappingSymbols.Arrow).apply(env.lookupVariable(MappingSymbols.Right).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals); break;
                
            
            
                
                
                // 2149 and 2150 turn the IsNull outcome from BuildSequence into a boolean
                // constant; that constant is what the following test with labels 2152 and 2151
                // receives.
                case 2149: internalresult = Globals.TRUE; break;
                
            
                
                
                case 2150: internalresult = Globals.FALSE; break;
                
            
            
                
                
                // 2147 and 2148 belong to the IsBuiltin test in EvaluateBindingsBody; 2147 yields
                // nil.
                case 2147: internalresult = Compound.nil; break;
                
            
                
                
                // Calls MtMap3 with three arguments: Ref, the result of Ref's GetCompleteName
                // called with no arguments, and DollarCall applied to Ref followed by the Indexes
                // segment. This is the same value BuildSequence stores in Res, returned directly
                // here.
                case 2148: internalresult = env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName, env.lookupVariable(MappingSymbols.Ref)).apply((Compound)Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.DollarCall).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(env.lookupVariable(MappingSymbols.Indexes).crossAppend((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil))),null,globals); break;
                
            
            }
        
            return internalresult;
        
        }
    
        /// <summary>
        /// Entry matcher for rule 3. It accepts an argument list of exactly one element and matches
        /// it, from an empty frame, against ($Assign ($Id name) value). Args (x) proceeds, while ()
        /// or (x y) give the empty stream. A successful frame binds Name, Ref, Value and
        /// Expression.
        /// </summary>
        public Flowable BindSingleArgument(
            
                Compound  exp , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Initialize the clousure
			Frame  cframe =	PairFrame.nil;
				
            //Pair clausule
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            {
                
                //Get the result of the subproblem
                return BindAndExpand(exp.car, cframe,env,globals); 
                
                
            }
            else 
            
            	return KStream.theEmptyStream;
            
				
        }
    
        /// <summary>
        /// Runs the structural match on exp first, then passes each frame it yields to continuation
        /// 8, which adds the Expression binding.
        /// </summary>
        public Flowable BindAndExpand(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            
            Flowable internalresult = null;
                
            internalresult = MatchOperands(
                
                    exp,
                    
                    cframe,
                    
                    env,
                    
                    globals);
            
			
            // Label 8 maps to BindExpressionFrame in call; the state order exp, env, globals must
            // match the casts made there.
            return internalresult.flatmap(new GenericInternalFunction(this,8,new object[]{
            
                exp,
                
                env,
                
                globals}));
                			
        }
    
        /// <summary>
        /// Binds Expression to the whole matched assignment and returns the extended frame itself
        /// as this step's result.
        /// </summary>
        public Flowable BindExpressionFrame(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            

			cframe = cframe.addBinding(new Binding(MappingSymbols.Expression,(Flowable)exp));
				

        
        	return cframe;
				
        }
    
        /// <summary>
        /// wfeFunctorCheckExpression returns null unless exp has the DollarAssign functor. Its
        /// non-null result is cast to Compound, and its cdr, the operand list, is passed on.
        /// </summary>
        public Flowable MatchOperands(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarAssign))!=null)
            
                //the rest of the clausule
                return MatchRemainingOperands(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Matches the first operand as the assignment target, then hands the remaining operands to
        /// continuation 7 for each frame produced. An empty operand list fails at once.
        /// </summary>
        public Flowable MatchRemainingOperands(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil) 
            
                //Get the result of the subproblem
                return MatchOperand(exp.car, cframe,env,globals).flatmap(new GenericInternalFunction(this,7,new object[]{
            
              	  	exp.cdr,
                
                	env,
                
                	globals}));
            else 
            
            	return KStream.theEmptyStream;
            
				
        }
    
        /// <summary>
        /// Accepts exactly one remaining operand and binds it as Value. With zero or several left,
        /// for example ($Assign ($Id a) b c), the match yields the empty stream.
        /// </summary>
        public Flowable BindLastOperand(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            	
            {
				cframe = cframe.addBinding(new Binding(MappingSymbols.Value,(Flowable)exp.car));
				

        
        	return cframe;
            }					return KStream.theEmptyStream; 
            
            
            
        }
    
        /// <summary>
        /// Matches the target as ($Id name), then continuation 6 binds Ref to the whole target. Ref
        /// therefore holds ($Id name) while Name holds only name.
        /// </summary>
        public Flowable MatchOperand(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            
            Flowable internalresult = null;
                
            internalresult = MatchOperandFunctor(
                
                    exp,
                    
                    cframe,
                    
                    env,
                    
                    globals);
            
			
            return internalresult.flatmap(new GenericInternalFunction(this,6,new object[]{
            
                exp,
                
                env,
                
                globals}));
                			
        }
    
        /// <summary>
        /// Binds Ref to the complete target expression that was passed in through the continuation
        /// state.
        /// </summary>
        public Flowable BindOperandVariable(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            

			cframe = cframe.addBinding(new Binding(MappingSymbols.Ref,(Flowable)exp));
				

        
        	return cframe;
				
        }
    
        /// <summary>
        /// Tests for the DollarId functor and passes its argument list to BindFinalOperand.
        /// </summary>
        public Flowable MatchOperandFunctor(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarId))!=null)
            
                //the rest of the clausule
                return BindFinalOperand(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Requires the $Id form to carry exactly one argument and binds it as Name; ($Id) and ($Id
        /// a b) both fail.
        /// </summary>
        public Flowable BindFinalOperand(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            	
            {
				cframe = cframe.addBinding(new Binding(MappingSymbols.Name,(Flowable)exp.car));
				

        
        	return cframe;
            }					return KStream.theEmptyStream; 
            
            
            
        }
    
        /// <summary>
        /// Body of rule 3. MtMap3 is called with Ref, Ref's GetCompleteName result and Expression.
        /// The result is evaluated with Eval in JokerEnvironment1, and that outcome is evaluated
        /// again with Eval in JokerEnvironment2, so the inner evaluation's value becomes the outer
        /// one's input.
        /// </summary>
        public Flowable CollectAllSolutions(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
        
            // The value is stored under Result, and forceAllSolutions is invoked on what
            // defineVariable returns before Result is looked up below.
            env.defineVariable(MappingSymbols.Result,env.lookupVariable(MappingSymbols.Eval).apply(env.lookupVariable(MappingSymbols.Eval).apply(env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName, env.lookupVariable(MappingSymbols.Ref)).apply((Compound)Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons((Flowable)Compound.nil))),null,globals).crossCons(env.lookupVariable(MappingSymbols.JokerEnvironment1).crossCons((Flowable)Compound.nil)),null,globals).crossCons(env.lookupVariable(MappingSymbols.JokerEnvironment2).crossCons((Flowable)Compound.nil)),null,globals)).forceAllSolutions();
        
            return env.lookupVariable(MappingSymbols.Result);
				
        }
    
        /// <summary>
        /// Entry matcher for rule 2. One argument is matched against ($Assign ($ArrayAccess ref
        /// index...) right), binding Ref, Indexes, Right and Expression; any other shape gives the
        /// empty stream.
        /// </summary>
        public Flowable MatchSingleClause(
            
                Compound  exp , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        	Frame  cframe =	PairFrame.nil;
				
            //Pair clausule
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            {
                
                //Get the result of the subproblem
                return MatchClauseHead(exp.car, cframe,env,globals); 
                
                
            }
            else 
            
            	return KStream.theEmptyStream;
            
				
        }
    
        /// <summary>
        /// After the structural match, continuation 4 adds Expression bound to the whole
        /// assignment.
        /// </summary>
        public Flowable MatchClauseHead(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            
            Flowable internalresult = null;
                
            internalresult = MatchClauseFunctor(
                
                    exp,
                    
                    cframe,
                    
                    env,
                    
                    globals);
            
			
            return internalresult.flatmap(new GenericInternalFunction(this,4,new object[]{
            
                exp,
                
                env,
                
                globals}));
                			
        }
    
        public Flowable BindClauseExpression(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            

			cframe = cframe.addBinding(new Binding(MappingSymbols.Expression,(Flowable)exp));
				

        
        	return cframe;
				
        }
    
        /// <summary>
        /// Same DollarAssign functor check as MatchOperands, but it continues into the array-access
        /// branch.
        /// </summary>
        public Flowable MatchClauseFunctor(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarAssign))!=null)
            
                //the rest of the clausule
                return MatchClauseTail(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Matches the first operand as an array access and leaves the rest for continuation 3,
        /// which must find exactly one right-hand operand.
        /// </summary>
        public Flowable MatchClauseTail(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil) 
            
                //Get the result of the subproblem
                return MatchHeadFunctor(exp.car, cframe,env,globals).flatmap(new GenericInternalFunction(this,3,new object[]{
            
              	  	exp.cdr,
                
                	env,
                
                	globals}));
            else 
            
            	return KStream.theEmptyStream;
            
				
        }
    
        /// <summary>
        /// Binds Right to the single remaining operand; for ($Assign ($ArrayAccess a i) v), Right
        /// is v. Any other count yields the empty stream.
        /// </summary>
        public Flowable BindClauseHead(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            	
            {
				cframe = cframe.addBinding(new Binding(MappingSymbols.Right,(Flowable)exp.car));
				

        
        	return cframe;
            }					return KStream.theEmptyStream; 
            
            
            
        }
    
        /// <summary>
        /// Requires the assignment target to have the DollarArrayAccess functor.
        /// </summary>
        public Flowable MatchHeadFunctor(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarArrayAccess))!=null)
            
                //the rest of the clausule
                return MatchHeadArguments(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Needs at least one argument. The first becomes Ref and everything after it, possibly
        /// nothing, becomes Indexes. For ($ArrayAccess a i j), Ref is a and Indexes is built from
        /// (i j); for ($ArrayAccess a), Indexes is built from an empty list.
        /// </summary>
        public Flowable MatchHeadArguments(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil) 
            
            	{cframe = cframe.addBinding(new Binding(MappingSymbols.Ref,(Flowable)exp.car));
				// Steps past the Ref argument so the segment starts at the first index.
				exp = exp.cdr;
	}		else			return KStream.theEmptyStream; 
            return  BindTailSegment(exp, exp, cframe,env,globals);				
        }
    
        /// <summary>
        /// Always succeeds. It binds Indexes to a SegmentAtom constructed from the remaining list
        /// exp and Compound.nil.
        /// </summary>
        public Flowable BindTailSegment(
            
                Compound  exp , 					 
			
                Compound  iseg , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
        
        	
				cframe = cframe.addBinding(new Binding(MappingSymbols.Indexes,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
				return cframe;
        }
    
        /// <summary>
        /// Body of rule 2; it forwards straight to EvaluateHead.
        /// </summary>
        public Flowable EvaluateTail(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            return EvaluateHead(env, globals);
            
		
        }
    
        /// <summary>
        /// Inspects the head of the value bound to Ref. If that head matches ($Id name), it applies
        /// St's IsBuiltin to (Name MethodName) and branches through labels 2154 and 2153. Otherwise
        /// it falls back to FinishOutput.
        /// </summary>
        public Flowable EvaluateHead(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
				Sexp exp = env.lookupVariable(MappingSymbols.Ref).getHead();
			
			Flowable s= null;
				
			// Uses a fresh empty frame, so the Name binding made here enters the environment only
			// through the adjoin below.
			Frame  cframe =	PairFrame.nil;
				
            
            // A successful match returns the frame rather than a stream, so failure is detected by
            // reference comparison with the single empty-stream instance.
            if((s=MatchHeadPattern(exp,cframe, env,globals))!= KStream.theEmptyStream)
            { 
                
                //Las or reductions are binded in the above null frame 
                env = env.adjoin((Frame)s.getHead());               				
                
               
                // env now also holds Name, and the ifinternalfunction carries this env, so
                // BuildSequence on label 2154 can read Ref, Indexes and Right alongside it.
                return MUtils.the_sexecuting(MappingSymbols.IsBuiltin, env.lookupVariable(MappingSymbols.St)).apply(
                    
                   env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.MethodName).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(2154,2153,this,env,globals));
               
            }
            else
            {
               
                
                //Las or reductions are binded in the above null frame 
				s=PairFrame.nil;
                // The fallback adjoins the head of PairFrame.nil, so no Name binding is added
                // before FinishOutput runs.
                env = env.adjoin((Frame)s.getHead());
                
                
                return FinishOutput(env,globals);
               
            }
				
            
            
            
            
        }
    
        /// <summary>
        /// Computes RefExt by applying ExtractRef to Ref, then calls MtMap3 with RefExt, RefExt's
        /// GetCompleteName result and the whole original Expression. RefExt has to be defined first
        /// because both later arguments look it up.
        /// </summary>
        public Flowable FinishOutput(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
        
            env.defineVariable(MappingSymbols.RefExt,env.lookupVariable(MappingSymbols.ExtractRef).apply(env.lookupVariable(MappingSymbols.Ref).crossCons((Flowable)Compound.nil),null,globals)).forceAllSolutions();
        
            return env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.RefExt).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName, env.lookupVariable(MappingSymbols.RefExt)).apply((Compound)Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons((Flowable)Compound.nil))),null,globals);
				
        }
    
        /// <summary>
        /// Runs when label 2154 is chosen. It stores in Res the MtMap3 call over Ref, Ref's
        /// complete name and DollarCall(Ref, indexes), then applies IsNull to Res. The first
        /// chained ifinternalfunction turns that outcome into TRUE or FALSE through 2149 or 2150.
        /// The second chooses 2152, which wraps Res with PercentAssign, or 2151, which yields nil.
        /// </summary>
        public Flowable BuildSequence(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
        
            // Indexes is added to the list started by Ref with crossAppend, while every other
            // argument list in this class is built with crossCons.
            env.defineVariable(MappingSymbols.Res,env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName, env.lookupVariable(MappingSymbols.Ref)).apply((Compound)Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.DollarCall).apply(env.lookupVariable(MappingSymbols.Ref).crossCons(env.lookupVariable(MappingSymbols.Indexes).crossAppend((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil))),null,globals)).forceAllSolutions();
        
            // Res must be defined before this line, because label 2152 reads it back from the same
            // environment.
            return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Res).crossCons((Flowable)Compound.nil),null,globals).flatmap(new ifinternalfunction(2150,2149,this,env,globals)).flatmap(new ifinternalfunction(2152,2151,this,env,globals));
				
        }
    
        /// <summary>
        /// Same ($Id name) check as MatchOperandFunctor, applied to the head of Ref. Its frame is
        /// adjoined by the caller directly rather than chained through flatmap.
        /// </summary>
        public Flowable MatchHeadPattern(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarId))!=null)
            
                //the rest of the clausule
                return BindHeadVariable(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Binds Name only when the $Id form has exactly one argument; otherwise it returns the
        /// empty stream.
        /// </summary>
        public Flowable BindHeadVariable(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            	
            {
				cframe = cframe.addBinding(new Binding(MappingSymbols.Name,(Flowable)exp.car));
				

        
        	return cframe;
            }					return KStream.theEmptyStream; 
            
            
            
        }
    
        /// <summary>
        /// Entry matcher for rule 1. One argument of the form ($Assign target other) must have
        /// exactly two operands. Ref is bound to the target, the second operand is only counted,
        /// and Expression is bound to the whole form.
        /// </summary>
        public Flowable MatchPairClause(
            
                Compound  exp , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        	Frame  cframe =	PairFrame.nil;
				
            //Pair clausule
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            {
                
                //Get the result of the subproblem
                return MatchPairOperand(exp.car, cframe,env,globals); 
                
                
            }
            else 
            
            	return KStream.theEmptyStream;
            
				
        }
    
        /// <summary>
        /// After the length check, continuation 1 adds Expression bound to the whole assignment.
        /// </summary>
        public Flowable MatchPairOperand(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            
            Flowable internalresult = null;
                
            internalresult = MatchPairFunctor(
                
                    exp,
                    
                    cframe,
                    
                    env,
                    
                    globals);
            
			
            return internalresult.flatmap(new GenericInternalFunction(this,1,new object[]{
            
                exp,
                
                env,
                
                globals}));
                			
        }
    
        public Flowable BindPairExpression(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            

			cframe = cframe.addBinding(new Binding(MappingSymbols.Expression,(Flowable)exp));
				

        
        	return cframe;
				
        }
    
        /// <summary>
        /// Requires the DollarAssign functor before the operand count is checked.
        /// </summary>
        public Flowable MatchPairFunctor(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarAssign))!=null)
            
                //the rest of the clausule
                return MatchPairLength(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Checks the operand count up front with Length() instead of walking pairs: ($Assign a b)
        /// passes, while ($Assign a) and ($Assign a b c) fail.
        /// </summary>
        public Flowable MatchPairLength(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule          
           if(exp.Length() ==  2) 
            
            {
                //Pair changes to the next variable         
				cframe = cframe.addBinding(new Binding(MappingSymbols.Ref,(Flowable)exp.car));
				exp = exp.cdr;			
				exp = exp.cdr; 
            // Only Ref is bound, and the frame is returned whatever the second operand is.
            return cframe;
				
}else 
            
            	return KStream.theEmptyStream;
            
             
        }
    
        /// <summary>
        /// Body of rule 1; it forwards to EvaluateRestBody.
        /// </summary>
        public Flowable EvaluateRestPattern(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            return EvaluateRestBody(env, globals);
            
				
        }
    
        /// <summary>
        /// Produces the same result as FinishOutput. RefExt comes from ExtractRef applied to Ref,
        /// then MtMap3 is called over RefExt, its complete name and Expression.
        /// </summary>
        public Flowable EvaluateRestBody(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
        
            env.defineVariable(MappingSymbols.RefExt,env.lookupVariable(MappingSymbols.ExtractRef).apply(env.lookupVariable(MappingSymbols.Ref).crossCons((Flowable)Compound.nil),null,globals)).forceAllSolutions();
        
            return env.lookupVariable(MappingSymbols.MtMap3).apply(env.lookupVariable(MappingSymbols.RefExt).crossCons(MUtils.the_sexecuting(MappingSymbols.GetCompleteName, env.lookupVariable(MappingSymbols.RefExt)).apply((Compound)Compound.nil,null,globals).crossCons(env.lookupVariable(MappingSymbols.Expression).crossCons((Flowable)Compound.nil))),null,globals);
				
        }
    
        /// <summary>
        /// Entry matcher for rule 0: one argument of the form ($ArrayAccess ref index...), binding
        /// Ref and Indexes. This rule binds no Expression, and its body never reads one.
        /// </summary>
        public Flowable MatchRestClause(
            
                Compound  exp , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        	Frame  cframe =	PairFrame.nil;
				
            //Pair clausule
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            {
                
                //Get the result of the subproblem
                return MatchRestHead(exp.car, cframe,env,globals); 
                
                
            }
            else 
            
            	return KStream.theEmptyStream;
            
				
        }
    
        /// <summary>
        /// Requires the DollarArrayAccess functor at the top level of the argument.
        /// </summary>
        public Flowable MatchRestHead(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarArrayAccess))!=null)
            
                //the rest of the clausule
                return MatchRestTail(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Needs at least one argument. The first becomes Ref and the rest, possibly empty, become
        /// Indexes; ($ArrayAccess) fails.
        /// </summary>
        public Flowable MatchRestTail(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil) 
            
            	{cframe = cframe.addBinding(new Binding(MappingSymbols.Ref,(Flowable)exp.car));
				exp = exp.cdr;
	}		else			return KStream.theEmptyStream; 
            return  BindRestSegment(exp, exp, cframe,env,globals);				
        }
    
        /// <summary>
        /// Always succeeds. It binds Indexes to a SegmentAtom built from exp and Compound.nil, the
        /// same way BindTailSegment does.
        /// </summary>
        public Flowable BindRestSegment(
            
                Compound  exp , 					 
			
                Compound  iseg , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
        
        	
				cframe = cframe.addBinding(new Binding(MappingSymbols.Indexes,(Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
				return cframe;
        }
    
        /// <summary>
        /// Body of rule 0; it forwards to EvaluateBindingsBody.
        /// </summary>
        public Flowable EvaluateBindings(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
            return EvaluateBindingsBody(env, globals);
            
		
        }
    
        /// <summary>
        /// Like EvaluateHead, it checks whether Ref's head is ($Id name) and applies St's IsBuiltin
        /// to (Name ExpressionName), branching to 2148 or 2147. When the head does not match, it
        /// returns nil instead of running a fallback computation.
        /// </summary>
        public Flowable EvaluateBindingsBody(
            
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
				Sexp exp = env.lookupVariable(MappingSymbols.Ref).getHead();
			
			Flowable s= null;
				
			Frame  cframe =	PairFrame.nil;
				
            
            // Failure is detected by reference comparison with KStream.theEmptyStream, since a
            // successful match returns the frame itself.
            if((s=MatchBindingHead(exp,cframe, env,globals))!= KStream.theEmptyStream)
            { 
                
                //Las or reductions are binded in the above null frame 
                env = env.adjoin((Frame)s.getHead());               				
                
               
                return MUtils.the_sexecuting(MappingSymbols.IsBuiltin, env.lookupVariable(MappingSymbols.St)).apply(
                    
                   env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.ExpressionName).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new ifinternalfunction(2148,2147,this,env,globals));
               
            }
            else
            {
               
                
				s=PairFrame.nil;
                
                
                return Compound.nil;
               
            }
				
            
            
            
            
        }
    
        /// <summary>
        /// Same DollarId check as MatchHeadPattern, used on Ref's head for rule 0.
        /// </summary>
        public Flowable MatchBindingHead(
            
                Sexp  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //structure clausule	  
            if((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.DollarId))!=null)
            
                //the rest of the clausule
                return BindBindingValue(((Compound)exp).cdr,cframe,env,globals);
            else 
            
            	return KStream.theEmptyStream;			
            
				
        }
    
        /// <summary>
        /// Binds Name to the single $Id argument; with zero or several arguments it returns the
        /// empty stream.
        /// </summary>
        public Flowable BindBindingValue(
            
                Compound  exp , 					 
			
                Frame  cframe , 					 
			
                Environment  env , 					 
			
                Globals  globals					 
			
        )
        {
        
            //Pair clausule 
            if(exp != Compound.nil && exp.cdr==Compound.nil) 
            
            	
            {
				cframe = cframe.addBinding(new Binding(MappingSymbols.Name,(Flowable)exp.car));
				

        
        	return cframe;
            }					return KStream.theEmptyStream; 
            
            
            
        }
        
		
        /// <summary>
        /// Continuation dispatcher for GenericInternalFunction. The label selects the step, state
        /// holds the values saved when the continuation was built, and arg is what the preceding
        /// stream produced. Labels 1, 3, 4, 6, 7 and 8 treat arg as a frame and extend it using
        /// state (operand, env, globals). Labels 0, 2, 5 and 9 adjoin arg's head to the closure's
        /// env and run a rule body with state[0] as globals.
        /// </summary>
        public override Flowable call(int label,object[] state,
    Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
                Flowable internalresult = null;
                switch(label){
                    	case 0:
						// The adjoined environment passes through InternalFunction.addjoinresult,
						// a field reached by type name, which each such continuation overwrites
						// before use.
						InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					
						internalresult = EvaluateBindings(InternalFunction.addjoinresult,(Globals)state[0]);
						break;
					
            		case 1:
                            // Pairs with MatchPairOperand's continuation: binds Expression after
                            // the length-two check.
                            internalresult = BindPairExpression((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    	break;
					case 2:
						InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					
						internalresult = EvaluateRestPattern(InternalFunction.addjoinresult,(Globals)state[0]);
						break;
					
            		case 3:
                            // Pairs with MatchClauseTail: state[0] is the operand list left after
                            // the array-access target.
                            internalresult = BindClauseHead((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    	break;
        			case 4:
                            internalresult = BindClauseExpression((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    	break;
					case 5:
						InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					
						internalresult = EvaluateTail(InternalFunction.addjoinresult,(Globals)state[0]);
						break;
					
            		case 6:
                            // Pairs with MatchOperand: state[0] is the whole ($Id name) target.
                            internalresult = BindOperandVariable((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    	break;
        			case 7:
                            // Pairs with MatchRemainingOperands: state[0] is the operands after
                            // the target, and exactly one must remain.
                            internalresult = BindLastOperand((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    	break;
        			case 8:
                            internalresult = BindExpressionFrame((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
                    	break;
					case 9:
						InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					
						internalresult = CollectAllSolutions(InternalFunction.addjoinresult,(Globals)state[0]);
						break;
					
            	} 
            return internalresult;
        }

        /// <summary>
        /// Selects which rule apply runs: 3, 2, 1 or 0. It is set once by the constructor.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// Passes env to the base ClosureAtom, which supplies the env used by apply and by the body
        /// continuations in call.
        /// </summary>
        public RuleClosure3(int cid, Environment env, Globals globals) : base(env)
        { closureid = cid; }

        /// <summary>
        /// Runs the rule chosen by closureid on args. When exp is not CallXOperator, a successful
        /// match is used directly through its head frame; when it is, the match is flatmapped into
        /// a body continuation. On a failed match, CallXOperator gets the empty stream, a
        /// SymbolAtom exp is returned unchanged, and any other exp raises
        /// OutOfTheLanguageException.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            
            Flowable temporalEval = null;

            switch (closureid)
            {
                
                case 3:
                    temporalEval = BindSingleArgument(args, env, globals);
                    
                    // The direct path adjoins only getHead of the match, while the CallXOperator
                    // path defers the body to continuation 9 through flatmap.
                    if(temporalEval!= KStream.theEmptyStream) 
                    {if(exp != MappingSymbols.CallXOperator) result = CollectAllSolutions(env.adjoin((Frame)temporalEval.getHead()),globals);
                     else 
				     result = temporalEval.flatmap(new GenericInternalFunction(this,9,
                       new object[]{
                    	globals}));}
                    break;
                
                
                // Rule 2 pairs its matcher with EvaluateTail, using continuation 5 on the
                // CallXOperator path.
                case 2:
                    temporalEval = MatchSingleClause(args, env, globals);
                    
                    if(temporalEval!= KStream.theEmptyStream) 
                    {if(exp != MappingSymbols.CallXOperator) result = EvaluateTail(env.adjoin((Frame)temporalEval.getHead()),globals);
                     else 
				     result = temporalEval.flatmap(new GenericInternalFunction(this,5,
                       new object[]{
                    	globals}));}
                    break;
                
                // Rule 1 pairs its matcher with EvaluateRestPattern, using continuation 2 on the
                // CallXOperator path.
                case 1:
                    temporalEval = MatchPairClause(args, env, globals);
                    
                    if(temporalEval!= KStream.theEmptyStream) 
                    {if(exp != MappingSymbols.CallXOperator) result = EvaluateRestPattern(env.adjoin((Frame)temporalEval.getHead()),globals);
                     else 
				     result = temporalEval.flatmap(new GenericInternalFunction(this,2,
                       new object[]{
                    	globals}));}
                    break;
                
                // Rule 0 pairs its matcher with EvaluateBindings, using continuation 0 on the
                // CallXOperator path.
                case 0:
                    temporalEval = MatchRestClause(args, env, globals);
                    
                    if(temporalEval!= KStream.theEmptyStream) 
                    {if(exp != MappingSymbols.CallXOperator) result = EvaluateBindings(env.adjoin((Frame)temporalEval.getHead()),globals);
                     else 
				     result = temporalEval.flatmap(new GenericInternalFunction(this,0,
                       new object[]{
                    	globals}));}
                    break;
                
            }

            
            // Checked after the switch so all four rules share one failure policy, decided by exp
            // rather than by the rule.
            if(temporalEval==KStream.theEmptyStream) 
                    {
                if(exp ==  MappingSymbols.CallXOperator) result = KStream.theEmptyStream;
         		else if(exp is SymbolAtom) result = exp; 
                else throw new OutOfTheLanguageException(exp);}

	
            return result;
                        
        }
    }
}
