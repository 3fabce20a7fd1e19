/*
 * Implements the four closures that the type constructor installs as a single class that switches
 * on the id given at construction. apply matches the argument list for that id, runs the body in
 * the captured environment extended with the match bindings, and chooses a fallback from exp when
 * the arguments do not fit. ifmethod supplies the two branches that ComputeTypeIfNull hands to
 * ifinternalfunction, so reading and filling Type go through it.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.precompounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq
{
	[Serializable()]
	public class ProcedureClosure : ClosureAtom
	{
		/// <summary>
		/// Selects the body in apply: 0 fills or reads Type, 1 sets TSelf, 2 returns TSelf, 3 calls
		/// *totype*.
		/// </summary>
		private int closureid=0;
		public ProcedureClosure(int cid,Environment env, Globals globals): base(env) { closureid = cid; }
		public override Flowable ifmethod(int label,Environment env,Globals globals)
		{
			Flowable result = null;
			switch(label)
			{
				// 1171 reads Type back; 1172 stores the result of calling CalcType with no
				// arguments into Type.
				case 1171 : result=env.lookupVariable(Symbols.Type); break;
				case 1172 : result=env.setVariable(
					Symbols.Type,
					env.lookupVariable(Symbols.CalcType)
					.apply(Compound.nil,null,globals)); break;
			}
			return result;
		}
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Flowable result = null;
			Flowable extendenv=null;
			// An id outside 0 to 3 leaves both result and extendenv null, so apply returns null
			// without reaching the fallback.
			switch(closureid)
			{
				case 3 :
					extendenv=this.MatchScopeArgs(args,env,globals);
					if(extendenv!=KStream.theEmptyStream)
						result = this.ApplyToType(env.adjoin(extendenv.getHead()),globals); break;
				case 2 :
					if(args==Compound.nil)
					{
						extendenv=PairFrame.nil;
						result = this.GetSelf(env.adjoin(extendenv.getHead()),globals);
					}
					else extendenv=KStream.theEmptyStream;
					break;
				case 1 :
					extendenv=this.MatchSelfArgs(args,env,globals);
					if(extendenv!=KStream.theEmptyStream)
						result = this.SetSelf(env.adjoin(extendenv.getHead()),globals); break;
				case 0 :
					if(args==Compound.nil)
					{
						extendenv=PairFrame.nil;
						result = this.ComputeTypeIfNull(env.adjoin(extendenv.getHead()),globals);
					}
					else extendenv=KStream.theEmptyStream;
					break;
			}
			// On an argument mismatch, CallXOperator yields the empty stream, any other symbol is
			// returned as the result, and anything else, null included, throws
			// OutOfTheLanguageException.
			if(extendenv==KStream.theEmptyStream)
				if(exp==Symbols.CallXOperator)
					result=KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result=exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
		public Flowable MatchScopeArgs(Compound exp,Environment env,Globals globals)
		{
			Frame result=PairFrame.nil;
			// Accepts exactly one argument that AMHelper.isType reports as a Scope and binds it as
			// Sco; () or (a b) give the empty stream.
			if(exp!=Compound.nil && exp.cdr==Compound.nil) {
				if(AMHelper.isType(Symbols.Scope,exp.car,env,globals))
					result=result.addBinding(new Binding(Symbols.Sco,(Flowable)exp.car));
				else
					return KStream.theEmptyStream;
			}
			else return KStream.theEmptyStream;
			return result;
		}
		/// <summary>
		/// Calls *totype* with the two-element list (OtherExp Sco), OtherExp being the name
		/// TypeDefinitionConstructor.match binds to an expression's first element.
		/// </summary>
		public Flowable ApplyToType(Environment env,Globals globals)
		{	return env.lookupVariable(Symbols.ToTypeGlobal)
				.apply(env.lookupVariable(Symbols.OtherExp)
					.crossCons(env.lookupVariable(Symbols.Sco)
						.crossCons(Compound.nil)),null,globals); }
		public Flowable GetSelf(Environment env,Globals globals)
		{	return env.lookupVariable(Symbols.TSelf); }
		public Flowable MatchSelfArgs(Compound exp,Environment env,Globals globals)
		{
			Frame result=PairFrame.nil;
			if(exp!=Compound.nil && exp.cdr==Compound.nil) {
				result=result.addBinding(new Binding(Symbols.Me,(Flowable)exp.car));
				return result;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable SetSelf(Environment env,Globals globals)
		{	return env.setVariable(Symbols.TSelf,env.lookupVariable(Symbols.Me)); }
		/// <summary>
		/// Applies null? to Type and flat-maps the result into ifinternalfunction with 1172 as the
		/// set branch and 1171 as the get branch, so Type is computed through CalcType only when
		/// found null.
		/// </summary>
		public Flowable ComputeTypeIfNull(Environment env,Globals globals)
		{	return env.lookupVariable(Symbols.NullP)
				.apply(env.lookupVariable(Symbols.Type)
					.crossCons(Compound.nil),null,globals)
				.flatmap(new ifinternalfunction(1172/*set*/,1171/*get*/,this,env,globals)); }
	}
}
