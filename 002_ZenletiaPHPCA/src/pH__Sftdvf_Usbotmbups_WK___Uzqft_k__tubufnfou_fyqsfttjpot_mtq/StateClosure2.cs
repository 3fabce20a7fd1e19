/*
 * Groups four closures that read and write per-object state, with closureid choosing the body
 * apply runs; ObjectTypeConstructor uses them as GetExpType (0), MySelf (1), Clone (2) and
 * ToString (3). Ids 1 and 2 store and return the TSelfSymbol value. Id 0 returns TypeSymbol, or
 * fills it through CalcType when the null-predicate branch selects that. Id 3 builds a string from
 * the Expression value. Argument mismatches fall back exactly as in SequenceClosure.apply.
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
	public class StateClosure2: ClosureAtom
	{
		
		#region Methods
		/// <summary>
		/// Labels come from the ifinternalfunction built in ApplyAndFlatten. Label 991 returns the
		/// stored Type, and 992 stores CalcType's result into Type and returns what setVariable
		/// yields; other labels return null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable flow = null;
			switch(label)
			{
				case 991:
				flow = env.lookupVariable(SymbolCatalog.TypeSymbol);
				break;
				case 992:
				flow = env.setVariable(SymbolCatalog.TypeSymbol, 
					env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil,null,globals));
				break;
			}
		   return flow;
		}
		public Flowable BuildCallArguments(Environment env, Globals globals)
		{       
			// Passes StringAppend a three-item list in this order: AddSeparator, ToString* of the
			// Expression value, then SpaceSeparator.
			return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(((Sexp)PhpLiterals.AddSeparator).crossCons(env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.ExpressionSymbol).crossCons(Compound.nil),null,globals).crossCons(((Sexp)PhpLiterals.SpaceSeparator).crossCons(Compound.nil))),null,globals);
			
		}
		public Flowable GetVariableValue(Environment env, Globals globals)
		{       
			return env.lookupVariable(SymbolCatalog.TSelfSymbol);
		}
		/// <summary>
		/// Exactly one argument is bound to MeSymbol; other counts yield the empty stream.
		/// </summary>
		public Flowable BindOneArgument(Compound exp, Environment env, Globals globals)
		{       Frame cframe = PairFrame.nil;
			if (exp != Compound.nil 
				&& exp.cdr == Compound.nil)
			{		cframe=cframe.addBinding(new Binding(SymbolCatalog.MeSymbol, exp.car));
				return cframe;
			}else  return KStream.theEmptyStream;
		}
		public Flowable AssignArgument(Environment env, Globals globals)
		{       
			// Overwrites TSelf, which Clone (case 2) then returns. ObjectTypeConstructor calls
			// this once, with the Self value, during setup.
			return env.setVariable(SymbolCatalog.TSelfSymbol, env.lookupVariable(SymbolCatalog.MeSymbol));
		}
		public Flowable ApplyAndFlatten(Environment env, Globals globals)
		{       
			// NullPredicate's verdict on the current Type picks label 992 or 991. Because Type
			// starts as nil in ObjectTypeConstructor, a computed value can be stored there and
			// returned by later calls.
			return env.lookupVariable(SymbolCatalog.NullPredicateSymbol)
				.apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(992, 991, this, env, globals));
		}
		
		#endregion
		#region Constructor
		/// <summary>
		/// Chooses the body apply runs and is fixed at construction.
		/// </summary>
		private int closureid = 0;
		public StateClosure2(int cid, Environment env, Globals globals)
			: base(env)
		{
           closureid = cid;
		}
		#endregion
		#region Apply Method
		/// <summary>
		/// Cases 0, 2 and 3 accept only an empty argument list; case 1 needs exactly one argument.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable flow = null;
			Flowable seFrame = null;
			switch(closureid)
			{
				case 3:
				#region case 3 :  
				if(args==Compound.nil)
				{
					seFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					flow = BuildCallArguments(env.adjoin((Frame) seFrame.getHead()), globals);
					
				}
				else
					flow = KStream.theEmptyStream;
				break;
				#endregion
				case 2:
				#region case 2 :  
				if(args==Compound.nil)
				{
					seFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					flow = GetVariableValue(env.adjoin((Frame) seFrame.getHead()), globals);
					
				}
				else
					flow = KStream.theEmptyStream;
				break;
				#endregion
				case 1:
				#region case 1 :  
				flow = BindOneArgument(args, env, globals);
				if(flow!=KStream.theEmptyStream)
					flow = AssignArgument(env.adjoin((Frame) flow.getHead()), globals);
				break;
				#endregion
				case 0:
				#region case 0 :  
				if(args==Compound.nil)
				{
					seFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					flow = ApplyAndFlatten(env.adjoin((Frame) seFrame.getHead()), globals);
					
				}
				else
					flow = KStream.theEmptyStream;
				break;
				#endregion
			}
			// On an empty result, CallXOperatorSymbol keeps it empty and another symbol is
			// returned in its place. Any other exp, null included, throws
			// OutOfTheLanguageException.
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
