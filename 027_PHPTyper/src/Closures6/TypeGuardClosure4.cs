/*
 * Implements four constant-style functions selected by the id fixed at construction. Ids 2 and 3
 * accept one argument only if it passes the m2730 type test, bind nothing, and then return m2644
 * or FALSE respectively. Ids 0 and 1 take no arguments and return m2644. Any other argument shape
 * makes apply fall back on exp.
 */
using System;
using Zenletia.Kablok.Runtime.kernel;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.types.metatypes;
using Zenletia.Kablok.Runtime.exceptions;
using BindingFrame = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using Env = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.pattern;
using Zenletia.Kablok.Runtime.parser.pprinter;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures6
{
	[Serializable]
	public class TypeGuardClosure4 : ClosureAtom
	{
		public Flowable matchClause3(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			// The argument is tested but not bound, so the clause body cannot see it. For args (x)
			// where x fails the test, or for a list of any other length, the empty stream signals
			// no match.
			if (exp != Compound.nil && exp.cdr == Compound.nil) { if (!AMHelper.isType(KnownSymbols.m2730,exp.car, env, globals)) return KStream.theEmptyStream; return restFrame;} else return KStream.theEmptyStream;}
		/// <summary>
		/// Reached only when the single argument passes the type test.
		/// </summary>
		public Flowable evalClause3(Env env, Globals globals){return Globals.FALSE;}
		public Flowable matchClause2(Compound exp, Env env, Globals globals){BindingFrame restFrame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) { if (!AMHelper.isType(KnownSymbols.m2730,exp.car, env, globals)) return KStream.theEmptyStream; return restFrame;} else return KStream.theEmptyStream;}
		public Flowable evalClause2(Env env, Globals globals){return env.lookupVariable(KnownSymbols.m2644);}
		public Flowable evalClause1(Env env, Globals globals){return env.lookupVariable(KnownSymbols.m2644);}
		public Flowable evalClause0(Env env, Globals globals){return env.lookupVariable(KnownSymbols.m2644);}
		private int closureid = 0;
		public TypeGuardClosure4(int cid, Env env,Globals globals): base (env){closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals){Flowable result = null;  Flowable restFrame = null;; 
	switch(closureid){
		case 3: restFrame = matchClause3(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause3(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		case 2: restFrame = matchClause2(args,env,globals);
			if (restFrame != KStream.theEmptyStream) result = evalClause2(env.adjoin((BindingFrame)restFrame.getHead()),globals);
			break;
		// Ids 0 and 1 match only the empty list and run their body with an empty frame.
		case 1: if(args == Compound.nil){restFrame = PairFrame.nil; result = evalClause1(env.adjoin((BindingFrame)restFrame.getHead()),globals); }
			else restFrame = KStream.theEmptyStream;
			break;
		case 0: if(args == Compound.nil){restFrame = PairFrame.nil; result = evalClause0(env.adjoin((BindingFrame)restFrame.getHead()),globals); }
			else restFrame = KStream.theEmptyStream;
			break;
		}
		// On no match, z12789 yields the empty stream, another symbol is returned unchanged, and a
		// non-symbol throws OutOfTheLanguageException. An id outside 0 to 3 skips both branches
		// and returns null.
		if(restFrame == KStream.theEmptyStream)
			if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream; else if(exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
		return result;		}
	}
}
