/*
 * A closure with the single behaviour id 0. It takes one argument of type m2864, binds it as
 * z12761, and runs it as an executing form under z12713 against a list built from the current
 * m2644 value. Arguments that do not fit fall through to the failure handling after the switch.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.datasources;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.bool_machine;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.modules;
using Zenletia.Kablok.Runtime.evaluator.modules.types;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.vars;

namespace PHPTyper.Closures6
{
	[System.Serializable]
	public class TypeApplicationClosure : ClosureAtom
	{
		/// <summary>
		/// Succeeds only for a one-element list whose item passes isType for m2864. It then binds
		/// that item as z12761; otherwise it returns the empty stream.
		/// </summary>
		public Flowable BindTypedCallArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!(exp == Compound.nil) && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
					frame = frame.addBinding(new Binding(KnownSymbols.z12761, exp.car));
				else
					return KStream.theEmptyStream;
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Wraps the bound value with MUtils.the_sexecuting under z12713 and applies it to the
		/// value of m2644 consed onto nil. m2644 is read at call time, so a value written to it
		/// earlier is the one used.
		/// </summary>
		public Flowable ExecuteSpecialForm(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}

		private int closureid = 0;

		public TypeApplicationClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame = null;
			switch (closureid)
			{
				case 0:
				{
					frame = BindTypedCallArgument(args, env, globals);
					if (frame != KStream.theEmptyStream)
						result = ExecuteSpecialForm(env.adjoin(frame.getHead()), globals);
					break;
				}
			}
			// A failed match returns the empty stream for z12789, returns any other symbol as is,
			// and throws for any other expression. An id other than 0 leaves result null.
			if (frame == KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
