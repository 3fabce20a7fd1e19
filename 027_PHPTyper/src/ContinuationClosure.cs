/*
 * Runs compiled typer rules over s-expressions and returns lazy Flowable streams of values or
 * binding frames. ifmethod is a numbered switch. Each branch returns TRUE or FALSE, a variable
 * looked up in env, or the result of calling a looked-up function on an argument list built with
 * crossCons and crossAppend. Branches are chained through ifinternalfunction objects, each given
 * two labels of the same switch. The Evaluate methods match in stages: a sequence starts from an
 * empty frame, segments try each split point, only TypeDeclMarker forms pass as functor calls, and
 * arguments are consumed while a segment of the consumed prefix is bound; KStream.theEmptyStream
 * means no match.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper
{
	[System.Serializable]
	public partial class ContinuationClosure : ClosureAtom
	{
		/// <summary>
		/// Returns the value for one numbered branch; a label with no case leaves result null.
		/// Labels come in pairs such as 921/922, and each ifinternalfunction built below gets one
		/// such pair from this switch, together with this closure, env and globals.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label) {
			case 947:
				result = Globals.TRUE;
				break;
			case 948:
				result = BuildTransform (env, globals);
				break;
			case 945:
				result = Globals.TRUE;
				break;
			case 946:
				result = Globals.FALSE;
				break;
			case 943:
				result = Globals.FALSE;
				break;
			case 944:
				// Builds the two-element list (PropPart constant) by consing onto Compound.nil and
				// passes it as the argument list to the function bound to IsEqual; cases 942 and
				// 940 follow the same pattern with other cached constants.
				result = env.lookupVariable (TyperSymbols.IsEqual).apply (env.lookupVariable (TyperSymbols.PropPart)
						.crossCons (((Sexp)CachedConstants.m12802).crossCons (Compound.nil)), null, globals);
				break;
			case 941:
				result = Globals.FALSE;
				break;
			case 942:
				result = env.lookupVariable (TyperSymbols.IsEqual).apply (env.lookupVariable (TyperSymbols.PropPart)
						.crossCons (((Sexp)CachedConstants.m12800).crossCons (Compound.nil)), null, globals);
				break;
			case 939:
				result = Globals.FALSE;
				break;
			case 940:
				result = env.lookupVariable (TyperSymbols.IsEqual).apply (env.lookupVariable (TyperSymbols.PropPart)
						.crossCons (((Sexp)CachedConstants.m12798).crossCons (Compound.nil)), null, globals);
				break;
			case 937:
				result = Globals.TRUE;
				break;
			case 938:
				result = ExecuteWithSavedState (env, globals);
				break;
			case 935:
				result = Globals.TRUE;
				break;
			case 936:
				result = Globals.FALSE;
				break;
			case 933:
				// Calls Segment with an empty argument list, while 934 passes the single argument
				// Body.
				result = env.lookupVariable (TyperSymbols.Segment).apply (Compound.nil, null, globals);
				break;
			case 934:
				result = env.lookupVariable (TyperSymbols.Segment)
					.apply (env.lookupVariable (TyperSymbols.Body).crossCons (Compound.nil), null, globals);
				break;
			case 931:
				// IsOptional and IsByVal are joined with crossAppend, while SolvedArgType and
				// AAtom are added as single elements with crossCons; 932 builds the same list and
				// appends DefaultValue at its end.
				result = env.lookupVariable (TyperSymbols.ArgMarker).apply (env.lookupVariable (TyperSymbols.IsOptional).crossAppend (
						env.lookupVariable (TyperSymbols.IsByVal).crossAppend (env.lookupVariable (TyperSymbols.SolvedArgType).crossCons (
							env.lookupVariable (TyperSymbols.AAtom).crossCons (Compound.nil)))), null, globals);
				break;
			case 932:
				result = env.lookupVariable (TyperSymbols.ArgMarker).apply (env.lookupVariable (TyperSymbols.IsOptional).crossAppend (
						env.lookupVariable (TyperSymbols.IsByVal).crossAppend (env.lookupVariable (TyperSymbols.SolvedArgType).crossCons (
							env.lookupVariable (TyperSymbols.AAtom).crossCons (env.lookupVariable (TyperSymbols.DefaultValue).crossAppend (
									Compound.nil))))), null, globals);
				break;
			case 929:
				result = Globals.TRUE;
				break;
			case 930:
				result = ApplyRules (env, globals);
				break;
			case 927:
				result = Globals.FALSE;
				break;
			case 928:
				// Chains IsSatisfied through the branch pair 922/921 and then through 924/923,
				// where 924 yields IsLastTypeArray.
				result = IsSatisfied (env, globals).flatmap (new ifinternalfunction (922, 921, this, env, globals)
						).flatmap (new ifinternalfunction (924, 923, this, env, globals));
				break;
			case 925:
				result = Globals.TRUE;
				break;
			case 926:
				result = Globals.FALSE;
				break;
			case 923:
				result = Globals.FALSE;
				break;
			case 924:
				result = env.lookupVariable (TyperSymbols.IsLastTypeArray);
				break;
			case 921:
				result = Globals.TRUE;
				break;
			case 922:
				result = Globals.FALSE;
				break;
			case 919:
				result = Globals.TRUE;
				break;
			case 920:
				// Applies LogEwi to (ScalarToArray AAtom), calls ConsSegment with that entry and
				// the current PrevMsgs, and stores the result back into PrevMsgs; the value of
				// setVariable becomes the branch result.
				result = env.setVariable (TyperSymbols.PrevMsgs, env.lookupVariable (TyperSymbols.ConsSegment).apply (env.lookupVariable (TyperSymbols.LogEwi).apply (env.lookupVariable (TyperSymbols.ScalarToArray)
							.crossCons (env.lookupVariable (TyperSymbols.AAtom).crossCons (Compound.nil)), null, globals).crossCons (env.lookupVariable (TyperSymbols.PrevMsgs).crossCons (
							Compound.nil)), null, globals));
				break;
			case 917:
				result = Globals.TRUE;
				break;
			case 918:
				result = Globals.FALSE;
				break;
			case 915:
				result = Globals.TRUE;
				break;
			case 916:
				// Same PrevMsgs update as 920, but the LogEwi message has five elements: SubArg,
				// SymbName, AAtom, and TAtom and SolvedArgType each passed through GetStr.
				result = env.setVariable (TyperSymbols.PrevMsgs, env.lookupVariable (TyperSymbols.ConsSegment).apply (env.lookupVariable (TyperSymbols.LogEwi).apply (
							env.lookupVariable (TyperSymbols.SubArg).crossCons (env.lookupVariable (TyperSymbols.SymbName).crossCons (env.lookupVariable (TyperSymbols.AAtom).crossCons (
										env.lookupVariable (TyperSymbols.GetStr).apply (env.lookupVariable (TyperSymbols.TAtom).crossCons (Compound.nil), null, globals).crossCons (
											env.lookupVariable (TyperSymbols.GetStr).apply (env.lookupVariable (TyperSymbols.SolvedArgType).crossCons (Compound.nil), null, globals).crossCons (
												Compound.nil))))), null, globals).crossCons (env.lookupVariable (TyperSymbols.PrevMsgs).crossCons (Compound.nil)), null, globals));
				break;
			case 913:
				result = Globals.FALSE;
				break;
			case 914:
				result = env.lookupVariable (TyperSymbols.IsBody).flatmap (new ifinternalfunction (910, 909, this, env, globals));
				break;
			case 911:
				result = Globals.TRUE;
				break;
			case 912:
				result = Globals.FALSE;
				break;
			case 909:
				result = Globals.FALSE;
				break;
			case 910:
				result = env.lookupVariable (TyperSymbols.IsEqual).apply (env.lookupVariable (TyperSymbols.TAtom).crossCons (env.lookupVariable (TyperSymbols.SolvedArgType).crossCons (
							Compound.nil)), null, globals).flatmap (new ifinternalfunction (906, 905, this, env, globals)).flatmap (new ifinternalfunction (908, 907, this, env, globals));
				break;
			case 907:
				result = Globals.FALSE;
				break;
			case 908:
				// After HasAlternative and the pair 904/903, the next step is continuation label
				// 6, which receives env and globals.
				result = HasAlternative (env, globals).flatmap (new ifinternalfunction (904, 903, this, env, globals)).flatmap (new GenericInternalFunction (this, 6, new object[2] { env, globals }));
				break;
			case 905:
				result = Globals.TRUE;
				break;
			case 906:
				result = Globals.FALSE;
				break;
			case 903:
				result = Globals.TRUE;
				break;
			case 904:
				result = Globals.FALSE;
				break;
			case 901:
				result = Globals.TRUE;
				break;
			case 902:
				result = Globals.FALSE;
				break;
			case 899:
				result = env.lookupVariable (TyperSymbols.TAtom);
				break;
			case 900:
				// Takes the first element of SolvedArgs via SegmentFirst and applies GetAstType to
				// it; sibling 899 returns TAtom unchanged.
				result = env.lookupVariable (TyperSymbols.GetAstType).apply (env.lookupVariable (TyperSymbols.SegmentFirst)
						.apply (env.lookupVariable (TyperSymbols.SolvedArgs).crossCons (Compound.nil), null, globals).crossCons (Compound.nil), null, globals);
				break;
			case 897:
				result = Globals.FALSE;
				break;
			case 898:
				// Tests SolvedArgs with IsEmptySegment, then chains 894/893 and 896/895, the
				// latter reaching CheckGuard.
				result = env.lookupVariable (TyperSymbols.IsEmptySegment).apply (env.lookupVariable (TyperSymbols.SolvedArgs)
						.crossCons (Compound.nil), null, globals).flatmap (new ifinternalfunction (894, 893, this, env, globals)).flatmap (new ifinternalfunction (896, 895, this, env, globals));
				break;
			case 895:
				result = Globals.FALSE;
				break;
			case 896:
				result = CheckGuard (env, globals);
				break;
			case 893:
				result = Globals.TRUE;
				break;
			case 894:
				result = Globals.FALSE;
				break;
			case 891:
				result = SolveQuery (env, globals);
				break;
			case 892:
				// Wraps in a Segment the single value returned by calling VoidMarker with no
				// arguments.
				result = env.lookupVariable (TyperSymbols.Segment).apply (env.lookupVariable (TyperSymbols.VoidMarker).apply (
							Compound.nil, null, globals).crossCons (Compound.nil), null, globals);
				break;
			case 889:
				result = RunCheckedQueries (env, globals);
				break;
			case 890:
				result = env.lookupVariable (TyperSymbols.Segment)
					.apply (env.lookupVariable (TyperSymbols.TypeSymbol).crossCons (Compound.nil), null, globals);
				break;
			case 887:
				result = Globals.TRUE;
				break;
			case 888:
				result = Globals.FALSE;
				break;
			case 885:
				result = Globals.TRUE;
				break;
			case 886:
				// Same PrevMsgs update as 920, with the message (ScalarToArray SymbName).
				result = env.setVariable (TyperSymbols.PrevMsgs, env.lookupVariable (TyperSymbols.ConsSegment).apply (env.lookupVariable (TyperSymbols.LogEwi).apply (
							env.lookupVariable (TyperSymbols.ScalarToArray).crossCons (env.lookupVariable (TyperSymbols.SymbName)
								.crossCons (Compound.nil)), null, globals).crossCons (env.lookupVariable (TyperSymbols.PrevMsgs).crossCons (
							Compound.nil)), null, globals));
				break;
			case 883:
				result = Globals.FALSE;
				break;
			case 884:
				// Chains CheckSecondPattern through 878/877 and then 880/879, where 880 yields
				// IsLastTypeArray.
				result = CheckSecondPattern (env, globals).flatmap (new ifinternalfunction (878, 877, this, env, globals)
						).flatmap (new ifinternalfunction (880, 879, this, env, globals));
				break;
			case 881:
				result = Globals.TRUE;
				break;
			case 882:
				result = Globals.FALSE;
				break;
			case 879:
				result = Globals.FALSE;
				break;
			case 880:
				result = env.lookupVariable (TyperSymbols.IsLastTypeArray);
				break;
			case 877:
				result = Globals.TRUE;
				break;
			case 878:
				result = Globals.FALSE;
				break;
			case 875:
				result = Globals.TRUE;
				break;
			case 876:
				// Same PrevMsgs update, with the message (SubRet SymbName) followed by TypeSymbol
				// and Nt, each passed through GetStr.
				result = env.setVariable (TyperSymbols.PrevMsgs, env.lookupVariable (TyperSymbols.ConsSegment).apply (env.lookupVariable (TyperSymbols.LogEwi).apply (
							env.lookupVariable (TyperSymbols.SubRet).crossCons (env.lookupVariable (TyperSymbols.SymbName)
								.crossCons (env.lookupVariable (TyperSymbols.GetStr).apply (env.lookupVariable (TyperSymbols.TypeSymbol).crossCons (Compound.nil), null, globals).crossCons (
											env.lookupVariable (TyperSymbols.GetStr).apply (env.lookupVariable (TyperSymbols.Nt).crossCons (Compound.nil), null, globals).crossCons (
												Compound.nil)))), null, globals).crossCons (env.lookupVariable (TyperSymbols.PrevMsgs).crossCons (
							Compound.nil)), null, globals));
				break;
			case 873:
				result = Globals.FALSE;
				break;
			case 874:
				// Branches on IsProcessingSkeleton through the pair 872/871.
				result = env.lookupVariable (TyperSymbols.IsProcessingSkeleton).flatmap (new ifinternalfunction (872, 871, this, env, globals));
				break;
			case 871:
				result = Globals.TRUE;
				break;
			case 872:
				result = Globals.FALSE;
				break;
			}
			return result;
		}
		/// <summary>
		/// Matches the first form of exp starting from the empty PairFrame, so no caller bindings
		/// carry in; continuation label 34 gets exp.cdr with env and globals to handle the
		/// remaining forms. A nil exp yields the empty stream.
		/// </summary>
		public Flowable EvaluateSequence (Compound exp, Environment env, Globals globals)
		{
			Frame cf = PairFrame.nil;
			if (exp != Compound.nil) {
				return MatchBindingForm (exp.car, cf, env, globals).flatmap (new GenericInternalFunction (this, 34, new object[3]
						{exp.cdr, env, globals}));
			} else {
				return KStream.theEmptyStream;
			}
		}
		/// <summary>
		/// Matches only a one-element list; nil, or a list of two or more elements, yields the
		/// empty stream.
		/// </summary>
		public Flowable EvaluateBody (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil) {
				if (exp.cdr == Compound.nil) {
					return EvaluateSegmentAtom (exp.car, cframe, env, globals);
				}
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Only a SegmentAtom is accepted, and its segmentValue list is matched as a segment; any
		/// other expression gives no match.
		/// </summary>
		public Flowable EvaluateSegmentAtom (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is SegmentAtom) {
				return EvaluateSegment (((SegmentAtom)exp).segmentValue (), cframe, env, globals);
			} else {
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateSegment (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateSegmentInterleaved (exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Tries split points of exp from left to right. Prev is bound to a SegmentAtom that starts
		/// at iseg and ends at the current exp. At the first position where EvaluateList on the
		/// suffix yields results, that stream is interleaved with promise label 33. The promise
		/// holds exp, iseg and the frame without Prev, so later split points are explored lazily
		/// and their results alternate with the current ones. For (a b c), the suffixes (a b c), (b
		/// c) and (c) are tried in turn.
		/// </summary>
		public Flowable EvaluateSegmentInterleaved (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Keeps the frame from before the Prev binding, so the resumed search can bind Prev
			// again.
			Frame savefr = cframe;
			Flowable item1s = null;
			SegmentAtom segname = new SegmentAtom (iseg, exp);
			cframe = cframe.addBinding (new Binding (TyperSymbols.Prev, segname));
			while (exp != Compound.nil) {
				if ((item1s = EvaluateList (exp, cframe, env, globals)) != KStream.theEmptyStream) {
					return item1s.interleave (new GenericPromise (this, 33, new object[5]
							{ exp, iseg, savefr, env, globals }));
				}
				exp = exp.cdr;
				// Moves the segment end past the skipped element, so Prev covers every element
				// before the next suffix tried.
				segname.setEnd (exp);
			}
			// Reached only after exp has become nil, where EvaluateList returns the empty stream.
			return EvaluateList (exp, cframe, env, globals);
		}
		public Flowable EvaluateList (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil) {
				// Each list element must match as a functor call; label 32 continues with exp.cdr
				// for every frame that the call produces.
				return EvaluateFunctorCall (exp.car, cframe, env, globals).flatmap (new GenericInternalFunction (this, 32, new object[3]
						{exp.cdr, env, globals}));
			} else {
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateOperands (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return AddSegmentBinding (exp, exp, cframe, env, globals);
		}
		public Flowable AddSegmentBinding (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Binds Rest to a segment running from exp to the end of the list and returns the
			// extended frame itself as the Flowable result.
			return cframe = cframe.addBinding (new Binding (TyperSymbols.Rest, new SegmentAtom (exp, Compound.nil)));
		}
		public Flowable EvaluateFunctorCall (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// wfeFunctorCheckExpression gives null unless exp is a form headed by TypeDeclMarker;
			// on a match, only the elements after the head are matched as arguments.
			if ((exp = WfeHelper.wfeFunctorCheckExpression (exp, TyperSymbols.TypeDeclMarker)) != null) {
				return EvaluateArguments (((Compound)exp).cdr, cframe, env, globals);
			} else {
				return KStream.theEmptyStream;
			}
		}
		public Flowable EvaluateArguments (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return EvaluateArgumentSequence (exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Consumes leading arguments that MatchExpression accepts, passing the frame along through
		/// savefr. IsRenames is bound to a segment from iseg whose end moves past each consumed
		/// element. When an element fails, or the list runs out, MatchCompound3 gets the unconsumed
		/// rest with cframe. For (x y z), where x and y match and z fails, IsRenames ends after y
		/// and MatchCompound3 receives (z).
		/// </summary>
		public Flowable EvaluateArgumentSequence (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Flowable item1s = null;
			Frame savefr = cframe;
			SegmentAtom segname = new SegmentAtom (iseg, exp);
			cframe = cframe.addBinding (new Binding (TyperSymbols.IsRenames, segname));
			while (exp != Compound.nil) {
				if ((item1s = MatchExpression (exp.car, savefr, env, globals)) != KStream.theEmptyStream) {
					exp = exp.cdr;
					// A single resulting frame is taken directly and the loop continues without
					// building a continuation; several frames fork through label 31, which carries
					// the already advanced exp and iseg.
					if (item1s.isSingletonStream ()) {
						savefr = (Frame)item1s.getHead ();
					} else {
						return item1s.flatmap (new GenericInternalFunction (this, 31, new object[4]
								{ exp, iseg, env, globals }));
					}
				} else {
					// The current element did not match, so the remaining elements starting with
					// it go to MatchCompound3.
					return MatchCompound3 (exp, cframe, env, globals);
				}
				segname.setEnd (exp);
			}
			return MatchCompound3 (exp, cframe, env, globals);
		}
	}
}
