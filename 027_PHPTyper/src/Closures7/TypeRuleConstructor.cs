/*
 * Matches an argument list into frames of bindings, and fills an environment with numbered
 * closures and starting values. match starts with an empty frame and hands it to MatchSegments,
 * which consumes leading elements that pass MatchElement while a SegmentAtom bound to GivenArgs
 * grows over them. MatchTail then requires the rest to be empty or one element accepted by
 * IsBoolean, binding ValExt and IsExtendableVal. Results with several solutions are continued
 * through flatmap or a GenericPromise carrying a label, which call dispatches back into these
 * methods. execbody later reads GivenArgs, IsExtendableVal and ValExt, the names match binds.
 */
namespace PHPTyper.Closures7
{
    using PHPTyper.Closures7;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    [System.Serializable()] 
	public class TypeRuleConstructor : TypeConstructor
	{
		
		/// <summary>
		/// Stores the environment and globals and binds VbType to this instance in the given
		/// environment, so creating an instance also registers it under that symbol.
		/// </summary>
		public TypeRuleConstructor(Environment e, Globals g):base(SymbolConstants.MultiplyKeyword) {
			env = e;
			globals = g;
			type = SymbolConstants.VbType;
			e.defineVariable(SymbolConstants.VbType,this);
		}

		/// <summary>
		/// Binds functor to a new instance in env and returns what defineVariable returns; the
		/// constructor also binds VbType in the same env.
		/// </summary>
		public static Flowable Register(SymbolAtom functor, Environment env, Globals globals)    {
			return env.defineVariable(functor, new TypeRuleConstructor(env, globals));
		}

