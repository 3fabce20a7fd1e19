/*
 * Matches a sub-declaration pattern against s-expressions and returns a lazy stream of binding
 * frames, where the empty stream means no match and a lone Frame stands for one match. A
 * SubDeclMarker-headed compound is matched in stages: a greedy run of VbAttribute items
 * (Attributes), items accepted by ApplyPattern (IsRenames), VbModifier items (Modifiers), an
 * optional TType, a TString that must equal the already bound SymbName, and an
 * ArgListMarker-headed compound whose TrLang items become Args. Segment variables are SegmentAtom
 * objects bound to the frame before their loop widens them with setEnd. When a step yields several
 * frames, or a split point must be chosen, matching continues through numbered
 * GenericInternalFunction or GenericPromise callbacks rather than direct calls.
 */
namespace PHPTyper
{
	using System;
	using System.Runtime.CompilerServices;
	using Zenletia.Kablok.Runtime;
	using Zenletia.Kablok.Runtime.asejemplo;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.matcher;
	
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	using Zenletia.Kablok.Runtime.evaluator.typesystem;
	using Zenletia.Kablok.Runtime.evaluator.interruptions;
	using Zenletia.Kablok.Runtime.evaluator.style;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.asejemplo.antlrdriver;
	using Zenletia.Kablok.Runtime.utils;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	public partial class ConditionalForms : ClosureAtom
	{
		/// <summary>
		/// Tries each split of the list into a Prev prefix and a remainder, starting with an empty
		/// prefix. It returns the first split whose remainder matches EvaluateConjunction,
		/// interleaved with a GenericPromise (code 18) that holds the current position, the segment
		/// start and the frame before Prev was bound. For (a b c) the remainders tried are (a b c),
		/// then (b c), then (c).
		/// </summary>
		public Flowable EvaluateInterleaved(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Kept before Prev is bound so the promise receives the frame without this segment
			// binding.
			Frame initialFrame = cframe ;
			Flowable result = null;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe .addBinding( new Binding(TyperSymbols.Prev, seg));
			// The step moves exp first and then calls setEnd, so the Prev segment grows by one
			// element after each failed attempt.
			for(; exp != Compound.nil;exp = exp.cdr, seg.setEnd(exp))
			{
				if((result = EvaluateConjunction( exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					Flowable stream = result;
					ConditionalForms self  = this;
					int functioncall = 18;
					object[] arguments = new object[]{exp, iseg, initialFrame, env, globals};
					return stream.interleave( new GenericPromise( self , functioncall, arguments));
				}
			}
			// Reached only after every non-empty remainder has failed; exp is nil here, so
			// EvaluateConjunction returns the empty stream.
			return EvaluateConjunction( exp, cframe, env, globals);
		}
		/// <summary>
		/// Needs a non-empty list. The head must match the SubDeclMarker form, and each resulting
		/// frame is passed with the tail to internal function 17 through flatmap.
		/// </summary>
		public Flowable EvaluateConjunction(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				Flowable stream = EvaluateFunctorArguments( exp.car, cframe, env, globals);
				ConditionalForms self  = this;
				int functioncall = 17;
				object[] arguments = new object[]{exp.cdr, env, globals};
				return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateSegment(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindSegment( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Binds Rest to all of exp, from exp up to nil, and returns the extended frame as a
		/// single-frame result.
		/// </summary>
		public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe .addBinding( new Binding(TyperSymbols.Rest, new SegmentAtom( exp, Compound.nil)));
		}
		public Flowable EvaluateFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression yields null when exp is not a form headed by
			// SubDeclMarker; otherwise the arguments after the marker are matched.
			if((exp = WfeHelper.wfeFunctorCheckExpression( exp, TyperSymbols.SubDeclMarker)) != null)
			{
				return EvaluateArgumentList( ((Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateArgumentList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateBodyForms( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Greedily collects the leading run of VbAttribute items into Attributes, then passes the
		/// rest to EvaluateDisjunction with the frame that holds this binding. For (a1 a2 x), where
		/// only a1 and a2 are attributes, Attributes spans (a1 a2) and EvaluateDisjunction receives
		/// (x). Matched items are never given back, so a shorter Attributes run is not tried.
		/// </summary>
		public Flowable EvaluateBodyForms(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			Frame currentFrame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			// The checks below use currentFrame, which lacks this binding, while the next stage
			// receives cframe, which has it.
			cframe = cframe .addBinding( new Binding(TyperSymbols.Attributes, seg));
			for(; exp != Compound.nil; seg.setEnd(exp))
			{
				if((result = CheckAtomType( exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					// A single-frame result lets the loop continue in place. With several frames,
					// each one has to be carried forward separately, which flatmap does through
					// internal function 16, starting from the already advanced exp.
					if(result.isSingletonStream())
					{
						currentFrame = (Frame)result.getHead();
						
						continue;
					}
					else
					{
						Flowable stream = result;
						ConditionalForms self  = this;
						int functioncall = 16;
						object[] arguments = new object[]{exp, iseg, env, globals};
						return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
					}
				}
				else
				{
					// The first non-attribute ends the run, and the remaining list, including that
					// item, is passed on.
					return EvaluateDisjunction( exp, cframe, env, globals);
				}
			}
			return EvaluateDisjunction( exp, cframe, env, globals);
		}
		/// <summary>
		/// Works as a filter: the frame comes back unchanged when exp is a VbAttribute, and
		/// otherwise the empty stream signals failure.
		/// </summary>
		public Flowable CheckAtomType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!AMHelper.isType(TyperSymbols.VbAttribute, exp, env, globals))
			{
			
				return KStream.theEmptyStream;
			
			}
			else
			{
				return cframe;
			}
		}
		public Flowable EvaluateDisjunction(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateAlternatives( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Uses the same greedy scheme as EvaluateBodyForms, but items are accepted by ApplyPattern
		/// and bound as IsRenames. When ApplyPattern yields more than one frame, matching continues
		/// through the flatmap path with internal function 15.
		/// </summary>
		public Flowable EvaluateAlternatives(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			Frame currentFrame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe .addBinding( new Binding(TyperSymbols.IsRenames, seg));
			for(; exp != Compound.nil; seg.setEnd(exp))
			{
				if((result = EvaluateLeadingItem( exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(result.isSingletonStream())
					{
						currentFrame = (Frame)result.getHead();
						
						continue;
					}
					else
					{
						Flowable stream = result;
						ConditionalForms self  = this;
						int functioncall = 15;
						object[] arguments = new object[]{exp, iseg, env, globals};
						return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
					}
				}
				else
				{
					return EvaluateSplitForms( exp, cframe, env, globals);
				}
			}
			return EvaluateSplitForms( exp, cframe, env, globals);
		}
		public Flowable EvaluateLeadingItem(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			return ApplyPattern( exp, cframe, env, globals);
		}
		public Flowable EvaluateSplitForms(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateSplitSequence( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Collects a greedy run of VbModifier items as Modifiers, then applies EvaluateQuotedPairs
		/// to whatever remains. Multi-frame results continue through internal function 14.
		/// </summary>
		public Flowable EvaluateSplitSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			Frame currentFrame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe .addBinding( new Binding(TyperSymbols.Modifiers, seg));
			for(; exp != Compound.nil; seg.setEnd(exp))
			{
				if((result = CheckTypeMatch( exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(result.isSingletonStream())
					{
						currentFrame = (Frame)result.getHead();
						
						continue;
					}
					else
					{
						Flowable stream = result;
						ConditionalForms self  = this;
						int functioncall = 14;
						object[] arguments = new object[]{exp, iseg, env, globals};
						return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
					}
				}
				else
				{
					return EvaluateQuotedPairs( exp, cframe, env, globals);
				}
			}
			return EvaluateQuotedPairs( exp, cframe, env, globals);
		}
		public Flowable CheckTypeMatch(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!AMHelper.isType(TyperSymbols.VbModifier, exp, env, globals))
			{
			
				return KStream.theEmptyStream;
			
			}
			else
			{
				return cframe;
			}
		}
		public Flowable EvaluateQuotedPairs(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateAlternativePair( exp, cframe, env, globals);
		}
		/// <summary>
		/// Builds a (flag . rest) list for EvaluateBindingPair. If the head is a TType, two matches
		/// are interleaved: one with flag TRUE, TypeSymbol bound and the type removed, and one with
		/// flag FALSE over the full list, where that item is then checked as the name. An empty
		/// list yields (FALSE), which EvaluateBindingPair rejects because no name follows.
		/// </summary>
		public Flowable EvaluateAlternativePair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(Compound.nil == exp)
			{
				return EvaluateBindingPair( new Compound( Globals.FALSE, exp), cframe, env, globals);
			
			}
			else
			{
				Flowable first = BindTypedAtom( exp.car, cframe, env, globals);
				if(first != KStream.theEmptyStream)
				{
					return EvaluateBindingPair( new Compound( Globals.TRUE, exp.cdr), (Frame)first, env, globals).interleave(( Forzable)EvaluateBindingPair( new Compound( Globals.FALSE, exp), cframe, env, globals));
				
				}
				else
				{
					return EvaluateBindingPair( new Compound( Globals.FALSE, exp), cframe, env, globals);
				}
			}
		}
		/// <summary>
		/// Returns the frame extended with TypeSymbol when exp is a TType, and the empty stream
		/// otherwise.
		/// </summary>
		public Flowable BindTypedAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(AMHelper.isType(TyperSymbols.TType, exp, env, globals))
			{
				cframe = cframe .addBinding( new Binding(TyperSymbols.TypeSymbol, (Flowable)exp));
			
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return cframe;
		}
		/// <summary>
		/// Reads its input by position: flag, then name, then argument list, then the rest. The
		/// flag is bound as IsType. The name must be a TString that is equalp to the first value of
		/// SymbName. The argument list goes to ResolveFunctorHead, and each resulting frame goes
		/// with the remaining items to internal function 13. If any position is missing, the match
		/// fails.
		/// </summary>
		public Flowable EvaluateBindingPair(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil)
			{
				cframe = cframe .addBinding( new Binding(TyperSymbols.IsType, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil)
			{
				if(AMHelper.isType(TyperSymbols.TString, exp.car, env, globals))
				{
					// SymbName must already be bound earlier in the match, because the name is
					// compared against it here rather than bound.
					if(!cframe .getBinding(TyperSymbols.SymbName) .firstValue() .equalp( exp.car))
					{
						return KStream.theEmptyStream;
					
					}
				}
				else
				{
					return KStream.theEmptyStream;
				}
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			if(exp != Compound.nil)
			{
				Flowable stream = ResolveFunctorHead( exp.car, cframe, env, globals);
				ConditionalForms self  = this;
				int functioncall = 13;
				object[] arguments = new object[]{exp.cdr, env, globals};
				return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateTailSequence(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateCollectedSequence( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Runs the same split search as EvaluateInterleaved, with LabelStatements as the prefix
		/// and EvaluateRemainder applied to each remainder; later splits are deferred through
		/// promise code 12. An empty remainder always satisfies EvaluateRemainder, so the final
		/// call after the loop succeeds with LabelStatements spanning the whole list.
		/// </summary>
		public Flowable EvaluateCollectedSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame initialFrame = cframe ;
			Flowable result = null;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe .addBinding( new Binding(TyperSymbols.LabelStatements, seg));
			for(; exp != Compound.nil;exp = exp.cdr, seg.setEnd(exp))
			{
				if((result = EvaluateRemainder( exp, cframe, env, globals)) != KStream.theEmptyStream)
				{
					Flowable stream = result;
					ConditionalForms self  = this;
					int functioncall = 12;
					object[] arguments = new object[]{exp, iseg, initialFrame, env, globals};
					return stream.interleave( new GenericPromise( self , functioncall, arguments));
				}
			}
			return EvaluateRemainder( exp, cframe, env, globals);
		}
		public Flowable EvaluateRemainder(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateRemainderSequence( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// In the single-frame path this succeeds only when every item is TrLang, because the run
		/// is greedy and CheckEmptyEnd then requires that nothing is left. For (s1 s2) with both
		/// TrLang, Statements spans (s1 s2) and the frame is returned; for (s1 x), x stops the run
		/// and the match fails. Multi-frame results continue through internal function 11.
		/// </summary>
		public Flowable EvaluateRemainderSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			Frame currentFrame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe .addBinding( new Binding(TyperSymbols.Statements, seg));
			for(; exp != Compound.nil; seg.setEnd(exp))
			{
				if((result = CheckRemainderType( exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(result.isSingletonStream())
					{
						currentFrame = (Frame)result.getHead();
						
						continue;
					}
					else
					{
						Flowable stream = result;
						ConditionalForms self  = this;
						int functioncall = 11;
						object[] arguments = new object[]{exp, iseg, env, globals};
						return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
					}
				}
				else
				{
					return CheckEmptyEnd( exp, cframe, env, globals);
				}
			}
			return CheckEmptyEnd( exp, cframe, env, globals);
		}
		public Flowable CheckRemainderType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!AMHelper.isType(TyperSymbols.TrLang, exp, env, globals))
			{
			
				return KStream.theEmptyStream;
			
			}
			else
			{
				return cframe;
			}
		}
		/// <summary>
		/// Acts as the final guard: it returns the frame only for an empty list.
		/// </summary>
		public Flowable CheckEmptyEnd(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp == Compound.nil)
			{
			
				return cframe;
			
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Requires a form headed by ArgListMarker; its arguments are matched as Args.
		/// </summary>
		public Flowable ResolveFunctorHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression( exp, TyperSymbols.ArgListMarker)) != null)
			{
				return EvaluateResolvedArguments( ((Compound)exp).cdr, cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateResolvedArguments(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateResolvedSequence( exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Mirrors EvaluateRemainderSequence, with Args as the segment. Every argument must be
		/// TrLang, since CheckEmptyTail fails on any leftover item. Multi-frame results continue
		/// through internal function 10.
		/// </summary>
		public Flowable EvaluateResolvedSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			Frame currentFrame = cframe;
			SegmentAtom seg = new SegmentAtom(iseg, exp);
			cframe = cframe .addBinding( new Binding(TyperSymbols.Args, seg));
			for(; exp != Compound.nil; seg.setEnd(exp))
			{
				if((result = CheckArgumentType( exp.car, currentFrame, env, globals)) != KStream.theEmptyStream)
				{
					exp = exp.cdr;
					if(result.isSingletonStream())
					{
						currentFrame = (Frame)result.getHead();
						
						continue;
					}
					else
					{
						Flowable stream = result;
						ConditionalForms self  = this;
						int functioncall = 10;
						object[] arguments = new object[]{exp, iseg, env, globals};
						return stream.flatmap( new GenericInternalFunction( self , functioncall, arguments));
					}
				}
				else
				{
					return CheckEmptyTail( exp, cframe, env, globals);
				}
			}
			return CheckEmptyTail( exp, cframe, env, globals);
		}
		public Flowable CheckArgumentType(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(!AMHelper.isType(TyperSymbols.TrLang, exp, env, globals))
			{
			
				return KStream.theEmptyStream;
			
			}
			else
			{
				return cframe;
			}
		}
		public Flowable CheckEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp == Compound.nil)
			{
			
				return cframe;
			
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
	}
}
