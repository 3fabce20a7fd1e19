/*
 * Installs a runtime's built-in definitions into an environment and keeps a table of shared
 * constant atoms. BuiltinLoader.initialize hands the same Environment and Globals to a fixed
 * series of definers, one per line. Each definer yields a flowable result, and forceAllSolutions
 * is called on it before the next line runs. Two bindings go straight through env.defineVariable
 * with ConditionalClosure3 instances that differ only in their integer argument. PhpLiterals holds
 * public static atoms (integers, characters and strings) and four Compound slots that start out
 * null.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.typechecker;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
    /// <summary>
    /// The fields are public, static and not readonly, so any code can replace one, and every
    /// reader of that field then sees the new value.
    /// </summary>
    [Serializable] public class PhpLiterals {
        /// <summary>
        /// The integer atoms for 0, -1 and 1 are each built once, at type initialization, so every
        /// reader of one of these fields gets that same instance.
        /// </summary>
        public static IntegerAtom ZeroAtom = new IntegerAtom(0);
        public static StringAtom ExceptionName = new StringAtom("Exception");
        public static IntegerAtom MinusOneAtom = new IntegerAtom(-1);
        /// <summary>
        /// The names of PHP superglobals such as _GET, _POST, _COOKIE, _SESSION and _REQUEST are
        /// kept here as string atoms, along with GLOBALS and the HTTP_*_VARS forms.
        /// </summary>
        public static StringAtom HttpPostVarsName = new StringAtom("HTTP_POST_VARS");
        /// <summary>
        /// The operator strings padded with one space on each side, such as " / " and " + ", sit
        /// beside unpadded forms such as "++", "--", "&lt;&lt;" and "&gt;&gt;".
        /// </summary>
        public static StringAtom DivideSeparator = new StringAtom(" / ");
        public static IntegerAtom OneAtom = new IntegerAtom(1);
        public static StringAtom CookieName = new StringAtom("_COOKIE");
        /// <summary>
        /// The single-character atoms are built the same way as the string atoms, one CharacterAtom
        /// per letter or symbol.
        /// </summary>
        public static CharacterAtom CharA = new CharacterAtom('a');
        public static CharacterAtom CharC = new CharacterAtom('c');
        public static StringAtom LanguageElementText = new StringAtom("Language element");
        public static StringAtom SystemName = new StringAtom("System");
        public static StringAtom MultiplySeparator = new StringAtom(" * ");
        public static CharacterAtom CharE = new CharacterAtom('e');
        public static StringAtom IncDecNumericError = new StringAtom("Incrementing/decrementing only supported on numerical types,");
        public static CharacterAtom CharL = new CharacterAtom('l');
        public static StringAtom VariableAssignmentText = new StringAtom("variables assignment");
        public static CharacterAtom CharN = new CharacterAtom('n');
        public static StringAtom DecrementOperator = new StringAtom("--");
        public static StringAtom GetName = new StringAtom("_GET");
        public static CharacterAtom CharQ = new CharacterAtom('q');
        public static CharacterAtom CharR = new CharacterAtom('r');
        public static CharacterAtom CharS = new CharacterAtom('s');
        public static StringAtom RequestName = new StringAtom("_REQUEST");
        public static StringAtom PostName = new StringAtom("_POST");
        public static StringAtom ModuloSeparator = new StringAtom(" % ");
        public static StringAtom ShiftRightOperator = new StringAtom(">>");
        public static CharacterAtom CharU = new CharacterAtom('u');
        public static CharacterAtom DollarChar = new CharacterAtom('$');
        public static CharacterAtom CharT = new CharacterAtom('t');
        public static StringAtom SubtractSeparator = new StringAtom(" - ");
        public static CharacterAtom PercentChar = new CharacterAtom('%');
        public static StringAtom EmptyString = new StringAtom("");
        public static CharacterAtom CharO = new CharacterAtom('o');
        public static CharacterAtom PlusChar = new CharacterAtom('+');
        public static CharacterAtom MinusChar = new CharacterAtom('-');
        public static StringAtom HttpSessionVarsName = new StringAtom("HTTP_SESSION_VARS");
        public static StringAtom AddSeparator = new StringAtom(" + ");
        public static StringAtom SessionName = new StringAtom("_SESSION");
        public static StringAtom OrderedMapSuffix = new StringAtom(".OrderedMap");
        public static StringAtom ShiftLeftOperator = new StringAtom("<<");
        public static StringAtom HttpCookieVarsName = new StringAtom("HTTP_COOKIE_VARS");
        public static StringAtom SetValueName = new StringAtom("SetValue");
        public static StringAtom GlobalsName = new StringAtom("GLOBALS");
        public static StringAtom ConcatSeparator = new StringAtom(" . ");
        public static CharacterAtom EqualsChar = new CharacterAtom('=');
        public static StringAtom ListName = new StringAtom("list");
        public static StringAtom ShiftRightSeparator = new StringAtom(" >> ");
        public static StringAtom ShiftLeftSeparator = new StringAtom(" << ");
        public static StringAtom IncrementOperator = new StringAtom("++");
        public static StringAtom HttpGetVarsName = new StringAtom("HTTP_GET_VARS");
        public static StringAtom SpaceSeparator = new StringAtom(" ");
        public static StringAtom BitwiseStringError = new StringAtom("Bitwise Operator on string");
        public static StringAtom GeneratedAuxName = new StringAtom("generatedAux");
        /// <summary>
        /// These four Compound slots have no initializers, and the static constructor below sets
        /// each one to null.
        /// </summary>
        public static Compound CompoundSlotA;
        public static Compound CompoundSlotB;
        public static Compound CompoundSlotC;
        public static Compound CompoundSlotD;
        /// <summary>
        /// This runs once, before the first use of any static member of PhpLiterals. The field
        /// initializers above run before this body, so every atom already exists when the slots are
        /// set to null.
        /// </summary>
        static PhpLiterals() {
            CompoundSlotA = null;
            CompoundSlotB = null;
            CompoundSlotC = null;
            CompoundSlotD = null;
        }
    }
    /// <summary>
    /// A loader has no fields of its own. Its work is done by initialize, which writes into
    /// whatever Environment it is given.
    /// </summary>
    [Serializable] public class BuiltinLoader : FileBase {
        /// <summary>
        /// Steps run strictly top to bottom. Each result is forced before the next definer is
        /// called, so a definer can rely on every earlier step having finished. The method returns
        /// 1 once the last binding is forced, and it has no other return statement.
        /// </summary>
        public int initialize(Environment env, Globals globals) {
            // CreateEmptyFlow returns Compound.nil, so this line forces nil one more time after
            // the calls made inside that method.
            CreateEmptyFlow(env, globals).forceAllSolutions();
            // The operator groups on this line and the next two are built by constructors that
            // take env and globals. Each new object is forced at once and not kept.
            new ArithmeticOperators(env, globals).forceAllSolutions();
            new StringOperators(env, globals).forceAllSolutions();
            new ComparisonOperators(env, globals).forceAllSolutions();
            // From here on, each definer is given a SymbolCatalog symbol as the name to install
            // under. Trace which definer owns a symbol by the call on its line, not by how the
            // symbol is named.
            RelationConstructor.Install(SymbolCatalog.AssignOperatorSymbol, env, globals).forceAllSolutions();
            // This binds TryToContractOpSymbol directly to a ConditionalClosure3 built with the
            // argument 0. The last line binds the same closure type with the argument 1.
            env.defineVariable(SymbolCatalog.TryToContractOpSymbol, new ConditionalClosure3(0, env, globals)).forceAllSolutions();
            IncrementOperators.Define(SymbolCatalog.StrConcatAssignSymbol, env, globals).forceAllSolutions();
            ShiftOperators.Define(SymbolCatalog.PlusAssignSymbol, env, globals).forceAllSolutions();
            ReduceTypeConstructor.DefineConstructor(SymbolCatalog.MinusAssignSymbol, env, globals).forceAllSolutions();
            BitwiseOperators.Define(SymbolCatalog.MultiplyAssignSymbol, env, globals).forceAllSolutions();
            SolverTypeConstructor.DefineConstructor(SymbolCatalog.DivideAssignSymbol, env, globals).forceAllSolutions();
            DefinitionTypeConstructor.DefineConstructor(SymbolCatalog.ModuloAssignSymbol, env, globals).forceAllSolutions();
            NegationOperators.DefineConstructor(SymbolCatalog.ShiftLeftAssignSymbol, env, globals).forceAllSolutions();
            AmbConstructor.DefineConstructorVariable(SymbolCatalog.ShiftRightAssignSymbol, env, globals).forceAllSolutions();
            ObjectTypeConstructor.DefineTypeInEnvironment(SymbolCatalog.PreIncrementSymbol, env, globals).forceAllSolutions();
            ReferenceOperators.Define(SymbolCatalog.PreDecrementSymbol, env, globals).forceAllSolutions();
            ClassConstructor.DefineConstructor(SymbolCatalog.PostIncrementSymbol, env, globals).forceAllSolutions();
            RuleTypeConstructor.Define(SymbolCatalog.PostDecrementSymbol, env, globals).forceAllSolutions();
            // The final binding gives IncDecOpSymbol a ConditionalClosure3 built with the argument
            // 1, after every other step has been forced.
            env.defineVariable(SymbolCatalog.IncDecOpSymbol, new ConditionalClosure3(1, env, globals)).forceAllSolutions();
            return 1;
        }
        /// <summary>
        /// This calls forceAllSolutions on the shared Compound.nil value many times in a row, then
        /// returns that same value as the Flowable. The result is identical whatever env and
        /// globals are passed in.
        /// </summary>
        public Flowable CreateEmptyFlow(Environment env, Globals globals) {
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            Compound.nil.forceAllSolutions();
            // Because Compound.nil is returned as a Flowable, initialize can force this step's
            // result the same way it forces every other definer's result.
            return Compound.nil;
        }
        /// <summary>
        /// This constructor only runs FileBase's parameterless constructor. With no state of its
        /// own to set up, the new loader is ready for initialize straight away.
        /// </summary>
        public BuiltinLoader(): base() {
        }
    }
}
