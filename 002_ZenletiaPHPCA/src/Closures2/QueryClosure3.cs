/*
 * Implements a closure whose constructor-supplied id picks one of four clauses: a single EPair
 * argument, an EPair plus one flag, any arguments, or no arguments. Each clause first matches the
 * argument list into binding frames through its MatchArgs and Bind helpers. It then runs a body on
 * the closure's environment extended with a matched frame. When exp is RuleSymbols.CallXOperator,
 * every frame is processed through flatmap, which calls back into call with a numeric label.
 * Otherwise only the first frame is used. When nothing matches, the result is decided by exp
 * alone.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.Closures2
{
	[System.Serializable]
	public class QueryClosure3 : ClosureAtom
	{

		/// <summary>
		/// Selects the clause apply runs; a value other than 0 to 3 matches no case, leaves result3
		/// null, and apply returns null.
		/// </summary>
		private int closureid = 0;

		public QueryClosure3(int cid,Environment env,Globals globals) : base(env) {
			closureid=cid;
		}


		/// <summary>
		/// result3 holds the match frames; theEmptyStream means the clause failed and triggers the
		/// fallback below.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp,Globals globals) {
			Flowable result = null, result3 = null;
			var env = this.env;
			switch (closureid)
			{
				case 3:
				result3=MatchArgs3(args,env,globals);
				if (result3 != KStream.theEmptyStream)
				{
					// For a plain call only the first frame is used; under CallXOperator, each
					// frame is sent to call with label 3, which adjoins it and runs the same body.
					if (exp!=RuleSymbols.CallXOperator)
						result = LogSupportWithZero(env.adjoin(((Frame)result3.getHead())), globals);
					else
						result = result3.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
				}
				break;
				case 2:
				result3=MatchArgs2(args,env,globals);
				if (result3 != KStream.theEmptyStream)
				{
					if (exp!=RuleSymbols.CallXOperator)
						result = LogSupportWithFlag(env.adjoin(((Frame)result3.getHead())), globals);
					else
						result = result3.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
				}
				break;
				case 1:
				result3=MatchArgs1(args,env,globals);
				if (result3 != KStream.theEmptyStream)
				{
					// The flatmap label here is 0, not 1, because call uses label 1 for binding
					// the flag in MatchArgs2.
					if (exp!=RuleSymbols.CallXOperator)
						result = WarnInvalidAddSupport(env.adjoin(((Frame)result3.getHead())), globals);
					else
						result = result3.flatmap(new GenericInternalFunction(this, 0, new object[] { globals }));
				}
				break;
				case 0:
				// This clause accepts only an empty argument list and runs its body on an empty
				// frame.
				if (args == Compound.nil)
				{
					result3=PairFrame.nil;
					result = InitRsSupport(env.adjoin(((Frame)result3.getHead())), globals);
				}
				else
				{
					result3= KStream.theEmptyStream;
				}
				break;
			}
			// On a failed match, CallXOperator yields an empty stream, a symbol exp is returned
			// unchanged, and any other exp throws.
			if (result3 == KStream.theEmptyStream)
			{
				if (exp==RuleSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return result;
		}


		/// <summary>
		/// Continuation for flatmap: labels 0, 2 and 3 adjoin the frame's head and run a clause
		/// body, while label 1 finishes the MatchArgs2 binding using the state captured there.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable result = null;
			switch (label)
			{
				case 0:
				// The extended environment is also stored in the static
				// InternalFunction.addjoinresult, so it is shared beyond this instance.
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = WarnInvalidAddSupport(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
				case 1:
				result = BindInOrOutFlag2((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
				break;
				case 2:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = LogSupportWithFlag(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
				case 3:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = LogSupportWithZero(InternalFunction.addjoinresult, (Globals)state[0]);
				break;
			}
			return result;
		}


		public Flowable MatchArgs3(Compound exp,Environment env,Globals globals){
			Frame cframe = PairFrame.nil;
			
			// Exactly one argument is required; none or two or more fail.
			if ((exp != Compound.nil)&&(exp.cdr == Compound.nil))
				return MatchEPair3(exp.car,cframe,env,globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable MatchEPair3(Sexp exp,Frame cframe,Environment env,Globals globals){
			
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair))!=null)
				return BindNumMessage3(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable BindNumMessage3(Compound exp,Frame cframe,Environment env,Globals globals){
			
			// For example, an EPair with the tail (7 "m") binds Num to 7 and Message to "m"; a
			// tail of any other length fails.
			if (exp.Length()==2)
			{
				cframe=cframe.addBinding(new Binding(RuleSymbols.Num,exp.car));
				exp=exp.cdr;
				cframe=cframe.addBinding(new Binding(RuleSymbols.Message,exp.car));
				exp=exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable LogSupportWithZero(Environment env,Globals globals){
			
			// Builds the list (RsSupport Num 0), applies LogAddSupport to it, and passes that
			// result as a one-element list to the AddLogInstruction target from StatementsControl.
			// All solutions are forced so the side effects run now.
			MUtils.the_sexecuting(RuleSymbols.AddLogInstruction,env.lookupVariable(RuleSymbols.StatementsControl))
			.apply(
				env.lookupVariable(RuleSymbols.LogAddSupport)
				.apply(
					env.lookupVariable(RuleSymbols.RsSupport)
					.crossCons(
						env.lookupVariable(RuleSymbols.Num)
						.crossCons(
							((Sexp)LispConstants.ZeroValue)
							.crossCons(
							Compound.nil))
					),
					null, globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
			// The clause's returned value is whatever TempBlock yields when called with no
			// arguments.
			return env.lookupVariable(RuleSymbols.TempBlock)
			.apply(((Compound)Compound.nil), null,globals);
		}

		public Flowable MatchArgs2(Compound exp,Environment env,Globals globals){
			Frame cframe = PairFrame.nil;
			
			if ((exp != Compound.nil))
			{
				Flowable result = MatchEPair2(exp.car,cframe,env,globals);
				// The EPair frame is extended by BindInOrOutFlag2 (label 1), with the remaining
				// arguments, env and globals passed as state.
				return result.flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, env, globals }));
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable BindInOrOutFlag2(Compound exp,Frame cframe,Environment env,Globals globals){
			
			// Exactly one argument must follow the EPair; it becomes InOrOutFlag.
			if ((exp != Compound.nil)&&(exp.cdr == Compound.nil))
			{
				cframe=cframe.addBinding(new Binding(RuleSymbols.InOrOutFlag,exp.car));
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable MatchEPair2(Sexp exp,Frame cframe,Environment env,Globals globals){
			
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.EPair))!=null)
				return BindNumMessage2(((Compound)exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}

		public Flowable BindNumMessage2(Compound exp,Frame cframe,Environment env,Globals globals){
			
			if (exp.Length()==2)
			{
				cframe=cframe.addBinding(new Binding(RuleSymbols.Num,exp.car));
				exp=exp.cdr;
				cframe=cframe.addBinding(new Binding(RuleSymbols.Message,exp.car));
				exp=exp.cdr;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable LogSupportWithFlag(Environment env,Globals globals){
			
			// Same as LogSupportWithZero, except that the bound InOrOutFlag replaces the constant
			// zero as the third list element.
			MUtils.the_sexecuting(RuleSymbols.AddLogInstruction,env.lookupVariable(RuleSymbols.StatementsControl))
			.apply(
				env.lookupVariable(RuleSymbols.LogAddSupport)
				.apply(
					env.lookupVariable(RuleSymbols.RsSupport)
					.crossCons(
						env.lookupVariable(RuleSymbols.Num)
						.crossCons(
							env.lookupVariable(RuleSymbols.InOrOutFlag)
							.crossCons(
							Compound.nil))
					),
					null, globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.TempBlock)
			.apply(((Compound)Compound.nil), null,globals);
		}

		public Flowable MatchArgs1(Compound exp,Environment env,Globals globals){
			Frame cframe = PairFrame.nil;
			
			// The whole list, including an empty one, is matched, so this step cannot fail.
			return BindAnything1(exp,exp,cframe,env,globals);
		}

		public Flowable BindAnything1(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals){
			
			// Anything is bound to a segment of the whole argument list, ending at nil.
			cframe=cframe.addBinding(new Binding(RuleSymbols.Anything,(new SegmentAtom(exp,((Compound)Compound.nil)))));
			return cframe;
		}

		public Flowable WarnInvalidAddSupport(Environment env,Globals globals){
			
			Flowable result = env.lookupVariable(RuleSymbols.WriteDebug);
			// The one-element warning argument list is built once and cached in a static field for
			// later calls.
			if (LispConstants.CachedCompound2==null)
				LispConstants.CachedCompound2=new Compound(LispConstants.InvalidAddSupportWarning, ((Compound)Compound.nil));
			result.apply(LispConstants.CachedCompound2,null,globals).forceAllSolutions();
			return env.lookupVariable(RuleSymbols.TempBlock)
			.apply(((Compound)Compound.nil), null,globals);
		}

		public Flowable InitRsSupport(Environment env,Globals globals){
			
			// GetProject is called with no arguments, and its result is passed to
			// CrsProjectInfoGetSupportMng. That result is stored in RsSupport, which the logging
			// bodies read, and the setVariable result is returned.
			return env.setVariable(RuleSymbols.RsSupport,env.lookupVariable(RuleSymbols.CrsProjectInfoGetSupportMng)
			.apply(
				env.lookupVariable(RuleSymbols.GetProject)
				.apply(
					((Compound)Compound.nil),
					null,globals).crossCons(Compound.nil),
					null,globals)
			);
		}
	}
}
