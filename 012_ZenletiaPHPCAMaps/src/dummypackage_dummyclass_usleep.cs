/*
 * Rewrites a matched "$call" expression that has exactly two arguments into a new expression tree
 * built from functions looked up in the environment. apply matches the incoming arguments against
 * the "expression" pattern, MatchAndRun reads the bound expression, MatchCallArguments checks its
 * functor and BindTwoArguments binds the two arguments to "b" and "p". On success
 * ExecuteMapStatements first reports a warning through "maps-add-pre-stats" and then returns a
 * "%call" tree whose target is the dotted name System.Threading.Thread.Sleep. On any mismatch the
 * result is Compound.nil. The symbol and atom tables in the second namespace are static and shared
 * by every instance.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.actions;
using Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_NjtdGvodujpot_Sfmfbtf_NjtdGvodujpot_nmtq;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Maps
{
    /// <summary>
    /// Closure atom whose apply is the entry point; it keeps the environment given to the
    /// constructor and uses it for the first pattern match.
    /// </summary>
    [Serializable]
    public class dummypackage_dummyclass_usleep: ClosureAtom 
    {
        public dummypackage_dummyclass_usleep(Environment env) : base(env) {}
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            // The incoming argument list is matched against the "expression" pattern using the
            // closure's own captured env, not a caller environment; the resulting environment
            // carries the expression for MatchAndRun.
            Environment matchEnv = MUtils.mmpat(SymbolNames.ExpressionSymbol, args, env);
            return MatchAndRun(matchEnv, globals);
        }
        public Flowable MatchAndRun(Environment env, Globals globals)
        {
            // getHead takes the first element of the value bound to "expression", which is the
            // call form to inspect.
            Sexp exp = env.lookupVariable(SymbolNames.ExpressionSymbol).getHead();
            Flowable bindings = null;
            // Matching starts from the empty frame PairFrame.nil, so only the bindings added by
            // BindTwoArguments end up in it.
            Frame cframe = PairFrame.nil;
            // The empty stream is the failure signal from both matching helpers; any other value
            // is a frame holding b and p.
            if ((bindings = MatchCallArguments(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
                // The new frame is adjoined before the statements run because ExecuteMapStatements
                // reads p by looking it up in env.
                env = env.adjoin((Frame) bindings.getHead());
                return ExecuteMapStatements(env, globals);
            }
            else
            {
                // Failure returns nil rather than the empty stream, so callers get an empty list
                // when the form is not a two-argument $call.
                return Compound.nil;
            }
        }
        /// <summary>
        /// Builds the replacement in two steps whose order matters: the warning is emitted and
        /// forced first, then the result tree is built and returned.
        /// </summary>
        public Flowable ExecuteMapStatements(Environment env, Globals globals)
        {
            // Applies print-warning to a list of the logm-different-behavior-1001 value and the
            // string System.Threading.Thread.Sleep, wraps that in a one-element list for
            // maps-add-pre-stats, and calls forceAllSolutions so the whole stream is evaluated
            // here; its value is discarded.
            env.lookupVariable(SymbolNames.MapsAddPreStatsSymbol).apply(env.lookupVariable(SymbolNames.PrintWarningSymbol).apply(env.lookupVariable(SymbolNames.LogmDifferentBehaviorSymbol).crossCons(((Sexp) CachedAtoms.SleepFullName).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil), (Flowable) null, globals).forceAllSolutions();
            // Result shape: %call applied to two elements. The first is %dot nested three times
            // over %id of ("System"), adding Threading, Thread and Sleep. The second is %param of
            // map-cast of %id of ("int") and %/ applied to (-> p) and %id of ("1000"). The
            // one-element lists for System, int and 1000 are created on first use and reused from
            // CachedAtoms by later calls.
            return env.lookupVariable(SymbolNames.CallSymbol).apply(env.lookupVariable(SymbolNames.DotSymbol).apply(env.lookupVariable(SymbolNames.DotSymbol).apply(env.lookupVariable(SymbolNames.DotSymbol).apply(env.lookupVariable(SymbolNames.IdSymbol).apply(CachedAtoms.CachedSystemList ?? (CachedAtoms.CachedSystemList = new Compound((Sexp) CachedAtoms.SystemName, (Compound) Compound.nil)), (Flowable) null, globals).crossCons(((Sexp) CachedAtoms.ThreadingName).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(((Sexp) CachedAtoms.ThreadName).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(((Sexp) CachedAtoms.SleepName).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(SymbolNames.ParamSymbol).apply(env.lookupVariable(SymbolNames.MapCastSymbol).apply(env.lookupVariable(SymbolNames.IdSymbol).apply(CachedAtoms.CachedIntList ?? (CachedAtoms.CachedIntList = new Compound((Sexp) CachedAtoms.IntTypeName, (Compound) Compound.nil)), (Flowable) null, globals).crossCons(env.lookupVariable(SymbolNames.DivideSymbol).apply(env.lookupVariable(SymbolNames.ArrowSymbol).apply(env.lookupVariable(SymbolNames.ArgumentSymbol).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons(env.lookupVariable(SymbolNames.IdSymbol).apply(CachedAtoms.CachedSleepTimeList ?? (CachedAtoms.CachedSleepTimeList = new Compound((Sexp) CachedAtoms.SleepMillisecondsText, (Compound) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals).crossCons((Flowable) Compound.nil), (Flowable) null, globals).crossCons((Flowable) Compound.nil)), (Flowable) null, globals);
        }
        /// <summary>
        /// wfeFunctorCheckExpression yields null when exp is not headed by $call; otherwise its
        /// cdr, the arguments after the functor, goes to BindTwoArguments.
        /// </summary>
        public Flowable MatchCallArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolNames.DollarCallSymbol)) != null)
                return BindTwoArguments(((Compound) exp).cdr, cframe, env, globals);
            else
                return KStream.theEmptyStream;
        }
        /// <summary>
        /// Requires exactly two arguments: for (x y) it binds b to x and p to y; with one or three
        /// arguments it returns the empty stream and no binding is made.
        /// </summary>
        public Flowable BindTwoArguments(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp.Length() == 2)
            {
                // addBinding returns a frame, which is reassigned each time so the second binding
                // is added on top of the first.
                cframe = cframe.addBinding(new Binding(SymbolNames.BindingSymbol, (Flowable) exp.car));
                exp = exp.cdr;
                cframe = cframe.addBinding(new Binding(SymbolNames.ArgumentSymbol, (Flowable) exp.car));
                return cframe;
            }
            else
                return KStream.theEmptyStream;
        }
    }
}
namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_NjtdGvodujpot_Sfmfbtf_NjtdGvodujpot_nmtq
{
    /// <summary>
    /// Interned symbols used for lookups and pattern matching; each is fetched once from
    /// SymbolTable.getSymbol when the class is initialized and shared by all instances.
    /// </summary>
    [Serializable]
    public class SymbolNames
    {
        /// <summary>
        /// Name bound by the initial pattern match in apply and read back in MatchAndRun.
        /// </summary>
        public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
        public static SymbolAtom IdSymbol = SymbolTable.getSymbol("%id");
        public static SymbolAtom DollarCallSymbol = SymbolTable.getSymbol("$call");
        /// <summary>
        /// b and p are the names BindTwoArguments binds the first and second call arguments to; p
        /// is read back when building the result.
        /// </summary>
        public static SymbolAtom BindingSymbol = SymbolTable.getSymbol("b");
        public static SymbolAtom NotMapSymbol = SymbolTable.getSymbol("not-map");
        public static SymbolAtom ArgumentSymbol = SymbolTable.getSymbol("p");
        public static SymbolAtom MapsAddPreStatsSymbol = SymbolTable.getSymbol("maps-add-pre-stats");
        public static SymbolAtom AddSupportSymbol = SymbolTable.getSymbol("add-support");
        public static SymbolAtom SuppOrderedMapSymbol = SymbolTable.getSymbol("supp-orderedmap");
        public static SymbolAtom SuppMiscSupportSymbol = SymbolTable.getSymbol("supp-miscsupport");
        public static SymbolAtom CallSymbol = SymbolTable.getSymbol("%call");
        public static SymbolAtom DotSymbol = SymbolTable.getSymbol("%dot");
        public static SymbolAtom GetSupportClassNameSymbol = SymbolTable.getSymbol("get-support-classname");
        public static SymbolAtom ParamSymbol = SymbolTable.getSymbol("%param");
        public static SymbolAtom PrintWarningSymbol = SymbolTable.getSymbol("print-warning");
        public static SymbolAtom StringAppendSymbol = SymbolTable.getSymbol("string-append");
        public static SymbolAtom ArrowSymbol = SymbolTable.getSymbol("->");
        public static SymbolAtom NotEqualSymbol = SymbolTable.getSymbol("%!=");
        public static SymbolAtom QuestionSymbol = SymbolTable.getSymbol("%?");
        public static SymbolAtom NullSymbol = SymbolTable.getSymbol("%null");
        public static SymbolAtom MultiplySymbol = SymbolTable.getSymbol("%*");
        public static SymbolAtom MapCastSymbol = SymbolTable.getSymbol("map-cast");
        public static SymbolAtom LogmDifferentBehaviorSymbol = SymbolTable.getSymbol("logm-different-behavior-1001");
        public static SymbolAtom DivideSymbol = SymbolTable.getSymbol("%/");
        public static SymbolAtom P1Symbol = SymbolTable.getSymbol("p1");
        public static SymbolAtom P2Symbol = SymbolTable.getSymbol("p2");
        public static SymbolAtom RemoveExpressionSymbol = SymbolTable.getSymbol("remove-expression");
        public static SymbolAtom P3Symbol = SymbolTable.getSymbol("p3");
    }
    /// <summary>
    /// Constant atoms used in the built expressions. The Compound fields start null and are filled
    /// lazily with ?? in ExecuteMapStatements, so they are static state shared across all calls.
    /// </summary>
    [Serializable]
    public class CachedAtoms
    {
        public static Compound CachedMiscList;
        public static Compound CachedExpressionList;
        public static Compound CachedArgumentList;
        public static Compound CachedEmptyList;
        public static Compound CachedSystemList;
        public static Compound CachedReflectionList;
        public static Compound CachedSourceFileList;
        public static StringAtom TargetName = new StringAtom("dummytarget");
        public static StringAtom GetSourceFilePath = new StringAtom(".MiscSupport.GetSourceFile");
        public static StringAtom GetSourceFileName = new StringAtom("GetSourceFile");
        public static StringAtom ShowSourceFileName = new StringAtom("ShowSourceFile");
        public static StringAtom ShowSourceFilePath = new StringAtom(".MiscSupport.ShowSourceFile");
        public static StringAtom GetCurrentMethodFullName = new StringAtom("System.Reflection.MethodBase.GetCurrentMethod");
        public static StringAtom GetBrowserInfoName = new StringAtom("GetBrowserInfo");
        public static StringAtom GetBrowserInfoPath = new StringAtom(".MiscSupport.GetBrowserInfo");
        /// <summary>
        /// Full dotted name passed in the warning; the result tree spells the same name out piece
        /// by piece with SystemName, ThreadingName, ThreadName and SleepName.
        /// </summary>
        public static StringAtom SleepFullName = new StringAtom("System.Threading.Thread.Sleep");
        public static StringAtom ToUpperName = new StringAtom("ToUpper");
        public static StringAtom GetFieldPath = new StringAtom("DeclaringType.GetField");
        public static StringAtom ReflectionName = new StringAtom("Reflection");
        public static StringAtom MethodBaseName = new StringAtom("MethodBase");
        public static StringAtom MiscSupportName = new StringAtom("MiscSupport");
        public static IntegerAtom OneAtom = new IntegerAtom(1l);
        public static IntegerAtom ZeroAtom = new IntegerAtom(0l);
        /// <summary>
        /// Divisor in the result tree, kept as a string atom and wrapped by %id rather than given
        /// as an IntegerAtom.
        /// </summary>
        public static StringAtom SleepMillisecondsText = new StringAtom("1000");
        public static StringAtom SystemName = new StringAtom("System");
        public static StringAtom ThreadName = new StringAtom("Thread");
        public static StringAtom ThreadingName = new StringAtom("Threading");
        public static StringAtom SleepName = new StringAtom("Sleep");
        public static StringAtom IntTypeName = new StringAtom("int");
        public static StringAtom ConstantName = new StringAtom("Constant");
        /// <summary>
        /// Lazily built one-element lists holding IntTypeName and SleepMillisecondsText
        /// respectively.
        /// </summary>
        public static Compound CachedIntList;
        public static Compound CachedSleepTimeList;
        public static StringAtom GetCurrentMethodName = new StringAtom("GetCurrentMethod");
    }
}
