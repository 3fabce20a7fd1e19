/*
 * Implements a callable rule with two entry points, chosen by the id passed to the constructor. Id
 * 0 accepts no arguments and returns GetType applied to InitialValue. Id 1 accepts exactly one
 * argument and runs RunBody, which first converts ConstantId and InitialValue with
 * CharValueToString and derives UConstantId with SecureUpcase. RunBody then sends
 * IsConstantDefined to St and lets ifmethod run one of two labelled branches on the answer,
 * appends a field-declaration segment to ScriptSegment, and returns PercentAssign applied to the
 * constant and its value. All of this state lives in the environment, so the steps depend on
 * running in the order written.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
	[System.SerializableAttribute()]
	public class RuleClosure4 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Branch targets for the ifinternalfunction built in RunBody, which calls back here with
		/// label 1108 or 1107; any other label leaves the result null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable retFlowable = null;
			switch (label)
			{
				// Sends SetConstantAsDefined to St with two arguments: UConstantId and GetType of
				// InitialValue. UConstantId must already be defined by RunBody before this branch
				// runs.
				case 1107:  retFlowable = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.SetConstantAsDefined), env.lookupVariable(SymbolConstants.StSymbol)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.UConstantId)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.GetType)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.InitialValue)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
					break;

				// Appends to ScriptSegment a Segment that wraps PrintWarning applied to
				// ConstantConflictLog and UConstantId. Because ScriptSegment is reassigned rather
				// than replaced, this segment comes before the field declaration that RunBody
				// appends next.
				case 1108:  retFlowable = env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ScriptSegment), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.AppendSegment)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ScriptSegment)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.Segment)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PrintWarning)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ConstantConflictLog)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.UConstantId)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals));
					break;

				default: break;
			}
			return retFlowable;
		}
		/// <summary>
		/// Accepts exactly one element, meaning exp is not nil and its cdr is nil. For example, (x)
		/// yields the empty frame, while () or (x y) yield the empty stream. The argument's value
		/// is never bound into the frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame frame = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The frame returned here carries no bindings; it only signals to apply that the match
			// succeeded.
			if ((((object)(exp ))!=((object)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((object)(exp.cdr ))==((object)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))  return frame;
			// The empty stream is the no-match signal, which apply compares by reference.
			return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Each step ends in forceAllSolutions, so its environment writes happen before the next
		/// step reads them.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Overwrites the existing ConstantId binding with its CharValueToString form. The
			// IsConstantDefined test and the UConstantId derivation below both read the converted
			// value.
			env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ConstantId), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.CharValueToString)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ConstantId)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();
			// Converts InitialValue the same way, before GetType and Arrow read it in the branches
			// and in the return expression.
			env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.InitialValue), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.CharValueToString)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.InitialValue)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)).forceAllSolutions();
			((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.UConstantId), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.SecureUpcase)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ConstantId)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals)))).forceAllSolutions();
			// UConstantId, defined just above in the new frame from the converted ConstantId,
			// feeds both branches. This line sends IsConstantDefined to St with ConstantId, not
			// UConstantId. The answer is flat-mapped into ifinternalfunction, which dispatches to
			// ifmethod with label 1108 or 1107.
			Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.IsConstantDefined), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.StSymbol))).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ConstantId)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).flatmap(new global::Zenletia.Kablok.Runtime.utils.ifinternalfunction(1108,1107,this, env, globals)).forceAllSolutions();
			// Builds PercentFieldsDecl from four parts: PercentPublic(), PercentStatic(),
			// Arrow(GetType(InitialValue)) and PercentFieldDecl(UConstantId). It wraps the result
			// in Segment and appends it to ScriptSegment through AppendSegment. Each apply takes
			// its arguments as a list made with crossCons and ended by Compound.nil.
			env.setVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ScriptSegment), env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.AppendSegment)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.ScriptSegment)).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.Segment)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PercentFieldsDecl)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PercentPublic)).apply(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PercentStatic)).apply(((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.Arrow)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.GetType)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.InitialValue)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PercentFieldDecl)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.UConstantId)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals)).forceAllSolutions();
			// Unlike the field declaration above, Arrow here wraps InitialValue itself rather than
			// its type. This result is the only value RunBody returns.
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PercentAssign)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.PercentId)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.UConstantId)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.Arrow)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.InitialValue)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals);
		}
		/// <summary>
		/// Body for id 0. It has no side effects, so its result depends only on the current
		/// InitialValue binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable RunInitial(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.GetType)).apply(env.lookupVariable(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)SymbolConstants.InitialValue)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals);
		}
		/// <summary>
		/// Set once by the constructor. A value of 0 or 1 selects RunInitial or RunBody in apply;
		/// any other value makes apply return null.
		/// </summary>
		private int closureid = 0;
		public RuleClosure4(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Binding and dispatch share one rule. A non-empty bindingFlowable means the arguments
		/// matched and a body ran. The empty stream means no match, and the exp fallback at the end
		/// decides the result.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable retFlowable = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable bindingFlowable = null;
			switch (closureid)
			{
				case 1:
					// Only an exact one-element argument list reaches RunBody. The matched frame
					// is adjoined to the environment, so the definition of UConstantId lands in
					// that new frame.
					bindingFlowable = MatchSingleArgument(args, env, globals);
					if (((object)(bindingFlowable))!=((object)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))  retFlowable = RunBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(bindingFlowable.getHead()))), globals);
					break;

				case 0:
					// Id 0 matches only an empty argument list, and it builds its empty frame
					// inline instead of calling a matcher.
					if (((object)(args ))==((object)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))  {
						bindingFlowable = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						retFlowable =  RunInitial(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(bindingFlowable.getHead()))), globals);
					}
					else bindingFlowable = global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;

				default: break;
			}
			// Reached only on a failed match, such as (a b) for id 1 or (a) for id 0.
			if((((object)(bindingFlowable)) == ((object)(Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)))) {
				// The NullMarker sentinel turns a failed match into no solutions instead of an
				// error.
				if ((((object)(exp )) == ((object)(SymbolConstants.NullMarker))))  retFlowable = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else {
					// A symbol passed as exp is returned unchanged. Any other exp raises
					// OutOfTheLanguageException.
					if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom))  retFlowable = exp;
					else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}
			// Holds the body result on a match, or the fallback value otherwise.
			return retFlowable;
		}
	}
}
