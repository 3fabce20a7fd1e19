/*
 * Runs a set of pattern-matched rules from one closure class. The closureid chosen at construction
 * picks, in apply, a matcher that binds the call's arguments into a Frame, and a body that runs in
 * the environment extended by that frame. Closure 7 opens the debug log and starts the managers.
 * Closure 2 initialises TypeRapi and maps closure 3 over three file lists. Closure 3 loads, types,
 * evaluates, writes and pretty-prints one file, with StateMarker reset before and saved after.
 * Closures 4, 5 and 6 are catch handlers, and closures 0 and 1 look names up through MapAstNames.
 * Lazy continuations come back through call, and if-branches through ifmethod, each by an integer
 * label. Source, Ast, Res, Result and PrettyPrinterAdditionalInfo are shared through the
 * environment, so the order of the define and set steps matters.
 */
using Zenletia.Kablok.Runtime.fdi;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams.internalworkings;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA {
	/// <summary>
	/// Each instance holds the environment passed to the ClosureAtom base, and apply runs its rule
	/// against that environment.
	/// </summary>
	[Serializable]
	public class RuleClosure
		: ClosureAtom {
		
		/// <summary>
		/// Selects the rule that apply runs. Values 0 to 7 have a case there, and the rule bodies
		/// and catch handlers in this class create instances 3 to 6.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The globals argument is not stored; every later call receives globals again.
		/// </summary>
		public RuleClosure(int cid, Environment env, Globals globals)
			: base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// Branch bodies for ifinternalfunction. Labels 21 and 22 are the two branches of the
		/// TargetLanguage test in ExpandOneArgument, and 20 and 19 those of the CancelMigration
		/// test in ExecuteSingleValue. A label with no case returns null.
		/// </summary>
		public override Flowable ifmethod(  int label,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
			                                   Zenletia.Kablok.Runtime.evaluator.Globals globals)
				{
				Flowable result = null;
				switch (label) {
					case 21:
						result = Globals.TRUE;
						break;
					case 22:
						// The value returned by setVariable becomes the branch result, and
						// ForCSharp stays set in the environment for later steps.
						result = (Flowable)env.setVariable(MigrationSymbols.ForCSharp, Globals.TRUE);
						break;
					case 19:
						result = Globals.TRUE;
						break;
					case 20:
						// Logs the cancel message and rethrows, so a cancel is not absorbed by the
						// catch handler.
						result = EmitCachedLiteral(env, globals);
						break;
				}
				return result;
			
			
		}
		/// <summary>
		/// Matcher for closure 7. It accepts exactly one argument and binds it to TargetPath. An
		/// empty or longer argument list gives the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable MatchOneArgument (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frms = frms.addBinding(new Binding(MigrationSymbols.TargetPath, (Sexp)exp.car));
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Setup before conversion starts. The debug log is opened first, so every later WriteDebug
		/// call has a target. When TargetLanguage does not equal Vb7, branch 22 runs. The three managers
		/// are initialised last, after logging is ready.
		/// </summary>
		public Flowable ExpandOneArgument (Environment env, Globals globals) {
		// forceAllSolutions runs each lazy call immediately, and this is what gives these
		// statements their order.
		env.lookupVariable(MigrationSymbols.InitDebug).apply(env.lookupVariable(MigrationSymbols.StringAppend).apply(env.lookupVariable(MigrationSymbols.TargetPath).crossCons(((Sexp)ResourceStrings.KablokFilePath).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.EqualP).apply(env.lookupVariable(MigrationSymbols.TargetLanguage).crossCons(env.lookupVariable(MigrationSymbols.Vb7).crossCons(Compound.nil)), null, globals).flatmap((InternalFunction)(new ifinternalfunction(21, 22, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals))).forceAllSolutions();
		// The one-element argument list holding LinkerModeMessage is built on first use and cached
		// in ResourceStrings.CachedRootCompound, so later runs reuse it.
		env.lookupVariable(MigrationSymbols.WriteDebug).apply((ResourceStrings.CachedRootCompound != null) ? ResourceStrings.CachedRootCompound : (ResourceStrings.CachedRootCompound = new Compound((Sexp)ResourceStrings.LinkerModeMessage, Compound.nil)), null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.WriteDebug).apply(env.lookupVariable(MigrationSymbols.MapsLinkerActive).crossCons(Compound.nil), null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.InitSupportManager).apply(Compound.nil, null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.InitWin32ApiManager).apply(Compound.nil, null, globals).forceAllSolutions();
		// The last manager call is returned without being forced, so the caller decides when its
		// solutions are drawn.
		return env.lookupVariable(MigrationSymbols.InitErrorManager).apply(Compound.nil, null, globals);
		}
		
		/// <summary>
		/// Matcher for closure 2. It needs exactly four arguments, bound in order to TailList,
		/// SourceFileNames, TargetFileNames and SourceFiles; any other count gives no match.
		/// </summary>
		public Flowable MatchFourArguments (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp.Length() == 4) {
		frms = frms.addBinding(new Binding(MigrationSymbols.TailList, (Sexp)exp.car));
		exp = exp.cdr;
		frms = frms.addBinding(new Binding(MigrationSymbols.SourceFileNames, (Sexp)exp.car));
		exp = exp.cdr;
		frms = frms.addBinding(new Binding(MigrationSymbols.TargetFileNames, (Sexp)exp.car));
		exp = exp.cdr;
		frms = frms.addBinding(new Binding(MigrationSymbols.SourceFiles, (Sexp)exp.car));
		exp = exp.cdr;
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Clears PrettyPrinterAdditionalInfo and sends Init with PhpProjectName to TypeRapi. It
		/// then has MapSegment apply a new closure 3 to the three lists. Closure 3 binds its
		/// arguments by position, so the list order here decides which values become Source, Target
		/// and SourceName.
		/// </summary>
		public Flowable ExecuteFourArguments (Environment env, Globals globals) {
		((Sexp)env.defineVariable(MigrationSymbols.PrettyPrinterAdditionalInfo, ResourceStrings.EmptyText)).forceAllSolutions();
		MUtils.the_sexecuting(MigrationSymbols.Init, env.lookupVariable(MigrationSymbols.TypeRapi)).apply(env.lookupVariable(MigrationSymbols.PhpProjectName).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return env.lookupVariable(MigrationSymbols.MapSegment).apply((new RuleClosure(3, env, globals)).crossCons(env.lookupVariable(MigrationSymbols.SourceFileNames).crossCons(env.lookupVariable(MigrationSymbols.TargetFileNames).crossCons(env.lookupVariable(MigrationSymbols.SourceFiles).crossCons(Compound.nil)))), null, globals);
		}
		
		/// <summary>
		/// Matcher for closure 3. It needs exactly three arguments, bound to Source, Target and
		/// SourceName in that order.
		/// </summary>
		public Flowable MatchThreeArguments (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp.Length() == 3) {
		frms = frms.addBinding(new Binding(MigrationSymbols.Source, (Sexp)exp.car));
		exp = exp.cdr;
		frms = frms.addBinding(new Binding(MigrationSymbols.Target, (Sexp)exp.car));
		exp = exp.cdr;
		frms = frms.addBinding(new Binding(MigrationSymbols.SourceName, (Sexp)exp.car));
		exp = exp.cdr;
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Per-file driver. It records Source as CurrentAstFilePath, resets StateMarker and then
		/// adds symbols named by Source plus SymbolExtension. Next it runs the guarded conversion
		/// and finally saves StateMarker. The Reset comes before AddSymbols so the marker starts
		/// each file from its reset state.
		/// </summary>
		public Flowable ExecuteThreeArguments (Environment env, Globals globals) {
		env.setVariable(MigrationSymbols.CurrentAstFilePath, env.lookupVariable(MigrationSymbols.Source)).forceAllSolutions();
		MUtils.the_sexecuting(MigrationSymbols.Reset, env.lookupVariable(MigrationSymbols.StateMarker)).apply(Compound.nil, null, globals).forceAllSolutions();
		MUtils.the_sexecuting(MigrationSymbols.AddSymbols, env.lookupVariable(MigrationSymbols.StateMarker)).apply(env.lookupVariable(MigrationSymbols.StringAppend).apply(env.lookupVariable(MigrationSymbols.Source).crossCons(((Sexp)ResourceStrings.SymbolExtension).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		// Forced here so the whole conversion, including any caught error, completes before Save
		// runs.
		EvaluateGuarded(env, globals).forceAllSolutions();
		return MUtils.the_sexecuting(MigrationSymbols.Save, env.lookupVariable(MigrationSymbols.StateMarker)).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Catch handler for EvaluateGuarded. It binds the thrown type to ExceptionSymbol and hands
		/// the exception, through KCatchInternalFunction, to a new closure 6. That closure logs the
		/// value it receives as ESymbol and rethrows it when it equals CancelMigration.
		/// </summary>
		public Flowable HandleUserException (UserThrownKablokException c, Environment env, Globals globals) {
		if (AddThrownBinding(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) {
		throw c;
		}
		return (new RuleClosure(6, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new KCatchInternalFunction(c, globals)));
		
		}
		
		/// <summary>
		/// Matcher for closure 6. It takes one argument, bound to ESymbol.
		/// </summary>
		public Flowable MatchSingleValue (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frms = frms.addBinding(new Binding(MigrationSymbols.ESymbol, (Sexp)exp.car));
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Logs the caught value. If the value is the cancel symbol, it rethrows through branch 20.
		/// Otherwise it logs a TranslateErrorFormat message for Source and returns the empty list
		/// instead of propagating the error.
		/// </summary>
		public Flowable ExecuteSingleValue (Environment env, Globals globals) {
		env.lookupVariable(MigrationSymbols.WriteDebug).apply(env.lookupVariable(MigrationSymbols.ESymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
		// The argument order matches the Vb7 test, whose second label runs when the values differ.
		// So 20 runs when ESymbol equals the quoted CancelMigration, and 19, which only yields
		// TRUE, runs otherwise.
		env.lookupVariable(MigrationSymbols.EqualP).apply(env.lookupVariable(MigrationSymbols.ESymbol).crossCons(((Sexp)(new QuotedAtom(MigrationSymbols.CancelMigration))).crossCons(Compound.nil)), null, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new ifinternalfunction(20, 19, (Zenletia.Kablok.Runtime.utils.Ifable)this, env, globals))).forceAllSolutions();
		// Format receives nil, the format text and Source, and WriteDebug logs what Format
		// returns.
		env.lookupVariable(MigrationSymbols.WriteDebug).apply(env.lookupVariable(MigrationSymbols.Format).apply(((Sexp)Compound.nil).crossCons(((Sexp)ResourceStrings.TranslateErrorFormat).crossCons(env.lookupVariable(MigrationSymbols.Source).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return Compound.nil;
		}
		/// <summary>
		/// Branch 20. It logs TranslateFilesCanceledMessage through a cached one-element list, then
		/// applies Throw to ESymbol so the cancel leaves the handler.
		/// </summary>
		public Flowable EmitCachedLiteral (Environment env, Globals globals) {
		env.lookupVariable(MigrationSymbols.WriteDebug).apply((ResourceStrings.CachedFlagsCompound != null) ? ResourceStrings.CachedFlagsCompound : (ResourceStrings.CachedFlagsCompound = new Compound((Sexp)ResourceStrings.TranslateFilesCanceledMessage, Compound.nil)), null, globals).forceAllSolutions();
		return env.lookupVariable(MigrationSymbols.Throw).apply(env.lookupVariable(MigrationSymbols.ESymbol).crossCons(Compound.nil), null, globals);
		}
		/// <summary>
		/// Keeps the HandleUserException guard over the rest of a lazy result. Empty and
		/// single-element streams come back unchanged. Otherwise the head is interleaved with
		/// promise label 5, which takes the tail inside the same try/catch and recurses. Without
		/// this, an exception raised while a later solution is forced would bypass the handler.
		/// </summary>
		public Flowable InterleaveTail (Flowable result, Environment env, Globals globals) {
		if ((result == KStream.theEmptyStream) || result.isSingletonStream()) {
		return (result);
		} else {
		return (result.getHead()).interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new GenericPromise(this, 5, new object[] {result, env, globals}))));
		}
		}
		/// <summary>
		/// A caught exception yields the handler's stream; a normal result is wrapped by
		/// InterleaveTail.
		/// </summary>
		public Flowable EvaluateGuarded (Environment env, Globals globals) {
		Flowable result = null;
		Flowable failure = null;
		try {
		result = EvaluateBody(env, globals);
		} catch (UserThrownKablokException c) {
		failure = HandleUserException(c, env, globals);
		}
		return (((failure == null)) ? InterleaveTail(result, env, globals) : failure);
		}
		
		/// <summary>
		/// Builds the catch frame, binding the exception type to ExceptionSymbol.
		/// </summary>
		public Flowable AddThrownBinding (Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable result = null;
		cframe = cframe.addBinding(new Binding(MigrationSymbols.ExceptionSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp)));
		result = (cframe);
		return (result);
		}
		/// <summary>
		/// Result holds the evaluated tree from BuildLoopState. The end-of-convert notice,
		/// WriteFile of Result to Target, and pretty-printing of Target then run in that order.
		/// PrettyPrinterAdditionalInfo is passed to the pretty-print step and only afterwards reset
		/// to EmptyText, so the next file starts with an empty value.
		/// </summary>
		public Flowable EvaluateBody (Environment env, Globals globals) {
		((Sexp)env.defineVariable(MigrationSymbols.Result, BuildLoopState(env, globals))).forceAllSolutions();
		MUtils.the_sexecuting(MigrationSymbols.AdvanceBlock, env.lookupVariable(MigrationSymbols.AdvanceControl)).apply(Compound.nil, null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.CrsProjectInfoShowEndConvert).apply(env.lookupVariable(MigrationSymbols.GetProject).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(MigrationSymbols.SourceName).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.WriteFile).apply(env.lookupVariable(MigrationSymbols.Target).crossCons(env.lookupVariable(MigrationSymbols.Result).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.CrsProjectInfoPrettyPrintFile).apply(env.lookupVariable(MigrationSymbols.GetProject).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(MigrationSymbols.Target).crossCons(env.lookupVariable(MigrationSymbols.PrettyPrinterAdditionalInfo).crossCons(Compound.nil))), null, globals).forceAllSolutions();
		return env.setVariable(MigrationSymbols.PrettyPrinterAdditionalInfo, ResourceStrings.EmptyText);
		}
		/// <summary>
		/// Announces the start of conversion and loads Source into Ast. It then runs the typing
		/// step under its own catch, derives Res by applying Arrow to Ast, and evaluates Res. Ast
		/// must be defined before EvaluateWithCatch, which passes it to ToType.
		/// </summary>
		public Flowable BuildLoopState (Environment env, Globals globals) {
		env.lookupVariable(MigrationSymbols.CrsProjectInfoShowBeginConvert).apply(env.lookupVariable(MigrationSymbols.GetProject).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(MigrationSymbols.SourceName).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		((Sexp)env.defineVariable(MigrationSymbols.Ast, env.lookupVariable(MigrationSymbols.Load).apply(env.lookupVariable(MigrationSymbols.Source).crossCons(Compound.nil), null, globals))).forceAllSolutions();
		// A typing error is logged by closure 4, which returns nil, so Arrow still runs
		// afterwards.
		EvaluateWithCatch(env, globals).forceAllSolutions();
		((Sexp)env.defineVariable(MigrationSymbols.Res, env.lookupVariable(MigrationSymbols.Arrow).apply(env.lookupVariable(MigrationSymbols.Ast).crossCons(Compound.nil), null, globals))).forceAllSolutions();
		// If Eval throws, setVariable is never reached, so Res keeps the Arrow result and that
		// value is returned.
		RunLoopStep(env, globals).forceAllSolutions();
		return env.lookupVariable(MigrationSymbols.Res);
		}
		
		/// <summary>
		/// Catch handler for RunLoopStep. It binds the type to Ex and passes the exception to a new
		/// closure 5, whose body returns the empty list without logging.
		/// </summary>
		public Flowable CatchLoopException (UserThrownKablokException c, Environment env, Globals globals) {
		if (AddLoopBinding(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) {
		throw c;
		}
		return (new RuleClosure(5, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new KCatchInternalFunction(c, globals)));
		
		}
		
		/// <summary>
		/// Matcher for closure 5. It binds one argument to ESymbol, which YieldEmptyList does not
		/// read.
		/// </summary>
		public Flowable MatchSingleSymbol (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frms = frms.addBinding(new Binding(MigrationSymbols.ESymbol, (Sexp)exp.car));
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		public Flowable YieldEmptyList (Environment env, Globals globals) {
		return (Compound.nil);
		}
		/// <summary>
		/// Same pattern as InterleaveTail, using promise label 4 so the tail stays under
		/// CatchLoopException.
		/// </summary>
		public Flowable InterleaveNext (Flowable result, Environment env, Globals globals) {
		if ((result == KStream.theEmptyStream) || result.isSingletonStream()) {
		return (result);
		} else {
		return (result.getHead()).interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new GenericPromise(this, 4, new object[] {result, env, globals}))));
		}
		}
		/// <summary>
		/// Evaluates Res in EmbeddedCommentsEnvironment and writes the outcome back into Res. A
		/// thrown exception goes to CatchLoopException.
		/// </summary>
		public Flowable RunLoopStep (Environment env, Globals globals) {
		Flowable result = null;
		Flowable failure = null;
		try {
		result = env.setVariable(MigrationSymbols.Res, env.lookupVariable(MigrationSymbols.Eval).apply(env.lookupVariable(MigrationSymbols.Res).crossCons(env.lookupVariable(MigrationSymbols.EmbeddedCommentsEnvironment).crossCons(Compound.nil)), null, globals));
		} catch (UserThrownKablokException c) {
		failure = CatchLoopException(c, env, globals);
		}
		return (((failure == null)) ? InterleaveNext(result, env, globals) : failure);
		}
		/// <summary>
		/// Binds the exception type to Ex, whereas the other two catch frames use ExceptionSymbol.
		/// </summary>
		public Flowable AddLoopBinding (Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable result = null;
		cframe = cframe.addBinding(new Binding(MigrationSymbols.Ex, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp)));
		result = (cframe);
		return (result);
		}
		/// <summary>
		/// Catch handler for the typing step. The new closure 4 logs the value together with a
		/// TypingErrorFormat message.
		/// </summary>
		public Flowable CatchCaseException (UserThrownKablokException c, Environment env, Globals globals) {
		if (AddCatchBinding(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) {
		throw c;
		}
		return (new RuleClosure(4, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new KCatchInternalFunction(c, globals)));
		
		}
		
		/// <summary>
		/// Matcher for closure 4. It takes one argument, bound to ESymbol.
		/// </summary>
		public Flowable MatchSingleLoopValue (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frms = frms.addBinding(new Binding(MigrationSymbols.ESymbol, (Sexp)exp.car));
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Logs the caught value and a TypingErrorFormat message for Source, then returns the empty
		/// list. Unlike closure 6, it has no rethrow branch.
		/// </summary>
		public Flowable ExecuteLoopValue (Environment env, Globals globals) {
		env.lookupVariable(MigrationSymbols.WriteDebug).apply(env.lookupVariable(MigrationSymbols.ESymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.WriteDebug).apply(env.lookupVariable(MigrationSymbols.Format).apply(((Sexp)Compound.nil).crossCons(((Sexp)ResourceStrings.TypingErrorFormat).crossCons(env.lookupVariable(MigrationSymbols.Source).crossCons(Compound.nil))), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
		return Compound.nil;
		}
		/// <summary>
		/// Same pattern as InterleaveTail, using promise label 3 so the tail stays under
		/// CatchCaseException.
		/// </summary>
		public Flowable InterleaveResult (Flowable result, Environment env, Globals globals) {
		if ((result == KStream.theEmptyStream) || result.isSingletonStream()) {
		return (result);
		} else {
		return (result.getHead()).interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new GenericPromise(this, 3, new object[] {result, env, globals}))));
		}
		}
		/// <summary>
		/// A caught exception yields the closure 4 stream; a normal result is wrapped by
		/// InterleaveResult.
		/// </summary>
		public Flowable EvaluateWithCatch (Environment env, Globals globals) {
		Flowable result = null;
		Flowable failure = null;
		try {
		result = EvaluateLoopBody(env, globals);
		} catch (UserThrownKablokException c) {
		failure = CatchCaseException(c, env, globals);
		}
		return (((failure == null)) ? InterleaveResult(result, env, globals) : failure);
		}
		
		public Flowable AddCatchBinding (Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable result = null;
		cframe = cframe.addBinding(new Binding(MigrationSymbols.ExceptionSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp)));
		result = (cframe);
		return (result);
		}
		/// <summary>
		/// Shows a typing status with the name from GetCurrentFileName and sends ToType with Source
		/// and Ast to TypeRapi. It then sends Reset to TypeRapi and returns that call's result
		/// unforced.
		/// </summary>
		public Flowable EvaluateLoopBody (Environment env, Globals globals) {
		((Sexp)env.defineVariable(MigrationSymbols.TName, env.lookupVariable(MigrationSymbols.GetCurrentFileName).apply(env.lookupVariable(MigrationSymbols.Source).crossCons(Compound.nil), null, globals))).forceAllSolutions();
		env.lookupVariable(MigrationSymbols.RsUpdateStatus).apply(env.lookupVariable(MigrationSymbols.IdsTypingMsg).crossCons(env.lookupVariable(MigrationSymbols.TName).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		MUtils.the_sexecuting(MigrationSymbols.ToType, env.lookupVariable(MigrationSymbols.TypeRapi)).apply(env.lookupVariable(MigrationSymbols.Source).crossCons(env.lookupVariable(MigrationSymbols.Ast).crossCons(Compound.nil)), null, globals).forceAllSolutions();
		return MUtils.the_sexecuting(MigrationSymbols.Reset, env.lookupVariable(MigrationSymbols.TypeRapi)).apply(Compound.nil, null, globals);
		}
		/// <summary>
		/// Matcher for closure 1. It takes one argument, bound to Source.
		/// </summary>
		public Flowable MatchSingleTerm (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frms = frms.addBinding(new Binding(MigrationSymbols.Source, (Sexp)exp.car));
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Looks Source up in MapAstNames through GetHash and returns that stream.
		/// </summary>
		public Flowable ApplyMatchedPair (Environment env, Globals globals) {
		return (env.lookupVariable(MigrationSymbols.GetHash).apply(env.lookupVariable(MigrationSymbols.Source).crossCons(env.lookupVariable(MigrationSymbols.MapAstNames).crossCons(Compound.nil)), null, globals));
		}
		/// <summary>
		/// Matcher for closure 0. It takes one argument, bound to Source.
		/// </summary>
		public Flowable MatchSingleAtom (Compound exp, Environment env, Globals globals) {
		Frame frms = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		frms = frms.addBinding(new Binding(MigrationSymbols.Source, (Sexp)exp.car));
		return (frms);
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Two steps share Source. First, Source is replaced by the name from
		/// ResolveListDefinition, or by EmptyText when it lacks the four-character ending. Then
		/// ResolveDefinition searches MapAstNames for that name.
		/// </summary>
		public Flowable ExecuteDefinition (Environment env, Globals globals) {
		env.setVariable(MigrationSymbols.Source, ResolveListDefinition(env, globals)).forceAllSolutions();
		return ResolveDefinition(env, globals);
		}
		/// <summary>
		/// Builds an EPair of the name and the segment from HashtableToSegment, then
		/// pattern-matches it. Only the first frame is read, so the earliest matching item in
		/// segment order wins. No match returns EmptyText.
		/// </summary>
		public Flowable ResolveDefinition (Environment env, Globals globals) {
		Sexp m = env.lookupVariable(MigrationSymbols.EPair).apply(env.lookupVariable(MigrationSymbols.Source).crossCons(env.lookupVariable(MigrationSymbols.HashtableToSegment).apply(env.lookupVariable(MigrationSymbols.MapAstNames).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).getHead();
		Flowable result = null;
		Frame cframe = PairFrame.nil;
		if ((result = MatchSequence(m, cframe, env, globals)) != KStream.theEmptyStream) {
		// FileName is read from the environment extended by the match frame, not from the caller's
		// environment.
		env = env.adjoin((Frame)((Sexp)result.getHead()));
		return env.lookupVariable(MigrationSymbols.FileName);
		} else {
		result = PairFrame.nil;
		return ResourceStrings.EmptyText;
		}
		}
		/// <summary>
		/// Succeeds only when the expression's functor is EPair; its arguments then go to
		/// MatchPairedArguments.
		/// </summary>
		public Flowable MatchSequence (Sexp exp, Frame cframe, Environment env, Globals globals) {
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)MigrationSymbols.EPair)) != null) {
		return MatchPairedArguments(((Compound)exp).cdr, cframe, env, globals);
		} else {
		return (KStream.theEmptyStream);
		}
		}
		/// <summary>
		/// Binds the first argument to NSymbol and requires exactly one more argument, which must
		/// be a SegmentAtom. For example, (EPair n seg) proceeds, while (EPair n) and (EPair n seg
		/// x) give the empty stream.
		/// </summary>
		public Flowable MatchPairedArguments (Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil) {
		cframe = cframe.addBinding(new Binding(MigrationSymbols.NSymbol, (Sexp)exp.car));
		exp = exp.cdr;
		} else {
		return KStream.theEmptyStream;
		}
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
		return MatchSegmentAtom(exp.car, cframe, env, globals);
		}
		return (KStream.theEmptyStream);
		}
		/// <summary>
		/// Anything other than a SegmentAtom gives the empty stream.
		/// </summary>
		public Flowable MatchSegmentAtom (Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is SegmentAtom) {
		return MatchSegmentValues(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
		}
		return (KStream.theEmptyStream);
		}
		public Flowable MatchSegmentValues (Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchSegmentFrom(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Scans the segment item by item. seg runs from iseg up to the current position and is
		/// bound to Source0 once. setEnd in the loop step changes that same object, so the frame
		/// always sees the items before the one being tried. On the first hit, the result is
		/// interleaved with promise label 2, which restarts the scan one item later from the saved
		/// frame frmc.
		/// </summary>
		public Flowable MatchSegmentFrom (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Frame frmc = cframe;
		Flowable result = null;
		SegmentAtom seg = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(MigrationSymbols.Source0, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)seg)));
		for (;exp != Compound.nil;exp = exp.cdr, seg.setEnd(exp)) {
		if ((result = MatchFirstItem(exp, cframe, env, globals)) != KStream.theEmptyStream) {
		return (result).interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new GenericPromise(this, 2, new object[] {exp, iseg, frmc, env, globals}))));
		}
		}
		// Here exp is the empty list, so MatchFirstItem returns the empty stream and an exhausted
		// scan ends without a match.
		return MatchFirstItem(exp, cframe, env, globals);
		}
		/// <summary>
		/// Tries the current item as a list. Each frame it yields goes through label 1 in call,
		/// which binds the items after it to Source1.
		/// </summary>
		public Flowable MatchFirstItem (Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil) {
		return MatchListItem(exp.car, cframe, env, globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new GenericInternalFunction(this, 1, new object[] {exp.cdr, env, globals})));
		
		}
		return (KStream.theEmptyStream);
		}
		public Flowable MatchSegmentRoot (Compound exp, Frame cframe, Environment env, Globals globals) {
		return BindSegmentAtom(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Source1 to a SegmentAtom covering the items from exp to the end of the list.
		/// </summary>
		public Flowable BindSegmentAtom (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		cframe = cframe.addBinding(new Binding(MigrationSymbols.Source1, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new SegmentAtom(exp, Compound.nil)))));
		return (cframe);
		}
		/// <summary>
		/// Only a ListAtom can match; its expanded content is examined.
		/// </summary>
		public Flowable MatchListItem (Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is ListAtom) {
		return MatchListContent(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
		}
		return (KStream.theEmptyStream);
		}
		/// <summary>
		/// Binds the first element to FileName and requires a non-empty rest, which is compared
		/// with NSymbol's value. For example, a list of f and n matches when NSymbol's value equals
		/// that rest after withEndingAtomToKons.
		/// </summary>
		public Flowable MatchListContent (Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil) {
		cframe = cframe.addBinding(new Binding(MigrationSymbols.FileName, (Sexp)exp.car));
		exp = exp.cdr;
		} else {
		return KStream.theEmptyStream;
		}
		if (exp != Compound.nil) {
		return CheckFirstValue(exp.withEndingAtomToKons(), cframe, env, globals);
		}
		return (KStream.theEmptyStream);
		}
		public Flowable CheckFirstValue (Sexp exp, Frame cframe, Environment env, Globals globals) {
		// Adds no binding: the frame survives only when NSymbol's first value equals the rest
		// under equalp.
		if (cframe.getBinding(MigrationSymbols.NSymbol).firstValue().equalp(exp) == false) {
		return KStream.theEmptyStream;
		}
		else return cframe;
		}
		
		/// <summary>
		/// Takes the head of Source's stream and, if it is a StringAtom, looks for the part before
		/// the four-character ending. On success, StringKeyword turns the SSymbol segment back into
		/// a string; otherwise EmptyText is returned.
		/// </summary>
		public Flowable ResolveListDefinition (Environment env, Globals globals) {
		Sexp m = env.lookupVariable(MigrationSymbols.Source).getHead();
		Flowable result = null;
		Frame cframe = PairFrame.nil;
		if ((result = MatchStringAtom(m, cframe, env, globals)) != KStream.theEmptyStream) {
		env = env.adjoin((Frame)((Sexp)result.getHead()));
		return env.lookupVariable(MigrationSymbols.StringKeyword).apply(env.lookupVariable(MigrationSymbols.SSymbol).crossAppend(Compound.nil), null, globals);
		} else {
		result = PairFrame.nil;
		return ResourceStrings.EmptyText;
		}
		}
		/// <summary>
		/// Anything other than a StringAtom gives the empty stream; a string is matched as its list
		/// of characters.
		/// </summary>
		public Flowable MatchStringAtom (Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is StringAtom) {
		return MatchStringCharacters(((StringAtom)exp).toCharList(), cframe, env, globals);
		}
		return (KStream.theEmptyStream);
		}
		public Flowable MatchStringCharacters (Compound exp, Frame cframe, Environment env, Globals globals) {
		return MatchCharacterSegment(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Tries each split point, shortest prefix first, binding the prefix to SSymbol and testing
		/// the remainder with MatchFourStringParts. With six characters c1 to c6, the splits
		/// leaving six and five characters fail the length test. The split leaving c3 to c6 is then
		/// checked, and on success SSymbol spans c1 c2. Promise label 0 resumes with the next split
		/// from frmc.
		/// </summary>
		public Flowable MatchCharacterSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
		Frame frmc = cframe;
		Flowable result = null;
		SegmentAtom seg = new SegmentAtom(iseg, exp);
		cframe = cframe.addBinding(new Binding(MigrationSymbols.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)seg)));
		for (;exp != Compound.nil;exp = exp.cdr, seg.setEnd(exp)) {
		if ((result = MatchFourStringParts(exp, cframe, env, globals)) != KStream.theEmptyStream) {
		return (result).interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new GenericPromise(this, 0, new object[] {exp, iseg, frmc, env, globals}))));
		}
		}
		return MatchFourStringParts(exp, cframe, env, globals);
		}
		/// <summary>
		/// Requires exactly four characters equal, in order, to DotChar, LetterA, LetterS and
		/// LetterT; the first mismatch returns the empty stream.
		/// </summary>
		public Flowable MatchFourStringParts (Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp.Length() == 4) {
		if (exp.car.equalp((Sexp)ResourceStrings.DotChar) == false) return KStream.theEmptyStream;
		exp = exp.cdr;
		if (exp.car.equalp((Sexp)ResourceStrings.LetterA) == false) return KStream.theEmptyStream;
		exp = exp.cdr;
		if (exp.car.equalp((Sexp)ResourceStrings.LetterS) == false) return KStream.theEmptyStream;
		exp = exp.cdr;
		if (exp.car.equalp((Sexp)ResourceStrings.LetterT) == false) return KStream.theEmptyStream;
		exp = exp.cdr;
		return cframe;
		}
		return KStream.theEmptyStream;
		}
		/// <summary>
		/// Continuation entry for the promises and internal functions created above. Labels 0 and 2
		/// resume the two segment scans one position further, using state {exp, iseg, frame, env,
		/// globals}. Label 1 receives as arg the frame produced by MatchListItem. Labels 3, 4 and 5
		/// take the tail of the stream in state[0] under the matching catch handler.
		/// </summary>
		public override Flowable call(  int label, object[] state,  Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
			Flowable result = null;
			switch (label) {
				case 0:
					result = MatchCharacterSegment(((Compound)state[0]).cdr, (Compound)state[1],
						             (Frame)state[2], (Environment)state[3],
						             (Globals)state[4]);
					break;
				case 1:
					result = MatchSegmentRoot((Compound)state[0], (Frame)arg,
						             (Environment)state[1], (Globals)state[2]);
					break;
				case 2:
					result = MatchSegmentFrom(((Compound)state[0]).cdr, (Compound)state[1],
						              (Frame)state[2], (Environment)state[3],
						              (Globals)state[4]);
					break;
				case 3:
					Flowable str = null;
					Flowable failure = null;
					try {
						// tail() forces the next part of the stream, which is where a lazily
						// raised exception appears, so it is caught here.
						str = ((Flowable)state[0]).tail();
					} catch (UserThrownKablokException c) {
						failure = CatchCaseException(c, (Environment)state[1], (Globals)state[2]);
					}
					result = ((failure == null)) ? InterleaveResult(str, (Environment)state[1],
						                                    (Globals)state[2]) : failure;
					
					break;
				case 4:
					Flowable str2 = null;
					Flowable failure2 = null;
					try {
						str2 = ((Flowable)state[0]).tail();
					} catch (UserThrownKablokException c2) {
						failure2 = CatchLoopException(c2, (Environment)state[1],
							                (Globals)state[2]);
					}
					result = ((failure2 == null)) ? InterleaveNext(str2,
						                                (Environment)state[1],
						                                (Globals)state[2]) : failure2;
					
					break;
				case 5:
					Flowable str3 = null;
					Flowable failure3 = null;
					try {
						str3 = ((Flowable)state[0]).tail();
					} catch (UserThrownKablokException c3) {
						failure3 = HandleUserException(c3, (Environment)state[1],
							               (Globals)state[2]);
					}
					result = ((failure3 == null)) ? InterleaveTail(str3,
						                                 (Environment)state[1],
						                                 (Globals)state[2]) : failure3;
					
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Runs the rule selected by closureid. The matcher returns either a frame or the empty
		/// stream, and on a frame the body runs with env adjoined by it. Only the first frame of
		/// the matcher's result is used.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable frms = null;
			switch (closureid) {
				case 6:
					frms = MatchSingleValue(args, env, globals);
					// env here is the environment given at construction, not one supplied by the
					// caller.
					if (frms != KStream.theEmptyStream) result = ExecuteSingleValue(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 5:
					frms = MatchSingleSymbol(args, env, globals);
					if (frms != KStream.theEmptyStream) result = YieldEmptyList(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 4:
					frms = MatchSingleLoopValue(args, env, globals);
					if (frms != KStream.theEmptyStream) result = ExecuteLoopValue(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 3:
					frms = MatchThreeArguments(args, env, globals);
					if (frms != KStream.theEmptyStream) result = ExecuteThreeArguments(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 7:
					frms = MatchOneArgument(args, env, globals);
					if (frms != KStream.theEmptyStream) result = ExpandOneArgument(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 2:
					frms = MatchFourArguments(args, env, globals);
					if (frms != KStream.theEmptyStream) result = ExecuteFourArguments(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 1:
					frms = MatchSingleTerm(args, env, globals);
					if (frms != KStream.theEmptyStream) result = ApplyMatchedPair(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
				case 0:
					frms = MatchSingleAtom(args, env, globals);
					if (frms != KStream.theEmptyStream) result = ExecuteDefinition(env.adjoin((Frame)((Sexp)frms.getHead())), globals);
					break;
			}
			// No match: a call through CallXOperator yields the empty stream, a symbol expression
			// is returned unchanged, and anything else raises OutOfTheLanguageException.
			if (frms == KStream.theEmptyStream) {
				if ((object)exp == (object)MigrationSymbols.CallXOperator) {
					result = KStream.theEmptyStream;
				} else if (exp is SymbolAtom) {
					result = exp;
				} else {
					throw new OutOfTheLanguageException(exp);
				}
			}
			return result;
		}
		
	}
}
