/*
 * Implements a closure whose numeric id, set at construction, picks one of four behaviours. Ids 0
 * and 1 take one argument of type z19117, store it into m9118 or z19115 with setVariable, and
 * return z19125. Ids 2 and 3 take no arguments: they define z19249 from a call to m9250, pass it
 * through m9198 together with the value of calling z19193, and return z19249. The setters write
 * names that ids 2 and 3 read, so where these resolve to the same binding, earlier calls to ids 0
 * and 1 decide what ids 2 and 3 build. Failed matches go to the shared fallback on exp.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq{
	[System.Serializable]
	public class DefinitionClosure : ClosureAtom{
		/// <summary>
		/// Selects the case that apply runs; only the constructor sets it.
		/// </summary>
		private int closureid = 0;
		public DefinitionClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Three steps whose order matters: z19249 is defined first, then looked up for the m9198
		/// call, then looked up again as the result. Moving the m9198 step ahead would read z19249
		/// before this body defines it. The m9250 call receives z19115 as looked up and the m9252
		/// result for m9118.
		/// </summary>
		public Flowable BodyCase3(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19249, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9250).apply(env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115).crossCons(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9252, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118)).apply(Compound.nil,null,(Globals)globals).crossCons(Compound.nil)),null,(Globals)globals))).forceAllSolutions();
			// Applies the m9198 result for the new z19249 value to a one-element list holding the
			// result of calling z19193 with no arguments. The value is discarded after
			// forceAllSolutions.
			MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9198, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19249)).apply(env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19193).apply(Compound.nil,null,(Globals)globals).crossCons(Compound.nil),null,(Globals)globals).forceAllSolutions();
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19249);
		}
		/// <summary>
		/// Same three steps as BodyCase3; only the m9250 arguments differ. Both are zero-argument
		/// z19187 results, the first for z19115 and the second for m9118.
		/// </summary>
		public Flowable BodyCase2(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19249, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9250).apply(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19187, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115)).apply(Compound.nil,null,(Globals)globals).crossCons(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19187, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118)).apply(Compound.nil,null,(Globals)globals).crossCons(Compound.nil)),null,(Globals)globals))).forceAllSolutions();
			MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9198, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19249)).apply(env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19193).apply(Compound.nil,null,(Globals)globals).crossCons(Compound.nil),null,(Globals)globals).forceAllSolutions();
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19249);
		}
		/// <summary>
		/// Exactly one argument that passes isType for z19117 is bound to m9244; an empty list, two
		/// or more arguments, or another type give theEmptyStream.
		/// </summary>
		public Flowable MatchCase1(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			if(AMHelper.isType(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19117,exp.car,env,globals))
			{frame = frame.addBinding(new Binding(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9244, exp.car));}
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return frame;}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase1(Environment env, Globals globals)
		{
			// Copies the matched argument from m9244 into z19115 with setVariable, whereas
			// BodyCase3 and BodyCase2 use defineVariable for z19249.
			env.setVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9244)).forceAllSolutions();
			// Returns the value of z19125, not the argument just stored.
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19125);
		}
		/// <summary>
		/// Same test as MatchCase1, but it binds the argument to m9238, which BodyCase0 then copies
		/// into m9118.
		/// </summary>
		public Flowable MatchCase0(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			if(AMHelper.isType(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19117,exp.car,env,globals))
			{frame = frame.addBinding(new Binding(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9238, exp.car));}
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return frame;}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase0(Environment env, Globals globals)
		{
			env.setVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9238)).forceAllSolutions();
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19125);
		}
		/// <summary>
		/// Ids 2 and 3 need an empty argument list, and ids 0 and 1 need one argument of type
		/// z19117. An id outside 0 to 3 leaves result null, so apply returns null without reaching
		/// the fallback.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable kResult = null;
			Flowable result = null;
			switch (closureid) {
				case 3:
				// Reference check for the shared empty list; PairFrame.nil then becomes the match
				// result whose head extends the environment.
				if((System.Object)args == (System.Object)Compound.nil){
				result = PairFrame.nil;
				kResult = BodyCase3(env.adjoin((Frame)result.getHead()),(Globals)globals);}
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
				case 2:
				if((System.Object)args == (System.Object)Compound.nil){
				result = PairFrame.nil;
				kResult = BodyCase2(env.adjoin((Frame)result.getHead()),(Globals)globals);}
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
				case 1:
				result = MatchCase1(args,env,(Globals)globals);
				if((System.Object)result != (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				kResult = BodyCase1(env.adjoin((Frame)result.getHead()),(Globals)globals);
				break;
				case 0:
				result = MatchCase0(args,env,(Globals)globals);
				if((System.Object)result != (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				kResult = BodyCase0(env.adjoin((Frame)result.getHead()),(Globals)globals);
				break;
			}
			// On a failed match, exp equal to m9298 gives an empty stream, another SymbolAtom is
			// returned as is, and anything else throws OutOfTheLanguageException.
			if((System.Object)result == (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if((System.Object)exp == (System.Object)PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9298)
			kResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
			kResult = exp;
			else throw new OutOfTheLanguageException(exp);
			return kResult;}
	}
}
