/*
 * Defines a type constructor whose match takes a string followed by any number of parameters. Its
 * execbody fills an environment with RuleClosure and SpecialFormAtom members. Within execbody,
 * Self and MySelf are defined before MySelf is called with Self, which stores that value back into
 * Self through RuleClosure id 0. ValForTable is built from TypePrefix and Val, the name match
 * binds from the first argument.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.PairTypes
{
	[Serializable()]
	public class TypeDefinition:TypeConstructor
	{
		 
		public static Flowable  DefineTypeConstructor (SymbolAtom functor, Environment env, Globals globals)
		{
			// Binds the functor to a new constructor in env; constructing it also defines TrLang
			// in that same environment.
			return env.defineVariable(functor, new TypeDefinition(env, globals));
		}
		
		public override void  execbody (Environment env, Globals globals)
		{
			// Self and MyType start as the result of calling Fail with no arguments.
			env.defineVariable(KnownSymbols.SelfSymbol, env.lookupVariable(KnownSymbols.FailSymbol).apply(Compound.nil, null, globals));
			env.defineVariable(KnownSymbols.MySelfSymbol, new RuleClosure(0, env, globals));
			env.defineVariable(KnownSymbols.MyTypeSymbol, env.lookupVariable(KnownSymbols.FailSymbol).apply(Compound.nil, null, globals));
			env.defineVariable(KnownSymbols.CloneSymbol, new RuleClosure(1, env, globals));
			// Must come after Self and MySelf are defined; forcing solutions makes the store into
			// Self happen here.
			env.lookupVariable(KnownSymbols.MySelfSymbol).apply(env.lookupVariable(KnownSymbols.SelfSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.ValForTableSymbol, env.lookupVariable(KnownSymbols.StringAppendSymbol).apply(env.lookupVariable(KnownSymbols.TypePrefixSymbol).crossCons(env.lookupVariable(KnownSymbols.ValSymbol).crossCons(Compound.nil)), null, globals));
			// ConvertClass is defined with closure id 2, the two-argument form, then with id 3,
			// the scope-and-class-expression form.
			env.defineVariable(KnownSymbols.ConvertClassSymbol, new RuleClosure(2, env, globals));
			env.defineVariable(KnownSymbols.ConvertClassSymbol, new RuleClosure(3, env, globals));
			env.defineVariable(KnownSymbols.SameQuerySymbol, new SpecialFormAtom(0, env, globals));
			env.defineVariable(KnownSymbols.SameQuerySymbol, new SpecialFormAtom(1, env, globals));
			env.defineVariable(KnownSymbols.ToStringNameSymbol, new SpecialFormAtom(2, env, globals));
			env.defineVariable(KnownSymbols.TyperDeclaredWithNewSymbol, Globals.FALSE);
			env.defineVariable(KnownSymbols.ToTypeNameSymbol, new SpecialFormAtom(3, env, globals));
		}
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil)
			{
				// The first argument must be a string type and becomes Val; an empty argument list
				// or a non-string first argument fails.
				if (AMHelper.isType(KnownSymbols.TypeStringSymbol, exp.car, env, globals))
				{
					cframe = cframe.addBinding(new Binding(KnownSymbols.ValSymbol, exp.car));
				}
				else
				{
					return KStream.theEmptyStream;
				}

				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}

			return BindTypeSegment(exp, exp, cframe, env, globals);
		}
		public virtual Flowable  BindTypeSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Every argument after the first, possibly none, becomes a single Params segment.
			return cframe = cframe.addBinding(new Binding(KnownSymbols.ParamsSymbol, new SegmentAtom(exp, Compound.nil)));
		}
		public TypeDefinition(Environment e, Globals g):base(KnownSymbols.TypeMarkerSymbol)
		{
			env = e;
			globals = g;
			type = KnownSymbols.TrLangSymbol;
			// The constructor registers itself under TrLang in the environment it is given.
			e.defineVariable(KnownSymbols.TrLangSymbol, this);
		}
	}
	
}
