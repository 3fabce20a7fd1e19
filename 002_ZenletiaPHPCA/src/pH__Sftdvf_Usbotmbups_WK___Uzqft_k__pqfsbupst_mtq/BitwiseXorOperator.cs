/*
 * Defines a binary XOR expression type and its per-instance rules. RelationConstructor3 matches a
 * two-element argument list, binding LeftSide and RightSide. Its execbody installs closures into
 * the environment in a fixed order. RuleClosure14 is a single class whose apply picks one of four
 * bodies by closureid: type lookup, self storage, self retrieval and string rendering. These
 * bodies communicate through the environment variables TypeKeyword, TSelf and Me.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
	using System;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.constantterms;
	using Zenletia.Kablok.Runtime.parser.operators;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.encodings.kablok;
	[System.Serializable]
	public class RuleClosure14 : ClosureAtom {
		/// <summary>
		/// Label 751 returns the stored TypeKeyword. Label 752 computes the type by calling
		/// CalcType with no arguments and stores the result in TypeKeyword. FlatmapCollect passes
		/// both labels to ifinternalfunction.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {Flowable retstream = null;switch(label) {
			case 751: retstream = env.lookupVariable(KnownSymbols.TypeKeyword); break;
			case 752: retstream = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals)); break;
		};return retstream;}
		/// <summary>
		/// Renders the expression as StringAppend of four parts: the string form of LeftSide, the
		/// XOR operator token, the string form of RightSide, and a trailing space token.
		/// </summary>
		public Flowable ExpandClauses(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.BitwiseXorOp.crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(OperatorTokens.SpaceText.crossCons(Compound.nil)))), null, globals);
		public Flowable LookupPending(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.TSelf);
		/// <summary>
		/// Succeeds only for exactly one argument: for (x) it binds Me to x. Both () and (x y)
		/// return the empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil) {
				frame = frame.addBinding(new Binding(KnownSymbols.Me, exp.car));
				return frame;
			} return KStream.theEmptyStream;}
		public Flowable StoreSingleArgument(Environment env, Globals globals) => env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
		/// <summary>
		/// Asks NullQuestion whether TypeKeyword is still empty. It then branches through
		/// ifinternalfunction, so the type is either computed and cached or read back.
		/// </summary>
		public Flowable FlatmapCollect(Environment env, Globals globals) => env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(752, 751, this, env, globals));
		/// <summary>
		/// Selects the body apply runs: 0 type lookup, 1 store self, 2 return self, 3 render text.
		/// </summary>
		int closureid = 0;
		public RuleClosure14(int cid, Environment env, Globals globals) : base(env){
			closureid = cid;
			}
		/// <summary>
		/// Cases 0, 2 and 3 accept only an empty argument list, and case 1 accepts exactly one. A
		/// mismatch leaves localstream as the empty stream for the check below.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {Flowable retstream = null;Flowable localstream = null;switch(this.closureid) {
			case 3: 
				if(args == Compound.nil) {
					localstream = PairFrame.nil;
					retstream = ExpandClauses(env.adjoin((Frame)localstream.getHead()), globals);
				}
				else localstream = KStream.theEmptyStream;
				break;
			case 2: 
				if(args == Compound.nil) {
					localstream = PairFrame.nil;
					retstream = LookupPending(env.adjoin((Frame)localstream.getHead()), globals);
				}
				else localstream = KStream.theEmptyStream;
				break;
			case 1: 
				localstream = BindSingleArgument(args, env, globals);
				if (localstream != KStream.theEmptyStream) retstream = StoreSingleArgument(env.adjoin((Frame)localstream.getHead()), globals);
				break;
			case 0: 
				if(args == Compound.nil) {
					localstream = PairFrame.nil;
					retstream = FlatmapCollect(env.adjoin((Frame)localstream.getHead()), globals);
				}
				else localstream = KStream.theEmptyStream;
				break;
		}
		// On a failed argument match, CallXOperator yields an empty result, any other symbol is
		// returned unchanged, and anything else throws.
		if (localstream == KStream.theEmptyStream) {
			if (exp == KnownSymbols.CallXOperator) retstream = KStream.theEmptyStream;
			else if (exp is SymbolAtom) retstream = exp; 
			else throw new OutOfTheLanguageException(exp);
		}
		return retstream;
		}
	}
	[System.Serializable]
	public class RelationConstructor3 : TypeConstructor {
		/// <summary>
		/// Binds the given functor in env to a fresh constructor instance.
		/// </summary>
		public static Flowable DefineConstructor(SymbolAtom functor, Environment env, Globals globals) => env.defineVariable(functor, new RelationConstructor3(env, globals));
		/// <summary>
		/// Order matters, because InstallSecondaryRules calls Myself, which InstallPrimaryRules
		/// defines. Each forceAllSolutions runs its stream fully before the next step.
		/// </summary>
		public override void execbody(Environment env, Globals globals) {
			InstallCoreRules(env, globals).forceAllSolutions();
			InstallPrimaryRules(env, globals).forceAllSolutions();
			InstallSecondaryRules(env, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.CalcType, new ConditionalRuleClosure(2, env, globals));
			env.defineVariable(KnownSymbols.Trans, new ConditionalRuleClosure(3, env, globals));
		}
		public Flowable InstallSecondaryRules(Environment env, Globals globals) {
			// Invokes Myself with Self, so closure case 1 stores the current value of Self into
			// TSelf.
			env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.TostringName, new RuleClosure14(3, env, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.UpdateOper, new ConditionalRuleClosure(0, env, globals))).forceAllSolutions();
			return env.defineVariable(KnownSymbols.ToType, new ConditionalRuleClosure(1, env, globals));
		}
		public Flowable InstallPrimaryRules(Environment env, Globals globals) {
			((Sexp)env.defineVariable(KnownSymbols.TSelf, Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.Myself, new RuleClosure14(1, env, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(KnownSymbols.MyType, Compound.nil)).forceAllSolutions();
			return env.defineVariable(KnownSymbols.Clone, new RuleClosure14(2, env, globals));
		}
		public Flowable InstallCoreRules(Environment env, Globals globals) {
			((Sexp)env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil)).forceAllSolutions();
			return env.defineVariable(KnownSymbols.GetExpType, new RuleClosure14(0, env, globals));
		}
		/// <summary>
		/// Requires exactly two elements. For (a b), LeftSide is bound to a and RightSide to b. Any
		/// other length returns the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {Frame frame = PairFrame.nil;
			if (exp.Length() == 2) {
				frame = frame.addBinding(new Binding(KnownSymbols.LeftSide, exp.car));
				exp = exp.cdr;
				frame = frame.addBinding(new Binding(KnownSymbols.RightSide, exp.car));
				exp = exp.cdr;
				return frame;
			} return KStream.theEmptyStream;}
		/// <summary>
		/// Registers under the DollarBitXor functor and also defines this instance as VjExpression
		/// in the given environment, which it uses as its type.
		/// </summary>
		public RelationConstructor3(Environment e, Globals g) : base(KnownSymbols.DollarBitXor){env = e; globals = g; type = KnownSymbols.VjExpression; e.defineVariable(KnownSymbols.VjExpression, this);}
	}
}
