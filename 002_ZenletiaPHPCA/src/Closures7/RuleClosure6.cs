/*
 * Implements a closure object that runs one of four argument-bound bodies, chosen by the id given
 * to its constructor, in an environment that looks up and updates an entry. apply checks the
 * argument count, binds the arguments into a new frame (Info plus N or Type, or Info alone), and
 * runs the matching Execute* method in the closure environment extended by that frame. Each body
 * first defines Entry from StGetEntryInfo applied to Info. Some bodies then test the head of Type
 * and may classify it. Each body ends by testing Entry with NullP. Conditional branches go through
 * ifinternalfunction objects that carry two integer labels and this closure, and those labels are
 * the cases of ifmethod. When the arguments do not fit, apply falls back to an empty stream, to
 * the calling expression itself, or to an exception.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
namespace Zenletia.PHPCA.Closures7{[Serializable]public class RuleClosure6:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.streams.Flowable flres=null;
// Maps each branch label handed to an ifinternalfunction back to the code for that branch. Labels
// come in pairs, one pair per test: 1881/1882 and 1883/1884 are used by ExecuteThirdBranch,
// 1885/1886 by ExecuteSingleBranch, 1887–1890 by ExecuteNegatedBranch and 1891–1894 by
// ExecuteQueryBranch. Case 1893 builds the nested call vector-ref(cdr(Entry), N): cdr is applied
// to the one-element list (Entry), and its result is consed onto (N) to form the two-argument list
// for VectorRef.
switch(label){case 1893:flres=env.lookupVariable(PredefinedSymbols.VectorRef).apply(env.lookupVariable(PredefinedSymbols.Cdr).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(PredefinedSymbols.N).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
break;
// Calls the procedure bound to DollarUnresolved with an empty argument list. It is paired with
// 1893 on the NullP(Entry) test in ExecuteQueryBranch.
case 1894:flres=env.lookupVariable(PredefinedSymbols.DollarUnresolved).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
break;
// Paired with 1892 on the head test in ExecuteQueryBranch. This branch has no effect and returns
// TRUE.
case 1891:flres=Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
// Classification step: MUtils.the_sexecuting combines SetContextClassification with the current
// Type value, and the result is applied to the one-element list (TypeName). TypeName is not bound
// by any frame built in this class, so it is resolved further out in the environment chain.
case 1892:flres=Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification,env.lookupVariable(PredefinedSymbols.Type)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
break;
// Paired with 1890 on the NullP(Entry) test in ExecuteNegatedBranch. It updates Entry and then
// invokes the entry's procedure.
case 1889:flres=ApplyQueryResult(env,globals);
break;
// Paired with 1889 in ExecuteNegatedBranch, and returns nil without touching Entry.
case 1890:flres=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
break;
// Paired with 1888 on the head test in ExecuteNegatedBranch. This branch has no effect.
case 1887:flres=Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
// Performs the same classification as case 1892, here for ExecuteNegatedBranch's head test.
case 1888:flres=Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification,env.lookupVariable(PredefinedSymbols.Type)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
break;
// Paired with 1886 in ExecuteSingleBranch, and returns car(Entry), the first element of the entry.
case 1885:flres=env.lookupVariable(PredefinedSymbols.Car).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
break;
// Paired with 1885 in ExecuteSingleBranch, and calls DollarUnresolved with no arguments, the same
// as case 1894.
case 1886:flres=env.lookupVariable(PredefinedSymbols.DollarUnresolved).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
break;
// Paired with 1884 in ExecuteThirdBranch, and runs the same update-and-propagate sequence as
// ApplyQueryResult.
case 1883:flres=ApplyThirdQueryResult(env,globals);
break;
// Paired with 1883 in ExecuteThirdBranch, and returns nil.
case 1884:flres=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
break;
// Paired with 1882 on the head test in ExecuteThirdBranch. This branch has no effect.
case 1881:flres=Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
break;
// Performs the same classification as cases 1888 and 1892, here for ExecuteThirdBranch.
case 1882:flres=Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.SetContextClassification,env.lookupVariable(PredefinedSymbols.Type)).apply(env.lookupVariable(PredefinedSymbols.TypeName).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals);
break;
}
// A label not listed above leaves flres null, and that null is returned unchanged.
return flres;
}
/// <summary>
/// Argument binder for closure id 3. The argument list must have exactly two elements; for example,
/// a two-element list (a 7) yields the frame Info=a, N=7. Any other length, including an empty
/// list, yields theEmptyStream, which apply reads as "arguments did not match".
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
// Bindings are added in parameter order: the first element goes to Info, then exp advances one
// cell so its car is the second element.
if(exp.Length()==2){cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp=exp.cdr;
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.N,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp=exp.cdr;
return cframe;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body for closure id 3. Entry is defined first because both the NullP test and case 1893 read it.
/// forceAllSolutions is called on the definition so it is carried out before Entry is read below.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteQueryBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry,env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
// The head test is forced only for its effect: when Type's head matches, label 1892 classifies
// TypeName. The test's result is then dropped, because the method's value comes only from the next
// line.
TestHeadMatches(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1892,1891,this,env,globals)).forceAllSolutions();
// Result of the body: when NullP(Entry) holds, label 1894 gives the DollarUnresolved value;
// otherwise label 1893 gives the element of cdr(Entry) at index N.
return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1894,1893,this,env,globals));
}
/// <summary>
/// Reduces a structural match on the head of Type to a boolean: TRUE when MatchFunctorArgs returns
/// anything other than theEmptyStream, FALSE otherwise. The matcher starts with an empty PairFrame,
/// so it binds nothing, and the frame it returns only signals success.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestHeadMatches(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp=env.lookupVariable(PredefinedSymbols.Type).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable sres=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame _cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
// On success, MatchSingleArg returns the empty frame it was given, which is distinct from
// theEmptyStream, so the result is TRUE. The sres assignment in the else branch is not read
// afterwards.
if((sres=MatchFunctorArgs(exp,_cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else{sres=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
/// <summary>
/// Matching is done in two stages. wfeFunctorCheckExpression is asked whether exp fits the DollarId
/// functor, and a null reply means no match. On a non-null reply, the tail of the returned compound
/// is the argument list, and that list is checked for arity.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,PredefinedSymbols.DollarId))!=null)return MatchSingleArg(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Succeeds only for a list of exactly one element: it must be non-nil, and its tail must be nil.
/// For example, the tail (x) succeeds, while () and (x y) return theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Argument binder for closure id 2. It takes exactly two arguments, bound to Info and Type in that
/// order; any other count gives theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairWithHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(exp.Length()==2){cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp=exp.cdr;
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Type,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp=exp.cdr;
return cframe;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteNegatedBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry,env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
// Forced for its classification effect only (label 1888 on a matching head); the TRUE or FALSE
// result is discarded.
TestHeadMatchesAlt(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1888,1887,this,env,globals)).forceAllSolutions();
// When NullP(Entry) holds, label 1890 returns nil; otherwise label 1889 runs ApplyQueryResult.
return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1890,1889,this,env,globals));
}
/// <summary>
/// First stores the bound Type into the first slot of Entry with SetCarBang. This is forced, so the
/// entry already holds Type when its procedure runs on the next line.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyQueryResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){env.lookupVariable(PredefinedSymbols.SetCarBang).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(env.lookupVariable(PredefinedSymbols.Type).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).forceAllSolutions();
// Calls the procedure that StGetEntryProc returns for Info with two arguments: the value that
// MUtils.the_sexecuting builds from EtPropagate and the StarSt variable, and the now-updated
// Entry. The return value of that call is the branch result.
return env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.EtPropagate,env.lookupVariable(PredefinedSymbols.StarSt)).crossCons(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
}
/// <summary>
/// Runs the same head-of-Type test as TestHeadMatches, through its own
/// MatchFunctorAlt/MatchSingleArgAlt pair. It returns TRUE only when the head fits DollarId with
/// exactly one argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestHeadMatchesAlt(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp=env.lookupVariable(PredefinedSymbols.Type).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable sres=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame _cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((sres=MatchFunctorAlt(exp,_cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else{sres=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
/// <summary>
/// Applies the same DollarId functor check as MatchFunctorArgs and hands the argument tail to
/// MatchSingleArgAlt.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorAlt(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,PredefinedSymbols.DollarId))!=null)return MatchSingleArgAlt(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Performs the same exactly-one-element check as MatchSingleArg. The frame passed in is returned
/// untouched on success.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleArgAlt(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Argument binder for closure id 1. It accepts exactly one argument and binds it to Info; for
/// example, (a) gives Info=a, while () or (a b) give theEmptyStream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
return cframe;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body for closure id 1. It has no head test and no mutation: it only defines Entry from Info and
/// then branches on whether Entry is null.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteSingleBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry,env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
// Label 1886 (DollarUnresolved with no arguments) is used when NullP(Entry) holds; label 1885
// returns car(Entry) otherwise.
return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1886,1885,this,env,globals));
}
/// <summary>
/// Argument binder for closure id 0. It has the same shape as BindPairWithHead: exactly two
/// arguments, bound to Info and then to Type.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindPairWithSecond(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if(exp.Length()==2){cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Info,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp=exp.cdr;
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(PredefinedSymbols.Type,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
exp=exp.cdr;
return cframe;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Body for closure id 0. It runs the same sequence as ExecuteNegatedBranch with its own labels
/// 1881–1884: define Entry, classify on a matching head, then branch on NullP(Entry).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExecuteThirdBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(PredefinedSymbols.Entry,env.lookupVariable(PredefinedSymbols.StGetEntryInfo).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals))).forceAllSolutions();
// Forced for the classification effect of label 1882; the boolean result is discarded.
TestThirdHead(env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1882,1881,this,env,globals)).forceAllSolutions();
// Label 1884 returns nil for a null Entry; otherwise label 1883 updates Entry and calls its
// procedure.
return env.lookupVariable(PredefinedSymbols.NullP).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1884,1883,this,env,globals));
}
/// <summary>
/// Same two steps as ApplyQueryResult. SetCarBang puts Type into Entry first, and the result of
/// StGetEntryProc(Info) is then called with the EtPropagate value and Entry.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ApplyThirdQueryResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){env.lookupVariable(PredefinedSymbols.SetCarBang).apply(env.lookupVariable(PredefinedSymbols.Entry).crossCons(env.lookupVariable(PredefinedSymbols.Type).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).forceAllSolutions();
return env.lookupVariable(PredefinedSymbols.StGetEntryProc).apply(env.lookupVariable(PredefinedSymbols.Info).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(PredefinedSymbols.EtPropagate,env.lookupVariable(PredefinedSymbols.StarSt)).crossCons(env.lookupVariable(PredefinedSymbols.Entry).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
}
/// <summary>
/// Same head-of-Type test as TestHeadMatches, used by ExecuteThirdBranch. It returns TRUE or FALSE
/// and has no bindings as a side effect.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestThirdHead(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp=env.lookupVariable(PredefinedSymbols.Type).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable sres=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame _cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((sres=MatchThirdFunctor(exp,_cframe,env,globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; else{sres=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
}
/// <summary>
/// Checks the head against the DollarId functor, then delegates the argument-count check on its
/// tail to MatchThirdSingleArg.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,PredefinedSymbols.DollarId))!=null)return MatchThirdSingleArg(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals); else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Matches only a one-element argument list and returns the incoming frame unchanged on success.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdSingleArg(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&exp.cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)return cframe;
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
/// <summary>
/// Selects which of the four bodies apply runs. It is set once by the constructor, and only the
/// values 0 to 3 are handled.
/// </summary>
int closureid=0;
/// <summary>
/// The environment is handed to the base ClosureAtom; apply later extends that environment, as env,
/// with the argument frame.
/// </summary>
public RuleClosure6(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env){closureid=cid;
}
/// <summary>
/// Dispatches on closureid, binds the arguments, and runs the chosen body in env extended by the
/// new frame. The exp parameter is the calling expression, and it is used only when the arguments
/// do not match.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals){Zenletia.Kablok.Runtime.evaluator.streams.Flowable flres=null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable fcheck=null;
// Each binder returns either a frame or theEmptyStream. Only a frame leads to the body running;
// fcheck.getHead() is cast to a Frame and adjoined to env.
switch(closureid){case 3:fcheck=BindPairArgs(args,env,globals);
// Runs the closure-id-3 body with Info and N in scope.
if(fcheck!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)flres=ExecuteQueryBranch(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fcheck.getHead()),globals);
break;
// Runs the closure-id-2 body with Info and Type in scope.
case 2:fcheck=BindPairWithHead(args,env,globals);
if(fcheck!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)flres=ExecuteNegatedBranch(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fcheck.getHead()),globals);
break;
// Runs the closure-id-1 body with only Info in scope.
case 1:fcheck=BindSingleArg(args,env,globals);
if(fcheck!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)flres=ExecuteSingleBranch(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fcheck.getHead()),globals);
break;
// Runs the closure-id-0 body with Info and Type in scope.
case 0:fcheck=BindPairWithSecond(args,env,globals);
if(fcheck!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)flres=ExecuteThirdBranch(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)fcheck.getHead()),globals);
break;
}
// Fallback when the binder rejected the arguments. If the calling expression is CallXOperator, the
// result is theEmptyStream; if it is any other SymbolAtom, the expression itself is returned.
// Anything else raises OutOfTheLanguageException carrying that expression. An id outside 0–3
// leaves fcheck null, so this fallback is skipped.
if(fcheck==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)if(exp==PredefinedSymbols.CallXOperator)flres=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)flres=exp;
else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
// The result is the body's stream, the fallback value, or null for an unhandled closure id.
return flres;}}
}
