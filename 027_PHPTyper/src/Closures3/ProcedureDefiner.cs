/*
 * Builds a scope object whose execbody fills an environment with owner, binding-query and
 * binding-rule members, most of them closures sharing that one environment.
 * ProcedureDefiner.Define binds a new ProcedureDefiner under a given name, and its constructor
 * also registers it under Scope in that environment. BindingQueryClosure and OwnerClosure each
 * hold an integer id that picks one of four behaviours in apply. A matcher checks the argument
 * list and returns either a frame of bindings or the empty stream. On a match, the body runs in
 * the captured environment extended by that frame, and a failed match falls back to the call's exp
 * argument.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.literals;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures3
{
	[Serializable]
	public class BindingQueryClosure : ClosureAtom
	{
		/// <summary>
		/// Set by ProcedureDefiner.execbody: 0 is IsBound, 1 BoundTo, 2 IsPrimitive, 3
		/// IsLocallyBound; each value picks one matcher and body pair in apply.
		/// </summary>
		private int closureid = 0;

		/// <summary>
		/// The body sees its parameter only through the frame adjoined to the closure's own env, so
		/// calling IsBound with the list (x) binds SymbolV to x before IsBoundBody looks SymbolV
		/// up.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable sre_match = null;
			switch (this.closureid)
			{
				case 3:
				{
					sre_match = MatchIsLocallyBound(args, this.env, globals);
					if (sre_match != KStream.theEmptyStream)
					{result = IsLocallyBoundBody(this.env.adjoin((Frame)sre_match.getHead()), globals);}
					break;
				}
				case 2:
				{
					sre_match = MatchIsPrimitive(args, this.env, globals);
					if (sre_match != KStream.theEmptyStream)
					{result = IsPrimitiveBody(this.env.adjoin((Frame)sre_match.getHead()), globals);}
					break;
				}
				case 1:
				{
					sre_match = MatchBoundTo(args, this.env, globals);
					if (sre_match != KStream.theEmptyStream)
					{result = BoundToBody(this.env.adjoin((Frame)sre_match.getHead()), globals);}
					break;
				}
				case 0:
				{
					sre_match = MatchIsBound(args, this.env, globals);
					if (sre_match != KStream.theEmptyStream)
					{result = IsBoundBody(this.env.adjoin((Frame)sre_match.getHead()), globals);}
					break;
				}
			}
			// A failed match is signalled by the empty stream: when exp is the CallXOperator
			// symbol the caller gets the empty stream back, a symbol exp is returned unchanged,
			// and any other exp raises OutOfTheLanguageException.
			if (sre_match == KStream.theEmptyStream)
			{
				if (exp == SymbolNames.CallXOperator)
				{result = KStream.theEmptyStream;}
				else if (exp is SymbolAtom)
				{result = (SymbolAtom)exp;}
				else
				{throw new OutOfTheLanguageException(exp);}
			}
			return result;
		}
		public BindingQueryClosure(int cid, Environment env, Globals globals)
			: base(env) 
		{this.closureid = cid;
}
		
		/// <summary>
		/// Accepts exactly one argument: a list whose cdr is nil yields a frame binding SymbolV to
		/// its car, while the empty list or two or more arguments yield the empty stream. The other
		/// single-argument matchers differ only in the symbol they bind.
		/// </summary>
		public Flowable MatchIsLocallyBound(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				sfmap_result = sfmap_result.addBinding(new Binding(SymbolNames.SymbolV, exp.car));
				return sfmap_result;
			}
			return KStream.theEmptyStream;
		}
		public Flowable IsLocallyBoundBody(Environment env, Globals globals)
		{
			// Answers FALSE for every matched argument without consulting the environment.
			return Globals.FALSE;
		}
		public Flowable MatchIsPrimitive(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				sfmap_result = sfmap_result.addBinding(new Binding(SymbolNames.SymbolV, exp.car));
				return sfmap_result;
			}
			return KStream.theEmptyStream;
		}
		public Flowable IsPrimitiveBody(Environment env, Globals globals)
		{
			// Looks up Primitives in the extended environment and hands it, with the IsBound
			// symbol, to MUtils.the_sexecuting. The returned value is applied to a one-element
			// list holding the bound argument, with exp passed as null.
			return MUtils.the_sexecuting(SymbolNames.IsBound, env.lookupVariable(SymbolNames.Primitives)).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil), null, globals);
		}
		public Flowable MatchBoundTo(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				sfmap_result = sfmap_result.addBinding(new Binding(SymbolNames.SymbolV, exp.car));
				return sfmap_result;
			}
			return KStream.theEmptyStream;
		}
		public Flowable BoundToBody(Environment env, Globals globals)
		{
			// Same path as IsPrimitiveBody but with the BoundTo symbol, so the answer comes from
			// the BoundTo member reached through Primitives.
			return MUtils.the_sexecuting(SymbolNames.BoundTo, env.lookupVariable(SymbolNames.Primitives)).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil), null, globals);
		}
		public Flowable MatchIsBound(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				sfmap_result = sfmap_result.addBinding(new Binding(SymbolNames.SymbolV, exp.car));
				return sfmap_result;
			}
			return KStream.theEmptyStream;
		}
		public Flowable IsBoundBody(Environment env, Globals globals)
		{
			// Uses the same IsBound symbol and Primitives lookup as IsPrimitiveBody, so IsBound
			// and IsPrimitive return the same result for the same argument.
			return MUtils.the_sexecuting(SymbolNames.IsBound, env.lookupVariable(SymbolNames.Primitives)).apply(env.lookupVariable(SymbolNames.SymbolV).crossCons(Compound.nil), null, globals);
		}
	}

	[Serializable]
	public class OwnerClosure : ClosureAtom
	{
		/// <summary>
		/// Set by execbody: 0 is SetOwner, 1 FullOwner, 2 Clear, 3 IsFree.
		/// </summary>
		private int closureid = 0;

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable sre_match = null;
			switch (this.closureid)
			{
				case 3:
				{
					sre_match = MatchIsFree(args, this.env, globals);
					if (sre_match != KStream.theEmptyStream)
					{result = IsFreeBody(this.env.adjoin((Frame)sre_match.getHead()), globals);}
					break;
				}
				case 2:
				{
					// Clear and FullOwner take no arguments, so the only accepted list is nil.
					// PairFrame.nil then serves as the matched frame, and any other list is a
					// failed match.
					if (args == Compound.nil)
					{
						sre_match = PairFrame.nil;
						result = ClearBody(this.env.adjoin((Frame)sre_match.getHead()), globals);
					}
					else
					{sre_match = KStream.theEmptyStream;}
					break;
				}
				case 1:
				{
					if (args == Compound.nil)
					{
						sre_match = PairFrame.nil;
						result = FullOwnerBody(this.env.adjoin((Frame)sre_match.getHead()), globals);
					}
					else
					{sre_match = KStream.theEmptyStream;}
					break;
				}
				case 0:
				{
					sre_match = MatchSetOwner(args, this.env, globals);
					if (sre_match != KStream.theEmptyStream)
					{result = SetOwnerBody(this.env.adjoin((Frame)sre_match.getHead()), globals);}
					break;
				}
			}
			if (sre_match == KStream.theEmptyStream)
			{
				if (exp == SymbolNames.CallXOperator)
				{result = KStream.theEmptyStream;}
				else if (exp is SymbolAtom)
				{result = (SymbolAtom)exp;}
				else
				{throw new OutOfTheLanguageException(exp);}
			}
			return result;
		}
		public OwnerClosure(int cid, Environment env, Globals globals)
			: base(env) 
		{this.closureid = cid;
}
		
		public Flowable MatchIsFree(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				sfmap_result = sfmap_result.addBinding(new Binding(SymbolNames.SymbolV, exp.car));
				return sfmap_result;
			}
			return KStream.theEmptyStream;
		}
		public Flowable IsFreeBody(Environment env, Globals globals)
		{
			// Returns TRUE for any single argument; the bound argument is never read.
			return Globals.TRUE;
		}
		public Flowable ClearBody(Environment env, Globals globals)
		{
			// Returns the current value of Self as seen from the closure's captured environment.
			return env.lookupVariable(SymbolNames.Self);
		}
		public Flowable FullOwnerBody(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolNames.Owner);
		}
		public Flowable MatchSetOwner(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				sfmap_result = sfmap_result.addBinding(new Binding(SymbolNames.NewOwner, exp.car));
				return sfmap_result;
			}
			return KStream.theEmptyStream;
		}
		public Flowable SetOwnerBody(Environment env, Globals globals)
		{
			// Copies the matched argument into Owner through setVariable, so later FullOwner calls
			// on the same environment read the new value. This relies on execbody having defined
			// Owner first.
			return env.setVariable(SymbolNames.Owner, env.lookupVariable(SymbolNames.NewOwner));
		}
	}

	[Serializable]
	public class ProcedureDefiner : TypeConstructor
	{
		/// <summary>
		/// The constructor has already defined Scope in env before this binding under functor, so
		/// both names reach the same object.
		/// </summary>
		public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new ProcedureDefiner(env, globals));
		}
		/// <summary>
		/// Order matters wherever a value is read back. Local holds the result of calling ArrowStar
		/// once with no arguments, and Parent copies Self as it is now. The two global aliases copy
		/// whatever AddBinding and AddBindings hold when read, so they must follow those
		/// definitions. All closures capture this same env, which is how SetOwner and FullOwner
		/// share Owner.
		/// </summary>
		public override void execbody(Environment env, Globals globals)
		{
			// Owner starts as the tilde literal until SetOwner replaces it.
			env.defineVariable(SymbolNames.Owner, LiteralAtoms.TildeString);
			env.defineVariable(SymbolNames.SetOwner, new OwnerClosure(0, env, globals));
			env.defineVariable(SymbolNames.FullOwner, new OwnerClosure(1, env, globals));
			env.defineVariable(SymbolNames.Local, env.lookupVariable(SymbolNames.ArrowStar).apply(Compound.nil, null, globals));
			env.defineVariable(SymbolNames.Parent, env.lookupVariable(SymbolNames.Self));
			env.defineVariable(SymbolNames.Clear, new OwnerClosure(2, env, globals));
			env.defineVariable(SymbolNames.IsFree, new OwnerClosure(3, env, globals));
			env.defineVariable(SymbolNames.IsBound, new BindingQueryClosure(0, env, globals));
			env.defineVariable(SymbolNames.BoundTo, new BindingQueryClosure(1, env, globals));
			env.defineVariable(SymbolNames.IsPrimitive, new BindingQueryClosure(2, env, globals));
			env.defineVariable(SymbolNames.IsLocallyBound, new BindingQueryClosure(3, env, globals));
			env.defineVariable(SymbolNames.AddBinding, new SegmentRuleAtom(0, env, globals));
			env.defineVariable(SymbolNames.AddGlobalBinding, env.lookupVariable(SymbolNames.AddBinding));
			env.defineVariable(SymbolNames.AddBindings, new SegmentRuleAtom(1, env, globals));
			env.defineVariable(SymbolNames.AddBindings, new SegmentRuleAtom(2, env, globals));
			env.defineVariable(SymbolNames.AddGlobalBindings, env.lookupVariable(SymbolNames.AddBindings));
			env.defineVariable(SymbolNames.Restore, new SegmentRuleAtom(3, env, globals));
			env.defineVariable(SymbolNames.ToStringName, new BindingRuleAtom(0, env, globals));
			env.defineVariable(SymbolNames.ToStringNl, new BindingRuleAtom(1, env, globals));
			env.defineVariable(SymbolNames.Clone, new BindingRuleAtom(2, env, globals));
		}
		/// <summary>
		/// Construction accepts only an empty argument list, which gives an empty frame; any
		/// argument yields the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals)
		{
			Frame sfmap_result = PairFrame.nil;
			if (exp == Compound.nil)
			{return sfmap_result;}
			else 
			{return KStream.theEmptyStream;}
		}
		/// <summary>
		/// The base gets NullEnv, and the real environment and globals are then stored on the
		/// instance. type is Scope, and the object defines itself under Scope in e, so constructing
		/// one also changes e.
		/// </summary>
		public ProcedureDefiner(Environment e, Globals g)
			: base(SymbolNames.NullEnv)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolNames.Scope;
			e.defineVariable(SymbolNames.Scope, this);
		}
	}
}