		/// <summary>
		/// Definitions come before the apply calls further down because those calls look up
		/// SetArgs, Myself, Resize, DefMyConstructor and their arguments by name; moving a call
		/// above the define it needs would look up a symbol not yet defined here.
		/// </summary>
		public override void execbody(Environment env, Globals globals )    {  
			env.defineVariable(SymbolConstants.MyselfUpper,new BooleanClosure(0,env,globals));
			// Source, Strength and Context start from whatever the marker variables hold in env at
			// this point.
			env.defineVariable(SymbolConstants.Source,env.lookupVariable(SymbolConstants.NullMarker));
			env.defineVariable(SymbolConstants.Strength,env.lookupVariable(SymbolConstants.MinStrengthMarker));
			env.defineVariable(SymbolConstants.Context,env.lookupVariable(SymbolConstants.ProcessingSubMarker));
			env.defineVariable(SymbolConstants.IsNullable,new BooleanClosure(1,env,globals));
			env.defineVariable(SymbolConstants.GetSource,new BooleanClosure(2,env,globals));
			env.defineVariable(SymbolConstants.SetSource,new BooleanClosure(3,env,globals));
			env.defineVariable(SymbolConstants.The,new TypedBindingClosure(0,env,globals));
			env.defineVariable(SymbolConstants.SetStrength,new TypedBindingClosure(1,env,globals));
			env.defineVariable(SymbolConstants.GetStrength,new TypedBindingClosure(2,env,globals));
			env.defineVariable(SymbolConstants.IncStrength,new TypedBindingClosure(3,env,globals));
			env.defineVariable(SymbolConstants.GetContext,new AssignmentClosure(0,env,globals));
			env.defineVariable(SymbolConstants.SetContext,new AssignmentClosure(1,env,globals));
			env.defineVariable(SymbolConstants.IsIn,new AssignmentClosure(2,env,globals));
			env.defineVariable(SymbolConstants.DerefCont,new AssignmentClosure(4,env,globals));
			env.defineVariable(SymbolConstants.Initial,new DefineFormClosure(0,env,globals));
			env.defineVariable(SymbolConstants.IsRefInDynamic,Globals.FALSE);
			// Self holds the result of applying Fail to an empty argument list, computed once
			// here.
			env.defineVariable(SymbolConstants.Self,env.lookupVariable(SymbolConstants.Fail).apply(Compound.nil,null,globals));
			env.defineVariable(SymbolConstants.Myself,new DefineFormClosure(1,env,globals));
			env.defineVariable(SymbolConstants.SetArgs,new DefineFormClosure(2,env,globals));
			env.defineVariable(SymbolConstants.GetArgs,new DefineFormClosure(3,env,globals));
			env.defineVariable(SymbolConstants.Size,AtomConstants.IntegerMinusOne);
			env.defineVariable(SymbolConstants.Resize,new StatementRuleClosure(0,env,globals));
			env.defineVariable(SymbolConstants.DefMyConstructor,new StatementRuleClosure(1,env,globals));
			env.defineVariable(SymbolConstants.Value,new StatementRuleClosure(2,env,globals));
			env.defineVariable(SymbolConstants.FlatArgs,new StatementRuleClosure(4,env,globals));
			env.defineVariable(SymbolConstants.CloneArgs,new TypeRuleClosure(0,env,globals));
			env.defineVariable(SymbolConstants.TheArgs,new TypeRuleClosure(2,env,globals));
			env.defineVariable(SymbolConstants.Flat,new TypeRuleClosure(4,env,globals));
			env.defineVariable(SymbolConstants.ToStringSymbol,new RuleClosure(0,env,globals));
			env.defineVariable(SymbolConstants.RefCheck,new RuleClosure(5,env,globals));
			env.defineVariable(SymbolConstants.ExpLastArray,Globals.FALSE);
			env.defineVariable(SymbolConstants.SetExpLastArray,new DefinitionClosure2(0,env,globals));
			env.defineVariable(SymbolConstants.Add,new DefinitionClosure2(1,env,globals));
			env.defineVariable(SymbolConstants.Add,new DefinitionClosure2(2,env,globals));
			// GivenArgs is the name MatchSegments binds to its SegmentAtom over the consumed
			// elements.
			env.defineVariable(SymbolConstants.Args,env.lookupVariable(SymbolConstants.GivenArgs));
			// forceAllSolutions drives each of these calls to completion, so their effects happen
			// during execbody: SetArgs receives (Args), Myself receives (Self) and Resize receives
			// no arguments.
			env.lookupVariable(SymbolConstants.SetArgs).apply(env.lookupVariable(SymbolConstants.Args).crossCons(Compound.nil),null,globals).forceAllSolutions();
			env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil),null,globals).forceAllSolutions();
			env.lookupVariable(SymbolConstants.Resize).apply(Compound.nil,null,globals).forceAllSolutions();
			env.defineVariable(SymbolConstants.MySymbol,new DefinitionClosure2(4,env,globals));
			env.defineVariable(SymbolConstants.MyConstructor, new ArgumentMatchClosure(0, env, globals));
			// Runs only after MyConstructor is defined on the previous line, passing it as the
			// single argument.
			env.lookupVariable(SymbolConstants.DefMyConstructor).apply(env.lookupVariable(SymbolConstants.MyConstructor).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(SymbolConstants.Neuter, new ArgumentMatchClosure(1, env, globals));
			env.defineVariable(SymbolConstants.Clone, new ArgumentMatchClosure(2, env, globals));
			// match binds IsExtendableVal to TRUE when one tail element was accepted and to FALSE
			// when the tail was empty. The labels 402 and 401 are the two cases of ifmethod: 402
			// copies ValExt into ExpLastArray and 401 just yields TRUE.
			env.lookupVariable(SymbolConstants.IsExtendableVal).flatmap(new ifinternalfunction(402, 401, this, env, globals)).forceAllSolutions();
			env.defineVariable(SymbolConstants.IsSameArgs, new ArgumentMatchClosure(3, env, globals));
			env.defineVariable(SymbolConstants.IsSameArgs, new ScopeOperator(0, env, globals));
			env.defineVariable(SymbolConstants.IsSameArgs, new ScopeOperator(1, env, globals));
			env.defineVariable(SymbolConstants.SimplyFlat, new ScopeOperator(2, env, globals));
			env.defineVariable(SymbolConstants.Cross, new ScopeOperator(3, env, globals));
			env.defineVariable(SymbolConstants.IsSame, new GoalClosure(0, env, globals));
			env.defineVariable(SymbolConstants.IsSame, new GoalClosure(1, env, globals));
			env.defineVariable(SymbolConstants.IsSame, new GoalClosure(2, env, globals));
			env.defineVariable(SymbolConstants.SetMyArgs, new GoalClosure(3, env, globals));
			env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure3(0, env, globals));
			env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure3(1, env, globals));
			env.defineVariable(SymbolConstants.Joint, new SpecialFormClosure3(4, env, globals));
			env.defineVariable(SymbolConstants.Joint, new ClauseClosure(0, env, globals));
			env.defineVariable(SymbolConstants.ToRef, new ClauseClosure(1, env, globals));
			env.defineVariable(SymbolConstants.Deref, new ClauseClosure(3, env, globals));
			env.defineVariable(SymbolConstants.Deref, new ArgumentMatchClosure2(0, env, globals));
		}


		/// <summary>
		/// The whole list is both the remaining input and the segment start, so the segment begins
		/// empty.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)    {   
			Frame cframe = PairFrame.nil;
			return MatchSegments(exp, exp, cframe, env, globals);
		}

		public Flowable MatchSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)    {  
			Flowable res = null;  

		// _backup_ is the frame each element is matched against and lacks the GivenArgs binding;
		// cframe, which has it, is what the tail receives.
		Frame _backup_ = cframe;
		// The SegmentAtom is bound before the loop but moved by setEnd afterwards, so frames
		// already holding it see its final extent.
		SegmentAtom isegment = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(SymbolConstants.GivenArgs, isegment));
		while (exp != Compound.nil)
		{
			// Example: for (a b c) where a and b pass the element test and c does not, a and b are
			// consumed, the segment end moves past each, and c goes to MatchTail as a one-element
			// tail.
			if ((res= MatchElement(exp.car, _backup_, env, globals)) != KStream.theEmptyStream)
			{
				exp = exp.cdr;
				if(res.isSingletonStream())
					_backup_ = (Frame)res.getHead();
				else
				{
					// With several solutions, the rest of the list is matched once per solution.
					// Label 3 re-enters MatchSegments with the advanced exp, the same iseg and
					// each solution frame, and that call builds a fresh SegmentAtom from iseg to
					// that point.
					return res.flatmap(new GenericInternalFunction(this, 3, new object[] { exp, iseg, env, globals }));
				}
			}
			else
				return MatchTail(exp, cframe, env, globals);
			// Reached only after a singleton success, so the end moves past the element just
			// consumed.
			isegment.setEnd(exp);
		}

		// All elements were consumed, so the tail is empty and MatchTail binds IsExtendableVal to
		// FALSE.
		return MatchTail(exp, cframe, env, globals);
	   }

		public Flowable MatchElement(Sexp exp, Frame cframe, Environment env, Globals globals)    {  return MatchAndInterleave(exp, cframe, env, globals); }
		
		public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals)    {  return MatchHeadThenRest(exp, cframe, env, globals); }


		/// <summary>
		/// An empty tail yields the frame with IsExtendableVal bound to FALSE. Otherwise the head
		/// must pass MatchHead, and label 2 then requires it to be the last element, binding
		/// IsExtendableVal to TRUE. For example, tail (c) gives ValExt c and TRUE, while tail (c d)
		/// gives nothing.
		/// </summary>
		public Flowable MatchHeadThenRest(Compound exp, Frame cframe, Environment env, Globals globals)    {   
		if(exp == Compound.nil)
			return BindSingleTail(new Compound(Globals.FALSE, exp), cframe, env, globals);

        Flowable result = MatchHead(exp.car, cframe, env, globals);

        if (result != KStream.theEmptyStream)
        {
            // The interleaved branch builds (FALSE . exp) with exp non-empty here, so
            // BindSingleTail returns the empty stream for it.
            return result.flatmap(new GenericInternalFunction(this, 2, new object[] { exp, env, globals })).interleave(BindSingleTail(new Compound(Globals.FALSE, exp), cframe, env, globals));
        }

        else  return
            BindSingleTail(new Compound(Globals.FALSE, exp), cframe, env, globals);
	   }
	   
		public Flowable MatchHead(Sexp exp, Frame cframe, Environment env, Globals globals)    {   
	   	Flowable matchresult = BindSubject(exp, cframe, env, globals);
        return CheckMatchResult(matchresult, env, globals);
	   }

		/// <summary>
		/// Succeeds only for a one-element list, binding IsExtendableVal to that element; callers
		/// pass (TRUE . rest) or (FALSE . rest), so it succeeds exactly when rest is empty.
		/// </summary>
		public Flowable BindSingleTail(Compound exp, Frame cframe, Environment env, Globals globals)    {   
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
			cframe = cframe.addBinding(new Binding(SymbolConstants.IsExtendableVal, exp.car));
			return cframe;
		}
		else return KStream.theEmptyStream;
	   }


		/// <summary>
		/// Runs IsBoolean on ValExt in env extended with the candidate frame and keeps the frame
		/// for each answer other than FALSE. A single answer is checked here; several answers are
		/// checked one by one through call label 1.
		/// </summary>
		public Flowable CheckMatchResult(Flowable matchresult, Environment env, Globals globals)    {   
	   	if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
        Flowable result = null;
        result = ApplyMatchCheck(env.adjoin((Frame)matchresult), globals);
        if (result == KStream.theEmptyStream)
            result = KStream.theEmptyStream;
        else if (result.isSingletonStream())
            if (result != Globals.FALSE)
                result = matchresult;
            else
                result = KStream.theEmptyStream;
        else
        {
            result = result.flatmap(new GenericInternalFunction(this, 1, new object[] { matchresult }));
        }


        return result;
	   }

		public Flowable ApplyMatchCheck(Environment env, Globals globals)    {   return env.lookupVariable(SymbolConstants.IsBoolean).apply(env.lookupVariable(SymbolConstants.ValExt).crossCons(Compound.nil),null, globals); }

		public Flowable BindSubject(Sexp exp, Frame cframe, Environment env, Globals globals)    {   
		// ValExt names the element under test; ApplyMatchCheck and ifmethod label 402 read it back
		// by that name.
		cframe = cframe.addBinding(new Binding(SymbolConstants.ValExt, exp));
		return cframe;
	   }

		/// <summary>
		/// An element matches if it is of type VbType, or, through the GenericPromise dispatched by
		/// call label 0, if it is a SameAsFuncReturn form with no arguments. Both tests return the
		/// frame unchanged, so an element passing both gives two identical solutions.
		/// </summary>
		public Flowable MatchAndInterleave(Sexp exp, Frame cframe, Environment env, Globals globals)    {   
		Frame cframe_ = cframe;
        Flowable res = CheckIsType(exp, cframe, env, globals);
        return res.interleave(new GenericPromise(this, 0, new object[] { exp, cframe_, env, globals }));

	   }

		public Flowable MatchGuarded(Sexp exp, Frame cframe, Environment env, Globals globals)    {   return MatchFunctorArguments(exp, cframe,env,globals); }

		public Flowable CheckIsType(Sexp exp, Frame cframe, Environment env, Globals globals)    {   
	   	if (AMHelper.isType(SymbolConstants.VbType, exp, env, globals))
            return cframe;
        else return KStream.theEmptyStream;
	   }

		public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals)    {   
	   	// A non-null result is used as a Compound whose cdr, the argument list, must be empty.
	   	if ( (exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.SameAsFuncReturn)) != null )
            return MatchEmptyArguments(((Compound)exp).cdr, cframe, env, globals);
        else return KStream.theEmptyStream;
	   }
	   
		public Flowable MatchEmptyArguments(Compound exp, Frame cframe, Environment env, Globals globals)    {   
	   	if (exp == Compound.nil)
            return cframe;
        else return KStream.theEmptyStream;
	   }


		/// <summary>
		/// Continuation entry for the labels used above: 0 from MatchAndInterleave, 1 from
		/// CheckMatchResult, 2 from MatchHeadThenRest and 3 from MatchSegments. state holds the
		/// captured values in the order they were packed, and arg is the current solution.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)   
		{
			Flowable result = null;                  
			switch (label) {  
	   	case 0:   
	   		result = MatchGuarded((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
			break;
	   
	   	case 1:   
	   		// Here arg is one IsBoolean answer; FALSE drops the stored frame and anything else
	   		// keeps it.
	   		if (arg != Globals.FALSE) result = (Flowable)state[0];
        else return KStream.theEmptyStream;
			break;

	   case 2:
		{
			// Rebuilds the tail as (TRUE . rest after the head), so BindSingleTail accepts only
			// when the matched head was the last element.
			result = BindSingleTail(new Compound(Globals.TRUE, ((Compound)state[0]).cdr),(Frame)arg,(Environment)state[1],(Globals)state[2]);
			break;   
		}     
		case 3: {
			result = MatchSegments((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]);
			break;

		}

		} 
			return result;
		}


		/// <summary>
		/// Branch bodies for the ifinternalfunction built in execbody with labels 402 and 401.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)    {   
	   	Flowable result = null;  
	   	switch (label) {  
	   	case 401:   
	   		result = Globals.TRUE;
			break;
	   
	   	case 402:   
	   		// Copies the current ValExt into ExpLastArray, which execbody first sets to FALSE.
	   		result = env.setVariable(SymbolConstants.ExpLastArray, env.lookupVariable(SymbolConstants.ValExt));
			break;
	   
        }     
		return result;	
	   }
	}		    
}
