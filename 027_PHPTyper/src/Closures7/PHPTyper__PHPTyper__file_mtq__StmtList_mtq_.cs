/*
 * Four closure classes implement small runtime procedures whose body is chosen by an integer
 * selector fixed at construction. A body either takes exactly one argument or takes no arguments.
 * For a one-argument body, a Bind method places the argument under a fixed symbol in a fresh
 * frame, and that frame is adjoined to the captured environment. Bodies read and write variables
 * such as Self, Source, Strength and Context, so closures built over one environment share that
 * state and a later read sees an earlier write. When the arguments don't match, apply falls back
 * on its exp parameter instead of running a body.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.kernel;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.engine;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;



namespace PHPTyper.Closures7 {
    /// <summary>
    /// Selector 3 reads Args, 2 copies SymbolA into Args, 1 stores its argument in Self and passes
    /// it on to MyselfUpper, and 0 reads Self back.
    /// </summary>
    [System.Serializable]
    public class DefineFormClosure: ClosureAtom {
	public Flowable ReadVariable(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Args);
	/// <summary>
	/// Succeeds only for a list of exactly one element. For args (7) it returns a frame binding
	/// SymbolA to 7, while () or (7 8) yield the empty stream, which apply treats as a failed
	/// match.
	/// </summary>
	public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.SymbolA, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// Runs in the environment adjoined with the SymbolA frame, so the lookup finds the argument
	/// just bound; the result of setVariable becomes the closure's result.
	/// </summary>
	public Flowable CopyBindingToVariable(Environment env, Globals globals) => env.setVariable(SymbolConstants.Args, env.lookupVariable(SymbolConstants.SymbolA));
	public Flowable BindValueArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.Me, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	public Flowable ApplyWithArgument(Environment env, Globals globals) {
		// The setVariable result is not returned here, so forceAllSolutions is called on it to
		// make the assignment run to completion before MyselfUpper is applied.
		env.setVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Me)).forceAllSolutions();
		// MyselfUpper is applied to the one-element list (Me), built by consing Me onto nil; its
		// result, not Self, is what the closure returns.
		return env.lookupVariable(SymbolConstants.MyselfUpper).apply(env.lookupVariable(SymbolConstants.Me).crossCons(Compound.nil), null, globals);
	}
	public Flowable ReadResult(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Self);
	/// <summary>
	/// Selects the branch in apply; the constructor sets it and nothing in these classes changes it
	/// afterwards.
	/// </summary>
	int closureid = 0;
	/// <summary>
	/// The environment is handed to the ClosureAtom base, and every body reaches it there as env.
	/// </summary>
	public DefineFormClosure(int cid, Environment env, Globals globals): base(env) => closureid = cid;
	/// <summary>
	/// _toExecute_ records whether the arguments matched. It holds the frame from a Bind method,
	/// PairFrame.nil for a zero-argument branch, or KStream.theEmptyStream on a mismatch; _r_ holds
	/// the body's result.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		var _r_ = default(Flowable);
		var _toExecute_ = default(Flowable);
		switch(closureid) {
		 case 3:
			// Zero-argument branches accept only the nil list; any argument makes them fail the
			// match.
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReadVariable(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		 case 2:
			_toExecute_ = BindSingleArgument(args, env, globals);
			// The body runs only when binding succeeded. The frame is taken from the head of the
			// returned value and adjoined to env, so the new binding is visible to the body's
			// lookups.
			if(_toExecute_ != KStream.theEmptyStream) _r_ = CopyBindingToVariable(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 1:
			_toExecute_ = BindValueArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = ApplyWithArgument(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 0:
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReadResult(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		
		}
		// On a mismatch the result depends on exp: the CallXOperator symbol gives the empty
		// stream, any other symbol atom is returned as is, and anything else raises
		// OutOfTheLanguageException. For example, calling selector 3 with one argument while exp
		// is some other symbol returns that symbol.
		if(_toExecute_ == KStream.theEmptyStream)
			if(exp == SymbolConstants.CallXOperator) _r_ = KStream.theEmptyStream;
			else if(exp is SymbolAtom) _r_ = exp;
			else throw new OutOfTheLanguageException(exp);
		return _r_;
	}
}
/// <summary>
/// Selector 2 binds S and hands a new selector-3 closure plus S to IsSomeInSegment; selector 3 then
/// tests a given X against Self through the_sexecuting with IsSame. Selector 4 reads Self, 1 stores
/// its argument in Context and returns Self, and 0 reads Context.
/// </summary>
[System.Serializable]
public class AssignmentClosure: ClosureAtom {
	public Flowable ReadOperand(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Self);
	public Flowable BindTargetArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.S, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// The new selector-3 AssignmentClosure captures this adjoined environment, so it sees S and
	/// the same Self; the list passed is (closure S), closure first.
	/// </summary>
	public Flowable ApplyPendingClosure(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.IsSomeInSegment).apply(new AssignmentClosure(3, env, globals).crossCons(env.lookupVariable(SymbolConstants.S).crossCons(Compound.nil)), null, globals);
	public Flowable BindSourceArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.X, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// the_sexecuting builds a callable from IsSame and X, which is then applied to the one-element
	/// list (Self).
	/// </summary>
	public Flowable ExecuteSource(Environment env, Globals globals) => MUtils.the_sexecuting(SymbolConstants.IsSame, env.lookupVariable(SymbolConstants.X)).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals);
	public Flowable BindExpressionArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.V, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	public Flowable StoreExpressionResult(Environment env, Globals globals) {
		// The assignment's own result is dropped, so it is forced before Self is looked up and
		// returned.
		env.setVariable(SymbolConstants.Context, env.lookupVariable(SymbolConstants.V)).forceAllSolutions();
		return env.lookupVariable(SymbolConstants.Self);
	}
	public Flowable ReadStoredExpression(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Context);
	int closureid = 0;
	public AssignmentClosure(int cid, Environment env, Globals globals): base(env) => closureid = cid;
	/// <summary>
	/// Handles selectors 0 to 4 with the same match-then-fallback scheme as the other classes.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		var _r_ = default(Flowable);
		var _toExecute_ = default(Flowable);
		switch(closureid) {
		 case 3:
			_toExecute_ = BindSourceArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = ExecuteSource(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 4:
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReadOperand(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		 case 2:
			_toExecute_ = BindTargetArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = ApplyPendingClosure(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 1:
			_toExecute_ = BindExpressionArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = StoreExpressionResult(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 0:
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReadStoredExpression(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		
		}
		if(_toExecute_ == KStream.theEmptyStream)
			if(exp == SymbolConstants.CallXOperator) _r_ = KStream.theEmptyStream;
			else if(exp is SymbolAtom) _r_ = exp;
			else throw new OutOfTheLanguageException(exp);
		return _r_;
	}
}
/// <summary>
/// Keeps a running value in Strength. Selector 1 sets it to an integer, 3 combines it with an
/// integer through the Plus closure, and 2 reads it. Selector 0 accepts a Tid-typed value and
/// returns the result of calling BottomKeyword with no arguments.
/// </summary>
[System.Serializable]
public class TypedBindingClosure: ClosureAtom {
	public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			// Besides the one-element check, the argument must satisfy AMHelper.isType for
			// TInteger. A non-integer fails the match exactly like a wrong argument count, so
			// apply falls back on exp.
			if(AMHelper.isType(SymbolConstants.TInteger, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.N, (Flowable) exp.car)); else return KStream.theEmptyStream;
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// Plus is applied to (Strength N) and its result is written back to Strength. For example,
	/// with Strength holding 5 and an argument of 3, Strength becomes whatever Plus yields for (5
	/// 3).
	/// </summary>
	public Flowable ApplyTypedOperation(Environment env, Globals globals) => env.setVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.Plus).apply(env.lookupVariable(SymbolConstants.Strength).crossCons(env.lookupVariable(SymbolConstants.N).crossCons(Compound.nil)), null, globals));
	public Flowable ReadTypedResult(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Strength);
	public Flowable BindTypedOperand(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			if(AMHelper.isType(SymbolConstants.TInteger, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.N, (Flowable) exp.car)); else return KStream.theEmptyStream;
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// Overwrites Strength with the argument instead of combining it, so a later selector-3 call
	/// starts from this value.
	/// </summary>
	public Flowable AssignTypedOperand(Environment env, Globals globals) => env.setVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.N));
	public Flowable BindTypeArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			// This branch checks Tid instead of TInteger and binds the value as Member before
			// BottomKeyword is called.
			if(AMHelper.isType(SymbolConstants.Tid, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.Member, (Flowable) exp.car)); else return KStream.theEmptyStream;
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// BottomKeyword is applied to the empty list; the Member binding is not passed to it.
	/// </summary>
	public Flowable ApplyTypeDefault(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.BottomKeyword).apply(Compound.nil, null, globals);
	int closureid = 0;
	public TypedBindingClosure(int cid, Environment env, Globals globals): base(env) => closureid = cid;
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		var _r_ = default(Flowable);
		var _toExecute_ = default(Flowable);
		switch(closureid) {
		 // This branch reads the current Strength before combining, so it relies on Strength
		 // already holding a value in the captured environment, as selector 1 provides.
		 case 3:
			_toExecute_ = BindTypedArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = ApplyTypedOperation(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 2:
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReadTypedResult(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		 case 1:
			_toExecute_ = BindTypedOperand(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = AssignTypedOperand(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 0:
			_toExecute_ = BindTypeArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = ApplyTypeDefault(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		
		}
		if(_toExecute_ == KStream.theEmptyStream)
			if(exp == SymbolConstants.CallXOperator) _r_ = KStream.theEmptyStream;
			else if(exp is SymbolAtom) _r_ = exp;
			else throw new OutOfTheLanguageException(exp);
		return _r_;
	}
}
/// <summary>
/// Selector 3 stores its argument in Source, 2 reads Source, 1 returns Globals.FALSE for a
/// zero-argument call, and 0 stores its argument in Self.
/// </summary>
[System.Serializable]
public class BooleanClosure: ClosureAtom {
	public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.NewSource, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// The argument arrives as NewSource in the adjoined frame and is copied into Source, which
	/// selector 2 then reads.
	/// </summary>
	public Flowable StoreFirstArgument(Environment env, Globals globals) => env.setVariable(SymbolConstants.Source, env.lookupVariable(SymbolConstants.NewSource));
	public Flowable ReadFirstArgument(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Source);
	public Flowable ReturnFalse(Environment env, Globals globals) => Globals.FALSE;
	public Flowable BindSecondArgument(Compound exp, Environment env, Globals globals) {
		Frame frame = PairFrame.nil;
		if(exp != Compound.nil && exp.cdr == Compound.nil) {
			frame = frame.addBinding(new Binding(SymbolConstants.Me, (Flowable) exp.car));
			return frame;
		} else return KStream.theEmptyStream;
	}
	/// <summary>
	/// Writes Self in the captured environment, where other closures built over it read Self.
	/// </summary>
	public Flowable StoreSecondArgument(Environment env, Globals globals) => env.setVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Me));
	int closureid = 0;
	public BooleanClosure(int cid, Environment env, Globals globals): base(env) => closureid = cid;
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		var _r_ = default(Flowable);
		var _toExecute_ = default(Flowable);
		switch(closureid) {
		 case 3:
			_toExecute_ = BindFirstArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = StoreFirstArgument(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		 case 2:
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReadFirstArgument(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		 case 1:
			// Even this constant branch enforces zero arguments; a call with (x) falls to the exp
			// fallback rather than returning FALSE.
			if(args == Compound.nil) {
				_toExecute_ = PairFrame.nil;
				_r_ = ReturnFalse(env.adjoin((Frame) _toExecute_.getHead()), globals);
			} else _toExecute_ = KStream.theEmptyStream;
			break;
		 case 0:
			_toExecute_ = BindSecondArgument(args, env, globals);
			if(_toExecute_ != KStream.theEmptyStream) _r_ = StoreSecondArgument(env.adjoin((Frame) _toExecute_.getHead()), globals);
			break;
		
		}
		// The same fallback appears in each class here, so a change to the mismatch rule has to be
		// made in every class.
		if(_toExecute_ == KStream.theEmptyStream)
			if(exp == SymbolConstants.CallXOperator) _r_ = KStream.theEmptyStream;
			else if(exp is SymbolAtom) _r_ = exp;
			else throw new OutOfTheLanguageException(exp);
		return _r_;
	}
}
}
