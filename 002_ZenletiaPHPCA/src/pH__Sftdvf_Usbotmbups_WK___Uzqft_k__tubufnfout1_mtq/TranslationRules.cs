/*
 * Registers a translation rule set into a Kablok environment. initialize runs a fixed sequence of
 * steps, and each step is one of three kinds: a static Install or Define-style call keyed by a
 * Symbols name, a rule object built from env and globals, or a defineVariable binding of a
 * numbered closure. forceAllSolutions is called on each step's result at once, before the next
 * step runs, so the listing order is the order of registration. The same env and globals go to
 * every step, so all rules end up in one shared environment. CreateEmptyFlow supplies the first
 * step.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.io;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
	[Serializable]
	public class TranslationRules : FileBase
	{
		/// <summary>
		/// Takes the environment to fill and the shared globals and returns 1 after the last step.
		/// An exception from any step propagates out and leaves the remaining steps unrun, so the
		/// environment would hold only the earlier registrations.
		/// </summary>
		public int initialize( Environment env, Globals globals )
		{
			CreateEmptyFlow( env, globals ).forceAllSolutions();
			BreakRule.Install( Symbols.BreakName, env, globals ).forceAllSolutions();
			ContinueRule.Install( Symbols.ContinueName, env, globals ).forceAllSolutions();
			SwitchRule.Define( Symbols.SwitchName, env, globals ).forceAllSolutions();
			ReturnRule.Define( Symbols.ReturnName, env, globals ).forceAllSolutions();
			IfRule.Define( Symbols.IfName, env, globals ).forceAllSolutions();
			WhileRule.Define( Symbols.WhileName, env, globals ).forceAllSolutions();
			CollectTypeConstructor.DefineCollectConstructor( Symbols.CollectName, env, globals ).forceAllSolutions();
			SegmentTypeConstructor.DefineConstructor( Symbols.SegmentName, env, globals ).forceAllSolutions();
			SingleTypeConstructor.DefineSingleType( Symbols.SingleTypeName, env, globals ).forceAllSolutions();
			ListTypeConstructor.DefineListType( Symbols.ListTypeName, env, globals ).forceAllSolutions();
			SequenceTypeConstructor.DefineSequenceType( Symbols.SequenceTypeName, env, globals ).forceAllSolutions();
			// From here on, rule objects are created with new and forced themselves, instead of
			// being forced through the value a static method returns.
			new TypedExpressionPattern( env, globals ).forceAllSolutions();
			new SegmentMatcher( env, globals ).forceAllSolutions();
			new LabelRule( env, globals ).forceAllSolutions();
			new InterleavedForm( env, globals ).forceAllSolutions();
			new InterleavedSpecialForm( env, globals ).forceAllSolutions();
			new RepeatMatcher( env, globals ).forceAllSolutions();
			new NewObjectRule( env, globals ).forceAllSolutions();
			new CastRule( env, globals ).forceAllSolutions();
			new StreamRuleMatcher( env, globals ).forceAllSolutions();
			new ListPattern( env, globals ).forceAllSolutions();
			new ParenthesizedRule( env, globals ).forceAllSolutions();
			// TryClosure is bound here with index 0 and later with 2 and 3 under other names; the
			// integer tells instances of the same closure class apart.
			env.defineVariable( Symbols.TryName, new TryClosure( 0, env, globals ) ).forceAllSolutions();
			UnaryRule.Define( Symbols.UnaryName, env, globals ).forceAllSolutions();
			new BinaryRule( env, globals ).forceAllSolutions();
			ComparisonRule.Install( Symbols.ComparisonName, env, globals ).forceAllSolutions();
			// LogicalRule and BitwiseRule both install under OperatorName, and ShiftRule and
			// FunctionConstructor both install under ExpressionName. How two rules share one name
			// is decided by the called code, so keep these lines in their present order.
			LogicalRule.Install( Symbols.OperatorName, env, globals ).forceAllSolutions();
			BitwiseRule.Install( Symbols.OperatorName, env, globals ).forceAllSolutions();
			ShiftRule.Install( Symbols.ExpressionName, env, globals ).forceAllSolutions();
			FunctionConstructor.Install( Symbols.ExpressionName, env, globals ).forceAllSolutions();
			SegmentConstructor.Install( Symbols.StreamName, env, globals ).forceAllSolutions();
			env.defineVariable( Symbols.HelperName, new TryClosure( 2, env, globals ) ).forceAllSolutions();
			new StringConcatRule( env, globals ).forceAllSolutions();
			new IncrementRule( env, globals ).forceAllSolutions();
			new CommentRule( env, globals ).forceAllSolutions();
			// GoalName is bound three times in a row, and RuleName, FunctionName and QueryName are
			// reused in the same way below. Which binding a later lookup sees depends on how
			// defineVariable treats a repeated name, so moving these lines can change the result.
			env.defineVariable( Symbols.GoalName, new TryClosure( 3, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.GoalName, new GoalClosure( 0, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.GoalName, new GoalClosure( 1, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.RuleName, new GoalClosure( 2, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.RuleName, new GoalClosure( 3, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.RuleName, new RuleClosure2( 0, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.FunctionName, new RuleClosure2( 1, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.FunctionName, new RuleClosure2( 2, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.FunctionName, new RuleClosure2( 3, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.FunctionName, new FunctionRule( 0, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.FunctionName, new FunctionRule( 1, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.MethodName, new FunctionRule( 2, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.QueryName, new FunctionRule( 3, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.QueryName, new QueryClosure( 0, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.QueryName, new QueryClosure( 1, env, globals ) ).forceAllSolutions();
			env.defineVariable( Symbols.ResultName, new QueryClosure( 2, env, globals ) ).forceAllSolutions();
			return 1;
		}
		/// <summary>
		/// Calls forceAllSolutions on Compound.nil thirty-eight times in sequence and then returns
		/// Compound.nil. initialize forces it once more as its first step.
		/// </summary>
		public Flowable CreateEmptyFlow( Environment env, Globals globals )
		{
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			Compound.nil.forceAllSolutions();
			return Compound.nil;
		}
		/// <summary>
		/// The constructor sets nothing up. Definitions reach the environment only when initialize
		/// runs with it.
		/// </summary>
		public TranslationRules()
		{
		}
	}
}
