/*
 * Builds a four-element list with one element per SerializableRecord entry, by calling procedures
 * looked up by symbol in env at run time. Each element is the result of applying the procedure
 * bound to ListStarSymbol to the argument list (entry, nil, s1, s2). Here s1 and s2 are two
 * separate results of calling the procedure bound to SegmentSymbol. Both procedures are looked up
 * again for every use, so Build follows whatever env binds at that moment.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Expressions {
  /// <summary>
  /// Declares no fields; Build works only from its arguments and the SerializableRecord entries.
  /// </summary>
  [Serializable]
  public class ProgramBuilder:Zenletia.Kablok.Runtime.utils.FileBase {
    /// <summary>
    /// C# evaluates a receiver before its arguments, so the entries are built in order from First
    /// to Fourth. The Segment procedure is called eight times, each time with nil arguments and a
    /// null Flowable. The last element is consed onto Compound.nil to end the list, and the whole
    /// result is cast to Flowable.
    /// </summary>
    public Flowable Build(Environment env, Globals globals) { return (Flowable) env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.FirstEntry).crossCons(((Sexp) Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Flowable) Compound.nil)))), (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.SecondEntry).crossCons(((Sexp) Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Flowable) Compound.nil)))), (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.ThirdEntry).crossCons(((Sexp) Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Flowable) Compound.nil)))), (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.ListStarSymbol).apply(((Sexp) SerializableRecord.FourthEntry).crossCons(((Sexp) Compound.nil).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons(env.lookupVariable(BuiltinSymbols.SegmentSymbol).apply((Compound) Compound.nil, (Flowable) null, globals).crossCons((Flowable) Compound.nil)))), (Flowable) null, globals).crossCons((Flowable) Compound.nil))));
    }
  }
}
