/*
 * Runs a family of interpreted closures from one class: the integer given to the constructor
 * picks, in apply, which argument matcher and body run. The bodies call back into ifmethod and
 * call by number, through ifinternalfunction, GenericInternalFunction and GenericPromise objects
 * that hold this instance. Closure 0 checks and binds its single argument and seeds m4418. It then
 * hands a new closure 1 with m4370 to z14365, runs a loop over m4446 that rewrites m4418, and
 * returns m4418. Closure 4 defines m4528 and passes new closures 5 and 6 to z14365. Results that
 * are not used are forced with forceAllSolutions and dropped.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{
	[System.Serializable]
	public class IndexedThunk : ClosureAtom
	{
		/// <summary>
		/// Branch bodies reached by number from the label pairs given to each ifinternalfunction
		/// built in this class; a label not listed here leaves retval null, so null is returned.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable retval = null;
			switch (label)
			{
				case 177:
					retval = Globals.TRUE;
					break;
				case 178:
					// Builds a one-element list from ResourceStrings.z14639 and the m4356 part of
					// z14367, passes it to m4638, then passes that result alone to z14637.
					retval = env.lookupVariable(SymbolTable4.z14637).apply(
										env.lookupVariable(SymbolTable4.m4638).apply(
															((Sexp)ResourceStrings.z14639).crossCons((Flowable)MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).crossCons((Flowable)Compound.nil)),
															(Flowable)null,globals).crossCons((Flowable)Compound.nil),
										(Flowable)null,globals);
					break;
				case  175:
					retval = Globals.TRUE;
					break;
				case  176:
					retval = Globals.FALSE;
					break;
				case  173:
					retval = Globals.TRUE;
					break;
				case  174:
					retval = MUtils.the_sexecuting(SymbolTable4.z14633,env.lookupVariable(SymbolTable4.m4606)).
									apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
					break;
				case  171:
					retval = Globals.TRUE;
					break;
				case  172:
					retval = MUtils.the_sexecuting(SymbolTable4.z14605,env.lookupVariable(SymbolTable4.m4606)).
									apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).
											crossCons(env.lookupVariable(SymbolTable4.z14389).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
					break;
				case  169:
					retval = Globals.TRUE;
					break;
				case  170:
					retval = Globals.FALSE;
					break;
				case  167:
					// Calls m4454 with no arguments; this is one of the two branches each RunLoop
					// pass can take.
					retval = env.lookupVariable(SymbolTable4.m4454).apply(Compound.nil,(Flowable)null,globals);
					break;
				case  168:
					retval = LoopStep(env,globals);
					break;
				case  165:
					retval = Globals.TRUE;
					break;
				case  166:
					retval = Globals.FALSE;
					break;
				case  163:
					// Same update of m4418 as UpdateWithFlag, but without setting z14619 around
					// it.
					retval = env.setVariable(SymbolTable4.m4418,
										MUtils.the_sexecuting(SymbolTable4.z14441,env.lookupVariable(SymbolTable4.z14347)).
											apply(env.lookupVariable(SymbolTable4.m4456).
												crossCons((Flowable)Compound.nil),(Flowable)null,globals));
					break;
				case  164:
					retval = UpdateWithFlag(env,globals);
					break;
				case  161:
					retval = Globals.TRUE;
					break;
				case  162:
					retval = MUtils.the_sexecuting(SymbolTable4.z14605,env.lookupVariable(SymbolTable4.m4606)).
									apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).
											crossCons(env.lookupVariable(SymbolTable4.z14389).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
					break;
				case  159:
					retval = Globals.FALSE;
					break;
				case  160:
					// The result of z14607 is itself run through labels 158 and 157, which yield
					// FALSE and TRUE.
					retval = MUtils.the_sexecuting(SymbolTable4.z14607,env.lookupVariable(SymbolTable4.m4606)).
									apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).crossCons((Flowable)Compound.nil),
									(Flowable)null,globals).flatmap(new ifinternalfunction(158,157,this,env,globals));
					break;
				case  157:
					retval = Globals.TRUE;
					break;
				case  158:
					retval = Globals.FALSE;
					break;
			}

			return retval;
		}
		/// <summary>
		/// Matches closure 4's argument list: exactly one element, bound to z14547; any other
		/// shape, including an empty list, gives the empty stream.
		/// </summary>
		public Flowable MatchClosure4Args(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (!(exp==Compound.nil)&&exp.cdr==Compound.nil) {
				cframe=cframe.addBinding(new Binding(SymbolTable4.z14547,(Flowable)exp.car));
				return cframe;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Defines m4528 from m4532 applied to a two-element list: m4534 of z14389, and m4534 of
		/// m4370 and z14389. crossAppend with nil makes the second result the list's tail.
		/// </summary>
		public Flowable Closure4Body(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolTable4.m4528,env.lookupVariable(SymbolTable4.m4532).apply(env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable
				(SymbolTable4.z14389).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons(
										env.lookupVariable(SymbolTable4.m4534).apply(env.lookupVariable(SymbolTable4.m4370).crossCons(env.lookupVariable(SymbolTable4.z14389).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossAppend((Flowable)Compound.nil))
							,(Flowable)null,globals))).forceAllSolutions();

			// Hands a new closure 5, sharing this environment, to z14365 along with m4370. The
			// result is forced and dropped.
			env.lookupVariable(SymbolTable4.z14365).
				apply(new IndexedThunk(5,env,globals).crossCons(env.lookupVariable(SymbolTable4.m4370).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).forceAllSolutions();

			// The second z14365 call, with closure 6, is not forced here. Its result goes to
			// z14529 as that call's whole argument list.
			return env.lookupVariable(SymbolTable4.z14529).
				apply(env.lookupVariable(SymbolTable4.z14365).
						apply(new IndexedThunk(6,env,globals).crossCons(env.lookupVariable(SymbolTable4.m4370).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).
						crossAppend((Flowable)Compound.nil),(Flowable)null,globals);
		}
		/// <summary>
		/// Same one-element match as closure 5, binding z14367.
		/// </summary>
		public Flowable MatchClosure6Args(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (!(exp==Compound.nil)&&exp.cdr==Compound.nil) {
				cframe=cframe.addBinding(new Binding(SymbolTable4.z14367,(Flowable)exp.car));
				return cframe;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Reads z14527, sends it through EvaluateConditionWithFallback (call label 2), then
		/// through the label 178/177 pair.
		/// </summary>
		public Flowable Closure6Body(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable4.z14527).
				flatmap(new GenericInternalFunction(this,2,new object[] {env,globals})).
				flatmap(new ifinternalfunction(178,177,this,env,globals));
		}
		/// <summary>
		/// Used by closure 6. A symbolic value cannot be decided, so it throws. FALSE triggers the
		/// fallback: z14583 is applied to the m4356 part of z14367, mapped to FALSE or TRUE by
		/// labels 176/175, then checked again by EvaluateCondition (call label 1). Any other value
		/// passes through unchanged.
		/// </summary>
		public Flowable EvaluateConditionWithFallback(Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			
			if (arg==Globals.FALSE) {
				return env.lookupVariable(SymbolTable4.z14583).apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).crossCons((Flowable)Compound.nil),(Flowable)null,globals).
					flatmap(new ifinternalfunction(176,175,this,env,globals)).
					flatmap(new GenericInternalFunction(this,1,new object[]{env,globals}));
			}

			return arg;
		}
		/// <summary>
		/// Final check of a condition value: it throws on a symbolic value and otherwise returns
		/// the value, with FALSE returned as Globals.FALSE itself.
		/// </summary>
		public Flowable EvaluateCondition(Sexp arg, Environment env, Globals globals)
		{
			if (arg.symbolicP())
				throw new UnknownErrorException("Condition not reducible to constant");
			
			if (arg==Globals.FALSE) {
				return Globals.FALSE;
			}

			return arg;
		}
		public Flowable MatchClosure5Args(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (!(exp==Compound.nil)&&exp.cdr==Compound.nil) {
				cframe=cframe.addBinding(new Binding(SymbolTable4.z14367,(Flowable)exp.car));
				return cframe;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Applies z14583 to the m4356 part of z14367; the label 174/173 pair decides whether
		/// z14633 of m4606 is called with that same part.
		/// </summary>
		public Flowable Closure5Body(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable4.z14583).
					apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).
						crossCons((Flowable)Compound.nil),(Flowable)null,globals).
					flatmap(new ifinternalfunction(174,173,this,env,globals));
		}
		/// <summary>
		/// Closure 2 takes no arguments; it only hands a new closure 3 with m4370 to z14365.
		/// </summary>
		public Flowable Closure2Body(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable4.z14365).
									apply(new IndexedThunk(3,env,globals).crossCons(env.lookupVariable(SymbolTable4.m4370).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
		}
		public Flowable MatchClosure3Args(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (!(exp==Compound.nil)&&exp.cdr==Compound.nil) {
				cframe=cframe.addBinding(new Binding(SymbolTable4.z14367,(Flowable)exp.car));
				return cframe;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// z14607's result is mapped to FALSE or TRUE by labels 170/169, then the 172/171 pair may
		/// call z14605 of m4606 with the m4356 part of z14367 and z14389.
		/// </summary>
		public Flowable Closure3Body(Environment env, Globals globals)
		{
			return MUtils.the_sexecuting(SymbolTable4.z14607,env.lookupVariable(SymbolTable4.m4606)).
						apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).crossCons((Flowable)Compound.nil),(Flowable)null,globals).
										flatmap(new ifinternalfunction(170,169,this,env,globals)).
										flatmap(new ifinternalfunction(172,171,this,env,globals));
		}
		/// <summary>
		/// Closure 0 needs exactly one argument, and it must pass AMHelper.isType for z14461. A
		/// wrong type gives the empty stream just as a wrong count does, so apply then takes its
		/// fallback path.
		/// </summary>
		public Flowable MatchClosure0Args(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (!(exp==Compound.nil)&&exp.cdr==Compound.nil) {
				if (AMHelper.isType(SymbolTable4.z14461,exp.car,env,globals))
					cframe=cframe.addBinding(new Binding(SymbolTable4.m4456,(Flowable)exp.car));
				else
					return KStream.theEmptyStream;
				return cframe;
			}

			return KStream.theEmptyStream;
		}
		public Flowable Closure0Body(Environment env, Globals globals)
		{
			// Seeds m4418 from z14443 before the loop, so the loop's updates and the final return
			// start from this value.
			env.setVariable(SymbolTable4.m4418,env.lookupVariable(SymbolTable4.z14443).
				apply(Compound.nil,(Flowable)null,globals)).forceAllSolutions();
			env.lookupVariable(SymbolTable4.z14365).
				apply(new IndexedThunk(1,env,globals).crossCons(env.lookupVariable(SymbolTable4.m4370).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).forceAllSolutions();
			// The loop's own result is dropped; closure 0's answer is whatever the loop left in
			// m4418.
			RunLoopScope(env,globals).forceAllSolutions();
			return env.lookupVariable(SymbolTable4.m4418);
		}
		/// <summary>
		/// Opens a child environment holding the loop's working state: z14347 from z14445, and
		/// m4446 starting as m4370. LoopStep later changes both with setVariable.
		/// </summary>
		public Flowable RunLoopScope(Environment env, Globals globals)
		{
			env = new Environment(env);
			((Sexp)env.defineVariable(SymbolTable4.z14347,env.lookupVariable(SymbolTable4.z14445).apply(Compound.nil,(Flowable)null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(SymbolTable4.m4446,env.lookupVariable(SymbolTable4.m4370))).forceAllSolutions();
			return RunLoopInner(env,globals);
		}
		/// <summary>
		/// Adds one more environment level and always returns nil once the guarded loop has been
		/// forced.
		/// </summary>
		public Flowable RunLoopInner(Environment env, Globals globals)
		{
			env = new Environment(env);
			RunLoopGuarded(env,globals).forceAllSolutions();
			return Compound.nil;
		}
		/// <summary>
		/// Maps a Kablok throw to a value. If its type is not the quoted m4452, the same exception
		/// object is rethrown to outer handlers; otherwise its contents become the result.
		/// </summary>
		public Flowable HandleThrown(UserThrownKablokException c, Environment env, Globals globals)
		{
			if (MatchThrownType(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)
				throw(c);
			return c.getContents();
		}
		/// <summary>
		/// Empty or single-element results are returned as they are. Otherwise the head is
		/// interleaved with a promise for call label 0, which takes the tail later under the same
		/// throw handling, so throws raised while forcing later elements are caught too.
		/// </summary>
		public Flowable InterleaveResult(Flowable result, Environment env, Globals globals)
		{
			if (result==KStream.theEmptyStream || result.isSingletonStream())
				return result;
			else
				return (result.getHead()).interleave(new GenericPromise(this, 0, new object[] {result,env,globals}));
		}
		/// <summary>
		/// A caught throw replaces the loop result completely. InterleaveResult is used only when
		/// nothing was thrown, which is why retval starts null.
		/// </summary>
		public Flowable RunLoopGuarded(Environment env, Globals globals)
		{
			Flowable result = null;
			Flowable retval = null;

			try {
				result=RunLoop(env,globals);
			} catch (UserThrownKablokException e) {
				retval=HandleThrown(e,env,globals);
			}
			if (retval==null)
				retval=InterleaveResult(result,env,globals);

			return retval;
		}
		/// <summary>
		/// Equality with equalp against the quoted symbol m4452. On a match the given frame (here
		/// always PairFrame.nil) is returned, and the empty stream otherwise.
		/// </summary>
		public Flowable MatchThrownType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable result=null;

			if (!exp.equalp(new QuotedAtom(SymbolTable4.m4452)))
				return KStream.theEmptyStream;

			result=cframe;
			return result;
		}
		/// <summary>
		/// flag is never changed, so the loop ends only when an exception propagates;
		/// RunLoopGuarded catches the ones whose type is m4452.
		/// </summary>
		public Flowable RunLoop(Environment env, Globals globals)
		{

			bool flag=true;

			// Each pass applies z14457 to the current m4446, maps the result to FALSE or TRUE
			// (labels 166/165), then runs either LoopStep (168) or a call to m4454 (167).
			while(flag)
				env.lookupVariable(SymbolTable4.z14457).apply(env.lookupVariable(SymbolTable4.m4446).crossCons((Flowable)Compound.nil),(Flowable)null,globals).
					flatmap(new ifinternalfunction(166,165,this,env,globals)).
					flatmap(new ifinternalfunction(168,167,this,env,globals)).forceAllSolutions();

			return Globals.TRUE;
		}
		/// <summary>
		/// One loop iteration inside a fresh child environment; z14347 and m4446 are changed with
		/// setVariable, not defined anew here.
		/// </summary>
		public Flowable LoopStep(Environment env, Globals globals)
		{
			

			env = new Environment(env);

			// z14347 must be computed before m4446 advances, because it is derived from the old
			// m4446 value; swapping these two steps would read the next value instead.
			env.setVariable(SymbolTable4.z14347,env.lookupVariable(SymbolTable4.z14349)
				.apply(env.lookupVariable(SymbolTable4.m4446).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();

			// Replaces m4446 with m4350 applied to its old value; the next RunLoop pass tests this
			// new value with z14457.
			env.setVariable(SymbolTable4.m4446,env.lookupVariable(SymbolTable4.m4350)
				.apply(env.lookupVariable(SymbolTable4.m4446).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();
			// m4620 chooses, through labels 164/163, whether m4418 is updated with z14619 set
			// around the update or directly.
			return env.lookupVariable(SymbolTable4.m4620).
				flatmap(new ifinternalfunction(164,163,this,env,globals));
		}
		/// <summary>
		/// Sets z14619 to TRUE, recomputes m4418 as z14441 of z14347 applied to the bound argument
		/// m4456, then resets z14619 to FALSE. The reset's result is what this returns.
		/// </summary>
		public Flowable UpdateWithFlag(Environment env, Globals globals)
		{
			env.setVariable(SymbolTable4.z14619,Globals.TRUE).forceAllSolutions();
			env.setVariable(SymbolTable4.m4418,MUtils.the_sexecuting(SymbolTable4.z14441,env.lookupVariable(SymbolTable4.z14347)).
				apply(env.lookupVariable(SymbolTable4.m4456).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();
			return env.setVariable(SymbolTable4.z14619,Globals.FALSE);
		}
		public Flowable MatchClosure1Args(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (!(exp==Compound.nil)&&exp.cdr==Compound.nil) {
				cframe=cframe.addBinding(new Binding(SymbolTable4.z14367,(Flowable)exp.car));
				return cframe;
			}

			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Applies z14583 to the m4356 part of z14367. The 160/159 pair may call z14607, and the
		/// 162/161 pair may call z14605 with z14389.
		/// </summary>
		public Flowable Closure1Body(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable4.z14583).apply(MUtils.the_sexecuting(SymbolTable4.m4356,env.lookupVariable(SymbolTable4.z14367)).crossCons((Flowable)Compound.nil),(Flowable)null,globals).
					flatmap(new ifinternalfunction(160,159,this,env,globals)).
					flatmap(new ifinternalfunction(162,161,this,env,globals));
		}

		/// <summary>
		/// Callback entry for GenericPromise and GenericInternalFunction objects. state holds what
		/// was captured at creation: for label 0 the stream, environment and globals; for labels 1
		/// and 2 the environment and globals.
		/// </summary>
		public override Flowable call(int label, object [] state, Sexp arg)
		{
			Flowable result=null;

			switch (label) {
				case 0: {
					Flowable result_1=null;
					Flowable retval=null;
					try {
						// Taking the tail can run interpreted code, so a throw here gets the same
						// HandleThrown treatment as in RunLoopGuarded; otherwise the tail is
						// interleaved again, one element at a time.
						result_1=((Flowable)state[0]).tail();
					} catch (UserThrownKablokException e) {
						retval=HandleThrown(e,(Environment)state[1],(Globals)state[2]);
					}
					if (retval==null)
						retval=InterleaveResult(result_1,(Environment)state[1],(Globals)state[2]);
					
					result=retval;
				}
				break;

				case 1:
					result=EvaluateCondition(arg,(Environment)state[0],(Globals)state[1]);
				break;

				case 2:
					result=EvaluateConditionWithFallback(arg,(Environment)state[0],(Globals)state[1]);
				break;
			}

			return result;
		}

		/// <summary>
		/// Selects which matcher and body apply runs; only ids 0 to 6 are handled.
		/// </summary>
		private int closureid=0;
		/// <summary>
		/// Only env is passed on to the base closure; globals is not kept, and each apply call
		/// supplies its own.
		/// </summary>
		public IndexedThunk(int cid,Environment env,Globals globals):base(env)
		{
			closureid=cid;
		}
		/// <summary>
		/// Runs the selected closure on args in env extended by the matched frame. An id outside 0
		/// to 6 leaves cframe and retval null, and null is returned.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Flowable retval=null;
			Flowable cframe=null;

			switch (closureid) {
				case 6:
					cframe=MatchClosure6Args(args,env,globals);
					if (cframe!=KStream.theEmptyStream)
						retval=Closure6Body(env.adjoin((Frame)cframe.getHead()),globals);
				break;
				case 5:
					cframe=MatchClosure5Args(args,env,globals);
					if (cframe!=KStream.theEmptyStream)
						retval=Closure5Body(env.adjoin((Frame)cframe.getHead()),globals);
				break;
				case 3:
					cframe=MatchClosure3Args(args,env,globals);
					if (cframe!=KStream.theEmptyStream)
						retval=Closure3Body(env.adjoin((Frame)cframe.getHead()),globals);
				break;
				case 1:
					cframe=MatchClosure1Args(args,env,globals);
					if (cframe!=KStream.theEmptyStream)
						retval=Closure1Body(env.adjoin((Frame)cframe.getHead()),globals);
				break;
				case 4:
					cframe=MatchClosure4Args(args,env,globals);
					if (cframe!=KStream.theEmptyStream)
						retval=Closure4Body(env.adjoin((Frame)cframe.getHead()),globals);
				break;
				// Closure 2 accepts only an empty argument list and binds nothing, so it extends
				// env with the empty frame.
				case 2:
					if(args==Compound.nil){
						cframe=PairFrame.nil;
						retval=Closure2Body(env.adjoin((Frame)cframe.getHead()),globals);
					} else cframe=KStream.theEmptyStream;
				break;
				case 0:
					cframe=MatchClosure0Args(args,env,globals);
					if (cframe!=KStream.theEmptyStream)
						retval=Closure0Body(env.adjoin((Frame)cframe.getHead()),globals);
				break;
			}
			// Fallback when the arguments did not match. If exp is the symbol m4364, the result is
			// the empty stream; any other symbol is returned as the result; anything else throws
			// OutOfTheLanguageException.
			if (cframe==KStream.theEmptyStream) {
				if (exp == SymbolTable4.m4364)
					retval=KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					retval=exp;
				else
					throw new OutOfTheLanguageException(exp);
			}
			return retval;
		}
	}
}
