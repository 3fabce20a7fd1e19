/*
 * Implements a closure atom that matches its call arguments, chooses between two goal shapes and
 * builds a result expression from the matched parts. apply matches the incoming arguments against
 * the pattern Symbols.m8. m310 then takes the head of that binding as the goal and tries the
 * three-argument shape (m312, then z1311) before the four-argument shape (z1321, then m320); both
 * shapes check the same functor, Symbols.z127. A successful match gives a frame that binds the
 * arguments to fixed symbols. m310 adjoins that frame to the environment and passes it to z1313 or
 * m322, and a goal that fits neither shape yields Compound.nil. The two builders share lazily
 * cached argument lists kept in static fields of Constants.
 */
namespace Zenletia.PHPCA.Maps
{
    using System;

    using Symbols = global::Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx;
    using Constants = global::Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxxx;

    /// <summary>
    /// Closure atom whose inherited env field is the environment captured at construction; apply
    /// matches against it on every call.
    /// </summary>
    [global::System.Serializable]
    public class dummypackage_dummyclass_ocilogon: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// The environment passed here becomes this.env, which apply uses as the base for pattern
        /// matching, so every call starts from the same captured bindings.
        /// </summary>
        public dummypackage_dummyclass_ocilogon(Zenletia.Kablok.Runtime.evaluator.environments.Environment env) : base(env) { }
		
