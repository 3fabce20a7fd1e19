/*
 * Implements five interpreted closure bodies in one class, chosen by an integer id. Each id
 * matches its argument list into a fresh frame, adjoins that frame to the captured environment,
 * and evaluates a body of calls to functions looked up by symbol. The bodies do the following:
 * define z1155; split a string into four marker-separated fields; create an id 3 closure; forward
 * two terms to m212; and update m144, either by rebuilding a matched entry or by prepending a new
 * one. Matching produces lazy streams of frames, and the empty stream means failure. Resumable
 * matcher steps are packed as labelled continuations that re-enter the object through call, so the
 * label numbers in call and in the matchers must agree.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;

namespace Zenletia.PHPCA
{
  namespace Closures3
  {
	/// <summary>
	/// One class serves all five bodies: closureid picks the body in apply, and BuildPairRule
	/// creates further instances of this type with id 3.
	/// </summary>
	[Serializable]
	public class ProfilerClosure : ClosureAtom
	{
		/// <summary>
		/// Selects the argument pattern and body that apply runs; a value outside 0 to 4 matches no
		/// case, so apply returns null.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The environment passed to the base becomes this.env, the scope each body extends with
		/// its argument frame; globals is not stored.
		/// </summary>
		public ProfilerClosure(int cid,Environment env, Globals globals):base(env)
		{
			this.closureid = cid;
		}

		/// <summary>
		/// Each case first binds args into a frame or yields the empty stream, and runs the body in
		/// this.env plus that frame only on success. Example: id 1 called with one argument binds
		/// it as m168 and runs ProcessQuery; called with two, BindSingle fails and the fallback
		/// below decides the result from exp.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			// initializeExp is the value returned; resultExp holds the argument frame, or the
			// empty stream as the failure signal checked after the switch.
			Flowable initializeExp = null;
			Flowable resultExp = null;
			switch (this.closureid)
			{
			case 0:
				// Id 0 accepts only the empty argument list and binds nothing, so its body runs in
				// an empty frame adjoined to the environment.
				if (args == Compound.nil)
				{
					resultExp = PairFrame.nil;
					initializeExp = InstallRules(this.env.adjoin((Frame)resultExp.getHead()), globals);
				}
				else
				{
					// Any argument makes id 0 fail, which sends control to the fallback below.
					resultExp = KStream.theEmptyStream;
				}
				break;
			case 1:
				resultExp = BindSingle(args, this.env, globals);
				if (resultExp != KStream.theEmptyStream)
				{
					initializeExp = ProcessQuery(this.env.adjoin((Frame)resultExp.getHead()), globals);
				}
				break;
			case 2:
				resultExp = BindPairAtoms(args, this.env, globals);
				if (resultExp != KStream.theEmptyStream)
				{
					initializeExp = BuildPairRule(this.env.adjoin((Frame)resultExp.getHead()), globals);
				}
				break;
			case 3:
				resultExp = BindTwoTerms(args, this.env, globals);
				if (resultExp != KStream.theEmptyStream)
				{
					initializeExp = ApplyTwoTerms(this.env.adjoin((Frame)resultExp.getHead()), globals);
				}
				break;
			case 4:
				resultExp = BindPair(args, this.env, globals);
				if (resultExp != KStream.theEmptyStream)
				{
					initializeExp = ExecuteRule(this.env.adjoin((Frame)resultExp.getHead()), globals);
				}
				break;
			}
			// On a failed argument match the result depends on exp: the m326 symbol gives the
			// empty stream, any other SymbolAtom is returned unchanged, and anything else throws
			// OutOfTheLanguageException.
			if (resultExp == KStream.theEmptyStream)
			{
				if ((exp == SymbolTable3.m326))
				{
					initializeExp = KStream.theEmptyStream;
				}
				else
					if (exp is SymbolAtom)
				{
					initializeExp = exp;
				}
				else
				{
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
				}
			}
			return initializeExp;
		}

		/// <summary>
		/// Continuation entry point for the GenericInternalFunction and GenericPromise objects
		/// created by the matchers below. label picks the matcher, and state holds the arguments
		/// packed at creation, in the same order. For flatmap continuations, arg is the frame from
		/// the previous step; label 5 ignores arg and restarts from its saved frame.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable exp = null;
			switch (label)
			{
			
			// Labels 0 to 3 resume a field loop at the saved position exp with the original start
			// iseg, so the re-created segment still covers the characters consumed before the
			// split.
			case 0:
				exp=MatchSegmentDefault((Compound)state[0], (Compound)state[1], (Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			
			case 1:
				exp=MatchSegmentStar((Compound)state[0], (Compound)state[1], (Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			
			case 2:
				exp=MatchSegmentPlus((Compound)state[0], (Compound)state[1], (Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			
			case 3:
				exp=MatchSegmentList((Compound)state[0], (Compound)state[1], (Frame)arg,(Environment)state[2],(Globals)state[3]);
				break;
			
			case 4:
				// Label 4 binds the rest of the list after a matched entry.
				exp=BindRemainder((Compound)state[0], (Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			
			case 5:
				// Label 5 moves one position past the split point that already produced a match,
				// so the next candidate entry is tried only when the stream tail is demanded.
				exp=MatchSegmentSequence(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
			
			case 6:
				// Label 6 checks the arguments left after the segment search.
				exp=MatchUnaryFact((Compound)state[0], (Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			
			}
			return exp;
		}

		/// <summary>
		/// Argument pattern for id 4: exactly two arguments, bound as m226 and m168 in that order;
		/// any other count fails with the empty stream.
		/// </summary>
		public Flowable BindPair(Compound exp, Environment env, Globals globals)
		{
			Frame newframe = PairFrame.nil;
			if (exp.Length() == 2)
			{
				newframe = newframe.addBinding(new Binding(SymbolTable3.m226, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				newframe = newframe.addBinding(new Binding(SymbolTable3.m168, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				return newframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Body of id 4, whose steps must run in this order because each changes the environment.
		/// First z1225 is called on the m168 value. Then z1145 becomes z1139 applied to m226
		/// followed by the spliced elements of the old z1145. Then AssertClause updates m144, and
		/// finally the result of calling m152 with no arguments is returned. forceAllSolutions
		/// drains each lazy result so its effects occur before the next step.
		/// </summary>
		public Flowable ExecuteRule(Environment env, Globals globals)
		{
			((Flowable)env.lookupVariable(SymbolTable3.z1225).apply(((Flowable)env.lookupVariable(SymbolTable3.m168).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
			((Flowable)env.setVariable(SymbolTable3.z1145,
			((Flowable)env.lookupVariable(SymbolTable3.z1139).apply(((Flowable)env.lookupVariable(SymbolTable3.m226).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1145).crossAppend((Flowable)Compound.nil))),(Flowable)null,globals)))).forceAllSolutions();
			((Flowable)AssertClause(env, globals)).forceAllSolutions();
			return ((Flowable)env.lookupVariable(SymbolTable3.m152).apply(((Compound)Compound.nil),(Flowable)null,globals));
		}

		/// <summary>
		/// Calls z1229 on m144 and m226, then matches the result against the form (z1229 segment
		/// key), where the segment holds a (z1239 key fields) entry. On a match, m144 becomes z1139
		/// applied to the prefix z1251, a rebuilt entry and the suffix z1241. Otherwise a new z1239
		/// entry of m226 and m138 is placed before the spliced old elements of m144.
		/// </summary>
		public Flowable AssertClause(Environment env, Globals globals)
		{
			// Only the head of the z1229 result is inspected; later solutions are ignored.
			Sexp exp = ((Flowable)env.lookupVariable(SymbolTable3.z1229).apply(((Flowable)env.lookupVariable(SymbolTable3.m144).crossCons((Flowable)env.lookupVariable(SymbolTable3.m226).crossCons((Flowable)Compound.nil))),(Flowable)null,globals)).getHead();
			Flowable stream = null;
			Frame newframe = PairFrame.nil;
			if ((stream = MatchFunctor(exp, newframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)stream.getHead());
				// The rebuilt entry keeps its key z1233 and five fields. Its first field is
				// replaced by m212 applied to the old first field and m140, and z1201, m198, z1195
				// and m192 are kept in place.
				return ((Flowable)env.setVariable(SymbolTable3.m144,
				((Flowable)env.lookupVariable(SymbolTable3.z1139).apply(((Flowable)env.lookupVariable(SymbolTable3.z1251).crossAppend((Flowable)env.lookupVariable(SymbolTable3.z1239).apply(((Flowable)env.lookupVariable(SymbolTable3.z1233).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1139).apply(((Flowable)env.lookupVariable(SymbolTable3.m212).apply(((Flowable)env.lookupVariable(SymbolTable3.m234).crossCons((Flowable)((Sexp)ResourceStrings.m140).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1201).crossCons((Flowable)env.lookupVariable(SymbolTable3.m198).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1195).crossCons((Flowable)env.lookupVariable(SymbolTable3.m192).crossCons((Flowable)Compound.nil)))))),(Flowable)null,globals).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1241).crossAppend((Flowable)Compound.nil)))),(Flowable)null,globals))));
			}
			else
			{
				// With no match, an empty frame is adjoined, so only names already in env are
				// visible to the new-entry branch.
				stream = PairFrame.nil;
				env = env.adjoin((Frame)stream.getHead());
				return ((Flowable)env.setVariable(SymbolTable3.m144,
				((Flowable)env.lookupVariable(SymbolTable3.z1139).apply(((Flowable)env.lookupVariable(SymbolTable3.z1239).apply(((Flowable)env.lookupVariable(SymbolTable3.m226).crossCons((Flowable)env.lookupVariable(SymbolTable3.m138).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.m144).crossAppend((Flowable)Compound.nil))),(Flowable)null,globals))));
			}
		}

		/// <summary>
		/// Succeeds only when wfeFunctorCheckExpression accepts exp as a form headed by z1229;
		/// matching then continues on that form's arguments.
		/// </summary>
		public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)SymbolTable3.z1229)) != null)
			{
				return MatchConjunction(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// The first argument must be a segment that is searched for an entry; each frame from that
		/// search goes through label 6, which checks the remaining arguments. An empty argument
		/// list fails.
		/// </summary>
		public Flowable MatchConjunction(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				Flowable exp1 = MatchSegment(exp.car,cframe,env,globals);
				
				return exp1.flatmap((InternalFunction)new GenericInternalFunction(this,6, new object[]{exp.cdr, env, globals}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Requires exactly one remaining argument, equalp to the key bound as z1233 by
		/// MatchListPattern, so the key in the form selects which entry may match. Example: for
		/// arguments (seg k), an entry (z1239 k fields) in seg passes; an entry with another key is
		/// rejected and the search moves on.
		/// </summary>
		public Flowable MatchUnaryFact(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil) && ((Compound)exp.cdr == Compound.nil) && ((Frame)cframe).getBinding(SymbolTable3.z1233).firstValue().equalp((Sexp)exp.car))
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Only a SegmentAtom qualifies, and its element list is what gets searched.
		/// </summary>
		public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is SegmentAtom)
			{
				return MatchSegmentItems(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchSegmentItems(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentSequence(exp,exp,cframe,env,globals);
		}

		/// <summary>
		/// Tries each position of the list as the candidate entry, binding z1251 to the prefix from
		/// iseg up to that position. The SegmentAtom is shared with the frame, so setEnd after each
		/// failed position widens the prefix already bound. At the first matching position, its
		/// matches are interleaved with a label 5 promise that restarts one position later from the
		/// frame saved before the prefix binding. Example: in (a b c) with only b matching, z1251 =
		/// (a) and z1241 = (c).
		/// </summary>
		public Flowable MatchSegmentSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame newframe = cframe;
			Flowable stream=null;
			SegmentAtom s = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolTable3.z1251, (Flowable)s));
			while (exp != Compound.nil)
			{
				if ((stream = MatchElement(exp,cframe,env,globals)) != KStream.theEmptyStream)
				{
					return stream.interleave((Forzable)new GenericPromise(this,5, new object[]{exp, iseg, newframe, env, globals}));
				}
				exp = exp.cdr;
				s.setEnd(exp);
			}
			// Past the last position, MatchElement on the empty list returns the empty stream, so
			// a list with no matching entry fails.
			return MatchElement(exp,cframe,env,globals);
		}

		/// <summary>
		/// Matches the element at the current position as an entry, then through label 4 binds
		/// z1241 to everything after it.
		/// </summary>
		public Flowable MatchElement(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				Flowable exp1 = MatchList(exp.car,cframe,env,globals);
				
				return exp1.flatmap((InternalFunction)new GenericInternalFunction(this,4, new object[]{exp.cdr, env, globals}));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable BindRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindRestSegment(exp,exp,cframe,env,globals);
		}

		public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// z1241 is the segment from exp to the end of the list; an entry in last position
			// gives an empty suffix.
			return cframe = cframe.addBinding(new Binding(SymbolTable3.z1241, (Flowable)new SegmentAtom(exp, Compound.nil)));
		}

		/// <summary>
		/// An entry must be a form headed by the z1239 symbol.
		/// </summary>
		public Flowable MatchList(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,(Sexp)SymbolTable3.z1239)) != null)
			{
				return MatchListPattern(((Compound)exp).cdr,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// An entry's arguments must be exactly a key and a segment. The key is bound as z1233; a
		/// second argument that is not a segment, or a wrong count, fails.
		/// </summary>
		public Flowable MatchListPattern(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			
			if (exp.Length() == 2)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable3.z1233, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				
				if(((Compound)exp).car is SegmentAtom)
				{										
					Flowable tmpFlowable = MatchFiveTuple(((SegmentAtom)((Compound)exp).car).segmentValue(),cframe,env,globals);
					
					// A field list of the wrong length fails the whole entry, so the frame with
					// the key binding is discarded.
					if (tmpFlowable == KStream.theEmptyStream)
						return KStream.theEmptyStream;
					cframe = (Frame)tmpFlowable;
				}
				else
				{
					return KStream.theEmptyStream;
				}
									
				exp=((Compound)exp).cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Binds the five fields by position, in order, as m234, z1201, m198, z1195 and m192; a
		/// list of any other length fails without binding anything.
		/// </summary>
		public Flowable MatchFiveTuple(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			
			if (exp.Length() == 5)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable3.m234, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				cframe = cframe.addBinding(new Binding(SymbolTable3.z1201, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				cframe = cframe.addBinding(new Binding(SymbolTable3.m198, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				cframe = cframe.addBinding(new Binding(SymbolTable3.z1195, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				cframe = cframe.addBinding(new Binding(SymbolTable3.m192, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Argument pattern for id 2: exactly two arguments, bound as z1217 and m218.
		/// </summary>
		public Flowable BindPairAtoms(Compound exp, Environment env, Globals globals)
		{
			Frame newframe = PairFrame.nil;
			if (exp.Length() == 2)
			{
				newframe = newframe.addBinding(new Binding(SymbolTable3.z1217, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				newframe = newframe.addBinding(new Binding(SymbolTable3.m218, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				return newframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Body of id 2: calls m210 with a new id 3 closure, z1217, and m164 applied to m218. The
		/// closure captures env after the argument frame was adjoined, so z1217 and m218 stay
		/// visible inside it.
		/// </summary>
		public Flowable BuildPairRule(Environment env, Globals globals)
		{
			return ((Flowable)env.lookupVariable(SymbolTable3.m210).apply(((Flowable)new ProfilerClosure(3,env,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1217).crossCons((Flowable)env.lookupVariable(SymbolTable3.m164).apply(((Flowable)env.lookupVariable(SymbolTable3.m218).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)))),(Flowable)null,globals));
		}

		/// <summary>
		/// Argument pattern for id 3: exactly two arguments, bound as z1213 and m214.
		/// </summary>
		public Flowable BindTwoTerms(Compound exp, Environment env, Globals globals)
		{
			Frame newframe = PairFrame.nil;
			if (exp.Length() == 2)
			{
				newframe = newframe.addBinding(new Binding(SymbolTable3.z1213, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				newframe = newframe.addBinding(new Binding(SymbolTable3.m214, (Flowable)((Compound)exp).car));
				exp=((Compound)exp).cdr;
				return newframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// Body of id 3: passes both arguments to m212 in the order given.
		/// </summary>
		public Flowable ApplyTwoTerms(Environment env, Globals globals)
		{
			return ((Flowable)env.lookupVariable(SymbolTable3.m212).apply(((Flowable)env.lookupVariable(SymbolTable3.z1213).crossCons((Flowable)env.lookupVariable(SymbolTable3.m214).crossCons((Flowable)Compound.nil))),(Flowable)null,globals));
		}

		/// <summary>
		/// Argument pattern for id 1: a list of exactly one element, bound as m168; nil and longer
		/// lists fail.
		/// </summary>
		public Flowable BindSingle(Compound exp, Environment env, Globals globals)
		{
			Frame newframe = PairFrame.nil;
			if ((exp != Compound.nil) && ((Compound)exp.cdr == Compound.nil))
			{
				newframe = newframe.addBinding(new Binding(SymbolTable3.m168, (Flowable)((Compound)exp).car));
				return newframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable ProcessQuery(Environment env, Globals globals)
		{
			return ProcessQueryBody(env, globals);
		}

		/// <summary>
		/// Splits the string in m168 into four fields. On success it calls z1139 with the z1141
		/// resource string and one value per field: each field's characters are spliced into a
		/// z1205 call and the result is passed to m204. The first field's value is further combined
		/// with m140 through m160. A non-string, or a string without the three markers, gives
		/// Globals.FALSE.
		/// </summary>
		public Flowable ProcessQueryBody(Environment env, Globals globals)
		{
			// Only the first value of m168 is read.
			Sexp exp = ((Flowable)env.lookupVariable(SymbolTable3.m168)).getHead();
			Flowable stream = null;
			Frame newframe = PairFrame.nil;
			if ((stream = MatchStringAtom(exp, newframe,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)stream.getHead());
				return ((Flowable)env.lookupVariable(SymbolTable3.z1139).apply(((Flowable)((Sexp)ResourceStrings.z1141).crossCons((Flowable)env.lookupVariable(SymbolTable3.m160).apply(((Flowable)env.lookupVariable(SymbolTable3.m204).apply(((Flowable)env.lookupVariable(SymbolTable3.z1205).apply(((Flowable)env.lookupVariable(SymbolTable3.z1201).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)((Sexp)ResourceStrings.m140).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.m204).apply(((Flowable)env.lookupVariable(SymbolTable3.z1205).apply(((Flowable)env.lookupVariable(SymbolTable3.m198).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.m204).apply(((Flowable)env.lookupVariable(SymbolTable3.z1205).apply(((Flowable)env.lookupVariable(SymbolTable3.z1195).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.m204).apply(((Flowable)env.lookupVariable(SymbolTable3.z1205).apply(((Flowable)env.lookupVariable(SymbolTable3.m192).crossAppend((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil)))))),(Flowable)null,globals));
			}
			else
			{
				return Globals.FALSE;
			}
		}

		/// <summary>
		/// Only a StringAtom qualifies; its characters become the list the field matchers walk.
		/// </summary>
		public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is StringAtom)
			{
				return MatchCharList(((StringAtom)exp).toCharList(),cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public Flowable MatchCharList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentList(exp,exp,cframe,env,globals);
		}

		/// <summary>
		/// First of four chained field matchers with the same shape. It binds z1201 to a segment
		/// starting at iseg, consumes characters while they differ from the m172 marker, and widens
		/// the segment with setEnd after each one. At the first marker it hands the rest to
		/// SkipMarker. Example: for x y M z M M w, with M the marker, z1201 = x y, m198 = z, z1195
		/// is empty and m192 = w.
		/// </summary>
		public Flowable MatchSegmentList(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable stream = null;
			Frame newframe = cframe;
			SegmentAtom s = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolTable3.z1201, (Flowable)s));
			while (exp != Compound.nil)
			{
				// Item tests use newframe, which lacks the segment binding, while the hand-offs
				// below pass cframe so the binding is kept.
				if ((stream = MatchOptionalItem(exp.car, newframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (stream.isSingletonStream())
					{
						newframe = (Frame)stream.getHead();
					}
					else
					{
						// A result with several frames resumes through label 3 for each one,
						// keeping iseg so the segment still starts at the field's first character.
						return stream.flatmap((InternalFunction)new GenericInternalFunction(this,3, new object[]{exp, iseg, env, globals}));
					}
				}
				else
				{
					return SkipMarker(exp, cframe, env, globals);
				}
				s.setEnd(exp);
			}
			// Reaching the end of the characters without a marker makes SkipMarker fail, so the
			// whole split fails.
			return SkipMarker(exp, cframe, env, globals);
		}

		/// <summary>
		/// Inverts ExpectMarkerItem: returns the frame for any character other than the marker and
		/// fails on the marker itself.
		/// </summary>
		public Flowable MatchOptionalItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (ExpectMarkerItem(exp, cframe, env, globals) != KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		/// <summary>
		/// Requires the marker at the current position, drops it and starts the second field after
		/// it; an exhausted list fails.
		/// </summary>
		public Flowable SkipMarker(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil) && (exp.car.equalp((Sexp)ResourceStrings.m172)))
			{
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return MatchSegmentPlus(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Second field, bound as m198, built like the first one and resumed through label 2; it
		/// may be empty when two markers are adjacent.
		/// </summary>
		public Flowable MatchSegmentPlus(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable stream = null;
			Frame newframe = cframe;
			SegmentAtom s = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolTable3.m198, (Flowable)s));
			while (exp != Compound.nil)
			{
			    
				if ((stream = MatchOneItem(exp.car, newframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					
					if (stream.isSingletonStream())
					{
						newframe = (Frame)stream.getHead();
					}
					else
					{
						return stream.flatmap((InternalFunction)new GenericInternalFunction(this,2, new object[]{exp, iseg, env, globals}));
					}
				}
				else
				{
					return SkipMarkerAndMatch(exp, cframe, env, globals);
				}
				s.setEnd(exp);
			}
			return SkipMarkerAndMatch(exp, cframe, env, globals);
		}

		/// <summary>
		/// Inverts ExpectMarkerValue, so the second field stops at the next marker.
		/// </summary>
		public Flowable MatchOneItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (ExpectMarkerValue(exp, cframe, env, globals) != KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		/// <summary>
		/// Drops the second marker and starts the third field; without it the split fails.
		/// </summary>
		public Flowable SkipMarkerAndMatch(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil) && (exp.car.equalp((Sexp)ResourceStrings.m172)))
			{
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return MatchSegmentStar(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Third field, bound as z1195, resumed through label 1.
		/// </summary>
		public Flowable MatchSegmentStar(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable stream = null;
			Frame newframe = cframe;
			SegmentAtom s = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolTable3.z1195, (Flowable)s));
			while (exp != Compound.nil)
			{
				if ((stream = MatchItemOptional(exp.car, newframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (stream.isSingletonStream())
					{
						newframe = (Frame)stream.getHead();
					}
					else
					{
						return stream.flatmap((InternalFunction)new GenericInternalFunction(this,1, new object[]{exp, iseg, env, globals}));
					}
				}
				else
				{
					return MatchMarkerRest(exp, cframe, env, globals);
				}
				s.setEnd(exp);
			}
			return MatchMarkerRest(exp, cframe, env, globals);
		}

		/// <summary>
		/// Inverts ExpectMarker, so the third field stops at the next marker.
		/// </summary>
		public Flowable MatchItemOptional(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (ExpectMarker(exp, cframe, env, globals) != KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		/// <summary>
		/// Drops the third marker and starts the last field.
		/// </summary>
		public Flowable MatchMarkerRest(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if ((exp != Compound.nil) && (exp.car.equalp((Sexp)ResourceStrings.m172)))
			{
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return MatchSegmentDefault(exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// Last field, bound as m192, resumed through label 0. It must run to the end of the list,
		/// so a fourth marker makes MatchEndOfList fail.
		/// </summary>
		public Flowable MatchSegmentDefault(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable stream = null;
			Frame newframe = cframe;
			SegmentAtom s = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(SymbolTable3.m192, (Flowable)s));
			while (exp != Compound.nil)
			{
				if ((stream = MatchItem(exp.car, newframe, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if (stream.isSingletonStream())
					{
						newframe = (Frame)stream.getHead();
					}
					else
					{
						return stream.flatmap((InternalFunction)new GenericInternalFunction(this,0, new object[]{exp, iseg, env, globals}));
					}
				}
				else
				{
					return MatchEndOfList(exp, cframe, env, globals);
				}
				s.setEnd(exp);
			}
			return MatchEndOfList(exp, cframe, env, globals);
		}

		/// <summary>
		/// Inverts RequireMarker, so a marker inside the last field ends its loop early.
		/// </summary>
		public Flowable MatchItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (RequireMarker(exp, cframe, env, globals) != KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		/// <summary>
		/// Succeeds only when the whole character list has been consumed.
		/// </summary>
		public Flowable MatchEndOfList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
			{
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// RequireMarker, ExpectMarker, ExpectMarkerValue and ExpectMarkerItem are identical: each
		/// compares with ResourceStrings.m172 by equalp, returning the frame on equality and the
		/// empty stream otherwise.
		/// </summary>
		public Flowable RequireMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!exp.equalp((Sexp)ResourceStrings.m172))
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		public Flowable ExpectMarker(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!exp.equalp((Sexp)ResourceStrings.m172))
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		public Flowable ExpectMarkerValue(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!exp.equalp((Sexp)ResourceStrings.m172))
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		public Flowable ExpectMarkerItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (!exp.equalp((Sexp)ResourceStrings.m172))
			{
				return KStream.theEmptyStream;
			}
			else
			{
				return cframe;
			}
		}

		/// <summary>
		/// Body of id 0. It defines z1155 as m156 applied to the z1157 resource string, a nested
		/// value and the m162 resource string. The nested value is m158 of z1159, which is applied
		/// to m160 of (a fresh m150 result and z1151) together with z1161. z1151 is reset to a new
		/// m150 result only after that, so the definition sees the old z1151.
		/// </summary>
		public Flowable InstallRules(Environment env, Globals globals)
		{
			((Flowable)env.defineVariable(SymbolTable3.z1155,
			((Flowable)env.lookupVariable(SymbolTable3.m156).apply(((Flowable)((Sexp)ResourceStrings.z1157).crossCons((Flowable)env.lookupVariable(SymbolTable3.m158).apply(((Flowable)env.lookupVariable(SymbolTable3.z1159).apply(((Flowable)env.lookupVariable(SymbolTable3.m160).apply(((Flowable)env.lookupVariable(SymbolTable3.m150).apply(((Compound)Compound.nil),(Flowable)null,globals).crossCons((Flowable)env.lookupVariable(SymbolTable3.z1151).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)((Sexp)ResourceStrings.z1161).crossCons((Flowable)Compound.nil))),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)((Sexp)ResourceStrings.m162).crossCons((Flowable)Compound.nil)))),(Flowable)null,globals)))).forceAllSolutions();
			((Flowable)env.setVariable(SymbolTable3.z1151,
			((Flowable)env.lookupVariable(SymbolTable3.m150).apply(((Compound)Compound.nil),(Flowable)null,globals)))).forceAllSolutions();
			// Returns the value just defined, read back from the environment.
			return env.lookupVariable(SymbolTable3.z1155);
		}
	}
  }
}
