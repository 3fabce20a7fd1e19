/*
 * Implements four closure bodies of a compiled pattern-matching program, chosen by the closure id
 * given at construction. Ids 2 and 3 bind a single argument to X and apply IsAEnum or IsActivex to
 * its AmpersandType. Ids 0 and 1 bind the argument to CompleteName, require IsString on it, and
 * test whether the string is a prefix, a dot, then that same prefix again. The test result then
 * runs through three chained conditional stages that build the final value. Lazy continuations and
 * flatmap callbacks come back through call and ifmethod by integer label, so those labels must
 * stay in step with the constructors that create them.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures
{
	/// <summary>
	/// Ids 1 and 0 share one design and differ only in their labels (659 to 666 versus 655 to 660,
	/// call labels 3 to 5 versus 0 to 2) and in the functions used by the last stage.
	/// </summary>
	[Serializable]
	public class PatternMatchClosure : ClosureAtom
	{
		/// <summary>
		/// Runs the branch for a label passed to an ifinternalfunction by ApplyIfChain (661 to 666)
		/// or ApplyWildcardChain (655 to 660); the environment already binds CompleteName.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch(label)
			{
			case 665:
			{
				// Splits CompleteName with the GetLeftSide and GetRightSide methods of the
				// TyperUtilsValue binding, converts the left side with CompleteNameToDot, and
				// combines both with AmpersandDot, passing the right side through AmpersandId.
				result = env.lookupVariable(TyperSymbols.AmpersandDot).apply(env.lookupVariable(TyperSymbols.CompleteNameToDot).apply(MUtils.the_sexecuting(TyperSymbols.GetLeftSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.AmpersandId).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
				break;
			}
			case 666:
			{
				// The other branch of the final stage applies AmpersandId to the unsplit name.
				result = env.lookupVariable(TyperSymbols.AmpersandId).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals);
				break;
			}
			case 663:
			{
				result = Globals.FALSE;
				break;
			}
			case 664:
			{
				// Middle stage: compares the left and right sides of CompleteName with IsEqual;
				// its partner label 663 yields FALSE.
				result = env.lookupVariable(TyperSymbols.IsEqual).apply(MUtils.the_sexecuting(TyperSymbols.GetLeftSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
				break;
			}
			case 661:
			{
				// First stage of the id 1 chain: labels 661 and 662 map the incoming test result
				// to a constant TRUE or FALSE.
				result = Globals.TRUE;
				break;
			}
			case 662:
			{
				result = Globals.FALSE;
				break;
			}
			case 659:
			{
				// Same as label 665, but uses AmpersandTypeDot in place of AmpersandDot for the
				// wildcard chain.
				result = env.lookupVariable(TyperSymbols.AmpersandTypeDot).apply(env.lookupVariable(TyperSymbols.CompleteNameToDot).apply(MUtils.the_sexecuting(TyperSymbols.GetLeftSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.AmpersandId).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
				break;
			}
			case 660:
			{
				// Partner of 659: applies AmpersandType instead of AmpersandId to the unsplit
				// name.
				result = env.lookupVariable(TyperSymbols.AmpersandType).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals);
				break;
			}
			case 657:
			{
				result = Globals.FALSE;
				break;
			}
			case 658:
			{
				result = env.lookupVariable(TyperSymbols.IsEqual).apply(MUtils.the_sexecuting(TyperSymbols.GetLeftSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide, env.lookupVariable(TyperSymbols.TyperUtilsValue)).apply(env.lookupVariable(TyperSymbols.CompleteName).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
				break;
			}
			case 655:
			{
				result = Globals.TRUE;
				break;
			}
			case 656:
			{
				result = Globals.FALSE;
				break;
			}
			}
			return result;
		}
		
		/// <summary>
		/// Accepts exactly one argument: for (v) it returns a frame binding X to v; for an empty or
		/// longer list it returns the empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable BindSingleVariable(Compound exp, Environment env, Globals globals)
		{
			Frame _cf = PairFrame.nil;
			if((exp != Compound.nil && (exp).cdr == Compound.nil))
			{
				_cf = _cf.addBinding(new Binding(TyperSymbols.X, exp.car));
				return _cf;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		public Flowable ExpandSingleVariable(Environment env, Globals globals)
		{
			// Evaluated in the closure environment extended with the X frame, so X resolves to the
			// argument.
			return (env.lookupVariable(TyperSymbols.IsActivex)).apply(((env.lookupVariable(TyperSymbols.AmpersandType)).apply(((env.lookupVariable(TyperSymbols.X)).crossCons(Compound.nil)), null, globals)).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Same one-argument check and X binding as BindSingleVariable, used by closure id 2.
		/// </summary>
		public Flowable MatchSingleVariable(Compound exp, Environment env, Globals globals)
		{
			Frame _cf = PairFrame.nil;
			if((exp != Compound.nil && (exp).cdr == Compound.nil))
			{
				_cf = _cf.addBinding(new Binding(TyperSymbols.X, exp.car));
				return _cf;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		public Flowable ExpandEllipsisMatch(Environment env, Globals globals)
		{
			return (env.lookupVariable(TyperSymbols.IsAEnum)).apply(((env.lookupVariable(TyperSymbols.AmpersandType)).apply(((env.lookupVariable(TyperSymbols.X)).crossCons(Compound.nil)), null, globals)).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Binds CompleteName to the single argument and then applies the IsString guard; any other
		/// arity fails at once with the empty stream.
		/// </summary>
		public Flowable MatchOnePattern(Compound exp, Environment env, Globals globals)
		{
			Frame _cf = PairFrame.nil;
			if((exp != Compound.nil && (exp).cdr == Compound.nil))
			{
				return ContinueMatchResult((AddSexpBinding((exp).car, _cf, env, globals)), env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		/// <summary>
		/// Turns the guard result into a stream of frames: an empty result fails, a singleton keeps
		/// the frame unless it is FALSE, and a longer stream is filtered value by value through
		/// call label 4.
		/// </summary>
		public Flowable ContinueMatchResult(Flowable matchresult, Environment env, Globals globals)
		{
			if(matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				Flowable _reval = null;
				_reval = CreateNilSequence((env.adjoin((Frame)matchresult)), globals);
				if(_reval == KStream.theEmptyStream)
				{
					_reval = KStream.theEmptyStream;
				}
				else
				if(_reval.isSingletonStream())
				{
					// A singleton stream is compared directly against the FALSE constant, so only
					// that exact object rejects the frame.
					if(_reval != Globals.FALSE)
					{
						_reval = matchresult;
					}
					else
					{
						_reval = KStream.theEmptyStream;
					}
				}
				else
				{
					_reval = (_reval).flatmap((InternalFunction)(new GenericInternalFunction(this, 4, (new object[] {(matchresult)}))));
				}
				return _reval;
			}
		}
		
		/// <summary>
		/// Runs in an environment that has CompleteName bound by AddSexpBinding, so IsString sees
		/// the argument.
		/// </summary>
		public Flowable CreateNilSequence(Environment env, Globals globals)
		{
			return (env.lookupVariable(TyperSymbols.IsString)).apply(((env.lookupVariable(TyperSymbols.CompleteName)).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// The frame starts as PairFrame.nil, so the result holds only this one binding.
		/// </summary>
		public Flowable AddSexpBinding(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.CompleteName, exp));
			return cframe;
		}
		
		public Flowable ApplyIfChain(Environment env, Globals globals)
		{
			// The three flatmaps run in order, and each ifinternalfunction picks one of its two
			// labels from the value it receives. The first stage turns the boolean into TRUE or
			// FALSE, the second into FALSE or an IsEqual comparison, and the third into the built
			// name.
			return (IsMatchSuccessful(env, globals)).flatmap((InternalFunction)(new ifinternalfunction(662, 661, this, env, globals))).flatmap((InternalFunction)(new ifinternalfunction(664, 663, this, env, globals))).flatmap((InternalFunction)(new ifinternalfunction(666, 665, this, env, globals)));
		}
		
		public Flowable IsMatchSuccessful(Environment env, Globals globals)
		{
			// Only the head of the CompleteName binding is examined.
			Sexp exp = (env.lookupVariable(TyperSymbols.CompleteName)).getHead();
			Flowable sval = null;
			Frame cframe = PairFrame.nil;
			// Any non-empty match stream counts as success; lazy alternatives beyond the first are
			// never forced here.
			if(((sval = MatchStringAtom(exp, cframe, env, globals)) != KStream.theEmptyStream))
			{
				return Globals.TRUE;
			}
			else
			{
				sval = PairFrame.nil;
				return Globals.FALSE;
			}
		}
		
		public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is StringAtom)
			{
				// Non-string values fail; a string is scanned as a list of characters.
				return MatchSegmentFromStart(((StringAtom)(exp)).toCharList(), cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		public Flowable MatchSegmentFromStart(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchSegmentPattern(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Scans for a dot whose prefix reappears exactly after it and ends the string. S is bound
		/// to a segment running from iseg to the current position. For "ab.ab", positions 0 and 1
		/// are not dots; at position 2 the segment is "ab", the rest "ab" matches, and the frame is
		/// returned.
		/// </summary>
		public Flowable MatchSegmentPattern(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame iframe = cframe;
			Flowable sval = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.S, segment));
			// The increment moves exp forward and then sets the segment end to the new position,
			// so the segment always covers the characters before exp.
			for(;(exp != Compound.nil);(exp) = (exp).cdr , segment.setEnd(exp))
			{
				if(((sval = MatchSegmentMarker(exp, cframe, env, globals)) != KStream.theEmptyStream))
				{
					// After the first success, further dot positions are searched lazily through
					// call label 3. That search starts from iframe, without this S binding, and
					// resumes at the character after the dot.
					return (sval).interleave((Forzable)(new GenericPromise(this, 3, (new object[] {exp, iseg, iframe, env, globals}))));
				}
			}
			// Reached only once exp is nil, where MatchSegmentMarker always fails, so running out
			// of characters yields the empty stream.
			return MatchSegmentMarker(exp, cframe, env, globals);
		}
		
		public Flowable MatchSegmentMarker(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// The current character must be the dot constant; it is consumed before the prefix
			// comparison.
			if(exp != Compound.nil && (exp.car).equalp(ConstantAtoms.DotChar))
			{
				exp = (exp).cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return MatchSegmentElements(exp, cframe, env, globals);
		}
		
		public Flowable MatchSegmentElements(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			// Reads the segment bound by MatchSegmentPattern; start and end are cons cells of the
			// same character list.
			Sexp segval = (cframe.getBinding(TyperSymbols.S)).firstValue();
			if(segval is SegmentAtom)
			{
				SegmentAtom cval = (SegmentAtom)(segval);
				end = cval.getEnd();
				start = cval.getStart();
			}
			else
			{
				// Only reached if S holds something other than a SegmentAtom.
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			}
			// Walks the prefix and the text after the dot together. A mismatch or a too-short tail
			// fails, so "a.b" fails because 'b' differs from 'a'.
			for(;(start != end);(start) = (start).cdr , (exp) = (exp).cdr)
			{
				if((exp != Compound.nil))
				{
					if(!(exp.car).equalp(start.car))
					{
						return KStream.theEmptyStream;
					}
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			return FinishSegmentMatch(exp, cframe, env, globals);
		}
		
		public Flowable FinishSegmentMatch(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// The copy must end the string exactly: "ab.abc" leaves 'c' and fails.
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
		/// Wildcard counterpart of MatchOnePattern for closure id 0, with the same arity check,
		/// CompleteName binding and IsString guard.
		/// </summary>
		public Flowable MatchSingleWildcard(Compound exp, Environment env, Globals globals)
		{
			Frame _cf = PairFrame.nil;
			if((exp != Compound.nil && (exp).cdr == Compound.nil))
			{
				return ExpandWildcardMatch((AddElementBinding((exp).car, _cf, env, globals)), env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		public Flowable ExpandWildcardMatch(Flowable matchresult, Environment env, Globals globals)
		{
			if(matchresult == KStream.theEmptyStream)
			{
				return KStream.theEmptyStream;
			}
			else
			{
				Flowable _reval = null;
				_reval = CreateEmptyMatchSequence((env.adjoin((Frame)matchresult)), globals);
				if(_reval == KStream.theEmptyStream)
				{
					_reval = KStream.theEmptyStream;
				}
				else
				if(_reval.isSingletonStream())
				{
					if(_reval != Globals.FALSE)
					{
						_reval = matchresult;
					}
					else
					{
						_reval = KStream.theEmptyStream;
					}
				}
				else
				{
					// Filters a multi-value guard result through call label 1.
					_reval = (_reval).flatmap((InternalFunction)(new GenericInternalFunction(this, 1, (new object[] {matchresult}))));
				}
				return _reval;
			}
		}
		
		public Flowable CreateEmptyMatchSequence(Environment env, Globals globals)
		{
			return (env.lookupVariable(TyperSymbols.IsString)).apply(((env.lookupVariable(TyperSymbols.CompleteName)).crossCons(Compound.nil)), null, globals);
		}
		
		public Flowable AddElementBinding(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(TyperSymbols.CompleteName, exp));
			return cframe;
		}
		
		public Flowable ApplyWildcardChain(Environment env, Globals globals)
		{
			// Same three-stage structure as ApplyIfChain over labels 655 to 660, ending in
			// AmpersandTypeDot or AmpersandType.
			return (IsWildcardMatchSuccessful(env, globals)).flatmap((InternalFunction)(new ifinternalfunction(656, 655, this, env, globals))).flatmap((InternalFunction)(new ifinternalfunction(658, 657, this, env, globals))).flatmap((InternalFunction)(new ifinternalfunction(660, 659, this, env, globals)));
		}
		
		public Flowable IsWildcardMatchSuccessful(Environment env, Globals globals)
		{
			// Returns TRUE if the CompleteName string has the prefix-dot-prefix form, otherwise
			// FALSE.
			Sexp exp = (env.lookupVariable(TyperSymbols.CompleteName)).getHead();
			Flowable sval = null;
			Frame cframe = PairFrame.nil;
			if(((sval = MatchWildcardString(exp, cframe, env, globals)) != KStream.theEmptyStream))
			{
				return Globals.TRUE;
			}
			else
			{
				sval = PairFrame.nil;
				return Globals.FALSE;
			}
		}
		
		public Flowable MatchWildcardString(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is StringAtom)
			{
				return MatchWildcardCharList(((StringAtom)(exp)).toCharList(), cframe, env, globals);
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}
		
		public Flowable MatchWildcardCharList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return MatchWildcardSegment(exp, exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Identical scan to MatchSegmentPattern; further matches are continued lazily through call
		/// label 0.
		/// </summary>
		public Flowable MatchWildcardSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			Frame iframe = cframe;
			Flowable sval = null;
			SegmentAtom segment = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.S, segment));
			for(;(exp != Compound.nil);(exp) = (exp).cdr , segment.setEnd(exp))
			{
				if(((sval = MatchWildcardMarker(exp, cframe, env, globals)) != KStream.theEmptyStream))
				{
					return (sval).interleave((Forzable)(new GenericPromise(this, 0, (new object[] {exp, iseg, iframe, env, globals}))));
				}
			}
			return MatchWildcardMarker(exp, cframe, env, globals);
		}
		
		public Flowable MatchWildcardMarker(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && (exp.car).equalp(ConstantAtoms.DotChar))
			{
				exp = (exp).cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}
			return MatchWildcardElements(exp, cframe, env, globals);
		}
		
		/// <summary>
		/// Same prefix comparison and error as MatchSegmentElements.
		/// </summary>
		public Flowable MatchWildcardElements(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			Compound end = null;
			Compound start = null;
			Sexp segval = (cframe.getBinding(TyperSymbols.S)).firstValue();
			if(segval is SegmentAtom)
			{
				SegmentAtom cval = (SegmentAtom)(segval);
				end = cval.getEnd();
				start = cval.getStart();
			}
			else
			{
				throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
			}
			for(;(start != end);(start) = (start).cdr , (exp) = (exp).cdr)
			{
				if((exp != Compound.nil))
				{
					if(!(exp.car).equalp(start.car))
					{
						return KStream.theEmptyStream;
					}
				}
				else
				{
					return KStream.theEmptyStream;
				}
			}
			return FinishWildcardMatch(exp, cframe, env, globals);
		}
		
		public Flowable FinishWildcardMatch(Compound exp, Frame cframe, Environment env, Globals globals)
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
		/// Receives callbacks from GenericPromise and GenericInternalFunction objects created in
		/// this class; state holds the values captured when they were built.
		/// </summary>
		public override Flowable call(int label , Object[] state , Sexp arg)
		{
			Flowable result = null;
			switch(label)
			{
			case 0:
			{
				// Resumes the wildcard scan one character past the dot that just matched, with the
				// frame from before S was bound.
				result = (this).MatchWildcardSegment(((Compound)(state[0])).cdr, (Compound)(state[1]), (Frame)(state[2]), (Environment)(state[3]), (Globals)(state[4]));
				break;
			}
			case 1:
			{
				// Filter step for one guard value: keeps the captured frame unless the value is
				// FALSE.
				if(arg != Globals.FALSE)
				{
					result = (Flowable)(state[0]);
				}
				else
				{
					return KStream.theEmptyStream;
				}
				break;
			}
			case 2:
			{
				// arg is a frame from the match stream. Its head is adjoined to the closure's
				// environment and kept in the static InternalFunction.addjoinresult before the
				// chain runs on it.
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				result = (this).ApplyWildcardChain(InternalFunction.addjoinresult, (Globals)(state[0]));
				break;
			}
			case 3:
			{
				// Same resume step as label 0, for the id 1 scan.
				result = (this).MatchSegmentPattern(((Compound)(state[0])).cdr, (Compound)(state[1]), (Frame)(state[2]), (Environment)(state[3]), (Globals)(state[4]));
				break;
			}
			case 4:
			{
				if(arg != Globals.FALSE)
				{
					result = (Flowable)(state[0]);
				}
				else
				{
					return KStream.theEmptyStream;
				}
				break;
			}
			case 5:
			{
				// Per-frame step used when apply receives Callxoperator, so every frame from the
				// guard runs the if chain.
				InternalFunction.addjoinresult = env.adjoin((Frame)(arg.getHead()));
				result = (this).ApplyIfChain(InternalFunction.addjoinresult, (Globals)(state[0]));
				break;
			}
			
			}
			return result;
		}
		
		/// <summary>
		/// Chooses which of the switch arms in apply runs; it is set only by the constructor.
		/// </summary>
		private int closureid = 0;
		public PatternMatchClosure(int cid , Environment env , Globals globals):base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// exp acts as a calling mode. With Callxoperator, ids 0 and 1 process every matched frame
		/// and a failed match gives the empty stream. Otherwise only the first frame is used.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable resval = null;
			Flowable sval = null;
			switch(closureid)
			{
			case 3:
			{
				sval = (this).BindSingleVariable(args, env, globals);
				if((sval != KStream.theEmptyStream))
				{
					resval = (this).ExpandSingleVariable(env.adjoin((Frame)(sval.getHead())), globals);
				}
				break;
			}
			case 2:
			{
				sval = (this).MatchSingleVariable(args, env, globals);
				if((sval != KStream.theEmptyStream))
				{
					resval = (this).ExpandEllipsisMatch(env.adjoin((Frame)(sval.getHead())), globals);
				}
				break;
			}
			case 1:
			{
				sval = (this).MatchOnePattern(args, env, globals);
				if((sval != KStream.theEmptyStream))
				{
					// The non-Callxoperator path takes just the head frame of the guard's stream.
					if(exp != TyperSymbols.Callxoperator)
					{
						resval = (this).ApplyIfChain(env.adjoin((Frame)(sval.getHead())), globals);
					}
					else
					{
						resval = (sval).flatmap((InternalFunction)(new GenericInternalFunction(this, 5, (new object[] {globals}))));
					}
				}
				break;
			}
			case 0:
			{
				sval = (this).MatchSingleWildcard(args, env, globals);
				if((sval != KStream.theEmptyStream))
				{
					if(exp != TyperSymbols.Callxoperator)
					{
						resval = (this).ApplyWildcardChain(env.adjoin((Frame)(sval.getHead())), globals);
					}
					else
					{
						resval = (sval).flatmap((InternalFunction)(new GenericInternalFunction(this, 2, (new object[] {globals}))));
					}
				}
				break;
			}
			
			}
			// A failed match, including a failed IsString guard for ids 0 and 1, returns the empty
			// stream for Callxoperator, returns exp itself when it is a symbol, and throws
			// otherwise.
			if((sval == KStream.theEmptyStream))
			{
				if(exp == TyperSymbols.Callxoperator)
				{
					resval = KStream.theEmptyStream;
				}
				else
				if((exp is SymbolAtom))
				{
					resval = exp;
				}
				else
				{
					// Any exp that is neither Callxoperator nor a SymbolAtom reaches this
					// exception.
					throw new OutOfTheLanguageException(exp);
				}
			}
			return resval;
		}
	}
}
