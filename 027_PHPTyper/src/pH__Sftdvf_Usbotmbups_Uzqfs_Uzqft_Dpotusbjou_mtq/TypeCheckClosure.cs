/*
 * Implements a four-case closure chosen by the id given at construction; each case answers with
 * either the value of z19125 or FALSE. Ids 0 and 3 accept only an empty argument list and return
 * z19125. Ids 1 and 2 accept exactly one argument that passes isType for m9224 and bind nothing;
 * id 1 returns z19125 and id 2 returns FALSE. Any failed match goes to the fallback on exp.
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
	public class TypeCheckClosure : ClosureAtom{
		/// <summary>
		/// Set only in the constructor; it picks the case in apply.
		/// </summary>
		private int closureid = 0;
		public TypeCheckClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		public Flowable BodyCase3(Environment env, Globals globals)
		{
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19125);
		}
		/// <summary>
		/// A type test only: a single m9224 argument yields the empty frame, so the body sees no
		/// new bindings; (), (a b) or another type give theEmptyStream.
		/// </summary>
		public Flowable MatchCase2(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			if(AMHelper.isType(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9224,exp.car,env,globals))
			return frame;
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase2(Environment env, Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// Identical test to MatchCase2; the two ids differ only in what their bodies return.
		/// </summary>
		public Flowable MatchCase1(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			if(AMHelper.isType(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9224,exp.car,env,globals))
			return frame;
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase1(Environment env, Globals globals)
		{
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19125);
		}
		public Flowable BodyCase0(Environment env, Globals globals)
		{
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19125);
		}
		/// <summary>
		/// An id outside 0 to 3 leaves result and kResult null, so null is returned without
		/// reaching the fallback.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable kResult = null;
			Flowable result = null;
			switch (closureid) {
				case 3:
				if((System.Object)args == (System.Object)Compound.nil){
				result = PairFrame.nil;
				kResult = BodyCase3(env.adjoin((Frame)result.getHead()),(Globals)globals);}
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
				case 2:
				result = MatchCase2(args,env,(Globals)globals);
				if((System.Object)result != (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				kResult = BodyCase2(env.adjoin((Frame)result.getHead()),(Globals)globals);
				break;
				case 1:
				result = MatchCase1(args,env,(Globals)globals);
				if((System.Object)result != (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				kResult = BodyCase1(env.adjoin((Frame)result.getHead()),(Globals)globals);
				break;
				case 0:
				if((System.Object)args == (System.Object)Compound.nil){
				result = PairFrame.nil;
				kResult = BodyCase0(env.adjoin((Frame)result.getHead()),(Globals)globals);}
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			}
			// Runs only when matching failed: exp equal to m9298 gives an empty stream, any other
			// SymbolAtom is returned, and anything else throws OutOfTheLanguageException.
			if((System.Object)result == (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if((System.Object)exp == (System.Object)PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9298)
			kResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
			kResult = exp;
			else throw new OutOfTheLanguageException(exp);
			return kResult;}
	}
}
