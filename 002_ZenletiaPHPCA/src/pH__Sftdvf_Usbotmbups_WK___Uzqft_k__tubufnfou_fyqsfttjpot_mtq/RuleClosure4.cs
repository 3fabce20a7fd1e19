/*
 * Implements four rule closures, picked by an id. apply first binds the argument list into a frame
 * with a binder that fits the expected shape. It then runs the matching body in the closure
 * environment extended with that frame. Bodies pass results through environment variables such as
 * LeftTypeDashedSymbol, Op1TypeSymbol and MyTypeSymbol, so each definition must come before
 * anything that reads it. Conditional steps are chained with flatmap over ifinternalfunction
 * objects, which call back into ifmethod with numeric labels. Pattern helpers return a Frame on
 * success or KStream.theEmptyStream on failure, and callers test for that value by reference.
 */
#pragma warning disable 109
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
    using System;
    
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;

    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    using Zenletia.Kablok.Runtime.matcher;

    [System.Serializable] public class RuleClosure4 : ClosureAtom
    {
      /// <summary>
      /// Holds the branch bodies that ifinternalfunction callbacks reach by label. Labels are
      /// passed in pairs: 945/946 and 947/948 from ResolveHeadPatterns, and 941/942 and 943/944
      /// from ResolveAlternatives. A label not listed leaves the result null.
      /// </summary>
      public override Flowable ifmethod(int label, Environment env, Globals globals)
      {
          Flowable __result = null;
          switch (label)
          {
               
				// Each argument list is built with crossCons onto Compound.nil. For LeftSide a and
				// RightSide b, the call shape is ArrowToken(AssignOperator(a, Multiply(a, b))).
				case 947: __result = env.lookupVariable(SymbolCatalog.ArrowTokenSymbol). apply(env.lookupVariable(SymbolCatalog.AssignOperatorSymbol). apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol). crossCons(env.lookupVariable(SymbolCatalog.MultiplyOperatorSymbol). apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol). crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol). crossCons(Compound.nil)), null, globals). crossCons(Compound.nil)), null, globals). 
 crossCons(Compound.nil), null, globals);
					break;
				// The other branch of the 947/948 pair applies PercentMultiplyAssign to two
				// arguments: ArrowToken(LeftSide) and ForceType(LeftTypeDashed, RightSide). It
				// relies on LeftTypeDashed, which ResolveHeadPatterns defined earlier.
				case 948: __result = env.lookupVariable(SymbolCatalog.PercentMultiplyAssignSymbol). apply(env.lookupVariable(SymbolCatalog.ArrowTokenSymbol). apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol). crossCons(Compound.nil), null, globals). crossCons(env.lookupVariable(SymbolCatalog.ForceTypeSymbol). apply(env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol). crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol). crossCons(Compound.nil)), null, globals). 
 crossCons(Compound.nil)), null, globals);
					break;
				case 945: __result = Globals.FALSE;
					break;
				// This is one branch of the 945/946 pair. It runs the numeric-type test on the
				// right operand's type, so the pair yields either FALSE or the outcome of that
				// second test.
				case 946: __result = (ResolveTailPatterns(env, globals));
					break;
				case 943:
					__result = Globals.TRUE;
					break;
				// Joins the value of OpType with AddType through the executing form the helper
				// builds for JointSymbol.
				case 944: __result = MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol)). apply(env.lookupVariable(SymbolCatalog.AddTypeSymbol). crossCons(Compound.nil), null, globals);
					break;
				case 941:
					__result = Globals.TRUE;
					break;
				case 942: __result = Globals.FALSE;
					break;
          }
          return __result;
      }
      
					/// <summary>
					/// Binder for closure id 3. It succeeds only for a list of exactly one element,
					/// which it binds to TlSymbol. For example, args (x) give the frame {Tl: x},
					/// while an empty list or (x y) gives the empty-stream value.
					/// </summary>
					public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
					{
						Frame cframe = PairFrame.nil; 
						if (exp != Compound.nil && exp.cdr == Compound.nil) 
						{
							cframe = cframe.addBinding(new Binding(SymbolCatalog.TlSymbol, exp.car));
							return cframe;
						}				
						else 
							return KStream.theEmptyStream;
					} 

				
				/// <summary>
				/// Body of closure id 3. Both operand types are defined first, because
				/// CheckHeadMatches, ResolveTailPatterns and label 948 read them.
				/// </summary>
				public Flowable ResolveHeadPatterns(Environment env, Globals globals)
				{ 
					env.defineVariable(SymbolCatalog.LeftTypeDashedSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol). apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol). crossCons(Compound.nil), null, globals)). forceAllSolutions();
						env.defineVariable(SymbolCatalog.RightTypeSymbol, env.lookupVariable(SymbolCatalog.GetTypeSymbol). apply(env.lookupVariable(SymbolCatalog.RightSideSymbol). crossCons(Compound.nil), null, globals)). forceAllSolutions();
						// The first flatmap turns the left-type check into a value through labels
						// 946/945. The second flatmap then chooses between labels 948 and 947
						// based on that value.
						return (CheckHeadMatches(env, globals). flatmap(new ifinternalfunction(946, 945, this, env, globals))). flatmap(new ifinternalfunction(948, 947, this, env, globals));
				}
				
					/// <summary>
					/// Takes the first solution of the left type and returns TRUE when it passes
					/// the VjNumericTypeSymbol test, FALSE otherwise. The matched frame itself is
					/// discarded.
					/// </summary>
					public Flowable CheckHeadMatches(Environment env, Globals globals)
				{ 
					Sexp expr = env.lookupVariable(SymbolCatalog.LeftTypeDashedSymbol).getHead(); 
					Flowable __tmp8129;
					Frame cframe = PairFrame.nil; 
					
					if ((__tmp8129 = MatchTypedExpr(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
					return Globals.TRUE; 
					else
					{cframe = PairFrame.nil; 
					return Globals.FALSE;} 
				} 
			 
					/// <summary>
					/// A pure type test: on success it returns the incoming frame unchanged, adding
					/// no bindings.
					/// </summary>
					public Flowable MatchTypedExpr(Sexp expr, Frame cframe, Environment env, Globals globals)
					{if (!AMHelper.isType(SymbolCatalog.VjNumericTypeSymbol, expr, env, globals)) return KStream.theEmptyStream; else return cframe;} 
				
				 
				/// <summary>
				/// Runs the same test as CheckHeadMatches, but on the first solution of RightType.
				/// </summary>
				public Flowable ResolveTailPatterns(Environment env, Globals globals)
				{ 
					Sexp expr = env.lookupVariable(SymbolCatalog.RightTypeSymbol).getHead(); 
					Flowable __tmp8130;Frame cframe = PairFrame.nil; 
					
					if ((__tmp8130 = MatchTypedTail(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
					return Globals.TRUE; 
					else
					{cframe = PairFrame.nil; 
					return Globals.FALSE;} 
				} 
			 
					public Flowable MatchTypedTail(Sexp expr, Frame cframe, Environment env, Globals globals)
					{if (!AMHelper.isType(SymbolCatalog.VjNumericTypeSymbol, expr, env, globals)) return KStream.theEmptyStream; else return cframe;} 
				
				
				/// <summary>
				/// Body of closure id 2. It runs the GetExpTypeSymbol form on LeftSide with an
				/// empty argument list.
				/// </summary>
				public Flowable ExecuteEmptyRule(Environment env, Globals globals){ return MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol, env.lookupVariable(SymbolCatalog.LeftSideSymbol)). apply(Compound.nil, null, globals);}
				/// <summary>
				/// Binder for closure id 1. It needs exactly one argument that passes the
				/// ScopeSymbol type test, and binds it as Sco. A non-scope single argument fails,
				/// as does any other arity.
				/// </summary>
				public Flowable BindTypedOperand(Compound exp, Environment env, Globals globals)
					{
						Frame cframe = PairFrame.nil; 
						if (exp != Compound.nil && exp.cdr == Compound.nil) 
						{
							if (AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car)); else return KStream.theEmptyStream;
							return cframe;
						}				
						else 
							return KStream.theEmptyStream;
					} 

				
				/// <summary>
				/// Body of closure id 1. Op1Type must be defined before ResolveBodyHead reads it,
				/// and Op2Type before BindRuleHead reads it. MyType is assigned with setVariable
				/// rather than defined, so it must already exist in an enclosing frame.
				/// </summary>
				public Flowable ExpandTypedRule(Environment env, Globals globals)
					{
						// Every statement here ends with forceAllSolutions, so each stream is
						// evaluated before the next statement uses its effects.
						env.defineVariable(SymbolCatalog.Op1TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol). apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol). crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol). crossCons(Compound.nil)), null, globals)). forceAllSolutions();
						// Receives the second operand of Op1Type when that type is an arrow form,
						// and the whole type otherwise.
						env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, ResolveBodyHead(env, globals)). forceAllSolutions();
						env.defineVariable(SymbolCatalog.Op2TypeSymbol, env.lookupVariable(SymbolCatalog.ToTypeStarSymbol). apply(env.lookupVariable(SymbolCatalog.RightSideSymbol). crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol). crossCons(Compound.nil)), null, globals)). forceAllSolutions();
						env.defineVariable(SymbolCatalog.TmpOp2TypeSymbol, BindRuleHead(env, globals)). forceAllSolutions();
						env.setVariable(SymbolCatalog.MyTypeSymbol, env.lookupVariable(SymbolCatalog.DoubleKeywordSymbol). apply(Compound.nil, null, globals)). forceAllSolutions();
						// Joins Op1Type with the dereferenced value of MyType. This must happen
						// before MyType is looked up as the return value.
						MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.Op1TypeSymbol)). apply(MUtils.the_sexecuting(SymbolCatalog.DerefSymbol, env.lookupVariable(SymbolCatalog.MyTypeSymbol)). apply(Compound.nil, null, globals). crossCons(Compound.nil), null, globals). forceAllSolutions();
						// Records LeftSide with Op1Type in the Sco scope, passing the
						// IntegerKeyword value as the fourth argument. The next line does the same
						// for RightSide with Op2Type.
						env.lookupVariable(SymbolCatalog.UpdateOperSymbol). apply(env.lookupVariable(SymbolCatalog.ScoSymbol). crossCons(env.lookupVariable(SymbolCatalog.LeftSideSymbol). crossCons(env.lookupVariable(SymbolCatalog.Op1TypeSymbol). crossCons(env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol). apply(Compound.nil, null, globals). crossCons(Compound.nil)))), null, globals). forceAllSolutions();
						env.lookupVariable(SymbolCatalog.UpdateOperSymbol). apply(env.lookupVariable(SymbolCatalog.ScoSymbol). crossCons(env.lookupVariable(SymbolCatalog.RightSideSymbol). crossCons(env.lookupVariable(SymbolCatalog.Op2TypeSymbol). crossCons(env.lookupVariable(SymbolCatalog.IntegerKeywordSymbol). apply(Compound.nil, null, globals). crossCons(Compound.nil)))), null, globals). forceAllSolutions();
						return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
					}
					
						/// <summary>
						/// Tries two patterns, in order, on the first solution of Op2Type. An arrow
						/// form with operands a and b returns b through Y. Anything else is
						/// captured whole as Z and returned, so a plain type t gives t.
						/// </summary>
						public Flowable BindRuleHead(Environment env, Globals globals)
						{Sexp expr = env.lookupVariable(SymbolCatalog.Op2TypeSymbol).getHead(); 
							Flowable __tmp8131;
							
							Frame cframe = PairFrame.nil; 
							if ((__tmp8131 = CheckFunctorHead(expr, cframe, env, globals)) != KStream.theEmptyStream)
							{
								// Reassigning the parameter affects lookups in this method only;
								// the caller's environment is not extended.
								env = env.adjoin((Frame) __tmp8131.getHead());
								return env.lookupVariable(SymbolCatalog.YSymbol); 
							}
							else if ((__tmp8131 = CaptureExpression(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
							{
								env = env.adjoin((Frame) __tmp8131.getHead());
								return env.lookupVariable(SymbolCatalog.ZSymbol);
							}
							else
								return Globals.FALSE;
						}
					
						/// <summary>
						/// A catch-all pattern: it always binds Z to the expression, so it matches
						/// any input.
						/// </summary>
						public Flowable CaptureExpression(Sexp expr, Frame cframe, Environment env, Globals globals)
						{{cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr)); return cframe;}}
						
						/// <summary>
						/// The helper result is null when exp is not an ArrowOperatorSymbol functor
						/// form. Otherwise its cdr, the operand list, goes to BindTwoOperands.
						/// </summary>
						public Flowable CheckFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
						{Sexp __tmp1;__tmp1 = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrowOperatorSymbol); if (__tmp1 != null) return BindTwoOperands(((Compound) __tmp1).cdr, cframe, env, globals); else return KStream.theEmptyStream;}
					 
						/// <summary>
						/// Needs exactly two operands, binding the first to X and the second to Y.
						/// One operand or three both fail.
						/// </summary>
						public Flowable BindTwoOperands(Compound exp, Frame cframe, Environment env, Globals globals)
						{if (exp.Length() == 2) {cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car)); exp = exp.cdr; return cframe;} else return KStream.theEmptyStream;} 
						/// <summary>
						/// Uses the same two-pattern resolution as BindRuleHead, applied here to
						/// Op1Type.
						/// </summary>
						public Flowable ResolveBodyHead(Environment env, Globals globals)
						{Sexp expr = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead(); 
							Flowable __tmp8132;
							
							Frame cframe = PairFrame.nil; 
							if ((__tmp8132 = CheckBodyFunctor(expr, cframe, env, globals)) != KStream.theEmptyStream)
							{
								env = env.adjoin((Frame) __tmp8132.getHead());
								return env.lookupVariable(SymbolCatalog.YSymbol); 
							}
							else if ((__tmp8132 = CaptureBody(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
							{
								env = env.adjoin((Frame) __tmp8132.getHead());
								return env.lookupVariable(SymbolCatalog.ZSymbol);
							}
							else
								return Globals.FALSE;
						}
					
						public Flowable CaptureBody(Sexp expr, Frame cframe, Environment env, Globals globals)
						{{cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr)); return cframe;}}
						
						public Flowable CheckBodyFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
						{Sexp __tmp1;__tmp1 = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrowOperatorSymbol); if (__tmp1 != null) return BindBodyPair(((Compound) __tmp1).cdr, cframe, env, globals); else return KStream.theEmptyStream;}
					 
						public Flowable BindBodyPair(Compound exp, Frame cframe, Environment env, Globals globals)
						{if (exp.Length() == 2) {cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car)); exp = exp.cdr; return cframe;} else return KStream.theEmptyStream;} 
				
				
						/// <summary>
						/// Binder for closure id 0. It needs exactly four arguments and binds them
						/// in order. For example, (s o t a) gives Sco=s, Oper=o, OpType=t and
						/// AddType=a.
						/// </summary>
						public Flowable BindFourArgs(Compound exp, Environment env, Globals globals)
						{
							Frame cframe = PairFrame.nil; 
							if (exp.Length() == 4)
							{cframe = cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(SymbolCatalog.OperSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(SymbolCatalog.OpTypeSymbol, exp.car)); exp = exp.cdr; cframe = cframe.addBinding(new Binding(SymbolCatalog.AddTypeSymbol, exp.car)); exp = exp.cdr; return cframe;} 
							else return KStream.theEmptyStream;
						}			
						/// <summary>
						/// Body of closure id 0. It chains the literal check on Oper through labels
						/// 942/941, which give FALSE or TRUE. It then chains that value through
						/// 944/943, which give the OpType–AddType joint or TRUE.
						/// </summary>
						public Flowable ResolveAlternatives(Environment env, Globals globals){return (CheckFirstAlternative(env, globals). flatmap(new ifinternalfunction(942, 941, this, env, globals))). flatmap(new ifinternalfunction(944, 943, this, env, globals));}
						
						/// <summary>
						/// Returns TRUE when the first solution of Oper passes the TLiteralSymbol
						/// type test, FALSE otherwise.
						/// </summary>
						public Flowable CheckFirstAlternative(Environment env, Globals globals)
						{Sexp expr = env.lookupVariable(SymbolCatalog.OperSymbol).getHead(); 
							Flowable __tmp8133;
							Frame cframe = PairFrame.nil; 
							if ((__tmp8133 = MatchAlternativeType(expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream)
							return Globals.TRUE; 
							else
							{cframe = PairFrame.nil; 
								return Globals.FALSE;} 
						}
					 
						public Flowable MatchAlternativeType(Sexp expr, Frame cframe, Environment env, Globals globals)
						{if (!AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env, globals)) return KStream.theEmptyStream; else return cframe;} 
				

        
    /// <summary>
    /// closureid chooses which of the four bodies apply runs. The environment goes to the base
    /// class; apply extends it with each binding frame. The globals argument is not stored.
    /// </summary>
    private int closureid = 0;     public RuleClosure4(int cid, Environment env, Globals globals) : base(env) {this.closureid = cid;}
    /// <summary>
    /// exp is the calling expression. It is used only when the arguments do not fit the chosen
    /// binder.
    /// </summary>
    public override Flowable apply (Compound args, Flowable exp, Globals globals)    {        Flowable __result = null; Flowable __resultIf = null;
             switch (closureid)
             {
               
					case 3:
						__resultIf = BindSingleOperand(args, env, globals);
						if (__resultIf != KStream.theEmptyStream) __result = ResolveHeadPatterns(env.adjoin((Frame) __resultIf.getHead()), globals);
						break;

					case 2:
						// Closure 2 accepts only an empty argument list; any argument makes
						// binding fail.
						if (args == Compound.nil) {__resultIf = PairFrame.nil; __result = ExecuteEmptyRule(env.adjoin((Frame) __resultIf.getHead()), globals);} else __resultIf = KStream.theEmptyStream;
						break;

					case 1:
						__resultIf = BindTypedOperand(args, env, globals);
						if (__resultIf != KStream.theEmptyStream) __result = ExpandTypedRule(env.adjoin((Frame) __resultIf.getHead()), globals);
						break;

					case 0:
						__resultIf = BindFourArgs(args, env, globals);
						if (__resultIf != KStream.theEmptyStream) __result = ResolveAlternatives(env.adjoin((Frame) __resultIf.getHead()), globals);
						break;
             }
         // Handles a failed binding. If exp is CallXOperatorSymbol, the result is the empty
         // stream; any other SymbolAtom is returned as is; any other expression raises
         // OutOfTheLanguageException. An id outside 0 to 3 matches no case, so both locals stay
         // null and apply returns null.
         if (__resultIf == KStream.theEmptyStream) if (exp == SymbolCatalog.CallXOperatorSymbol) __result = KStream.theEmptyStream; else if (exp is SymbolAtom) __result = exp; else throw new OutOfTheLanguageException(exp); 
         return __result;
     }
   }
}
