/*
 * Implements four built-in forms of a typer language as one closure, picking the form by the id
 * given at construction. Each form first checks the shape of its argument list and binds operands
 * into a new frame. It then runs a body in the closure environment extended by that frame. Forms 0
 * and 1 take one operand, form 2 takes two, and form 3 takes two operands that must each be a bare
 * IntegerKeyword form. Most steps return either a frame or the shared empty stream, and the caller
 * tests for that stream by reference. On a failed check, `apply` decides between no result,
 * echoing a symbol and throwing.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.reflection;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures5 {
[Serializable]
public class SpecialFormClosure2 : ClosureAtom {
  /// <summary>
  /// Builds frames for form 3. The first operand goes through `EvaluateThenBind`, then `call` label
  /// 1 checks the remaining operands against each resulting frame. For `((integer) (integer))` the
  /// result is one frame binding ASymbol to the first operand; a nil list gives the empty stream.
  /// </summary>
  public Flowable EvaluateOperands(Compound exp,Environment env,Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil) {
      int label = 1;
      Object[] state = {exp.cdr,env,globals};
      return EvaluateThenBind(exp.car,frame,env,globals).flatmap(new GenericInternalFunction(this,label,state));
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Accepts only a one-element remainder, so form 3 needs exactly two operands overall.
  /// </summary>
  public Flowable EvaluateSingleOperand(Compound exp,Frame cframe,Environment env,Globals globals) {
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      return EvaluateFunctorOperands(exp.car,cframe,env,globals);
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Passes only when the operand is an IntegerKeyword functor form; the cdr of the match is the
  /// form's own argument list.
  /// </summary>
  public Flowable EvaluateFunctorOperands(Sexp exp,Frame cframe,Environment env,Globals globals) {
    Sexp matched = null;
    if ((matched = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.IntegerKeyword)) != null) {
      return FrameIfNoArguments(((Compound)matched).cdr,cframe,env,globals);
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// The functor form must have no arguments, so `(integer)` passes and `(integer 5)` yields the
  /// empty stream.
  /// </summary>
  public Flowable FrameIfNoArguments(Compound exp,Frame cframe,Environment env,Globals globals) {
    if (exp == Compound.nil) {
      return cframe;
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Filters on the operand's shape, then `call` label 0 binds the operand itself into each
  /// surviving frame.
  /// </summary>
  public Flowable EvaluateThenBind(Sexp exp,Frame cframe,Environment env,Globals globals) {
    Flowable frames = null;
    frames = CollectOperandFrame(exp,cframe,env,globals);
    int label = 0;
    Object[] state = {exp,env,globals};
    return frames.flatmap(new GenericInternalFunction(this,label,state));
  }
  /// <summary>
  /// Binds the unevaluated operand expression, not a value, so form 3 later returns the matched
  /// form as written.
  /// </summary>
  public Flowable BindExpression(Sexp exp,Frame cframe,Environment env,Globals globals) {
    cframe = cframe.addBinding(new Binding(TyperSymbols.ASymbol,exp));
    return cframe;
  }
  /// <summary>
  /// Same shape test as `EvaluateFunctorOperands`, applied to the first operand of form 3.
  /// </summary>
  public Flowable CollectOperandFrame(Sexp exp,Frame cframe,Environment env,Globals globals) {
    Sexp matched = null;
    if ((matched = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.IntegerKeyword)) != null) {
      return FrameIfNil(((Compound)matched).cdr,cframe,env,globals);
    }
    return KStream.theEmptyStream;
  }
  public Flowable FrameIfNil(Compound exp,Frame cframe,Environment env,Globals globals) {
    if (exp == Compound.nil) {
      return cframe;
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Body of form 3, reading the operand bound by `BindExpression`.
  /// </summary>
  public Flowable LookupBoundExpression(Environment env,Globals globals) {
    return env.lookupVariable(TyperSymbols.ASymbol);
  }
  /// <summary>
  /// Form 2 needs exactly two operands; X gets the first and Y the second, in that order.
  /// </summary>
  public Flowable BindTwoOperands(Compound exp,Environment env,Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp.Length() == 2) {
      frame = frame.addBinding(new Binding(TyperSymbols.XSymbol,exp.car));
      exp = exp.cdr;
      frame = frame.addBinding(new Binding(TyperSymbols.YSymbol,exp.car));
      exp = exp.cdr;
      return frame;
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Body of form 2. It defines Ret as the result of calling DoubleKeyword with no arguments and
  /// forces it, then calls SetStrength on Ret with the list `(1)` and forces that too. The `(1)`
  /// list is built once into a shared cache and reused on later calls.
  /// </summary>
  public Flowable ExecuteAndForce(Environment env,Globals globals) {
    ((Sexp)env.defineVariable(TyperSymbols.Ret,env.lookupVariable(TyperSymbols.DoubleKeyword).apply(Compound.nil,null,globals))).forceAllSolutions();
    MUtils.the_sexecuting(TyperSymbols.SetStrength,env.lookupVariable(TyperSymbols.Ret)).apply(AtomConstants.CachedCompound12 = AtomConstants.CachedCompound12 ?? new Compound(AtomConstants.One,Compound.nil),null,globals).forceAllSolutions();
    return env.lookupVariable(TyperSymbols.Ret);
  }
  /// <summary>
  /// Form 1 requires exactly one operand, which is bound as NameSymbol.
  /// </summary>
  public Flowable BindLoneOperand(Compound exp,Environment env,Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      frame = frame.addBinding(new Binding(TyperSymbols.NameSymbol,exp.car));
      return frame;
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Body of form 1, which computes ExternalBoundP of (AmpId of the name); each
  /// `crossCons(Compound.nil)` wraps a value as a one-element argument list.
  /// </summary>
  public Flowable CrossJoinOperands(Environment env,Globals globals) {
    return env.lookupVariable(TyperSymbols.ExternalBoundP).apply(env.lookupVariable(TyperSymbols.AmpId).apply(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
  }
  /// <summary>
  /// Same one-operand check as `BindLoneOperand`, used by form 0.
  /// </summary>
  public Flowable BindLoneArgument(Compound exp,Environment env,Globals globals) {
    Frame frame = PairFrame.nil;
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      frame = frame.addBinding(new Binding(TyperSymbols.NameSymbol,exp.car));
      return frame;
    }
    return KStream.theEmptyStream;
  }
  /// <summary>
  /// Body of form 0, which runs RemovePrefix three times from the inside out. It removes
  /// PropletPrefix from the name, then PropsetPrefix from that result, then PropgetPrefix from the
  /// last one.
  /// </summary>
  public Flowable CrossJoinChain(Environment env,Globals globals) {
    return env.lookupVariable(TyperSymbols.RemovePrefix).apply(env.lookupVariable(TyperSymbols.PropgetPrefix).crossCons(env.lookupVariable(TyperSymbols.RemovePrefix).apply(env.lookupVariable(TyperSymbols.PropsetPrefix).crossCons(env.lookupVariable(TyperSymbols.RemovePrefix).apply(env.lookupVariable(TyperSymbols.PropletPrefix).crossCons(env.lookupVariable(TyperSymbols.NameSymbol).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil)),null,globals);
  }
  /// <summary>
  /// Continuation entry for `GenericInternalFunction`. The label selects the step and `state` holds
  /// the values captured when the continuation was created.
  /// </summary>
  public override Flowable call(int label,Object[] state,Sexp arg) {
    Flowable result = null;
    switch (label) {
    case 0: result = BindExpression((Sexp)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
    case 1: result = EvaluateSingleOperand((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]); break;
    // Used when form 3 is called through CallXOperator, so the lookup runs once for each frame
    // rather than only for the first one.
    case 2: result = LookupBoundExpression(InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead()),(Globals)state[0]); break;
    }
    return result;
  }
  int closureid = 0;
  /// <summary>
  /// `cid` selects which form `apply` runs; `globals` is not stored.
  /// </summary>
  public SpecialFormClosure2(int cid,Environment env,Globals globals): base(env) {
    closureid = cid;
  }
  public override Flowable apply(Compound args,Flowable exp,Globals globals) {
    Flowable result = null;
    Flowable check = null;
    switch (closureid) {
    case 3:
      // With a plain call only the first frame is used; under CallXOperator every frame is mapped
      // through label 2.
      if ((check = EvaluateOperands(args,env,globals)) != KStream.theEmptyStream) if(exp != TyperSymbols.CallXOperator) result = LookupBoundExpression(env.adjoin((Frame)check.getHead()),globals); else {
        result = ((Flowable)check).flatmap(new GenericInternalFunction(this,2,new Object[] {globals}));
      }
    break;
    case 2:
      if ((check = BindTwoOperands(args,env,globals)) != KStream.theEmptyStream) result = ExecuteAndForce(env.adjoin((Frame)check.getHead()),globals);
    break;
    case 1:
      if ((check = BindLoneOperand(args,env,globals)) != KStream.theEmptyStream) result = CrossJoinOperands(env.adjoin((Frame)check.getHead()),globals);
    break;
    case 0:
      if ((check = BindLoneArgument(args,env,globals)) != KStream.theEmptyStream) result = CrossJoinChain(env.adjoin((Frame)check.getHead()),globals);
    break;
    }
    // Reached when the operand check failed. Under CallXOperator the result is no solutions, a
    // symbol `exp` is returned as itself, and any other `exp` throws.
    if (check == KStream.theEmptyStream) if(exp == TyperSymbols.CallXOperator) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
    return result;
  }
}
}
