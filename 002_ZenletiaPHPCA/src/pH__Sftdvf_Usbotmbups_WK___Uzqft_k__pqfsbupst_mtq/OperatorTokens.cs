/*
 * OperatorTokens keeps shared StringAtom constants. Most are operator spellings: some are padded
 * with one space on each side and some are bare. It also holds a few names, a message, and three
 * Compound slots that start as null. PreludeFile.initialize is a fixed start-up sequence. It first
 * runs ForceNilSolutions, then hands a series of KnownSymbols entries, one at a time, to static
 * methods on other classes, together with the same env and globals. Each returned result is forced
 * with forceAllSolutions before the next line runs, and the sequence reports 1 when done.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
    using Zenletia.Kablok.Runtime.filesystem;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.applications;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.matcher;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using System;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

    /// <summary>
    /// Static fields are not part of an instance's serialized state, so marking this class
    /// Serializable leaves these shared atoms out of any serialized object.
    /// </summary>
    [Serializable]
    public class OperatorTokens
  {
      /// <summary>
      /// Each field is public, static and not readonly: every user shares one StringAtom instance,
      /// and assigning a field replaces it for all of them. Comparison spellings such as this one
      /// carry no surrounding spaces.
      /// </summary>
      public static StringAtom GreaterOrEqualOp = new StringAtom(">=");
      
      /// <summary>
      /// Padded spelling; AmpersandOp holds the bare single character, so pick the field whose
      /// spacing the surrounding text needs.
      /// </summary>
      public static StringAtom BitwiseAndOp = new StringAtom(" & ");
      
      /// <summary>
      /// Padded with spaces, unlike ShiftLeftToken, which holds the same two characters with none.
      /// </summary>
      public static StringAtom ShiftLeftOp = new StringAtom(" << ");
      
      /// <summary>
      /// Word operators are padded too, giving " Or " with one space on either side.
      /// </summary>
      public static StringAtom LogicalOrOp = new StringAtom(" Or ");
      
      /// <summary>
      /// A plain name rather than an operator, stored without padding.
      /// </summary>
      public static StringAtom SystemName = new StringAtom("System");
      
      public static StringAtom BitwiseOrOp = new StringAtom(" | ");
      
      public static StringAtom AmpersandOp = new StringAtom("&");
      
      /// <summary>
      /// The space comes before the parenthesis only; OpenParenSpaced puts its space after, so the
      /// pair wraps inner text as "( x )".
      /// </summary>
      public static StringAtom CloseParenSpaced = new StringAtom(" )");
      
      public static StringAtom CaretOp = new StringAtom("^");
      
      public static StringAtom EmptyString = new StringAtom("");
      
      public static StringAtom BitwiseXorOp = new StringAtom(" ^ ");
      
      /// <summary>
      /// Padded counterpart of TildeOp.
      /// </summary>
      public static StringAtom BitwiseNotSpaced = new StringAtom(" ~ ");
      
      public static StringAtom AddOp = new StringAtom(" + ");
      
      public static StringAtom LogicalAndOp = new StringAtom(" And ");
      
      public static StringAtom ShiftRightOp = new StringAtom(" >> ");
      
      /// <summary>
      /// Three-character strict equality, kept as its own atom beside EqualOp's two characters.
      /// </summary>
      public static StringAtom StrictEqualOp = new StringAtom("===");
      
      public static StringAtom ModuloOp = new StringAtom(" % ");
      
      public static StringAtom EqualOp = new StringAtom("==");
      
      public static StringAtom LogicalXorOp = new StringAtom(" Xor ");
      
      /// <summary>
      /// The dot is padded like the arithmetic operators, giving " . ".
      /// </summary>
      public static StringAtom DotOp = new StringAtom(" . ");
      
      public static StringAtom LessThanOp = new StringAtom("<");
      
      public static StringAtom OpenParenSpaced = new StringAtom("( ");
      
      public static StringAtom GreaterThanOp = new StringAtom(">");
      
      public static StringAtom PipeOp = new StringAtom("|");
      
      public static StringAtom TildeOp = new StringAtom("~");
      
      /// <summary>
      /// A dotted member name rather than an operator symbol.
      /// </summary>
      public static StringAtom OrderedMapAppendName = new StringAtom("OrderedMap.Append");
      
      public static StringAtom NotOp = new StringAtom(" ! ");
      
      /// <summary>
      /// A name stored as a plain word, unlike the symbolic ShiftRightOp and ShiftRightToken.
      /// </summary>
      public static StringAtom UnsignedShiftName = new StringAtom("URShift");
      
      public static StringAtom MultiplyOp = new StringAtom(" * ");
      
      public static StringAtom StrictNotEqualOp = new StringAtom("!==");
      
      /// <summary>
      /// Message text rather than a token; its spaces belong to the words and are not padding.
      /// </summary>
      public static StringAtom BitwiseOnStringMessage = new StringAtom("Bitwise Operator on string");
      
      public static StringAtom SubtractOp = new StringAtom(" - ");
      
      /// <summary>
      /// A single space, for joining pieces that carry no padding of their own.
      /// </summary>
      public static StringAtom SpaceText = new StringAtom(" ");
      
      public static StringAtom GetTypeName = new StringAtom("GetType");
      
      public static StringAtom LessOrEqualOp = new StringAtom("<=");
      
      /// <summary>
      /// Bare form of ShiftLeftOp.
      /// </summary>
      public static StringAtom ShiftLeftToken = new StringAtom("<<");
      
      public static StringAtom NotEqualOp = new StringAtom("!=");
      
      public static StringAtom DivideOp = new StringAtom(" / ");
      
      public static StringAtom ExceptionName = new StringAtom("Exception");
      
      /// <summary>
      /// Bare form of ShiftRightOp.
      /// </summary>
      public static StringAtom ShiftRightToken = new StringAtom(">>");
      
      /// <summary>
      /// These three Compound slots start as null, so any code reading them must allow for null
      /// until something assigns them.
      /// </summary>
      public static Compound ReservedCompoundA = null;
      
      public static Compound ReservedCompoundB = null;
      
      public static Compound ReservedCompoundC = null;
  }
  
  /// <summary>
  /// Declares no fields of its own; everything it does goes through the env and globals passed to
  /// initialize.
  /// </summary>
  [Serializable]
    public class PreludeFile: FileBase
    {
      /// <summary>
      /// Every step uses the same env and globals, and each forceAllSolutions call finishes before
      /// the next line starts. As a result, each definer runs only after all earlier ones have been
      /// forced in the same environment.
      /// </summary>
      public int initialize (Environment env, Globals globals)
      {
        // The nil-forcing helper runs first, and the nil it returns is forced once more here
        // before any symbol is handed out.
        this.ForceNilSolutions(env, globals).forceAllSolutions();
        // From here on, each line gives one KnownSymbols entry plus the shared env and globals to
        // a different class's static method, then forces what it returns.
        LibraryConstructor.DefineConstructor(KnownSymbols.DollarStrConcat, env, globals).forceAllSolutions();
        // DollarPlus is handed to two classes in turn, RuleConstructor first and PrimitiveRule03
        // second, both against the same environment.
        RuleConstructor.DefineRuleConstructor(KnownSymbols.DollarPlus, env, globals).forceAllSolutions();
        PrimitiveRule03.Register(KnownSymbols.DollarPlus, env, globals).forceAllSolutions();
        // DollarMinus likewise goes to two classes in turn, PuzzleType first and
        // RuleSetConstructor second.
        PuzzleType.DefinePuzzleType(KnownSymbols.DollarMinus, env, globals).forceAllSolutions();
        RuleSetConstructor.Register(KnownSymbols.DollarMinus, env, globals).forceAllSolutions();
        RelationConstructor.DefineConstructor(KnownSymbols.DollarStar, env, globals).forceAllSolutions();
        RelationConstructor2.DefineConstructor(KnownSymbols.DollarSlash, env, globals).forceAllSolutions();
        PairConstructor.DefineConstructor(KnownSymbols.DollarPercent, env, globals).forceAllSolutions();
        RelationType.DefineRelation(KnownSymbols.DollarShiftLeft, env, globals).forceAllSolutions();
        ModuleTypeConstructor.DefineType(KnownSymbols.DollarShiftRight, env, globals).forceAllSolutions();
        TypeCheckConstructor.DefineTypeCheck(KnownSymbols.DollarUnsignedShiftRight, env, globals).forceAllSolutions();
        ListRuleConstructor.DefineConstructor(KnownSymbols.DollarAnd, env, globals).forceAllSolutions();
        ModuleType.DefineConstructor(KnownSymbols.DollarOr, env, globals).forceAllSolutions();
        StreamTypeConstructor.DefineTypeConstructor(KnownSymbols.DollarXor, env, globals).forceAllSolutions();
        CoreTypeConstructor.DefineType(KnownSymbols.DollarBang, env, globals).forceAllSolutions();
        PatternTypeConstructor.Define(KnownSymbols.DollarBitAnd, env, globals).forceAllSolutions();
        PrimitiveRule17.Register(KnownSymbols.DollarEqualBitAnd, env, globals).forceAllSolutions();
        AmbTypeConstructor.DefineAmbType(KnownSymbols.DollarBitOr, env, globals).forceAllSolutions();
        TypeDefinition.DefineType(KnownSymbols.DollarEqualBitOr, env, globals).forceAllSolutions();
        RelationConstructor3.DefineConstructor(KnownSymbols.DollarBitXor, env, globals).forceAllSolutions();
        RelationConstructor4.DefineRelation(KnownSymbols.DollarEqualBitXor, env, globals).forceAllSolutions();
        SingletonType.Define(KnownSymbols.DollarBitNot, env, globals).forceAllSolutions();
        // RelationType2 exposes its step as run rather than a Define-style method, but it takes
        // the same symbol, env and globals.
        RelationType2.run(KnownSymbols.DollarLess, env, globals).forceAllSolutions();
        DefinitionConstructor.DefineTypeConstructor(KnownSymbols.DollarLessEqual, env, globals).forceAllSolutions();
        ListAppendConstructor.DefineConstructor(KnownSymbols.DollarGreater, env, globals).forceAllSolutions();
        PairTypeConstructor.DefineTypeConstructor(KnownSymbols.DollarGreaterEqual, env, globals).forceAllSolutions();
        RuleTypeConstructor.DefineTypeConstructor(KnownSymbols.DollarNotEqual, env, globals).forceAllSolutions();
        ObjectTypeConstructor.DefineConstructor(KnownSymbols.DollarEqualEqual, env, globals).forceAllSolutions();
        PrimitiveRule29.Define(KnownSymbols.DollarNotEqualEqual, env, globals).forceAllSolutions();
        ListTypeConstructor.DefineTypeVariable(KnownSymbols.DollarTripleEqual, env, globals).forceAllSolutions();
        PrimitiveRule31.Define(KnownSymbols.DollarAt, env, globals).forceAllSolutions();
        // The result is the constant 1 whatever the calls returned; a failure can surface only as
        // an exception from one of the lines above.
        return 1;
      }
      
      /// <summary>
      /// Casts Compound.nil to Sexp and calls forceAllSolutions on it 38 times in a row, without
      /// touching env or globals, then returns the same nil as a Flowable.
      /// </summary>
      public Flowable ForceNilSolutions (Environment env, Globals globals)
      {
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        ((Sexp) (Compound.nil)).forceAllSolutions();
        // initialize forces this returned nil once more, so nil is forced 39 times in all during
        // one start-up.
        return ((Flowable) (Compound.nil));
      }

      /// <summary>
      /// Takes no arguments and sets nothing; an instance is usable as soon as it exists, and
      /// initialize does all the work.
      /// </summary>
      public PreludeFile ()
    {
    }
  }
}
