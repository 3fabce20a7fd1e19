/*
 * Carries out the type-solving steps for one argument, as continuation methods over the Kablok
 * evaluator's environment and lazy solution streams. Solve and ApplyRules update environment
 * variables such as ArgNames, SolvedArgType and SolvedArgs by applying functions looked up in the
 * environment, and pass later decisions to ifinternalfunction continuations. The predicate methods
 * take the first solution of a stream, run a structural matcher from an empty PairFrame and turn
 * any match into Globals.TRUE, or no match into Globals.FALSE. Each matcher checks a functor with
 * WfeHelper and then tests the argument list: that it is empty, that it holds exactly one element
 * to bind to a symbol, or that it holds a run of elements to collect into a SegmentAtom. A
 * returned Frame stands for success and KStream.theEmptyStream stands for failure.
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
namespace PHPTyper
{
public partial class ContinuationClosure:ClosureAtom
{
public Flowable Solve(Environment env, Globals globals)
{
// Calls the function bound to ConsSegment with the AAtom value and the current ArgNames, then
// stores the result back into ArgNames. forceAllSolutions is called on each step's result before
// the next statement reads the environment.
env.setVariable(TyperSymbols.ArgNames, env.lookupVariable(TyperSymbols.ConsSegment).apply(env.lookupVariable(TyperSymbols.AAtom).crossCons(env.lookupVariable(TyperSymbols.ArgNames).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)).forceAllSolutions();
// SolvedArgType receives IsBodyValid's TRUE or FALSE after it passes through two chained
// continuations, each built from this closure, env and globals.
env.setVariable(TyperSymbols.SolvedArgType, this.IsBodyValid(env, globals).flatmap((InternalFunction)new ifinternalfunction(898, 897, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(900, 899, (Ifable)this, env, globals))).forceAllSolutions();
env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap((InternalFunction)new ifinternalfunction(912, 911, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(914, 913, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(916, 915, (Ifable)this, env, globals)).forceAllSolutions();
// Compares the TAtom value with the SolvedArgType just computed, using the IsEqual function, and
// routes the outcome through three continuations.
env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil)), (Flowable)null, globals)
.flatmap((InternalFunction)new ifinternalfunction(926, 925, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(928, 927, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(930, 929, (Ifable)this, env, globals)).forceAllSolutions();
// Replaces SolvedArgs with the result of applying SegmentRest to it.
env.setVariable(TyperSymbols.SolvedArgs, env.lookupVariable(TyperSymbols.SegmentRest).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons((Flowable)Compound.nil), (Flowable)null, globals)).forceAllSolutions();
// Unlike the steps above, this stream is returned without forcing, and the caller consumes it.
return  env.lookupVariable(TyperSymbols.IsDefaultValue).flatmap((InternalFunction)new ifinternalfunction(932, 931, (Ifable)this, env, globals));
}
		public Flowable IsSatisfied(Environment env, Globals globals)
{
// Only the first solution of TAtom is inspected. Because MatchCall starts from an empty frame, a
// non-empty result means the value is ArrayMarker with exactly one argument.
Sexp exp = env.lookupVariable(TyperSymbols.TAtom).getHead();
Frame frame3 = PairFrame.nil;
if ((this.MatchCall (exp, frame3, env, globals))!= KStream.theEmptyStream)
{
return Globals.TRUE;

}
else
{
return Globals.FALSE;

};

}
		public Flowable MatchCall(Sexp exp, Frame cframe, Environment env, Globals globals)
{
// wfeFunctorCheckExpression yields null unless exp has the ArrayMarker functor. On a match the
// result is a Compound whose cdr is the argument list.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayMarker)) != null)
{
return this.BindSingleArg ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable BindSingleArg(Compound exp, Frame cframe, Environment env, Globals globals)
{
// Succeeds only with exactly one argument. For ArrayMarker(x) it returns the frame extended with
// TypeSymbol bound to x, while zero or two arguments give the empty stream.
if (exp != Compound.nil && exp.cdr == Compound.nil)
{
cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, (Flowable)exp.car));
return cframe;

}
else
{
return KStream.theEmptyStream;

};


}
		public Flowable ApplyRules(Environment env, Globals globals)
{
// Applies the function bound to ArrayMarker to the current SolvedArgType and stores the result as
// the new SolvedArgType, before IsProcessingSkeleton selects the continuations.
env.setVariable(TyperSymbols.SolvedArgType, env.lookupVariable(TyperSymbols.ArrayMarker).apply(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil), (Flowable)null, globals)).forceAllSolutions();
return  env.lookupVariable(TyperSymbols.IsProcessingSkeleton).flatmap((InternalFunction)new ifinternalfunction(918, 917, (Ifable)this, env, globals)).flatmap((InternalFunction)new ifinternalfunction(920, 919, (Ifable)this, env, globals));
}
		public Flowable HasAlternative(Environment env, Globals globals)
{
// Returns TRUE only when TAtom's first solution is VoidArgMarker with no arguments.
Sexp exp = env.lookupVariable(TyperSymbols.TAtom).getHead();
Frame frame3 = PairFrame.nil;
if ((this.MatchAlternative (exp, frame3, env, globals))!= KStream.theEmptyStream)
{
return Globals.TRUE;

}
else
{
return Globals.FALSE;

};

}
		public Flowable MatchAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidArgMarker)) != null)
{
return this.ReturnFrameIfEmpty ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		/// <summary>
		/// Same pattern as the other no-argument matchers: an empty argument list returns the
		/// incoming frame unchanged as the single success.
		/// </summary>
		public Flowable ReturnFrameIfEmpty(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp == Compound.nil)
{
return cframe;

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable ReduceWhenFalse(Sexp arg, Environment env, Globals globals)
{
// A symbolic condition raises an exception instead of being treated as false.
if (arg.symbolicP())
{
throw new UnknownErrorException ("Condition not reducible to constant");

}
if (arg == Globals.FALSE)
{
// For FALSE, the result becomes IsEqual of VariantMarker called with no arguments and
// SolvedArgType, routed through a continuation and then through this closure's delayed call 5. Any
// other constant is returned as is.
Flowable flowable = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.VariantMarker).apply((Compound)Compound.nil, (Flowable)null, globals)
.crossCons(env.lookupVariable(TyperSymbols.SolvedArgType).crossCons((Flowable)Compound.nil)), (Flowable)null, globals).flatmap((InternalFunction)new ifinternalfunction(902, 901, (Ifable)this, env, globals));
return flowable.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 5, new object[] { env, globals }));

}
else
{
return arg;

};

}
		public Flowable ReduceConstant(Sexp arg, Environment env, Globals globals)
{
if (arg.symbolicP())
{
throw new UnknownErrorException ("Condition not reducible to constant");

}
// A non-symbolic argument comes back unchanged in both branches.
if (arg == Globals.FALSE)
{
return(Globals.FALSE);

}
else
{
return arg;

};

}
		public Flowable IsBodyValid(Environment env, Globals globals)
{
Sexp exp = env.lookupVariable(TyperSymbols.TAtom).getHead();
Frame frame3 = PairFrame.nil;
// The test is whether the interleaved stream has any element at all.
if ((this.InterleaveBody (exp, frame3, env, globals))!= KStream.theEmptyStream)
{
return Globals.TRUE;

}
else
{
return Globals.FALSE;

};

}
		public Flowable InterleaveBody(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame frame = cframe;
Flowable flowable = this.MatchSpec (exp, cframe, env, globals);
// Interleaves the solutions of MatchSpec (VariantMarker with no arguments) with a GenericPromise
// that wraps delayed call 4 on the same expression and starting frame.
return flowable.interleave((Forzable)new GenericPromise((DelayedCallInterface)this, 4, new object[] { exp, frame, env, globals }));

}
		/// <summary>
		/// ExpandRest and ExpandTail only forward. ExpandHead accepts ObjectMarker with no
		/// arguments, and ExpandBody accepts VoidArgMarker with no arguments.
		/// </summary>
		public Flowable ExpandRest(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return (this.ExpandHead (exp, cframe, env, globals));
}
		public Flowable ExpandTail(Sexp exp, Frame cframe, Environment env, Globals globals)
{

return (this.ExpandBody (exp, cframe, env, globals));


}
		public Flowable ExpandHead(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectMarker)) != null)
{
return this.EndExpansion ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable EndExpansion(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp == Compound.nil)
{
return cframe;

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable ExpandBody(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidArgMarker)) != null)
{
return this.EndBody ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable EndBody(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp == Compound.nil)
{
return cframe;

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable MatchSpec(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantMarker)) != null)
{
return this.EndSpec ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable EndSpec(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp == Compound.nil)
{
return cframe;

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable CheckGuard(Environment env, Globals globals)
{
// Takes the first solution of SegmentFirst applied to SolvedArgs and checks that it is BangKeyword
// with exactly one argument, which BindGuard binds to VAtom.
Sexp exp = env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.SolvedArgs).crossCons((Flowable)Compound.nil), (Flowable)null, globals).getHead();
Frame frame3 = PairFrame.nil;
if ((this.MatchGuard (exp, frame3, env, globals))!= KStream.theEmptyStream)
{
return Globals.TRUE;

}
else
{
return Globals.FALSE;

};

}
		public Flowable MatchGuard(Sexp exp, Frame cframe, Environment env, Globals globals)
{
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BangKeyword)) != null)
{
return this.BindGuard ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable BindGuard(Compound exp, Frame cframe, Environment env, Globals globals)
{
if (exp != Compound.nil && exp.cdr == Compound.nil)
{
cframe = cframe.addBinding(new Binding(TyperSymbols.VAtom, (Flowable)exp.car));
return cframe;

}
else
{
return KStream.theEmptyStream;

};


}
		public Flowable MatchPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
{
// Accepts ArgMarker with any number of arguments. The arguments are split into two consecutive
// runs: the first run is bound to IsOptional and the rest to IsByVal.
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArgMarker)) != null)
{
return this.CollectPattern ( ((Compound)(object)exp).cdr, cframe, env, globals);

}
else
{
return KStream.theEmptyStream;

};

}
		public Flowable CollectPattern(Compound exp, Frame cframe, Environment env, Globals globals)
{
return(this.CollectSegments (exp, exp, cframe, env, globals));

}
		/// <summary>
		/// Greedy scan: each leading element that MatchSegment accepts extends the SegmentAtom
		/// bound to IsOptional, which starts with both ends at iseg. For example, given (a b c)
		/// where a and b match and c fails, setEnd is called with (b c) and then (c), and
		/// EndSegment continues with (c).
		/// </summary>
		public Flowable CollectSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
Flowable flowable = null;
// frame carries bindings from one element's match to the next, and it starts without the
// IsOptional binding.
Frame frame = cframe;
SegmentAtom segmentAtom = new SegmentAtom (iseg, exp);
cframe = cframe.addBinding(new Binding(TyperSymbols.IsOptional, (Flowable)segmentAtom));
while (exp != Compound.nil)
{
if ((flowable = this.MatchSegment (exp.car, frame, env, globals))!= KStream.theEmptyStream)
{
exp = exp.cdr;
// A single solution is unwrapped and the loop goes on. Several solutions go to delayed call 2
// along with the remaining list and the segment start, so each solution continues the scan
// separately.
if (flowable.isSingletonStream())
{
frame = (Frame)(object)flowable.getHead();

}
else
{
return flowable.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 2, new object[] { exp, iseg, env, globals }));

};

}
else
{
// The first element that MatchSegment rejects ends the run, and that element plus everything after
// it go to the IsByVal collection.
return this.EndSegment (exp, cframe, env, globals);

};

segmentAtom.setEnd(exp);
};
return this.EndSegment (exp, cframe, env, globals);

}
		/// <summary>
		/// Each element of the first run must be accepted by SolveAltFunctorForm, while the tail
		/// run uses SolveFunctorForm.
		/// </summary>
		public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return this.SolveAltFunctorForm (exp, cframe, env, globals);

}
		public Flowable EndSegment(Compound exp, Frame cframe, Environment env, Globals globals)
{
// The remaining list serves both as the start of the tail segment and as the list to scan.
return(this.CollectTail (exp, exp, cframe, env, globals));

}
		/// <summary>
		/// Same greedy scan as CollectSegments, but it uses MatchTail and binds the SegmentAtom to
		/// IsByVal. The unmatched rest and the frame then go to SolveWithTwoBindings, and this
		/// includes the case where every element matched and the rest is empty.
		/// </summary>
		public Flowable CollectTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
Flowable flowable = null;
Frame frame = cframe;
SegmentAtom segmentAtom = new SegmentAtom (iseg, exp);
cframe = cframe.addBinding(new Binding(TyperSymbols.IsByVal, (Flowable)segmentAtom));
while (exp != Compound.nil)
{
if ((flowable = this.MatchTail (exp.car, frame, env, globals))!= KStream.theEmptyStream)
{
exp = exp.cdr;
if (flowable.isSingletonStream())
{
frame = (Frame)(object)flowable.getHead();

}
else
{
// With several solutions, the scan continues through delayed call 1 instead of this loop.
return flowable.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this, 1, new object[] { exp, iseg, env, globals }));

};

}
else
{
return this.SolveWithTwoBindings (exp, cframe, env, globals);

};

segmentAtom.setEnd(exp);
};
return this.SolveWithTwoBindings (exp, cframe, env, globals);

}
		public Flowable MatchTail(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return this.SolveFunctorForm (exp, cframe, env, globals);

}

}
}