    	/// <summary>
    	/// Entry point for the runtime: exp is not used, and the outcome depends only on args and
    	/// globals.
    	/// </summary>
    	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
    		// mmpat matches args against the pattern Symbols.m8 on top of this.env; m310 then
    		// reads the value bound to Symbols.m8 from the environment this returns.
    		env = Zenletia.Kablok.Runtime.matcher.MUtils.mmpat(Symbols.m8, args, this.env);
    		return m310(env, globals);
    	}
		
    	/// <summary>
    	/// Dispatches on the goal's shape in a fixed order: the three-argument form is tried first,
    	/// then the four-argument form, and Compound.nil is returned when neither matches. Because
    	/// z1311 and m320 require different lengths, at most one branch can succeed for a given
    	/// goal.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m310(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		// Only the head of the bound value is used as the goal; any later elements are
    		// ignored.
    		Zenletia.Kablok.Runtime.parser.sexpressions.Sexp goal = env.lookupVariable(Symbols.m8).getHead();
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
    		// Both match attempts start from this same empty frame, so bindings from the failed
    		// three-argument attempt are never used by the four-argument attempt.
    		Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    		// The casts to object force a reference comparison with the theEmptyStream sentinel,
    		// which the matchers return on failure; any non-empty result counts as a match.
    		if ((object)(frames = m312(goal, emptyFrame, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
    		{
    			// The head of the matcher's result is adjoined as a new frame, so z1313 can look
    			// up Symbols.m20, z121 and m22 through env.
    			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead());
    			return z1313(env, globals);
    		}
    		else if ((object)(frames = z1321(goal, emptyFrame, env, globals)) != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
    		{
    			// Same as the first branch, except that the frame also binds Symbols.z123, which
    			// m322 reads.
    			env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead());
    			return m322(env, globals);
    		}
    		else
    		{
    			frames = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
    			// Neither shape matched, so the closure answers with the empty compound instead of
    			// throwing.
    			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
    		}
    	}
		
    	/// <summary>
    	/// Builder for the four-argument form. It first applies Symbols.z129 to a five-element
    	/// argument list and forces all of its solutions, which are discarded. Then it returns
    	/// Symbols.m34 applied to a call expression and to a list built by Symbols.z139 from the
    	/// three matched values z121, m22 and z123, each wrapped by Symbols.m36.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m322(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable testFn = env.lookupVariable(Symbols.z129);
    		// Each apply receives an argument list built from nested crossCons calls that end in
    		// Compound.nil. For example, x.crossCons(y.crossCons(nil)) passes two arguments, x and
    		// y.
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstArg = env.lookupVariable(Symbols.m30).apply(env.lookupVariable(Symbols.z131).crossCons(env.lookupVariable(Symbols.z1211).apply(env.lookupVariable(Symbols.z1119).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Constants.m314).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable secondArg = env.lookupVariable(Symbols.m30).apply(env.lookupVariable(Symbols.z1315).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable literalFn = env.lookupVariable(Symbols.m112);
    		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound literalArgs;
    		// The one-element list holding Constants.z1113 is built on the first call and stored
    		// in Constants.m114. Later calls of this method and of z1313 reuse that instance.
    		if (Constants.m114 != null) literalArgs = Constants.m114; else
    		{
    			literalArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Constants.z1113, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
    			Constants.m114 = literalArgs;
    		}

    		// forceAllSolutions evaluates every result of this call before the method continues;
    		// the returned stream is dropped, so the call is kept only for what it does while it
    		// is evaluated.
    		testFn.apply(firstArg.crossCons(secondArg.crossCons(literalFn.apply(literalArgs, null, globals).crossCons(env.lookupVariable(Symbols.z1115).apply(env.lookupVariable(Symbols.m116).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.z1115).apply(env.lookupVariable(Symbols.z1117).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).forceAllSolutions();

    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultFn = env.lookupVariable(Symbols.m34);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable callFn = env.lookupVariable(Symbols.z135);
    		// The call target comes from Symbols.z135 applied to two arguments: the Symbols.m12
    		// result for the Symbols.z1119 value and the constant Constants.z1131.
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable callTarget = env.lookupVariable(Symbols.z135).apply(env.lookupVariable(Symbols.m12).apply(env.lookupVariable(Symbols.z1119).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Constants.z1131).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable nameFn = env.lookupVariable(Symbols.m12);
    		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameArgs;
    		// Cached in the same way as m114: the list holding Constants.m316 is created once and
    		// shared through Constants.z1317.
    		if (Constants.z1317 != null) nameArgs = Constants.z1317; else
    		{
    			nameArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Constants.m316, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
    			Constants.z1317 = nameArgs;
    		}

    		// The outer result pairs the call built from callTarget and nameArgs with the
    		// Symbols.z139 list of the three wrapped matched values. The value bound to
    		// Symbols.m20 is not read here.
    		return resultFn.apply(callFn.apply(callTarget.crossCons(nameFn.apply(nameArgs, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.z139).apply(env.lookupVariable(Symbols.m36).apply(env.lookupVariable(Symbols.z121).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m36).apply(env.lookupVariable(Symbols.m22).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.m36).apply(env.lookupVariable(Symbols.z123).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    	}
		
    	/// <summary>
    	/// Matcher for the four-argument shape: after the functor check succeeds, m320 receives
    	/// only the argument list (the cdr), not the functor.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1321(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		// The helper returns null when the functor check fails. Otherwise its result is cast
    		// to Compound, so a non-null result must be a compound.
    		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Symbols.z127)) != null)
    			return m320(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
    		else
    			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    	}
		
    	/// <summary>
    	/// Requires exactly four arguments and binds them in order to Symbols.m20, z121, m22 and
    	/// z123. For example, with the arguments (a b c d), m20 is bound to a and z123 to d. A list
    	/// of any other length gives the empty stream.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m320(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		if (exp.Length() == 4)
    		{
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m20, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z121, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z123, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			// On success the frame itself is returned as the result, and m310 treats it as a
    			// non-empty stream.
    			return cframe;
    		}
    		else
    			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    	}
		
    	/// <summary>
    	/// Builder for the three-argument form. It repeats m322's forced side call and its call
    	/// expression exactly, but fills the third slot of the Symbols.z139 list with Symbols.m12
    	/// applied to the constant Constants.m318, because this shape has no fourth argument to
    	/// bind to z123.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1313(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable testFn = env.lookupVariable(Symbols.z129);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstArg = env.lookupVariable(Symbols.m30).apply(env.lookupVariable(Symbols.z131).crossCons(env.lookupVariable(Symbols.z1211).apply(env.lookupVariable(Symbols.z1119).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Constants.m314).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable secondArg = env.lookupVariable(Symbols.m30).apply(env.lookupVariable(Symbols.z1315).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable literalFn = env.lookupVariable(Symbols.m112);
    		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound literalArgs;
    		if (Constants.m114 != null) literalArgs = Constants.m114; else
    		{
    			literalArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Constants.z1113, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
    			Constants.m114 = literalArgs;
    		}

    		testFn.apply(firstArg.crossCons(secondArg.crossCons(literalFn.apply(literalArgs, null, globals).crossCons(env.lookupVariable(Symbols.z1115).apply(env.lookupVariable(Symbols.m116).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.z1115).apply(env.lookupVariable(Symbols.z1117).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).forceAllSolutions();

    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultFn = env.lookupVariable(Symbols.m34);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable callFn = env.lookupVariable(Symbols.z135);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable callTarget = env.lookupVariable(Symbols.z135).apply(env.lookupVariable(Symbols.m12).apply(env.lookupVariable(Symbols.z1119).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Constants.z1131).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable nameFn = env.lookupVariable(Symbols.m12);
    		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameArgs;
    		if (Constants.z1317 != null) nameArgs = Constants.z1317; else
    		{
    			nameArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Constants.m316, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
    			Constants.z1317 = nameArgs;
    		}

    		// The result is kept in a variable here, but it is the same value m322 computes
    		// inline.
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable callExpr = callFn.apply(callTarget.crossCons(nameFn.apply(nameArgs, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable listFn = env.lookupVariable(Symbols.z139);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstParam = env.lookupVariable(Symbols.m36).apply(env.lookupVariable(Symbols.z121).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable secondParam = env.lookupVariable(Symbols.m36).apply(env.lookupVariable(Symbols.m22).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals);
    		Zenletia.Kablok.Runtime.evaluator.streams.Flowable defaultFn = env.lookupVariable(Symbols.m12);
    		Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound defaultArgs;
    		// A third lazily cached list, this one for Constants.m318. Only this method uses it,
    		// and it is stored in Constants.z1319.
    		if (Constants.z1319 != null) defaultArgs = Constants.z1319; else
    		{
    			defaultArgs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Constants.m318, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil);
    			Constants.z1319 = defaultArgs;
    		}

    		// The list passed to Symbols.z139 always has three elements: the two wrapped matched
    		// values and the constant default.
    		return resultFn.apply(callExpr.crossCons(listFn.apply(firstParam.crossCons(secondParam.crossCons(defaultFn.apply(defaultArgs, null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
    	}
		
    	/// <summary>
    	/// Matcher for the three-argument shape. It performs the same functor check as z1321 and
    	/// differs only in the length test applied afterwards by z1311.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable m312(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		// Reassigning exp changes only this parameter, so the goal held by m310 is unchanged
    		// for the later z1321 attempt.
    		if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Symbols.z127)) != null)
    			return z1311(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
    		else
    			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    	}
		
    	/// <summary>
    	/// Requires exactly three arguments and binds them in order to Symbols.m20, z121 and m22. A
    	/// four-argument goal fails here with the empty stream, which sends m310 on to z1321.
    	/// </summary>
    	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable z1311(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
    	{
    		if (exp.Length() == 3)
    		{
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m20, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z121, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
    			exp = exp.cdr;
    			return cframe;
    		}
    		else
    			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
    	}
	}
}
