/*
 * Matches an expression against three alternative forms and merges the outcomes into one lazily
 * interleaved stream. smatch starts from an empty frame. MatchForms tries the first form at once
 * and defers the rest through a GenericPromise, which call dispatches by label: label 1 tries the
 * second form and defers label 0, which tries the third. Each form succeeds only when its argument
 * list has exactly one element, and then yields the frame unchanged.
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
	public class ExpressionListTypeProperty : Property
	{
		public Flowable MatchForms(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Frame frame = cframe;
			Flowable flagtransf = null;
			flagtransf = this.MatchFirstForm(exp, cframe, env, globals);
			Flowable lfg2 = flagtransf;
			ExpressionListTypeProperty obj = this;
			int num = 1;
			object[] x = new object[]
			{
				exp,
				frame,
				env,
				globals
			};
			// The promise captures exp, frame, env and globals in that order, and call casts
			// state[0..3] back in the same order, so both sides must change together. The second
			// form is tried only when the stream is forced past the first form's results.
			return lfg2.interleave(new GenericPromise(obj, num, x));
		}
		public Flowable ResumeSecondForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return this.MatchSecondForm(exp, cframe, env, globals);
		}
		public Flowable ResumeThirdForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return this.MatchThirdForm(exp, cframe, env, globals);
		}
		public Flowable MatchThirdForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.z11927);
			if (exp != null)
			{
				// A null result from the check means no match. Otherwise the result is treated as
				// a Compound, and only its cdr, the argument list, is matched further.
				return this.MatchThirdFormArguments(((Compound)exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable MatchThirdFormArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Exactly one argument means a non-empty list whose tail is nil. (f a) returns cframe
			// as a one-element result, while (f) or (f a b) returns the empty stream. No bindings
			// are added.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable MatchSecondForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.m1924);
			if (exp != null)
			{
				return this.MatchSecondFormArguments(((Compound)exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		public Flowable MatchSecondFormArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		public Flowable MatchFirstForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.z11921);
			if (exp != null)
			{
				return this.MatchFirstFormArguments(((Compound)exp).cdr, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		public Flowable MatchFirstFormArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Label 0 tries the third form alone. Label 1 tries the second form and chains a label 0
		/// promise, so the forms are reached first, second, then third. Any other label returns
		/// null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label)
			{
			case 0:
				result = this.ResumeThirdForm((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
				break;
			case 1:
			{
				Flowable localFlowable = this.ResumeSecondForm((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
				ExpressionListTypeProperty obj = this;
				int num = 0;
				object[] x = new object[]
				{
					(Sexp)state[0],
					(Frame)state[1],
					(Environment)state[2],
					(Globals)state[3]
				};
				result = localFlowable.interleave(new GenericPromise(obj, num, x));
				break;
			}
			}
			return result;
		}
		/// <summary>
		/// The same symbol becomes the property's type and names the variable bound to this
		/// instance in env, so constructing the object registers it there.
		/// </summary>
		public ExpressionListTypeProperty(Environment e, Globals g)
		{
			base.env = e;
			base.globals = g;
			base.type = TyperSymbols.z11635;
			base.env.defineVariable(TyperSymbols.z11635, this);
		}
		public override Flowable smatch(Sexp exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			return this.MatchForms(exp, cframe, env, globals);
		}
	}
}
