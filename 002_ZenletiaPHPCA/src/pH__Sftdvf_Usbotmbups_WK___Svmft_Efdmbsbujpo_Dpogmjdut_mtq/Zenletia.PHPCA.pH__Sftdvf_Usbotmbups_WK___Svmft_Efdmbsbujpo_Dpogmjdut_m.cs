/*
 * A single clause matches exactly one argument and binds it to m30650. It succeeds only when a
 * guard over the m30740 flag yields TRUE, and its body returns the empty list. A non-stream call
 * uses the first matching frame, while stream mode (exp is Symbols4.m30656) maps the body over
 * every frame through call label 1.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq
{
	using System;

	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.shells;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.scanner;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.utils;

	[Serializable]
	public class MatchClosure : ClosureAtom
	{
		/// <summary>
		/// Labels 2211 and 2212 are EvaluateFlag's branches and give TRUE and FALSE, so each value
		/// of m30740 becomes a boolean for ContinueWithMatch.
		/// </summary>
		public override Flowable ifmethod(int label,Environment env,Globals globals)
		{ Flowable k_return = null;
			switch ( label )
			{ case 2211: k_return = Globals.TRUE; break;
			case 2212: k_return = Globals.FALSE; break;
			}
				return k_return;
			
		}

		public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals)
		{ Frame cframe = (Frame)PairFrame.nil;
			if((exp != Compound.nil)&&(exp.cdr == Compound.nil))
				return ContinueWithMatch(BindArgument(exp.car,cframe,env,globals),env,globals);
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// A FALSE or empty guard drops the match, and a single TRUE returns the frame. A stream of
		/// results is filtered element by element through call label 0.
		/// </summary>
		public Flowable ContinueWithMatch(Flowable matchresult,Environment env,Globals globals)
		{ if( matchresult == KStream.theEmptyStream)
				return KStream.theEmptyStream;
			else
			{
			Flowable result = null;
			result = EvaluateFlag(env.adjoin((Frame)matchresult),globals);
			if(result == KStream.theEmptyStream)
				result = KStream.theEmptyStream;
			else
			if(result.isSingletonStream())
				if(result != Globals.FALSE)
					result = matchresult;

				else { result = KStream.theEmptyStream; } 

			else result = result.flatmap(new GenericInternalFunction(this,0,matchresult));
				return result; }
		}

		public Flowable EvaluateFlag(Environment env,Globals globals)
		{ return env.lookupVariable(Symbols4.m30740).flatmap(new ifinternalfunction(2212,2211,this,env,globals)); }

		public Flowable BindArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
		{ cframe = cframe.addBinding(new Binding(Symbols4.m30650,(Flowable)exp));
			return cframe;
		}

		public Flowable ReturnNil(Environment env,Globals globals)
		{ return (Compound)Compound.nil; }

		/// <summary>
		/// Label 0 keeps the saved frame for a non-FALSE guard value. Label 1 adjoins arg's first
		/// frame to the captured env and returns the empty list.
		/// </summary>
		public override Flowable call(int label,object[] state,Sexp arg)
		{ Flowable k_return = null;
			switch ( label )
			{ case 0: if(arg != Globals.FALSE)
					k_return = (Flowable)state[0];

				else { return KStream.theEmptyStream; } 
				break;
			case 1: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				k_return = ReturnNil(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
				return k_return;
			
		}

	private int closureid = 0;

	public MatchClosure(int cid,Environment env,Globals globals)
		:base(env)
		{  closureid = cid; }

	public override Flowable apply(Compound args,Flowable exp,Globals globals)
	{ Flowable k_return = null;
		Flowable result = null;
		switch ( ( closureid ) )
		{
		case 0:
				result = MatchSingleArgument(args,env,globals);
			if(result != KStream.theEmptyStream)
				if(exp != Symbols4.m30656)
					k_return = ReturnNil(env.adjoin((Frame)result.getHead()),globals);

				else { k_return = result.flatmap(new GenericInternalFunction(this,1,globals)); } 

			break;
		}
		// If nothing matched, stream mode returns the empty stream and a symbol exp is returned
		// unchanged. Any other exp raises OutOfTheLanguageException.
		if(result == KStream.theEmptyStream)
			if(exp == Symbols4.m30656)
				k_return = KStream.theEmptyStream;

			else
			if(exp is SymbolAtom)
				k_return = exp;

			else { throw new OutOfTheLanguageException(exp); } 

		return k_return;
	}
}
}
