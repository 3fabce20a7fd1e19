/*
 * Implements four closures, selected by closureid, that each bind their argument list into a fresh
 * frame by arity and run a body in the closure's environment extended with that frame. Closure 0
 * resolves a member against a class's type frame and its ancestor chain, closure 1 yields nil,
 * closure 2 accepts a class or instance form plus a member and calls GetAncestorForMember, and
 * closure 3 cuts or pads a segment to a size. Results are Flowable streams: conditional branches
 * run as labelled ifmethod bodies handed to ifinternalfunction, and flatmap or interleave
 * continuations return through call with a saved state array. When the arguments do not bind,
 * apply falls back on exp instead of running a body.
 */
#pragma warning disable 109
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.characters;
using Zenletia.Kablok.Runtime.numerics;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.aspects;
using Zenletia.Kablok.Runtime.exceptions.compileerrors;
using Zenletia.Kablok.Runtime.@internal;

namespace PHPTyper.Closures5
{
	/// <summary>
	/// Every instance runs a single body, fixed by the closureid it is built with; the environment
	/// given to the base constructor is the one each body's frame is adjoined to.
	/// </summary>
	[Serializable]
	public class SyntaxClosure : ClosureAtom
	{
		/// <summary>
		/// Runs one branch body of a conditional; each pair of labels given together to one
		/// ifinternalfunction are the two branches of one test, and each body reads its inputs from
		/// the already extended env.
		/// </summary>
		public override Flowable ifmethod( int label, Environment env, Globals globals ) {
			Flowable value = null;
			switch ( label ) {
			// Second test of closure 3, reached when the segment is not longer than Size: compares
			// its length with Size again and branches to 156 (pad) or 155.
			case 157:
				value = ((Applicable) env . lookupVariable ( TyperSymbols . LessThan )) . apply ( ((Applicable) env . lookupVariable ( TyperSymbols . SegmentLength )) . apply ( env . lookupVariable ( TyperSymbols . SegSymbol ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) . crossCons ( env . lookupVariable ( TyperSymbols . Size ) . crossCons (  (Flowable) Compound . nil ) ) ,  null , globals ) . flatmap ( new ifinternalfunction ( 156 , 155 , this , env , globals ) ) ;
				break;

			// Longer segment: keeps only the first Size elements through SegmentNthFirst.
			case 158:
				value = ((Applicable) env . lookupVariable ( TyperSymbols . SegmentNthFirst )) . apply ( env . lookupVariable ( TyperSymbols . Size ) . crossCons ( env . lookupVariable ( TyperSymbols . SegSymbol ) . crossCons (  (Flowable) Compound . nil ) ) ,  null , globals ) ;
				break;

			// A constant TRUE test, so 155 always resolves through the 154/153 pair, where 154
			// returns the segment unchanged when its length equals Size.
			case 155:
				value = ((Sexp) Globals . TRUE) . flatmap ( new ifinternalfunction ( 154 , 153 , this , env , globals ) ) ;
				break;

			// Shorter segment: appends a one-element segment built from PadElem, then hands the
			// result back to AdjustSegSize with the same Size and PadElem so it is checked again;
			// for length 1 and Size 3 this appends twice.
			case 156:
				value = ((Applicable) env . lookupVariable ( TyperSymbols . AdjustSegSize )) . apply ( ((Applicable) env . lookupVariable ( TyperSymbols . AppendSegment )) . apply ( env . lookupVariable ( TyperSymbols . SegSymbol ) . crossCons ( ((Applicable) env . lookupVariable ( TyperSymbols . SegmentSymbol )) . apply ( env . lookupVariable ( TyperSymbols . PadElem ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) . crossCons (  (Flowable) Compound . nil ) ) ,  null , globals ) . crossCons ( env . lookupVariable ( TyperSymbols . Size ) . crossCons ( env . lookupVariable ( TyperSymbols . PadElem ) . crossCons (  (Flowable) Compound . nil ) ) ) ,  null , globals ) ;
				break;

			case 153:
				value = Globals . FALSE;
				break;

			case 154:
				value = env . lookupVariable ( TyperSymbols . SegSymbol );
				break;

			// BoundP on FrameForSearch chose between these two: if the member is bound, the class
			// type itself is the answer (152); otherwise the search moves to the ancestor (151).
			case 151:
				value = DefineSuccessfulMatches (  env ,  globals ) ;
				break;

			case 152:
				value = env . lookupVariable ( TyperSymbols . ClassTypeSymbol );
				break;

			// Chosen by the negated null test on AncestorName: no ancestor name yields
			// InitialClass, otherwise the ancestor is resolved and checked.
			case 149:
				value = env . lookupVariable ( TyperSymbols . InitialClass );
				break;

			case 150:
				value = DefineFilteredMatches (  env ,  globals ) ;
				break;

			// TRUE/FALSE pair that inverts the NullP result so the following flatmap branches on
			// "not null".
			case 147:
				value = Globals . TRUE;
				break;

			case 148:
				value = Globals . FALSE;
				break;

			case 145:
				value = env . lookupVariable ( TyperSymbols . InitialClass );
				break;

			// Ancestor survived the checks, so the lookup restarts with the ancestor as the class
			// while keeping the same member and InitialClass.
			case 146:
				value = ((Applicable) env . lookupVariable ( TyperSymbols . GetAncestorForMember )) . apply ( env . lookupVariable ( TyperSymbols . Ancestor ) . crossCons ( env . lookupVariable ( TyperSymbols . Memb ) . crossCons ( env . lookupVariable ( TyperSymbols . InitialClass ) . crossCons (  (Flowable) Compound . nil ) ) ) ,  null , globals ) ;
				break;

			case 143:
				value = Globals . TRUE;
				break;

			case 144:
				value = Globals . FALSE;
				break;

			// Ancestor head failed the class-based type check, so Ancestor becomes nil, which the
			// later null test turns into InitialClass.
			case 141:
				value = Compound . nil;
				break;

			// Ancestor head is class based, so Ancestor is replaced by its class type.
			case 142:
				value = MUtils . the_sexecuting ( TyperSymbols . GetClassType , env . lookupVariable ( TyperSymbols . Ancestor ) ) . apply ( (Compound) Compound . nil ,  null , globals ) ;
				break;

			}
			return value;
		}


		/// <summary>
		/// Binds SegSymbol, Size and PadElem to the three arguments in order; any other count
		/// yields the empty stream, which apply treats as a failed bind.
		/// </summary>
		public Flowable BindTripleFrame ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame . nil;
			if ( exp.Length() == 3 ) {
 		  				cframe = cframe.addBinding(new Binding ( TyperSymbols . SegSymbol , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 				cframe = cframe.addBinding(new Binding ( TyperSymbols . Size , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 				cframe = cframe.addBinding(new Binding ( TyperSymbols . PadElem , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 return cframe;
			}else return KStream.theEmptyStream;
		}


		/// <summary>
		/// Body of closure 3: GreaterThan on segment length versus Size picks 158 or 157, so with
		/// Size 3 a length of 5 is cut to 3, a length of 2 is padded and rechecked, and a length of
		/// 3 comes back as is.
		/// </summary>
		public Flowable EvaluateConditionalStep ( Environment env , Globals globals ) {
			return ((Applicable) env . lookupVariable ( TyperSymbols . GreaterThan )) . apply ( ((Applicable) env . lookupVariable ( TyperSymbols . SegmentLength )) . apply ( env . lookupVariable ( TyperSymbols . SegSymbol ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) . crossCons ( env . lookupVariable ( TyperSymbols . Size ) . crossCons (  (Flowable) Compound . nil ) ) ,  null , globals ) . flatmap ( new ifinternalfunction ( 158 , 157 , this , env , globals ) ) ;
		}


		/// <summary>
		/// Argument matcher for closure 2: matches the first argument as a class or instance form,
		/// records it as ClassSymbol, then requires exactly one more argument for Memb; an empty
		/// list fails at once.
		/// </summary>
		public Flowable EvaluateSequence ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame . nil;
			if ( exp != (Compound) Compound . nil ) {
				Flowable value = null;
				value =  EvaluateOperand (  exp . car ,  cframe ,  env ,  globals ) ;
				// exp.cdr is saved so label 2 can bind the remaining argument against each frame
				// the first argument produced.
				return value.flatmap(new GenericInternalFunction(this,2,new Object[]{exp.cdr, env, globals}));
			}else return KStream.theEmptyStream;
		}


		/// <summary>
		/// Succeeds only when exactly one argument is left, adding Memb to the frame coming from
		/// the operand match.
		/// </summary>
		public Flowable BindSingleArgument ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			if ( exp != (Compound) Compound . nil && exp.cdr == (Compound) Compound . nil ) {
 		  				cframe = cframe.addBinding(new Binding ( TyperSymbols . Memb , (Flowable)exp.car )); 
 		 return cframe;
			}else return KStream.theEmptyStream;
		}


		/// <summary>
		/// Each frame from the form match continues through label 1, which adds the matched form
		/// itself as ClassSymbol.
		/// </summary>
		public Flowable EvaluateOperand ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			Flowable value = null;
			value =  InterleaveEvaluation (  exp ,  cframe ,  env ,  globals ) ;
			return value.flatmap(new GenericInternalFunction(this,1,new Object[]{exp, env, globals}));
		}


		/// <summary>
		/// Binds the whole matched form, not only its payload, so ApplyAssignedPair can pass it on
		/// as the class.
		/// </summary>
		public Flowable BindExpression ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			cframe = cframe.addBinding(new Binding ( TyperSymbols . ClassSymbol , (Flowable)exp )); 
		 return cframe;
		}


		/// <summary>
		/// _cframe keeps the incoming frame for the deferred instance-form attempt, so both
		/// alternatives start from the same bindings and their solutions are interleaved.
		/// </summary>
		public Flowable InterleaveEvaluation ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			Frame _cframe = cframe;
			Flowable value = null;
			value =  MatchAndBindArguments (  exp ,  cframe ,  env ,  globals ) ;
			return value.interleave(new GenericPromise(this,0,new Object[]{exp, _cframe, env, globals}));
		}


		public Flowable EvaluateFunctorArguments ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			return CheckFunctorArguments (  exp ,  cframe ,  env ,  globals ) ;
		}


		/// <summary>
		/// Second alternative: succeeds when the expression passes the functor check for
		/// InstanceKeyword, then binds its arguments as a segment.
		/// </summary>
		public Flowable CheckFunctorArguments ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			if ( ( exp = WfeHelper.wfeFunctorCheckExpression ( exp , TyperSymbols . InstanceKeyword ) ) != null ) return  BindArgumentSegment (  ((Compound)exp).cdr ,  cframe ,  env ,  globals ) ; else return KStream.theEmptyStream;
		}


		public Flowable BindArgumentSegment ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			return BindArgumentSegmentFrame (  exp ,  exp ,  cframe ,  env ,  globals ) ;
		}


