/*
 * Builds a TypeConstructor that registers itself under VjStatementExpressionSymbol and, when its
 * body runs, fills the given environment with state slots and closures. TypeSymbol, TSelfSymbol
 * and MyTypeSymbol start as nil. GetExpType, MySelf, Clone and ToString are StateClosure2
 * instances, and UpdateOper, ToType, CalcType and Trans are SequenceClosure instances, each picked
 * by an integer id. All of them capture the environment passed to execbody, so a value one closure
 * sets is read by the others. match accepts a one-item expression and binds that item to
 * ExpressionSymbol, which the closures look up later.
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
	public class ObjectTypeConstructor: TypeConstructor
	{
		
		#region Methods
		/// <summary>
		/// Binds functor to a new instance. The constructor also binds VjStatementExpressionSymbol
		/// in that environment, so one call leaves two names bound to the same object.
		/// </summary>
		public static Flowable DefineTypeInEnvironment(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new ObjectTypeConstructor(env, globals));}
		
		public override void execbody(Environment env, Globals globals)
		{
			// Order matters. The auxiliary step applies the MySelf closure, which the state step
			// defines, so state registration must precede it. Each step's result is forced before
			// the next step starts.
			RegisterBaseFunctions(env, globals).forceAllSolutions();
			
			RegisterStateFunctions(env, globals).forceAllSolutions();
			
			RegisterAuxiliaryFunctions(env, globals).forceAllSolutions();
			
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, 
				new SequenceClosure(2, env, globals));
			
			env.defineVariable(SymbolCatalog.TransSymbol, 
				new SequenceClosure(3, env, globals));
		}
		public Flowable RegisterAuxiliaryFunctions(Environment env, Globals globals)
		{
			// Applies MySelf (StateClosure2 case 1) to the current Self value, which stores it
			// into TSelfSymbol. SelfSymbol is looked up at this point, so it must already be bound
			// in env.
			env.lookupVariable(SymbolCatalog.MySelfSymbol)
				.apply(env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil),null,globals).forceAllSolutions();
			
			((Sexp)env.defineVariable(SymbolCatalog.ToStringSymbol, 
				new StateClosure2(3, env, globals))).forceAllSolutions();
			
			((Sexp)env.defineVariable(SymbolCatalog.UpdateOperSymbol, 
				new SequenceClosure(0, env, globals))).forceAllSolutions();
			
			return env.defineVariable(SymbolCatalog.ToTypeSymbol, 
				new SequenceClosure(1, env, globals));}
		
		public Flowable RegisterStateFunctions(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolCatalog.TSelfSymbol, 
				Compound.nil)).forceAllSolutions();
			
			
			((Sexp)env.defineVariable(SymbolCatalog.MySelfSymbol, 
				new StateClosure2(1, env, globals))).forceAllSolutions();
			
			((Sexp)env.defineVariable(SymbolCatalog.MyTypeSymbol, 
				Compound.nil)).forceAllSolutions();
			
			return env.defineVariable(SymbolCatalog.CloneSymbol, 
				new StateClosure2(2, env, globals));
		}
		public Flowable RegisterBaseFunctions(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolCatalog.TypeSymbol, 
				Compound.nil)).forceAllSolutions();
			
			return env.defineVariable(SymbolCatalog.GetExpTypeSymbol, 
				new StateClosure2(0, env, globals));
		}
		/// <summary>
		/// Succeeds only for a list of exactly one item: (x) binds ExpressionSymbol to x, while nil
		/// or (x y) give the empty stream, meaning no match.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{       Frame cframe = PairFrame.nil;
			if (exp != Compound.nil 
				&& exp.cdr == Compound.nil)
			{		cframe=cframe.addBinding(new Binding(SymbolCatalog.ExpressionSymbol, exp.car));
				return cframe;
			}else  return KStream.theEmptyStream;
		}
		
		#endregion
		#region Constructor
		public ObjectTypeConstructor(Environment e, Globals g)
			: base(SymbolCatalog.PreIncrementSymbol)
		{
			env = e;
			globals = g;
			type = SymbolCatalog.VjStatementExpressionSymbol;
			e.defineVariable(SymbolCatalog.VjStatementExpressionSymbol, this);
		}
		#endregion
	}
}
