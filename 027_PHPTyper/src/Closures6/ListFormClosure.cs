/*
 * Builds closures whose clause is picked by closureid. Clauses 2 and 3 take no arguments and
 * return m2644's value. Clause 0 binds one argument to m2614 and passes a new clause-1 closure
 * with that value to z12711. Clause 1 binds one argument to m2714 and runs it through
 * MUtils.the_sexecuting against m2644's value.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using PHPTyper;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures6
{
[Serializable()]
public class ListFormClosure : ClosureAtom{
  public Flowable
  ReadValue(Environment env, Globals globals){
    return env.lookupVariable(KnownSymbols.m2644);
  }
  public Flowable
  ReadValueCopy(Environment env, Globals globals){
    return env.lookupVariable(KnownSymbols.m2644);
  }
  public Flowable
  BindVariableArgument(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          frame = frame.addBinding(new Binding(KnownSymbols.m2614,(Flowable)exp.car));
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  ExpandRecursive(Environment env, Globals globals){
    // The new clause-1 closure is built with the environment that already binds m2614, so it keeps
    // that binding if it is applied later. The argument list is (closure, m2614's value).
    return env.lookupVariable(KnownSymbols.z12711).apply(
((ListFormClosure)new ListFormClosure(1,env,globals))
          .crossCons(
          env.lookupVariable(KnownSymbols.m2614).crossCons(
            Compound.nil
          )), null, globals);
  }
  public Flowable
  BindOperatorArgument(Compound exp, Environment env, Globals globals){
      Frame frame = PairFrame.nil;
      if (exp != Compound.nil
          && exp.cdr == Compound.nil){
          frame = frame.addBinding(new Binding(KnownSymbols.m2714,(Flowable)exp.car));
          return frame;
      } else return KStream.theEmptyStream;
  }
  public Flowable
  ExecuteOperator(Environment env, Globals globals){
    // Applies the result of the_sexecuting on z12713 and m2714's value to a one-element list
    // holding m2644's value.
    return MUtils.the_sexecuting(KnownSymbols.z12713,env.lookupVariable(KnownSymbols.m2714)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(
            Compound.nil)
, null, globals);
  }
  private Int32 closureid = 0;
  public ListFormClosure(Int32 cid,Environment env,Globals globals):base(env){ closureid = cid; }
  /// <summary>
  /// Arguments that no clause accepts fall back on exp: z12789 gives the empty stream, another
  /// SymbolAtom is returned, and anything else throws.
  /// </summary>
  public override Flowable apply(Compound args, Flowable exp,Globals globals){
    Flowable result = null;Flowable test=null;
     switch(closureid){
      case 1: test = BindOperatorArgument(args,env,globals);if (test!=KStream.theEmptyStream)result = ExecuteOperator((Environment)env.adjoin((Frame)test.getHead()),globals);break;
      // Zero-argument clauses match only the empty list and adjoin the head of PairFrame.nil. A
      // call with (x) gives the empty stream and takes the exp fallback.
      case 3: if (args==Compound.nil){test=PairFrame.nil;result = ReadValue((Environment)env.adjoin((Frame)test.getHead()),globals);}else test = KStream.theEmptyStream;break;
      case 2: if (args==Compound.nil){test=PairFrame.nil;result = ReadValueCopy((Environment)env.adjoin((Frame)test.getHead()),globals);}else test = KStream.theEmptyStream;break;
      case 0: test = BindVariableArgument(args,env,globals);if (test!=KStream.theEmptyStream)result = ExpandRecursive((Environment)env.adjoin((Frame)test.getHead()),globals);break;
  }    if (test==KStream.theEmptyStream)
    if (exp==KnownSymbols.z12789) result = KStream.theEmptyStream;
      else if (exp is SymbolAtom) result = exp;
          else throw new OutOfTheLanguageException(exp);
    return result;
  }
}
}
