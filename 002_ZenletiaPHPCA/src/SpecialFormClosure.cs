/*
 * Implements a set of closures that drive a migration run, each picked by the id passed to the
 * constructor. Id 0 takes eight arguments and stores several of them as environment variables. It
 * then collects source names from Bag entries through id 1 and builds AST file names through id 2.
 * Next it runs preprocessing and translation under a guard, and finally writes a counter file and
 * a list file under the target path. Ids 3, 4 and 6 each build a string from one argument, and id
 * 5 handles a value thrown during the guarded run; every id first pattern-matches its arguments
 * into a frame, and a failed match goes to a shared fallback in apply.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Each instance holds an id in closureid and the environment captured by the base constructor;
	/// the id picks the body that apply runs.
	/// </summary>
	[Serializable()]
	public class SpecialFormClosure : ClosureAtom
	{
		/// <summary>
		/// Receives the branch labels given to ifinternalfunction in ApplyQuotedLookup: label 23
		/// yields Globals.TRUE and label 24 writes the entry-point-canceled debug message. Any
		/// other label returns null.
		/// </summary>
		public override Flowable ifmethod  (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label)
			{
				case (23):
					result = Globals.TRUE;
					break;
				case (24):
					// The argument list is built on first use and stored in ResourceStrings, so
					// later calls reuse the same Compound.
					result = env.lookupVariable (MigrationSymbols.WriteDebug).apply ( ResourceStrings.CachedBindingsCompound ??= new Compound (ResourceStrings.EntryPointCanceledMessage, Compound.nil) , null, globals);
					break;
			}
			return result;
		}

		/// <summary>
		/// Matches an argument list of exactly eight elements and binds them in order to TailList,
		/// UseExtensibilityP, SourcePath, TargetPath, ProjectName, OutDirectoryName, SourceFiles
		/// and ValueTypes. A list of seven or nine elements binds nothing and returns the empty
		/// stream, which apply treats as no match.
		/// </summary>
		public Flowable BindEightArguments ( Compound exp , Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (exp.Length () == 8) {
				// Each binding is followed by a step to the next list cell, so bindings follow
				// argument order.
				frame = frame.addBinding (new Binding (MigrationSymbols.TailList, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.UseExtensibilityP, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.SourcePath, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.TargetPath, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.ProjectName, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.OutDirectoryName, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.SourceFiles, exp.car as Flowable));
				exp = exp.cdr;
				frame = frame.addBinding (new Binding (MigrationSymbols.ValueTypes, exp.car as Flowable));
				exp = exp.cdr;
				return frame;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 0, run in an environment extended with the eight bindings. The order of
		/// steps matters because later steps read variables that earlier ones set or define.
		/// </summary>
		public Flowable InitializeEnvironment ( Environment env, Globals globals)
		{
			// Each step is forced with forceAllSolutions before the next one reads the
			// environment.
			env.setVariable (MigrationSymbols.UsingExtensibility, env.lookupVariable (MigrationSymbols.UseExtensibilityP)).forceAllSolutions ();
			env.setVariable (MigrationSymbols.TargetLanguage, env.lookupVariable (MigrationSymbols.TailList)).forceAllSolutions ();
			env.setVariable (MigrationSymbols.CurrentProjectName, env.lookupVariable (MigrationSymbols.ProjectName)).forceAllSolutions ();
			// InitMigration receives TargetPath as its only argument; the next statement defines
			// TmpSourceNames as Segment applied to no arguments, the list that closure 1 appends
			// to.
			env.lookupVariable (MigrationSymbols.InitMigration).apply (env.lookupVariable (MigrationSymbols.TargetPath).crossCons (Compound.nil), null, globals).forceAllSolutions ();
			((Sexp) env.defineVariable (MigrationSymbols.TmpSourceNames, env.lookupVariable (MigrationSymbols.Segment).apply (Compound.nil , null, globals))).forceAllSolutions ();
			// Maps closure 1 over the original SourceFiles. Each element matching the Bag pattern
			// adds an entry through PutHash and appends its name to TmpSourceNames; other elements
			// give nil.
			env.lookupVariable (MigrationSymbols.MapSegment).apply (new SpecialFormClosure (1, env, globals).crossCons (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil)), null, globals).forceAllSolutions ();
			env.setVariable (MigrationSymbols.GlobalSourcePath, env.lookupVariable (MigrationSymbols.SourcePath)).forceAllSolutions ();
			// SourceFiles is replaced only after the mapping above, because that mapping must read
			// the original list while it fills TmpSourceNames.
			env.setVariable (MigrationSymbols.SourceFiles, env.lookupVariable (MigrationSymbols.TmpSourceNames)).forceAllSolutions ();
			// WholeSourceFileNames, defined next, maps closure 2 over the rebuilt SourceFiles,
			// giving SourcePath plus the name without its leading BackslashChar plus AstExtension.
			env.lookupVariable (MigrationSymbols.WriteDebug).apply ( ResourceStrings.EmptyArgumentList ??= new Compound (ResourceStrings.InitFinalizedMessage, Compound.nil) , null, globals).forceAllSolutions ();
			((Sexp) env.defineVariable (MigrationSymbols.WholeSourceFileNames, env.lookupVariable (MigrationSymbols.MapSegment).apply (new SpecialFormClosure (2, env, globals).crossCons (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil)), null, globals))).forceAllSolutions ();
			// Preprocessing and translation run here; WholeTargetFileNames, read by the final
			// write, is defined inside EvaluateBody, so this call must come first.
			EvaluateGuarded (env, globals).forceAllSolutions ();
			// Writes MapsCounter to the file named by TargetPath joined with CounterFilePath.
			env.lookupVariable (MigrationSymbols.WriteFile).apply (env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.TargetPath).crossCons (ResourceStrings.CounterFilePath.crossCons (Compound.nil)), null, globals).crossCons (env.lookupVariable (MigrationSymbols.MapsCounter).crossCons (Compound.nil)), null, globals).forceAllSolutions ();
			// Maps closure 6 over WholeTargetFileNames, joins the results with StringAppend,
			// passes them to Format with nil as the first argument, and writes that to TargetPath
			// joined with ListFilePath; this write is the closure's result.
			return env.lookupVariable (MigrationSymbols.WriteFormatFile).apply (env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.TargetPath).crossCons (ResourceStrings.ListFilePath.crossCons (Compound.nil)), null, globals).crossCons (env.lookupVariable (MigrationSymbols.Format).apply (Compound.nil.crossCons (env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.MapSegment).apply (new SpecialFormClosure (6, env, globals).crossCons (env.lookupVariable (MigrationSymbols.WholeTargetFileNames).crossCons (Compound.nil)), null, globals).crossAppend (Compound.nil), null, globals).crossCons (Compound.nil)), null, globals).crossCons (Compound.nil)), null, globals);
		}

		/// <summary>
		/// Pattern for closure 6: matches a list of exactly one element and binds it to XSymbol. An
		/// empty list or a list of two or more returns the empty stream.
		/// </summary>
		public Flowable BindSingleArgument ( Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
				frame = frame.addBinding (new Binding (MigrationSymbols.XSymbol, exp.car as Flowable));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Places X between QuoteText and QuotedSpaceFormat with StringAppend.
		/// </summary>
		public Flowable BuildCallExpression ( Environment env, Globals globals)
		{
			return env.lookupVariable (MigrationSymbols.StringAppend).apply (ResourceStrings.QuoteText.crossCons (env.lookupVariable (MigrationSymbols.XSymbol).crossCons (ResourceStrings.QuotedSpaceFormat.crossCons (Compound.nil))), null, globals);
		}

		/// <summary>
		/// Handles a UserThrownKablokException from the guarded run. The exception's type is bound
		/// to Exp; if that step yields the empty stream the exception is rethrown, otherwise
		/// closure 5 is flatmapped through a KCatchInternalFunction built from the exception and
		/// globals.
		/// </summary>
		public Flowable HandleUserThrow ( UserThrownKablokException c, Environment env, Globals globals)
		{
			if (AddExceptionBinding (c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) {
				throw c;
			} else {
				return new SpecialFormClosure (5, env, globals).flatmap ( new KCatchInternalFunction (c,globals));
			}
		}

		/// <summary>
		/// Pattern for closure 5: binds a single argument to ESymbol and fails on any other length.
		/// </summary>
		public Flowable BindValueArgument ( Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
				frame = frame.addBinding (new Binding (MigrationSymbols.ESymbol, exp.car as Flowable));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Body of closure 5: logs E with WriteDebug, then compares E with the quoted
		/// CancelMigration symbol through EqualP. The flatmap hands the comparison to
		/// ifinternalfunction with labels 24 and 23, which come back to ifmethod.
		/// </summary>
		public Flowable ApplyQuotedLookup ( Environment env, Globals globals)
		{
			env.lookupVariable (MigrationSymbols.WriteDebug).apply (env.lookupVariable (MigrationSymbols.ESymbol).crossCons (Compound.nil), null, globals).forceAllSolutions ();
			return env.lookupVariable (MigrationSymbols.EqualP).apply (env.lookupVariable (MigrationSymbols.ESymbol).crossCons (new QuotedAtom (MigrationSymbols.CancelMigration).crossCons (Compound.nil)), null, globals).flatmap ( new ifinternalfunction (24, 23, this, env, globals));
		}

		/// <summary>
		/// Keeps the stream lazy while guarding each later element. An empty or single-element
		/// stream is returned as is. Otherwise the head is interleaved with a GenericPromise
		/// holding the stream, env and globals under label 0. When that promise is forced, call(0)
		/// takes the tail inside the same catch and repeats this step, so a throw raised while
		/// producing later elements also reaches HandleUserThrow.
		/// </summary>
		public Flowable InterleaveStream ( Flowable result, Environment env,Globals globals)
		{
			if ((result == KStream.theEmptyStream || result.isSingletonStream ())) {
				return result;
			} else {
				return result.getHead().interleave (new GenericPromise (this, 0, new object[] { result, env, globals }));
			}
		}

		/// <summary>
		/// Runs EvaluateBody and turns a UserThrownKablokException into the result of
		/// HandleUserThrow. Only when nothing was caught is the body's result passed through
		/// InterleaveStream.
		/// </summary>
		public Flowable EvaluateGuarded ( Environment env, Globals globals)
		{
			Flowable result = null;
			Flowable ret = null;
			try {
				result = EvaluateBody (env, globals);
			}
			catch (UserThrownKablokException c) {
				ret = HandleUserThrow (c, env, globals);
			}
			if (ret == null) ret = InterleaveStream (result, env, globals);
			return ret;
		}

		/// <summary>
		/// Binds the given expression to Exp in cframe and returns the extended frame.
		/// </summary>
		public Flowable AddExceptionBinding ( Sexp exp, Frame cframe,Environment env,Globals globals)
		{
			Flowable result = null;
			cframe = cframe.addBinding (new Binding (MigrationSymbols.Exp, exp as Flowable));
			result = cframe;
			return result;
		}

		/// <summary>
		/// Preprocessing and translation phases, each wrapped in an InitBlock and FinishBlock pair
		/// on AdvanceControl. The first InitBlock gets TinyThreshold, SmallThreshold and the
		/// SegmentLength of SourceFiles; the second gets SmallThreshold, LargeThreshold and the
		/// length again.
		/// </summary>
		public Flowable EvaluateBody ( Environment env, Globals globals)
		{
			MUtils.the_sexecuting (MigrationSymbols.InitBlock, env.lookupVariable (MigrationSymbols.AdvanceControl)).apply (ResourceStrings.TinyThreshold.crossCons (ResourceStrings.SmallThreshold.crossCons (env.lookupVariable (MigrationSymbols.SegmentLength).apply (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil), null, globals).crossCons (Compound.nil))), null, globals).forceAllSolutions ();
			// Status messages on the current project bracket the PreProcessFiles call, which
			// receives TailList and WholeSourceFileNames.
			env.lookupVariable (MigrationSymbols.CrsProjectInfoShowPerformanceStatus).apply (env.lookupVariable (MigrationSymbols.GetProject).apply (Compound.nil , null, globals).crossCons (ResourceStrings.BeginPreprocessingMessage.crossCons (Compound.nil)), null, globals).forceAllSolutions ();
			env.lookupVariable (MigrationSymbols.PreProcessFiles).apply (env.lookupVariable (MigrationSymbols.TailList).crossCons (env.lookupVariable (MigrationSymbols.WholeSourceFileNames).crossCons (Compound.nil)), null, globals).forceAllSolutions ();
			env.lookupVariable (MigrationSymbols.CrsProjectInfoShowPerformanceStatus).apply (env.lookupVariable (MigrationSymbols.GetProject).apply (Compound.nil , null, globals).crossCons (ResourceStrings.EndPreprocessingMessage.crossCons (Compound.nil)), null, globals).forceAllSolutions ();
			MUtils.the_sexecuting (MigrationSymbols.FinishBlock, env.lookupVariable (MigrationSymbols.AdvanceControl)).apply (Compound.nil , null, globals).forceAllSolutions ();
			env.lookupVariable (MigrationSymbols.WriteDebug).apply ( ResourceStrings.CachedResultCompound ??= new Compound (ResourceStrings.PreProcessFinalizedMessage, Compound.nil) , null, globals).forceAllSolutions ();
			// SourceFiles is reordered by GetOrderMigrationFile from WholeSourceFileNames; both
			// name lists below are rebuilt from this new order, so this step must run first.
			env.setVariable (MigrationSymbols.SourceFiles, MUtils.the_sexecuting (MigrationSymbols.GetOrderMigrationFile, env.lookupVariable (MigrationSymbols.StateMarker)).apply (env.lookupVariable (MigrationSymbols.WholeSourceFileNames).crossCons (Compound.nil), null, globals)).forceAllSolutions ();
			// WholeSourceFileNames becomes each name plus SourceExtension through closure 3, and
			// WholeTargetFileNames, defined next, becomes each name plus AstExtension through
			// closure 4. For a name n these give n joined with SourceExtension and n joined with
			// AstExtension.
			env.setVariable (MigrationSymbols.WholeSourceFileNames, env.lookupVariable (MigrationSymbols.MapSegment).apply (new SpecialFormClosure (3, env, globals).crossCons (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil)), null, globals)).forceAllSolutions ();
			((Sexp) env.defineVariable (MigrationSymbols.WholeTargetFileNames, env.lookupVariable (MigrationSymbols.MapSegment).apply (new SpecialFormClosure (4, env, globals).crossCons (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil)), null, globals))).forceAllSolutions ();
			MUtils.the_sexecuting (MigrationSymbols.InitBlock, env.lookupVariable (MigrationSymbols.AdvanceControl)).apply (ResourceStrings.SmallThreshold.crossCons (ResourceStrings.LargeThreshold.crossCons (env.lookupVariable (MigrationSymbols.SegmentLength).apply (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil), null, globals).crossCons (Compound.nil))), null, globals).forceAllSolutions ();
			// TranslateFiles gets TailList, the two rebuilt name lists and SourceFiles, in that
			// order.
			env.lookupVariable (MigrationSymbols.TranslateFiles).apply (env.lookupVariable (MigrationSymbols.TailList).crossCons (env.lookupVariable (MigrationSymbols.WholeSourceFileNames).crossCons (env.lookupVariable (MigrationSymbols.WholeTargetFileNames).crossCons (env.lookupVariable (MigrationSymbols.SourceFiles).crossCons (Compound.nil)))), null, globals).forceAllSolutions ();
			MUtils.the_sexecuting (MigrationSymbols.FinishBlock, env.lookupVariable (MigrationSymbols.AdvanceControl)).apply (Compound.nil , null, globals).forceAllSolutions ();
			// The final debug write is the body's result, which EvaluateGuarded then passes to
			// InterleaveStream.
			return env.lookupVariable (MigrationSymbols.WriteDebug).apply ( ResourceStrings.CachedOutputCompound ??= new Compound (ResourceStrings.TranslateFinalizedMessage, Compound.nil) , null, globals);
		}

		/// <summary>
		/// Pattern for closure 4, binding File to the single argument.
		/// </summary>
		public Flowable BindTailArgument ( Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
				frame = frame.addBinding (new Binding (MigrationSymbols.File, exp.car as Flowable));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ApplyBoundCall ( Environment env, Globals globals)
		{
			return env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.File).crossCons (ResourceStrings.SourceExtension.crossCons (Compound.nil)), null, globals);
		}

		/// <summary>
		/// Pattern for closure 3, binding File to the single argument.
		/// </summary>
		public Flowable BindHeadArgument ( Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
				frame = frame.addBinding (new Binding (MigrationSymbols.File, exp.car as Flowable));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ApplyHeadCall ( Environment env, Globals globals)
		{
			return env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.File).crossCons (ResourceStrings.AstExtension.crossCons (Compound.nil)), null, globals);
		}

		/// <summary>
		/// Pattern for closure 2, binding File to the single argument.
		/// </summary>
		public Flowable BindLeadArgument ( Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
				frame = frame.addBinding (new Binding (MigrationSymbols.File, exp.car as Flowable));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Joins SourcePath, the File name as ExpandSegments returns it, and AstExtension.
		/// </summary>
		public Flowable BuildSegmentCall ( Environment env, Globals globals)
		{
			return env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.SourcePath).crossCons (ExpandSegments (env, globals).crossCons (ResourceStrings.AstExtension.crossCons (Compound.nil))), null, globals);
		}

		/// <summary>
		/// If File's head is a StringAtom whose first character equals BackslashChar, returns
		/// StringKeyword applied to the remaining characters spliced in from FSymbol; for
		/// BackslashChar followed by a, b, c that is StringKeyword over a, b, c. Any other value
		/// returns File unchanged.
		/// </summary>
		public Flowable ExpandSegments ( Environment env, Globals globals)
		{
			Sexp temp = env.lookupVariable (MigrationSymbols.File).getHead ();
			Flowable ret = null;
			Frame frame = PairFrame.nil;
			if ((ret = MatchStringSegment (temp, frame, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin ((Frame) ret.getHead ());
				return env.lookupVariable (MigrationSymbols.StringKeyword).apply (env.lookupVariable (MigrationSymbols.FSymbol).crossAppend (Compound.nil), null, globals);
			}
			ret = PairFrame.nil;
			env = env.adjoin ((Frame) ret.getHead ());
			return env.lookupVariable (MigrationSymbols.File);
		}

		/// <summary>
		/// Only a StringAtom can match; its text becomes a character list for MatchSegmentBody.
		/// </summary>
		public Flowable MatchStringSegment ( Sexp exp, Frame cframe,Environment env,Globals globals)
		{
			if (exp is StringAtom) {
				return MatchSegmentBody (((StringAtom) exp).toCharList (), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Needs a non-empty list whose first character equals BackslashChar, and drops that
		/// character; an empty string fails.
		/// </summary>
		public Flowable MatchSegmentBody ( Compound exp, Frame cframe,Environment env,Globals globals)
		{
			if ((exp != Compound.nil && exp.car.equalp (ResourceStrings.BackslashChar))) {
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return BindSegmentRest (exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Binds FSymbol to a SegmentAtom over all remaining characters, so the segment takes in
		/// the rest of the list.
		/// </summary>
		public Flowable BindSegmentRest ( Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding (new Binding (MigrationSymbols.FSymbol, new SegmentAtom (exp, Compound.nil) as Flowable));
		}

		/// <summary>
		/// Pattern for closure 1: binds a single argument to XSymbol.
		/// </summary>
		public Flowable BindMacroName ( Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) {
				frame = frame.addBinding (new Binding (MigrationSymbols.XSymbol, exp.car as Flowable));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ExpandMacroBody ( Environment env, Globals globals)
		{
			return ExpandMacro (env, globals);
		}

		/// <summary>
		/// Body of closure 1. Matches X against a Bag form; on success the bindings are adjoined
		/// and RegisterMacro runs, otherwise nil is returned, so MapSegment gets nil for that
		/// element.
		/// </summary>
		public Flowable ExpandMacro ( Environment env, Globals globals)
		{
			Sexp temp = env.lookupVariable (MigrationSymbols.XSymbol).getHead ();
			Flowable ret = null;
			Frame frame = PairFrame.nil;
			if ((ret = MatchMacroHead (temp, frame, env, globals)) != KStream.theEmptyStream) {
				env = env.adjoin ((Frame) ret.getHead ());
				return RegisterMacro (env, globals);
			} else {
				return Compound.nil;
			}
		}

		/// <summary>
		/// Calls PutHash with SrcName, MapAstNames and SourcePath joined with the StringKeyword of
		/// TmpName's characters. It then sets TmpSourceNames to itself with a new segment appended,
		/// holding the StringKeyword of BackslashChar followed by those characters; the setVariable
		/// result is the closure's result.
		/// </summary>
		public Flowable RegisterMacro ( Environment env, Globals globals)
		{
			env.lookupVariable (MigrationSymbols.PutHash).apply (env.lookupVariable (MigrationSymbols.SrcName).crossCons (env.lookupVariable (MigrationSymbols.MapAstNames).crossCons (env.lookupVariable (MigrationSymbols.StringAppend).apply (env.lookupVariable (MigrationSymbols.SourcePath).crossCons (env.lookupVariable (MigrationSymbols.StringKeyword).apply (env.lookupVariable (MigrationSymbols.TmpName).crossAppend (Compound.nil), null, globals).crossCons (Compound.nil)), null, globals).crossCons (Compound.nil))), null, globals).forceAllSolutions ();
			return env.setVariable (MigrationSymbols.TmpSourceNames, env.lookupVariable (MigrationSymbols.AppendSegment).apply (env.lookupVariable (MigrationSymbols.TmpSourceNames).crossCons (env.lookupVariable (MigrationSymbols.Segment).apply (env.lookupVariable (MigrationSymbols.StringKeyword).apply (ResourceStrings.BackslashChar.crossCons (env.lookupVariable (MigrationSymbols.TmpName).crossAppend (Compound.nil)), null, globals).crossCons (Compound.nil), null, globals).crossCons (Compound.nil)), null, globals));
		}

		/// <summary>
		/// Accepts only an expression whose functor is Bag, then matches its argument list.
		/// </summary>
		public Flowable MatchMacroHead ( Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, MigrationSymbols.Bag)) != null) {
				return MatchMacroArguments (((Compound) exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// The Bag form needs exactly two arguments: the first binds SrcName and the second must be
		/// a string pattern. Zero, one or three arguments fail.
		/// </summary>
		public Flowable MatchMacroArguments ( Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil) {
				cframe = cframe.addBinding (new Binding (MigrationSymbols.SrcName, exp.car as Flowable));
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			if ((exp != Compound.nil && exp.cdr == Compound.nil)) return MatchMacroPattern (exp.car, cframe, env, globals);
			return KStream.theEmptyStream;
		}

		public Flowable MatchMacroPattern ( Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is StringAtom) {
				return MatchStringPattern (((StringAtom) exp).toCharList (), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Same leading-BackslashChar test as MatchSegmentBody; the characters after it bind
		/// TmpName.
		/// </summary>
		public Flowable MatchStringPattern ( Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil && exp.car.equalp (ResourceStrings.BackslashChar))) {
				exp = exp.cdr;
			} else return KStream.theEmptyStream;
			return BindPatternRest (exp, exp, cframe, env, globals);
		}

		public Flowable BindPatternRest ( Compound exp,Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding (new Binding (MigrationSymbols.TmpName, new SegmentAtom (exp, Compound.nil) as Flowable));
		}

		/// <summary>
		/// Continuation for the GenericPromise made in InterleaveStream; state holds the stream,
		/// env and globals in that order. Label 0 takes the tail under the same catch as
		/// EvaluateGuarded and passes it back through InterleaveStream. Other labels return null.
		/// </summary>
		public override Flowable call ( int label, System.Object[] state, Sexp arg)
		{
			Flowable ret = null;
			switch (label)
			{
				case (0):
					Flowable rest = null;
					Flowable caught = null;
					try {
						rest = ((Flowable) state[0]).tail ();
					}
					catch (UserThrownKablokException c) {
						caught = HandleUserThrow (c, (Environment) state[1], (Globals) state[2]);
					}
					if (caught == null) caught = InterleaveStream (rest, (Environment) state[1], (Globals) state[2]);
					ret = caught;
					break;
			}
			return ret;
		}

		/// <summary>
		/// Set at construction and read by apply to pick the body.
		/// </summary>
		private int closureid = 0;

		public SpecialFormClosure ( int cid, Environment env, Globals globals) : base (env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Runs the pattern for closureid against args; on a match, adjoins the frame's head to the
		/// captured env and runs the matching body.
		/// </summary>
		public override Flowable apply ( Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable bindings = null;
			switch (closureid)
			{
				case (0):
					bindings = BindEightArguments (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = InitializeEnvironment (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
				case (1):
					bindings = BindMacroName (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = ExpandMacroBody (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
				case (2):
					bindings = BindLeadArgument (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = BuildSegmentCall (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
				case (3):
					bindings = BindHeadArgument (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = ApplyHeadCall (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
				case (4):
					bindings = BindTailArgument (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = ApplyBoundCall (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
				case (5):
					bindings = BindValueArgument (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = ApplyQuotedLookup (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
				case (6):
					bindings = BindSingleArgument (args, env, globals);
					if (bindings != KStream.theEmptyStream) result = BuildCallExpression (env.adjoin ((Frame) bindings.getHead ()), globals);
					break;
			}
			// On no match, exp equal by reference to CallXOperator gives the empty stream, a
			// SymbolAtom is returned itself, and anything else raises OutOfTheLanguageException.
			if (bindings == KStream.theEmptyStream) {
				if (exp == MigrationSymbols.CallXOperator) result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException (exp);
			}
			return result;
		}
	}
}
