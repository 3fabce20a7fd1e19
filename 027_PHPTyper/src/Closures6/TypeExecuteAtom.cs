/*
 * Single-behaviour closure (id 0) that checks its one argument with AMHelper.isType against m2864.
 * If the check passes, it takes what MUtils.the_sexecuting returns for z12713 and that argument,
 * and applies it to a one-element list holding the current m2644. Other arguments fall back on
 * exp.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures6 {
	[System.Serializable()]
	public class TypeExecuteAtom : ClosureAtom
	{
		public Flowable MatchTypeExpression (Compound exp, Environment env, Globals globals)
		{
			Frame currentFrame = PairFrame.nil;
			// A one-element list whose element fails isType gives the empty stream, just as a list
			// of the wrong length does. Both cases end in the exp fallback.
			if (exp != Compound.nil && ((Compound) exp).cdr == Compound.nil)	{
				
				if (AMHelper.isType(KnownSymbols.m2864,
					((Compound) exp).car, env, globals))
						currentFrame = currentFrame.addBinding (new Binding (KnownSymbols.z12761,
						(Flowable) ((Compound) exp).car));
				else
					return KStream.theEmptyStream;
				return currentFrame;
			} else
			return KStream.theEmptyStream;
		}

		public Flowable ExecuteTypeRule (Environment env, Globals globals)
		{
// z12761 resolves through the adjoined match frame to the argument that was checked.
return MUtils.the_sexecuting(KnownSymbols.z12713,
	env.lookupVariable(KnownSymbols.z12761)).apply(
	env.lookupVariable(KnownSymbols.m2644).crossCons((Flowable)Compound.nil), null,
	globals);
		}
		
		private int closureid = 0;
			public TypeExecuteAtom (int cid, Environment env, Globals globals) : base (env)
				{ closureid = cid; }
		/// <summary>
		/// Only id 0 is handled. Any other id leaves fa null, skips the fallback and returns null.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable fa = null;

				switch (closureid)
			{
			case 0: 
			{
			
			fa = MatchTypeExpression(args, env, globals);
			
			if (fa!=KStream.theEmptyStream)
				result = ExecuteTypeRule(env.adjoin((Frame) fa.getHead()), globals);
				
				break;
			}
			}

			if (fa ==KStream.theEmptyStream)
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
