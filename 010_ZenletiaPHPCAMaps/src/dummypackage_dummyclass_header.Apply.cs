/*
 * Implements a callable closure for the Kablok runtime. apply binds the incoming arguments against
 * a pattern in the captured environment, then z161 picks the first of three matchers that succeeds
 * on the bound value. The winning branch calls z183 and feeds each result into an
 * ifinternalfunction step tagged with a number pair for that branch. m102, z195 and z1101 take an
 * environment and globals, run several calls for their effects with forceAllSolutions, and return
 * the lazy stream of a final call. Every callee is looked up by key in the environment, so
 * behaviour depends on what that environment binds.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.PHPCA.Maps;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.nums;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.chars;


using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments.prefixtree;



using Zenletia.Kablok.Runtime.evaluator.streams.lazytrees.iterables;
using Zenletia.Kablok.Runtime.evaluator.streams.lazytrees.enumerables;
namespace Zenletia.PHPCA.Maps
{
public partial class dummypackage_dummyclass_header: ClosureAtom

{
	/// <summary>
	/// Keeps the defining environment through the ClosureAtom base, and apply reads it back as env
	/// when matching arguments.
	/// </summary>
	public dummypackage_dummyclass_header(Environment env):base(env){}


	/// <summary>
	/// The exp parameter is not read here. Only args and the captured env take part.
	/// </summary>
	public override Flowable apply(Compound args,Flowable exp, Globals globals)
	{

		Environment _nenv = null;

		// The environment returned by mmpat for the pattern keyed m8 is passed unchanged to z161,
		// which reads the m8 binding back out of it.
		_nenv = MUtils.mmpat(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m8,args,env);
		return z161(_nenv,globals);

	}


	/// <summary>
	/// Tries the matchers z163, z185 and m94 in that order on the head of the m8 binding. The first
	/// one that returns a non-empty stream wins and the later ones are never called, so reordering
	/// the branches changes which clause handles an input that more than one would accept.
	/// </summary>
	public Flowable z161(Environment env, Globals globals)
	{

		Sexp _nenvs = env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m8).getHead();
		Environment _nenv;
		// All three matchers get the same starting frame, PairFrame.nil, so the branches differ
		// only in which matcher is called.
		Frame _cframe = PairFrame.nil;
		Flowable _nenvl;
		Environment _cenv;

		if ((_nenvl = z163(_nenvs, _cframe, env, globals))!= KStream.theEmptyStream)
		{
			// Only the first frame of the successful match is used. It is adjoined to env, and any
			// further solutions left in _nenvl are ignored.
			_nenv = env.adjoin((Frame)_nenvl.getHead());
			_cenv = _nenv;


			// Calls z183 with z121 wrapped onto Compound.nil as its argument list, then flatmaps
			// each result through ifinternalfunction(10, 9, this, ...). The other two branches
			// pass m36 instead and use the pairs (20,19) and (30,29).
			return _cenv.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z183).apply(
			_cenv.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z121).crossCons(Compound.nil),null, globals).flatmap(
				new ifinternalfunction(10,9,(Ifable)this, _cenv, globals));

		}
		else if ((_nenvl = z185(_nenvs, _cframe, env, globals))!= KStream.theEmptyStream)
		{
			_nenv = env.adjoin((Frame)_nenvl.getHead());
			_cenv = _nenv;


			return _cenv.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z183).apply(
			_cenv.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons(Compound.nil),null, globals).flatmap(
				new ifinternalfunction(20,19,(Ifable)this, _cenv, globals));

		}
		else if ((_nenvl = m94(_nenvs, _cframe, env, globals))!= KStream.theEmptyStream)
		{
			_nenv = env.adjoin((Frame)_nenvl.getHead());
			_cenv = _nenv;


			return _cenv.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z183).apply(
			_cenv.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons(Compound.nil),null, globals).flatmap(
				new ifinternalfunction(30,29,(Ifable)this, _cenv, globals));

		}
		else
		{

			// When no matcher succeeds, the method returns Compound.nil as its result rather than
			// raising an error.
			return Compound.nil;
			
		}
		}
	/// <summary>
	/// Runs a fixed sequence: z187 on z137, z187 on z141, z177 through ifinternalfunction(26,25),
	/// then m26 with no arguments. Each step is forced and its result dropped before the next
	/// statement runs. Only the last step, z177 through (28,27), is returned unforced for the
	/// caller to consume.
	/// </summary>
	public Flowable m102(Environment env, Globals globals)
	{


		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z187).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z137).crossCons(Compound.nil),null, globals).forceAllSolutions();

		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z187).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z141).crossCons(Compound.nil),null, globals).forceAllSolutions();
			
		
		// z177 is used directly as a stream here, not called, and the same binding is flatmapped
		// again in the return statement.
		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(
			new ifinternalfunction(26,25,(Ifable)this, env, globals)).forceAllSolutions();

		
		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(Compound.nil,null, globals).forceAllSolutions();

		return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(
			new ifinternalfunction(28,27,(Ifable)this, env, globals));

			}
	/// <summary>
	/// Has the same shape as m102 but without the z141 step. It uses the pair (22,21) for the
	/// forced pass and (24,23) for the returned stream.
	/// </summary>
	public Flowable z195(Environment env, Globals globals)
	{


		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z187).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z137).crossCons(Compound.nil),null, globals).forceAllSolutions();

		
		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(
			new ifinternalfunction(22,21,(Ifable)this, env, globals)).forceAllSolutions();

		
		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(Compound.nil,null, globals).forceAllSolutions();

		return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z177).flatmap(
			new ifinternalfunction(24,23,(Ifable)this, env, globals));

			}
	/// <summary>
	/// Builds two nested argument trees and runs them in order. First m26 is applied and forced for
	/// its effects, then z197 is applied and its stream is returned.
	/// </summary>
	public Flowable z1101(Environment env, Globals globals)
	{

		// m26 receives two items: m66 applied to z167 and m68, and z129 applied to an m30 chain
		// and to m34 of z135(m36) and m72. The m30 chain starts from m12 of z175 and combines it
		// in turn with m76, z169 and z171, one m30 call each. z175 is built from m74 on first use
		// and stored in its shared static field, so later calls and the second tree reuse that
		// same Compound.
		env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m26).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m66).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z167).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m68.crossCons(Compound.nil)),null, globals).crossCons(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z129).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 != null? pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 :pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = 
			new Compound(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74,Compound.nil),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76.crossCons(Compound.nil)),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169.crossCons(Compound.nil)),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z171.crossCons(Compound.nil)),null, globals).crossCons(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m34).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m36).crossCons(Compound.nil),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m72.crossCons(Compound.nil)),null, globals).crossCons(Compound.nil)),null, globals).crossCons(Compound.nil)),null, globals).forceAllSolutions();

		

		// The returned tree repeats the m30 chain from the forced call but ends with m98 instead
		// of z171. It passes z135 applied to z141 as the second argument to z197.
		return env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z197).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m30).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.m12).apply(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 != null? pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 :pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z175 = 
			new Compound(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m74,Compound.nil),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m76.crossCons(Compound.nil)),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.z169.crossCons(Compound.nil)),null, globals).crossCons(
			pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxxx.m98.crossCons(Compound.nil)),null, globals).crossCons(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z135).apply(
			env.lookupVariable(pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq.xxxx.z141).crossCons(Compound.nil),null, globals).crossCons(Compound.nil)),null, globals);
	}

}//end of class
}//end of namespace
