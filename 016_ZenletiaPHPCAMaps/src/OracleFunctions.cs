/*
 * Three closures each match their call arguments against one shape and either return a value or
 * Compound.nil. Each apply binds the arguments to the m8 pattern and takes the head of that
 * binding as the subject. A functor check against z127 and a check for exactly three arguments
 * then bind those arguments to m20, z121 and m22 in a new frame. If either check fails, the empty
 * stream comes back and the closure returns nil. On success the frame is adjoined to the
 * environment; the first class runs a solver query and builds a result, and the other two return
 * the m52 binding.
 */
namespace Zenletia.PHPCA.Maps
{
	using Zenletia.Kablok.Runtime;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.matcher;
	using Symbols = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx;
	using Literals = Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx;

	/// <summary>
	/// Closure that, after a successful match, runs a solver query for its effects and then builds
	/// its return value from the matched parts.
	/// </summary>
	[System.Serializable()]
    public class dummypackage_dummyclass_ocicolumnname : ClosureAtom
    {
        public dummypackage_dummyclass_ocicolumnname(Environment env) : base(env) {}

		public override Flowable apply(Compound args,
			Flowable exp,Globals globals)
		{
			// Arguments are matched in the closure's captured environment, and the rest of the
			// body reads only the returned environment.
			Environment matched = MUtils.mmpat(Symbols.m8, args, env);
			return z1127(matched,globals);
		}

		public Flowable z1127(Environment env, Globals globals)
		{
			Sexp subject = env.lookupVariable(Symbols.m8).getHead();
			Flowable match = null;
			Frame frame = PairFrame.nil;
			// Failure is signalled by returning the KStream.theEmptyStream instance, compared by
			// reference, so any other value is taken as the bound frame.
			if( (match = z1129(subject,frame,env,globals)) != KStream.theEmptyStream )
			{
			// Adjoining layers the new bindings over the matched environment, so the lookups of
			// z121 and m22 below see the matched parts.
			env = env.adjoin((Frame)match.getHead());
			return m130(env,globals);
			}
			else
			{
			return Compound.nil;
			}
		}

