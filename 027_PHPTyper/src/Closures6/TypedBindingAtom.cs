/*
 * Implements four closures, chosen by closure id, that match their argument list against a
 * pattern, bind what matched in a new frame and run a body in the captured environment extended by
 * it. Id 3 expects one call of functor KnownSymbols.z12627 with one argument, id 2 one argument
 * accepted by AMHelper.isType, id 1 any single argument, and id 0 none. When matching fails, apply
 * falls back on exp: the empty stream, the symbol itself, or an OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures6 {

	[System.Serializable]
	public class TypedBindingAtom : ClosureAtom{
		
		public Flowable ProcessSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			// Requires exactly one argument. For (x) the functor check runs on x, while () or (x
			// y) give the empty stream.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return ProcessFunctorExpression(exp.car, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}

		public Flowable ProcessFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// x must be a compound headed by KnownSymbols.z12627 with a single argument, and that
			// argument is bound to KnownSymbols.z16391.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null)
				return BindArgumentSymbol(((Compound)exp).cdr, cframe, env, globals);
			else 
				return KStream.theEmptyStream;
		}

		public Flowable BindArgumentSymbol(Compound exp, Frame cframe, Environment env, Globals globals) {
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(KnownSymbols.z16391, exp.car));
				return cframe;
			}
			else 
				return KStream.theEmptyStream;
		}

		public Flowable InvokeStoredProcedure(Environment env, Globals globals) {
			// Runs KnownSymbols.z12713 on the KnownSymbols.m6284 value and applies the result to
			// the bound KnownSymbols.z16391 value.
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m6284)).apply(env.lookupVariable(KnownSymbols.z16391).crossCons(Compound.nil), null, globals);
		}

		public Flowable BindTypeArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				// The argument is bound to KnownSymbols.z12761 only when AMHelper.isType accepts
				// it under KnownSymbols.m2864; otherwise matching fails.
				if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
					cframe = cframe.addBinding(new Binding(KnownSymbols.z12761, exp.car));
				else 
					return KStream.theEmptyStream;
				return cframe;
			}
			else 
				return KStream.theEmptyStream;
		}

		public Flowable InvokeTypedProcedure(Environment env, Globals globals) {
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}

		public Flowable PassThroughFrame(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			// Accepts any single argument without binding it, so id 1 returns Globals.FALSE for
			// every one-element list.
			if (exp != Compound.nil && exp.cdr == Compound.nil) 
				return cframe;
			else
				return KStream.theEmptyStream;
		}

		public Flowable ReturnFalse(Environment env, Globals globals) { 
			return Globals.FALSE;
		}

		public Flowable ForceAndLookupResult(Environment env, Globals globals) { 
			// Replaces the KnownSymbols.m6284 value with the result of running KnownSymbols.m2678
			// on it. Every solution is forced before KnownSymbols.m2644 is read.
			env.setVariable(KnownSymbols.m6284, MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.m6284)).apply(Compound.nil, null, globals)).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2644);
		}

		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable res = null;
			switch (label) {
				case 0:
					// Runs once per matching frame from the flatmap in apply. The adjoined
					// environment passes through the static InternalFunction.addjoinresult field
					// before use.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					res = InvokeStoredProcedure(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
			}
			return res;
		}

		private int closureid = 0;

		public TypedBindingAtom(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable res = null;
			Flowable env = null;
			switch (closureid) {
				case 3:
					env = ProcessSingleArgument(args, this.env, globals);
					if (env != KStream.theEmptyStream)
						if(exp != KnownSymbols.z12789)
							res = InvokeStoredProcedure(this.env.adjoin((Frame)env.getHead()), globals);
						else
							res = env.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
					break;
				case 2:
					env = BindTypeArgument(args, this.env, globals);
					if (env != KStream.theEmptyStream)
						res = InvokeTypedProcedure(this.env.adjoin((Frame)env.getHead()), globals);
					break;
				case 1:
					env = PassThroughFrame(args, this.env, globals);
					if (env != KStream.theEmptyStream)
						res = ReturnFalse(this.env.adjoin((Frame)env.getHead()), globals);
					break;
				case 0:
					if (args == Compound.nil) {
						env = PairFrame.nil;
						res = ForceAndLookupResult(this.env.adjoin((Frame)env.getHead()), globals);
					}
					else 
						env = KStream.theEmptyStream;
					break;
			}
			if (env == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789)
					res = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					res = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return res;
		}
	}
}
