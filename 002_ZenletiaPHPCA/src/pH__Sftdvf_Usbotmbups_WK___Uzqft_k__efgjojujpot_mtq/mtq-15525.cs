/*
 * Supplies named symbol atoms and cached integer atoms, then loads them into an evaluator
 * environment. KeywordSymbols fetches each symbol from SymbolTable by its text, and IntegerAtoms
 * holds the integers 0 to 15. ModifierBindingsFile.initialize runs once per environment and does
 * three things in a fixed order. First it defines each plain keyword and type name as a variable
 * holding a small integer code. Next it passes each $-prefixed binding symbol to its binder class.
 * Last it builds a DefaultModifierSequence, and it forces every result with forceAllSolutions
 * before moving to the next step.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.kernel;
using Zenletia.Kablok.Runtime.evaluator.Procedures;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.containers;
using Zenletia.Kablok.Runtime.parser.sexpressions.functionals;
using Zenletia.Kablok.Runtime.parser.sexpressions.implementations.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.implementations.containers;
using Zenletia.Kablok.Runtime.parser.sexpressions.implementations.functionals;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.utils;
using System;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efgjojujpot_mtq
{
/// <summary>
/// Holds named symbols as static fields, so callers use one shared reference instead of repeating
/// the text lookup. Serialization covers instance state only, so none of these static fields travel
/// with a serialized instance.
/// </summary>
[Serializable]
public class KeywordSymbols
{
	/// <summary>
	/// Static initializers run in declaration order the first time the class is used, and each one
	/// calls SymbolTable.getSymbol exactly once. The lookup text, not the field name, decides which
	/// symbol a field holds.
	/// </summary>
	public static SymbolAtom InternalAccessSymbol = SymbolTable.getSymbol("%internal");
	public static SymbolAtom PrivateAccessSymbol = SymbolTable.getSymbol("%private");
	public static SymbolAtom SealedSymbol = SymbolTable.getSymbol("%sealed");
	public static SymbolAtom NotOverridableSymbol = SymbolTable.getSymbol("%notoverridable");
	public static SymbolAtom NotInheritableSymbol = SymbolTable.getSymbol("%notinheritable");
	public static SymbolAtom ClassSymbol = SymbolTable.getSymbol("class");
	/// <summary>
	/// This %-prefixed name and RefBindingSymbol differ only in their first character, yet they are
	/// looked up as two separate names. initialize passes only the $ form to a binder.
	/// </summary>
	public static SymbolAtom RefModifierSymbol = SymbolTable.getSymbol("%&-ref-modifier");
	public static SymbolAtom MustInheritSymbol = SymbolTable.getSymbol("%mustinherit");
	public static SymbolAtom MustOverrideSymbol = SymbolTable.getSymbol("%mustoverride");
	public static SymbolAtom AbstractModifierSymbol = SymbolTable.getSymbol("%abstract");
	public static SymbolAtom NativeModifierSymbol = SymbolTable.getSymbol("%native");
	public static SymbolAtom ExternSymbol = SymbolTable.getSymbol("%extern");
	public static SymbolAtom SharedSymbol = SymbolTable.getSymbol("%shared");
	public static SymbolAtom ShadowsModifierSymbol = SymbolTable.getSymbol("%shadows");
	public static SymbolAtom NewModifierSymbol = SymbolTable.getSymbol("%new-modifier");
	/// <summary>
	/// Pairs with ShadowsModifierSymbol above under the $ prefix, and this is the one initialize
	/// hands to ShadowsBinder.
	/// </summary>
	public static SymbolAtom ShadowsBindingSymbol = SymbolTable.getSymbol("$shadows");
	public static SymbolAtom OverridesModifierSymbol = SymbolTable.getSymbol("%overrides");
	public static SymbolAtom OverridableSymbol = SymbolTable.getSymbol("%overridable");
	public static SymbolAtom OverloadsModifierSymbol = SymbolTable.getSymbol("%overloads");
	public static SymbolAtom OverloadsBindingSymbol = SymbolTable.getSymbol("$overloads");
	public static SymbolAtom VjModifierSymbol = SymbolTable.getSymbol("vj-modifier");
	public static SymbolAtom NetModifierSymbol = SymbolTable.getSymbol("net-modifier");
	public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
	public static SymbolAtom StaticModifierSymbol = SymbolTable.getSymbol("%static");
	public static SymbolAtom GotoSymbol = SymbolTable.getSymbol("goto");
	public static SymbolAtom ToTypeSymbol = SymbolTable.getSymbol("totype");
	public static SymbolAtom VirtualBindingSymbol = SymbolTable.getSymbol("$virtual");
	public static SymbolAtom NativeBindingSymbol = SymbolTable.getSymbol("$native");
	public static SymbolAtom StaticBindingSymbol = SymbolTable.getSymbol("$static");
	public static SymbolAtom CSharpSymbol = SymbolTable.getSymbol("csharp");
	public static SymbolAtom FinalBindingSymbol = SymbolTable.getSymbol("$final");
	/// <summary>
	/// Passed to RefModifierBinder in initialize, in place of the %-prefixed RefModifierSymbol.
	/// </summary>
	public static SymbolAtom RefBindingSymbol = SymbolTable.getSymbol("$&-ref-modifier");
	public static SymbolAtom ProtectedAccessSymbol = SymbolTable.getSymbol("%protected");
	/// <summary>
	/// The colon prefix makes this a different lookup text from any plain or %/$-prefixed name in
	/// this class.
	/// </summary>
	public static SymbolAtom EmptySymbol = SymbolTable.getSymbol(":empty");
	public static SymbolAtom ScopeSymbol = SymbolTable.getSymbol("scope");
	public static SymbolAtom MethodSymbol = SymbolTable.getSymbol("method");
	public static SymbolAtom TransSymbol = SymbolTable.getSymbol("trans");
	public static SymbolAtom PublicAccessSymbol = SymbolTable.getSymbol("%public");
	public static SymbolAtom PublicBindingSymbol = SymbolTable.getSymbol("$public");
	public static SymbolAtom PrivateBindingSymbol = SymbolTable.getSymbol("$private");
	/// <summary>
	/// Uses the $ prefix like the other binding symbols, so initialize passes it to
	/// ArrayModifierBinder first among the binders.
	/// </summary>
	public static SymbolAtom ArrayModifierSymbol = SymbolTable.getSymbol("$array-modifier");
	public static SymbolAtom ProtectedBindingSymbol = SymbolTable.getSymbol("$protected");
	public static SymbolAtom ScoSymbol = SymbolTable.getSymbol("sco");
	public static SymbolAtom FieldSymbol = SymbolTable.getSymbol("field");
	public static SymbolAtom TlSymbol = SymbolTable.getSymbol("tl");
	public static SymbolAtom GlobalBindingSymbol = SymbolTable.getSymbol("$global");
	public static SymbolAtom AbstractBindingSymbol = SymbolTable.getSymbol("$abstract");
	public static SymbolAtom VirtualAccessSymbol = SymbolTable.getSymbol("%virtual");
	public static SymbolAtom OverrideSymbol = SymbolTable.getSymbol("%override");
	public static SymbolAtom OverridesBindingSymbol = SymbolTable.getSymbol("$overrides");
	public static SymbolAtom PublicKeyword = SymbolTable.getSymbol("public");
	public static SymbolAtom ProtectedKeyword = SymbolTable.getSymbol("protected");
	public static SymbolAtom PrivateKeyword = SymbolTable.getSymbol("private");
	public static SymbolAtom FinalKeyword = SymbolTable.getSymbol("final");
	public static SymbolAtom AbstractKeyword = SymbolTable.getSymbol("abstract");
	public static SymbolAtom TransientKeyword = SymbolTable.getSymbol("transient");
	public static SymbolAtom VolatileKeyword = SymbolTable.getSymbol("volatile");
	public static SymbolAtom NativeKeyword = SymbolTable.getSymbol("native");
	public static SymbolAtom StaticKeyword = SymbolTable.getSymbol("static");
	/// <summary>
	/// initialize maps this field to code 9, so that code is bound under this field's lookup text,
	/// spelled as written here.
	/// </summary>
	public static SymbolAtom SynchronizedKeyword = SymbolTable.getSymbol("syncronized");
	public static SymbolAtom TryKeyword = SymbolTable.getSymbol("try");
	public static SymbolAtom ConstKeyword = SymbolTable.getSymbol("const");
	public static SymbolAtom ContinueKeyword = SymbolTable.getSymbol("continue");
	public static SymbolAtom ReturnKeyword = SymbolTable.getSymbol("return");
	public static SymbolAtom GlobalKeyword = SymbolTable.getSymbol("global");
	public static SymbolAtom UnresolvedKeyword = SymbolTable.getSymbol("unresolved");
	public static SymbolAtom ByteType = SymbolTable.getSymbol("byte");
	public static SymbolAtom ShortType = SymbolTable.getSymbol("short");
	public static SymbolAtom IntegerType = SymbolTable.getSymbol("integer");
	public static SymbolAtom LongType = SymbolTable.getSymbol("long");
	public static SymbolAtom FloatType = SymbolTable.getSymbol("float");
	public static SymbolAtom DoubleType = SymbolTable.getSymbol("double");
	public static SymbolAtom BooleanType = SymbolTable.getSymbol("boolean");
	public static SymbolAtom CharType = SymbolTable.getSymbol("char");
	public static SymbolAtom VoidType = SymbolTable.getSymbol("void");
	/// <summary>
	/// The lookup text carries a "-type" suffix, unlike byte through void, so a program must use
	/// "string-type" to reach code 10. ObjectType and NullType follow the same pattern.
	/// </summary>
	public static SymbolAtom StringType = SymbolTable.getSymbol("string-type");
	public static SymbolAtom ObjectType = SymbolTable.getSymbol("object-type");
	public static SymbolAtom NullType = SymbolTable.getSymbol("null-type");
	/// <summary>
	/// Bound to 13 in initialize, the same code NullType receives.
	/// </summary>
	public static SymbolAtom LastPrimitiveSymbol = SymbolTable.getSymbol("last-primitive");
	public static SymbolAtom GlobalAccessSymbol = SymbolTable.getSymbol("%global");
	public static SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
	public static SymbolAtom FriendAccessSymbol = SymbolTable.getSymbol("%friend");
	public static SymbolAtom Vb7Symbol = SymbolTable.getSymbol("vb7");
} // class KeywordSymbols


/// <summary>
/// Creates sixteen IntegerAtom values, 0 through 15, once when the type is first used, and shares
/// them. Any two keywords given the same code in initialize end up referring to the very same atom
/// object. For example, PublicKeyword and UnresolvedKeyword both receive Integer0.
/// </summary>
[Serializable]
public class IntegerAtoms
{
	/// <summary>
	/// The literal is cast to long before the constructor call, and every field below follows the
	/// same pattern with its own value.
	/// </summary>
	public static IntegerAtom Integer0 = new IntegerAtom(((long) 0));
	public static IntegerAtom Integer1 = new IntegerAtom(((long) 1));
	public static IntegerAtom Integer2 = new IntegerAtom(((long) 2));
	public static IntegerAtom Integer3 = new IntegerAtom(((long) 3));
	public static IntegerAtom Integer4 = new IntegerAtom(((long) 4));
	public static IntegerAtom Integer5 = new IntegerAtom(((long) 5));
	public static IntegerAtom Integer6 = new IntegerAtom(((long) 6));
	public static IntegerAtom Integer7 = new IntegerAtom(((long) 7));
	public static IntegerAtom Integer8 = new IntegerAtom(((long) 8));
	public static IntegerAtom Integer9 = new IntegerAtom(((long) 9));
	public static IntegerAtom Integer10 = new IntegerAtom(((long) 10));
	public static IntegerAtom Integer11 = new IntegerAtom(((long) 11));
	public static IntegerAtom Integer12 = new IntegerAtom(((long) 12));
	public static IntegerAtom Integer13 = new IntegerAtom(((long) 13));
	public static IntegerAtom Integer14 = new IntegerAtom(((long) 14));
	public static IntegerAtom Integer15 = new IntegerAtom(((long) 15));
} // class IntegerAtoms


/// <summary>
/// Groups the setup for one environment into a single initialize entry point on a FileBase
/// subclass. The class has no fields of its own.
/// </summary>
[Serializable]
public class ModifierBindingsFile : FileBase
{
	/// <summary>
	/// Runs straight through with no branches. Modifier words get codes in order: public 0,
	/// protected 1, private 2, final 3, abstract 4, transient 5, volatile 6, native 7, static 8,
	/// synchronized 9, return 10, try 11, const 12, continue 13, goto 14, global 15. Type words
	/// start again at unresolved 0, then byte 1 through object-type 11, then null-type and
	/// last-primitive both at 13. The two groups share values, so 3 means final in one group and
	/// integer in the other. A reader must know which group a value came from.
	/// </summary>
	public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
		((Sexp)env.defineVariable(KeywordSymbols.PublicKeyword, IntegerAtoms.Integer0)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ProtectedKeyword, IntegerAtoms.Integer1)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.PrivateKeyword, IntegerAtoms.Integer2)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.FinalKeyword, IntegerAtoms.Integer3)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.AbstractKeyword, IntegerAtoms.Integer4)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.TransientKeyword, IntegerAtoms.Integer5)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.VolatileKeyword, IntegerAtoms.Integer6)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.NativeKeyword, IntegerAtoms.Integer7)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.StaticKeyword, IntegerAtoms.Integer8)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.SynchronizedKeyword, IntegerAtoms.Integer9)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ReturnKeyword, IntegerAtoms.Integer10)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.TryKeyword, IntegerAtoms.Integer11)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ConstKeyword, IntegerAtoms.Integer12)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ContinueKeyword, IntegerAtoms.Integer13)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.GotoSymbol, IntegerAtoms.Integer14)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.GlobalKeyword, IntegerAtoms.Integer15)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.UnresolvedKeyword, IntegerAtoms.Integer0)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ByteType, IntegerAtoms.Integer1)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ShortType, IntegerAtoms.Integer2)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.IntegerType, IntegerAtoms.Integer3)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.LongType, IntegerAtoms.Integer4)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.FloatType, IntegerAtoms.Integer5)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.DoubleType, IntegerAtoms.Integer6)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.BooleanType, IntegerAtoms.Integer7)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.CharType, IntegerAtoms.Integer8)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.VoidType, IntegerAtoms.Integer9)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.StringType, IntegerAtoms.Integer10)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.ObjectType, IntegerAtoms.Integer11)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.NullType, IntegerAtoms.Integer13)).forceAllSolutions();
		((Sexp)env.defineVariable(KeywordSymbols.LastPrimitiveSymbol, IntegerAtoms.Integer13)).forceAllSolutions();
		// Binder phase: fourteen Bind calls follow, each pairing one $-prefixed symbol with its
		// binder class and the same env and globals. Each returned value is forced before the next
		// call starts, so the binders run one after another in the order listed.
		ArrayModifierBinder.Bind(KeywordSymbols.ArrayModifierSymbol, env, globals).forceAllSolutions();
		// GlobalBindingSymbol is "$global". This is a different name from GlobalKeyword, which
		// already holds code 15 in this environment.
		GlobalBinder.Bind(KeywordSymbols.GlobalBindingSymbol, env, globals).forceAllSolutions();
		// PublicBinder, ProtectedBinder and PrivateBinder take the three access-level $ symbols in
		// the same order as their keyword codes 0, 1 and 2 above.
		PublicBinder.Bind(KeywordSymbols.PublicBindingSymbol, env, globals).forceAllSolutions();
		ProtectedBinder.Bind(KeywordSymbols.ProtectedBindingSymbol, env, globals).forceAllSolutions();
		PrivateBinder.Bind(KeywordSymbols.PrivateBindingSymbol, env, globals).forceAllSolutions();
		FinalBinder.Bind(KeywordSymbols.FinalBindingSymbol, env, globals).forceAllSolutions();
		// This binder receives RefBindingSymbol, the "$&-ref-modifier" name. Changing it to
		// RefModifierSymbol would pass a different symbol.
		RefModifierBinder.Bind(KeywordSymbols.RefBindingSymbol, env, globals).forceAllSolutions();
		AbstractBinder.Bind(KeywordSymbols.AbstractBindingSymbol, env, globals).forceAllSolutions();
		NativeBinder.Bind(KeywordSymbols.NativeBindingSymbol, env, globals).forceAllSolutions();
		StaticBinder.Bind(KeywordSymbols.StaticBindingSymbol, env, globals).forceAllSolutions();
		// ShadowsBinder, OverridesBinder, VirtualBinder and OverloadsBinder cover the remaining $
		// symbols. Their keyword counterparts get no integer code in this method.
		ShadowsBinder.Bind(KeywordSymbols.ShadowsBindingSymbol, env, globals).forceAllSolutions();
		OverridesBinder.Bind(KeywordSymbols.OverridesBindingSymbol, env, globals).forceAllSolutions();
		VirtualBinder.Bind(KeywordSymbols.VirtualBindingSymbol, env, globals).forceAllSolutions();
		// After this last binder, the next statement builds a DefaultModifierSequence from the
		// same env and globals, casts it to Sexp and forces it. That means it runs only after
		// every definition and binding above has been forced.
		OverloadsBinder.Bind(KeywordSymbols.OverloadsBindingSymbol, env, globals).forceAllSolutions();
		((Sexp)new DefaultModifierSequence(env, globals)).forceAllSolutions();
		// Always returns the constant 1, so the return value carries no status. Any exception
		// thrown by an earlier call leaves the method before this point and skips all later steps.
		return 1;
	}
} // class ModifierBindingsFile
}
