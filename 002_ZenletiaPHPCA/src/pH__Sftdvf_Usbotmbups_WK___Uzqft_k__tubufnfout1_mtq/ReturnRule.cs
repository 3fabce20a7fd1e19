/*
 * Defines a rule type that registers itself under z113929 when built, which is the same symbol
 * IfRule uses, and also under a functor through Define. Its match takes exactly one argument,
 * bound to m12598. Running its body installs ReturnRuleClosure instances numbered 0 to 2.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	[System.Serializable]
	public class ReturnRule : TypeConstructor
	{
		public static Flowable Define (SymbolAtom functor, Environment env, Globals globals) {
			return env.defineVariable (functor, new ReturnRule (env, globals) );
		}

		public override void execbody(Environment env, Globals globals)
		{
			// Ids 0, 1 and 2 pick the empty, single-argument and type-checked single-argument
			// cases in ReturnRuleClosure.apply.
			env.defineVariable(Symbols.m12534,new ReturnRuleClosure(0,env,globals));
			env.defineVariable(Symbols.m12538,new ReturnRuleClosure(1,env,globals));
			env.defineVariable(Symbols.z112543,new ReturnRuleClosure(2,env,globals));
			
		}

		public override Flowable match(Compound exp,Environment env,Globals globals)
		{
			Frame res = PairFrame.nil;
			// Exactly one argument is required: (a) binds m12598 to a, while () or (a b) yield the
			// empty stream.
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			{
			res = res.addBinding(new Binding(Symbols.m12598,exp.car));
			return res;
			}
			else return KStream.theEmptyStream;
		}


		/// <summary>
		/// Besides storing env and globals, the constructor defines z113929 in e as this rule.
		/// </summary>
		public ReturnRule(Environment e,Globals g) : base(Symbols.m12612) 
		{env = e;globals=g;
			type = Symbols.z113929;
			e.defineVariable(Symbols.z113929, this);
			}
	}

}