		/// <summary>
		/// Binds SSymbol to a SegmentAtom over the whole remaining argument list; iseg is passed
		/// but not read here.
		/// </summary>
		public Flowable BindArgumentSegmentFrame ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			cframe = cframe.addBinding(new Binding ( TyperSymbols . SSymbol , (Flowable)(new SegmentAtom(exp, (Compound) Compound . nil))));
			return cframe;
		}


		/// <summary>
		/// First alternative: the same segment binding, but for a form headed by ClassKeyword; a
		/// null check result gives the empty stream.
		/// </summary>
		public Flowable MatchAndBindArguments ( Sexp exp , Frame cframe , Environment env , Globals globals ) {
			if ( ( exp = WfeHelper.wfeFunctorCheckExpression ( exp , TyperSymbols . ClassKeyword ) ) != null ) return  BindSegmentArguments (  ((Compound)exp).cdr ,  cframe ,  env ,  globals ) ; else return KStream.theEmptyStream;
		}


		public Flowable BindSegmentArguments ( Compound exp , Frame cframe , Environment env , Globals globals ) {
			return BindSegmentArgumentsFrame (  exp ,  exp ,  cframe ,  env ,  globals ) ;
		}


		public Flowable BindSegmentArgumentsFrame ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) {
			cframe = cframe.addBinding(new Binding ( TyperSymbols . SSymbol , (Flowable)(new SegmentAtom(exp, (Compound) Compound . nil))));
			return cframe;
		}


		/// <summary>
		/// Body of closure 2: calls GetAncestorForMember with the matched form as both the class
		/// and the initial class.
		/// </summary>
		public Flowable ApplyAssignedPair ( Environment env , Globals globals ) {
			return ((Applicable) env . lookupVariable ( TyperSymbols . GetAncestorForMember )) . apply ( env . lookupVariable ( TyperSymbols . ClassSymbol ) . crossCons ( env . lookupVariable ( TyperSymbols . Memb ) . crossCons ( env . lookupVariable ( TyperSymbols . ClassSymbol ) . crossCons (  (Flowable) Compound . nil ) ) ) ,  null , globals ) ;
		}


		/// <summary>
		/// Binds CSymbol and Memb for closure 1; any count other than two fails the bind.
		/// </summary>
		public Flowable BindTwoArguments ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame . nil;
			if ( exp.Length() == 2 ) {
 		  				cframe = cframe.addBinding(new Binding ( TyperSymbols . CSymbol , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 				cframe = cframe.addBinding(new Binding ( TyperSymbols . Memb , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 return cframe;
			}else return KStream.theEmptyStream;
		}


		public Flowable ReturnNilList ( Environment env , Globals globals ) {
			return Compound . nil;
		}


		/// <summary>
		/// Binds ClassSymbol, Memb and InitialClass for closure 0; the order of the three arguments
		/// must match this order.
		/// </summary>
		public Flowable BindThreeArguments ( Compound exp , Environment env , Globals globals ) {
			Frame cframe = PairFrame . nil;
			if ( exp.Length() == 3 ) {
 		  				cframe = cframe.addBinding(new Binding ( TyperSymbols . ClassSymbol , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 				cframe = cframe.addBinding(new Binding ( TyperSymbols . Memb , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 				cframe = cframe.addBinding(new Binding ( TyperSymbols . InitialClass , (Flowable)exp.car )); 
		 		 exp=exp.cdr; 
 		 return cframe;
			}else return KStream.theEmptyStream;
		}


		/// <summary>
		/// Body of closure 0: defines FrameForSearch and ClassTypeSymbol in the adjoined
		/// environment, forcing each stream before the next line reads it, then tests whether Memb
		/// is bound in FrameForSearch to choose label 152 or 151.
		/// </summary>
		public Flowable DefineMatchedProcedure ( Environment env , Globals globals ) {
			((Sexp) env.defineVariable ( TyperSymbols . FrameForSearch , ((Applicable) env . lookupVariable ( TyperSymbols . GetTypeClassFrame )) . apply ( env . lookupVariable ( TyperSymbols . ClassSymbol ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) )) . forceAllSolutions ( ) ;
			((Sexp) env.defineVariable ( TyperSymbols . ClassTypeSymbol , MUtils . the_sexecuting ( TyperSymbols . GetClassType , env . lookupVariable ( TyperSymbols . ClassSymbol ) ) . apply ( (Compound) Compound . nil ,  null , globals ) )) . forceAllSolutions ( ) ;
			return MUtils . the_sexecuting ( TyperSymbols . BoundP , env . lookupVariable ( TyperSymbols . FrameForSearch ) ) . apply ( env . lookupVariable ( TyperSymbols . Memb ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) . flatmap ( new ifinternalfunction ( 152 , 151 , this , env , globals ) ) ;
		}


		/// <summary>
		/// Asks ExternalGetAncestor for the ancestor name from the class type's ClassSymbol val,
		/// then returns InitialClass when that name is null or continues with DefineFilteredMatches
		/// otherwise.
		/// </summary>
		public Flowable DefineSuccessfulMatches ( Environment env , Globals globals ) {
			((Sexp) env.defineVariable ( TyperSymbols . AncestorName , ((Applicable) env . lookupVariable ( TyperSymbols . ExternalGetAncestor )) . apply ( MUtils . theexecuting ( new Compound ( TyperSymbols . ClassSymbol , (Compound)(new Compound ( TyperSymbols . ValSymbol , (Compound) Compound . nil ) ) ) , env . lookupVariable ( TyperSymbols . ClassTypeSymbol ) ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) )) . forceAllSolutions ( ) ;
			return ((Applicable) env . lookupVariable ( TyperSymbols . NullP )) . apply ( env . lookupVariable ( TyperSymbols . AncestorName ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) . flatmap ( new ifinternalfunction ( 148 , 147 , this , env , globals ) ) . flatmap ( new ifinternalfunction ( 150 , 149 , this , env , globals ) ) ;
		}


		/// <summary>
		/// Turns AncestorName into a type, normalises it through TotypeStar within
		/// TyperProjectScope, then narrows it to a class type or nil; a nil ancestor ends at
		/// InitialClass, anything else restarts the lookup from the ancestor.
		/// </summary>
		public Flowable DefineFilteredMatches ( Environment env , Globals globals ) {
			((Sexp) env.defineVariable ( TyperSymbols . Ancestor , ((Applicable) env . lookupVariable ( TyperSymbols . AmpType )) . apply ( env . lookupVariable ( TyperSymbols . AncestorName ) . crossCons (  (Flowable) Compound . nil ) ,  null , globals ) )) . forceAllSolutions ( ) ;
			env.setVariable ( TyperSymbols . Ancestor , ((Applicable) env . lookupVariable ( TyperSymbols . TotypeStar )) . apply ( env . lookupVariable ( TyperSymbols . Ancestor ) . crossCons ( env . lookupVariable ( TyperSymbols . TyperProjectScope ) . crossCons (  (Flowable) Compound . nil ) ) ,  null , globals ) ) . forceAllSolutions ( ) ;
			// The branch result replaces Ancestor, so the null test below sees either a class type
			// or nil.
			env.setVariable ( TyperSymbols . Ancestor , IsHeadMatching (  env ,  globals ) . flatmap ( new ifinternalfunction ( 142 , 141 , this , env , globals ) ) ) . forceAllSolutions ( ) ;
			return env.lookupVariable(TyperSymbols.NullP).apply(env.lookupVariable(TyperSymbols.Ancestor) . crossCons (  (Flowable) Compound . nil ) ,  null , globals).flatmap(new ifinternalfunction(144, 143, this, env, globals)).flatmap(new ifinternalfunction(146, 145, this, env, globals));
		}


		/// <summary>
		/// Tests the head of the current Ancestor solution only and returns TRUE or FALSE as a
		/// single value for the 142/141 branch.
		/// </summary>
		public Flowable IsHeadMatching ( Environment env , Globals globals ) {
			Sexp expr = env.lookupVariable ( TyperSymbols . Ancestor ).getHead ( ) ;
			Flowable exprTypes = null;
			Frame cframe = PairFrame . nil;
			if ( ( exprTypes = FilterByType (  expr ,  PairFrame . nil ,  env , globals ) ) != KStream.theEmptyStream ) return Globals . TRUE; else {
 		  				exprTypes = PairFrame . nil; 
 		 return Globals . FALSE;
			}
		}


		/// <summary>
		/// Returns the given frame when expr is of the TClassBased type and the empty stream
		/// otherwise, so callers compare against theEmptyStream.
		/// </summary>
		public Flowable FilterByType ( Sexp expr , Frame cframe , Environment env , Globals globals ) {
			if ( ! AMHelper . isType ( TyperSymbols . TClassBased , expr , env , globals ) ) return KStream.theEmptyStream; else return cframe;
		}

		/// <summary>
		/// Continuation entry for the flatmap and interleave calls above; label numbers and state
		/// layouts must match the arrays built where each continuation is created.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg){
			Flowable serviceResponse = null;
			switch (label) {
				case 0: serviceResponse = EvaluateFunctorArguments((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
				case 1: serviceResponse = BindExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
				case 2: serviceResponse = BindSingleArgument((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
				// Label 3 is used by closure 2 under CallXOperator: every bound frame is adjoined
				// to the closure environment and the body runs once per frame.
				case 3: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); 
							  serviceResponse = ApplyAssignedPair(InternalFunction.addjoinresult, (Globals)state[0]);
						  break;
			}

			return serviceResponse;

		} 

		/// <summary>
		/// Selects which of the four bodies apply runs.
		/// </summary>
		int closureid = 0;
		public SyntaxClosure( int cid, Environment env, Globals globals )
			: base( env) {
			closureid = cid;
		}

		/// <summary>
		/// Binds args for the selected closure; on success the body runs in env extended with the
		/// head frame of the binding result.
		/// </summary>
		public override Flowable apply( Compound args, Flowable exp, Globals globals ) {
			Flowable value = null;
			Flowable condexp = null;
			switch ( closureid ) {
			case 3:
				condexp = BindTripleFrame ( args, env, globals );
				if ( condexp != KStream.theEmptyStream ) value =  EvaluateConditionalStep ( env.adjoin((Frame) condexp.getHead()), globals );
				break;
			case 2:
				condexp = EvaluateSequence ( args, env, globals );
				// Outside CallXOperator only the first matching frame is used; under CallXOperator
				// every frame continues through label 3.
				if ( condexp != KStream.theEmptyStream ) if(exp != TyperSymbols.CallXOperator) value =  ApplyAssignedPair ( env.adjoin((Frame) condexp.getHead()), globals ); else {
								value =  condexp.flatmap(new GenericInternalFunction(this,3,new Object[]{globals}));
									 };
				break;
			case 1:
				condexp = BindTwoArguments ( args, env, globals );
				if ( condexp != KStream.theEmptyStream ) value =  ReturnNilList ( env.adjoin((Frame) condexp.getHead()), globals );
				break;
			case 0:
				condexp = BindThreeArguments ( args, env, globals );
				if ( condexp != KStream.theEmptyStream ) value =  DefineMatchedProcedure ( env.adjoin((Frame) condexp.getHead()), globals );
				break;

			}
			// Failed bind: under CallXOperator the result is the empty stream, a symbol exp is
			// returned as the value, and any other exp throws OutOfTheLanguageException.
			if(condexp == KStream.theEmptyStream)
						if ( exp == TyperSymbols.CallXOperator ) value = KStream.theEmptyStream; else if ( exp is SymbolAtom ) value = exp; else throw new OutOfTheLanguageException ( exp );
			return value;
 		}
	}
}
