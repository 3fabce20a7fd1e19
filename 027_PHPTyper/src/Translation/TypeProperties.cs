/*
 * Supplies the type-matching properties and a stack closure for the PHP typer, built on the Kablok
 * runtime, together with shared interned symbols and constant atoms. IntegerTypeProperty and
 * StringTypeProperty register themselves in an environment under tinteger and tstring. Their
 * smatch binds the candidate expression to x in a fresh frame, runs integer? or string? against
 * it, and yields that frame or the empty stream. WithStackClosure pushes, pops and reads the top
 * of a stack held in the environment variable *with-types-stack*. Every helper function it needs
 * is looked up by symbol at call time, so cons-segment, segment-first, segment-rest, the
 * predicates and the stack variable must already be defined when these objects are applied.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Translation {
    /// <summary>
    /// Holds symbols interned once through SymbolTable.getSymbol, so code that compares them by
    /// reference, as WithStackClosure does with CallXOperator, sees the same atom the runtime uses.
    /// </summary>
    [Serializable()]
    public class Symbols {
        public static SymbolAtom ConsSegment = SymbolTable.getSymbol("cons-segment");
        public static SymbolAtom Fail = SymbolTable.getSymbol("fail");
        public static SymbolAtom SegmentFirst = SymbolTable.getSymbol("segment-first");
        public static SymbolAtom SegmentRest = SymbolTable.getSymbol("segment-rest");
        public static SymbolAtom NullMarker = SymbolTable.getSymbol("*null*");
        public static SymbolAtom HashLimit = SymbolTable.getSymbol("*hash-limit*");
        public static SymbolAtom WithNewline = SymbolTable.getSymbol("*withnewline*");
        public static SymbolAtom Tabbing = SymbolTable.getSymbol("*tabbing*");
        public static SymbolAtom Newline = SymbolTable.getSymbol("*newline*");
        public static SymbolAtom MinStrength = SymbolTable.getSymbol("*min_strength*");
        public static SymbolAtom TypePrefix = SymbolTable.getSymbol("type-prefix");
        public static SymbolAtom IdPrefix = SymbolTable.getSymbol("id-prefix");
        public static SymbolAtom FuncPrefix = SymbolTable.getSymbol("func-prefix");
        public static SymbolAtom PropGetPrefix = SymbolTable.getSymbol("propget-prefix");
        public static SymbolAtom IsStringSymbol = SymbolTable.getSymbol("string?");
        public static SymbolAtom PropLetPrefix = SymbolTable.getSymbol("proplet-prefix");
        public static SymbolAtom StringKeyword = SymbolTable.getSymbol("string");
        /// <summary>
        /// The symbol x is the name every smatch below binds the candidate expression to, and the
        /// name the predicate call then reads back.
        /// </summary>
        public static SymbolAtom MatchVariable = SymbolTable.getSymbol("x");
        public static SymbolAtom ProcessingSubFlag = SymbolTable.getSymbol("*processing-sub?*");
        public static SymbolAtom CurrentFuncName = SymbolTable.getSymbol("*typer-current-func-name*");
        public static SymbolAtom CurrentClassName = SymbolTable.getSymbol("*typer-current-class-name*");
        public static SymbolAtom ProcessingFuncTypeFlag = SymbolTable.getSymbol("*processing-funtype?*");
        public static SymbolAtom ProcessingGlobalFlag = SymbolTable.getSymbol("*processing-global?*");
        public static SymbolAtom DeepRefValue = SymbolTable.getSymbol("*deep-ref-val*");
        public static SymbolAtom RefDepthCalculated = SymbolTable.getSymbol("*ref-depth-calculated*");
        public static SymbolAtom EnableOptimRefToString = SymbolTable.getSymbol("*enable-optim-ref-tostring*");
        public static SymbolAtom MarkedRef = SymbolTable.getSymbol("*marked-ref*");
        public static SymbolAtom LastExpInLoop = SymbolTable.getSymbol("*last-exp-in-loop*");
        public static SymbolAtom EnableDefPropExtraction = SymbolTable.getSymbol("*enable-def-prop-extraction*");
        public static SymbolAtom LastEvaluatedType = SymbolTable.getSymbol("*typer-last-evaluated-type*");
        public static SymbolAtom LastEvaluatedFunc = SymbolTable.getSymbol("*typer-last-evaluated-func*");
        /// <summary>
        /// The variable named by this symbol holds the stack that WithStackClosure reads with
        /// lookupVariable and replaces with setVariable.
        /// </summary>
        public static SymbolAtom WithTypesStack = SymbolTable.getSymbol("*with-types-stack*");
        public static SymbolAtom PushWithStackSymbol = SymbolTable.getSymbol("push-with-stack");
        /// <summary>
        /// The symbol t is used by WithStackClosure as a scratch variable name, holding the pushed
        /// argument or the popped value, not as a boolean.
        /// </summary>
        public static SymbolAtom TrueSymbol = SymbolTable.getSymbol("t");
        public static SymbolAtom PopWithStackSymbol = SymbolTable.getSymbol("pop-with-stack");
        public static SymbolAtom TopWithStackSymbol = SymbolTable.getSymbol("top-with-stack");
        public static SymbolAtom PhpProjectName = SymbolTable.getSymbol("phpprjname");
        public static SymbolAtom MyHashTable = SymbolTable.getSymbol("my-hash-table");
        public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
        public static SymbolAtom TStringType = SymbolTable.getSymbol("tstring");
        public static SymbolAtom TIntegerType = SymbolTable.getSymbol("tinteger");
        public static SymbolAtom IsIntegerSymbol = SymbolTable.getSymbol("integer?");
        public static SymbolAtom PropSetPrefix = SymbolTable.getSymbol("propset-prefix");
        public static SymbolAtom DotScope = SymbolTable.getSymbol("*dot-scope*");
        public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
    }
    /// <summary>
    /// Shared constant atoms, created once as static fields so callers can reuse the same
    /// instances.
    /// </summary>
    [Serializable()]
    public class Literals {
        public static IntegerAtom One = new IntegerAtom((long)1L);
        public static StringAtom TypeMarker = new StringAtom("@type_");
        public static StringAtom IdMarker = new StringAtom("@id_");
        public static StringAtom PropLetMarker = new StringAtom("@PropLet_");
        public static StringAtom PropSetMarker = new StringAtom("@PropSet_");
        public static StringAtom EmptyString = new StringAtom("");
        public static IntegerAtom Ten = new IntegerAtom((long)10L);
        public static IntegerAtom Five = new IntegerAtom((long)5L);
        public static CharacterAtom NewlineChar = new CharacterAtom((char)'\n');
        public static StringAtom PropGetMarker = new StringAtom("@PropGet_");
        public static StringAtom FuncMarker = new StringAtom("@func_");
        public static StringAtom ProjectName = new StringAtom("PHPProject");
        public static Compound EmptyCompound = null;
    }
    /// <summary>
    /// A type property that accepts an expression only when the runtime's integer? predicate does
    /// not return Globals.FALSE for it, and registers itself as tinteger.
    /// </summary>
    [Serializable()]
    public class IntegerTypeProperty : Property {
        /// <summary>
        /// Continuation used by flatmap in FilterIntegerMatch: label 0 carries the match frame in
        /// state[0] and returns it for each predicate result that isn't Globals.FALSE, turning a
        /// FALSE result into the empty stream so that branch drops out.
        /// </summary>
        public override Flowable call (System.Int32 label, System.Object[] state, Sexp arg)
        {
            Flowable result = null;
            switch ((int)label) {
                case 0: 
                    if ((arg != Globals.FALSE)) {
                        result = ((Flowable)state[0] as Flowable);}
                    else {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Stores the environment and globals and then binds the symbol tinteger to this instance,
        /// so Kablok code can find the property by that name.
        /// </summary>
        public IntegerTypeProperty (Environment e, Globals g) {
            this.env = e;
            this.globals = g;
            this.type = Symbols.TIntegerType;
            this.env.defineVariable(Symbols.TIntegerType, this);
        }
        
        /// <summary>
        /// Starts from the empty PairFrame, binds exp to x, and then filters that one frame through
        /// the integer test. The result is either that frame or the empty stream.
        /// </summary>
        public override Flowable smatch (Sexp exp, Environment env, Globals globals) {
            Flowable result = null;
            Frame initialframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.FilterIntegerMatch(this.BindIntegerMatchedExp(exp, (Frame)initialframe, env, (Globals)globals), (Environment)env, (Globals)globals);
            return result;
        }
        
        /// <summary>
        /// Works in three cases. An empty match passes straight through. A single predicate result
        /// keeps the frame unless it is the Globals.FALSE object. A stream of several results is
        /// flatmapped through call with label 0, so each non-FALSE result contributes the frame.
        /// </summary>
        public Flowable FilterIntegerMatch (Flowable matchresult, Environment env, Globals globals) {
            // An empty stream means binding already failed, so the predicate is not evaluated at
            // all.
            if ((matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            else {
                Flowable checkedResult = null;
                // The predicate runs in env extended with the match frame, so x resolves to the
                // bound expression rather than any outer x.
                checkedResult = (Flowable)this.TestIsInteger((Environment)env.adjoin(((Frame)(matchresult as Frame))), (Globals)globals);
                if ((checkedResult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    checkedResult = (Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                else if (checkedResult.isSingletonStream()) {
                    // The single result is compared by reference with Globals.FALSE. Example:
                    // matching 5 gives the frame {x: 5} back; if integer? yields Globals.FALSE for
                    // a string, the caller gets the empty stream instead.
                    if (((object)checkedResult != (object)Globals.FALSE)) {
                        checkedResult = (Flowable)matchresult;}
                    else {
                        checkedResult = (Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    };}
                else {
                    // The frame is passed as the closure state so call can return it for each
                    // surviving result.
                    checkedResult = (Flowable)checkedResult.flatmap((InternalFunction)(object)new GenericInternalFunction(this, 0, new System.Object[] {
                        matchresult}));
                };
                return checkedResult;
            }
        }
        
        /// <summary>
        /// Builds the argument list (x) by consing x's value onto Compound.nil, then applies the
        /// function bound to integer?. It passes null as the expression.
        /// </summary>
        public Flowable TestIsInteger (Environment env, Globals globals) {
            return ((Flowable)env.lookupVariable(Symbols.IsIntegerSymbol).apply(env.lookupVariable(Symbols.MatchVariable).crossCons(((Flowable)Compound.nil)), null, (Globals)globals));
        }
        
        /// <summary>
        /// Binds exp to x in the given frame and returns the extended frame as the match stream.
        /// </summary>
        public Flowable BindIntegerMatchedExp (Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = (Frame)cframe.addBinding(new Binding(Symbols.MatchVariable, (Flowable)exp));
            return cframe;
        }
    }
    /// <summary>
    /// The string counterpart of IntegerTypeProperty: same binding and filtering, tested with
    /// string? and registered as tstring.
    /// </summary>
    [Serializable()]
    public class StringTypeProperty : Property {
        /// <summary>
        /// The flatmap continuation for FilterStringMatch, the same as in IntegerTypeProperty: it
        /// returns the frame in state[0] for a non-FALSE argument and the empty stream otherwise.
        /// </summary>
        public override Flowable call (System.Int32 label, System.Object[] state, Sexp arg)
        {
            Flowable result = null;
            switch ((int)label) {
                case 0: 
                    if ((arg != Globals.FALSE)) {
                        result = ((Flowable)state[0] as Flowable);}
                    else {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Registers this instance under tstring in the given environment, so that name refers to
        /// the string property.
        /// </summary>
        public StringTypeProperty (Environment e, Globals g) {
            this.env = e;
            this.globals = g;
            this.type = Symbols.TStringType;
            this.env.defineVariable(Symbols.TStringType, this);
        }
        
        /// <summary>
        /// Binds exp to x in a fresh empty frame and keeps the frame only if string? accepts it.
        /// </summary>
        public override Flowable smatch (Sexp exp, Environment env, Globals globals) {
            Flowable result = null;
            Frame initialframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.FilterStringMatch(this.BindStringMatchedExp(exp, (Frame)initialframe, env, (Globals)globals), (Environment)env, (Globals)globals);
            return result;
        }
        
        /// <summary>
        /// Like FilterIntegerMatch: an empty input stays empty, and a single Globals.FALSE result
        /// or a FALSE element of a multi-result stream removes the frame.
        /// </summary>
        public Flowable FilterStringMatch (Flowable matchresult, Environment env, Globals globals) {
            if ((matchresult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
            else {
                Flowable checkedResult = null;
                checkedResult = (Flowable)this.TestIsString((Environment)env.adjoin(((Frame)(matchresult as Frame))), (Globals)globals);
                if ((checkedResult == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                    checkedResult = (Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                else if (checkedResult.isSingletonStream()) {
                    if (((object)checkedResult != (object)Globals.FALSE)) {
                        checkedResult = (Flowable)matchresult;}
                    else {
                        checkedResult = (Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    };}
                else {
                    checkedResult = (Flowable)checkedResult.flatmap((InternalFunction)(object)new GenericInternalFunction(this, 0, new System.Object[] {
                        matchresult}));
                };
                return checkedResult;
            }
        }
        
        /// <summary>
        /// Calls string? with the one-element list (x), evaluated in the environment that holds the
        /// match binding.
        /// </summary>
        public Flowable TestIsString (Environment env, Globals globals) {
            return ((Flowable)env.lookupVariable(Symbols.IsStringSymbol).apply(env.lookupVariable(Symbols.MatchVariable).crossCons(((Flowable)Compound.nil)), null, (Globals)globals));
        }
        
        /// <summary>
        /// Adds the binding of x to exp on top of cframe, so the binding is visible when string? is
        /// evaluated.
        /// </summary>
        public Flowable BindStringMatchedExp (Sexp exp, Frame cframe, Environment env, Globals globals) {
            cframe = (Frame)cframe.addBinding(new Binding(Symbols.MatchVariable, (Flowable)exp));
            return cframe;
        }
    }
    /// <summary>
    /// One closure class serving three stack operations, chosen by closureid: 0 pushes its single
    /// argument, 1 pops and returns the top, 2 returns the top without removing it.
    /// </summary>
    [Serializable()]
    public class WithStackClosure : ClosureAtom {
        /// <summary>
        /// Selects which branch of apply runs; it is fixed by the constructor.
        /// </summary>
        private Int32 closureid = (int)0;
        
        public WithStackClosure (Int32 cid, Environment env, Globals globals) : 
                base(env) {
            this.closureid = cid;
        }
        
        /// <summary>
        /// The memotable value works as a binding-success flag. For ids 0, 1 and 2, it is the empty
        /// stream only when the argument count is wrong, and then the fallback after the switch
        /// decides the result.
        /// </summary>
        public override Flowable apply (Compound args, Flowable exp, Globals globals) {
            Flowable result = null;
            Flowable memotable = null;
            switch ((int)this.closureid) {
                // Reads the top: valid only with no arguments, otherwise it falls through to the
                // arity fallback.
                case 2: 
                    // With no arguments there is nothing to bind, so the environment is extended
                    // from the frame taken from PairFrame.nil.
                    if ((args == Compound.nil)) {
                        memotable = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = (Flowable)this.EvaluateSegmentFirst(env.adjoin(((Frame)((object)memotable.getHead() as Frame))), globals);}
                    else {
                        memotable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
                // Pops: takes no arguments, like id 2, but changes the stack.
                case 1: 
                    if ((args == Compound.nil)) {
                        memotable = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                        result = (Flowable)this.PopWithStackValue(env.adjoin(((Frame)((object)memotable.getHead() as Frame))), globals);}
                    else {
                        memotable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    break;
                // Pushes: needs exactly one argument, which BindSingleArgument binds to t.
                case 0: 
                    memotable = (Flowable)this.BindSingleArgument(args, env, globals);
                    // Pushing happens only when the binding succeeded; a wrong argument count
                    // leaves result null and triggers the fallback below.
                    if ((memotable != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                        result = (Flowable)this.PushWithStackFrame(env.adjoin(((Frame)((object)memotable.getHead() as Frame))), globals);
                    }
                    break;
            }
            // On an arity mismatch the exp argument decides. Here exp is the symbol callxoperator,
            // and the result is the empty stream.
            if ((memotable == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
                if (((object)exp == (object)Symbols.CallXOperator)) {
                    result = (Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
                else if ((exp is SymbolAtom)) {
                    result = (Flowable)exp;}
                else {
                    // A non-symbol expression with wrong arguments cannot be handled and raises
                    // OutOfTheLanguageException.
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                };}
            return result;
        }
        
        /// <summary>
        /// Calls cons-segment on the list (t, current stack) and stores the result back into
        /// *with-types-stack*. Example: with stack S and argument v, the stack becomes
        /// cons-segment(v, S), so a later top returns segment-first of that value.
        /// </summary>
        public Flowable PushWithStackFrame (Environment env, Globals globals) {
            return ((Flowable)env.setVariable(Symbols.WithTypesStack, env.lookupVariable(Symbols.ConsSegment).apply(env.lookupVariable(Symbols.TrueSymbol).crossCons(((Flowable)env.lookupVariable(Symbols.WithTypesStack).crossCons(((Flowable)Compound.nil)))), null, (Globals)globals)));
        }
        
        /// <summary>
        /// Succeeds only for a list of exactly one element, binding it to t. Both nil and two or
        /// more arguments give the empty stream.
        /// </summary>
        public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals) {
            Frame noresult = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
                noresult = (Frame)noresult.addBinding(new Binding(Symbols.TrueSymbol, (Flowable)exp.car));
                return noresult;}
            else {
                return ((Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
            }
        }
        
        /// <summary>
        /// Reads the top before replacing the stack. Swapping these two steps would return the
        /// element under the popped one.
        /// </summary>
        public Flowable PopWithStackValue (Environment env, Globals globals) {
            ((Sexp)env.defineVariable(Symbols.TrueSymbol, env.lookupVariable(Symbols.SegmentFirst).apply(env.lookupVariable(Symbols.WithTypesStack).crossCons(((Flowable)Compound.nil)), null, (Globals)globals))).forceAllSolutions();
            // Replaces the stack with segment-rest of itself. forceAllSolutions is called on both
            // results so the lazily produced values are computed before t is read.
            env.setVariable(Symbols.WithTypesStack, env.lookupVariable(Symbols.SegmentRest).apply(env.lookupVariable(Symbols.WithTypesStack).crossCons(((Flowable)Compound.nil)), null, (Globals)globals)).forceAllSolutions();
            // Returns the value saved in t, which is the element just removed.
            return ((Flowable)env.lookupVariable(Symbols.TrueSymbol));
        }
        
        /// <summary>
        /// Same segment-first call as the first step of PopWithStackValue, but without touching the
        /// stack variable.
        /// </summary>
        public Flowable EvaluateSegmentFirst (Environment env, Globals globals) {
            return ((Flowable)env.lookupVariable(Symbols.SegmentFirst).apply(env.lookupVariable(Symbols.WithTypesStack).crossCons(((Flowable)Compound.nil)), null, (Globals)globals));
        }
    }
}
