/*
 * Registers the mapping module's primitives in a Kablok evaluator environment and holds the atom
 * constants they share. PrimitiveRegistrar.initialize is the entry point. It forces the empty
 * compound through ForceEmptyCompound, then binds each MappingSymbols name to a closure with a
 * numeric index, built over the same env and globals, and forces each definition as soon as it is
 * made. Three helper methods each adjoin an empty PairFrame to env and return the child
 * environment, which initialize stores under a symbol so later code can evaluate in it.
 * PrimitiveConstants holds public static atoms, created when the type is first initialized, plus
 * compound caches, one of which initialize fills on first use.
 */
using Zenletia.PHPCA.LogicClosures;

#pragma warning disable 109

namespace Zenletia.PHPCA.LogicClosures {
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator.unifier;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.utils;
	/// <summary>
	/// Serializable changes nothing for these members: they are all static, and serialization
	/// covers only instance fields. Each field is public and not readonly, so one atom instance is
	/// shared by every reader, and any assignment to a field is seen by all later readers. Some
	/// atoms hold the same text in different atom types, such as CharDot and DotString, so the
	/// field chosen decides which type the consuming code receives.
	/// </summary>
	[System.Serializable]
	public class PrimitiveConstants {
		/// <summary>
		/// Ends in a space, so a name appended straight after it reads "NOT-MAP name"; the
		/// EXTENSIBILITY, CUSTOM and INTERNAL variants below keep the same trailing space.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom NotMapPrefix=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("NOT-MAP ");
		/// <summary>
		/// Each Char field wraps one character in a CharacterAtom and is named after the character
		/// it holds; CharUpperR is the only uppercase letter among them, so it is a different atom
		/// from a lowercase r.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharW=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('w');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharX=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('x');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharSlash=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('/');
		/// <summary>
		/// Integer atoms are built from long literals (0L here, 1L and -1L below), so the values
		/// are given as 64-bit numbers.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerZero=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(0L);
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ContactDevelopmentMessage=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Please Contact Development");
		/// <summary>
		/// Has no trailing space, unlike MappingLabel's "Mapping: ", so text appended straight
		/// after it gives "Result Map:x" unless a separator such as CharSpace is joined in between.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ResultMapLabel=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Result Map:");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerOne=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(1L);
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharColon=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom(':');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom IntegerMinusOne=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(-1L);
		/// <summary>
		/// Literal text that already contains both parentheses; it is not assembled from
		/// OpenParenString and CloseParenString.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ReturningMessage=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Returning ()");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EmptyString=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("");
		/// <summary>
		/// CharDot and DotString both hold a single dot, but one is a CharacterAtom and the other a
		/// StringAtom; code that compares or joins atoms gets whichever type the field it reads
		/// names.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharDot=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('.');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DotString=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".");
		/// <summary>
		/// The parenthesis fields are StringAtoms, not CharacterAtoms. No initializer in this class
		/// reads another field, so their textual order here has no effect on their values.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CloseParenString=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(")");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom OpenParenString=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("(");
		/// <summary>
		/// Supplies the single element of the list (unknown) that initialize builds for
		/// CachedCompoundD and passes to the DollarId function when it computes ClassBeingMapped.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom UnknownName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("unknown");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ExtensibilityNotMapPrefix=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("EXTENSIBILITY NOT-MAP ");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CustomNotMapPrefix=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("CUSTOM-NOT-MAP ");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundA=null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundB=null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundC=null;
		/// <summary>
		/// Starts null. The first initialize call builds the one-element list from UnknownName and
		/// Compound.nil and stores it here. Later calls find it non-null and reuse that same
		/// compound object instead of building a new one.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound CachedCompoundD=null;
		/// <summary>
		/// Ends with a dot, so a member name appended directly forms a dotted path, for example
		/// dummypackage.dummyclass.foo.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DummyClassPrefix=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummypackage.dummyclass.");
		/// <summary>
		/// Holds the bare text Enclosing_Instance. Appended after DummyClassPrefix, it would read
		/// dummypackage.dummyclass.Enclosing_Instance.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom EnclosingInstanceName=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Enclosing_Instance");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharUnderscore=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('_');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharA=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('a');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharC=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('c');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharD=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('d');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom FieldsLabel=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Fields");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharSpace=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom(' ');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharH=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('h');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharI=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('i');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharE=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('e');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom InternalNotMapPrefix=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("INTERNAL-NOT-MAP ");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharL=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('l');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharM=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('m');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharN=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('n');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharO=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('o');
		/// <summary>
		/// Ends with a space, so a name appended directly reads "Mapping: name"; compare
		/// ResultMapLabel, which has no trailing space.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MappingLabel=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Mapping: ");
		/// <summary>
		/// Holds the digit 3 as a character. It is a CharacterAtom, not an IntegerAtom like
		/// IntegerOne, so it carries text rather than the number 3.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharThree=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('3');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharUpperR=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('R');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharS=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('s');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharT=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('t');
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom CharP=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CharacterAtom('p');
	}
	
