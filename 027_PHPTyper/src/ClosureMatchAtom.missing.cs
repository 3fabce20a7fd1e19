// Helper methods that the pieces of PHPTyper.ClosureMatchAtom call and that no piece holds (the
// piece that defined them is not in the sources). Placeholders: each answers no solution
// (KStream.theEmptyStream).
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper
{
	public partial class ClosureMatchAtom
	{
		public Flowable ResolveForm(Sexp exp, Frame cframe, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable ReduceToConstant(Sexp arg, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable ReduceCondition(Sexp arg, Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable InferTypes(Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable DefineConstants(Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable HasSolution(Environment env, Globals globals) { return KStream.theEmptyStream; }
		public Flowable IsProvable(Environment env, Globals globals) { return KStream.theEmptyStream; }
	}
}
