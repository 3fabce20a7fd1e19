/*
 * Holds the literal atoms this program passes into the Lisp runtime: integers, strings and
 * characters, each built once as a shared static instance instead of a fresh atom at every use.
 * The static constructor runs before the first access to any field, so EnvironmentInitializer
 * reading ZeroValue gets an atom that is already built. Several strings are format templates, in
 * which each ~A consumes one argument and each ~S one argument printed in readable form.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.Closures2
{
	[Serializable]
	public class LispConstants
	{
		/// <summary>
		/// Shared zero atom; EnvironmentInitializer binds RsMigrationLog to this very instance.
		/// </summary>
		public static IntegerAtom ZeroValue;
		public static IntegerAtom OneValue;
		public static StringAtom DoPrintWarningPrefix;
		public static StringAtom LogPrefix;
		public static IntegerAtom ErrorCode1001;
		public static StringAtom PercentageFormat;
		public static StringAtom ConstructorLabel;
		public static StringAtom ExitFlagLookupName;
		public static StringAtom MessageFormat;
		public static StringAtom InvalidAddSupportWarning;
		public static StringAtom FieldTag;
		public static StringAtom ConstructorTag;
		public static CharacterAtom DotCharacter;
		public static StringAtom ClassLabel;
		public static StringAtom DoPrintWarningExtPrefix;
		public static StringAtom PropertyLabel;
		public static StringAtom TypeLabel;
		public static StringAtom ParameterLabel;
		public static StringAtom MissingResourceMessage;
		public static StringAtom PropertyTag;
		public static IntegerAtom ErrorCode1007;
		public static StringAtom Win32ApiArgumentError;
		public static CharacterAtom LetterA;
		public static StringAtom TextMessageFormat;
		public static CharacterAtom LetterC;
		public static CharacterAtom LetterD;
		public static CharacterAtom LetterE;
		public static StringAtom UnknownErrorMessage;
		public static CharacterAtom LetterK;
		public static CharacterAtom LetterG;
		public static CharacterAtom LetterM;
		public static CharacterAtom LetterP;
		public static CharacterAtom LetterL;
		public static StringAtom FieldLabel;
		public static CharacterAtom LetterS;
		public static CharacterAtom LetterU;
		public static StringAtom MethodTag;
		public static StringAtom VariableLabel;
		public static CharacterAtom LetterY;
		public static StringAtom PairFormat;
		public static StringAtom StrongNameKeyLabel;
		public static StringAtom AnyFormat;
		public static StringAtom MethodLabel;
		public static Compound CachedCompound1;
		public static Compound CachedCompound2;
		public static Compound CachedCompound3;
		public static Compound CachedCompound4;
		public static Compound CachedCompound5;
		public static Compound CachedCompound6;
		public static Compound CachedCompound7;
		static LispConstants()
		{
			ZeroValue = new IntegerAtom(0);
			OneValue = new IntegerAtom(1);
			DoPrintWarningPrefix = new StringAtom("do-print-warning:");
			LogPrefix = new StringAtom("LOGM-");
			ErrorCode1001 = new IntegerAtom(1001);
			// Has one ~A directive, so it takes one argument; for example, 42 gives Percentage 42.
			PercentageFormat = new StringAtom("Percentage ~A");
			ConstructorLabel = new StringAtom("Constructor");
			ExitFlagLookupName = new StringAtom("CRSProjectInfo-RSGetExitFlag");
			// Has three ~A slots, filled in order: arguments x, y and z give x:message:y z.
			MessageFormat = new StringAtom("~A:message:~A ~A");
			InvalidAddSupportWarning = new StringAtom("CAUTION: There was an invalid call to add support");
			FieldTag = new StringAtom("field");
			ConstructorTag = new StringAtom("constructor");
			// A CharacterAtom, which is a different atom type from a one-character StringAtom.
			DotCharacter = new CharacterAtom('.');
			ClassLabel = new StringAtom("Class");
			DoPrintWarningExtPrefix = new StringAtom("do-print-warning-ext:");
			PropertyLabel = new StringAtom("Property");
			TypeLabel = new StringAtom("Type");
			ParameterLabel = new StringAtom("Parameter");
			// ~S prints its argument readably, so a string key keeps its quotes, as in STRING
			// RESOURCE ["abc"] NOT FOUND.
			MissingResourceMessage = new StringAtom("STRING RESOURCE [~S] NOT FOUND");
			PropertyTag = new StringAtom("property");
			ErrorCode1007 = new IntegerAtom(1007);
			Win32ApiArgumentError = new StringAtom("add-win32api received wrong parameters:");
			// Single lowercase letters held as CharacterAtoms.
			LetterA = new CharacterAtom('a');
			// Same three-slot shape as MessageFormat, with text in place of message.
			TextMessageFormat = new StringAtom("~A:text:~A ~A");
			LetterC = new CharacterAtom('c');
			LetterD = new CharacterAtom('d');
			LetterE = new CharacterAtom('e');
			// Starts with the same text as DoPrintWarningPrefix and adds further words, so it is a
			// complete message rather than a prefix.
			UnknownErrorMessage = new StringAtom("do-print-warning:  ERROR DESCONOCIDO");
			LetterK = new CharacterAtom('k');
			LetterG = new CharacterAtom('g');
			LetterM = new CharacterAtom('m');
			LetterP = new CharacterAtom('p');
			LetterL = new CharacterAtom('l');
			FieldLabel = new StringAtom("Field");
			LetterS = new CharacterAtom('s');
			LetterU = new CharacterAtom('u');
			MethodTag = new StringAtom("method");
			VariableLabel = new StringAtom("Variable");
			LetterY = new CharacterAtom('y');
			// PairFormat takes two arguments separated by a space; AnyFormat below takes one and
			// prints it without quotes.
			PairFormat = new StringAtom("~A ~A");
			StrongNameKeyLabel = new StringAtom("Generate Strong Name Key");
			AnyFormat = new StringAtom("~A");
			MethodLabel = new StringAtom("Method");
		}
	}
	
}
