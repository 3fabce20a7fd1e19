/*
 * A closure atom whose behaviour is picked by closureid (0 to 3). Each variant matches its
 * argument list against a fixed pattern and, on a match, builds new expressions by calling
 * functions looked up in the environment. The pattern helpers return a Frame of bindings on
 * success and KStream.theEmptyStream on failure. apply either runs the variant body once in env
 * extended by that frame, or streams it through GenericInternalFunction, which comes back through
 * call. Variant 1 maps a fresh id-2 closure over the matched elements, and those calls share the
 * Counter variable. ifmethod holds the numbered branch bodies handed to ifinternalfunction.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	/// <summary>
	/// A closure whose single class holds four pattern/body pairs; the int passed to the
	/// constructor picks which pair apply uses.
	/// </summary>
	[Serializable()]
	public class BuiltinLength : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		#region constructor

	public BuiltinLength(int cid, Environment env, Globals globals): base(env) { this.closureid = cid; }
	/// <summary>
	/// Selects the variant in apply: 0 matches one array-access form, 1 one new-list form, 2 binds
	/// one element of that list, 3 binds any single argument and yields FALSE.
	/// </summary>
	private int closureid=0;
	
	#endregion
	
		#region apply method

		/// <summary>
		/// Matches args for the current variant, then evaluates its body. When exp is
		/// CallXOperatorSymbol the body is run for every frame of the match stream via flatmap.
		/// Otherwise only the head frame is adjoined to env. A failed match never throws inside the
		/// switch; the fallback below decides the result.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable retval=null;
			Flowable iseg=null;

			switch(this.closureid)
			{
				// Variant 0: one argument of the form (ArrayAccessOperator id). Under CallX it
				// re-enters through call label 0, which runs the same EvaluateCondition.
				case 0: 
					iseg=this.ProcessSingleArgumentList(args,env,globals);
					if(iseg != KStream.theEmptyStream)
						if(exp != SymbolCatalog.CallXOperatorSymbol)
							retval=EvaluateCondition(env.adjoin((Frame)iseg.getHead()),globals);
						else
							retval=(iseg.flatmap(new GenericInternalFunction(this,0,new Object[] { globals })));
				break;

				// Variant 1: one argument of the form (NewList elements...). Under CallX it
				// re-enters through call label 3, which runs EvaluateDefinition.
				case 1: 
					iseg=this.ProcessSingleArgument(args,env, globals);
					if(iseg!=KStream.theEmptyStream)
						if(exp != SymbolCatalog.CallXOperatorSymbol)
							retval=EvaluateDefinition(env.adjoin((Frame)iseg.getHead()),globals);
						else
							retval=(iseg.flatmap(new GenericInternalFunction(this,3,new Object[] { globals })));
				break;

				// Variant 2 is the per-element closure built in EvaluateDefinition. It has no
				// CallX branch, so a match is always evaluated directly.
				case 2: 
					iseg=this.BindHeadArgument(args,env,globals);
					if(iseg!=KStream.theEmptyStream)
						retval=UpdateEnvironment(env.adjoin((Frame)iseg.getHead()),globals);
				break;

				// Variant 3 accepts exactly one argument of any shape and answers FALSE.
				case 3: 
					iseg=this.BindFirstArgument(args,env,globals);
					if(iseg!=KStream.theEmptyStream)
						retval=ReturnFalse(env.adjoin((Frame)iseg.getHead()),globals);
				break;

			}
			// No match: a CallX caller gets an empty stream, a symbol exp is returned unchanged,
			// and any other exp raises OutOfTheLanguageException. An id outside 0 to 3 leaves iseg
			// null, so none of these run and null is returned.
			if(iseg==KStream.theEmptyStream)
				if(exp == SymbolCatalog.CallXOperatorSymbol)
					retval=KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					retval=exp;
				else
					throw new OutOfTheLanguageException(exp);
					
			return retval;
		}
		#endregion
 
		#region another_methods
		/// <summary>
		/// Branch bodies addressed by label. The ifinternalfunction objects created in this class
		/// carry two of these labels each and route back here with the env they captured.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable retval=null;
			switch(label)
			{
				// Not-self path of EvaluateDefinition: the FlowControlStatementPredicate value
				// chooses between 842 (ExecuteProgram) and 841.
				case 843:
					retval=env.lookupVariable(SymbolCatalog.FlowControlStatementPredicateSymbol).flatmap(new ifinternalfunction(842,841,this,env,globals));
				break;

				case 844:
					// Emits a TempBlock of the Assignment segment followed by the Result segment.
					retval=env.lookupVariable(SymbolCatalog.TempBlockSymbol).apply(env.lookupVariable(SymbolCatalog.AssignmentSymbol).crossAppend(env.lookupVariable(SymbolCatalog.ResultSymbol).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals);
				break;

				case 841:
					// Branches on the constant TRUE, choosing between 840 (RunSequence) and 839
					// (FALSE).
					retval=((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(840,839,this,env,globals));
				break;

				case 842:
					retval=ExecuteProgram(env,globals);
				break;

				case 839:
					retval=Globals.FALSE;
				break;

				case 840:
					retval=RunSequence(env,globals);
				break;

				case 837:
					// Empty segment, used when no auxiliary assignment is produced.
					retval=env.lookupVariable(SymbolCatalog.SegmentSymbol).apply((Compound)Compound.nil,(Flowable)null,globals);
				break;

				case 838:
					retval=ApplyAssignment(env,globals);
				break;

				case 835:
					retval=Globals.TRUE;
				break;

				case 836:
					// Builds the call to SetVarInitValue with Name and a %new whose class name is
					// GetSupportClassname plus OrderedMapSuffix, with %param as the argument.
					// EvaluateCondition forces it and discards it.
					retval=env.lookupVariable(SymbolCatalog.SetVarInitValueSymbol).apply(env.lookupVariable(SymbolCatalog.NameSymbol).crossAppend(env.lookupVariable(SymbolCatalog.PercentNewSymbol).apply(env.lookupVariable(SymbolCatalog.PercentCallSymbol).apply(env.lookupVariable(SymbolCatalog.PercentIdSymbol).apply(env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.GetSupportClassnameSymbol).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons(((Sexp)PhpLiterals.OrderedMapSuffix).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(SymbolCatalog.PercentParamSymbol).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
				break;
			}
			return retval;
		} //ifmethod

		/// <summary>
		/// Binds X to the only argument. A list of zero or two or more arguments gives the empty
		/// stream.
		/// </summary>
		public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if( ((Compound)exp)!=Compound.nil && ((Compound)exp).cdr==Compound.nil )
			{ 
				cframe=cframe.addBinding(new Binding(SymbolCatalog.XSymbol ,(Flowable)(exp).car));
				return cframe;
			}
			return KStream.theEmptyStream;
		} //BindFirstArgument

		/// <summary>
		/// Body of variant 3; the bound X is not read.
		/// </summary>
		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return (Globals.FALSE);
		} //ReturnFalse

		/// <summary>
		/// Requires exactly one argument and passes it to the NewList functor check.
		/// </summary>
		public Flowable ProcessSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if( ((Compound)exp)!=Compound.nil && ((Compound)exp).cdr==Compound.nil )
				return ProcessFunctorArguments((exp).car,cframe,env, globals);
			return KStream.theEmptyStream;
		} //ProcessSingleArgument

		/// <summary>
		/// wfeFunctorCheckExpression returns null when exp is not headed by NewListSymbol.
		/// Otherwise its cdr holds the list elements.
		/// </summary>
		public Flowable ProcessFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.NewListSymbol))!=null)
				return ProcessSegmentArguments((((Compound)exp)).cdr,cframe,env, globals);
			return KStream.theEmptyStream;
		} //ProcessFunctorArguments

		public Flowable ProcessSegmentArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentArgument(exp,exp,cframe,env, globals);
		} //ProcessSegmentArguments

		/// <summary>
		/// Binds S0 to a SegmentAtom spanning from exp to the end of the list, so an empty element
		/// list still matches, with an empty segment.
		/// </summary>
		public Flowable BindSegmentArgument(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe=cframe.addBinding(new Binding(SymbolCatalog.S0Symbol ,new SegmentAtom(exp,(Compound)Compound.nil)));
			{
				return cframe;
			}
		} //BindSegmentArgument

		/// <summary>
		/// Defines, in order: Counter as minus one, FlowControlStatementPredicate, Assignment and
		/// Result. Assignment is forced before Result because ApplyAssignment may rebind RightSide
		/// to a fresh variable; the id-2 closures mapped over S0 then index that new variable. Each
		/// id-2 call adds one to Counter before using it, so elements (a, null(), b) read
		/// RightSide[0] and RightSide[2], and null() yields an empty segment but still consumes
		/// index 1.
		/// </summary>
		public Flowable EvaluateDefinition(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolCatalog.CounterSymbol,(Flowable)PhpLiterals.MinusOneAtom)).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.FlowControlStatementPredicateSymbol,env.lookupVariable(SymbolCatalog.InsideFlowControlStatementPredicateSymbol).apply((Compound)Compound.nil,(Flowable)null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.AssignmentSymbol,env.lookupVariable(SymbolCatalog.FlowControlStatementPredicateSymbol).flatmap(new GenericInternalFunction(this,2,new Object[] { env,globals })).flatmap(new ifinternalfunction(838,837,this,env,globals)))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.ResultSymbol,env.lookupVariable(SymbolCatalog.SegmentFlattenSymbol).apply(env.lookupVariable(SymbolCatalog.MapSegmentSymbol).apply(new BuiltinLength(2,env,globals).crossCons(env.lookupVariable(SymbolCatalog.S0Symbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
			// If CurrentStatement equals Self, label 844 emits Assignment and Result inline.
			// Otherwise label 843 branches on the flow-control predicate.
			return env.lookupVariable(SymbolCatalog.EqualPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.CurrentStatementSymbol).crossCons(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(844,843,this,env,globals));
		} //EvaluateDefinition

		/// <summary>
		/// Registers a pre-statement warning and a post-statement TempBlock of Result with
		/// StatementsControl, and forces both before returning.
		/// </summary>
		public Flowable ExecuteProgram(Environment env, Globals globals)
		{
			MUtils.the_sexecuting(SymbolCatalog.AddPreStatsSymbol,env.lookupVariable(SymbolCatalog.StatementsControlSymbol)).apply(env.lookupVariable(SymbolCatalog.PrintWarningSymbol).apply(env.lookupVariable(SymbolCatalog.LogmDifferentBehaviorSymbol).crossCons(((Sexp)PhpLiterals.LanguageElementText).crossCons(((Sexp)PhpLiterals.ListName).crossCons(((Sexp)PhpLiterals.VariableAssignmentText).crossCons((Flowable)Compound.nil)))),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
			MUtils.the_sexecuting(SymbolCatalog.AddPostStatsSymbol,env.lookupVariable(SymbolCatalog.StatementsControlSymbol)).apply(env.lookupVariable(SymbolCatalog.TempBlockSymbol).apply(env.lookupVariable(SymbolCatalog.ResultSymbol).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
			// Returns the first expression of the Assignment segment as the replacement.
			return env.lookupVariable(SymbolCatalog.SegmentFirstSymbol).apply(env.lookupVariable(SymbolCatalog.AssignmentSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
		} //ExecuteProgram

		/// <summary>
		/// Registers one pre-statement TempBlock holding Assignment, the warning and Result, then
		/// returns the RightSide expression as the replacement.
		/// </summary>
		public Flowable RunSequence(Environment env, Globals globals)
		{
			MUtils.the_sexecuting(SymbolCatalog.AddPreStatsSymbol,env.lookupVariable(SymbolCatalog.StatementsControlSymbol)).apply(env.lookupVariable(SymbolCatalog.TempBlockSymbol).apply(env.lookupVariable(SymbolCatalog.AssignmentSymbol).crossAppend(env.lookupVariable(SymbolCatalog.PrintWarningSymbol).apply(env.lookupVariable(SymbolCatalog.LogmDifferentBehaviorSymbol).crossCons(((Sexp)PhpLiterals.LanguageElementText).crossCons(((Sexp)PhpLiterals.ListName).crossCons(((Sexp)PhpLiterals.VariableAssignmentText).crossCons((Flowable)Compound.nil)))),(Flowable)null,globals).crossCons(env.lookupVariable(SymbolCatalog.ResultSymbol).crossAppend((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
			return env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
		} //RunSequence

		/// <summary>
		/// Same single-argument binding of X as BindFirstArgument.
		/// </summary>
		public Flowable BindHeadArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if( ((Compound)exp)!=Compound.nil && ((Compound)exp).cdr==Compound.nil )
			{ 
				cframe=cframe.addBinding(new Binding(SymbolCatalog.XSymbol ,(Flowable)(exp).car));
				return cframe;
			}
			return KStream.theEmptyStream;
		} //BindHeadArgument

		public Flowable UpdateEnvironment(Environment env, Globals globals)
		{
			// setVariable rather than defineVariable, so the increment reaches the Counter defined
			// in EvaluateDefinition, whose env this closure was built with. The increment happens
			// before the match, so even skipped elements advance the index.
			env.setVariable(SymbolCatalog.CounterSymbol,env.lookupVariable(SymbolCatalog.AddSymbol).apply(env.lookupVariable(SymbolCatalog.CounterSymbol).crossCons(((Sexp)PhpLiterals.OneAtom).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
			return DispatchHeadForm(env,globals);
		} //UpdateEnvironment

		public Flowable DispatchHeadForm(Environment env, Globals globals)
		{
			Sexp tisexp = env.lookupVariable(SymbolCatalog.XSymbol).getHead();
			Flowable iseg=null;
			Frame cframe=PairFrame.nil;
			// An element that is exactly (NullOperator) with no operands yields an empty segment.
			if((iseg=MatchFunctorHead(tisexp,cframe, env, globals))!=KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)iseg.getHead());
				return env.lookupVariable(SymbolCatalog.SegmentSymbol).apply((Compound)Compound.nil,(Flowable)null,globals);			
			}
			else
			{
				iseg=PairFrame.nil;
				env=env.adjoin((Frame)iseg.getHead());
				// Any other element becomes an assignment of X from RightSide indexed by the
				// current Counter value.
				return env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.XSymbol).crossCons(env.lookupVariable(SymbolCatalog.ArrayAccessOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.CounterSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
			}
		} //DispatchHeadForm

		/// <summary>
		/// Checks for a NullOperator head; the remaining operands go to CompleteMatch.
		/// </summary>
		public Flowable MatchFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.NullOperatorSymbol))!=null)
				return CompleteMatch((((Compound)exp)).cdr,cframe,env, globals);
			return KStream.theEmptyStream;
		} //MatchFunctorHead

		/// <summary>
		/// Succeeds only when no operands remain, so (NullOperator x) does not match.
		/// </summary>
		public Flowable CompleteMatch(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(((Compound)exp)==Compound.nil)
				return cframe;
			return KStream.theEmptyStream;
		} //CompleteMatch

		/// <summary>
		/// A symbolic condition throws. A non-FALSE value passes through unchanged. FALSE is
		/// replaced by IsSecondaryEffectsExp applied to RightSide, reduced through call label 1.
		/// </summary>
		public Flowable ReduceConditionalArgument(Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (((Sexp)arg)==Globals.FALSE)
				return env.lookupVariable(SymbolCatalog.IsSecondaryEffectsExpSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new GenericInternalFunction(this,1,new Object[] { env,globals }));
			return arg;
		} //ReduceConditionalArgument

		/// <summary>
		/// Like ReduceConditionalArgument but without the second test: symbolic throws, and any
		/// other value is returned as is.
		/// </summary>
		public Flowable ReduceConditionToConstant(Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			if (((Sexp)arg)==Globals.FALSE)
				return Globals.FALSE;
			return arg;
		} //ReduceConditionToConstant

		/// <summary>
		/// Saves the current RightSide in Temp, rebinds RightSide to a new variable, and returns a
		/// one-statement segment assigning Temp to it.
		/// </summary>
		public Flowable ApplyAssignment(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolCatalog.TempSymbol,env.lookupVariable(SymbolCatalog.RightSideSymbol))).forceAllSolutions();
			// The fresh variable is requested with GeneratedAuxName and an ArrayOperator type.
			env.setVariable(SymbolCatalog.RightSideSymbol,env.lookupVariable(SymbolCatalog.GetNewVarSymbol).apply(((Sexp)PhpLiterals.GeneratedAuxName).crossCons(env.lookupVariable(SymbolCatalog.ArrayOperatorSymbol).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
			return env.lookupVariable(SymbolCatalog.SegmentSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(env.lookupVariable(SymbolCatalog.TempSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
			
		} //ApplyAssignment

		/// <summary>
		/// Requires exactly one argument and passes it to the ArrayAccessOperator functor check.
		/// </summary>
		public Flowable ProcessSingleArgumentList(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if( ((Compound)exp)!=Compound.nil && ((Compound)exp).cdr==Compound.nil )
				return ProcessFunctorCall((exp).car,cframe,env, globals);
			return KStream.theEmptyStream;
		} //ProcessSingleArgumentList

		public Flowable ProcessFunctorCall(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrayAccessOperatorSymbol))!=null)
				return BindSingleFormArgument((((Compound)exp)).cdr,cframe,env, globals);
			return KStream.theEmptyStream;
		} //ProcessFunctorCall

		/// <summary>
		/// The array-access form must carry exactly one operand, which is bound to Id.
		/// </summary>
		public Flowable BindSingleFormArgument(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if( ((Compound)exp)!=Compound.nil && ((Compound)exp).cdr==Compound.nil)
			{ 
				cframe=cframe.addBinding(new Binding(SymbolCatalog.IdSymbol,(Flowable)(exp).car));
				return cframe;
			}
			return KStream.theEmptyStream;
		} //BindSingleFormArgument

		/// <summary>
		/// Binds Name to the handle computed from Id.
		/// </summary>
		public Flowable EvaluateCondition(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolCatalog.NameSymbol,MUtils.the_sexecuting(SymbolCatalog.CalcHandleSymbol,env.lookupVariable(SymbolCatalog.IdSymbol)).apply((Compound)Compound.nil,(Flowable)null,globals))).forceAllSolutions();
			// When Id's type is an array, the SetVarInitValue call of label 836 is forced. The
			// branch value is discarded; only the forcing matters.
			TestCondition(env,globals).flatmap(new ifinternalfunction(836,835,this,env,globals)).forceAllSolutions();
			// Result: a %assign of Id[NullOperator()] from RightSide, each wrapped by ArrowToken.
			return env.lookupVariable(SymbolCatalog.PercentAssignSymbol).apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.ArrayAccessOperatorSymbol).apply(env.lookupVariable(SymbolCatalog.IdSymbol).crossCons(env.lookupVariable(SymbolCatalog.NullOperatorSymbol).apply((Compound)Compound.nil,(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
		} //EvaluateCondition

		/// <summary>
		/// Asks GetType for Id's type and returns TRUE or FALSE depending on whether its head is an
		/// ArrayOperator form.
		/// </summary>
		public Flowable TestCondition(Environment env, Globals globals)
		{
			Sexp tisexp = env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.IdSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).getHead();
			Frame cframe=PairFrame.nil;
			if(MatchCondition(tisexp,cframe, env, globals)!=KStream.theEmptyStream)
				return Globals.TRUE;
			else
				return Globals.FALSE;
		} //TestCondition

		public Flowable MatchCondition(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolCatalog.ArrayOperatorSymbol))!=null)
				return ProcessMatchBody((((Compound)exp)).cdr,cframe,env, globals);
			return KStream.theEmptyStream;
		} //MatchCondition

		public Flowable ProcessMatchBody(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegmentBody(exp,exp,cframe,env, globals);
		} //ProcessMatchBody

		/// <summary>
		/// Binds S0 to the type's operands. The binding is returned but TestCondition only checks
		/// for a match.
		/// </summary>
		public Flowable BindSegmentBody(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe=cframe.addBinding(new Binding(SymbolCatalog.S0Symbol ,new SegmentAtom(exp,(Compound)Compound.nil)));
			
			{
				return cframe;
			}
		} //BindSegmentBody

		/// <summary>
		/// Re-entry point for GenericInternalFunction. Labels 0 and 3 carry only Globals in state
		/// and adjoin the streamed frame to the closure's env. Labels 1 and 2 carry Environment
		/// then Globals and reduce a condition value.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable retval=null;
			switch(label)
			{
				case 0:
					// The adjoined environment is stored in the static
					// InternalFunction.addjoinresult before use, so it is shared by every caller
					// of that field.
					InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
					retval=EvaluateCondition(InternalFunction.addjoinresult,(Globals)state[0]);
				break;

				case 1:
					retval=ReduceConditionToConstant(arg,(Environment)state[0],(Globals)state[1]);
				break;

				case 2:
					retval=ReduceConditionalArgument(arg,(Environment)state[0],(Globals)state[1]);
				break;

				case 3:
					InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
					retval=EvaluateDefinition(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
			return retval;
		} //call
		#endregion
	}
}//Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