	/// <summary>
	/// Does the registration through initialize and three environment builders. It inherits from
	/// FileBase and declares no fields of its own, so every value it creates ends up bound in env
	/// or cached in PrimitiveConstants.
	/// </summary>
	[System.Serializable]
	public class PrimitiveRegistrar : Zenletia.Kablok.Runtime.utils.FileBase {
		/// <summary>
		/// Each defineVariable result is cast to Sexp and forced with forceAllSolutions on the
		/// spot, so every step finishes before the next one starts. Closures of one class differ
		/// only by their integer index. Several symbols are defined more than once in a row
		/// (AddReferences, GetExtensibilityMapRec, GetExtensibilityMap, MtMap4, MtMap2,
		/// HeaderLocation, ChangeExtensions). The effect of each repeat rests on how defineVariable
		/// treats an existing binding, so keep these calls in their current order. ClassBeingMapped
		/// is the only computed value: DollarId applied to the list (unknown), with a null Flowable
		/// argument.
		/// </summary>
		public int initialize(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			ForceEmptyCompound(env, globals).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MapsNewVar, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new PatternRuleClosure(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new SymbolProperty(env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new TypedSymbolProperty(env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ExtractRef, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new PatternRuleClosure(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ClassBeingMapped, env.lookupVariable(MappingSymbols.DollarId).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(((object)PrimitiveConstants.CachedCompoundD != null) ? (PrimitiveConstants.CachedCompoundD) : (PrimitiveConstants.CachedCompoundD = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(PrimitiveConstants.UnknownName), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null), globals)))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.CurrentClassName, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new PatternRuleClosure(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.AddReferences, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new PatternRuleClosure(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.AddReferences, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetMapParamType, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetCastedResult, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetMapsCounterKeyInfo, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxClosure(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetSingleMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxClosure(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetExtensibilityMapRec, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxClosure(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetExtensibilityMapRec, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RelationClosure(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetExtensibilityMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RelationClosure(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetExtensibilityMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RelationClosure(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetExtensibilityMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new StringPrimitives(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.GetExtensibilityMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new StringPrimitives(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ParentsMapIsNotMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new StringPrimitives(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.UpdateApiMappingCounter, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new StringPrimitives(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap4, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap4, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap3, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure2(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure2(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure2(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure2(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure3(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure3(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure3(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap2, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new RuleClosure3(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.MtMap, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SpecialFormClosure(0, env, globals))))).forceAllSolutions();
			// not-map: the marker a map answers for a call it leaves untranslated; maps look it up as
			// a variable and StringPrimitives compares results with it, so it names itself (as the
			// marker symbols of the precedence rules module do) and nothing else binds it.
			env.defineVariable(MappingSymbols.NotMap, MappingSymbols.NotMap).forceAllSolutions();
			// Defines the DollarJoker type constructor before the three environments below are
			// built, so those child environments, and the closures created in them, are made only
			// after this definition exists in env. Its result is forced directly, without the Sexp
			// cast used elsewhere.
			ModuleTypeConstructor.DefineTypeConstructor(MappingSymbols.DollarJoker, env, globals).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.JokerEnvironment1, ExtendWithSelfFrame(env, globals)))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.JokerEnvironment2, ExtendWithControlFrame(env, globals)))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.SpecialMapsEnv, AdjoinEmptyFrame(env, globals)))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.HeaderLocation, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new ContinuationPrimitives(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.HeaderLocation, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new ContinuationPrimitives(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.HeaderLocation, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new ContinuationPrimitives(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ChangeExtensions, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure2(0, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ChangeExtensions, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure2(1, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ChangeExtensions, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure2(2, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ChangeExtensions, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SyntaxRuleClosure2(3, env, globals))))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(MappingSymbols.ChangeExtensions, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new IoPrimitives(0, env, globals))))).forceAllSolutions();
			// Returns 1 on every path that reaches this line. The value carries no status from the
			// definitions above.
			return 1;
		}
		
		/// <summary>
		/// Returns a child of env that has one empty PairFrame on top and makes no bindings in it;
		/// initialize stores it as SpecialMapsEnv. Reassigning the env parameter changes only the
		/// local variable, so the caller's variable still refers to the original environment. The
		/// Environment is returned as a Flowable so that it can be bound as a variable's value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AdjoinEmptyFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			return env;
		}
		
		/// <summary>
		/// Builds the value that initialize stores as JokerEnvironment2: a new empty frame over env
		/// whose one binding made here is PercentJoker, set to ContinuationPrimitives with index 0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendWithControlFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			// Both the definition and the closure use the child environment, not the caller's env,
			// so PercentJoker is bound only in JokerEnvironment2. Unlike the definitions in
			// initialize, the result of defineVariable is not forced here.
			env.defineVariable(MappingSymbols.PercentJoker, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new ContinuationPrimitives(0, env, globals)));
			return env;
		}
		
		/// <summary>
		/// Builds the value that initialize stores as JokerEnvironment1: a new empty frame over env
		/// that holds PercentDot. PercentDot is first bound to its own symbol and then to
		/// SpecialFormClosure with index 3, which is built over the child environment. Which
		/// binding a lookup finds rests on how defineVariable handles the second definition, so
		/// keep the two in this order.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtendWithSelfFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			env.defineVariable(MappingSymbols.PercentDot, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(MappingSymbols.PercentDot));
			env.defineVariable(MappingSymbols.PercentDot, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SpecialFormClosure(3, env, globals)));
			return env;
		}
		
		/// <summary>
		/// Forces Compound.nil repeatedly and then returns it. It reads neither argument and binds
		/// nothing. initialize calls it as its first step and forces the returned nil once more.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ForceEmptyCompound(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)).forceAllSolutions();
			// Returns the same Compound.nil that was forced above, so callers always get the empty
			// list.
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
	}
}
