/*
 * AtomConstants holds shared atoms built once by its static constructor, and Prelude runs a fixed
 * startup sequence against one environment. initialize calls its steps in order and forces each
 * returned value with forceAllSolutions before the next step starts, so a later step sees whatever
 * an earlier one defined in env. ApplyNamedLookup and ApplyNamedLookupAgain both end by looking up
 * SymbolConstants.Segment in env and applying it to the empty list. ProcessNilList runs
 * ApplyNamedLookup first, so Segment has to be bound in env before initialize is called.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using PHPTyper.Closures8;
using PHPTyper.Closures7;
using parser = Zenletia.Kablok.Runtime.parser;
using sexpressions = Zenletia.Kablok.Runtime.parser.sexpressions;
using evaluator = Zenletia.Kablok.Runtime.evaluator;
using utils = Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures7
{
    [System.Serializable]
    public class AtomConstants
    {
        public static parser.sexpressions.atoms.IntegerAtom IntegerZero;
        public static parser.sexpressions.atoms.StringAtom StringDuringArrowJoin;
        public static parser.sexpressions.atoms.IntegerAtom IntegerMinusOne;
        /// <summary>
        /// The separator string atoms keep a trailing space in their text ("-&gt; ", "| ", ") ", "*
        /// "), while StringOpenParen has none.
        /// </summary>
        public static parser.sexpressions.atoms.StringAtom StringArrow;
        public static parser.sexpressions.atoms.IntegerAtom IntegerOne;
        public static parser.sexpressions.atoms.StringAtom StringEmpty;
        public static parser.sexpressions.atoms.StringAtom StringPipe;
        public static parser.sexpressions.atoms.StringAtom StringCloseParen;
        public static parser.sexpressions.atoms.StringAtom StringOpenParen;
        public static parser.sexpressions.atoms.StringAtom StringStar;
        /// <summary>
        /// Both cached compounds are set to null by the static constructor, so any read before an
        /// assignment elsewhere sees null.
        /// </summary>
        public static parser.sexpressions.compounds.Compound CachedCompound;
        public static parser.sexpressions.compounds.Compound CachedCompoundAlt;
        /// <summary>
        /// The runtime runs this once, before the first access to any static member, so every
        /// reader shares the same atom instances created here.
        /// </summary>
        static AtomConstants()
        {
            IntegerZero = new parser.sexpressions.atoms.IntegerAtom(0L);
            StringDuringArrowJoin = new parser.sexpressions.atoms.StringAtom("during arrow join");
            IntegerMinusOne = new parser.sexpressions.atoms.IntegerAtom(-1L);
            StringArrow = new parser.sexpressions.atoms.StringAtom("-> ");
            IntegerOne = new parser.sexpressions.atoms.IntegerAtom(1L);
            StringEmpty = new parser.sexpressions.atoms.StringAtom("");
            StringPipe = new parser.sexpressions.atoms.StringAtom("| ");
            StringCloseParen = new parser.sexpressions.atoms.StringAtom(") ");
            StringOpenParen = new parser.sexpressions.atoms.StringAtom("(");
            StringStar = new parser.sexpressions.atoms.StringAtom("* ");
            CachedCompound = null;
            CachedCompoundAlt = null;
        }
        public AtomConstants()
        {
        }
    }
    [System.Serializable]
    public class Prelude : utils.FileBase
    {
        /// <summary>
        /// Returns 1 once every step has been forced. An exception from any step skips the steps
        /// after it, which can leave env holding only part of these definitions.
        /// </summary>
        public int initialize(evaluator.environments.Environment env, Globals globals)
        {
            // Runs before any definition below, so the Segment lookup it ends with sees env as the
            // caller passed it in, before BuildSum and the other names are added.
            ApplyNamedLookupAgain(env, globals).forceAllSolutions();
            ProcessNilList(env, globals).forceAllSolutions();
            // Registers a type constructor for PlusKeyword. The next statement binds BuildSum in
            // env to a FlattenClosure created with id 0 over this same env, and forces the value
            // that defineVariable returns.
            TypeDeclaration.DefineTypeConstructor(SymbolConstants.PlusKeyword, env, globals).forceAllSolutions();
            ((sexpressions.Sexp)env.defineVariable(SymbolConstants.BuildSum, new FlattenClosure(0, env, globals))).forceAllSolutions();
            // Defines Arrow through ClearHelper and then registers MultiplyKeyword through
            // TypeRuleConstructor. The last step builds a PropertyPattern over env and globals and
            // forces it as an s-expression.
            ClearHelper.Define(SymbolConstants.Arrow, env, globals).forceAllSolutions();
            TypeRuleConstructor.Register(SymbolConstants.MultiplyKeyword, env, globals).forceAllSolutions();
            ((sexpressions.Sexp)new PropertyPattern(env, globals)).forceAllSolutions();
            return 1;
        }
        /// <summary>
        /// Forces ApplyNamedLookup and a new InterleavingProperty among a series of empty-list
        /// values. The lookup's stream is only forced, not passed on, so it matters only for its
        /// effects, and the value returned is always Compound.nil.
        /// </summary>
        public evaluator.streams.Flowable ProcessNilList(evaluator.environments.Environment env, Globals globals)
        {
            ApplyNamedLookup(env, globals).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)new InterleavingProperty(env, globals)).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return parser.sexpressions.compounds.Compound.nil;
        }
        /// <summary>
        /// Forces the empty list repeatedly and then returns the result of applying the Segment
        /// value without forcing it, so the caller decides whether to force it.
        /// </summary>
        public evaluator.streams.Flowable ApplyNamedLookup(evaluator.environments.Environment env, Globals globals)
        {
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // Passes null as exp. If Segment holds a SegmentClosure, null is not the all-solutions
            // marker, so a matching argument shape yields only the head frame's result. A rejected
            // shape throws OutOfTheLanguageException, because null is not a SymbolAtom.
            return env.lookupVariable(SymbolConstants.Segment).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
        }
        /// <summary>
        /// Has the same body as ApplyNamedLookup. initialize calls this method directly and reaches
        /// the other one through ProcessNilList, so the Segment value is applied twice during
        /// startup.
        /// </summary>
        public evaluator.streams.Flowable ApplyNamedLookupAgain(evaluator.environments.Environment env, Globals globals)
        {
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((sexpressions.Sexp)parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            return env.lookupVariable(SymbolConstants.Segment).apply(parser.sexpressions.compounds.Compound.nil, null, globals);
        }
    }
}
