/*
 * Implements a closure atom whose behaviour is chosen by an integer id. Each id first matches the
 * call's argument list into a binding frame, or the empty stream on a mismatch, and then evaluates
 * a body in the closure environment extended with that frame. Ids 2 and 1 accept one argument that
 * AMHelper reports as a VbType and copy it into Args or Obj. Id 0 accepts only a bare
 * VariantKeyword form and returns Self. A failed match yields the empty stream under
 * CallXOperator, the expression itself when it is a symbol, and an exception otherwise.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;


namespace PHPTyper.Closures7
{
  [Serializable()]
  public class TypedDefineAtom : ClosureAtom
  {
     /// <summary>
     /// Selects the branch taken in apply; it is set once by the constructor.
     /// </summary>
     private int closureid = 0;
     public TypedDefineAtom(int cid, Environment env, Globals globals) : base(env)
     {
        closureid = cid;
        return;
     }
     public override Flowable apply(Compound args,Flowable exp,Globals globals)
     {
        Flowable result = null;
        Flowable joinresult = null;
        switch(closureid){
  case 2:
        // The match only builds a frame binding NewArgs. The body then runs in env adjoined with
        // that frame, so NewArgs can be looked up there before being stored into Args.
        joinresult = CheckTypedBinding(args,env,globals);
        if(joinresult!=KStream.theEmptyStream)
   result = CopyBindingValue(env.adjoin((Frame)joinresult.getHead()),globals);
        break;
  case 1:
        joinresult = CheckAltTypedBinding(args,env,globals);
        if(joinresult!=KStream.theEmptyStream)
   result = CopyAltBindingValue(env.adjoin((Frame)joinresult.getHead()),globals);
        break;
  case 0:
        joinresult = CheckSingleArgument(args,env,globals);
        // Under CallXOperator the result stays a stream: each frame is mapped through call with
        // label 0, with globals carried in the state array. Otherwise Self is looked up directly.
        if(joinresult!=KStream.theEmptyStream)
   if(exp!=SymbolConstants.CallXOperator)
    result = LookupReturnValue(env.adjoin((Frame)joinresult.getHead()),globals);
   else
    result = joinresult.flatmap((InternalFunction)new GenericInternalFunction((DelayedCallInterface)this,0, new object[]{globals}));
        break;
}
        // Reached when matching failed, for example when two arguments are passed or the single
        // argument is not a VbType.
        if(joinresult==KStream.theEmptyStream)
  if(exp==SymbolConstants.CallXOperator)
   result = KStream.theEmptyStream;
  else
   if (exp is SymbolAtom)
    result = exp;
   else
    throw new OutOfTheLanguageException(exp);
        return result;
     }
     public override Flowable call(int label,object[] state,Sexp arg)
     {
        Flowable result = null;
        switch(label){
  case 0:
        // The adjoined environment is stored in a static field of InternalFunction, so it is
        // shared with every other user of that field rather than kept local to this call.
        InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
        result = LookupReturnValue(InternalFunction.addjoinresult,(Globals)state[0]);
        break;
}
        return result;
     }
    public Flowable CheckTypedBinding(Compound exp,Environment env,Globals globals)
    {
       Frame joinframe = PairFrame.nil;
       // Accepts exactly one argument: an empty list fails, and so does a list with a second
       // element.
       if(exp == Compound.nil || exp.cdr != Compound.nil) return KStream.theEmptyStream;
       if (AMHelper.isType(SymbolConstants.VbType,exp.car,env,globals))
        joinframe = joinframe.addBinding(new Binding(SymbolConstants.NewArgs,
            (Flowable)exp.car));
       else
        return KStream.theEmptyStream;
       return joinframe;
    }
    public Flowable CopyBindingValue(Environment env,Globals globals)
    {
       // Works only after the frame from CheckTypedBinding has been adjoined; the result is
       // whatever setVariable returns.
       return env.setVariable(SymbolConstants.Args,env.lookupVariable(SymbolConstants.NewArgs));
    }
    public Flowable CheckAltTypedBinding(Compound exp,Environment env,Globals globals)
    {
       Frame joinframe = PairFrame.nil;
       if(exp == Compound.nil || exp.cdr != Compound.nil) return KStream.theEmptyStream;
       if (AMHelper.isType(SymbolConstants.VbType,exp.car,env,globals))
        joinframe = joinframe.addBinding(new Binding(SymbolConstants.NewObj,
            (Flowable)exp.car));
       else
        return KStream.theEmptyStream;
       return joinframe;
    }
    public Flowable CopyAltBindingValue(Environment env,Globals globals)
    {
       return env.setVariable(SymbolConstants.Obj,env.lookupVariable(SymbolConstants.NewObj));
    }
    public Flowable CheckSingleArgument(Compound exp,Environment env,Globals globals)
    {
       Frame cframe = PairFrame.nil;
       if(exp == Compound.nil || exp.cdr != Compound.nil) return KStream.theEmptyStream;
       return CheckFunctorArgument(exp.car,cframe,env,globals);
    }
    public Flowable CheckFunctorArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
    {
       // The reassignment keeps the checked form, whose cdr holds its arguments. A null from the
       // check means the argument is not a VariantKeyword form.
       if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.VariantKeyword)) != null)
        return RequireEmptyArguments(((Compound)exp).cdr,cframe,env,globals);
       return KStream.theEmptyStream;
    }
    public Flowable RequireEmptyArguments(Compound exp,Frame cframe,Environment env,Globals globals)
    {
       // Success returns the unchanged, still empty frame, so case 0 binds no variables.
       if(exp == Compound.nil)
 return cframe;
       return KStream.theEmptyStream;
    }
    public Flowable LookupReturnValue(Environment env,Globals globals)
    {
       return env.lookupVariable(SymbolConstants.Self);
    }
  }
}
