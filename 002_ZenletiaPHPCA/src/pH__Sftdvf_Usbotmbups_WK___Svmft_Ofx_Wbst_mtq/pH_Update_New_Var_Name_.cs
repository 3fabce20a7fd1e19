/*
 * Binds two counter variables and a group of rule procedures into an evaluator environment, using
 * symbol and constant atoms kept in static fields. RuleSymbols holds the symbol atoms that name
 * what gets looked up or defined. Constants holds character atoms for the ten decimal digits and
 * the integer atoms 1 and 2. UpdateNewVarNameFile.initialize takes an environment and a globals
 * object and binds each name in a fixed order. It reads from RuleSymbols, so that class's fields
 * are filled on first use before any binding happens.
 */
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Ofx_Wbst_mtq
{
	/// <summary>
	/// Each field is filled once, when the class is first used, and is then shared by every reader.
	/// Nothing here changes a field after that.
	/// </summary>
	[Serializable()]
	public class RuleSymbols
	{
		/// <summary>
		/// Each value comes from SymbolTable.getSymbol with the exact text shown. Editing a string
		/// changes which symbol the field holds, and with it which binding initialize creates or
		/// looks up.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NumberSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("number");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringToNumberSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string->number");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EpairSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("epair");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CalcTypeSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("calc-type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TypeSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S1Symbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotFoundSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("not-found");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ValueSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("v");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IndexSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("index");
		/// <summary>
		/// The trailing question mark and the arrows in names such as string-&gt;number are part of
		/// the symbol text. Keep them exactly as written.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmptySegmentPredicateSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UpdateNewVarSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("update-new-var");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewNumberSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-number");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OldNumberSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("old-number");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NameSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("name");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewNameSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("new-name");
		/// <summary>
		/// Bag is only ever looked up in the environment, never defined, here. A binding for it has
		/// to be reachable through env before initialize runs.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BagSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bag");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom XSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnresolvedSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$unresolved");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperatorSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
		/// <summary>
		/// The two starred names, this one and *new-var-counters-local*, are the variables
		/// initialize binds to the results of applying bag.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewVarCountersDeclsSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*new-var-counters-decls*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NumberToStringSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("number->string");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom InsideFunctionSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*inside-function*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddNewVarSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("st+add-new-var");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IdSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("$id");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ContentSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("content");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppendSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DigitsSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("digits");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S2Symbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s2");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetNewVarSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-new-var");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("+");
		/// <summary>
		/// Bound before any closure is created, so both counter variables already exist by the time
		/// the rule procedures are defined.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewVarCountersLocalSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*new-var-counters-local*");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetNewVar2Symbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-new-var2");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetCompletelyNewVarSymbol
			 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("get-completely-new-var");
	}

	/// <summary>
	/// Fixed atoms, each built with new once at type initialization and shared through static
	/// fields. The digits are declared starting at 3, with 0, 1 and 2 after the integers. Each
	/// field's value is set by its own initializer, so that order does not change any value.
	/// </summary>
	[Serializable()]
	public class Constants
	{
public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit3Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('3');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit4Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('4');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit5Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('5');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit6Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('6');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit7Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('7');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit8Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('8');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit9Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('9');
      /// <summary>
      /// These wrap the ints 1 and 2 as IntegerAtom values. They are separate from the
      /// CharacterAtom fields for '1' and '2', which hold characters rather than numbers.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerOneAtom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(1);
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerTwoAtom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(2);
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit0Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('0');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit1Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('1');
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom Digit2Atom
	 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('2');
	}

	/// <summary>
	/// A FileBase subclass whose only work happens in initialize. It keeps no instance state, so
	/// each call acts only on the env and globals passed in.
	/// </summary>
	[Serializable()]
	public class UpdateNewVarNameFile : Zenletia.Kablok.Runtime.utils.FileBase
	{
		#region Body

		/// <summary>
		/// Runs nine defineVariable calls top to bottom against env, casting each result to Sexp
		/// and calling forceAllSolutions on it. A result that is not a Sexp makes the cast throw,
		/// and the remaining bindings are then skipped. First, bag is looked up and applied to the
		/// empty compound with a null second argument, once for each counter variable, so each
		/// counter gets the value of its own call. Next, update-new-var is defined three times with
		/// RuleClosure indexes 0, 1 and 2. Then get-new-var2 is defined with RuleClosure 3 and then
		/// GetNewVarClosure 0. Finally, get-new-var and get-completely-new-var get GetNewVarClosure
		/// 1 and 3. Every closure captures this same env and globals.
		/// </summary>
		public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.NewVarCountersLocalSymbol, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).lookupVariable(RuleSymbols.BagSymbol).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.NewVarCountersDeclsSymbol, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).lookupVariable(RuleSymbols.BagSymbol).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.UpdateNewVarSymbol, new RuleClosure(0, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.UpdateNewVarSymbol, new RuleClosure(1, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.UpdateNewVarSymbol, new RuleClosure(2, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.GetNewVar2Symbol, new RuleClosure(3, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.GetNewVar2Symbol, new GetNewVarClosure(0, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.GetNewVarSymbol, new GetNewVarClosure(1, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env).defineVariable(RuleSymbols.GetCompletelyNewVarSymbol, new GetNewVarClosure(3, env, globals))).forceAllSolutions();
			// The result is always 1, whatever the bindings produced. A failure inside the steps
			// above shows up only as an exception, never as a different return value.
			return 1;
		} // method initialize

		#endregion Body
	} // class UpdateNewVarNameFile
} // namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Ofx_Wbst_mtq
