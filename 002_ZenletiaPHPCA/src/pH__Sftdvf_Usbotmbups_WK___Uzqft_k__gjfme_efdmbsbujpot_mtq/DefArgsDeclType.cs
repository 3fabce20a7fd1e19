/*
 * Defines a type constructor that registers itself in an environment and, when its body runs,
 * seeds that environment with empty lists and closures and then applies one of them. Its match
 * splits a list into a frame binding the first element, the second, and the remaining tail as a
 * segment, and yields the empty stream when fewer than two elements exist.
 */
using System;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{

	[Serializable]
	public class DefArgsDeclType: TypeConstructor
	{
		public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
		{
			return (env.defineVariable(functor, (Flowable)(new  DefArgsDeclType(env,globals))));
		}

		public override void execbody(Environment env, Globals globals)
		{
			// InitializeState must run first because it defines z14413, which the next line looks
			// up and applies; forcing all solutions makes those definitions take effect before
			// continuing.
			this.InitializeState(env,globals).forceAllSolutions();
			env.lookupVariable(SymbolTable4.z14413).apply(env.lookupVariable(SymbolTable4.m4422).crossCons(Compound.nil),null,globals).forceAllSolutions();
			env.defineVariable(SymbolTable4.z14441, (Flowable)(new  m4650(2,env,globals)));
			env.defineVariable(SymbolTable4.m4462, (Flowable)(new  m4650(4,env,globals)));
			env.defineVariable(SymbolTable4.m4466, (Flowable)(new  QueryClosure(0,env,globals)));
		}

		public Flowable InitializeState(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolTable4.m4412, (Flowable)(Compound.nil))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolTable4.z14413, (Flowable)(new  m4650(0,env,globals)))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolTable4.m4418, (Flowable)(Compound.nil))).forceAllSolutions();
			return (env.defineVariable(SymbolTable4.z14419, (Flowable)(new  m4650(1,env,globals))));
		}

		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			// Matching (a b c) binds m4356 to a, m4536 to b and m4654 to the segment (c); a
			// one-element list such as (a) fails the second check and gives the empty stream.
			if ((object)exp != (object)Compound.nil)
			{
				cframe = cframe.addBinding(new  Binding(SymbolTable4.m4356, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if ((object)exp != (object)Compound.nil)
			{
				cframe = cframe.addBinding(new  Binding(SymbolTable4.m4536, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return (this.BindRest(exp,exp,cframe,env,globals));
		}

		public Flowable BindRest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// The tail may be empty, so a two-element list still matches, with an empty segment.
			return (cframe = cframe.addBinding(new  Binding(SymbolTable4.m4654, (Flowable)(new  SegmentAtom(exp,Compound.nil)))));
		}

		public DefArgsDeclType(Environment e, Globals g)
			: base(SymbolTable4.z14359)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable4.z14771;
			// The instance registers itself under the same symbol it stores as its type, so each
			// construction rebinds that symbol.
			e.defineVariable(SymbolTable4.z14771, (Flowable)this);
		}
	}
}
