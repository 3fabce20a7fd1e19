/*
 * Two matchers test an expression against a fixed list of syntax kinds and return a stream of
 * frames, with one frame for each kind that fits, so an empty stream means no match. Each matcher
 * binds itself in the environment under its own symbol when it is built. smatch starts from the
 * empty PairFrame.nil and runs the first check at once, and each later check is deferred in a
 * GenericPromise whose label and state array are handled by call. No check binds anything, so each
 * frame in the result is the starting frame unchanged.
 */
namespace PHPTyper.PairTypes
{
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.matcher;

	/// <summary>
	/// Matches an expression that passes the TrLangSymbol check or the TypeLiteralSymbol check. The
	/// matcher is bound in the environment under TargetLangSymbol.
	/// </summary>
	[System.Serializable]
	public class ConsTypeMatcher : Property
	{
		/// <summary>
		/// Runs the TrLangSymbol check now and interleaves its result with a promise for label 0,
		/// which defers the TypeLiteralSymbol check. An expression that passes both checks yields
		/// cframe twice, and one that passes neither yields an empty stream.
		/// </summary>
		public Flowable MatchFirstType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame tmp54950 = cframe;
			Flowable rv = null;
			
				rv = CheckFirstType(exp, cframe, env, globals);
			
			// The state array must be ordered exp, frame, env, globals to match the casts in call,
			// or that case throws InvalidCastException.
			return rv.interleave(
				new GenericPromise(
					this, 0, 
					new object[] { exp, tmp54950, env, globals }
				)
			);	
			
		}	
		/// <summary>
		/// Reached from call with label 0. It returns cframe unchanged when isType accepts the
		/// expression, and the shared empty stream otherwise.
		/// </summary>
		public Flowable CheckSecondType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.TypeLiteralSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckFirstType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.TrLangSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		/// <summary>
		/// Resumes a deferred check. Label 0 is the only case, and any other label leaves rv null,
		/// which is returned as it is.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable rv = null;

			switch (label)
			{
				case 0: rv = CheckSecondType((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
				
			}
			return rv;
		}
		/// <summary>
		/// Stores env and globals in inherited fields, then binds this matcher under
		/// TargetLangSymbol in e, which uses the same symbol as its type.
		/// </summary>
		public ConsTypeMatcher(Environment e, Globals g)
		{
			this.env = e;
			this.globals = g;
			this.type = KnownSymbols.TargetLangSymbol;
			this.env.defineVariable(KnownSymbols.TargetLangSymbol, this);
		}
		/// <summary>
		/// The env and globals passed here, not the ones the constructor stored, are used for the
		/// checks.
		/// </summary>
		public override Flowable smatch(Sexp exp, Environment env, Globals globals) 
		{
			Flowable rv = null;
			Frame cframe = PairFrame.nil;
			rv = MatchFirstType(exp, cframe, env, globals);
				
			return rv;
	
		}
	}
	
	/// <summary>
	/// Matches an expression that is any of fourteen syntax kinds, tested in a fixed order from
	/// VjStatementSymbol down to VjSwitchLabelSymbol. It is bound under TrLangSymbol, the symbol
	/// that ConsTypeMatcher tests first.
	/// </summary>
	[System.Serializable]
	public class DispatchTypeMatcher : Property
	{
		/// <summary>
		/// Tests the first kind now and hands off to label 12. Each label n in call tests one kind
		/// and defers to label n-1 until label 0 ends the chain. For example, a block expression
		/// fails labels 12 down to 4 and passes label 3 (CheckEleventhKind), and labels 2, 1 and 0
		/// still run before the stream ends.
		/// </summary>
		public Flowable MatchChainHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame tmp54949 = cframe;
			Flowable rv = null;
			
				rv = CheckFirstKind(exp, cframe, env, globals);
			
			return rv.interleave(
				new GenericPromise(
					this, 12, 
					new object[] { exp, tmp54949, env, globals }
				)
			);	
			
		}	
		/// <summary>
		/// The last kind in the chain. It is reached from call label 0, which interleaves nothing
		/// after it.
		/// </summary>
		public Flowable CheckFourteenthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjSwitchLabelSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckThirteenthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjParamDeclSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckTwelfthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjTypeSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckEleventhKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjBlockSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckTenthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjEwiCommentSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckNinthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjErrorStatementSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckEighthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjParamDeclSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckSeventhKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjBodyDeclSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckSixthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjBodyDeclSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckFifthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjClassDeclSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckFourthKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjControlStatementSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckThirdKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjCommentStatementSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckSecondKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjExpressionSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		public Flowable CheckFirstKind(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!AMHelper.isType(KnownSymbols.VjStatementSymbol, exp, env, globals))
				return KStream.theEmptyStream;
			return cframe;	
			
		}	
		/// <summary>
		/// Label n runs the Check method whose ordinal is 14 minus n; for example, label 5 runs
		/// CheckNinthKind and label 12 runs CheckSecondKind. Every case passes the same state array
		/// on, so each check sees the original expression and frame.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable rv = null;

			switch (label)
			{
				// Label 0 returns the bare check result with no successor, and that is what stops
				// the chain.
				case 0: rv = CheckFourteenthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
				case 1 :
					// Cases 1 to 12 return directly instead of breaking, because each one
					// interleaves its own result with the promise for the next lower label.
					var env = CheckThirteenthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env.interleave(
						new GenericPromise(
							this, 0, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 2 :
					var env1 = CheckTwelfthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env1.interleave(
						new GenericPromise(
							this, 1, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 3 :
					var env2 = CheckEleventhKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env2.interleave(
						new GenericPromise(
							this, 2, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 4 :
					var env3 = CheckTenthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env3.interleave(
						new GenericPromise(
							this, 3, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 5 :
					var env4 = CheckNinthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env4.interleave(
						new GenericPromise(
							this, 4, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 6 :
					var env5 = CheckEighthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env5.interleave(
						new GenericPromise(
							this, 5, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 7 :
					var env6 = CheckSeventhKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env6.interleave(
						new GenericPromise(
							this, 6, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 8 :
					var env7 = CheckSixthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env7.interleave(
						new GenericPromise(
							this, 7, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 9 :
					var env8 = CheckFifthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env8.interleave(
						new GenericPromise(
							this, 8, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 10 :
					var env9 = CheckFourthKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env9.interleave(
						new GenericPromise(
							this, 9, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 11 :
					var env10 = CheckThirdKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env10.interleave(
						new GenericPromise(
							this, 10, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				case 12 :
					var env11 = CheckSecondKind((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
					return env11.interleave(
						new GenericPromise(
							this, 11, 
							new object[] { (Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3] }
						)
					);	
				
			}
			// Reached only for label 0 or for a label outside 0 to 12, and in the second case rv
			// is still null.
			return rv;
		}
		/// <summary>
		/// Follows the same registration pattern as ConsTypeMatcher, using TrLangSymbol as both the
		/// type and the environment key.
		/// </summary>
		public DispatchTypeMatcher(Environment e, Globals g)
		{
			this.env = e;
			this.globals = g;
			this.type = KnownSymbols.TrLangSymbol;
			this.env.defineVariable(KnownSymbols.TrLangSymbol, this);
		}
		/// <summary>
		/// Starts from PairFrame.nil, so the result holds one copy of PairFrame.nil for each kind
		/// that passes, or is empty when none passes.
		/// </summary>
		public override Flowable smatch(Sexp exp, Environment env, Globals globals) 
		{
			Flowable rv = null;
			Frame cframe = PairFrame.nil;
			rv = MatchChainHead(exp, cframe, env, globals);
				
			return rv;
	
		}
	}
}
