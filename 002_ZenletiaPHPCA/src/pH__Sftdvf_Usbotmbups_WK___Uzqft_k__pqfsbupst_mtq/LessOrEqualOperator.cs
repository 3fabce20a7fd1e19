/*
 * Defines a two-operand type constructor and two families of numbered closures that share one
 * environment. The constructor's match splits a two-element expression into LeftSide and
 * RightSide, and its body installs shared slots (TypeKeyword, TSelf, MyType) and closures in a
 * fixed order, because later steps call or assign what earlier steps define. VariableRules picks
 * its behaviour from an integer id: it can render the operands as text, store or read TSelf, or
 * fill TypeKeyword through CalcType. TypedExpressionRules has two ids: one combines or coerces the
 * operands after seeing the CSharp symbol, and the other converts both operands against a scope
 * argument. Both classes match their argument list first and adjoin the resulting frame to the
 * captured environment; a failed match falls back to theEmptyStream, echoes the symbol, or throws.
 * Branches inside rules are numbered labels handed to ifinternalfunction and resolved in ifmethod.
 */
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
	/// <summary>
	/// Closure whose behaviour is fixed by closureid: 0 returns TypeKeyword or fills it from
	/// CalcType, 1 stores its single argument in TSelf, 2 returns TSelf, and 3 builds a text form
	/// of the two operands. DefinitionConstructor installs ids 0 to 3 under GetExpType, Myself,
	/// Clone and TostringName, all built over the same environment.
	/// </summary>
	[System.Serializable]
	public class VariableRules : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Resolves the two labels that RunCollected passes to ifinternalfunction. Label 785 reads
		/// TypeKeyword as it stands, and 786 recomputes and stores it. Any other label returns
		/// null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				case 785:
				{
					result = env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TypeKeyword));
					break;
				}
				case 786:
				{
					// CalcType is called with no arguments and its result becomes the new
					// TypeKeyword, so a later call that reaches label 785 returns that value
					// without calling CalcType again. The slot exists because InstallBaseRules
					// defines it as nil before this closure is installed.
					result = env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TypeKeyword), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.CalcType)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)));
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Builds one string by applying StringAppend to seven parts in this order:
		/// OpenParenSpaced, tostring* of LeftSide, LessOrEqualOp, SpaceText, tostring* of
		/// RightSide, EmptyString and CloseParenSpaced. The crossCons chain nests from right to
		/// left, so the innermost call supplies the last part and the nil that ends the list.
		/// LeftSide and RightSide are the names that DefinitionConstructor.match binds.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.StringAppend)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.OpenParenSpaced).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TostringStar)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.LessOrEqualOp).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.SpaceText).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TostringStar)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.EmptyString).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)OperatorTokens.CloseParenSpaced).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals));
		}
		/// <summary>
		/// Returns whatever TSelf holds now: nil as defined by InstallPrimaryRules, until a Myself
		/// call with one argument stores a value through BindVariable.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunPrimary(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TSelf));
		}
		/// <summary>
		/// Accepts only an argument list with exactly one element: the first test rejects an empty
		/// list and the second rejects a list with a further element. For example, (x) gives a
		/// frame {Me: x}, while () or (x y) gives theEmptyStream, which apply treats as no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Me), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
				return frame;
			}
			else 
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Copies the Me binding from the match frame into TSelf, so a later Clone call (id 2)
		/// returns it. The value that setVariable yields is what apply returns to the caller.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TSelf), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Me)));
		}
		/// <summary>
		/// Tests TypeKeyword with NullQuestion and flat-maps the outcome into ifmethod. When the
		/// test holds, label 786 replaces the nil slot with the CalcType result; otherwise label
		/// 785 returns the stored value unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunCollected(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.NullQuestion)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TypeKeyword))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(786, 785, this, env, globals));
		}
		/// <summary>
		/// Selects the case in apply; the constructor sets it once and nothing here changes it
		/// afterwards.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The environment goes to the ClosureAtom base, and apply later uses it as env, adjoining
		/// each match frame to it.
		/// </summary>
		public VariableRules(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Dispatches on closureid. Ids 0, 2 and 3 take no arguments and run their body in env
		/// extended by an empty frame, while id 1 needs exactly one argument. When the argument
		/// list does not fit, bindings ends as theEmptyStream and the fallback below decides the
		/// result. An id outside 0 to 3 leaves both result and bindings null, so null is returned
		/// without reaching the fallback.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = null;
			switch (closureid)
			{
				case 3:
				{
					// A non-empty args list for a zero-argument id takes the else branch, which
					// marks the call as unmatched instead of running the body.
					if (((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = ExpandSequence(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)bindings).getHead())), globals);
					}
					else 
						bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				}
				case 2:
				{
					if (((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = RunPrimary(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)bindings).getHead())), globals);
					}
					else 
						bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				}
				case 1:
				{
					bindings = MatchSingleArgument(args, env, globals);
					// Only a real frame proceeds to BindVariable. theEmptyStream leaves result
					// null and hands the call to the fallback.
					if ((bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result = BindVariable(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)bindings).getHead())), globals);
					break;
				}
				case 0:
				{
					if (((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
					{
						bindings = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						result = RunCollected(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)bindings).getHead())), globals);
					}
					else 
						bindings = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				}
			}
			// Fallback for an unmatched call: when exp is the very CallXOperator object the caller
			// gets theEmptyStream, a SymbolAtom exp is returned as it stands, and any other exp
			// raises OutOfTheLanguageException.
			if ((bindings == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
				if (((object)exp == (object)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.CallXOperator)))
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (((exp) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
					result = exp;
				else 
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	}
	/// <summary>
	/// Type constructor registered under the DollarLessEqual functor and typed as VjExpression.
	/// match binds the two operands, and execbody fills the environment with the slots and closures
	/// that the rules in this file read and assign.
	/// </summary>
	[System.Serializable]
	public class DefinitionConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new constructor in env. Building that constructor also defines
		/// VjExpression in the same env, so one call creates two bindings.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.defineVariable(functor, new DefinitionConstructor(env, globals));
		}
		/// <summary>
		/// Runs the three install steps in an order the later steps depend on. Base defines
		/// TypeKeyword and GetExpType, primary defines TSelf, Myself, MyType and Clone, and
		/// secondary then calls Myself, which needs both Myself and TSelf to exist. Each returned
		/// stream is forced, so its definitions take effect before the next step starts.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			InstallBaseRules(env, globals).forceAllSolutions();
			InstallPrimaryRules(env, globals).forceAllSolutions();
			InstallSecondaryRules(env, globals).forceAllSolutions();
			// Overwrites the nil TypeKeyword from InstallBaseRules with the result of calling
			// DollarBoolean with no arguments. GetExpType (id 0) consults this slot before it
			// falls back to CalcType.
			env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TypeKeyword), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.DollarBoolean)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals))).forceAllSolutions();
			// Trans is bound last, to a TypedExpressionClosure with id 1 that is built over the
			// same env.
			env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Trans), new TypedExpressionClosure(1, env, globals));
		}
		/// <summary>
		/// Completes the setup with the definitions that rely on the earlier steps, and returns the
		/// stream of the ToType definition for execbody to force.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallSecondaryRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Myself is VariableRules id 1, so this call copies the value of Self into TSelf. It
			// only works because InstallPrimaryRules has already defined both Myself and TSelf.
			env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Myself)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Self))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TostringName), new VariableRules(3, env, globals))).forceAllSolutions();
			// ToType is bound to a TypedExpressionClosure with id 0 over the same env.
			return env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.ToType), new TypedExpressionClosure(0, env, globals));
		}
		/// <summary>
		/// Defines TSelf and MyType as nil before the closures that read or assign them are used:
		/// Myself (id 1) writes TSelf and Clone (id 2) reads it. Only the Clone definition is left
		/// unforced and returned to the caller.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallPrimaryRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TSelf), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Myself), new VariableRules(1, env, globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.MyType), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
			return env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Clone), new VariableRules(2, env, globals));
		}
		/// <summary>
		/// Defines TypeKeyword as nil and installs GetExpType as VariableRules id 0, which fills
		/// that slot on demand. The slot must exist before execbody assigns it with setVariable.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InstallBaseRules(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TypeKeyword), (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))).forceAllSolutions();
			return env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.GetExpType), new VariableRules(0, env, globals));
		}
		/// <summary>
		/// Succeeds only for an expression of length 2, binding the first element to LeftSide and
		/// the second to RightSide. For example, (a b) gives {LeftSide: a, RightSide: b}, while (a)
		/// or (a b c) gives theEmptyStream to signal no match.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((exp.Length() == 2))
			{
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
				exp = exp.cdr;
				frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
				exp = exp.cdr;
				return frame;
			}
			else 
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Passes DollarLessEqual to the base as the functor, then stores e and g in the inherited
		/// env and globals fields. It sets the type to VjExpression and registers this instance in
		/// e under that same symbol.
		/// </summary>
		public DefinitionConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.DollarLessEqual))
		{
			env = e;
			globals = g;
			type = ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.VjExpression);
			e.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.VjExpression), (this));
		}
	}
	/// <summary>
	/// Closure with two ids. Id 1 accepts the CSharp symbol as its one argument and produces a cast
	/// or combined value from LeftSide and RightSide. Id 0 accepts a scope argument and converts
	/// both operands against it. The branches of id 1 run through ifmethod labels 779 to 784.
	/// </summary>
	[System.Serializable]
	public class TypedExpressionRules : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// In each ifinternalfunction(first, second) built here, the first label runs when the test
		/// holds and the second otherwise. Label 783 returns the Casted value that RunListRule
		/// already found.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				case 783:
				{
					result = env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Casted));
					break;
				}
				// Requires both operands to have the DollarBoolean type. The first conditional
				// runs 780, which checks RightSide, when LeftSide passes, and 779 (FALSE) when it
				// does not. The second conditional maps a true result to 782 and any other result
				// to 781. For example, a boolean LeftSide with a non-boolean RightSide yields
				// false and ends in BuildSplitRule.
				case 784:
				{
					result = env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.EqualQuestion)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.GetType)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.DollarBoolean)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(780, 779, this, env, globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(782, 781, this, env, globals));
					break;
				}
				// Operands that are not both boolean are coerced to a common type by
				// BuildSplitRule.
				case 781:
				{
					result = BuildSplitRule(env, globals);
					break;
				}
				// Both operands are boolean: PercentBang is applied to the Arrow of LeftSide, then
				// PercentAndWord combines that value with the Arrow of RightSide.
				case 782:
				{
					result = env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.PercentAndWord)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.PercentBang)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Arrow)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Arrow)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals));
					break;
				}
				// Else branch of the first conditional: LeftSide is not boolean, so the type of
				// RightSide is never looked up.
				case 779:
				{
					result = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
					break;
				}
				case 780:
				{
					result = env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.EqualQuestion)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.GetType)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.DollarBoolean)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals));
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Matches exactly one argument that is either the CSharp symbol itself or a typed
		/// expression whose inner expression is that symbol. The match binds nothing, so success
		/// returns the empty frame. Zero arguments, two or more, or any other single value give
		/// theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchLiteralArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				// A plain CSharp symbol passes at once. Otherwise the short-circuit || ensures
				// that getExpression is called only after typedExpressionp has held.
				if ((!exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.CSharp))))
					if ((!(exp.car.typedExpressionp()) || !((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)exp.car.getExpression()).equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.CSharp))))
						return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return frame;
			}
			else 
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Defines Casted in the adjoined scope as the result of CastRelationalOperator applied to
		/// Self, then tests it with NullQuestion. A null Casted goes to label 784, which builds the
		/// value from LeftSide and RightSide; otherwise label 783 returns Casted itself.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunListRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Casted), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.CastRelationalOperator)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Self))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)))).forceAllSolutions();
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.NullQuestion)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Casted))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.ifinternalfunction(784, 783, this, env, globals));
		}
		/// <summary>
		/// Asks TypeExpQuestion for one type covering LeftSide and RightSide and stores it as
		/// WinnerType. Each operand is then coerced to that type with ForceType, and PercentLess is
		/// applied to the two coerced values, LeftSide first. The definition is forced first
		/// because the return expression reads WinnerType.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSplitRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.WinnerType), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TypeExpQuestion)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)))).forceAllSolutions();
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.PercentLess)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.ForceType))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.WinnerType))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.ForceType))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.WinnerType))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals));
		}
		/// <summary>
		/// Matches exactly one argument for which AMHelper.isType reports the Scope type, binding
		/// it to Sco. Any other argument list gives theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
			{
				if (Zenletia.Kablok.Runtime.matcher.AMHelper.isType(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Scope), exp.car, env, globals))
					frame = frame.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Sco), (((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car))));
				else 
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				return frame;
			}
			else 
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Sets MyType from ColonBoolean(), converts LeftSide against Sco with totype* into Tipo1,
		/// then lets ExecuteSexecutingRule convert RightSide and join the two. The join's stream is
		/// forced only for its effect; the method returns whatever MyType holds afterwards.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteTypedRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.MyType), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.ColonBoolean)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals))).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Tipo1), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TotypeStar)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.LeftSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Sco))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)))).forceAllSolutions();
			// Tipo1 must be defined before this call, because ExecuteSexecutingRule reads it.
			ExecuteSexecutingRule(env, globals).forceAllSolutions();
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.MyType));
		}
		/// <summary>
		/// Defines Tipo2 as totype* of RightSide against Sco. It then passes Joint and Tipo1 to
		/// MUtils.the_sexecuting and applies the returned function to Tipo2 as its only argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteSexecutingRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Tipo2), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.TotypeStar)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.RightSide))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Sco))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals)))).forceAllSolutions();
			return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Joint), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Tipo1))).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)KnownSymbols.Tipo2))).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null), (globals));
		}
		/// <summary>
		/// Selects case 1 or case 0 in apply, and is set once by the constructor.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Follows the same pattern as VariableRules: the environment goes to the ClosureAtom base,
		/// and cid decides which rule apply runs.
		/// </summary>
		public TypedExpressionRules(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Id 1 pairs MatchLiteralArgument with RunListRule, and id 0 pairs MatchTypedArgument with
		/// ExecuteTypedRule. Each match yields either a frame, which is adjoined to env for the
		/// rule, or theEmptyStream. An id other than 0 or 1 returns null without reaching the
		/// fallback.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindings = null;
			switch (closureid)
			{
				case 1:
				{
					bindings = MatchLiteralArgument(args, env, globals);
					if ((bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result = RunListRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)bindings).getHead())), globals);
					break;
				}
				case 0:
				{
					bindings = MatchTypedArgument(args, env, globals);
					if ((bindings != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						result = ExecuteTypedRule(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)bindings).getHead())), globals);
					break;
				}
			}
			// Same fallback as VariableRules.apply: theEmptyStream when exp is the CallXOperator
			// object, the symbol itself for any other SymbolAtom exp, and
			// OutOfTheLanguageException otherwise.
			if ((bindings == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
				if (((object)exp == (object)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.CallXOperator)))
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (((exp) is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))
					result = exp;
				else 
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	}
}
