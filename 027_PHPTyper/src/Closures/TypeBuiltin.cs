/*
 * Two serializable classes that bind themselves into a Kablok environment when constructed.
 * TypeBuiltin is a TypeConstructor: its execbody fills an environment with stream and closure
 * objects under typer symbols, and its match accepts only the nil compound. TypeMatchProperty is a
 * Property whose smatch succeeds only when the expression has type Tid.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.engine;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.operators.solver;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.collections;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.util;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures
{
	[Serializable]
	public class TypeBuiltin : TypeConstructor
	{
		/// <summary>
		/// The constructor already binds the new instance under Typersymboltableinterface in env,
		/// so this binds the same object a second time, under functor, and returns what
		/// defineVariable returns.
		/// </summary>
		public static Flowable DefineType(SymbolAtom functor, Environment env, Globals globals) => env.defineVariable(functor, new TypeBuiltin(env, globals));

		public override void execbody(Environment env, Globals globals)
		{
			env.defineVariable(TyperSymbols.SymbolSource, Compound.nil);
			env.defineVariable(TyperSymbols.Myenv, env.optimize());
			// Myenvm is filled by looking up Myenv, so the define of Myenv on the line above must
			// come first.
			env.setVariable(TyperSymbols.Myenvm, env.lookupVariable(TyperSymbols.Myenv)).forceAllSolutions();
			// Within each class the integer argument numbers the instances from 0 upward, for
			// example ArityStream 0 to 3 and TypeCheckClosure 0 to 1.
			env.defineVariable(TyperSymbols.Init, new ArityStream(0, env, globals));
			env.defineVariable(TyperSymbols.StrToTypeDot, new ArityStream(1, env, globals));
			env.defineVariable(TyperSymbols.Gettypecompletename, new ArityStream(2, env, globals));
			env.defineVariable(TyperSymbols.GetMemberType, new ArityStream(3, env, globals));
			env.defineVariable(TyperSymbols.GetAncestor, new SlotStream(0, env, globals));
			env.defineVariable(TyperSymbols.GetMigSymb, new SlotStream(1, env, globals));
			env.defineVariable(TyperSymbols.GetSymbName, new SlotStream(2, env, globals));
			env.defineVariable(TyperSymbols.GetExtSymbType, new SlotStream(3, env, globals));
			env.defineVariable(TyperSymbols.IsBuiltinClass, new IfClosureAtom(0, env, globals));
			env.defineVariable(TyperSymbols.IsBuiltinFunc, new IfClosureAtom(1, env, globals));
			env.defineVariable(TyperSymbols.IsBuiltinId, new IfClosureAtom(2, env, globals));
			env.defineVariable(TyperSymbols.IsBound, new IfClosureAtom(3, env, globals));
			env.defineVariable(TyperSymbols.IsBound, new OrderStream(0, env, globals));
			env.defineVariable(TyperSymbols.CambieMultiples, new OrderStream(1, env, globals));
			env.defineVariable(TyperSymbols.CambieMultiples, new OrderStream(2, env, globals));
			env.defineVariable(TyperSymbols.BoundTo, new OrderStream(3, env, globals));
			env.defineVariable(TyperSymbols.BoundTo, new TypeCheckClosure(0, env, globals));
			env.defineVariable(TyperSymbols.IsUserClass, new TypeCheckClosure(1, env, globals));
		}

		/// <summary>
		/// Success is a single empty frame with no bindings; failure is the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame emptyFrame = PairFrame.nil;
			// Only an expression equal to Compound.nil under == matches; every other compound gets
			// no solutions.
			if (exp == Compound.nil) return emptyFrame;
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// The base receives AmpersandPrimitivesSymboltable, while the type field is set to
		/// Typersymboltableinterface, the same symbol this instance is bound under.
		/// </summary>
		public TypeBuiltin(Environment e, Globals g)
		: base(TyperSymbols.AmpersandPrimitivesSymboltable)
		{
			env = e;
			globals = g;
			type = TyperSymbols.Typersymboltableinterface;
			e.defineVariable(TyperSymbols.Typersymboltableinterface, this);
		}
	}

	[Serializable]
	public class TypeMatchProperty : Property
	{
		public TypeMatchProperty(Environment e, Globals g)
		{
			env = e;
			globals = g;
			type = TyperSymbols.TsymtableKey;
			env.defineVariable(TyperSymbols.TsymtableKey, this);
		}

		public override Flowable smatch(Sexp exp, Environment env, Globals globals)
		{
			Flowable nextelem = null;
			Frame initialb = PairFrame.nil;
			// An expression that is not of type Tid yields no solutions; otherwise the result is
			// one empty frame.
			if (!AMHelper.isType(TyperSymbols.Tid, exp, env, globals)) return KStream.theEmptyStream;
			else
			{
				nextelem = initialb;
				return nextelem;
			}
		}
	}
}
