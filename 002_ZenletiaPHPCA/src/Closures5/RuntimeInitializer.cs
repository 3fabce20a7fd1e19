/*
 * Sets up a runtime environment by binding a fixed series of translator symbols, and keeps a pool
 * of shared atom values. AtomConstants holds public static atoms that are built once when the
 * class is first used; any code may read or reassign them, because none of them is readonly.
 * RuntimeInitializer.initialize runs its steps strictly in order, starting with EmptyResult. It
 * then makes a series of definition and registration calls against the same env and globals,
 * calling forceAllSolutions on each result before the next statement runs.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.readers;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.expressions;
using Zenletia.Kablok.Runtime.expressions.variables;
using Zenletia.Kablok.Runtime.expressions.constants;
using Zenletia.Kablok.Runtime.expressions.generators;
using Zenletia.Kablok.Runtime.expressions.predicates;
using Zenletia.Kablok.Runtime.expressions.blocks;
using Zenletia.Kablok.Runtime.evaluator.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.backtracking;
using Zenletia.Kablok.Runtime.postprocessor.ast.helpers;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Closures5
{
	/// <summary>
	/// The serializable mark covers instances only, and the class has no instance fields. Standard
	/// .NET serialization does not write static fields, so these atoms travel with no serialized
	/// object.
	/// </summary>
	[Serializable()]
	public class AtomConstants
 {
		/// <summary>
		/// Every field is a public, non-readonly static, so a reassignment anywhere in the process
		/// changes the value that every later reader sees.
		/// </summary>
		public static IntegerAtom ZeroInteger = new IntegerAtom((long)0);
		public static StringAtom MyBaseKeyword = new StringAtom("MyBase");
		public static IntegerAtom FourInteger = new IntegerAtom((long)4);
		public static StringAtom ThisKeyword = new StringAtom("this");
		public static StringAtom NullUpper = new StringAtom("NULL");
		public static StringAtom BaseKeyword = new StringAtom("base");
		/// <summary>
		/// The C# literal holds two characters, a backslash followed by u, because the doubled
		/// backslash is an escape for one backslash.
		/// </summary>
		public static StringAtom UnicodeEscapePrefix = new StringAtom("\\u");
		public static IntegerAtom ElevenInteger = new IntegerAtom((long)11);
		public static IntegerAtom TwelveInteger = new IntegerAtom((long)12);
		public static IntegerAtom ThirteenInteger = new IntegerAtom((long)13);
		public static StringAtom ShellExecuteName = new StringAtom("ShellExecute");
		public static IntegerAtom FifteenInteger = new IntegerAtom((long)15);
		public static IntegerAtom SixteenInteger = new IntegerAtom((long)16);
		public static StringAtom OperatorsSupportName = new StringAtom("OperatorsSupport");
		public static IntegerAtom FourteenInteger = new IntegerAtom((long)14);
		public static IntegerAtom TenInteger = new IntegerAtom((long)10);
		public static CharacterAtom BackslashChar = new CharacterAtom('\\');
		public static IntegerAtom MaxByteInteger = new IntegerAtom((long)377);
		public static StringAtom DollarThisName = new StringAtom("$this");
		public static IntegerAtom EightInteger = new IntegerAtom((long)8);
		public static CharacterAtom CharC = new CharacterAtom('C');
		public static StringAtom StringE = new StringAtom("E");
		public static StringAtom StringD = new StringAtom("D");
		public static StringAtom StringF = new StringAtom("F");
		public static StringAtom StringA = new StringAtom("A");
		public static CharacterAtom DoubleQuoteChar = new CharacterAtom('"');
		public static StringAtom StringC = new StringAtom("C");
		public static StringAtom StringB = new StringAtom("B");
		/// <summary>
		/// The atom holds the dotted member path only as text; nothing here invokes it.
		/// </summary>
		public static StringAtom GetDirectoryNameCall = new StringAtom("System.IO.Path.GetDirectoryName");
		public static CharacterAtom SingleQuoteChar = new CharacterAtom('\'');
		public static CharacterAtom CharLowerE = new CharacterAtom('e');
		public static CharacterAtom SpaceChar = new CharacterAtom(' ');
		/// <summary>
		/// The value is a plain string atom holding a dotted path, and no web context is touched
		/// when it is created.
		/// </summary>
		public static StringAtom HttpPhysicalPathCall = new StringAtom("HttpContext.Current.Request.PhysicalPath");
		public static CharacterAtom DotChar = new CharacterAtom('.');
		public static CharacterAtom SlashChar = new CharacterAtom('/');
		public static IntegerAtom AsciiZeroInteger = new IntegerAtom((long)48);
		public static StringAtom ProjectScopeClassName = new StringAtom("~ProjectScopeClass");
		/// <summary>
		/// The character atom here, StringZero, and AsciiZeroInteger are separate objects of
		/// different atom kinds, so code that matches on one kind will not match the others.
		/// </summary>
		public static CharacterAtom CharZero = new CharacterAtom('0');
		/// <summary>
		/// The literal holds two characters, a backslash and a double quote, each escaped in C#
		/// source.
		/// </summary>
		public static StringAtom EscapedQuoteText = new StringAtom("\\\"");
		public static StringAtom RequestPhysicalPathName = new StringAtom("Request.PhysicalPath");
		public static StringAtom EmptyString = new StringAtom("");
		public static StringAtom StringZero = new StringAtom("0");
		public static StringAtom MeKeyword = new StringAtom("Me");
		public static StringAtom HexPrefix = new StringAtom("0x");
		public static StringAtom VbHexPrefix = new StringAtom("&H");
		public static StringAtom VbOctalPrefix = new StringAtom("&O");
		public static StringAtom NullLowerKeyword = new StringAtom("null");
		public static StringAtom HexEscapePrefix = new StringAtom("\\x");
		public static Compound PendingCompound1 = null;
		public static Compound PendingCompound2 = null;
		public static Compound PendingCompound3 = null;
		public static Compound PendingCompound4 = null;
		public static Compound PendingCompound5 = null;
		public static Compound PendingCompound6 = null;
		public static Compound PendingCompound7 = null;
		public static Compound PendingCompound8 = null;
		public static Compound PendingCompound9 = null;
		public static Compound PendingCompound10 = null;
		public static Compound PendingCompound11 = null;
		public static Compound PendingCompound12 = null;
		public static Compound PendingCompound13 = null;
		public static Compound PendingCompound14 = null;
	} // class AtomConstants
	/// <summary>
	/// Inherits from FileBase; its own members are the initialize entry point and the EmptyResult
	/// helper that initialize calls first.
	/// </summary>
	[Serializable()]
	public class RuntimeInitializer:FileBase
	{
		/// <summary>
		/// Mutates env by adding bindings and registrations, in the order written. An exception
		/// from any step stops the sequence and leaves the bindings made so far in place. If every
		/// step completes, it returns 1.
		/// </summary>
		public int initialize(Environment env, Globals globals)
		{
			// EmptyResult runs before any symbol is bound, and its returned value is forced here
			// like every later step.
			this.EmptyResult(env,globals).forceAllSolutions();
			// This call and the next follow the same pattern: each registrar receives a symbol
			// plus the shared env and globals, and the returned value is forced at once.
			FunctionRegistrar.Define(TranslatorSymbols.CastDollar,env,globals).forceAllSolutions();
			// The defineVariable results that follow are cast to Sexp so that forceAllSolutions
			// can be called on them. If defineVariable returns a non-Sexp object, the cast throws
			// InvalidCastException. ArgumentFlowable and SpecialFormClosure are each built with
			// indices 0 through 3, each paired with the same env and globals.
			ListRegistrar.Define(TranslatorSymbols.GeneratedCast,env,globals).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.PrefixZero,new ArgumentFlowable(0,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.OctalToDecimal,new ArgumentFlowable(1,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.OctalToDecimal,new ArgumentFlowable(2,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.OctalToHexadecimal,new ArgumentFlowable(3,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.GetSymbolCalcDecToHex,new SpecialFormClosure(0,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.CalcDecToHex,new SpecialFormClosure(1,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.DecimalToHexadecimal,new SpecialFormClosure(2,env,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TranslatorSymbols.DecimalToHexadecimal,new SpecialFormClosure(3,env,globals))).forceAllSolutions();
			// Each numbered registrar takes its own symbol, and these run in the listed order
			// against the environment already filled by the steps above.
			BuiltinRegistrar01.Register(TranslatorSymbols.HtmlStringDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar02.Register(TranslatorSymbols.CharValueDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar03.Register(TranslatorSymbols.BackQuoteDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar04.Register(TranslatorSymbols.FloatValueDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar05.Register(TranslatorSymbols.OctValueDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar06.Register(TranslatorSymbols.InvalidNumberDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar07.Register(TranslatorSymbols.HexValueDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar08.Register(TranslatorSymbols.CharOctDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar09.Register(TranslatorSymbols.CharHexDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar10.Register(TranslatorSymbols.NullDollar,env,globals).forceAllSolutions();
			// The Install method of BootstrapTypeConstructor sits between the numbered registrars,
			// so it runs after the one for NullDollar and before the one for ParentDollar.
			BootstrapTypeConstructor.Install(TranslatorSymbols.ParenthesisDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar12.Register(TranslatorSymbols.ParentDollar,env,globals).forceAllSolutions();
			BuiltinRegistrar13.Register(TranslatorSymbols.ThisDollar,env,globals).forceAllSolutions();
			// This fixed value is returned only when every prior step completes without throwing.
			return 1;
		}
		/// <summary>
		/// Calls forceAllSolutions on Compound.nil thirty-eight times through a Sexp cast. It reads
		/// neither env nor globals.
		/// </summary>
		public Flowable EmptyResult(Environment env, Globals globals)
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
			// If Compound.nil is not a Flowable, the cast throws InvalidCastException. Otherwise
			// the caller receives nil itself and forces it again.
			return (Flowable)Compound.nil;
		}
	} // class RuntimeInitializer
} // namespace Zenletia.PHPCA.Closures5
