/*
 * Defines shared symbol atoms and string constants, plus a ModuleInitializer that runs a fixed
 * sequence of top-level forms against a given environment. Symbols and ArgumentSlots hold only
 * static data: their fields are created when each type is first initialized and are then read as
 * shared constants. initialize runs the prelude, then the type rule for the :rest keyword, then a
 * pair-property form. Each step's stream is forced to completion before the next step starts, and
 * the method returns 1. The prelude forces ApplySegment first, and ApplySegment ends by applying
 * the environment's segment function to an empty argument list.
 */
namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq {
    using System;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.operators;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.errors;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.translator;
    using Zenletia.Kablok.Runtime.translator.runtycs;
    using Zenletia.Kablok.Runtime.utils;
    using Zenletia.Kablok.Runtime.exceptions;
    using System.Resources;
    using Zenletia.Kablok.Runtime.evaluator.streams.parallels;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.operators.specials.easters;
    using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
    
    [Serializable]
    public partial class Symbols
    {
        /// <summary>
        /// Each field is set by a static initializer that passes the symbol's printed name to
        /// SymbolTable.getSymbol. These initializers run in textual order when Symbols is first
        /// used, before any field can be read.
        /// </summary>
        public static SymbolAtom DominantTypeSymbol = SymbolTable.getSymbol("dominanttype");
        public static SymbolAtom CloneSymbol = SymbolTable.getSymbol("clone");
        public static SymbolAtom GetContextSymbol = SymbolTable.getSymbol("getcontext");
        public static SymbolAtom ToStringSymbol = SymbolTable.getSymbol("tostring");
        public static SymbolAtom SameSymbol = SymbolTable.getSymbol("same?");
        public static SymbolAtom NSymbol = SymbolTable.getSymbol("n");
        public static SymbolAtom SSymbol = SymbolTable.getSymbol("s");
        public static SymbolAtom StaticSymbol = SymbolTable.getSymbol("static");
        /// <summary>
        /// FindHashOperation.apply compares its exp argument to this field by reference. Only this
        /// exact atom, as stored here, selects the flatmap path and the empty-stream fallback.
        /// </summary>
        public static SymbolAtom CallXOperatorSymbol = SymbolTable.getSymbol("callxoperator");
        public static SymbolAtom SetDynamicSymbol = SymbolTable.getSymbol("setdynamic");
        public static SymbolAtom StringAppendSymbol = SymbolTable.getSymbol("string-append");
        public static SymbolAtom SetStaticSymbol = SymbolTable.getSymbol("setstatic");
        public static SymbolAtom VbTypeSymbol = SymbolTable.getSymbol("vbtype");
        public static SymbolAtom PossibleBugSymbol = SymbolTable.getSymbol("possible-bug");
        public static SymbolAtom R0Symbol = SymbolTable.getSymbol("r0");
        public static SymbolAtom TConstraintSymbol = SymbolTable.getSymbol("tconstraint");
        /// <summary>
        /// This is the atom that initialize passes to TypeDefinitionForm.DefineTypeRule.
        /// </summary>
        public static SymbolAtom RestKeywordSymbol = SymbolTable.getSymbol(":rest");
        public static SymbolAtom RSymbol = SymbolTable.getSymbol("r");
        public static SymbolAtom SomeInSegmentSymbol = SymbolTable.getSymbol("some-in-segment?");
        public static SymbolAtom DynamicSymbol = SymbolTable.getSymbol("dynamic");
        public static SymbolAtom InitialSymbol = SymbolTable.getSymbol("initial");
        public static SymbolAtom FlatSymbol = SymbolTable.getSymbol("flat");
        public static SymbolAtom ContextSymbol = SymbolTable.getSymbol("context");
        /// <summary>
        /// ApplySegment looks this symbol up in the environment at the moment it runs, so it uses
        /// whatever binding is present at that time.
        /// </summary>
        public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
        public static SymbolAtom JointSymbol = SymbolTable.getSymbol("joint");
        public static SymbolAtom ToRefSymbol = SymbolTable.getSymbol("toref");
        public static SymbolAtom R1Symbol = SymbolTable.getSymbol("r1");
        public static SymbolAtom R2Symbol = SymbolTable.getSymbol("r2");
        public static SymbolAtom TheSymbol = SymbolTable.getSymbol("the");
        public static SymbolAtom NewDynSymbol = SymbolTable.getSymbol("newdyn");
        public static SymbolAtom NewStaticSymbol = SymbolTable.getSymbol("newstatic");
        public static SymbolAtom MSymbol = SymbolTable.getSymbol("m");
        public static SymbolAtom TidSymbol = SymbolTable.getSymbol("tid");
        public static SymbolAtom NullSymbol = SymbolTable.getSymbol("*null*");
        public static SymbolAtom PlusSymbol = SymbolTable.getSymbol("+");
        public static SymbolAtom ThrowSymbol = SymbolTable.getSymbol("throw");
        public static SymbolAtom AdjustContextSymbol = SymbolTable.getSymbol("adjust-context");
        public static SymbolAtom SetContextSymbol = SymbolTable.getSymbol("setcontext");
        public static SymbolAtom MemberSymbol = SymbolTable.getSymbol("member");
        /// <summary>
        /// Names that start with a colon, here and in the other Keyword fields, are passed to
        /// getSymbol unchanged like every other name; this class does nothing special with them.
        /// </summary>
        public static SymbolAtom BangKeywordSymbol = SymbolTable.getSymbol(":!");
        public static SymbolAtom SetStrengthSymbol = SymbolTable.getSymbol("setstrength");
        public static SymbolAtom XSymbol = SymbolTable.getSymbol("x");
        public static SymbolAtom ProcessingSubSymbol = SymbolTable.getSymbol("*processing-sub?*");
        public static SymbolAtom DerefSymbol = SymbolTable.getSymbol("deref");
        public static SymbolAtom MinStrengthSymbol = SymbolTable.getSymbol("*min_strength*");
        public static SymbolAtom StrengthSymbol = SymbolTable.getSymbol("strength");
        public static SymbolAtom PlusKeywordSymbol = SymbolTable.getSymbol(":+");
        public static SymbolAtom AmpersandKeywordSymbol = SymbolTable.getSymbol(":&");
        public static SymbolAtom FlagSymbol = SymbolTable.getSymbol("flag?");
        public static SymbolAtom ArrayKeywordSymbol = SymbolTable.getSymbol(":array");
        public static SymbolAtom RefInDynamicSymbol = SymbolTable.getSymbol("refindynamic?");
        public static SymbolAtom MyselfUpperSymbol = SymbolTable.getSymbol("myself-upper");
        public static SymbolAtom SourceSymbol = SymbolTable.getSymbol("source");
        public static SymbolAtom FailSymbol = SymbolTable.getSymbol("fail");
        public static SymbolAtom NullableSymbol = SymbolTable.getSymbol("nullable?");
        public static SymbolAtom GetSourceSymbol = SymbolTable.getSymbol("getsource");
        public static SymbolAtom SetSourceSymbol = SymbolTable.getSymbol("setsource");
        public static SymbolAtom NewSourceSymbol = SymbolTable.getSymbol("newsource");
        public static SymbolAtom ValueSymbol = SymbolTable.getSymbol("value");
        public static SymbolAtom TIntegerSymbol = SymbolTable.getSymbol("tinteger");
        public static SymbolAtom BottomKeywordSymbol = SymbolTable.getSymbol(":bottom");
        public static SymbolAtom GetStrengthSymbol = SymbolTable.getSymbol("getstrength");
        public static SymbolAtom IncStrengthSymbol = SymbolTable.getSymbol("incstrength");
        public static SymbolAtom InSymbol = SymbolTable.getSymbol("in?");
        public static SymbolAtom DerefContSymbol = SymbolTable.getSymbol("derefcont");
        public static SymbolAtom ArefSymbol = SymbolTable.getSymbol("^aref");
        public static SymbolAtom RefCheckSymbol = SymbolTable.getSymbol("refcheck");
        public static SymbolAtom AddSymbol = SymbolTable.getSymbol("add");
        public static SymbolAtom OtherSymbol = SymbolTable.getSymbol("other");
        public static SymbolAtom SelfSymbol = SymbolTable.getSymbol("self");
        public static SymbolAtom MyselfSymbol = SymbolTable.getSymbol("myself");
        public static SymbolAtom MeSymbol = SymbolTable.getSymbol("me");
        public static SymbolAtom VSymbol = SymbolTable.getSymbol("v");
        public Symbols()
        {
        }
    }

    [Serializable]
    public partial class ArgumentSlots
    {
        /// <summary>
        /// These shared StringAtom constants are assigned by the static constructor below, which
        /// runs before any of them is first accessed.
        /// </summary>
        public static StringAtom OpenBracket;
        public static StringAtom JointErrorMessage;
        public static StringAtom CloseBracket;
        public static StringAtom Separator;
        static ArgumentSlots()
        {
            OpenBracket = new StringAtom("[");
            JointErrorMessage = new StringAtom("A constraint is trying to joint with a no constraint");
            CloseBracket = new StringAtom("]");
            // The separator is a slash followed by a single space, and each bracket is a single
            // character.
            Separator = new StringAtom("/ ");
        }

        public ArgumentSlots()
        {
        }
    }

    /// <summary>
    /// Runs the module's top-level forms. The class declares no fields, so each call works only on
    /// the environment and globals passed to it.
    /// </summary>
    [Serializable]
    public class ModuleInitializer : FileBase
    {
        /// <summary>
        /// The three steps run strictly in this order, each forced before the next begins. The
        /// method returns 1 once all three finish; an exception from any step propagates, and no
        /// value is returned.
        /// </summary>
        public int initialize(Environment env, Globals globals)
        {
            // RunPrelude forces its own inner forms, so forcing its result here only completes the
            // empty compound it returns.
            RunPrelude(env, globals).forceAllSolutions();
            // The :rest type rule is defined only after the prelude's forms have all been forced.
            TypeDefinitionForm.DefineTypeRule(Symbols.RestKeywordSymbol, env, globals).forceAllSolutions();
            ((Sexp)new PairPropertyForm(env, globals)).forceAllSolutions();
            return 1;
        }

        /// <summary>
        /// Forces ApplySegment first, then the remaining forms in order, including a SequenceForm
        /// built on the same env and globals. It always returns the empty compound.
        /// </summary>
        public Flowable RunPrelude(Environment env, Globals globals)
        {
            // ApplySegment returns the segment function's stream without forcing it, so the
            // segment's work is completed here.
            ApplySegment(env, globals).forceAllSolutions();
            ((Sexp)Compound.nil).forceAllSolutions();
            ((Sexp)Compound.nil).forceAllSolutions();
            ((Sexp)Compound.nil).forceAllSolutions();
            ((Sexp)Compound.nil).forceAllSolutions();
            ((Sexp)new SequenceForm(env, globals)).forceAllSolutions();
            ((Sexp)Compound.nil).forceAllSolutions();
            return Compound.nil;
        }

        /// <summary>
        /// Forces each empty-compound form in turn, then looks up and applies the segment function.
        /// The stream from that application is returned unforced, and RunPrelude forces it.
        /// </summary>
        public Flowable ApplySegment(Environment env, Globals globals)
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
            // The segment function receives the empty list as its arguments and null as exp.
            return env.lookupVariable(Symbols.SegmentSymbol).apply((Compound)Compound.nil, (Flowable)null, globals);
        }

        /// <summary>
        /// Instances carry no state; initialize is the only entry point that does any work.
        /// </summary>
        public ModuleInitializer()
        {
        }
    }
}
