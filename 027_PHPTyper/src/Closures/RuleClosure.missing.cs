// Helper methods that the pieces of PHPTyper.Closures.RuleClosure call and that no piece holds
// (the piece that defined them is not in the sources). Placeholders: each answers as a clause that
// does not match (KStream.theEmptyStream), so the dispatch goes on to its next clause.
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures
{
	public partial class RuleClosure
	{
		public Flowable EvaluateCondition(Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable EvaluateConditionEntry(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable MatchConditionElements(Compound exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable MatchConditionRepeat(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable MatchConditionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable MatchConditionSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable MatchConditionStart(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable MatchConditionStreams(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable EvaluateConditionBranch(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable z110615(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable z110627(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable m10628(Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable m10648(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable z110649(Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable z110685(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable m10688(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable z110689(Compound exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
	}
}
