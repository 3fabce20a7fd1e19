/*
 * Runs one of four pattern/body pairs, chosen by a closure id fixed at construction, over
 * arguments passed to apply. Each matcher either rejects the argument list with
 * KStream.theEmptyStream or returns a frame of bindings, which is adjoined to the captured
 * environment before the body runs. Bodies build results by looking up operator symbols in the
 * environment, applying them to lists built with crossCons, and forcing side-effecting
 * applications with forceAllSolutions. Conditional steps are chained with flatmap:
 * GenericInternalFunction objects re-enter call by index, and ifinternalfunction objects carry two
 * labels that ifmethod turns into branch values. Bodies define intermediate variables such as
 * LeftType or Op1Type that later steps of the same body read, so statement order matters.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.types;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.closures;
using Zenletia.Kablok.Runtime.evaluator.constraints;
using Zenletia.Kablok.Runtime.evaluator.managers;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
	/// <summary>
	/// The env read by apply and by the bodies is the environment handed to the base constructor;
	/// the only state this class adds is closureid.
	/// </summary>
	[ Serializable ] public class RuleClosure11 : ClosureAtom {
		
		/// <summary>
		/// Turns a branch label into its value; the labels arrive in pairs through
		/// ifinternalfunction: 622/621 from RunQuery, 616/615, 618/617 and 620/619 from
		/// ProcessDeclaration, and 612/611 and 614/613 from ApplyDefinitionChecks. An unlisted
		/// label leaves retval null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable retval = null;
			
			switch ( label ) {
				
				// if #621.
				case 621:
					// Builds PercentPlus applied to two ForceType terms, each pairing the result
					// of DollarDouble() with one operand: (ForceType (DollarDouble) LeftSide) and
					// then the same with RightSide.
					retval = env.lookupVariable(KnownSymbols.PercentPlus).apply(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarDouble).apply(Compound.nil,
					null,
					globals).crossCons(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)),
					null,
					globals).crossCons(env.lookupVariable(KnownSymbols.ForceType).apply(env.lookupVariable(KnownSymbols.DollarDouble).apply(Compound.nil,
					null,
					globals).crossCons(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)),
					null,
					globals).crossCons(Compound.nil)),
					null,
					globals);
				break;
		
				// if #622.
				case 622:
					// BuildQueryResult registers support before it builds the call expression, so
					// that registration happens only when this branch is taken.
					retval = this.BuildQueryResult(env, globals);
				break;
		
				// if #619.
				case 619:
					// Labels 619 and 617 give the result of ColonInteger(); labels 620, 618 and
					// 616 give ColonArray applied to ColonEmpty(), and 615 gives ColonDouble().
					retval = env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil,
					null,
					globals);
				break;
		
				// if #620.
				case 620:
					retval = env.lookupVariable(KnownSymbols.ColonArray).apply(env.lookupVariable(KnownSymbols.ColonEmpty).apply(Compound.nil,
					null,
					globals).crossCons(Compound.nil),
					null,
					globals);
				break;

				// if #617.
				case 617:
					retval = env.lookupVariable(KnownSymbols.ColonInteger).apply(Compound.nil,
					null,
					globals);
				break;
		
				// if #618.
				case 618:
					retval = env.lookupVariable(KnownSymbols.ColonArray).apply(env.lookupVariable(KnownSymbols.ColonEmpty).apply(Compound.nil,
					null,
					globals).crossCons(Compound.nil),
					null,
					globals);
				break;

				// if #615.
				case 615:
					retval = env.lookupVariable(KnownSymbols.ColonDouble).apply(Compound.nil,
					null,
					globals);
				break;
		
				// if #616.
				case 616:
					retval = env.lookupVariable(KnownSymbols.ColonArray).apply(env.lookupVariable(KnownSymbols.ColonEmpty).apply(Compound.nil,
					null,
					globals).crossCons(Compound.nil),
					null,
					globals);
				break;

				// if #613.
				case 613:retval = Globals.TRUE;
				break;
		
				// if #614.
				case 614:
					// MUtils.the_sexecuting combines Joint with the bound OpType, and the result
					// is applied to the one-element list holding AddType.
					retval = MUtils.the_sexecuting(KnownSymbols.Joint,
					env.lookupVariable(KnownSymbols.OpType)).apply(env.lookupVariable(KnownSymbols.AddType).crossCons(Compound.nil),
					null,
					globals);
				break;

				// if #611.
				case 611:retval = Globals.TRUE;
				break;
		
				// if #612.
				case 612:retval = Globals.FALSE;
				break;
			}
	return retval;
		}
				/// <summary>
				/// Accepts exactly one argument equal to CSharp, either bare or as the expression
				/// inside a typed expression. On success it returns an empty frame, since nothing
				/// is bound; () or (CSharp x) return the empty stream.
				/// </summary>
				public Flowable MatchSingleSymbol( Compound exp  , Environment env , Globals globals ) { var cframe = PairFrame.nil; if( exp == Compound.nil || exp.cdr != Compound.nil ) return KStream.theEmptyStream ; if( ! ( exp.car.equalp( KnownSymbols.CSharp ) || ( exp.car.typedExpressionp() && exp.car.getExpression().equalp( KnownSymbols.CSharp ) ) ) ) return KStream.theEmptyStream ; return cframe ;}
		
		/// <summary>
		/// LeftType and RightType are defined and forced before HasSolution runs, because
		/// HasSolution reads LeftType and the false path of ReduceIfFalse reads RightType. The
		/// TRUE/FALSE answer then passes through call index 3 (ReduceIfFalse) and is branched with
		/// labels 622/621.
		/// </summary>
		public Flowable RunQuery( Environment env  , Globals globals ) { ((Sexp)env.defineVariable( KnownSymbols.LeftType , env.lookupVariable( KnownSymbols.GetType ).apply( env.lookupVariable( KnownSymbols.LeftSide ).crossCons( Compound.nil ) , null , globals))).forceAllSolutions() ; ((Sexp)env.defineVariable( KnownSymbols.RightType , env.lookupVariable( KnownSymbols.GetType ).apply( env.lookupVariable( KnownSymbols.RightSide ).crossCons( Compound.nil ) , null , globals))).forceAllSolutions() ; return this.HasSolution ( env  , globals ).flatmap(new GenericInternalFunction(this, 3, new Object  [] { env , globals })).flatmap(new ifinternalfunction( 622, 621, this , env  , globals ));}
				/// <summary>
				/// Succeeds when the head of LeftType is a DollarArray functor term. The matched
				/// frame is discarded; only whether any frame came back decides TRUE or FALSE.
				/// </summary>
				public Flowable HasSolution( Environment env  , Globals globals ) { var exp_126 = env.lookupVariable( KnownSymbols.LeftType ).getHead() ; var cframe_127 = PairFrame.nil ; var result = this.MatchGoal ( exp_126  , cframe_127 , env  , globals ); if( result != KStream.theEmptyStream ) return Globals.TRUE ; return Globals.FALSE ;}
				/// <summary>
				/// wfeFunctorCheckExpression gives null when the functor is not DollarArray;
				/// otherwise its cdr, the argument list, goes to the segment matcher.
				/// </summary>
				public Flowable MatchGoal( Sexp exp  , Frame cframe  , Environment env  , Globals globals ) { var temp_128 = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.DollarArray); if( temp_128 != null ) return this.MatchGoalSegment(((Compound)temp_128).cdr , cframe  , env  , globals) ; return KStream.theEmptyStream ;}
				public Flowable MatchGoalSegment( Compound exp  , Frame cframe  , Environment env  , Globals globals ) { return this.AddGoalSegmentBinding( exp , exp  , cframe  , env  , globals );}
				/// <summary>
				/// Binds SVariable to a SegmentAtom spanning the whole argument list up to nil, so
				/// any argument count, including zero, produces a frame.
				/// </summary>
				public Flowable AddGoalSegmentBinding( Compound exp  , Compound iseg  , Frame cframe  , Environment env  , Globals globals ) { return cframe .addBinding( new Binding(KnownSymbols.SVariable, new SegmentAtom(exp, Compound.nil))) ;}
						
		/// <summary>
		/// A symbolic condition throws UnknownErrorException. FALSE triggers the RightType check,
		/// reduced through call index 2; any other value passes through. For example, LeftType
		/// heading a non-array term and RightType heading a DollarArray term goes FALSE, then TRUE,
		/// so the result is an or of the two checks.
		/// </summary>
		public Flowable ReduceIfFalse( Sexp arg  , Environment env  , Globals globals ) { if( arg.symbolicP() ) throw new UnknownErrorException("Condition not reducible to constant"); if( arg == Globals.FALSE ) return this.HasNegatedSolution ( env  , globals ).flatmap(new GenericInternalFunction(this, 2, new Object  [] { env , globals })) ; return arg ;}
				/// <summary>
				/// Same test as HasSolution, but on the head of RightType.
				/// </summary>
				public Flowable HasNegatedSolution( Environment env  , Globals globals ) { var exp_129 = env.lookupVariable( KnownSymbols.RightType ).getHead() ; var cframe_130 = PairFrame.nil ; var result = this.MatchNegatedGoal ( exp_129  , cframe_130 , env  , globals ); if( result != KStream.theEmptyStream ) return Globals.TRUE ; return Globals.FALSE ;}
				public Flowable MatchNegatedGoal( Sexp exp  , Frame cframe  , Environment env  , Globals globals ) { var temp_131 = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.DollarArray); if( temp_131 != null ) return this.MatchNegatedGoalSegment(((Compound)temp_131).cdr , cframe  , env  , globals) ; return KStream.theEmptyStream ;}
				public Flowable MatchNegatedGoalSegment( Compound exp  , Frame cframe  , Environment env  , Globals globals ) { return this.AddNegatedGoalSegmentBinding( exp , exp  , cframe  , env  , globals );}
				public Flowable AddNegatedGoalSegmentBinding( Compound exp  , Compound iseg  , Frame cframe  , Environment env  , Globals globals ) { return cframe .addBinding( new Binding(KnownSymbols.SVariable, new SegmentAtom(exp, Compound.nil))) ;}
						
		/// <summary>
		/// Last stage of the RunQuery condition chain: it still rejects symbolic values with an
		/// exception, and otherwise the value comes back unchanged.
		/// </summary>
		public Flowable ReduceConstantCondition( Sexp arg  , Environment env  , Globals globals ) { if( arg.symbolicP() ) throw new UnknownErrorException("Condition not reducible to constant" ) ; if( arg == Globals.FALSE ) return Globals.FALSE ; return arg ;}
		/// <summary>
		/// AddSupport is applied to SuppArrayssupport and forced first. The value returned is
		/// (PercentCall (PercentDot (PercentId GetSupportClassname()) OrderedMapAppendName)
		/// (PercentParam (ForceType DollarArray() LeftSide) (ForceType DollarArray() RightSide))).
		/// </summary>
		public Flowable BuildQueryResult( Environment env  , Globals globals ) { env.lookupVariable( KnownSymbols.AddSupport ).apply( env.lookupVariable( KnownSymbols.SuppArrayssupport ).crossCons( Compound.nil ) , null , globals).forceAllSolutions() ; return env.lookupVariable( KnownSymbols.PercentCall ).apply( env.lookupVariable( KnownSymbols.PercentDot ).apply( env.lookupVariable( KnownSymbols.PercentId ).apply( env.lookupVariable( KnownSymbols.GetSupportClassname ).apply( Compound.nil , null , globals).crossCons( Compound.nil) , null , globals).crossCons( ((Sexp)OperatorTokens.OrderedMapAppendName).crossCons( Compound.nil) ) , null , globals).crossCons( env.lookupVariable( KnownSymbols.PercentParam ).apply( env.lookupVariable( KnownSymbols.ForceType ).apply( env.lookupVariable( KnownSymbols.DollarArray ).apply( Compound.nil , null , globals).crossCons( env.lookupVariable( KnownSymbols.LeftSide ).crossCons( Compound.nil ) ) , null , globals).crossCons( env.lookupVariable( KnownSymbols.ForceType ).apply( env.lookupVariable( KnownSymbols.DollarArray ).apply( Compound.nil , null , globals).crossCons( env.lookupVariable( KnownSymbols.RightSide ).crossCons( Compound.nil ) ) , null , globals).crossCons( Compound.nil ) ) , null , globals).crossCons( Compound.nil ) ) , null , globals);}
		/// <summary>
		/// Applies TypeArithmeticExpQuestion to (LeftSide RightSide TRUE). Closure id 2 binds
		/// nothing, so LeftSide and RightSide must already be reachable from the captured
		/// environment.
		/// </summary>
		public Flowable CreateTrueFact( Environment env  , Globals globals ) { return env.lookupVariable( KnownSymbols.TypeArithmeticExpQuestion ).apply( env.lookupVariable( KnownSymbols.LeftSide ).crossCons( env.lookupVariable( KnownSymbols.RightSide ).crossCons( ((Sexp)Globals.TRUE ).crossCons( Compound.nil )) ) , null , globals);}
		
		/// <summary>
		/// Accepts exactly one argument that AMHelper.isType reports as a Scope, and binds Sco to
		/// it; any other shape or count gives the empty stream.
		/// </summary>
		public Flowable MatchTypeArgument( Compound exp  , Environment env  , Globals globals ) { Frame cframe = PairFrame.nil; if( exp == Compound.nil || exp.cdr != Compound.nil ) return KStream.theEmptyStream ; if( ! Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.Scope , exp.car , env , globals ) ) return KStream.theEmptyStream ; else cframe = cframe.addBinding( new Binding(KnownSymbols.Sco, exp.car)); return cframe ;}
		
		/// <summary>
		/// The order is required: Op1Type is TotypeStar of (LeftSide Sco), and TmpOp1Type reads it
		/// through ResolveEnvironment; Op2Type and TmpOp2Type follow the same pattern for
		/// RightSide. MyType is then set from HasMatchingRule, reduced through call index 1 and
		/// branched with 616/615, which chooses between ColonArray(ColonEmpty()) and ColonDouble().
		/// Each side is passed to UpdateOper with Sco, its operand and its type, plus a value
		/// branched on whether MyType equals ColonArray(ColonEmpty()). MyType is returned.
		/// </summary>
		public Flowable ProcessDeclaration( Environment env  , Globals globals ) { ((Sexp)env.defineVariable( KnownSymbols.Op1Type , env.lookupVariable( KnownSymbols.TotypeStar ).apply( env.lookupVariable( KnownSymbols.LeftSide ).crossCons( env.lookupVariable( KnownSymbols.Sco ).crossCons( Compound.nil ) ) , null , globals))).forceAllSolutions() ; ((Sexp)env.defineVariable( KnownSymbols.TmpOp1Type , this.ResolveEnvironment ( env  , globals ))).forceAllSolutions() ; ((Sexp)env.defineVariable( KnownSymbols.Op2Type , env.lookupVariable( KnownSymbols.TotypeStar ).apply( env.lookupVariable( KnownSymbols.RightSide ).crossCons( env.lookupVariable( KnownSymbols.Sco ).crossCons( Compound.nil ) ) , null , globals))).forceAllSolutions() ; ((Sexp)env.defineVariable( KnownSymbols.TmpOp2Type , this.ResolveSymbolFrame ( env  , globals ))).forceAllSolutions() ; env.setVariable( KnownSymbols.MyType , this.HasMatchingRule ( env  , globals ).flatmap(new GenericInternalFunction(this, 1, new Object  [] { env , globals })).flatmap(new ifinternalfunction( 616, 615, this , env  , globals ))).forceAllSolutions() ; env.lookupVariable( KnownSymbols.UpdateOper ).apply( env.lookupVariable( KnownSymbols.Sco ).crossCons( env.lookupVariable( KnownSymbols.LeftSide ).crossCons( env.lookupVariable( KnownSymbols.Op1Type ).crossCons( env.lookupVariable( KnownSymbols.EqualQuestion ).apply( env.lookupVariable( KnownSymbols.MyType ).crossCons( env.lookupVariable( KnownSymbols.ColonArray ).apply( env.lookupVariable( KnownSymbols.ColonEmpty ).apply( Compound.nil , null , globals).crossCons( Compound.nil ) , null , globals).crossCons( Compound.nil )) , null , globals).flatmap(new ifinternalfunction( 618, 617, this , env  , globals )).crossCons( Compound.nil ) ) ) ) , null , globals).forceAllSolutions() ; env.lookupVariable( KnownSymbols.UpdateOper ).apply( env.lookupVariable( KnownSymbols.Sco ).crossCons( env.lookupVariable( KnownSymbols.RightSide ).crossCons( env.lookupVariable( KnownSymbols.Op2Type ).crossCons( env.lookupVariable( KnownSymbols.EqualQuestion ).apply( env.lookupVariable( KnownSymbols.MyType ).crossCons( env.lookupVariable( KnownSymbols.ColonArray ).apply( env.lookupVariable( KnownSymbols.ColonEmpty ).apply( Compound.nil , null , globals).crossCons( Compound.nil ) , null , globals).crossCons( Compound.nil )) , null , globals).flatmap(new ifinternalfunction( 620, 619, this , env  , globals )).crossCons( Compound.nil ) ) ) ) , null , globals).forceAllSolutions() ; return env.lookupVariable( KnownSymbols.MyType ) ;}
				/// <summary>
				/// Applies the Deref form built by MUtils.the_sexecuting from Op1Type with no
				/// arguments and tests whether the head is a ColonArray functor term; the bindings
				/// are discarded.
				/// </summary>
				public Flowable HasMatchingRule( Environment env  , Globals globals ) { var exp_132 = MUtils.the_sexecuting( KnownSymbols.Deref , env.lookupVariable( KnownSymbols.Op1Type )).apply( Compound.nil , null , globals).getHead() ; var cframe_133 = PairFrame.nil ; var result = this.MatchRuleHead ( exp_132  , cframe_133 , env  , globals ); if( result != KStream.theEmptyStream ) return Globals.TRUE ; return Globals.FALSE ;}
				public Flowable MatchRuleHead( Sexp exp  , Frame cframe  , Environment env  , Globals globals ) { var temp_134 = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArray); if( temp_134 != null ) return this.MatchRuleTail(((Compound)temp_134).cdr , cframe  , env  , globals) ; return KStream.theEmptyStream ;}
				public Flowable MatchRuleTail( Compound exp  , Frame cframe  , Environment env  , Globals globals ) { return this.AddRuleBinding( exp , exp  , cframe  , env  , globals );}
				public Flowable AddRuleBinding( Compound exp  , Compound iseg  , Frame cframe  , Environment env  , Globals globals ) { return cframe .addBinding( new Binding(KnownSymbols.SVariable, new SegmentAtom(exp, Compound.nil))) ;}
						
		/// <summary>
		/// Same shape as ReduceIfFalse: symbolic throws, FALSE falls back to CheckNegatedRule on
		/// Op2Type through call index 0, and anything else passes through. MyType is therefore the
		/// array type when either operand type dereferences to a ColonArray term.
		/// </summary>
		public Flowable ReduceNegatedCondition( Sexp arg  , Environment env  , Globals globals ) { if( arg.symbolicP() ) throw new UnknownErrorException("Condition not reducible to constant" ) ; if( arg == Globals.FALSE ) return this.CheckNegatedRule ( env  , globals ).flatmap(new GenericInternalFunction(this, 0, new Object  [] { env , globals })) ; return arg ;}
				public Flowable CheckNegatedRule( Environment env  , Globals globals ) { var exp_135 = MUtils.the_sexecuting( KnownSymbols.Deref , env.lookupVariable( KnownSymbols.Op2Type )).apply( Compound.nil , null , globals).getHead() ; var cframe_136 = PairFrame.nil ; var result = this.MatchNegatedRuleHead ( exp_135  , cframe_136 , env  , globals ); if( result != KStream.theEmptyStream ) return Globals.TRUE ; return Globals.FALSE ;}
				public Flowable MatchNegatedRuleHead( Sexp exp  , Frame cframe  , Environment env  , Globals globals ) { var temp_137 = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArray); if( temp_137 != null ) return this.MatchNegatedRuleTail(((Compound)temp_137).cdr , cframe  , env  , globals) ; return KStream.theEmptyStream ;}
				public Flowable MatchNegatedRuleTail( Compound exp  , Frame cframe  , Environment env  , Globals globals ) { return this.AddNegatedRuleBinding( exp , exp  , cframe  , env  , globals );}
				public Flowable AddNegatedRuleBinding( Compound exp  , Compound iseg  , Frame cframe  , Environment env  , Globals globals ) { return cframe .addBinding( new Binding(KnownSymbols.SVariable, new SegmentAtom(exp, Compound.nil))) ;}
						
		/// <summary>
		/// Final reduction for the ProcessDeclaration chain; it behaves like
		/// ReduceConstantCondition.
		/// </summary>
		public Flowable ReduceFalseToConstant( Sexp arg  , Environment env  , Globals globals ) { if( arg.symbolicP() ) throw new UnknownErrorException("Condition not reducible to constant"); if( arg == Globals.FALSE ) return Globals.FALSE ; return arg ;}
		/// <summary>
		/// When Op2Type's head is a ColonArrow term with exactly two arguments, the second is
		/// returned; for (ColonArrow a b) that is b. Otherwise BindAlternate binds Z to the head
		/// itself, which is returned unchanged. The adjoined environment is local to this method;
		/// only the looked-up value escapes.
		/// </summary>
		public Flowable ResolveSymbolFrame( Environment env  , Globals globals ) { var exp_138 = env.lookupVariable( KnownSymbols.Op2Type ).getHead() ; var cframe_139 = PairFrame.nil ; var result = this.MatchFirstAlternative ( exp_138  , cframe_139 , env  , globals ); if( result != KStream.theEmptyStream ) { env = env.adjoin( (Frame)result.getHead() ); return env.lookupVariable( KnownSymbols.YVariable ); } result = this.BindAlternate ( exp_138  , PairFrame.nil  , env  , globals ); if( result != KStream.theEmptyStream ) { env = env.adjoin( (Frame)result.getHead() ); return env.lookupVariable( KnownSymbols.ZVariable ); } return Globals.FALSE ;}
				/// <summary>
				/// Fallback that always yields a frame binding Z to the whole expression.
				/// </summary>
				public Flowable BindAlternate( Sexp expr  , Frame cframe  , Environment env  , Globals globals ) { cframe = cframe.addBinding( new Binding(KnownSymbols.ZVariable, expr) ); return cframe ;}
				public Flowable MatchFirstAlternative( Sexp exp  , Frame cframe  , Environment env  , Globals globals ) { var temp_140 = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow); if( temp_140 != null ) return this.MatchAlternativePair(((Compound)temp_140).cdr , cframe  , env  , globals) ; return KStream.theEmptyStream ;}
				/// <summary>
				/// Requires exactly two arguments, binding X to the first and Y to the second; any
				/// other count gives the empty stream.
				/// </summary>
				public Flowable MatchAlternativePair( Compound exp  , Frame cframe  , Environment env  , Globals globals ) { if( exp.Length() == 2 ) { cframe = cframe.addBinding( new Binding(KnownSymbols.XVariable, exp.car )); exp = exp.cdr ; cframe = cframe.addBinding( new Binding(KnownSymbols.YVariable, exp.car )); exp = exp.cdr ; return cframe ; }return KStream.theEmptyStream ;}
		/// <summary>
		/// Same resolution as ResolveSymbolFrame, applied to Op1Type.
		/// </summary>
		public Flowable ResolveEnvironment( Environment env  , Globals globals ) { var exp_141 = env.lookupVariable( KnownSymbols.Op1Type ).getHead() ; var cframe_142 = PairFrame.nil ; var result = this.MatchPrimaryClause ( exp_141  , cframe_142 , env  , globals ); if( result != KStream.theEmptyStream ) { env = env.adjoin( (Frame)result.getHead() ); return env.lookupVariable( KnownSymbols.YVariable ); } result = this.BindFallback ( exp_141  , PairFrame.nil  , env  , globals ); if( result != KStream.theEmptyStream ) { env = env.adjoin( (Frame)result.getHead() ); return env.lookupVariable( KnownSymbols.ZVariable ); } return Globals.FALSE ;}
				public Flowable BindFallback( Sexp expr  , Frame cframe  , Environment env  , Globals globals ) { cframe = cframe.addBinding( new Binding(KnownSymbols.ZVariable, expr) ); return cframe ;}
				public Flowable MatchPrimaryClause( Sexp exp  , Frame cframe  , Environment env  , Globals globals ) { var temp_143 = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.ColonArrow); if( temp_143 != null ) return this.MatchPrimaryPair(((Compound)temp_143).cdr , cframe  , env  , globals) ; return KStream.theEmptyStream ;}
				public Flowable MatchPrimaryPair( Compound exp  , Frame cframe  , Environment env  , Globals globals ) { if( exp.Length() == 2 ) { cframe = cframe.addBinding( new Binding(KnownSymbols.XVariable, exp.car )); exp = exp.cdr ; cframe = cframe.addBinding( new Binding(KnownSymbols.YVariable, exp.car )); exp = exp.cdr ; return cframe ; }return KStream.theEmptyStream ;}
						
		/// <summary>
		/// Requires exactly four arguments and binds them in order to Sco, Oper, OpType and
		/// AddType; any other count gives the empty stream.
		/// </summary>
		public Flowable MatchFourArguments( Compound exp  , Environment env  , Globals globals ) { Frame cframe = PairFrame.nil; if( exp.Length() != 4 ) return KStream.theEmptyStream ; cframe = cframe.addBinding( new Binding(KnownSymbols.Sco, exp.car )); exp = exp.cdr ; cframe = cframe.addBinding( new Binding(KnownSymbols.Oper, exp.car )); exp = exp.cdr ; cframe = cframe.addBinding( new Binding(KnownSymbols.OpType, exp.car )); exp = exp.cdr ; cframe = cframe.addBinding( new Binding(KnownSymbols.AddType, exp.car )); exp = exp.cdr ; return cframe ;}
		
		/// <summary>
		/// The TRUE/FALSE result of CheckTypeBinding is branched with 612/611, which yield
		/// constants, and that value is branched again with 614/613, which yield TRUE or the Joint
		/// application from ifmethod.
		/// </summary>
		public Flowable ApplyDefinitionChecks( Environment env  , Globals globals ) { return (this.CheckTypeBinding ( env  , globals ).flatmap(new ifinternalfunction( 612, 611, this , env  , globals ))).flatmap(new ifinternalfunction( 614, 613, this , env  , globals ));}
				/// <summary>
				/// TRUE when the head of Oper satisfies isType TLiteral; the match starts from an
				/// empty frame.
				/// </summary>
				public Flowable CheckTypeBinding( Environment env  , Globals globals ) { var exp_144 = env.lookupVariable( KnownSymbols.Oper ).getHead() ; var cframe_145 = PairFrame.nil ; var result = this.MatchTypeExpression ( exp_144  , PairFrame.nil  , env  , globals ); if( result != KStream.theEmptyStream ) return Globals.TRUE ; return Globals.FALSE ;}
				/// <summary>
				/// Adds no bindings; it only filters on the TLiteral type test.
				/// </summary>
				public Flowable MatchTypeExpression( Sexp expr  , Frame cframe  , Environment env  , Globals globals ) { if( ! Zenletia.Kablok.Runtime.matcher.AMHelper.isType( KnownSymbols.TLiteral , expr , env , globals ) ) return KStream.theEmptyStream; return cframe ;}						
		/// <summary>
		/// Re-entry point for GenericInternalFunction: the index given there selects the case here,
		/// and the state array built there holds env then globals, the order these casts read.
		/// </summary>
		public override Flowable call(int label, Object [] state, Sexp arg) {
			Flowable retval = null;
			
			switch ( label ) {
		
				case 0:
					retval = this.ReduceFalseToConstant ( arg , (Environment)state[0], (Globals)state[1] ); break;
		
				case 1:
					retval = this.ReduceNegatedCondition ( arg , (Environment)state[0], (Globals)state[1] ); break;
		
				case 2:
					retval = this.ReduceConstantCondition ( arg , (Environment)state[0], (Globals)state[1] ); break;
		
				case 3:
					retval = this.ReduceIfFalse ( arg , (Environment)state[0], (Globals)state[1] ); break;
			}
	return retval;
		}
		
		/// <summary>
		/// Chooses the pattern/body pair in apply; it is set once by the constructor.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// globals is accepted but not stored; every method receives it again as a parameter.
		/// </summary>
		public RuleClosure11(int cid, Environment env, Globals globals ) : base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// An id outside 0–3 matches no case, leaves sc null, skips the fallback and returns null.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable retval = null; 
			Flowable sc = null;
			
			switch(this.closureid) {
				// A matched frame is taken with getHead and adjoined to the captured env, so the
				// body can look up the bound names.
				case 3: sc = this.MatchSingleSymbol( args, env, globals ); if ( sc != KStream.theEmptyStream ) retval = this.RunQuery( env.adjoin((Frame) sc.getHead()), globals ); 
				break;
				// Id 2 accepts only an empty argument list and uses PairFrame.nil as the empty
				// frame to adjoin.
				case 2: if ( args == Compound.nil ) { sc = PairFrame.nil; retval = this.CreateTrueFact( env.adjoin((Frame) sc.getHead()), globals );  } else sc = KStream.theEmptyStream;
				break;
				// Id 1 returns the value of MyType computed by ProcessDeclaration.
				case 1: sc = this.MatchTypeArgument( args, env, globals ); if ( sc != KStream.theEmptyStream ) retval = this.ProcessDeclaration( env.adjoin((Frame) sc.getHead()), globals ); 
				break;
				// Id 0 accepts the four-argument form and runs the definition checks.
				case 0: sc = this.MatchFourArguments( args, env, globals ); if ( sc != KStream.theEmptyStream ) retval = this.ApplyDefinitionChecks( env.adjoin((Frame) sc.getHead()), globals ); 
				break;
			}
			
			// Reached when the matcher rejected the arguments. If exp is CallXOperator, the result
			// is an empty stream; any other symbol is returned as the result itself; anything else
			// raises OutOfTheLanguageException.
			if ( sc == KStream.theEmptyStream ) {
				if ( exp == KnownSymbols.CallXOperator ) retval = KStream.theEmptyStream;
				else if ( exp is SymbolAtom ) retval = exp;
				else throw new OutOfTheLanguageException( exp );
			}
							
			// retval is null only for an unknown closure id or when ifmethod or call received an
			// unlisted label.
			return retval;
		}
	}
}
