/*
 * Implements a compiled closure that holds three rules and picks one by closureid. Rule 0 takes
 * exactly two arguments and yields the empty list. Rules 1 and 2 pattern-match a sequence argument
 * plus one trailing argument, then run a rule body. Matching builds frames of Bindings: the first
 * argument must pass a functor check against z138975, its elements are scanned for one item with a
 * rule-specific functor and field count, and the elements before and after that item are bound as
 * segments. apply drives the matchers, and the continuation labels given to
 * GenericInternalFunction and GenericPromise come back through call, so the label numbers and
 * state layouts at both ends must stay in step.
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
namespace Zenletia.PHPCA.Closures4{
    /// <summary>
    /// Apart from what ClosureAtom holds, the only state of this class is closureid.
    /// </summary>
    [System.Serializable]
    public class LogicClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
    {
        /// <summary>
        /// Selects the rule that apply runs: 0, 1 or 2. Any other value leaves lastEvaluation null,
        /// so apply returns null.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// env is handed to the ClosureAtom base, and the env used throughout this class is read
        /// from there. globals is not stored.
        /// </summary>
        public LogicClosure(int cid, Environment env, Globals globals)
            : base(env)
        {
            closureid = cid;
        }

        /// <summary>
        /// The exp argument sets the mode. When it is Symbols5.z139003, every matching frame is
        /// executed through flatmap. Otherwise only the first matching frame is adjoined to env and
        /// its rule body runs once.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable lastEvaluation = null;

            switch (closureid)
            {
                // A non-empty match stream means at least one way to split the sequence argument
                // around a matching item.
                case 2:
                    lastEvaluation = MatchRule2Args(args, env, globals);
                    if(lastEvaluation != KStream.theEmptyStream) 
                        if(exp != Symbols5.z139003) result = ExecuteRule2(env.adjoin((Frame) (object) lastEvaluation.getHead()), globals);
                        else result = lastEvaluation.flatmap(new GenericInternalFunction(this, 7, new object[] { globals }));
                    break;

                case 1:
                    lastEvaluation = MatchRule1Args(args, env, globals);
                    if(lastEvaluation != KStream.theEmptyStream) 
                        if(exp != Symbols5.z139003) result = ExecuteRule1(env.adjoin((Frame) (object) lastEvaluation.getHead()), globals);
                        else result = lastEvaluation.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
                    break;

                // Rule 0 has no all-solutions branch because its binding step yields at most one
                // frame, so it runs once even in z139003 mode.
                case 0:
                    lastEvaluation = BindRule0Args(args, env, globals);
                    if(lastEvaluation != KStream.theEmptyStream) result = ExecuteRule0(env.adjoin((Frame) (object) lastEvaluation.getHead()), globals);
                    break;
            }

            // With no match, z139003 mode reports no solutions, and a symbol exp is returned
            // unchanged. Anything else raises OutOfTheLanguageException.
            if(lastEvaluation == KStream.theEmptyStream)
                if(exp == Symbols5.z139003) result = KStream.theEmptyStream;
                else if(exp is SymbolAtom) result = exp;
                else throw new OutOfTheLanguageException(exp);
    
            return result;                    
        }

        /// <summary>
        /// Branches of the conditional built in ExecuteRule1, whose ifinternalfunction calls back
        /// here with label 2435 or 2436. Label 2435 calls z138967 with the trailing argument m38962
        /// and a resource string. Label 2436 returns a resource value as is.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch (label)
            {
                                case 2435 :
                                          result = env.lookupVariable(Symbols5.z138967).apply(env.lookupVariable(Symbols5.m38962)
.crossCons(((Sexp) ResourceStrings.m38968).crossCons(Compound.nil))
, null, globals);
                                          break;

                                case 2436 :
                                          result = ResourceStrings.z138969;
                                          break;

                            }
            return result;
        }

        /// <summary>
        /// Dispatcher for the continuations this class creates. Each label reads state in the same
        /// order as the object[] built where that label is used. Labels 0 to 3 serve rule 1 and
        /// labels 4 to 7 serve rule 2, in parallel order.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable result = null;
            switch (label)
            {
                case 0:
                    result = ContinueRule1Items((Compound) state[0], (Frame) (object) arg, (Environment) state[1], (Globals) state[2]);
                    break;

                case 1:
                    // Resumes the segment scan one element past the position saved in state[0]. It
                    // keeps the same start iseg and uses the frame saved before the prefix
                    // binding.
                    result = ScanRule1Segments(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                    break;

                case 2:
                    result = BindRule1Tail((Compound) state[0], (Frame) (object) arg, (Environment) state[1], (Globals) state[2]);
                    break;

                case 3:
                    // InternalFunction.addjoinresult is static and so shared by all instances. The
                    // closure's own env is extended here, not an env taken from state.
                    InternalFunction.addjoinresult = env.adjoin((Frame) (object) arg.getHead());
                    result = ExecuteRule1(InternalFunction.addjoinresult, (Globals) state[0]);
                    break;

                case 4:
                    result = ContinueRule2Items((Compound) state[0], (Frame) (object) arg, (Environment) state[1], (Globals) state[2]);
                    break;

                case 5:
                    result = ScanRule2Segments(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                    break;

                case 6:
                    result = BindRule2Tail((Compound) state[0], (Frame) (object) arg, (Environment) state[1], (Globals) state[2]);
                    break;

                case 7:
                    InternalFunction.addjoinresult = env.adjoin((Frame) (object) arg.getHead());
                    result = ExecuteRule2(InternalFunction.addjoinresult, (Globals) state[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// With no arguments there are no solutions. Otherwise the first argument is matched as a
        /// sequence, and each resulting frame goes through label 6 to BindRule2Tail with the
        /// remaining arguments.
        /// </summary>
        public Flowable MatchRule2Args(Compound exp, Environment env, Globals globals)
        {
			Frame cframe = PairFrame.nil;
				
			if(exp != Compound.nil) {
				return  (MatchRule2Sequence(exp.car, cframe, env, globals)).flatmap(new GenericInternalFunction(this, 6, new object[] { exp.cdr, env, globals }));
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable BindRule2Tail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			// Exactly one argument must remain after the sequence, and it is bound to m38962. For
			// (seq x) the frame gains m38962 = x, while (seq) or (seq x y) fail.
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(Symbols5.m38962, (Flowable) exp.car));
				return cframe;
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable MatchRule2Sequence(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
			// wfeFunctorCheckExpression returns null when the check against z138975 fails. On
			// success the result is treated as a Compound whose cdr holds the sequence elements.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) Symbols5.z138975)) != null) {
				return  MatchRule2Body(((Compound) exp).cdr, cframe, env, globals);
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable MatchRule2Body(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        return ((Flowable) ScanRule2Segments(exp, exp, cframe, env, globals));
        }

        public Flowable ScanRule2Segments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
			// seglim is the prefix segment from iseg up to exp. It is bound into cframe and then
			// moved by setEnd as the loop advances, so the binding always reflects the current
			// split point.
			SegmentAtom seglim = new SegmentAtom(iseg, exp);
			// This is the frame from before the prefix binding, kept so that a resumed scan binds
			// a fresh prefix segment of its own.
			Frame modcframe = cframe;
			Flowable npromise = null;
			cframe = cframe.addBinding(new Binding(Symbols5.m38976, (Flowable) seglim));
			
			// Tries each position in turn. Example with elements (a b c d), where b and d match:
			// the first return gives prefix (a), item b and rest (c d). The promise then rescans
			// from (c d) with iseg still at a, giving prefix (a b c), item d and rest ().
			for(; exp != Compound.nil; exp = exp.cdr, seglim.setEnd(exp)) {
				if((npromise = MatchRule2Items(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				// interleave merges the solutions at this position with those from later
				// positions, which are deferred in a GenericPromise that calls back through label
				// 5.
				return 	(npromise).interleave(new GenericPromise(this, 5, new object[] { exp, iseg, modcframe, env, globals }));
				}
			}
			// Reached only when no position matched. exp is nil here, so this yields the empty
			// stream.
			return (Flowable) MatchRule2Items(exp, cframe, env, globals);
		} // of method

        public Flowable MatchRule2Items(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			// Matches the head element as an item, then passes each frame through label 4 along
			// with the elements after it, which become the rest segment.
			if(exp != Compound.nil) {
				return  (MatchRule2Item(exp.car, cframe, env, globals)).flatmap(new GenericInternalFunction(this, 4, new object[] { exp.cdr, env, globals }));
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable ContinueRule2Items(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        return ((Flowable) BindRule2Rest(exp, exp, cframe, env, globals));
        }

        public Flowable BindRule2Rest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
			// Binds z138977 to the segment from exp to the end of the list, that is, everything
			// after the matched item. This step never fails.
			cframe = cframe.addBinding(new Binding(Symbols5.z138977, (Flowable) new SegmentAtom(exp, Compound.nil)));
			return cframe;
		} // of method

        public Flowable MatchRule2Item(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
			// The item must pass the functor check against z139019, and its cdr holds the fields.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) Symbols5.z139019)) != null) {
				return  BindRule2ItemFields(((Compound) exp).cdr, cframe, env, globals);
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable BindRule2ItemFields(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			// Exactly five fields are required. Any other count fails this item, and the scan
			// moves to the next position.
			if(exp.Length() == 5) {
				cframe = cframe.addBinding(new Binding(Symbols5.z139013, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.z139005, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.m39014, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.z139015, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.m39016, (Flowable) exp.car));
				exp = exp.cdr;
				return cframe;
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        /// <summary>
        /// Rule 2 body, evaluated in env extended by one match frame. Every operator is looked up
        /// in env.
        /// </summary>
        public Flowable ExecuteRule2(Environment env, Globals globals)
        {
        // This call runs only for its effect and its result is dropped, while forceAllSolutions
        // drives every solution of the lazy result. m38964 gets three arguments: z138965 applied
        // to (m38966 of z139005) and m39006, then m38974, then z139005.
        env.lookupVariable(Symbols5.m38964).apply(env.lookupVariable(Symbols5.z138965).apply(env.lookupVariable(Symbols5.m38966).apply(env.lookupVariable(Symbols5.z139005).crossCons((Flowable) Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols5.m39006).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols5.m38974).crossCons(env.lookupVariable(Symbols5.z139005).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
        // Same as the previous call, with z139007 in place of m39006.
        env.lookupVariable(Symbols5.m38964).apply(env.lookupVariable(Symbols5.z138965).apply(env.lookupVariable(Symbols5.m38966).apply(env.lookupVariable(Symbols5.z139005).crossCons((Flowable) Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols5.z139007).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols5.m38974).crossCons(env.lookupVariable(Symbols5.z139005).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
        // The result is m38956 applied to two arguments: z138975 applied to the prefix appended to
        // the rest, and the trailing argument m38962. Example: prefix (a), item b and rest (c d)
        // rebuild the elements as (a c d), which drops the matched item.
        return ((Flowable) env.lookupVariable(Symbols5.m38956).apply(env.lookupVariable(Symbols5.z138975).apply(env.lookupVariable(Symbols5.m38976).crossAppend(env.lookupVariable(Symbols5.z138977).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols5.m38962).crossCons(Compound.nil)), null, globals));
        }

        /// <summary>
        /// Same shape as MatchRule2Args, with label 2 continuing to BindRule1Tail.
        /// </summary>
        public Flowable MatchRule1Args(Compound exp, Environment env, Globals globals)
        {
			Frame cframe = PairFrame.nil;
				
			if(exp != Compound.nil) {
				return  (MatchRule1Sequence(exp.car, cframe, env, globals)).flatmap(new GenericInternalFunction(this, 2, new object[] { exp.cdr, env, globals }));
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        /// <summary>
        /// Same rule as BindRule2Tail: exactly one remaining argument, bound to m38962.
        /// </summary>
        public Flowable BindRule1Tail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(Symbols5.m38962, (Flowable) exp.car));
				return cframe;
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable MatchRule1Sequence(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
			// Rule 1 checks its sequence against the same functor z138975 as rule 2.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) Symbols5.z138975)) != null) {
				return  MatchRule1Body(((Compound) exp).cdr, cframe, env, globals);
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable MatchRule1Body(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        return ((Flowable) ScanRule1Segments(exp, exp, cframe, env, globals));
        }

        /// <summary>
        /// Same scan as ScanRule2Segments, with the same prefix, item and rest splits. Its
        /// resumption runs through label 1.
        /// </summary>
        public Flowable ScanRule1Segments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
			SegmentAtom seglim = new SegmentAtom(iseg, exp);
			Frame modcframe = cframe;
			Flowable npromise = null;
			cframe = cframe.addBinding(new Binding(Symbols5.m38976, (Flowable) seglim));
			
			for(; exp != Compound.nil; exp = exp.cdr, seglim.setEnd(exp)) {
				if((npromise = MatchRule1Items(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				return 	(npromise).interleave(new GenericPromise(this, 1, new object[] { exp, iseg, modcframe, env, globals }));
				}
			}
			return (Flowable) MatchRule1Items(exp, cframe, env, globals);
		} // of method

        /// <summary>
        /// Label 0 leads through ContinueRule1Items to BindRule1Rest, which binds the elements
        /// after the item to z138977.
        /// </summary>
        public Flowable MatchRule1Items(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			if(exp != Compound.nil) {
				return  (MatchRule1Item(exp.car, cframe, env, globals)).flatmap(new GenericInternalFunction(this, 0, new object[] { exp.cdr, env, globals }));
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable ContinueRule1Items(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        return ((Flowable) BindRule1Rest(exp, exp, cframe, env, globals));
        }

        public Flowable BindRule1Rest(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
			cframe = cframe.addBinding(new Binding(Symbols5.z138977, (Flowable) new SegmentAtom(exp, Compound.nil)));
			return cframe;
		} // of method

        public Flowable MatchRule1Item(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
			// Rule 1 items must carry functor m38990 instead of z139019.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp) Symbols5.m38990)) != null) {
				return  BindRule1ItemFields(((Compound) exp).cdr, cframe, env, globals);
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        public Flowable BindRule1ItemFields(Compound exp, Frame cframe, Environment env, Globals globals)
        {
			// Exactly six fields are required. The third is bound to m38972, which ExecuteRule1
			// reads.
			if(exp.Length() == 6) {
				cframe = cframe.addBinding(new Binding(Symbols5.z138983, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.m38984, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.m38972, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.z138985, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.m38986, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.z138987, (Flowable) exp.car));
				exp = exp.cdr;
				return cframe;
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        /// <summary>
        /// Rule 1 body, evaluated in env extended by one match frame.
        /// </summary>
        public Flowable ExecuteRule1(Environment env, Globals globals)
        {
        // This call is effect-only and forced like those in ExecuteRule2. m38970 is applied to
        // m38962 and a resource string, and each of its solutions passes through
        // ifinternalfunction into ifmethod. That result and m38972 go to z138967, m38966 wraps the
        // outcome, z138965 gets it with z138973, and m38964 gets that with m38974 and m38972.
        env.lookupVariable(Symbols5.m38964).apply(env.lookupVariable(Symbols5.z138965).apply(env.lookupVariable(Symbols5.m38966).apply(env.lookupVariable(Symbols5.z138967).apply(env.lookupVariable(Symbols5.m38970).apply(env.lookupVariable(Symbols5.m38962).crossCons(((Sexp) ResourceStrings.z138971).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(2436, 2435, this, env, globals)).crossCons(env.lookupVariable(Symbols5.m38972).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols5.z138973).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols5.m38974).crossCons(env.lookupVariable(Symbols5.m38972).crossCons(Compound.nil))), null, globals).forceAllSolutions();
        // Same result form as rule 2: m38956 on the sequence without the matched item, plus the
        // trailing argument.
        return ((Flowable) env.lookupVariable(Symbols5.m38956).apply(env.lookupVariable(Symbols5.z138975).apply(env.lookupVariable(Symbols5.m38976).crossAppend(env.lookupVariable(Symbols5.z138977).crossAppend(Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols5.m38962).crossCons(Compound.nil)), null, globals));
        }

        /// <summary>
        /// Rule 0 binds without any pattern check: exactly two arguments, the first to z138961 and
        /// the second to m38962. Any other count yields the empty stream, which apply treats as no
        /// match.
        /// </summary>
        public Flowable BindRule0Args(Compound exp, Environment env, Globals globals)
        {
			Frame cframe = PairFrame.nil;
				
			if(exp.Length() == 2) {
				cframe = cframe.addBinding(new Binding(Symbols5.z138961, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(Symbols5.m38962, (Flowable) exp.car));
				exp = exp.cdr;
				return cframe;
			} else {
						return (Flowable) KStream.theEmptyStream;
						}
		} // of method

        /// <summary>
        /// Returns the empty list regardless of the bindings.
        /// </summary>
        public Flowable ExecuteRule0(Environment env, Globals globals)
        {
        return ((Flowable) Compound.nil);
        }
    }
}
