// Closure classes that this module's code builds as new X(id, env, globals) and that are not in the
// sources. Their clauses cannot be recovered from the callers, so each answers as a generated
// closure does when none of its clauses matches: a symbol exp is returned, anything else is
// out of the language. Placeholders: replace with the real clauses when they are known.
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures
{
	[System.Serializable]
	public class SchemeRuleClosure : ClosureAtom
	{
		private int closureid = 0;
		public SchemeRuleClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
}
