/*
 * Matches a call form and runs its body in the Kablok runtime. match takes the head of a nonempty
 * expression as the method reference and binds the remaining elements to Params as one segment,
 * returning that frame. execbody then reads those bindings from the environment and passes the
 * method name and parameters through the method reference. It installs closures and constants and
 * finally calls Myself with Self. DefineListRules must run before that call because it is what
 * binds Myself.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
	using System;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

	[Serializable]
	public class RuleConstructor3 : TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new instance; the constructor also binds VjStatementExpression to
		/// that same instance.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new RuleConstructor3(env, globals));
		}

		public override void execbody(Environment env, Globals globals)
		{
			// Each call result is forced with forceAllSolutions before the next step runs.
			MUtils.the_sexecuting(SymbolConstants.SetContextClassification, env.lookupVariable(SymbolConstants.MethodRef)).apply(env.lookupVariable(SymbolConstants.MethodName).crossCons(Compound.nil), null, globals).forceAllSolutions();
			MUtils.the_sexecuting(SymbolConstants.SetParametersList, env.lookupVariable(SymbolConstants.MethodRef)).apply(env.lookupVariable(SymbolConstants.Params).crossCons(Compound.nil), null, globals).forceAllSolutions();
			DefineFirstRule(env, globals).forceAllSolutions();
			DefineListRules(env, globals).forceAllSolutions();
			// Myself is bound inside DefineListRules, so this call must stay after it.
			env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(SymbolConstants.ToType, new SpecialFormClosure(3, env, globals));
			env.defineVariable(SymbolConstants.CalcType, new ConstantStream(0, env, globals));
			env.defineVariable(SymbolConstants.Trans, new ConstantStream(2, env, globals));
		}

		public Flowable DefineListRules(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.TSelf, Compound.nil).forceAllSolutions();
			env.defineVariable(SymbolConstants.Myself, new SpecialFormClosure(1, env, globals)).forceAllSolutions();
			env.defineVariable(SymbolConstants.MyType, Compound.nil).forceAllSolutions();
			return env.defineVariable(SymbolConstants.Clone, new SpecialFormClosure(2, env, globals));
		}

		public Flowable DefineFirstRule(Environment env, Globals globals)
		{
			env.defineVariable(SymbolConstants.TypeKeyword, Compound.nil).forceAllSolutions();
			return env.defineVariable(SymbolConstants.GetExpType, new SpecialFormClosure(0, env, globals));
		}

		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			// An empty expression has no head to use as the method reference, so it matches
			// nothing. For (m a b), MethodRef gets m and exp becomes (a b).
			if (!ReferenceEquals(exp, Compound.nil))
			{
				frame = frame.addBinding(new Binding(SymbolConstants.MethodRef, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return BindSegment(exp, exp, frame, env, globals);
		}

		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The whole rest of the list becomes one segment, so (a b) binds Params to both
			// arguments together; the frame itself is returned as the match result.
			cframe = cframe.addBinding(new Binding(SymbolConstants.Params, new SegmentAtom(exp, Compound.nil)));
			return cframe;
		}

		public RuleConstructor3(Environment e, Globals g) : base(SymbolConstants.CallMarker)
		{
			env = e;
			globals = g;
			// Construction has a side effect: the instance registers itself under its own type
			// symbol in the given environment.
			type = SymbolConstants.VjStatementExpression;
			e.defineVariable(SymbolConstants.VjStatementExpression, this);
		}
	}
}
