/*
 * Sets up a module of an s-expression runtime: a table of shared literal atoms, plus a loader
 * whose initialize binds the module's primitives into a given environment. initialize runs a fixed
 * sequence. It forces the value from ForceEmptyStream, binds six context tags, and forces the
 * result of InvokeEntryFunction, which applies whatever is bound to WellKnownSymbols.Segment. It
 * then installs three properties and a series of constructors keyed by well-known symbols. Each
 * step is cast to Sexp and given forceAllSolutions, so each is evaluated eagerly and strictly in
 * order. The environment passed in is the state all the steps share, so Segment must already be
 * resolvable from it before initialize runs.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using RuntimeParser = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.Closures6 {
#pragma warning disable RCS1118
#pragma warning disable RCS1037

    /// <summary>
    /// Holds the atoms that the module's code shares. The fields are public static and not
    /// readonly, so any caller can replace one and every later reader sees the new value. The class
    /// has no instance fields, so serializing an instance carries none of these values.
    /// </summary>
    [System.Serializable]
    public class SexpLiterals {

        public static CharacterAtom OpenBrace = new CharacterAtom('{');
        public static CharacterAtom OpenParen = new CharacterAtom('(');
        public static CharacterAtom Hash = new CharacterAtom('#');
        public static CharacterAtom DollarSign = new CharacterAtom('$');
        /// <summary>
        /// Zero and One wrap the long literals 0L and 1L, so both are 64-bit integer atoms holding
        /// 0 and 1.
        /// </summary>
        public static IntegerAtom Zero = new IntegerAtom(0L);
        public static IntegerAtom One = new IntegerAtom(1L);
        public static StringAtom StaticConstructorLabel = new StringAtom("Static Constructor call");
        public static StringAtom ScopeSeparator = new StringAtom("::");
        public static StringAtom CodeElementLabel = new StringAtom("Code Element");
        /// <summary>
        /// The CachedCompound fields start as null and no code in this class assigns them, so
        /// anything reading one must cope with null until some caller stores a compound there.
        /// </summary>
        public static RuntimeParser CachedCompound1 = null;
        public static StringAtom DummyObjectClass = new StringAtom("dummy_object_class");
        public static StringAtom VariableVariableLabel = new StringAtom("Variable variable");
        public static RuntimeParser CachedCompound2 = null;
        public static StringAtom BaseKeyword = new StringAtom("base");
        public static RuntimeParser CachedCompound3 = null;
        public static StringAtom DotScopeLabel = new StringAtom("DotScope");
        public static RuntimeParser CachedCompound4 = null;
        public static RuntimeParser CachedCompound5 = null;
        public static StringAtom ScalarTag = new StringAtom("scalar");
        public static RuntimeParser CachedCompound6 = null;
        public static RuntimeParser CachedCompound7 = null;
        public static StringAtom ObjectArrayTag = new StringAtom("object[]");
        public static StringAtom ArrayTag = new StringAtom("array");
        public static StringAtom ListTag = new StringAtom("list");
        /// <summary>
        /// TypeSeparator carries a space on each side of the colon, unlike ScopeSeparator's "::"
        /// with no spaces, so the two strings are not interchangeable when text is built or
        /// compared.
        /// </summary>
        public static StringAtom TypeSeparator = new StringAtom(" : ");
        public static StringAtom EmptyString = new StringAtom("");
        public static StringAtom EmptyParens = new StringAtom("()");
        public static StringAtom Ampersand = new StringAtom("&");
        public static StringAtom Dot = new StringAtom(".");
        public static StringAtom ThisKeyword = new StringAtom("this");
        public static StringAtom OrderedMapTag = new StringAtom("OrderedMap");
        public static StringAtom GetValueName = new StringAtom("GetValue");
        public static StringAtom QuestionMarkSpace = new StringAtom("? ");
        public static RuntimeParser CachedCompound8 = null;
        public static RuntimeParser CachedCompound9 = null;
        public static RuntimeParser CachedCompound10 = null;

    }


    /// <summary>
    /// Loads this module's primitives into an environment through its FileBase initialize override.
    /// The two Flowable helpers are public, but within this class only initialize calls them.
    /// </summary>
    [System.Serializable]
    public class PrimitiveLoader : FileBase {

        #region Initialize Method

        /// <summary>
        /// The order of steps matters. The context tags are defined before the entry function is
        /// applied, so that function can already look them up. WellKnownSymbols.DollarId is first
        /// passed to ModuleConstructor.DefineConstructor and then bound again by defineVariable to
        /// a MatchClosure built with 0. Moving either of those calls changes which definition is
        /// made last under that name. An exception from any step ends initialization, and the steps
        /// after it are not run.
        /// </summary>
        public override int initialize(Environment env, Globals globals) {
            ((Sexp)ForceEmptyStream(env, globals)).forceAllSolutions();
            // The context classifications (looked up, compared with equal and defined nowhere
            // else): each tag is its own symbol; the constructors below default to expression-name.
            foreach (SymbolAtom tag in new SymbolAtom[] { WellKnownSymbols.ExpressionName, WellKnownSymbols.TypeName, WellKnownSymbols.MethodName, WellKnownSymbols.ConstructorName, WellKnownSymbols.ConstantName, Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ambiguous-name") })
                ((Sexp)env.defineVariable(tag, tag)).forceAllSolutions();
            ((Sexp)InvokeEntryFunction(env, globals)).forceAllSolutions();
            ((Sexp)(new TypeMarkerProperty(env, globals))).forceAllSolutions();
            ((Sexp)(new SingleElementProperty(env, globals))).forceAllSolutions();
            ((Sexp)(new TypedPairProperty(env, globals))).forceAllSolutions();
            ((Sexp)TypeDefinition.RegisterTypeConstructor(WellKnownSymbols.DollarQuestion, env, globals)).forceAllSolutions();
            ((Sexp)PredicateConstructor.Install(WellKnownSymbols.DollarArrayAccess, env, globals)).forceAllSolutions();
            ((Sexp)ClassDefinition.DefineClassType(WellKnownSymbols.DollarDot, env, globals)).forceAllSolutions();
            ((Sexp)TypeDeclaration.RegisterType(WellKnownSymbols.DollarScope, env, globals)).forceAllSolutions();
            ((Sexp)AssignPrimitive.Define(WellKnownSymbols.DollarRef, env, globals)).forceAllSolutions();
            ((Sexp)ModuleTypeConstructor.DefineTypeConstructor(WellKnownSymbols.DollarMapVariableParams, env, globals)).forceAllSolutions();
            ((Sexp)ModuleConstructor.DefineConstructor(WellKnownSymbols.DollarId, env, globals)).forceAllSolutions();
            ((Sexp)env.defineVariable(WellKnownSymbols.DollarId, new MatchClosure(0, env, globals))).forceAllSolutions();
            ((Sexp)RelationConstructor.DefineConstructor(WellKnownSymbols.DollarNewArray, env, globals)).forceAllSolutions();
            ((Sexp)PairTypeConstructor.Define(WellKnownSymbols.DollarArrow, env, globals)).forceAllSolutions();
            ((Sexp)RuleTypeConstructor.DefineType(WellKnownSymbols.DollarNewList, env, globals)).forceAllSolutions();
            // The constant 1 is returned on every path that completes, whatever the steps
            // produced. A failure shows only as an exception and never as a different return
            // value.
            return 1;
        }

        #endregion

        #region Flowable-Returning Method

        /// <summary>
        /// Forces RuntimeParser.nil repeatedly, then looks up Segment in env and applies it. The
        /// call passes nil as the argument list, null as the second argument and the given globals.
        /// The Flowable it returns is handed back unforced, and initialize is what forces it.
        /// </summary>
        public Flowable InvokeEntryFunction(Environment env, Globals globals) {
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            // lookupVariable is resolved against env at call time, so Segment must be bound before
            // initialize reaches this step. The six context tags defined just before are therefore
            // visible to whatever Segment runs.
            return env.lookupVariable(WellKnownSymbols.Segment).apply(RuntimeParser.nil, null, globals);
        }

        #endregion

        #region Rule-Flowable Metod

        /// <summary>
        /// Forces RuntimeParser.nil many times and returns nil itself as the Flowable. initialize
        /// casts that result to Sexp and forces it again as its very first step, before any
        /// variable is defined.
        /// </summary>
        public Flowable ForceEmptyStream(Environment env, Globals globals) {
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            ((Sexp)RuntimeParser.nil).forceAllSolutions();
            // The shared nil is returned rather than a new object. The caller's forceAllSolutions
            // therefore acts on the same value forced by each line above.
            return RuntimeParser.nil;
        }

        #endregion

    }

}
