/*
 * Implements one callable closure whose behaviour is set at construction by a numeric id from 0 to
 * 3. apply passes the arguments to that id's MatchCase, which checks the list's shape and type and
 * builds a frame. It then runs the matching BodyCase in the captured environment extended by that
 * frame. Ids 1 and 2 answer FALSE, and id 0 calls z19259 with a five-part list. Id 3 computes a
 * value and continues through ifinternalfunction, which it hands the two labels that ifmethod
 * handles. Arguments that fail the match fall through to a shared fallback on exp.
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
	public class ConstraintClosure : ClosureAtom{
		/// <summary>
		/// Picks which match/body pair apply runs; it is private and only the constructor sets it.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// globals is accepted but not stored; only env goes to the base class, and apply later
		/// reads it as the captured environment.
		/// </summary>
		public ConstraintClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Handles the labels that BodyCase3 passes to ifinternalfunction: 549 gives FALSE, 550
		/// makes the same kind of call as BodyCase3 with m9118 in place of z19115, and any other
		/// label leaves kResult null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable kResult = null;
			switch (label) {
				case 549:
				kResult = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
				break;
				case 550:
				// The the_sexecuting result for z19207 on m9118 is applied to a one-element list,
				// built by crossCons onto Compound.nil, holding the m9118 result for the matched
				// z19189 value.
				kResult = MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19207, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118)).apply(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189)).crossCons(Compound.nil),null,(Globals)globals);
				break;
			}
		return kResult;}
		/// <summary>
		/// Accepts exactly one argument that passes AMHelper.isType for z19277 and binds it to
		/// z19189 in a fresh frame. For example, (v) with v of that type gives a one-binding frame,
		/// while (), (v w) or an untyped v give theEmptyStream.
		/// </summary>
		public Flowable MatchCase3(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			// A non-nil list with a nil cdr has exactly one element.
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			if(AMHelper.isType(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19277,exp.car,env,globals))
			{frame = frame.addBinding(new Binding(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189, exp.car));}
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return frame;}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase3(Environment env, Globals globals)
		{
			// The condition's stream is flatmapped into ifinternalfunction with labels 550 and 549
			// and this closure, so the branch work lives in ifmethod; renumbering a label there
			// means changing it here too.
			return MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19207, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115)).apply(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189)).crossCons(Compound.nil),null,(Globals)globals).flatmap(new ifinternalfunction(550, 549, this, env, globals));
		}
		/// <summary>
		/// Same one-argument test as MatchCase3 but for type z19117; BodyCase2 ignores the binding
		/// and returns FALSE.
		/// </summary>
		public Flowable MatchCase2(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			if(AMHelper.isType(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19117,exp.car,env,globals))
			{frame = frame.addBinding(new Binding(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19189, exp.car));}
			else
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return frame;}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase2(Environment env, Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		/// <summary>
		/// Only checks that there is exactly one argument, of any type, and binds nothing.
		/// </summary>
		public Flowable MatchCase1(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if(!(exp == Compound.nil) && exp.cdr == Compound.nil){
			return frame;}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Flowable BodyCase1(Environment env, Globals globals)
		{
			return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
		}
		public Flowable BodyCase0(Environment env, Globals globals)
		{
			// Calls z19259 with five arguments in this order: slot m9260, the zero-argument z19257
			// result for z19115, slot z19261, the same result for m9118, and slot m9262.
			return env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19259).apply(ArgumentSlots.m9260.crossCons(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19257, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19115)).apply(Compound.nil,null,(Globals)globals).crossCons(ArgumentSlots.z19261.crossCons(MUtils.the_sexecuting(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.z19257, env.lookupVariable(PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9118)).apply(Compound.nil,null,(Globals)globals).crossCons(ArgumentSlots.m9262.crossCons(Compound.nil))))),null,(Globals)globals);
		}
		/// <summary>
		/// Each instance runs only its own id's case. A failed match leaves result as
		/// theEmptyStream, while an id outside 0 to 3 leaves result and kResult null, so apply
		/// returns null.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable kResult = null;
			Flowable result = null;
			switch (closureid) {
				case 3:
				result = MatchCase3(args,env,(Globals)globals);
				// This is a reference comparison against the shared theEmptyStream object; a
				// successful match returns the frame instead.
				if((System.Object)result != (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				kResult = BodyCase3(env.adjoin((Frame)result.getHead()),(Globals)globals);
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
				// Id 0 takes no arguments: only the empty list matches, and PairFrame.nil is used
				// as the match result.
				if((System.Object)args == (System.Object)Compound.nil){
				result = PairFrame.nil;
				kResult = BodyCase0(env.adjoin((Frame)result.getHead()),(Globals)globals);}
				else
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				break;
			}
			// Fallback for a failed match: if exp is m9298 the result is an empty stream, any
			// other SymbolAtom is returned as the result, and anything else raises
			// OutOfTheLanguageException.
			if((System.Object)result == (System.Object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			if((System.Object)exp == (System.Object)PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.Symbols.m9298)
			kResult = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
			kResult = exp;
			else throw new OutOfTheLanguageException(exp);
			return kResult;}
	}
}
