/*
 * OrderStream is a closure that runs one of four rule bodies, chosen by the closure id passed to
 * its constructor, by matching its argument list against nested functor forms and evaluating a
 * result in the closure environment extended with the bindings found. Matching is split into small
 * methods that each check one functor or arity and add a Binding to a Frame; a failed check
 * returns KStream.theEmptyStream. Steps that must run for each solution of a stream are
 * GenericInternalFunction labels routed back through call, and two-way branches are
 * ifinternalfunction labels routed through ifmethod. Ids 1 and 3 return their single argument, id
 * 2 matches through the nested EpairMatcher and builds an expansion from S, N and D, and id 0
 * computes Name and Defs from a bound Symb and answers TRUE or FALSE. When the arguments do not
 * match, apply returns an empty stream, returns the call expression, or throws, depending on that
 * expression.
 */
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures {
/// <summary>
/// Closure over the environment given to the constructor; apply picks the rule body from closureid,
/// and call and ifmethod resume the continuations that those bodies create.
/// </summary>
[System.Serializable]
public class OrderStream : ClosureAtom {
/// <summary>
/// Branch targets for the ifinternalfunction objects built in ProcessDefinitions: 601 and 603 both
/// yield TRUE, 604 yields FALSE, and 602 has the side effect of rebinding Defs. A label outside 601
/// to 604 falls through and returns null.
/// </summary>
public override Flowable ifmethod(int label, Environment env, Globals globals) {
Flowable res = null; switch(label) {case 603: res = Globals.TRUE; break; 
case 604: res = Globals.FALSE; break; 
case 601: res = Globals.TRUE; break; 
// Overwrites the Defs that ProcessDefinitions defined from GetExtSymbType with the result of the
// ComputeDefinitions cascade.
case 602: res = env.setVariable(TyperSymbols.Defs, ComputeDefinitions(env, globals)); break; }
return res;
}
/// <summary>
/// Succeeds only when the argument list has exactly one element, and binds X to that element in a
/// fresh frame. For example, (a) binds X to a, while () and (a b) both give the empty stream.
/// </summary>
public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
return cframe;
} else return KStream.theEmptyStream;
}
/// <summary>
/// Reads back X from the frame that BindSingleArgument bound, so closure id 3 returns its single
/// argument unchanged.
/// </summary>
public Flowable LookupSingleArgument(Environment env, Globals globals) {return env.lookupVariable(TyperSymbols.X);}
/// <summary>
/// Needs exactly one argument. That argument is handed to MatchSchArgs together with a one-entry
/// matcher list holding an EpairMatcher, and each solution is passed on to
/// SchMatcherInternalFunction with S as its symbol. The resulting frames carry the S, N and D that
/// BuildExpansion reads.
/// </summary>
public Flowable MatchArguments(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) return new MatchSchArgs().apply(new SchMatcherFuncList(new EpairMatcher(env), (SchMatcherFuncList)null), exp.car, cframe, env, globals).flatmap(new SchMatcherInternalFunction(TyperSymbols.S, new SchMatcherFuncList(new EpairMatcher(env), (SchMatcherFuncList)null), exp.car, env));
else return KStream.theEmptyStream;
}
/// <summary>
/// Evaluates CambieMultiples(Caret(S, Pair(N, HashtableObjSegment(v)))), where v comes from
/// the_sexecuting of HashStructure on D. Each inner call is applied first and wrapped into a
/// one-element argument list with crossCons before it is passed outward.
/// </summary>
public Flowable BuildExpansion(Environment env, Globals globals) {return env.lookupVariable(TyperSymbols.CambieMultiples).apply(env.lookupVariable(TyperSymbols.Caret).apply(env.lookupVariable(TyperSymbols.S).crossCons(env.lookupVariable(TyperSymbols.Pair).apply(env.lookupVariable(TyperSymbols.N).crossCons(env.lookupVariable(TyperSymbols.HashtableObjSegment).apply(MUtils.the_sexecuting(TyperSymbols.HashStructure, env.lookupVariable(TyperSymbols.D)).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil), null, globals);}
/// <summary>
/// Same arity check and X binding as BindSingleArgument; closure id 1 takes this path.
/// </summary>
public Flowable BindSingleSymbol(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
return cframe;
} else return KStream.theEmptyStream;
}
public Flowable LookupBoundSymbol(Environment env, Globals globals) {return env.lookupVariable(TyperSymbols.X);}
/// <summary>
/// Besides needing exactly one argument, the argument must pass AMHelper.isType against
/// TsymtableKey. Only then is it bound as Symb, which ProcessDefinitions, HasMatchingHead and
/// ResolveConditionBranch all read.
/// </summary>
public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals) {
Frame cframe = PairFrame.nil;
if (exp != Compound.nil && exp.cdr == Compound.nil) {
if (AMHelper.isType(TyperSymbols.TsymtableKey, exp.car, env, globals)) cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, exp.car)); else return KStream.theEmptyStream;
return cframe;
} else return KStream.theEmptyStream;
}
/// <summary>
/// Body of closure id 0. Order matters here: Name must be defined first because ComputeDefinitions
/// reads it, and Defs must exist before the 602 branch can set it. Each forceAllSolutions makes the
/// define happen now, rather than leaving it in a lazy stream.
/// </summary>
public Flowable ProcessDefinitions(Environment env, Globals globals) {
((Sexp)env.defineVariable(TyperSymbols.Name, ResolveConditionBranch(env, globals))).forceAllSolutions(); 
((Sexp)env.defineVariable(TyperSymbols.Defs, env.lookupVariable(TyperSymbols.GetExtSymbType).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable)Compound.nil), null, globals))).forceAllSolutions(); 
// The HasMatchingHead outcome is routed through ifmethod labels 602 and 601, so any rebinding of
// Defs by ComputeDefinitions happens at this step. The stream is forced only for that side effect,
// and its value is dropped.
HasMatchingHead(env, globals).flatmap(new ifinternalfunction(602, 601, this, env, globals)).forceAllSolutions(); 
// Applies IsNull to the final Defs, and the result is mapped through ifmethod labels 604 and 603
// onto the FALSE and TRUE constants that apply returns.
return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Defs).crossCons((Flowable)Compound.nil), null, globals).flatmap(new ifinternalfunction(604, 603, this, env, globals));}
/// <summary>
/// Takes the first value of Symb. The matched bindings are thrown away, so only the TRUE or FALSE
/// answer matters.
/// </summary>
public Flowable HasMatchingHead(Environment env, Globals globals) {
Sexp seg = env.lookupVariable(TyperSymbols.Symb).getHead();
Flowable uir = null;
Frame uframe = PairFrame.nil;
if ((uir = MatchHeadPattern(seg, uframe, env, globals)) != KStream.theEmptyStream) return Globals.TRUE;
else return Globals.FALSE;
}
/// <summary>
/// Since the tail binding cannot fail, the match succeeds exactly when the expression is an
/// AmpersandType form, with any number of arguments.
/// </summary>
public Flowable MatchHeadPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null) return MatchTail(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable MatchTail(Compound exp, Frame cframe, Environment env, Globals globals) {return BindSegmentTail(exp, exp, cframe, env, globals);}
/// <summary>
/// Wraps the whole argument list, however long, in a SegmentAtom bound to T, so this step always
/// returns a frame.
/// </summary>
public Flowable BindSegmentTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {return cframe = cframe.addBinding(new Binding(TyperSymbols.T, new SegmentAtom(exp, Compound.nil)));}
/// <summary>
/// Looks up Name through the GetClass of SymbolSource and takes the first value. It then tries five
/// shapes in order, and the first that matches decides the result: nil, nil, a Segment/Epair
/// rewrite, a Gethash lookup, or the value itself.
/// </summary>
public Flowable ComputeDefinitions(Environment env, Globals globals) {
Sexp seg = MUtils.the_sexecuting(TyperSymbols.GetClass, env.lookupVariable(TyperSymbols.SymbolSource)).apply(env.lookupVariable(TyperSymbols.Name).crossCons((Flowable)Compound.nil), null, globals).getHead();
Flowable uir = null;
Frame uframe = PairFrame.nil;
// An empty list gives nil right away. CheckEmptyFrame is called with a fresh PairFrame.nil, so it
// does not depend on uframe.
if ((uir = CheckEmptyFrame(seg, PairFrame.nil, env, globals)) != KStream.theEmptyStream) return Compound.nil;
else if ((uir = MatchSegmentPattern(seg, uframe, env, globals)) != KStream.theEmptyStream) return Compound.nil;
else if ((uir = MatchSegmentValue(seg, uframe, env, globals)) != KStream.theEmptyStream) {
// Uses only the first solution of the match. N, bound by MatchRemainingArguments, is what the next
// line reads.
env = env.adjoin((Frame)uir.getHead());
// Builds Segment(Epair(N, AmpersandType(N))). For example, a first element Epair(k,
// MultipleHashtable(f)) whose k is not one of the four library constants gives Segment(Epair(k,
// AmpersandType(k))).
return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Epair).apply(env.lookupVariable(TyperSymbols.N).crossCons(env.lookupVariable(TyperSymbols.AmpersandType).apply(env.lookupVariable(TyperSymbols.N).crossCons((Flowable)Compound.nil), null, globals).crossCons((Flowable)Compound.nil)), null, globals).crossCons((Flowable)Compound.nil), null, globals);
} else if ((uir = MatchSegmentAtom(seg, uframe, env, globals)) != KStream.theEmptyStream) {
// Reached when the segment leads with Epair(N, TypeDefinition ...). The bindings are added, but
// the result on the next line does not use them.
env = env.adjoin((Frame)uir.getHead());
// Looks up Name again, this time with Gethash against SymbolSource, rather than rewriting the
// matched segment.
return env.lookupVariable(TyperSymbols.Gethash).apply(env.lookupVariable(TyperSymbols.Name).crossCons(env.lookupVariable(TyperSymbols.SymbolSource).crossCons((Flowable)Compound.nil)), null, globals);
} else if ((uir = BindWhole(seg, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {
// BindWhole cannot fail, so every value not caught by the earlier shapes ends here and is returned
// as it is, through Other.
env = env.adjoin((Frame)uir.getHead());
return env.lookupVariable(TyperSymbols.Other);
} else return Globals.FALSE;
}
/// <summary>
/// Catch-all pattern: binds the whole expression to Other and always returns a non-empty frame.
/// </summary>
public Flowable BindWhole(Sexp expr, Frame cframe, Environment env, Globals globals) {
cframe = cframe.addBinding(new Binding(TyperSymbols.Other, expr)); 
return cframe;
}
/// <summary>
/// Fourth shape in ComputeDefinitions: the value must be a SegmentAtom, and its element list is
/// matched from the front.
/// </summary>
public Flowable MatchSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
if (exp is SegmentAtom) return MatchSegmentElements(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// The first element must pass MatchFunctorSegment. Then, for each resulting frame, label 8 binds
/// the remaining elements as T. An empty segment fails.
/// </summary>
public Flowable MatchSegmentElements(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
Flowable matchresult = MatchFunctorSegment(exp.car, cframe, env, globals);
return matchresult.flatmap(new GenericInternalFunction(this, 8, new object[]{exp.cdr, env, globals}));
} else return KStream.theEmptyStream;
}
public Flowable MatchRestSegment(Compound exp, Frame cframe, Environment env, Globals globals) {return BindRestSegment(exp, exp, cframe, env, globals);}
public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {return cframe = cframe.addBinding(new Binding(TyperSymbols.T, new SegmentAtom(exp, Compound.nil)));}
/// <summary>
/// Checks for an Epair functor, then matches its argument list.
/// </summary>
public Flowable MatchFunctorSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null) return MatchPairedArguments(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Binds N to the first Epair argument, and then needs exactly one more argument, so Epair(n, x)
/// passes but Epair(n) and Epair(n, x, y) fail.
/// </summary>
public Flowable MatchPairedArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.N, exp.car));
exp = exp.cdr;
} else return KStream.theEmptyStream;
if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchSingleTail(exp.car, cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// The second Epair argument must be a TypeDefinition form. Its argument list, of any length, is
/// bound as segment S.
/// </summary>
public Flowable MatchSingleTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.TypeDefinition)) != null) return MatchTailSegment(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable MatchTailSegment(Compound exp, Frame cframe, Environment env, Globals globals) {return BindTailSegment(exp, exp, cframe, env, globals);}
public Flowable BindTailSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {return cframe = cframe.addBinding(new Binding(TyperSymbols.S, new SegmentAtom(exp, Compound.nil)));}
/// <summary>
/// Third shape in ComputeDefinitions: same walk as MatchSegmentAtom, except that the second Epair
/// argument must be MultipleHashtable with exactly one argument.
/// </summary>
public Flowable MatchSegmentValue(Sexp exp, Frame cframe, Environment env, Globals globals) {
if (exp is SegmentAtom) return MatchSegmentList(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Label 7 in call binds the rest of the segment as T for each frame that the first-element match
/// produces.
/// </summary>
public Flowable MatchSegmentList(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
Flowable matchresult = MatchRemainingFunctor(exp.car, cframe, env, globals);
return matchresult.flatmap(new GenericInternalFunction(this, 7, new object[]{exp.cdr, env, globals}));
} else return KStream.theEmptyStream;
}
public Flowable MatchRemainingSegment(Compound exp, Frame cframe, Environment env, Globals globals) {return BindRemainingSegment(exp, exp, cframe, env, globals);}
public Flowable BindRemainingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {return cframe = cframe.addBinding(new Binding(TyperSymbols.T, new SegmentAtom(exp, Compound.nil)));}
public Flowable MatchRemainingFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null) return MatchRemainingArguments(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Binds N to any first argument. Because MatchSegmentPattern runs earlier in the cascade, N values
/// equal to one of the four library constants never get this far.
/// </summary>
public Flowable MatchRemainingArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.N, exp.car));
exp = exp.cdr;
} else return KStream.theEmptyStream;
if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchRemainingTail(exp.car, cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// The MultipleHashtable form must hold exactly one argument, and BindFinalArgument binds it as
/// Flag.
/// </summary>
public Flowable MatchRemainingTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.MultipleHashtable)) != null) return BindFinalArgument(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable BindFinalArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.Flag, exp.car));
return cframe;
} else return KStream.theEmptyStream;
}
/// <summary>
/// Second shape in ComputeDefinitions: same Epair(x, MultipleHashtable(f)) layout as the third, but
/// x must also equal one of the four library constants. A match makes ComputeDefinitions return
/// nil.
/// </summary>
public Flowable MatchSegmentPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
if (exp is SegmentAtom) return MatchSegmentItems(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Matches the leading element, then uses label 6 to bind the rest of the segment as T.
/// </summary>
public Flowable MatchSegmentItems(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
Flowable matchresult = MatchLeadingFunctor(exp.car, cframe, env, globals);
return matchresult.flatmap(new GenericInternalFunction(this, 6, new object[]{exp.cdr, env, globals}));
} else return KStream.theEmptyStream;
}
public Flowable BindLeadingSegment(Compound exp, Frame cframe, Environment env, Globals globals) {return BindLeadingSegmentFrame(exp, exp, cframe, env, globals);}
public Flowable BindLeadingSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {return cframe = cframe.addBinding(new Binding(TyperSymbols.T, new SegmentAtom(exp, Compound.nil)));}
/// <summary>
/// Needs an Epair functor before the argument check below.
/// </summary>
public Flowable MatchLeadingFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null) return MatchLeadingArguments(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Binds X to the first Epair argument and filters the frame through ApplyMatchResult. Each
/// surviving frame then continues, through label 5, with the rest of the Epair arguments.
/// </summary>
public Flowable MatchLeadingArguments(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
Flowable matchresult = ApplyMatchResult(BindMatchedSymbol(exp.car, cframe, env, globals), env, globals);
return matchresult.flatmap(new GenericInternalFunction(this, 5, new object[]{exp.cdr, env, globals}));
} else return KStream.theEmptyStream;
}
/// <summary>
/// The rest must be a single MultipleHashtable form with one argument, which is bound to Flag.
/// </summary>
public Flowable MatchSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchSingleArgumentFunctor(exp.car, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable MatchSingleArgumentFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.MultipleHashtable)) != null) return BindSingleArgumentFrame(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable BindSingleArgumentFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.Flag, exp.car));
return cframe;
} else return KStream.theEmptyStream;
}
/// <summary>
/// Runs the equality test in the environment extended with the candidate frame. On a non-FALSE
/// answer it keeps the original frame, and on FALSE or no answer it drops it. A result with more
/// than one value is filtered value by value through label 4.
/// </summary>
public Flowable ApplyMatchResult(Flowable matchresult, Environment env, Globals globals) {if (matchresult == KStream.theEmptyStream) return KStream.theEmptyStream; 
Flowable ret = null; 
ret = CheckMatchResult(env.adjoin((Frame)matchresult), globals); 
if (ret == KStream.theEmptyStream) ret = KStream.theEmptyStream; else if (ret.isSingletonStream()) if (ret != Globals.FALSE) ret = matchresult; else ret = KStream.theEmptyStream; else ret = ret.flatmap(new GenericInternalFunction(this, 4, new object[] {matchresult}));
return ret;}
/// <summary>
/// Starts the test chain by comparing X with VbRunLibrary. Label 3 passes the outcome on to
/// ReduceCondition.
/// </summary>
public Flowable CheckMatchResult(Environment env, Globals globals) {return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.X).crossCons(ConstantAtoms.VbRunLibrary.crossCons((Flowable)Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 3, new object[]{env, globals}));}
public Flowable BindMatchedSymbol(Sexp exp, Frame cframe, Environment env, Globals globals) {
cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp)); 
return cframe;
}
/// <summary>
/// Each Reduce step returns the first non-FALSE comparison. On FALSE it tries the next constant:
/// VbPrefix here, then VbaLibrary, then StdoleLibrary, and ReduceConstantCondition ends the chain.
/// The net test is whether X equals any of the four constants.
/// </summary>
public Flowable ReduceCondition(Sexp arg, Environment env, Globals globals) {
// A symbolic outcome cannot be decided here, so it is reported as UnknownErrorException instead of
// being treated as a match or a miss.
if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if (arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.X).crossCons(ConstantAtoms.VbPrefix.crossCons((Flowable)Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 2, new object[]{env, globals})); else return arg;
}
public Flowable ReduceConditionOnce(Sexp arg, Environment env, Globals globals) {
if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if (arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.X).crossCons(ConstantAtoms.VbaLibrary.crossCons((Flowable)Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 1, new object[]{env, globals})); else return arg;
}
public Flowable ReduceConditionDefault(Sexp arg, Environment env, Globals globals) {
if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if (arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.X).crossCons(ConstantAtoms.StdoleLibrary.crossCons((Flowable)Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 0, new object[]{env, globals})); else return arg;
}
/// <summary>
/// Last link of the chain: no further constant is tried, so FALSE from the StdoleLibrary comparison
/// stays FALSE.
/// </summary>
public Flowable ReduceConstantCondition(Sexp arg, Environment env, Globals globals) {
if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if (arg == Globals.FALSE) return Globals.FALSE; else return arg;
}
/// <summary>
/// Matches only the empty list, and returns the given frame unchanged.
/// </summary>
public Flowable CheckEmptyFrame(Sexp expr, Frame cframe, Environment env, Globals globals) {
if (expr != Compound.nil) return KStream.theEmptyStream; else return cframe;
}
/// <summary>
/// Computes the value that ProcessDefinitions stores as Name. AmpersandId(x) gives x and is tried
/// first, AmpersandType(y) gives y, and any other first value of Symb gives EmptyText. Both forms
/// need exactly one argument.
/// </summary>
public Flowable ResolveConditionBranch(Environment env, Globals globals) {
Sexp seg = env.lookupVariable(TyperSymbols.Symb).getHead();
Flowable uir = null;
Frame uframe = PairFrame.nil;
if ((uir = MatchConditionBranch(seg, uframe, env, globals)) != KStream.theEmptyStream) {
env = env.adjoin((Frame)uir.getHead());
return env.lookupVariable(TyperSymbols.X);
} else if ((uir = MatchAlternativeBranch(seg, uframe, env, globals)) != KStream.theEmptyStream) {
env = env.adjoin((Frame)uir.getHead());
return env.lookupVariable(TyperSymbols.Y);
} else {
return ConstantAtoms.EmptyText;
}}
public Flowable MatchAlternativeBranch(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null) return BindAlternativeBody(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable BindAlternativeBody(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.Y, exp.car));
return cframe;
} else return KStream.theEmptyStream;
}
public Flowable MatchConditionBranch(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandId)) != null) return BindConditionBody(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable BindConditionBody(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil && exp.cdr == Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
return cframe;
} else return KStream.theEmptyStream;
}
/// <summary>
/// Continuation dispatcher for the GenericInternalFunction labels created in this class. In each
/// case, arg is the current stream value, and state holds the values captured when the label was
/// created.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg) {
Flowable res = null;
switch(label) {
case 0: res = ReduceConstantCondition(arg, (Environment)state[0], (Globals)state[1]); break;
case 1: res = ReduceConditionDefault(arg, (Environment)state[0], (Globals)state[1]); break;
case 2: res = ReduceConditionOnce(arg, (Environment)state[0], (Globals)state[1]); break;
case 3: res = ReduceCondition(arg, (Environment)state[0], (Globals)state[1]); break;
// Label 4 is the per-value filter of ApplyMatchResult: any non-FALSE value gives back the saved
// frame, and FALSE drops it.
case 4: if (arg != Globals.FALSE) res = (Flowable)state[0]; else return KStream.theEmptyStream; break;
case 5: res = MatchSingleArgument((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 6: res = BindLeadingSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 7: res = MatchRemainingSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
case 8: res = MatchRestSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
// Used only by closure id 2 when called with Callxoperator. Each match solution is adjoined to the
// closure environment and expanded, so every frame yields an expansion, rather than only the
// first.
case 9: InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()); res = BuildExpansion(InternalFunction.addjoinresult, (Globals)state[0]); break;
}
return res;
}
/// <summary>
/// Chooses which rule body apply runs. The ids handled are 0 to 3.
/// </summary>
private int closureid = 0;
public OrderStream(int cid, Environment env, Globals globals):base(env) {closureid = cid;}
/// <summary>
/// Each case binds the arguments and, on success, evaluates its body in the closure environment
/// extended with the first frame found. The exp parameter is compared with Callxoperator to choose
/// all-solutions behaviour and the failure result.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals) {
Flowable ret = null; Flowable matchresult = null;
switch(closureid) {
case 3: matchresult = BindSingleArgument(args, env, globals); if (matchresult != KStream.theEmptyStream) ret = LookupSingleArgument(env.adjoin((Frame)matchresult.getHead()), globals); break;
// With Callxoperator, every matching frame is expanded through label 9. With any other exp, only
// the first frame is expanded.
case 2: matchresult = MatchArguments(args, env, globals); if (matchresult != KStream.theEmptyStream) if (exp != TyperSymbols.Callxoperator) ret = BuildExpansion(env.adjoin((Frame)matchresult.getHead()), globals); else ret = matchresult.flatmap(new GenericInternalFunction(this, 9, new object[]{globals}));  break;
case 1: matchresult = BindSingleSymbol(args, env, globals); if (matchresult != KStream.theEmptyStream) ret = LookupBoundSymbol(env.adjoin((Frame)matchresult.getHead()), globals); break;
case 0: matchresult = BindTypedArgument(args, env, globals); if (matchresult != KStream.theEmptyStream) ret = ProcessDefinitions(env.adjoin((Frame)matchresult.getHead()), globals); break;
}
// On a failed match: a Callxoperator call gets an empty stream, a SymbolAtom exp is returned as it
// is, and anything else throws OutOfTheLanguageException carrying exp.
if (matchresult == KStream.theEmptyStream) if (exp == TyperSymbols.Callxoperator) ret = KStream.theEmptyStream; else if (exp is SymbolAtom) ret = exp; else throw new OutOfTheLanguageException(exp);
return ret;
}
/// <summary>
/// Matcher given to MatchSchArgs by MatchArguments. It accepts Epair(n, MultipleHashtable(...)) and
/// binds N, Flag and D.
/// </summary>
[System.Serializable]
public class EpairMatcher : SchMatcherFunc {
private Environment env = null;
public EpairMatcher(Environment e) {env = e;}
/// <summary>
/// Entry point through match. It requires the Epair functor, then exactly two Epair arguments.
/// </summary>
public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Epair)) != null) return MatchArgumentsTail(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable MatchArgumentsTail(Compound exp, Frame cframe, Environment env, Globals globals) {
if (exp != Compound.nil) {
cframe = cframe.addBinding(new Binding(TyperSymbols.N, exp.car));
exp = exp.cdr;
} else return KStream.theEmptyStream;
if (exp != Compound.nil && exp.cdr == Compound.nil) return MatchFirstArgument(exp.car, cframe, env, globals);
return KStream.theEmptyStream;
}
/// <summary>
/// Matches the second Epair argument as a MultipleHashtable form, then binds D, through label 0, to
/// that whole form and not only to its arguments.
/// </summary>
public Flowable MatchFirstArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
Flowable matchresult = null;
matchresult = MatchFunctorArgument(exp, cframe, env, globals);
// The original exp is captured in state here because MatchFunctorArgument reassigns only its own
// copy. So D gets, for example, MultipleHashtable(a, b) itself.
return matchresult.flatmap(new GenericInternalFunction(this, 0, new object[]{exp, env, globals}));
}
public Flowable BindArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
cframe = cframe.addBinding(new Binding(TyperSymbols.D, exp)); return cframe;
}
public Flowable MatchFunctorArgument(Sexp exp, Frame cframe, Environment env, Globals globals) {
if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.MultipleHashtable)) != null) return MatchFunctorTail(((Compound)exp).cdr, cframe, env, globals);
return KStream.theEmptyStream;
}
public Flowable MatchFunctorTail(Compound exp, Frame cframe, Environment env, Globals globals) {return BindCarSegment(exp, exp, cframe, env, globals);}
/// <summary>
/// Binds Flag to a SegmentAtom over all the MultipleHashtable arguments, so any argument count is
/// accepted, unlike the one-argument check in BindFinalArgument.
/// </summary>
public Flowable BindCarSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {return cframe = cframe.addBinding(new Binding(TyperSymbols.Flag, new SegmentAtom(exp, Compound.nil)));}
public override Flowable call(int label, object[] state, Sexp arg) {
Flowable res = null;
switch(label) {
case 0: res = BindArgument((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
}
return res;
}
/// <summary>
/// Matcher entry used through the SchMatcherFunc base; it forwards to MatchExpression.
/// </summary>
public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals) {return MatchExpression(exp, cframe, env, globals);}
}
}
}
