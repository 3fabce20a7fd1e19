/*
 * Matches an argument list against four fixed patterns and rewrites each match into calls on
 * closures looked up in the environment. apply picks a pattern by closure id, and each Start
 * method builds a Frame of bindings from the arguments or returns KStream.theEmptyStream when the
 * pattern fails. Patterns with a variable-length leading segment try each split point in turn and
 * interleave the first match with a GenericPromise that resumes the search later, so the matches
 * form a lazy stream. The matching Expand method adjoins a frame to the closure's env and
 * evaluates the rewrite through lookups of the bound symbols.
 */
using System;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.eventbus;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
    /// <summary>
    /// A ClosureAtom whose closure id selects one of four bodies, and whose call method resumes
    /// suspended searches and expansions by label.
    /// </summary>
    [Serializable()]
    public class GoalClosure: ClosureAtom
    {
		
				  /// <summary>
				  /// Binds the first argument to z113701 and the rest to m13702, failing with the
				  /// empty stream only when args is empty.
				  /// </summary>
				  public Flowable StartFirstGoal(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(Symbols.z113701, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindRemainingSegment(exp,exp,cframe,env,globals);
			
		}
		/// <summary>
		/// Binds m13702 to a SegmentAtom covering exp through the end of the list and returns the
		/// frame itself as the single match, so it never fails.
		/// </summary>
		public Flowable BindRemainingSegment(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(Symbols.m13702, (Flowable)new SegmentAtom(exp,(Compound)Compound.nil)));
			
			
			return cframe;
			
			
		}
		/// <summary>
		/// Applies m12604 to a list whose head is z113701 and whose tail is the result of applying
		/// z113695 to the m13702 segment.
		/// </summary>
		public Flowable ExpandAppendedGoals(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z113701).crossCons(env.lookupVariable(Symbols.z113695).apply(env.lookupVariable(Symbols.m13702).crossAppend((Flowable)Compound.nil),null, globals).crossAppend((Flowable)Compound.nil)),null, globals);
			
		}
		/// <summary>
		/// The result for an empty argument list is m12604 applied to the empty list.
		/// </summary>
		public Flowable ApplyEmptyGoal(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols.m12604).apply((Compound)Compound.nil,null, globals);
		}
		
				  /// <summary>
				  /// Works like StartFirstGoal, but the first argument must pass AMHelper.isType
				  /// for m13684 before it is bound to z113679.
				  /// </summary>
				  public Flowable StartTypedGoal(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			
			if(exp != Compound.nil)
			{
				// A first argument of the wrong type rejects the whole match.
				if(AMHelper.isType(Symbols.m13684,exp.car,env, globals))	cframe = cframe.addBinding(new Binding(Symbols.z113679, (Flowable)exp.car));	else return KStream.theEmptyStream;
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return InterleaveTypedGoals(exp,exp,cframe,env,globals);
			
		}
		/// <summary>
		/// Searches for a split where the leading segment, bound to m12648, is followed by exactly
		/// two elements; InterleavePairGoals shows a traced example.
		/// </summary>
		public Flowable InterleaveTypedGoals(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals)
		{
			// The frame is kept without the segment binding, so a resumed search adds a fresh
			// SegmentAtom for its own split.
			Frame aux=cframe;
			Flowable res=null;
			SegmentAtom seg=new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols.m12648, (Flowable)seg));
			
			// After each advance, setEnd moves the segment's end to where the untried tail now
			// begins.
			for(;exp != Compound.nil;exp = exp.cdr, seg.setEnd(exp))
				if((res=BindPairGoal(exp,cframe,env,globals)) != KStream.theEmptyStream)
            			return res.interleave(new GenericPromise(this, 2, new Object[] {exp, iseg, aux, env, globals} ));
			// The tail is nil here, so its Length is 0 and this returns the empty stream.
			return BindPairGoal(exp,cframe,env,globals);
			
			
		}
		/// <summary>
		/// Binds the first element to m13660 and the second to z113661, but only if exactly two
		/// elements remain.
		/// </summary>
		public Flowable BindPairGoal(Compound exp,Frame cframe,Environment env, Globals globals)
		{
			
			if(exp.Length()==2)
			{
					cframe = cframe.addBinding(new Binding(Symbols.m13660, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols.z113661, (Flowable)exp.car));
				exp = exp.cdr;
				
			}
			else
				return KStream.theEmptyStream;
			return cframe;
			
			
		}
		/// <summary>
		/// Applies z113655 to the segment elements followed by m13660 and by the result of applying
		/// m12604 to the z113661 elements with z113679 appended.
		/// </summary>
		public Flowable ExpandTypedPairGoal(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols.z113655).apply(env.lookupVariable(Symbols.m12648).crossAppend(env.lookupVariable(Symbols.m13660).crossCons(env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.z113661).crossAppend(env.lookupVariable(Symbols.z113679).crossCons((Flowable)Compound.nil)),null, globals).crossCons((Flowable)Compound.nil))),null, globals);
			
		}
		
				  /// <summary>
				  /// Binds the first argument to z113665, then searches the rest for a segment
				  /// followed by two elements.
				  /// </summary>
				  public Flowable StartPairGoal(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			
			if(exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(Symbols.z113665, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return InterleavePairGoals(exp,exp,cframe,env,globals);
			
		}
		/// <summary>
		/// For the rest (b c d), the segment starts empty and (b c d) fails the length check. After
		/// one step the segment is (b), and (c d) binds m13660 to c and z113661 to d. The promise
		/// stores (c d), so label 0 later resumes from (d), where both remaining tries fail.
		/// </summary>
		public Flowable InterleavePairGoals(Compound exp,Compound iseg,Frame cframe,Environment env, Globals globals)
		{
			Frame aux=cframe;
			Flowable res=null;
			SegmentAtom seg=new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(Symbols.m12648, (Flowable)seg));
			
			for(;exp != Compound.nil;exp = exp.cdr, seg.setEnd(exp))
				if((res=BindPairValues(exp,cframe,env,globals)) != KStream.theEmptyStream)
            			return res.interleave(new GenericPromise(this, 0, new Object[] {exp, iseg, aux, env, globals} ));
			return BindPairValues(exp,cframe,env,globals);
			
			
		}
		/// <summary>
		/// Returns the extended frame as the match, or the empty stream when the tail does not have
		/// exactly two elements.
		/// </summary>
		public Flowable BindPairValues(Compound exp,Frame cframe,Environment env, Globals globals)
		{
			
			if(exp.Length()==2)
			{
					cframe = cframe.addBinding(new Binding(Symbols.m13660, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols.z113661, (Flowable)exp.car));
				exp = exp.cdr;
				
			}
			else
				return KStream.theEmptyStream;
			return cframe;
			
			
		}
		/// <summary>
		/// Applies z113655 to the segment elements followed by two items: m12604 applied to the
		/// m13660 elements with z113665 appended, and then z113661.
		/// </summary>
		public Flowable ExpandPairGoal(Environment env, Globals globals)
		{
			return env.lookupVariable(Symbols.z113655).apply(env.lookupVariable(Symbols.m12648).crossAppend(env.lookupVariable(Symbols.m12604).apply(env.lookupVariable(Symbols.m13660).crossAppend(env.lookupVariable(Symbols.z113665).crossCons((Flowable)Compound.nil)),null, globals).crossCons(env.lookupVariable(Symbols.z113661).crossCons((Flowable)Compound.nil))),null, globals);
			
		}
		/// <summary>
		/// Labels 0 and 2 resume a split search one step past the stored position. Labels 1, 3 and
		/// 4 take a matched frame from the stream head, adjoin it to env and expand it.
		/// </summary>
		public override Flowable call(int label, object [] state, Sexp arg)
		{
			switch( label )
			{
				case 0: 
					return InterleavePairGoals(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				case 1: 
					// The adjoined environment is written to InternalFunction.addjoinresult before
					// it is passed to the expansion.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					return ExpandPairGoal(InternalFunction.addjoinresult,(Globals)state[0]);
				case 2: 
					return InterleaveTypedGoals(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				case 3: 
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					return ExpandTypedPairGoal(InternalFunction.addjoinresult,(Globals)state[0]);
				case 4: 
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					return ExpandAppendedGoals(InternalFunction.addjoinresult,(Globals)state[0]);
			}
			// Any other label returns null.
			return null;
			
		}
			/// <summary>
			/// Set at construction: apply maps ids 0, 1, 2 and 3 to body3, body2, body0 and body1,
			/// and returns null for any other id.
			/// </summary>
			private int closureid = 0;
			public GoalClosure (int cid, Environment env, Globals globals) : base(env)
			{
				closureid=cid;
			}
			
			public override Flowable apply(Compound args, Flowable exp, Globals globals)
			{
				switch(closureid)
				{
					case 0: 
						return body3(args, exp, globals);
					case 1: 
						return body2(args, exp, globals);
					case 2: 
						return body0(args, exp, globals);
					case 3: 
						return body1(args, exp, globals);
				}
				return null;
			}
			
			/// <summary>
			/// Matches only an empty argument list. When a match fails, each body returns the empty
			/// stream if exp is m12790, returns exp itself if it is a SymbolAtom, and otherwise
			/// throws OutOfTheLanguageException.
			/// </summary>
			private Flowable body0(Compound args, Flowable exp, Globals globals)
			{
				Flowable newEnv, res = null;
				if(args!=Compound.nil)
					newEnv=KStream.theEmptyStream;
				else
				{
					newEnv=PairFrame.nil;
					res=ApplyEmptyGoal(env.adjoin((Frame)newEnv.getHead()),globals);
				}
				
				if(newEnv==KStream.theEmptyStream)
				{
					if(exp==Symbols.m12790)
						return KStream.theEmptyStream;
					else if(exp is SymbolAtom)
						return  exp;
					else
						throw new OutOfTheLanguageException(exp);
				}
				return res;
				
			}
			
			
			/// <summary>
			/// When exp is m12790, every match frame is expanded lazily through flatmap with label
			/// 4; otherwise only the head frame of the match stream is expanded.
			/// </summary>
			private Flowable body1(Compound args, Flowable exp, Globals globals)
			{
				Flowable newEnv, res = null;
				newEnv = StartFirstGoal(args, env, globals);
				if (newEnv!=KStream.theEmptyStream)
					if (exp != Symbols.m12790)
						res=ExpandAppendedGoals(env.adjoin((Frame)newEnv.getHead()),globals);
					else
						res=newEnv.flatmap(new GenericInternalFunction(this, 4, new Object[] { globals }));
				
				if(newEnv==KStream.theEmptyStream)
				{
					if(exp==Symbols.m12790)
						return KStream.theEmptyStream;
					else if(exp is SymbolAtom)
						return  exp;
					else
						throw new OutOfTheLanguageException(exp);
				}
				return res;
				
			}
			
			
			/// <summary>
			/// Follows the same flow as body1, using the typed pattern and label 3.
			/// </summary>
			private Flowable body2(Compound args, Flowable exp, Globals globals)
			{
				Flowable newEnv, res = null;
				newEnv = StartTypedGoal(args, env, globals);
				if (newEnv!=KStream.theEmptyStream)
					if (exp != Symbols.m12790)
						res=ExpandTypedPairGoal(env.adjoin((Frame)newEnv.getHead()),globals);
					else
						res=newEnv.flatmap(new GenericInternalFunction(this, 3, new Object[] { globals }));
				
				if(newEnv==KStream.theEmptyStream)
				{
					if(exp==Symbols.m12790)
						return KStream.theEmptyStream;
					else if(exp is SymbolAtom)
						return  exp;
					else
						throw new OutOfTheLanguageException(exp);
				}
				return res;
				
			}
			
			
			/// <summary>
			/// Follows the same flow as body1, using the pair pattern and label 1.
			/// </summary>
			private Flowable body3(Compound args, Flowable exp, Globals globals)
			{
				Flowable newEnv, res = null;
				newEnv = StartPairGoal(args, env, globals);
				if (newEnv!=KStream.theEmptyStream)
					if (exp != Symbols.m12790)
						res=ExpandPairGoal(env.adjoin((Frame)newEnv.getHead()),globals);
					else
						res=newEnv.flatmap(new GenericInternalFunction(this, 1, new Object[] { globals }));
				
				if(newEnv==KStream.theEmptyStream)
				{
					if(exp==Symbols.m12790)
						return KStream.theEmptyStream;
					else if(exp is SymbolAtom)
						return  exp;
					else
						throw new OutOfTheLanguageException(exp);
				}
				return res;
				
			}
			
	}
}
