/*
 * Defines a rule type that registers itself under m13930 and, through Define, under a functor. Its
 * match accepts exactly one argument and binds it to m12578. When its body runs, it installs
 * SwitchRuleClosure instances 0 to 2, which take the empty, single-argument and type-checked
 * single-argument cases.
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
	public class SwitchRule : TypeConstructor
	{
		public static Flowable Define (SymbolAtom functor, Environment env, Globals globals) {
			return env.defineVariable (functor, new SwitchRule (env, globals) );
		}

		public override void execbody(Environment env, Globals globals)
		{
			// The defined names match those of IfRule and ReturnRule; only the closure class
			// differs.
			env.defineVariable(Symbols.m12534,new SwitchRuleClosure(0,env,globals));
			env.defineVariable(Symbols.m12538,new SwitchRuleClosure(1,env,globals));
			env.defineVariable(Symbols.z112543,new SwitchRuleClosure(2,env,globals));
			
		}

		public override Flowable match(Compound exp,Environment env,Globals globals)
		{
			Frame res = PairFrame.nil;
			// Succeeds only for a one-element argument list, binding m12578 to that element. Any
			// other length gives the empty stream.
			if((exp!=Compound.nil)
					&&(exp.cdr==Compound.nil))
			{
			res = res.addBinding(new Binding(Symbols.m12578,exp.car));
			return res;
			}
			else return KStream.theEmptyStream;
		}


		/// <summary>
		/// The functor here is m12590 and the type is m13930, unlike the z113929 used by IfRule and
		/// ReturnRule.
		/// </summary>
		public SwitchRule(Environment e,Globals g) : base(Symbols.m12590) 
		{env = e;globals=g;
			type = Symbols.m13930;
			e.defineVariable(Symbols.m13930, this);
			}
	}

}
