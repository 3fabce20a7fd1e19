/*
 * Defines a two-operand expression type along with the closures that act as its methods.
 * TypeDefinition.match accepts exactly two operands and binds them as LeftSide and RightSide.
 * execbody then fills the environment it is given with fields and methods in a fixed order,
 * forcing each definition's stream so it takes effect at once. Each ProcedureClosure4 picks its
 * body in apply by closureid: 0 computes and stores the type, 1 stores its one argument in TSelf,
 * 2 returns TSelf, and 3 builds the expression's text.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.actions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.other;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
	/// <summary>
	/// One class serves as four methods; the id given at construction selects which body apply
	/// runs, and every body runs in a frame adjoined to the captured environment.
	/// </summary>
	[Serializable]
	public class ProcedureClosure4 : ClosureAtom {
		/// <summary>
		/// Branch bodies for the conditional built in FlatMapPairs: 741 reads the stored type,
		/// while 742 computes it by calling CalcType with no arguments and stores the result in
		/// TypeKeyword.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch (label) {
				case 741: result = env.lookupVariable(KnownSymbols.TypeKeyword);
				break;
				case 742: result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
				break;
			}
			return result;
		}
		private int closureid = 0;
		public ProcedureClosure4(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}
		/// <summary>
		/// Ids 0, 2 and 3 accept only an empty argument list, and id 1 accepts exactly one
		/// argument; any other list leaves match as the empty stream.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable match = null;
			switch (this.closureid) {
				case 3: if (args == Compound.nil) { match = PairFrame.nil; result = this.EvaluateMapping(env.adjoin((Frame)match.getHead()), globals);}
				else match = KStream.theEmptyStream;
				break;
				case 2: if (args == Compound.nil) { match = PairFrame.nil; result = this.LookupMarker(env.adjoin((Frame)match.getHead()), globals);}
				else match = KStream.theEmptyStream;
				break;
				case 1: match = this.MatchSingleArgument(args, env, globals); if (match != KStream.theEmptyStream) result = this.BindSingleArgument(env.adjoin((Frame)match.getHead()), globals);
				break;
				case 0: if (args == Compound.nil) { match = PairFrame.nil; result = this.FlatMapPairs(env.adjoin((Frame)match.getHead()), globals);}
				else match = KStream.theEmptyStream;
				break;
			}
			// On a failed match, a CallXOperator call yields no solutions and a symbol is returned
			// unchanged; any other call form is rejected.
			if (match == KStream.theEmptyStream)
				if (exp == KnownSymbols.CallXOperator) result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
}
		/// <summary>
		/// Passes StringAppend a four-element list: the left operand's text, the BitwiseOrOp token,
		/// the right operand's text and SpaceText.
		/// </summary>
		public Flowable EvaluateMapping(Environment env, Globals globals) {
			return env.lookupVariable(KnownSymbols.StringAppend).apply(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.BitwiseOrOp).crossCons(env.lookupVariable(KnownSymbols.TostringStar).apply(env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons(((Sexp)OperatorTokens.SpaceText).crossCons(Compound.nil)))), null, globals);
		}
		public Flowable LookupMarker(Environment env, Globals globals) {
			return env.lookupVariable(KnownSymbols.TSelf);
		}
		/// <summary>
		/// Binds the sole argument as Me; an empty list or a list of two or more items yields the
		/// empty stream.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{ frame = frame.addBinding(new Binding(KnownSymbols.Me, (Flowable)exp.car)); return frame;}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BindSingleArgument(Environment env, Globals globals) {
			return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
		}
		/// <summary>
		/// Tests TypeKeyword with NullQuestion and feeds the result into an ifinternalfunction
		/// whose labels 742 and 741 are dispatched back to ifmethod.
		/// </summary>
		public Flowable FlatMapPairs(Environment env, Globals globals) {
			return env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(742, 741, (Ifable)this, env, globals));
		}
	}
	[Serializable]
	public class TypeDefinition : TypeConstructor {
		/// <summary>
		/// Binds the functor to a new TypeDefinition in env; the constructor also binds
		/// VjExpression there.
		/// </summary>
		public static Flowable DefineType(SymbolAtom functor, Environment env, Globals globals) {
			return env.defineVariable(functor, new TypeDefinition(env, globals));
		}
		public TypeDefinition(Environment e, Globals g) : base(KnownSymbols.DollarEqualBitOr) {
			this.env = e; this.globals = g;
		    this.type = KnownSymbols.VjExpression;
		    e.defineVariable(KnownSymbols.VjExpression, this);
		}
		/// <summary>
		/// Uses Length, so a list of exactly two items binds car to LeftSide and the second item to
		/// RightSide; any other length gives the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {
			Frame frame = PairFrame.nil;
			if (exp.Length() == 2) {
				frame = frame.addBinding(new Binding(KnownSymbols.LeftSide, (Flowable)exp.car)); exp = exp.cdr;
			frame = frame.addBinding(new Binding(KnownSymbols.RightSide, (Flowable)exp.car)); exp = exp.cdr; return frame;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Order matters: InstallLookupMethods must run before InstallAddMethods, because the
		/// latter calls Myself. CalcType is defined last, but it is looked up only when GetExpType
		/// runs.
		/// </summary>
		public override void execbody(Environment env, Globals globals) {
InstallInitialMethod(env, globals).forceAllSolutions();
			this.InstallLookupMethods(env, globals).forceAllSolutions();
			this.InstallAddMethods(env, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.CalcType, new IfFormClosure(2, env, globals));
			env.defineVariable(KnownSymbols.Trans, new IfFormClosure(3, env, globals));
		}
		public Flowable InstallAddMethods(Environment env, Globals globals) {
// Calls Myself with Self, which sets TSelf to Self before the remaining methods are defined.
env.lookupVariable(KnownSymbols.Myself).apply(env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
			env.defineVariable(KnownSymbols.TostringName, new ProcedureClosure4(3, env, globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.UpdateOper, new IfFormClosure(0, env, globals)).forceAllSolutions();
			return env.defineVariable(KnownSymbols.ToType, new IfFormClosure(1, env, globals));
		}
		/// <summary>
		/// TSelf and MyType start as nil; Myself writes TSelf and Clone reads it back.
		/// </summary>
		public Flowable InstallLookupMethods(Environment env, Globals globals) {
env.defineVariable(KnownSymbols.TSelf, Compound.nil).forceAllSolutions();
			env.defineVariable(KnownSymbols.Myself, new ProcedureClosure4(1, env, globals)).forceAllSolutions();
			env.defineVariable(KnownSymbols.MyType, Compound.nil).forceAllSolutions();
			return env.defineVariable(KnownSymbols.Clone, new ProcedureClosure4(2, env, globals));
		}
		/// <summary>
		/// TypeKeyword starts as nil; GetExpType fills it in on its first call.
		/// </summary>
		public Flowable InstallInitialMethod(Environment env, Globals globals) {
env.defineVariable(KnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
			return env.defineVariable(KnownSymbols.GetExpType, new ProcedureClosure4(0, env, globals));
		}
	}
}
