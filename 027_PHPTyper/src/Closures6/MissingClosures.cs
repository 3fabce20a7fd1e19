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

namespace PHPTyper.Closures6
{
	[System.Serializable]
	public class AccessorClosure : ClosureAtom
	{
		private int closureid = 0;
		public AccessorClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class ChoiceClosure : ClosureAtom
	{
		private int closureid = 0;
		public ChoiceClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class ProcedureClosure : ClosureAtom
	{
		private int closureid = 0;
		public ProcedureClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	// BuiltinsConstructor builds ResultClosure 0-3 in the slots where the other type constructors build
	// ListTypeClosure 0-3 (BasicTypesModule: m2722, z12731, z12737, m2742), and its JoinClosure sends
	// m2742 its label as those types do: the same four clauses.
	public class ResultClosure : ListTypeClosure
	{
		public ResultClosure(int cid, Environment env, Globals globals) : base(cid, env, globals) { }
	}
	[System.Serializable]
	public class UpdateClosure : ClosureAtom
	{
		private int closureid = 0;
		public UpdateClosure(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class m3202 : ClosureAtom
	{
		private int closureid = 0;
		public m3202(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class m3216 : ClosureAtom
	{
		private int closureid = 0;
		public m3216(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class m3242 : ClosureAtom
	{
		private int closureid = 0;
		public m3242(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class m4474 : ClosureAtom
	{
		private int closureid = 0;
		public m4474(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class m6310 : ClosureAtom
	{
		private int closureid = 0;
		public m6310(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z13229 : ClosureAtom
	{
		private int closureid = 0;
		public z13229(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z14043 : ClosureAtom
	{
		private int closureid = 0;
		public z14043(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z14073 : ClosureAtom
	{
		private int closureid = 0;
		public z14073(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z14967 : ClosureAtom
	{
		private int closureid = 0;
		public z14967(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z14997 : ClosureAtom
	{
		private int closureid = 0;
		public z14997(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z15011 : ClosureAtom
	{
		private int closureid = 0;
		public z15011(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z16295 : ClosureAtom
	{
		private int closureid = 0;
		public z16295(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
	[System.Serializable]
	public class z16323 : ClosureAtom
	{
		private int closureid = 0;
		public z16323(int cid, Environment env, Globals globals) : base(env) { this.closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			if (exp is SymbolAtom) return exp;
			throw new OutOfTheLanguageException(exp);
		}
	}
}
