/*
 * Implements the expression node registered under DivideAssignSymbol on the Kablok runtime.
 * SolverTypeConstructor matches a two-element expression into LeftSide and RightSide, and its
 * execbody fills the environment with the slots Type, TSelf and MyType and with several closures.
 * DefinitionClosure carries a numeric id, and apply switches on that id to pick one behaviour:
 * producing the type, storing TSelf, reading TSelf, or building the printed form. The closures
 * work in the environment they were built with, so they share the bindings that execbody and match
 * create. When the arguments do not fit, apply goes to one shared handler that returns an empty
 * stream, returns the symbol, or throws.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using ArrayList = System.Collections.ArrayList;
using NameValueCollection = System.Collections.Specialized.NameValueCollection;
using StringBuilder = System.Text.StringBuilder;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.reader;
using Zenletia.Kablok.Runtime.parser.sexpressions.printer;
using Zenletia.Kablok.Runtime.parser.model;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.Builtins;
namespace  Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
	[System.Serializable]
	public class DefinitionClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

	/// <summary>
	/// Continuation target for the flatmap in ExpandDefinitions. Label 949 returns the stored Type.
	/// Label 950 calls CalcType with no arguments and writes its result into Type. Any other label
	/// yields null.
	/// </summary>
	public override Flowable ifmethod (int label, Environment env, Globals globals) {
		Flowable resultado = null;
		  switch (label) {
			
			  case 949: resultado = env.lookupVariable(SymbolCatalog.TypeSymbol);
														break;
					case 950: resultado = env.setVariable(SymbolCatalog.TypeSymbol,env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(
						(Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil
						,null
						,globals));
														break;
		}
		return resultado;
	}
 
	/// <summary>
	/// Converts LeftSide and RightSide each with ToString*, then passes StringAppend a four-element
	/// list: left text, DivideSeparator, right text, SpaceSeparator. LeftSide and RightSide come
	/// from the frame built by SolverTypeConstructor.match.
	/// </summary>
	public Flowable EvaluateQuery(Environment env, Globals globals) {
		return env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(env.lookupVariable(SymbolCatalog.ToStringStarSymbol)
								.apply(
										  env.lookupVariable(SymbolCatalog.LeftSideSymbol)
									  .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
								  ,
											 null
								  ,
											 globals
									  )
								  .crossCons(
									 ((Sexp)PhpLiterals.DivideSeparator)
									 .crossCons(
								  env.lookupVariable(SymbolCatalog.ToStringStarSymbol)
								.apply(
										  env.lookupVariable(SymbolCatalog.RightSideSymbol)
									  .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
								  ,
											 null
								  ,
											 globals
									  )
								  .crossCons(
									 ((Sexp)PhpLiterals.SpaceSeparator)
									 .crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),
											 null
							  ,
											 globals
								  )
							  ;
	}
 
	public Flowable LookupResult(Environment env, Globals globals) {
		return env.lookupVariable(SymbolCatalog.TSelfSymbol);
	}
 
	/// <summary>
	/// Accepts exactly one argument. For (x) it returns a frame binding Me to x. For an empty list
	/// or (x y) it returns theEmptyStream, which apply treats as a mismatch.
	/// </summary>
	public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
		Frame fr = PairFrame.nil;
		
		if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && 
			(exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
		{
			fr = fr.addBinding(new Binding (SymbolCatalog.MeSymbol,(Flowable)exp.car));
			return fr;
		} else {
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	}
  
	/// <summary>
	/// Copies Me into TSelf. Me is only bound because apply adjoins the frame from
	/// BindSingleArgument before calling this.
	/// </summary>
	public Flowable StoreResult(Environment env, Globals globals) {
		return env.setVariable(SymbolCatalog.TSelfSymbol,env.lookupVariable(SymbolCatalog.MeSymbol));
	}
 
	/// <summary>
	/// Applies the null predicate to Type and flatmaps the answer into ifmethod with labels 950 and
	/// 949. The result is either a freshly computed Type or the stored one.
	/// </summary>
	public Flowable ExpandDefinitions(Environment env, Globals globals) {
		return env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(
						env.lookupVariable(SymbolCatalog.TypeSymbol)
							.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
							,
							null
							,
							globals
						)
					.flatmap(new ifinternalfunction(
						950,
						949,
						this,
						env,globals
					));
	}
		
	public DefinitionClosure( int cid, Environment env, Globals globals) : base (env)
	{
		closureid = cid;
	}


	/// <summary>
	/// Selects the behaviour in apply: 0 expands the type, 1 stores, 2 reads, 3 prints. Any other
	/// value leaves both fr and result null, so apply returns null.
	/// </summary>
	private int closureid = 0;
	
	public override Flowable apply(Compound args, Flowable exp, Globals globals)
	{
		Flowable result = null;
		 Flowable fr = null;
		switch(closureid)
		{
		
	  // Ids 0, 2 and 3 take no arguments. They adjoin the head of an empty PairFrame to env and
	  // run their method there. Any argument sets fr to theEmptyStream.
	  case 0: if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
							{
								fr = PairFrame.nil;
								result = ExpandDefinitions(env.adjoin((Frame)fr.getHead()), globals);
							}
	  else { fr = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			  break;
	  case 2:  if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
							{
								fr = PairFrame.nil;
								result = LookupResult(env.adjoin((Frame)fr.getHead()), globals);
							}
	  else { fr = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			  break;
	  // Id 1 needs exactly one argument. The frame from BindSingleArgument is adjoined so
	  // StoreResult can see Me.
	  case 1:
							fr = BindSingleArgument(args, env, globals);
							if (fr != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
								result = StoreResult(env.adjoin((Frame)fr.getHead()), globals);
			  break;
	  case 3: if ((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
							{
								fr = PairFrame.nil;
								result = EvaluateQuery(env.adjoin((Frame)fr.getHead()), globals);
							}
	  else { fr = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
			  break;
		}

		// Mismatch handling. If exp is CallXOperatorSymbol, the caller gets theEmptyStream. Any
		// other symbol is returned unchanged, and a non-symbol exp raises
		// OutOfTheLanguageException.
		if (fr == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) 
		{
			if (exp == SymbolCatalog.CallXOperatorSymbol)  
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else
			{
				if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
		}			

		return result;
	  
	} // end apply
}; // class 
 [System.Serializable]
 public class SolverTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {

/// <summary>
/// Binds functor to a new instance. The constructor also binds VjExpressionSymbol to that same
/// instance in env.
/// </summary>
public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) {
	return env.defineVariable(functor, new SolverTypeConstructor(env, globals));

}

  /// <summary>
  /// Order matters here. DefineCombinators calls MySelf, which DefineBodies binds, so DefineBodies
  /// must run first. CalcType is bound last, which works because closure 0 only looks it up when it
  /// is called.
  /// </summary>
  public override void execbody (Environment env, Globals globals) {
	DefineHead(env,globals).forceAllSolutions();
	DefineBodies(env,globals).forceAllSolutions();
	DefineCombinators(env,globals).forceAllSolutions();
	env.defineVariable(SymbolCatalog.CalcTypeSymbol,new PatternClosure(2, env, globals));
	env.defineVariable(SymbolCatalog.TransSymbol,new PatternClosure(3, env, globals));
  }
	public Flowable DefineCombinators(Environment env, Globals globals) {
		// Calls MySelf with Self as its single argument, which stores Self into TSelf through
		// DefinitionClosure id 1.
		env
		.
		lookupVariable(SymbolCatalog.MySelfSymbol)
		.apply(
			env.lookupVariable(SymbolCatalog.SelfSymbol)
			.crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			,
			null
			,
			globals
			)
		.forceAllSolutions();
		((Sexp)env.
		defineVariable(SymbolCatalog.ToStringSymbol,new DefinitionClosure(3, env, globals)))
		.forceAllSolutions();
		((Sexp)env.
		defineVariable(SymbolCatalog.UpdateOperSymbol,new PatternClosure(0, env, globals)))
		.forceAllSolutions();
		return env.
		defineVariable(SymbolCatalog.ToTypeSymbol,new PatternClosure(1, env, globals));
	}
	/// <summary>
	/// TSelf and MyType start as nil. MySelf (id 1) writes TSelf and Clone (id 2) reads it back.
	/// </summary>
	public Flowable DefineBodies(Environment env, Globals globals) {
		((Sexp)env.
		defineVariable(SymbolCatalog.TSelfSymbol,
						Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
		.forceAllSolutions();
		((Sexp)env.
		defineVariable(SymbolCatalog.MySelfSymbol,new DefinitionClosure(1, env, globals)))
		.forceAllSolutions();
		((Sexp)env.
		defineVariable(SymbolCatalog.MyTypeSymbol,
						Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
		.forceAllSolutions();
		return env.
		defineVariable(SymbolCatalog.CloneSymbol,new DefinitionClosure(2, env, globals));
	}
	/// <summary>
	/// Type starts as nil. GetExpType is bound to closure id 0, which reads or computes Type
	/// through ExpandDefinitions.
	/// </summary>
	public Flowable DefineHead(Environment env, Globals globals) {
		((Sexp)env.
		defineVariable(SymbolCatalog.TypeSymbol,
						Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
		.forceAllSolutions();
		return env.
		defineVariable(SymbolCatalog.GetExpTypeSymbol,new DefinitionClosure(0, env, globals));
	}
	/// <summary>
	/// Binds LeftSide and RightSide to the two elements of exp, so (a b) gives LeftSide=a and
	/// RightSide=b. Any other length, such as (a b c), returns theEmptyStream.
	/// </summary>
	public override Flowable match(Compound exp, Environment env, Globals globals) {
		Frame fr = PairFrame.nil;
		
		if (exp.Length() == 2) {
			fr = fr.addBinding(new Binding (SymbolCatalog.LeftSideSymbol, (Flowable)exp.car));
			exp = exp.cdr; 

			fr = fr.addBinding( new Binding (SymbolCatalog.RightSideSymbol, (Flowable)exp.car));

			return fr;
		} else {
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
	}

	/// <summary>
	/// Registers under DivideAssignSymbol, keeps env and globals for execbody, and sets type to
	/// VjExpressionSymbol.
	/// </summary>
	public SolverTypeConstructor (Environment e, Globals g) : base (SymbolCatalog.DivideAssignSymbol) {
		env = e;
		globals = g;
		type = SymbolCatalog.VjExpressionSymbol;
		e.defineVariable(SymbolCatalog.VjExpressionSymbol,this);
	}
}; // class 
}; // namespace 
