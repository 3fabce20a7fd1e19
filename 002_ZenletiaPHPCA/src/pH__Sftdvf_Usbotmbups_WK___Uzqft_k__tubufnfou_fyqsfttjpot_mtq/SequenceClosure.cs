/*
 * Implements four closures in one class, with closureid choosing the body apply runs;
 * ObjectTypeConstructor uses 0 for UpdateOper, 1 for ToType, 2 for CalcType and 3 for Trans. Each
 * body binds its arguments in a fresh frame, adjoins that frame to the captured environment, then
 * works on variables shared with the other closures, such as ExpressionSymbol and MyTypeSymbol.
 * Conditional steps are chained with flatmap through ifinternalfunction, which calls back into
 * ifmethod with a numeric label. When a body yields the empty stream, apply decides between an
 * empty result, returning exp, or an exception.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	
	[Serializable]
	public class SequenceClosure: ClosureAtom
	{
		
		#region Methods
		/// <summary>
		/// Called back by the ifinternalfunction objects built in EvaluateIterated. Labels 993 and
		/// 995 give TRUE, 994 gives FALSE and 996 runs the joint step; any other label returns
		/// null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable flow = null;
			switch(label)
			{
				case 995:
				flow = Globals.TRUE;
				break;
				case 996:
				// Builds the joint operation from JointSymbol and the bound OpType value, then
				// applies it to a one-item list holding AddType.
				flow = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolCatalog.JointSymbol, env.lookupVariable(SymbolCatalog.OpTypeSymbol))
					.apply(env.lookupVariable(SymbolCatalog.AddTypeSymbol)
						.crossCons(Compound.nil),null,globals);
				break;
				case 993:
				flow = Globals.TRUE;
				break;
				case 994:
				flow = Globals.FALSE;
				break;
			}
		   return flow;
		}
		/// <summary>
		/// Matches exactly one argument and binds it to TlSymbol. Any other count yields the empty
		/// stream, which apply treats as no match.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{       Frame cframe = PairFrame.nil;
			if (exp != Compound.nil 
				&& exp.cdr == Compound.nil)
			{		cframe=cframe.addBinding(new Binding(SymbolCatalog.TlSymbol, exp.car));
				return cframe;
			}else  return KStream.theEmptyStream;
		}
		/// <summary>
		/// Applies the IncDecOp value to a one-item list holding the Self value and returns that
		/// result unforced.
		/// </summary>
		public Flowable RunLoopBody(Environment env, Globals globals)
		{       
			return env.lookupVariable(SymbolCatalog.IncDecOpSymbol)
				.apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil),null,globals);
			
		}
		/// <summary>
		/// Obtains the GetExpType operation for the current Expression value and applies it with no
		/// arguments. In ObjectTypeConstructor, GetExpType is StateClosure2 case 0, which keeps the
		/// type in TypeSymbol.
		/// </summary>
		public Flowable EvaluateTest(Environment env, Globals globals)
		{       
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolCatalog.GetExpTypeSymbol,
				env.lookupVariable(SymbolCatalog.ExpressionSymbol))
				.apply(Compound.nil,null,globals);
		}
		/// <summary>
		/// Accepts exactly one argument, and only if AMHelper.isType classes it as a Scope; it is
		/// then bound to ScoSymbol. Otherwise the empty stream signals no match.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
		{       Frame cframe = PairFrame.nil;
			if (exp != Compound.nil 
				&& exp.cdr == Compound.nil)
			{		if( (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolCatalog.ScopeSymbol, exp.car, env , globals)))
			{
				cframe=cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car));
				return cframe;}else
				return KStream.theEmptyStream;
			}else  return KStream.theEmptyStream;
		}
		/// <summary>
		/// The steps run in a fixed order. Op1Type gets ToType* of Expression and Sco, and
		/// TmpOp1Type gets the form resolved from Op1Type. MyType is then overwritten with
		/// TmpOp1Type. UpdateOper is called with Sco, Op1Type and TmpOp1Type before MyType is read
		/// back and returned. Each define and set is forced so the later lookups see the new
		/// values.
		/// </summary>
		public Flowable DefineResult(Environment env, Globals globals)
		{       
			((Sexp)env.defineVariable(SymbolCatalog.Op1TypeSymbol, 
				env.lookupVariable(SymbolCatalog.ToTypeStarSymbol)
				.apply(env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(Compound.nil)),null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.TmpOp1TypeSymbol, 
				ResolveForm(env,globals))).forceAllSolutions();
			env.setVariable(SymbolCatalog.MyTypeSymbol, 
				env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol)).forceAllSolutions();
			
			
			Compound.nil.forceAllSolutions();
			env.lookupVariable(SymbolCatalog.UpdateOperSymbol)
				.apply(env.lookupVariable(SymbolCatalog.ScoSymbol).crossCons(env.lookupVariable(SymbolCatalog.Op1TypeSymbol).crossCons(env.lookupVariable(SymbolCatalog.TmpOp1TypeSymbol).crossCons(Compound.nil))),null,globals).forceAllSolutions();
			return env.lookupVariable(SymbolCatalog.MyTypeSymbol);
		}
		/// <summary>
		/// Resolves the head of Op1Type. For example, a head that passes the functor check against
		/// ArrowOperatorSymbol with operands a and b resolves to b through the Y binding. A head
		/// that fails the check resolves to itself through the Z binding.
		/// </summary>
		public Flowable ResolveForm(Environment env, Globals globals)
		{       Sexp kar = env.lookupVariable(SymbolCatalog.Op1TypeSymbol).getHead();
			Flowable flow = null;
			Frame cframe = PairFrame.nil;
			if((flow = MatchFunctor(kar, cframe, env, globals))!=KStream.theEmptyStream)
			{   env = env.adjoin((Frame) flow.getHead());
				return env.lookupVariable(SymbolCatalog.YSymbol);
			}
			if((flow = AppendFrame(kar, PairFrame.nil, env, globals))!=KStream.theEmptyStream)
			{   env = env.adjoin( (Frame)flow.getHead());
				return env.lookupVariable(SymbolCatalog.ZSymbol);
			} else return Globals.FALSE;
		}
		public Flowable AppendFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
		{       cframe = cframe.addBinding(new Binding(SymbolCatalog.ZSymbol, expr));
			return cframe;
		}
		/// <summary>
		/// WfeHelper.wfeFunctorCheckExpression returns null when the check fails; otherwise the
		/// operands after the functor go to BindTwoArguments.
		/// </summary>
		public Flowable MatchFunctor(Sexp kar, Frame cframe, Environment env, Globals globals)
		{       if((kar=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(kar, (Sexp)SymbolCatalog.ArrowOperatorSymbol))!=null)
			return BindTwoArguments(((Compound)kar).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly two items and binds the first to X and the second to Y. A list of one
		/// or three items gives the empty stream.
		/// </summary>
		public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{       if((exp.Length()==2) )
			{
				
				cframe=cframe.addBinding(new Binding(SymbolCatalog.XSymbol, exp.car));
				exp = exp.cdr;
				cframe=cframe.addBinding(new Binding(SymbolCatalog.YSymbol, exp.car));
				return cframe;
				
			}
		   return KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the three arguments in order to Sco, OpType and AddType; any other length yields
		/// the empty stream.
		/// </summary>
		public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals)
		{       Frame cframe = PairFrame.nil;
			if((exp.Length()==3) )
			{
				cframe=cframe.addBinding(new Binding(SymbolCatalog.ScoSymbol, exp.car));
				exp = exp.cdr;
				
				cframe=cframe.addBinding(new Binding(SymbolCatalog.OpTypeSymbol, exp.car));
				exp = exp.cdr;
				cframe=cframe.addBinding(new Binding(SymbolCatalog.AddTypeSymbol, exp.car));
				
				return cframe;
				
			}
		   return KStream.theEmptyStream;
		}
		public Flowable EvaluateIterated(Environment env, Globals globals)
		{
			// CheckPredicate gives TRUE or FALSE. Each flatmap passes that value to an
			// ifinternalfunction, which calls ifmethod with one label of its pair: 994 or 993 in
			// the first step, 996 or 995 in the second. The joint call happens only under label
			// 996.
			return CheckPredicate(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(994, 993, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(996, 995, this, env, globals));
		}
		public Flowable CheckPredicate(Environment env, Globals globals)
		{       Sexp kar = env.lookupVariable(SymbolCatalog.ExpressionSymbol).getHead();
			Flowable flow = null;
			if((flow = TestType(kar, PairFrame.nil, env, globals))!=KStream.theEmptyStream)
				return Globals.TRUE;
		   else{
			   return Globals.FALSE; }
		}
		public Flowable TestType(Sexp expr, Frame cframe, Environment env, Globals globals)
		{       if(!(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(SymbolCatalog.TLiteralSymbol, expr, env , globals)))
			return KStream.theEmptyStream;
		return cframe;
		}
		
		#endregion
		#region Constructor
		/// <summary>
		/// Selects which of the four bodies apply runs and is set once by the constructor.
		/// </summary>
		private int closureid = 0;
		public SequenceClosure(int cid, Environment env, Globals globals)
			: base(env)
		{
           closureid = cid;
		}
		#endregion
		#region Apply Method
		/// <summary>
		/// An id outside 0 to 3 leaves flow null, and null is returned without reaching the
		/// fallback below.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flow = null;
			Flowable seFrame = null;
			switch(closureid)
			{
				case 3:
				#region case 3 :  
				flow = BindSingleArgument(args, env, globals);
				if(flow!=KStream.theEmptyStream)
					flow = RunLoopBody(env.adjoin((Frame) flow.getHead()), globals);
				break;
				#endregion
				case 2:
				#region case 2 :  
				// Case 2 takes no arguments, so an empty frame is adjoined; any non-empty argument
				// list gives the empty stream.
				if(args==Compound.nil)
				{
					seFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					flow = EvaluateTest(env.adjoin((Frame) seFrame.getHead()), globals);
					
				}
				else
					flow = KStream.theEmptyStream;
				break;
				#endregion
				case 1:
				#region case 1 :  
				flow = BindTypedArgument(args, env, globals);
				if(flow!=KStream.theEmptyStream)
					flow = DefineResult(env.adjoin((Frame) flow.getHead()), globals);
				break;
				#endregion
				case 0:
				#region case 0 :  
				flow = BindThreeArguments(args, env, globals);
				if(flow!=KStream.theEmptyStream)
					flow = EvaluateIterated(env.adjoin((Frame) flow.getHead()), globals);
				break;
				#endregion
			}
			// An empty result means wrong arguments or a failed match. CallXOperatorSymbol keeps
			// it empty, any other symbol is returned in its place, and anything else throws. That
			// includes null, which ObjectTypeConstructor passes as exp.
			if(flow==KStream.theEmptyStream)
			{
				if(exp==SymbolCatalog.CallXOperatorSymbol)
					flow = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					flow = exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			return flow;
		}
		#endregion
	}
}
