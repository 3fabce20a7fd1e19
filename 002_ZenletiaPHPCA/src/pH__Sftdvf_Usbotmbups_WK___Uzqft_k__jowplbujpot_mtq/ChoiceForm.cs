/*
 * Defines a type constructor that registers itself in an environment, sets up a group of rule
 * closures when its body runs, and matches a compound expression into a binding frame. Matching
 * starts from an empty frame. The head must pass a functor check whose single argument equals one
 * of two markers, and each resulting frame is passed through the label-numbered `call` dispatcher
 * into the binding of the remaining items. Those items must be two values plus at most one
 * optional extra, and every shape that does not fit yields the empty stream.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.numbers;
using Zenletia.Kablok.Runtime.parser.sexpressions.strings;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.functions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.asts;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
    [Serializable]
    public class ChoiceForm : TypeConstructor {
	
	/// <summary>
	/// Binds the functor to a new instance; the constructor also binds it under
	/// `VjStatementExpression`, so one install creates two bindings.
	/// </summary>
	public static Flowable Install(SymbolAtom functor,
				      Environment env,
				      Globals globals) 
	{
		return env.defineVariable(functor, 
				new ChoiceForm(env, globals));
	}
			
	public override void execbody(Environment env, Globals globals) {
		DefineFirstAlternative(env, globals).forceAllSolutions();
		DefineAlternatives(env, globals).forceAllSolutions();
		env.lookupVariable(SymbolConstants.Myself).apply( env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null,  globals).forceAllSolutions();
		env.defineVariable(SymbolConstants.ToType, new RuleClosure(3, env, globals));
		env.defineVariable(SymbolConstants.CalcType, new RuleClosure4(0, env, globals));
		env.defineVariable(SymbolConstants.Trans, new RuleClosure4(1, env, globals));
		return;
	}
	
	public Flowable DefineAlternatives(Environment env,  Globals globals) {
		env.defineVariable(SymbolConstants.TSelf, Compound.nil).forceAllSolutions();
		env.defineVariable(SymbolConstants.Myself, new RuleClosure(1, env, globals)).forceAllSolutions();
		env.defineVariable(SymbolConstants.MyType, Compound.nil).forceAllSolutions();
		return env.defineVariable(SymbolConstants.Clone, new RuleClosure(2, env, globals));
	}
	
	public Flowable DefineFirstAlternative(Environment env,  Globals globals) {
		env.defineVariable(SymbolConstants.TypeKeyword, Compound.nil).forceAllSolutions();
		return env.defineVariable(SymbolConstants.GetExpType, new RuleClosure(0, env, globals));
	}
	
	public override Flowable match(Compound exp, Environment env,  Globals globals) {
		Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
			// A frame from the head check is sent on to label 1 of `call`, which binds the tail; a
			// failed check gives an empty stream, so `flatmap` produces nothing.
			Flowable _initFlowable = CheckFunctor((Sexp) exp.car,  cframe, env, globals);
			return _initFlowable.flatmap(new GenericInternalFunction(this, 1,
						new Object[] { exp.cdr,
									env,
									globals }));
		} else return KStream.theEmptyStream;
	}
	
		/// <summary>
		/// Binds the first item to `ConstantId` and the second to `InitialValue`; with fewer than
		/// two items the result is the empty stream.
		/// </summary>
		public Flowable BindTwoArguments(Compound exp,  Frame cframe,  Environment env,  Globals globals) {
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(SymbolConstants.ConstantId, (Flowable) exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		if (exp != Compound.nil) {
			cframe = cframe.addBinding(new Binding(SymbolConstants.InitialValue, (Flowable) exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream;
		return SplitAlternatives(exp, cframe, env, globals);
	}
	
	/// <summary>
	/// For example, with no items left this yields one frame with `HasCaseSensitive` set to FALSE.
	/// With one item `v` it yields `IsCaseInsensitive`=`v` and `HasCaseSensitive`=TRUE. With two or
	/// more items both branches fail.
	/// </summary>
	public Flowable SplitAlternatives(Compound exp,  Frame cframe,  Environment env,  Globals globals) {
		if (Compound.nil == exp) return BindSingleton((new Compound(Globals.FALSE, exp)),  cframe, env, globals);
		else {
			Flowable predicate = BindValue((Sexp) exp.car,  cframe, env, globals);
			if (predicate != KStream.theEmptyStream) {
			// The FALSE branch wraps the non-empty `exp`, so its cdr is not nil and
			// `BindSingleton` returns the empty stream; only the TRUE branch can produce a frame
			// here.
			return BindSingleton(new Compound(Globals.TRUE, exp.cdr),  (Frame) predicate, env, globals).interleave(BindSingleton(new Compound(Globals.FALSE, exp), 
					 cframe, 
					 env, 
					 globals));
	} else {
			return BindSingleton(new Compound(Globals.FALSE, exp), 
					 cframe, 
					 env, 
					 globals);
	}
}	}
		public Flowable BindValue(Sexp exp,  Frame cframe,  Environment env, Globals globals) {
		cframe = cframe.addBinding(new Binding(SymbolConstants.IsCaseInsensitive, (Flowable) exp));
		return cframe;
	}
	
	/// <summary>
	/// Accepts only a one-element list, binding its element as the flag; any longer list or nil
	/// fails.
	/// </summary>
	public Flowable BindSingleton(Compound exp,  Frame cframe,  Environment env, Globals globals) {
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
			cframe = cframe.addBinding(new Binding(SymbolConstants.HasCaseSensitive, (Flowable) exp.car));
			return cframe;
		} else return KStream.theEmptyStream;
	}
	
	public Flowable CheckFunctor(Sexp exp,  Frame cframe,  Environment env,  Globals globals) {
		// The check must return a non-null compound; its cdr holds the functor's arguments.
		if ((exp = ((Sexp) WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) SymbolConstants.IdMarker))) != null) return ExtractSingleArgument( ((Compound) exp).cdr,  cframe, env, globals);
		else return KStream.theEmptyStream;
	}
	
	public Flowable ExtractSingleArgument(Compound exp,  Frame cframe,  Environment env,  Globals globals) {
		if (exp != Compound.nil && exp.cdr == Compound.nil) return InterleaveWithPromise( exp.car,  cframe, env, globals);
		else return KStream.theEmptyStream;
	}
	
	/// <summary>
	/// `before` keeps the incoming frame, so the deferred first-marker test starts from the same
	/// frame as the immediate second-marker test.
	/// </summary>
	public Flowable InterleaveWithPromise(Sexp exp,  Frame cframe,  Environment env,  Globals globals) {
		Frame before = cframe; Flowable _temp8;
		_temp8 = MatchSecondMarker((Sexp) exp, cframe, env, globals);
		// The promise runs label 0 of `call` lazily, and `interleave` merges its result with the
		// immediate second-marker match.
		return _temp8.interleave(new GenericPromise(this, 0, new Object[] { exp, before, env, globals }));
	}
	
	public Flowable MatchFirstMarker(Sexp exp,  Frame cframe,  Environment env,  Globals globals) {
		if (!exp.equalp((Sexp) Markers.z111485)) return KStream.theEmptyStream; else return cframe;
	}
	
	public Flowable MatchSecondMarker(Sexp exp,  Frame cframe,  Environment env,  Globals globals) {
		if (!exp.equalp((Sexp) Markers.m11484)) return KStream.theEmptyStream; else return cframe;
	}
	
	/// <summary>
	/// Label 0 resumes the first-marker test from a promise's saved state. Label 1 takes the frame
	/// as `arg` and binds the tail. Any other label returns null.
	/// </summary>
	public override Flowable call(int label, Object[] state, Sexp arg) {
		Flowable _continue = null;
		switch (label) {
			case 0 : _continue = MatchFirstMarker((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				break;
			case 1 : _continue = BindTwoArguments((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
				break;
		}
		return _continue;
	}			
	
	public ChoiceForm(Environment e, Globals g) : base(SymbolConstants.CallMarker) {
		this.env = e;
		this.globals = g;
		this.type = SymbolConstants.VjStatementExpression;
		e.defineVariable(SymbolConstants.VjStatementExpression, this);
	}
}

}
