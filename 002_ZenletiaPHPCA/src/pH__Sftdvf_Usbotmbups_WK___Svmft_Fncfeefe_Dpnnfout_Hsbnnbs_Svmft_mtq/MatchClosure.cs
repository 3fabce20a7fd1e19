/*
 * Matches a nested pattern of functor terms against list-shaped s-expressions, then builds a new
 * term from the bindings the match leaves. Matching runs top-down through paired methods. An
 * "Interleaved" method walks the split points of a list and binds the prefix so far as a
 * SegmentAtom. A "Chain" method checks the element at that split with a functor test and flat-maps
 * the resulting frames into a continuation identified by a numeric label. Frames grow through
 * addBinding and are passed down in the cframe parameter, and a failed step returns
 * KStream.theEmptyStream. BuildMatchPattern and BindHeadRule read the bound symbols back from an
 * Environment, so the symbols bound during matching must be the ones they look up.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds.match.goals;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.awk;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds.match;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime;
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq
{
[System.Serializable()]
public partial class MatchClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
/// <summary>
/// Dispatches on a numeric label, so that deferred work can re-enter this closure by number. Labels
/// 2427 and 2429 both call the value of Symbols.m37998 with an empty argument list. Labels 2428 and
/// 2430 return the values of Symbols.m38340 and Symbols.m38484 without calling them. Any other
/// label leaves result null, and null is returned.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
switch (label) 
{
case 2429 : 
result = env.lookupVariable(Symbols.m37998).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
break;
case 2430 : 
result = env.lookupVariable(Symbols.m38484);
break;
case 2427 : 
result = env.lookupVariable(Symbols.m37998).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
break;
case 2428 : 
result = env.lookupVariable(Symbols.m38340);
break;
}
return result;
}

/// <summary>
/// Starts a match of the whole list exp with an empty frame. Passing exp as both the list and the
/// segment start makes the first prefix segment begin and end at the list head, so that prefix is
/// empty.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTopLevel(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
return ExpandInterleaved(exp , exp, cframe, env, globals);
}

/// <summary>
/// Tries the split points of exp in order, binding Symbols.m38264 to the prefix before each split.
/// For exp = (a b c), the attempts run on (a b c) with prefix (), then on (b c) with prefix (a),
/// then on (c) with prefix (a b). The first split that gives a nonempty stream is interleaved with
/// a promise (label 48) that holds that position, the prefix start and the frame from before the
/// binding.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandInterleaved(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
             // Saves the frame from before the segment binding, because the deferred promise
             // receives this frame and not the one with m38264 bound.
             Zenletia.Kablok.Runtime.evaluator.environments.Frame tempiframe = cframe;
             Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
           Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom varsegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
                // The same SegmentAtom object is bound once here and then changed by setEnd as the
                // loop advances, so the binding follows the current prefix without rebinding.
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38264, varsegment));
                // The comma expression advances exp first and then moves the segment end to the
                // new exp, so the prefix end always equals the current split point.
                for( ; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr,varsegment.setEnd(exp))
                {
                  if((result = ExpandCdrChain( exp, cframe,env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                  {
                     return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 48, new object[] { exp, iseg, tempiframe, env, globals }));
                      }
                   }
// Reached only after the loop has run exp down to Compound.nil, where ExpandCdrChain returns the
// empty stream, so a list with no matching split yields theEmptyStream.
return ExpandCdrChain( exp, cframe,env, globals);
}

/// <summary>
/// Matches the element at the split, then flat-maps each frame it produces through internal
/// function label 47, passing the rest of the list, env and globals. An empty list fails at once.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandCdrChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return MatchFunctorHead2( exp.car, cframe,env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 47, new object[] { exp.cdr, env, globals }));
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Binds all of exp under Symbols.m38346 as one segment in the given frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentRoot(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return BindSegmentFrame(exp , exp, cframe, env, globals);
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The segment runs from exp to Compound.nil, that is, to the end of the list. The extended frame
// itself is returned as the stream result, and iseg is not read.
return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38346, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Accepts exp only when WfeHelper.wfeFunctorCheckExpression with Symbols.z138571 returns non-null.
/// That result is used as a Compound, and its cdr, the part after the head, is matched next.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHead2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.z138571))!=null)
{
return ExpandArgList( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe,env, globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandArgList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return ExpandInterleavedSegment(exp , exp, cframe, env, globals);
}

/// <summary>
/// Runs the same split-point walk as ExpandInterleaved one level down, over an argument list.
/// Prefixes are bound to Symbols.z137707, and the remaining work is deferred through promise label
/// 46.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandInterleavedSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
             // Saves the frame from before the z137707 binding, for the promise.
             Zenletia.Kablok.Runtime.evaluator.environments.Frame tempiframe = cframe;
             Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
           Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom varsegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137707, varsegment));
                for( ; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr,varsegment.setEnd(exp))
                {
                  if((result = ExpandRestChain( exp, cframe,env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                  {
                     return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 46, new object[] { exp, iseg, tempiframe, env, globals }));
                      }
                   }
// exp is Compound.nil once the loop ends, so this returns the empty stream.
return ExpandRestChain( exp, cframe,env, globals);
}

/// <summary>
/// Checks the argument at the split with the Symbols.m38642 functor test, then continues each
/// resulting frame through label 45 with the remaining arguments.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRestChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return MatchFunctorTail2( exp.car, cframe,env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 45, new object[] { exp.cdr, env, globals }));
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Succeeds only when exp has exactly one element. For (x) it binds Symbols.m38644 to x and returns
/// the extended frame. For () or (x y) it returns the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLastArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38644, exp.car));
return cframe;
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Functor check against Symbols.m38642; on success, its argument list goes to ExpandRestTail.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorTail2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38642))!=null)
{
return ExpandRestTail( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe,env, globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Matches only the first argument, with the Symbols.m37964 test, and hands the remaining arguments
/// to label 44.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRestTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return MatchFunctorOperand( exp.car, cframe,env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 44, new object[] { exp.cdr, env, globals }));
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Binds all of exp under Symbols.z138643 as one segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return BindSegmentTail2(exp , exp, cframe, env, globals);
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
// The segment spans from exp to the end of the list, and the extended frame is returned as the
// result.
return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138643, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Functor check against Symbols.m37964; on success, its arguments go through ExpandArgOperand into
/// a split-point walk.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m37964))!=null)
{
return ExpandArgOperand( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe,env, globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandArgOperand(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return ExpandOperandInterleaved(exp , exp, cframe, env, globals);
}

/// <summary>
/// Walks the split points of the m37964 arguments, binding prefixes to Symbols.z138343 and
/// deferring through promise label 43, in the same way as ExpandInterleaved.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandOperandInterleaved(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
             Zenletia.Kablok.Runtime.evaluator.environments.Frame tempiframe = cframe;
             Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
           Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom varsegment = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
                cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z138343, varsegment));
                for( ; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr,varsegment.setEnd(exp))
                {
                  if((result = ExpandOperandChain( exp, cframe,env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
                  {
                     return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 43, new object[] { exp, iseg, tempiframe, env, globals }));
                      }
                   }
// exp is Compound.nil here, so the result is the empty stream.
return ExpandOperandChain( exp, cframe,env, globals);
}

/// <summary>
/// Checks the element at the split with the Symbols.m38272 test, then continues each frame through
/// label 42 with the elements after it.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandOperandChain(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return MatchFunctorHeadOperand( exp.car, cframe,env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 42, new object[] { exp.cdr, env, globals }));
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Binds all of exp under Symbols.m38344 as one segment.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandOperandRoot(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return BindOperandSegment(exp , exp, cframe, env, globals);
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOperandSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m38344, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Functor check against Symbols.m38272; on success, its whole argument list is bound rather than
/// walked.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctorHeadOperand(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Symbols.m38272))!=null)
{
return ExpandHeadArgs( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe,env, globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandHeadArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return BindHeadSegment(exp , exp, cframe, env, globals);
}

/// <summary>
/// The innermost step of the chain. It binds the entire argument list under Symbols.z137965 and
/// never returns the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z137965, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

/// <summary>
/// Builds the output by applying the value of Symbols.m38156 to a list. The list holds
/// BindHeadRule's result, then a z138571 term, then the m38346 segment. Segment bindings are joined
/// with crossAppend and single terms with crossCons. The z138571 term holds the z137707 segment,
/// then an m38642 term, then the m38644 value. That m38642 term holds an m37964 term over the
/// z138343 and m38344 segments, followed by the z138643 segment. No m38272 term appears between
/// z138343 and m38344; instead, BindHeadRule builds one.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildMatchPattern(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return env.lookupVariable(Symbols.m38156).apply(BindHeadRule(env, globals).crossAppend(env.lookupVariable(Symbols.z138571).apply(env.lookupVariable(Symbols.z137707).crossAppend(env.lookupVariable(Symbols.m38642).apply(env.lookupVariable(Symbols.m37964).apply(env.lookupVariable(Symbols.z138343).crossAppend(env.lookupVariable(Symbols.m38344).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(Symbols.z138643).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(Symbols.m38644).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(Symbols.m38346).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}

/// <summary>
/// Takes the head of the value bound to Symbols.m38264 and tries to match it as a SegmentAtom,
/// starting from an empty frame. On a match, m37998 is applied to the m38282 segment followed by an
/// m38290 term and an m38272 term over the z138269 and z137965 segments. Otherwise, m37998 is
/// applied to the m38264 segment followed by an m38272 term over z137965 alone.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindHeadRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp cenv = env.lookupVariable(Symbols.m38264).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((result = MatchSegmentAtom2(cenv,cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
{
// Only the first frame of the match result is adjoined, so later frames in that stream are not
// used here.
env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
// The one-element constant list is built once from ResourceStrings.z138291 and stored in
// ResourceStrings.m38292, so later calls reuse the same Compound.
return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38282).crossAppend(env.lookupVariable(Symbols.m38290).apply(ResourceStrings.m38292 != null ? ResourceStrings.m38292 : ResourceStrings.m38292 = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)ResourceStrings.z138291, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(env.lookupVariable(Symbols.m38272).apply(env.lookupVariable(Symbols.z138269).crossAppend(env.lookupVariable(Symbols.z137965).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}else{
// The no-match branch adjoins the head of PairFrame.nil, in the same way the match branch adjoins
// the head of its result, so both branches read variables through an adjoined env.
result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)result.getHead());
return env.lookupVariable(Symbols.m37998).apply(env.lookupVariable(Symbols.m38264).crossAppend(env.lookupVariable(Symbols.m38272).apply(env.lookupVariable(Symbols.z137965).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}
}

/// <summary>
/// Only a SegmentAtom goes further, and its segment value is what gets matched. Any other Sexp
/// gives the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentAtom2(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
{
return ExpandSegmentValue( ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)exp).segmentValue(), cframe,env, globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Passes exp as both the list and the segment start, as the other entry methods do, so matching
/// begins with an empty prefix.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
{
return EvaluateInterleaved(exp , exp, cframe, env, globals);
}

}
}
