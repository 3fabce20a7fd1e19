/*
 * Holds one integer atom, several string atoms and many single-character atoms as public static
 * fields, which other code reads by class name without creating an instance. Each field is built
 * once, before the class is first accessed, and the same atom object is then shared by every
 * reader. Two compound fields start out null.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.io;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	/// <summary>
	/// The class declares only static fields, so serializing an instance writes no field data; the
	/// shared atoms are not part of any serialized object.
	/// </summary>
	[Serializable]
	public class SexpLiterals
	{
		/// <summary>
		/// These fields are neither readonly nor const, so an assignment anywhere replaces the
		/// shared atom for every later reader in the process.
		/// </summary>
		public static IntegerAtom One = new IntegerAtom(1L);
		public static StringAtom LanguageElementLabel = new StringAtom("Language element");
		/// <summary>
		/// This marker string and the begin marker further down are separate fields, so code that
		/// checks for both must refer to each one by name.
		/// </summary>
		public static StringAtom AspxEndMarker = new StringAtom("/*jsp@aspxEnd*/");
		public static StringAtom UntranslatedStatement = new StringAtom("Untranslated Statement");
		public static CharacterAtom LetterA = new CharacterAtom('a');
		public static CharacterAtom LetterB = new CharacterAtom('b');
		public static StringAtom BreakKeyword = new StringAtom("break");
		public static StringAtom StatementWord = new StringAtom("statement");
		public static CharacterAtom LetterE = new CharacterAtom('e');
		public static CharacterAtom LetterG = new CharacterAtom('g');
		public static StringAtom TildeA = new StringAtom("~A");
		public static CharacterAtom LetterI = new CharacterAtom('i');
		public static CharacterAtom LetterJ = new CharacterAtom('j');
		public static StringAtom ContinueKeyword = new StringAtom("continue");
		public static CharacterAtom LetterL = new CharacterAtom('l');
		public static CharacterAtom LetterM = new CharacterAtom('m');
		public static CharacterAtom LetterN = new CharacterAtom('n');
		public static StringAtom ReturnKeyword = new StringAtom("return");
		public static CharacterAtom LetterP = new CharacterAtom('p');
		public static CharacterAtom Asterisk = new CharacterAtom('*');
		public static StringAtom AspxBeginMarker = new StringAtom("/*jsp@aspxBegin*/");
		public static CharacterAtom LetterS = new CharacterAtom('s');
		public static CharacterAtom Dollar = new CharacterAtom('$');
		public static StringAtom EnddeclMarker = new StringAtom("$$jsp@enddecl");
		public static CharacterAtom Slash = new CharacterAtom('/');
		public static CharacterAtom LetterR = new CharacterAtom('r');
		public static CharacterAtom LetterD = new CharacterAtom('d');
		public static StringAtom SwitchKeyword = new StringAtom("switch");
		public static CharacterAtom LetterU = new CharacterAtom('u');
		public static CharacterAtom Digit4 = new CharacterAtom('4');
		public static CharacterAtom LetterC = new CharacterAtom('c');
		public static CharacterAtom Digit6 = new CharacterAtom('6');
		public static CharacterAtom LetterY = new CharacterAtom('y');
		public static StringAtom MigrationCanceledMessage = new StringAtom("Migration Canceled in expressions");
		public static CharacterAtom Digit9 = new CharacterAtom('9');
		public static CharacterAtom Digit7 = new CharacterAtom('7');
		public static CharacterAtom Digit8 = new CharacterAtom('8');
		public static CharacterAtom LessThan = new CharacterAtom('<');
		public static CharacterAtom Digit1 = new CharacterAtom('1');
		public static CharacterAtom GreaterThan = new CharacterAtom('>');
		public static CharacterAtom Digit3 = new CharacterAtom('3');
		public static CharacterAtom AtSign = new CharacterAtom('@');
		public static CharacterAtom Digit5 = new CharacterAtom('5');
		public static CharacterAtom Digit0 = new CharacterAtom('0');
		public static CharacterAtom Digit2 = new CharacterAtom('2');
		/// <summary>
		/// Both compound fields start as null, so any reader must allow for null until some code
		/// assigns them.
		/// </summary>
		public static Compound DefaultCompound = null;
		public static Compound FallbackCompound = null;
		/// <summary>
		/// The constructor does nothing; because every member is static, an instance gives access
		/// to no extra state.
		/// </summary>
		public SexpLiterals()
		{
		}
	}
}
