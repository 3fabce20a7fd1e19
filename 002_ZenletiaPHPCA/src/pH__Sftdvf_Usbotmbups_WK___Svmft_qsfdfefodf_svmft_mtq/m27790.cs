/*
 * Matches an argument list against one of four pattern kinds (sequence, choice, repetition or
 * segment), chosen by the closure id, and rebuilds an expression from each match. Each kind runs
 * the same chain: Match starts a scan from an empty frame, and Scan walks every start position in
 * the list. At each position the Elements step tests one element, Head checks that element for the
 * head symbol, and Bind steps record the before, rest and after parts in the frame. The Build step
 * turns a frame into a result through functions looked up in the environment. Deferred work
 * reenters through call with numeric labels, so the labels and the state arrays passed with them
 * must stay in step with the call switch.
 */
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.ktbs.auxiliar;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.initializer.rules;
using Zenletia.Kablok.Runtime.iterator;
using Zenletia.Kablok.Runtime.iterator.auxiliar;
using Zenletia.Kablok.Runtime.initializer;
using Zenletia.Kablok.Runtime.ktbs.auxiliar.subject_resolver;
using Zenletia.Kablok.Runtime.ktbs.auxiliar.mapper;
using Zenletia.Kablok.Runtime.initializer.rules.base_rules;
using Zenletia.Kablok.Runtime.ktbs.auxiliar.evaluator_object_resolver;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.subject_domain;
using Zenletia.Kablok.Runtime.evaluator.reference_resolution;
using Zenletia.Kablok.Runtime.ktbs;
using Zenletia.Kablok.Runtime.translator;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	/// <summary>
	/// Closure whose apply dispatches to one of four structurally identical matcher chains; the
	/// chains differ only in their callback labels and in which join function their Build step
	/// looks up.
	/// </summary>
	[Serializable]
	public class m27790 : ClosureAtom
	{
		/// <summary>
		/// Selects the chain: 0 sequence, 1 choice, 2 repetition, 3 segment; set once by the
		/// constructor.
		/// </summary>
		int closureid = 0;
		/// <summary>
		/// Matches args, then builds from the frames found; exp is used only as a mode flag and as
		/// a fallback value. With TerminatorKey every match frame is built lazily; with anything
		/// else only the first frame is built.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Flowable r1 = null;
			Flowable v1 = null;
			// Any closureid outside 0 to 3 matches no case, so v1 and r1 stay null and apply
			// returns null without reaching the fallback below.
			switch(this.closureid)
			{
				case 3:
				// Each case tests emptiness by reference against the shared theEmptyStream, so a
				// matcher has to return that exact instance to signal no match.
				v1=MatchSegment(args,env,globals);
				if(v1!=KStream.theEmptyStream)
				{
					if(exp!=PatternSymbols.TerminatorKey)
					{
						// The first frame's bindings (segment, head, rest, tail) are layered over
						// the closure environment so that BuildSegment can look them up by key.
						r1=BuildSegment(env.adjoin((Frame)v1.getHead()),globals);
					}
					else
					{
						// Label 11 routes each frame of the stream back through call, which
						// adjoins that frame and runs BuildSegment.
						r1=v1.flatmap(new GenericInternalFunction(this,11,new object[]{globals}));
					}
				}
				break;
				case 2:
				// Repetition follows the segment pattern, using label 8 for its per-frame build.
				v1=MatchRepetition(args,env,globals);
				if(v1!=KStream.theEmptyStream)
				{
					if(exp!=PatternSymbols.TerminatorKey)
					{
						r1=BuildRepetition(env.adjoin((Frame)v1.getHead()),globals);
					}
					else
					{
						r1=v1.flatmap(new GenericInternalFunction(this,8,new object[]{globals}));
					}
				}
				break;
				case 1:
				// Choice follows the same pattern, using label 5.
				v1=MatchChoice(args,env,globals);
				if(v1!=KStream.theEmptyStream)
				{
					if(exp!=PatternSymbols.TerminatorKey)
					{
						r1=BuildChoice(env.adjoin((Frame)v1.getHead()),globals);
					}
					else
					{
						r1=v1.flatmap(new GenericInternalFunction(this,5,new object[]{globals}));
					}
				}
				break;
				case 0:
				// Sequence follows the same pattern, using label 2.
				v1=MatchSequence(args,env,globals);
				if(v1!=KStream.theEmptyStream)
				{
					if(exp!=PatternSymbols.TerminatorKey)
					{
						r1=BuildSequence(env.adjoin((Frame)v1.getHead()),globals);
					}
					else
					{
						r1=v1.flatmap(new GenericInternalFunction(this,2,new object[]{globals}));
					}
				}
				break;
			}
			// No match at any position: the outcome depends on exp, not on which matcher ran.
			if(v1==KStream.theEmptyStream)
			{
				// In terminator mode, no match yields an empty stream rather than an error.
				if(exp==PatternSymbols.TerminatorKey)
				{
					r1=KStream.theEmptyStream;
				}
				else if(exp is SymbolAtom)
				{
					// A symbol is passed back unchanged as the result when nothing matched.
					r1=exp;
				}
				else
				{
					// Any other non-matching input is rejected, so a caller sees an exception
					// instead of a null result.
					throw new OutOfTheLanguageException(exp);
				}
			}
			return r1;
		}
		/// <summary>
		/// Starts the segment scan with the whole list as both the current position and the segment
		/// start, and with no bindings yet.
		/// </summary>
		public Flowable MatchSegment(Compound exp,Environment env,Globals globals)
		{
			Frame emptyFrame=PairFrame.nil;
			return ScanSegment(exp,exp,emptyFrame,env,globals);
		}
		/// <summary>
		/// Tries each start position in turn and returns at the first one that yields matches.
		/// Later positions are left to a deferred rescan that starts again from the original frame.
		/// </summary>
		public Flowable ScanSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			// Keeps the frame from before the SegmentKey binding, so the deferred rescan builds
			// its own segment binding instead of inheriting this one.
			Frame cframes=cframe;
			Flowable r=null;
			// The segment runs from the list start iseg to the current position. Each call creates
			// a fresh atom, so setEnd in a later rescan never alters frames that have already been
			// returned.
			SegmentAtom seg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,seg));
			while(exp!=Compound.nil)
			{
				// Example: for ((p) (q) (H x y) (r)), where H is the head symbol, the first two
				// positions yield empty streams. The segment end is advanced past them, and the
				// match at (H x y) returns with SegmentKey ending there.
				if((r=MatchSegmentElements(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable fr=r;
					m27790 fc=this;
					int lid=10;
					// State for label 10, in the order call unpacks it: current position, segment
					// start, frame before this scan's binding, environment and globals. Call
					// resumes at position.cdr.
					object[] lnv=new object[]{exp,iseg,cframes,env,globals};
					// Matches at this position come first, and the remaining positions are scanned
					// only when the promise is forced.
					return  fr.interleave(new GenericPromise(fc,lid,lnv));
				}
				exp=exp.cdr;
				// Moves the end of the already-bound segment so it stays level with the position
				// being tried next.
				seg.setEnd(exp);
			}
			// The loop leaves exp at nil, so this always returns the empty stream.
			return MatchSegmentElements(exp,cframe,env,globals);
		}
		/// <summary>
		/// Matches only the first element of exp, then passes each frame produced to label 9, which
		/// binds the elements after it as the tail.
		/// </summary>
		public Flowable MatchSegmentElements(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				Flowable r=MatchSegmentElement(exp.car,cframe,env,globals);
				m27790 fc=this;
				int lid=9;
				// State for label 9: the list after the matched element, then environment and
				// globals; call supplies the frame as arg.
				object[] lnv=new object[]{exp.cdr,env,globals};
				return  r.flatmap(new GenericInternalFunction(fc,lid,lnv));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Records, as TailSegmentKey, everything after the matched element, running to the end of
		/// the list.
		/// </summary>
		public Flowable BindSegmentTail(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			return BindSegmentTailSegment(exp,exp,cframe,env,globals);
		}
		public Flowable BindSegmentTailSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			// Returns the extended frame itself as the result stream, so one frame is one match.
			return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// An element that fails the well-formedness check yields no match. A passing element is
		/// treated as a compound with a possible head.
		/// </summary>
		public Flowable MatchSegmentElement(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
			{
				return MatchSegmentHead((Compound)exp,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Succeeds only for a non-empty compound whose first item is the head symbol, either
		/// directly or as the expression inside a typed expression.
		/// </summary>
		public Flowable MatchSegmentHead(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				if(!(exp.car.equalp(PatternSymbols.HeadSymbol))&&(!(exp.car.typedExpressionp())||(!(exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))))
				{
					return KStream.theEmptyStream;
				}
				// Binds the head item as written, including any typed wrapper, and then moves past
				// it.
				cframe=cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp=exp.cdr;
			}
			else
			{
				return (KStream.theEmptyStream);
			}
			// Whatever follows the head inside the element becomes RestSegmentKey.
			return BindSegmentRest(exp,exp,cframe,env,globals);
		}
		public Flowable BindSegmentRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			// As in the tail binding, the extended frame is returned as a one-frame result.
			return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Rebuilds from the bindings of one match frame. The head's value is applied to the rest
		/// segment, that result is wrapped as a one-item list and passed to the concat function,
		/// and the output is consed onto the tail. The whole is appended after the leading segment
		/// and handed to the segment join function.
		/// </summary>
		public Flowable BuildSegment(Environment env,Globals globals)
		{
			return env.lookupVariable(PatternSymbols.SegmentJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),null,globals);
		}
		/// <summary>
		/// Repetition chain: same steps as the segment chain, with labels 6, 7 and 8 and the
		/// repetition join function in BuildRepetition.
		/// </summary>
		public Flowable MatchRepetition(Compound exp,Environment env,Globals globals)
		{
			Frame emptyFrame=PairFrame.nil;
			return ScanRepetition(exp,exp,emptyFrame,env,globals);
		}
		/// <summary>
		/// Same scan as ScanSegment; label 7 carries the deferred rescan.
		/// </summary>
		public Flowable ScanRepetition(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			Frame cframes=cframe;
			Flowable r=null;
			SegmentAtom seg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,seg));
			while(exp!=Compound.nil)
			{
				if((r=MatchRepetitionElements(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable fr=r;
					m27790 fc=this;
					int lid=7;
					object[] lnv=new object[]{exp,iseg,cframes,env,globals};
					return  fr.interleave(new GenericPromise(fc,lid,lnv));
				}
				exp=exp.cdr;
				seg.setEnd(exp);
			}
			return MatchRepetitionElements(exp,cframe,env,globals);
		}
		public Flowable MatchRepetitionElements(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				Flowable r=MatchRepetitionElement(exp.car,cframe,env,globals);
				m27790 fc=this;
				int lid=6;
				object[] lnv=new object[]{exp.cdr,env,globals};
				return  r.flatmap(new GenericInternalFunction(fc,lid,lnv));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable BindRepetitionTail(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			return  this.BindRepetitionTailSegment(exp,exp,cframe,env,globals);
		}
		public Flowable BindRepetitionTailSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		public Flowable MatchRepetitionElement(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
			{
				return MatchRepetitionHead((Compound)exp,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable MatchRepetitionHead(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				if(!(exp.car.equalp(PatternSymbols.HeadSymbol))&&(!(exp.car.typedExpressionp())||(!(exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))))
				{
					return KStream.theEmptyStream;
				}
				cframe=cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp=exp.cdr;
			}
			else
			{
				return (KStream.theEmptyStream);
			}
			return BindRepetitionRest(exp,exp,cframe,env,globals);
		}
		public Flowable BindRepetitionRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Differs from BuildSegment only in looking up RepetitionJoinFunction.
		/// </summary>
		public Flowable BuildRepetition(Environment env,Globals globals)
		{
			return env.lookupVariable(PatternSymbols.RepetitionJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),null,globals);
		}
		/// <summary>
		/// Choice chain: same steps, with labels 3, 4 and 5 and the choice join function.
		/// </summary>
		public Flowable MatchChoice(Compound exp,Environment env,Globals globals)
		{
			Frame emptyFrame=PairFrame.nil;
			return ScanChoice(exp,exp,emptyFrame,env,globals);
		}
		public Flowable ScanChoice(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			Frame cframes=cframe;
			Flowable r=null;
			SegmentAtom seg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,seg));
			while(exp!=Compound.nil)
			{
				if((r=MatchChoiceElements(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable fr=r;
					m27790 fc=this;
					int lid=4;
					object[] lnv=new object[]{exp,iseg,cframes,env,globals};
					return  fr.interleave(new GenericPromise(fc,lid,lnv));
				}
				exp=exp.cdr;
				seg.setEnd(exp);
			}
			return MatchChoiceElements(exp,cframe,env,globals);
		}
		public Flowable MatchChoiceElements(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				Flowable r=MatchChoiceElement(exp.car,cframe,env,globals);
				m27790 fc=this;
				int lid=3;
				object[] lnv=new object[]{exp.cdr,env,globals};
				return  r.flatmap(new GenericInternalFunction(fc,lid,lnv));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable BindChoiceTail(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			return BindChoiceTailSegment(exp,exp,cframe,env,globals);
		}
		public Flowable BindChoiceTailSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		public Flowable MatchChoiceElement(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
			{
				return MatchChoiceHead((Compound)exp,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable MatchChoiceHead(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				if(!(exp.car.equalp(PatternSymbols.HeadSymbol))&&(!(exp.car.typedExpressionp())||(!(exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))))
				{
					return KStream.theEmptyStream;
				}
				cframe=cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp=exp.cdr;
			}
			else
			{
				return (KStream.theEmptyStream);
			}
			return BindChoiceRest(exp,exp,cframe,env,globals);
		}
		public Flowable BindChoiceRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Differs from BuildSegment only in looking up ChoiceJoinFunction.
		/// </summary>
		public Flowable BuildChoice(Environment env,Globals globals)
		{
			return env.lookupVariable(PatternSymbols.ChoiceJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),null,globals);
		}
		/// <summary>
		/// Sequence chain: same steps, with labels 0, 1 and 2 and the sequence join function.
		/// </summary>
		public Flowable MatchSequence(Compound exp,Environment env,Globals globals)
		{
			Frame emptyFrame=PairFrame.nil;
			return ScanSequence(exp,exp,emptyFrame,env,globals);
		}
		public Flowable ScanSequence(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			Frame cframes=cframe;
			Flowable r=null;
			SegmentAtom seg=new SegmentAtom(iseg,exp);
			cframe=cframe.addBinding(new Binding(PatternSymbols.SegmentKey,seg));
			while(exp!=Compound.nil)
			{
				if((r=MatchSequenceElements(exp,cframe,env,globals))!=KStream.theEmptyStream)
				{
					Flowable fr=r;
					m27790 fc=this;
					int lid=1;
					object[] lnv=new object[]{exp,iseg,cframes,env,globals};
					return  fr.interleave(new GenericPromise(fc,lid,lnv));
				}
				exp=exp.cdr;
				seg.setEnd(exp);
			}
			return MatchSequenceElements(exp,cframe,env,globals);
		}
		public Flowable MatchSequenceElements(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				Flowable r=MatchSequenceElement(exp.car,cframe,env,globals);
				m27790 fc=this;
				int lid=0;
				object[] lnv=new object[]{exp.cdr,env,globals};
				return  r.flatmap(new GenericInternalFunction(fc,lid,lnv));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable BindSequenceTail(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			return  this.BindSequenceTailSegment(exp,exp,cframe,env,globals);
		}
		public Flowable BindSequenceTailSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe=cframe.addBinding(new Binding(PatternSymbols.TailSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		public Flowable MatchSequenceElement(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
			{
				return MatchSequenceHead((Compound)exp,cframe,env,globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable MatchSequenceHead(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			if(exp!=(Compound.nil))
			{
				if(!(exp.car.equalp(PatternSymbols.HeadSymbol))&&(!(exp.car.typedExpressionp())||(!(exp.car.getExpression().equalp(PatternSymbols.HeadSymbol)))))
				{
					return KStream.theEmptyStream;
				}
				cframe=cframe.addBinding(new Binding(PatternSymbols.HeadKey,exp.car));
				exp=exp.cdr;
			}
			else
			{
				return (KStream.theEmptyStream);
			}
			return BindSequenceRest(exp,exp,cframe,env,globals);
		}
		public Flowable BindSequenceRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
		{
			return cframe=cframe.addBinding(new Binding(PatternSymbols.RestSegmentKey,new SegmentAtom(exp,(Compound)Compound.nil)));
		}
		/// <summary>
		/// Differs from BuildSegment only in looking up SequenceJoinFunction.
		/// </summary>
		public Flowable BuildSequence(Environment env,Globals globals)
		{
			return env.lookupVariable(PatternSymbols.SequenceJoinFunction).apply(env.lookupVariable(PatternSymbols.SegmentKey).crossAppend(env.lookupVariable(PatternSymbols.ConcatFunction).apply(env.lookupVariable(PatternSymbols.HeadKey).apply(env.lookupVariable(PatternSymbols.RestSegmentKey).crossAppend((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons(env.lookupVariable(PatternSymbols.TailSegmentKey).crossAppend((Flowable)Compound.nil))),null,globals);
		}
		/// <summary>
		/// Reentry point for deferred work. Each kind uses three labels: tail binding after an
		/// element match, rescan of the next start position, and build for one frame in terminator
		/// mode. The state array layout must match the one written by the code that created the
		/// callback.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			Flowable result=null;
			switch(label)
			{
				case 0:
				result=BindSequenceTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 1:
				// Resumes one position after the one that already produced matches, reusing the
				// original segment start and the frame without a segment binding.
				result=ScanSequence(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 2:
				// Stores the adjoined environment in a shared static field before building, so the
				// field holds the environment from the most recent build callback.
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildSequence(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 3:
				result=BindChoiceTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 4:
				result=ScanChoice(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 5:
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildChoice(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 6:
				result=BindRepetitionTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 7:
				result=ScanRepetition(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 8:
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildRepetition(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
				case 9:
				result=BindSegmentTail((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
				case 10:
				result=ScanSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
				break;
				case 11:
				InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
				result=BuildSegment(InternalFunction.addjoinresult,(Globals)state[0]);
				break;

			}
			return result;
		}
		/// <summary>
		/// The environment goes to the base closure, where apply and the build callbacks read it as
		/// env; cid fixes which matcher this instance runs.
		/// </summary>
		public m27790(int cid,Environment env,Globals globals):base(env)
		{
			this.closureid=cid;
		}
	}
}
