/*
 * Defines a rule type that registers itself under z113929 when built, and also under a
 * caller-chosen functor through Define. Its match accepts exactly one argument and binds it to
 * m12598. Running its body installs three IfRuleClosure instances, numbered 0 to 2, into the given
 * environment.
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
	public class IfRule : TypeConstructor
	{
		public static Flowable Define (SymbolAtom functor, Environment env, Globals globals) {
			return env.defineVariable (functor, new IfRule (env, globals) );
		}

		public override void execbody(Environment env, Globals globals)
		{
			// The closure id selects the case in IfRuleClosure.apply: 0 takes no arguments, 1
			// takes one argument, and 2 takes one argument that passes a type check.
			env.defineVariable(Symbols.m12534,new IfRuleClosure(0,env,globals));
			env.defineVariable(Symbols.m12538,new IfRuleClosure(1,env,globals));
			env.defineVariable(Symbols.z112543,new IfRuleClosure(2,env,globals));
			
		}

		public override Flowable match(Compound exp,Environment env,Globals globals)
		{
			Frame res = PairFrame.nil;
			// For (a) the frame binds m12598 to a. For () or (a b) the empty stream reports no
			// match.
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			{
			res = res.addBinding(new Binding(Symbols.m12598,exp.car));
			return res;
			}
			else return KStream.theEmptyStream;
		}


		/// <summary>
		/// The constructor also defines z113929 in e as this instance, so building a rule registers
		/// it.
		/// </summary>
		public IfRule(Environment e,Globals g) : base(Symbols.m12630) 
		{env = e;globals=g;
			type = Symbols.z113929;
			e.defineVariable(Symbols.z113929, this);
			}
	}

}
