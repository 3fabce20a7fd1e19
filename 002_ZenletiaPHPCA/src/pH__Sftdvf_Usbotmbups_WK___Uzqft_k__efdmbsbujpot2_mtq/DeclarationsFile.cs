 /*
  * Runs one unit's initialization in three ordered steps: the top-level forms, then a body
  * declaration defined for SymbolNames.StaticVar, then LookupRunner.Run for
  * SymbolNames.ParamSymbol. All three share the same env and globals, so bindings made by an
  * earlier step are visible to the later ones. Each step's Flowable is forced to all of its
  * solutions before the next step begins.
  */
 using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.control;
using Zenletia.Kablok.Runtime.search;
using Zenletia.Kablok.Runtime.search.SearchUnification;
using Zenletia.Kablok.Runtime.search.backtracking;
using Zenletia.Kablok.Runtime.search.solver;
using Zenletia.Kablok.Runtime.search.CHRSearch;
using Zenletia.Kablok.Runtime.search.Parallel;
using Zenletia.Kablok.Runtime.profiler;
using Console = System.Console;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot2_mtq
{
[System.Serializable]
public  class DeclarationsFile : FileBase
{	
	
/// <summary>
///	 This is the run-time entry point for the whole file. (executes <see cref="RunTopLevelForms"/>,  
/// <see cref="BodyDeclarationConstructor.DefineBodyDeclaration"/> and  <see cref="LookupRunner.Run"/>)
///  </summary>
///<param name="env">the initial environment with the predefined global bindings</param>
///<param name="globals">the global Environment object (mainly used for builtins defined in C#)</param>
///<returns>an int (1) with the successfully terminated file execution </returns>
public int initialize(Environment env, Globals globals)
{	
	// forceAllSolutions drives the returned Flowable to its end here, so this step's effects on
	// env are complete before the body declaration is defined.
	RunTopLevelForms(env, globals).forceAllSolutions(); // comp: forceAllSolutionsAtRunTimeComp
	BodyDeclarationConstructor.DefineBodyDeclaration(SymbolNames.StaticVar, env, globals).forceAllSolutions(); // comp: forceAllSolutionsAtRunTimeComp
	// The lookup runs last, after the declaration step above has already been forced in the same
	// env.
	LookupRunner.Run(SymbolNames.ParamSymbol, env, globals).forceAllSolutions(); // comp: forceAllSolutionsAtRunTimeComp
	// The value is the constant 1 whenever the three steps return normally, and no step's result
	// changes it.
	return 1;	
}

	/// <summary>
	/// Forces the empty list's solutions repeatedly and returns the empty list, so this unit's
	/// top-level forms contribute no value of their own.
	/// </summary>
	public Flowable RunTopLevelForms(Environment	env, Globals globals)
	{
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		((Sexp)Compound.nil).forceAllSolutions();
		// initialize forces this nil result, which yields nothing further.
		return Compound.nil;
	}
}
	

}
