/*
 * Defines a two-operand expression type and the closures that act as its members.
 * IncrementOperators.match splits an expression into left and right operands, and execbody fills
 * the type's environment with member variables and closures. IncrementClosure is a single class
 * whose closureid picks which member body apply runs: type lookup, self binding, clone or string
 * conversion. Type and TSelf start as nil and are set later by closures that share the environment
 * where they were defined.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.processors;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.types;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
	[Serializable]
	public class IncrementClosure : ClosureAtom {
		/// <summary>
		/// Branch bodies for GetExpTypeBody: 903 returns the current Type value, and 904 calls
		/// CalcType with no arguments and stores the result in Type.
		/// </summary>
		public override Flowable ifmethod(int label,
							 Environment env,
							 Globals globals)  {
			Flowable tmp__ = null;
			switch (label)  {
				case 903:tmp__ = env.lookupVariable(SymbolCatalog.TypeSymbol);  break;
				case 904:tmp__ =  env.setVariable(SymbolCatalog.TypeSymbol, (env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, null, globals)));  break;
			}
			return tmp__;
		}
		/// <summary>
		/// Calls StringAppend on a four-element list: ToString* of LeftSide, the concat separator,
		/// ToString* of RightSide, then the space separator, in that order.
		/// </summary>
		public  Flowable ToStringBody (Environment env, Globals globals)  {
			return  env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(
			 env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(
			 env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil), null, globals).crossCons(
			 ((Sexp)PhpLiterals.ConcatSeparator).crossCons(
			 env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(
			 env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(Compound.nil), null, globals).crossCons(
			 ((Sexp)PhpLiterals.SpaceSeparator).crossCons(Compound.nil)))), null, globals);
		}
		public  Flowable CloneBody (Environment env, Globals globals)  {
			return  env.lookupVariable(SymbolCatalog.TSelfSymbol);
		}
		/// <summary>
		/// Accepts exactly one argument (non-nil list whose cdr is nil) and binds it to Me; any
		/// other argument count yields the empty stream, which apply treats as a match failure.
		/// </summary>
		public  Flowable MatchMySelf (Compound exp, Environment env, Globals globals)  {
			Frame bindings = PairFrame.nil;
			if (exp != Compound.nil && ((Sexp)exp.cdr) == Compound.nil) {
				bindings = bindings.addBinding(new Binding(SymbolCatalog.MeSymbol, (Flowable)exp.car));
				return bindings;
			}
			else
				return KStream.theEmptyStream;
		}
		/// <summary>
		/// Stores the value bound to Me into TSelf, so CloneBody later returns it.
		/// </summary>
		public  Flowable MySelfBody (Environment env, Globals globals)  {
			return  env.setVariable(SymbolCatalog.TSelfSymbol, (env.lookupVariable(SymbolCatalog.MeSymbol)));
		}
		/// <summary>
		/// Applies NullPredicate to the current Type value and flatmaps the result into an
		/// ifinternalfunction carrying labels 904 and 903, so the test decides which ifmethod
		/// branch runs.
		/// </summary>
		public  Flowable GetExpTypeBody (Environment env, Globals globals)  {
			return  env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(
			 env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil), null, globals).flatmap((InternalFunction)(
			new ifinternalfunction(904,903,(Ifable)this,env,globals)
			)) ;
		}
		private int closureid = 0;
		/// <summary>
		/// cid selects the member body in apply: 0 type lookup, 1 self binding, 2 clone, 3 string
		/// conversion.
		/// </summary>
		public IncrementClosure( int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
		public override Flowable apply (Compound args, Flowable exp, Globals globals)  {
			Flowable tmp__ = null;
			Flowable f = null;
			switch (closureid)  {
				// Closures 0, 2 and 3 take no arguments; any argument makes f the empty stream so
				// the fallback below runs.
				case 3:  if (args == Compound.nil) {
										Frame pairframe = PairFrame.nil;
										f = (Flowable)pairframe;
										tmp__ = ToStringBody(env.adjoin(((Frame)(pairframe.getHead()))), globals);
				} else
					f = KStream.theEmptyStream; break;
				case 2:  if (args == Compound.nil) {
										Frame pairframe = PairFrame.nil;
										f = (Flowable)pairframe;
										tmp__ = CloneBody(env.adjoin(((Frame)(pairframe.getHead()))), globals);
				} else
					f = KStream.theEmptyStream; break;
				case 1: f =  MatchMySelf ((Compound)args, env, globals);
						if (f != KStream.theEmptyStream)
							tmp__ = MySelfBody (env.adjoin(((Frame)(((PairFrame)f).getHead()))), globals);
						 break;
				case 0:  if (args == Compound.nil) {
										Frame pairframe = PairFrame.nil;
										f = (Flowable)pairframe;
										tmp__ = GetExpTypeBody(env.adjoin(((Frame)(pairframe.getHead()))), globals);
				} else
					f = KStream.theEmptyStream; break;
			}
			// On a failed argument match, a CallXOperator request gets the empty stream, any other
			// symbol comes back unchanged, and a non-symbol raises OutOfTheLanguageException.
			if (f == KStream.theEmptyStream)
				if (exp == SymbolCatalog.CallXOperatorSymbol)
					tmp__ = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					tmp__ = exp;
				else throw new OutOfTheLanguageException(exp);
			return tmp__;
		}
	}
	[Serializable]
	public class IncrementOperators : TypeConstructor {
		public static Flowable Define (SymbolAtom functor, Environment env, Globals globals)  {
			return  env.defineVariable(functor, ((Flowable)new IncrementOperators( env, globals)));
		}
		/// <summary>
		/// Order matters: DefineOperatorMembers applies MySelf, which DefineSelfMembers defines,
		/// and it also needs Self to be bound. forceAllSolutions evaluates each result in full
		/// before the next step.
		/// </summary>
		public override void execbody(Environment env, Globals globals)  {
			DefineTypeMembers(env, globals).forceAllSolutions();
			DefineSelfMembers(env, globals).forceAllSolutions();
			DefineOperatorMembers(env, globals).forceAllSolutions();
			env.defineVariable(SymbolCatalog.CalcTypeSymbol, ((Flowable)new RuleClosure(2, env, globals)));
			env.defineVariable(SymbolCatalog.TransSymbol, ((Flowable)new RuleClosure(3, env, globals)));
		}
		public  Flowable DefineOperatorMembers (Environment env, Globals globals)  {
			// Calls MySelf with the value of Self, which sets TSelf before the operator closures
			// are defined.
			env.lookupVariable(SymbolCatalog.MySelfSymbol).apply(
			 env.lookupVariable(SymbolCatalog.SelfSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.ToStringSymbol, ((Flowable)new IncrementClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.UpdateOperSymbol, ((Flowable)new RuleClosure(0, env, globals)))).forceAllSolutions();
			return  env.defineVariable(SymbolCatalog.ToTypeSymbol, ((Flowable)new RuleClosure(1, env, globals)));
		}
		public  Flowable DefineSelfMembers (Environment env, Globals globals)  {
			((Sexp)env.defineVariable(SymbolCatalog.TSelfSymbol, Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.MySelfSymbol, ((Flowable)new IncrementClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolCatalog.MyTypeSymbol, Compound.nil)).forceAllSolutions();
			return  env.defineVariable(SymbolCatalog.CloneSymbol, ((Flowable)new IncrementClosure(2, env, globals)));
		}
		/// <summary>
		/// Type starts as nil. GetExpType later tests it with NullPredicate to decide whether
		/// CalcType must fill it in.
		/// </summary>
		public  Flowable DefineTypeMembers (Environment env, Globals globals)  {
			((Sexp)env.defineVariable(SymbolCatalog.TypeSymbol, Compound.nil)).forceAllSolutions();
			return  env.defineVariable(SymbolCatalog.GetExpTypeSymbol, ((Flowable)new IncrementClosure(0, env, globals)));
		}
		/// <summary>
		/// Matches only two-element expressions. For example, (a b) binds LeftSide to a and
		/// RightSide to b, while any other length gives the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals ) {
			Frame boundFrame = PairFrame.nil;
			switch (exp.Length()) {
				case 2:boundFrame = boundFrame.addBinding(new Binding(SymbolCatalog.LeftSideSymbol ,(Flowable) exp.car));
						exp = exp.cdr;
						boundFrame = boundFrame.addBinding(new Binding(SymbolCatalog.RightSideSymbol ,(Flowable) exp.car));
						exp = exp.cdr;
				return boundFrame;
				default:return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Also binds VjExpressionSymbol in the given environment to this instance, which is the
		/// same symbol it records as its type.
		/// </summary>
		public IncrementOperators(Environment e, Globals g):base(SymbolCatalog.StrConcatAssignSymbol) {
			env = e;
			globals = g;
			type = SymbolCatalog.VjExpressionSymbol;
			e.defineVariable(SymbolCatalog.VjExpressionSymbol, (Flowable)this);
		}
	}
}
