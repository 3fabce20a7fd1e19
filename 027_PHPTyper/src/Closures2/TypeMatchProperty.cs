/*
 * Tests whether an expression has either of two types and reports success as a stream of frames.
 * smatch starts from an empty frame. MatchEitherType checks the first type at once and interleaves
 * a GenericPromise with label 0, which call sends to the second-type check. Each check returns the
 * unchanged frame on success and the empty stream otherwise, so both checks can contribute a
 * result.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.literals;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures2
{
	[Serializable]
	public class TypeMatchProperty : Property
	{
		public Flowable MatchEitherType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame frame = cframe;
			Flowable flagtransf = null;
			flagtransf = this.MatchFirstType(exp, cframe, env, globals);
			Flowable lfg2 = flagtransf;
			TypeMatchProperty obj = this;
			int num = 0;
			object[] x = new object[]
			{
				exp,
				frame,
				env,
				globals
			};
			// The state order exp, frame, env, globals must match the casts in call.
			return lfg2.interleave(new GenericPromise(obj, num, x));
		}
		public Flowable MatchSecondType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (AMHelper.isType(TyperSymbols.z11621, exp, env, globals))
			{
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable MatchFirstType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (AMHelper.isType(TyperSymbols.m1620, exp, env, globals))
			{
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			int num = label;
			// This class schedules only label 0; any other label leaves the result null.
			if (num == 0)
			{
				result = this.MatchSecondType((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
			}
			return result;
		}
		public TypeMatchProperty(Environment e, Globals g)
		{
			base.env = e;
			base.globals = g;
			// The same symbol is both the type and the variable name bound to this instance in
			// env.
			base.type = TyperSymbols.m1958;
			base.env.defineVariable(TyperSymbols.m1958, this);
		}
		public override Flowable smatch(Sexp exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return this.MatchEitherType(exp, cframe, env, globals);
		}
	}
}
