/*
 * Two pattern-matching properties check whether an expression belongs to one of several syntax
 * kinds, and return a stream of frames for the kinds it fits. When built, each property registers
 * itself in the environment under its own symbol. Its smatch starts from PairFrame.nil and hands
 * that frame to a chain of guards. Each guard passes one symbol, the expression, the environment
 * and the globals to AMHelper.isType, then returns either the empty stream or the unchanged frame.
 * Alternatives are merged with interleave: the first one runs directly, and each later one is
 * wrapped in a GenericPromise whose label the class's call override turns back into a method call.
 * TypeCheckProperty has two alternatives, one of which tests TrLangSymbol, the symbol
 * UnionTypeProperty registers under; UnionTypeProperty chains fourteen guards.
 */
using System;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_UMboh_UJMboh_mtq
{
    /// <summary>
    /// Marked serializable, so instances can go through .NET serialization together with the env,
    /// globals and type values this class sets on fields inherited from Property.
    /// </summary>
    [Serializable]
	public class TypeCheckProperty : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
	{
		/// <summary>
		/// Merges two alternatives. CheckPrimaryKind runs at once. CheckSecondaryKind is packed
		/// into a GenericPromise with label 0, together with the four arguments; call maps label 0
		/// back to CheckSecondaryKind. An expression can therefore be accepted either as the
		/// TrLangSymbol kind or as the TLiteralSymbol kind.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckBothKinds(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Holds the same frame reference as cframe; this is the copy stored in the promise's
			// state, so the deferred alternative starts from the frame this call was given.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe1 = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
			// The state array order exp, frame, env, globals must match the casts in call case 0.
			// Reordering it would break those casts when the promise is run.
			streamResult = this.@CheckPrimaryKind(exp, cframe, env, globals);return streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[]{exp, cframe1, env, globals}));
		}
		
		/// <summary>
		/// Guard reached from CheckBothKinds through call label 0; it tests the TLiteralSymbol
		/// kind.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @CheckSecondaryKind(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// On success the incoming frame itself is returned as the Flowable, so matching adds
			// no bindings. On failure the result is KStream.theEmptyStream.
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@TLiteralSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Guard that CheckBothKinds runs directly. It tests TrLangSymbol, the symbol that
		/// UnionTypeProperty's constructor binds to a UnionTypeProperty instance.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @CheckPrimaryKind(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Same success and failure results as CheckSecondaryKind: the unchanged frame or the
			// empty stream.
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@TrLangSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		/// <summary>
		/// Dispatches promises created by this object. Label 0 runs CheckSecondaryKind with the
		/// four values saved in state, cast back to their types. The arg parameter is not read.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			// Stays at default(Flowable) for any label other than 0, and that value is what gets
			// returned.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
			
			switch(label)
			{
				// The casts rely on state holding exactly the four values in the order
				// CheckBothKinds stored them.
				case 0: result = CheckSecondaryKind((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Stores the environment and globals, sets type to TLangSymbol and binds TLangSymbol to
		/// this instance in that environment, so constructing the object also publishes it.
		/// </summary>
		public TypeCheckProperty(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
		{
			this.@env = e;
			this.@globals = g;
			this.@type = TranslationSymbols.@TLangSymbol;
			// Registration happens inside the constructor, so the environment holds a reference to
			// this instance as soon as it is built.
			this.@env.defineVariable(TranslationSymbols.@TLangSymbol, this);
			
		}
		
		/// <summary>
		/// Matching entry point: it seeds the guards with PairFrame.nil, so a successful match
		/// yields that same frame. The env and globals parameters, not the fields set in the
		/// constructor, are the ones passed to the guards.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
			// PairFrame.nil is the starting frame; no guard changes it, so every success returns
			// exactly this frame.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			result =  this.@CheckBothKinds(exp, cframe, env, globals);return result;
		}
		
	}
	
	/// <summary>
	/// Accepts an expression when any of fourteen guards accepts it. The guards form a chain in
	/// which each call case runs one guard and defers the next one under a lower label.
	/// </summary>
	[Serializable]
	public class UnionTypeProperty : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
	{
		/// <summary>
		/// Last link of the chain, reached through call label 0. It tests SwitchLabelSymbol and,
		/// unlike every other case, creates no further promise.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GuardKind13(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@SwitchLabelSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Starts the chain: GuardKind0 runs directly and the rest sits behind a promise with label
		/// 12. In call, label n runs GuardKind(13 − n) and defers label n − 1. For example, 12 runs
		/// GuardKind1 and defers 11; 1 runs GuardKind12 and defers 0; 0 runs GuardKind13 and stops.
		/// All fourteen guards, GuardKind0 to GuardKind13, are reachable this way.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @CheckAnyKind(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Same frame reference as cframe; it is the copy handed to the label-12 promise so the
			// chain continues from the starting frame.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe1 = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
			// The state array order exp, frame, env, globals must match the casts in every call
			// case, since each case reads state[0] to state[3] by position.
			streamResult = this.@GuardKind0(exp, cframe, env, globals);return streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 12, new object[]{exp, cframe1, env, globals}));
		}
		
		/// <summary>
		/// Reached through call label 1. It tests ParamDeclSymbol, the same symbol GuardKind7
		/// tests.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind12(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@ParamDeclSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 2; it tests TypeSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind11(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@TypeSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 3; it tests BlockSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind10(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@BlockSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 4; it tests EwiCommentSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind9(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@EwiCommentSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 5; it tests ErrorStatementSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind8(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@ErrorStatementSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 6. It tests ParamDeclSymbol, as GuardKind12 does, so this
		/// kind is checked by two separate alternatives.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind7(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@ParamDeclSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 7. It tests BodyDeclSymbol, the same symbol GuardKind5 tests.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind6(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@BodyDeclSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 8; it tests BodyDeclSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind5(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@BodyDeclSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 9; it tests ClassDeclSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind4(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@ClassDeclSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 10; it tests ControlStatementSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind3(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@ControlStatementSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 11; it tests CommentStatementSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@CommentStatementSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// Reached through call label 12, the first promise built by CheckAnyKind; it tests
		/// ExpressionSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind1(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@ExpressionSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		
		/// <summary>
		/// The only guard CheckAnyKind calls directly, with no label; it tests StatementSymbol.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable @GuardKind0(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Like every guard here, it returns the incoming frame unchanged on success and
			// KStream.theEmptyStream otherwise.
			if (!Zenletia.Kablok.Runtime.matcher.AMHelper.isType(TranslationSymbols.@StatementSymbol, exp, env, globals)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else
					return cframe;
		}
		/// <summary>
		/// Each case casts state back to Sexp, Frame, Environment and Globals and runs one guard.
		/// Every case except 0 then interleaves that guard's result with a new promise one label
		/// lower, carrying the same four values. The arg parameter is not read.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			// Labels outside 0 to 12 match no case and leave this at default(Flowable).
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
			
			switch(label)
			{
				// Case 0 is the end of the chain: it returns GuardKind13's stream without adding a
				// promise.
				case 0: result = GuardKind13((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
				break;
						// Case 1 runs GuardKind12 and defers case 0. The cases below follow the
						// same pattern, with the guard number rising as the label falls.
						case 1: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind12((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						// Case 2 runs GuardKind11 (TypeSymbol) and defers case 1.
						case 2: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind11((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 3: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind10((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 2, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 4: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind9((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 3, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						// Case 5 runs GuardKind8 (ErrorStatementSymbol) and defers case 4.
						case 5: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind8((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 4, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 6: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind7((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 5, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 7: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind6((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 6, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						// Case 8 runs GuardKind5 (BodyDeclSymbol) and defers case 7, whose
						// GuardKind6 tests the same symbol.
						case 8: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind5((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 7, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 9: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind4((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 8, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 10: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind3((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 9, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						case 11: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind2((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 10, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
						// First case reached, from the promise built in CheckAnyKind. It runs
						// GuardKind1 and hands off to case 11.
						case 12: {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable streamResult = @GuardKind1((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);result = streamResult.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 11, new object[]{(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]}));
					}break;
			}
			return result;
		}
		
		/// <summary>
		/// Stores the environment and globals, sets type to TrLangSymbol and binds that symbol to
		/// this instance. TrLangSymbol is the symbol that TypeCheckProperty's CheckPrimaryKind
		/// tests.
		/// </summary>
		public UnionTypeProperty(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g)
		{
			this.@env = e;
			this.@globals = g;
			this.@type = TranslationSymbols.@TrLangSymbol;
			this.@env.defineVariable(TranslationSymbols.@TrLangSymbol, this);
			
		}
		
		/// <summary>
		/// Matching entry point: it seeds the chain with PairFrame.nil and returns CheckAnyKind's
		/// stream. The env and globals passed in here, not the constructor's fields, reach the
		/// guards.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
			// Every guard returns its frame unchanged, so each success in the resulting stream is
			// this same PairFrame.nil.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			result =  this.@CheckAnyKind(exp, cframe, env, globals);return result;
		}
		
	}
	
}