		public Flowable m130(Environment env, Globals globals)
		{
			Flowable solver = env.lookupVariable(Symbols.z129);
			Flowable query = env.lookupVariable(Symbols.m112);
			// The argument list is built on the first call and stored in Literals.m114; later
			// calls reuse that same Compound.
			Compound queryArgs = Literals.m114 ?? (Literals.m114 = new Compound(Literals.z1113,Compound.nil));
			// forceAllSolutions runs the solver to completion and its result is discarded, so it
			// runs before the return value is built. Its arguments are the query result, then
			// z1115 applied to m116, then z1115 applied to z1117.
			solver.apply(query.apply(queryArgs,null,globals).crossCons(env.lookupVariable(Symbols.z1115).
		apply(env.lookupVariable(Symbols.m116).crossCons(Compound.nil),null,globals).
		crossCons(env.lookupVariable(Symbols.z1115).
		apply(env.lookupVariable(Symbols.z1117).crossCons(Compound.nil),null,globals).
		crossCons(Compound.nil))),null,globals).forceAllSolutions();
			Flowable outer = env.lookupVariable(Symbols.m34);
			Flowable inner = env.lookupVariable(Symbols.z135);
			// innerHead is z135 applied to m12 of z1119's no-argument result, together with the
			// literal z1131.
			Flowable innerHead = env.lookupVariable(Symbols.z135).apply(env.lookupVariable(Symbols.m12).
		apply(env.lookupVariable(Symbols.z1119).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals).
		crossCons(Literals.z1131.crossCons(Compound.nil)),null,globals);
			Flowable tailFunction = env.lookupVariable(Symbols.m12);
			Compound tailArgs = Literals.z1133 ?? (Literals.z1133 = new Compound(Literals.m132,Compound.nil));
			// For a subject (z127 a b c), the result is m34 applied to z135 of innerHead and m12
			// of tailArgs, and to z139 of m36 applied to b and m36 applied to c.
			return outer.apply(inner.apply(innerHead.crossCons(tailFunction.apply(tailArgs,null,globals).crossCons(Compound.nil)),null,globals).
		crossCons(env.lookupVariable(Symbols.z139).apply(env.lookupVariable(Symbols.m36).
		apply(env.lookupVariable(Symbols.z121).crossCons(Compound.nil),null,globals).
		crossCons(env.lookupVariable(Symbols.m36).apply(env.lookupVariable(Symbols.m22).crossCons(Compound.nil),null,globals).
		crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals);
		}

		public Flowable z1129(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// The check gives null unless exp is headed by z127; on success only its argument
			// list, the cdr, is passed on.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z127)) != null) return m128(((Compound)exp).cdr,cframe,env,globals);
				else return KStream.theEmptyStream; }

		/// <summary>
		/// Exactly three arguments are required: (z127 a b c) binds m20=a, z121=b, m22=c, while two
		/// or four arguments give the empty stream.
		/// </summary>
		public Flowable m128(Compound exp, Frame cframe, Environment env, Globals globals)
		{ if (exp.Length() == 3)
			{
			// Each addBinding result is reassigned, so the frame grows in argument order.
			cframe = cframe.addBinding(new Binding(Symbols.m20,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(Symbols.z121,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(Symbols.m22,(Flowable)exp.car));
			return cframe;
			} 
		else return KStream.theEmptyStream; }
    }

	/// <summary>
	/// Matches the same three-part z127 shape as the class above, but computes nothing and returns
	/// the m52 binding instead.
	/// </summary>
	[System.Serializable()]
    public class dummypackage_dummyclass_ocicolumnprecision : ClosureAtom
    {
        public dummypackage_dummyclass_ocicolumnprecision(Environment env) : base(env) {}

		public override Flowable apply(Compound args,
			Flowable exp,Globals globals)
		{
			Environment matched = MUtils.mmpat(Symbols.m8, args, env);
			return m138(matched,globals);
		}

		public Flowable m138(Environment env, Globals globals)
		{
			Sexp subject = env.lookupVariable(Symbols.m8).getHead();
			Flowable match = null;
			Frame frame = PairFrame.nil;
			if( (match = m140(subject,frame,env,globals)) != KStream.theEmptyStream )
			{
			env = env.adjoin((Frame)match.getHead());
			// m52 is not one of the three new bindings, so it resolves from the enclosing
			// environment; the match only decides between that value and nil.
			return env.lookupVariable(Symbols.m52);
			}
			else
			{
			return Compound.nil;
			}
		}

		public Flowable m140(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z127)) != null) return z1139(((Compound)exp).cdr,cframe,env,globals);
				else return KStream.theEmptyStream; }

		public Flowable z1139(Compound exp, Frame cframe, Environment env, Globals globals)
		{ if (exp.Length() == 3)
			{
			cframe = cframe.addBinding(new Binding(Symbols.m20,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(Symbols.z121,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(Symbols.m22,(Flowable)exp.car));
			return cframe;
			} 
		else return KStream.theEmptyStream; }
    }

	/// <summary>
	/// Same pattern, functor check, arity check and m52 result as the precision closure above.
	/// </summary>
	[System.Serializable()]
    public class dummypackage_dummyclass_ocicolumnscale : ClosureAtom
    {
        public dummypackage_dummyclass_ocicolumnscale(Environment env) : base(env) {}

		public override Flowable apply(Compound args,
			Flowable exp,Globals globals)
		{
			Environment matched = MUtils.mmpat(Symbols.m8, args, env);
			return z1145(matched,globals);
		}

		public Flowable z1145(Environment env, Globals globals)
		{
			Sexp subject = env.lookupVariable(Symbols.m8).getHead();
			Flowable match = null;
			Frame frame = PairFrame.nil;
			if( (match = z1147(subject,frame,env,globals)) != KStream.theEmptyStream )
			{
			env = env.adjoin((Frame)match.getHead());
			return env.lookupVariable(Symbols.m52);
			}
			else
			{
			return Compound.nil;
			}
		}

		public Flowable z1147(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.z127)) != null) return m146(((Compound)exp).cdr,cframe,env,globals);
				else return KStream.theEmptyStream; }

		/// <summary>
		/// Arity rule and binding order are the same as in m128 and z1139.
		/// </summary>
		public Flowable m146(Compound exp, Frame cframe, Environment env, Globals globals)
		{ if (exp.Length() == 3)
			{
			cframe = cframe.addBinding(new Binding(Symbols.m20,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(Symbols.z121,(Flowable)exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(Symbols.m22,(Flowable)exp.car));
			return cframe;
			} 
		else return KStream.theEmptyStream; }
    }
}
