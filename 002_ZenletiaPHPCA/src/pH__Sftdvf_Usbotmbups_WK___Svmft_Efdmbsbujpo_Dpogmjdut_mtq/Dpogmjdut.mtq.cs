/*
 * Runs one of four rule closures, chosen by the id given at construction. Each apply first matches
 * the argument list into a frame of bindings, or returns the empty stream on mismatch. It then
 * evaluates a body in env extended with that frame. Two matchers test a bound predicate and
 * continue through call with a numbered label. On mismatch, exp decides the result: the empty
 * stream, exp itself, or an exception.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Variable = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq
{
[Serializable]
public class RuleClosure2 : ClosureAtom
{
/// <summary>
/// Selects which match-and-body pair apply runs; set only by the constructor.
/// </summary>
private int closureid = 0; 
public RuleClosure2(int cid,Environment env, Globals globals) : base(env)
{closureid = cid;}
/// <summary>
/// When exp equals Symbols4.m30656, cases 2 and 0 run their body over every frame in the match
/// stream; otherwise they use only the head frame.
/// </summary>
public override Flowable apply(Compound args, Flowable exp,Globals globals)
{

Flowable result = null;
Flowable stream = null;
    switch(closureid) //In closure apply 
    { 
      case 3 : 
        stream = this.BindSingleArgument(args,env,globals); 
        if (stream != KStream.theEmptyStream) 
          result = this.FinishNegation(env.adjoin((Frame)(stream.getHead())),globals); 
        break; 
      case 2 : 
        stream = this.MatchSingleGoal(args,env,globals); 
        // The else below pairs with the inner if on exp, so a failed match reaches the fallback
        // after the switch.
        if (stream != KStream.theEmptyStream) 
          if (exp != Symbols4.m30656)  
            result = this.BuildNegatedQuery(env.adjoin((Frame)(stream.getHead())),globals); 
        else 
          result = stream.flatmap(new GenericInternalFunction(this,4,new Object[]{globals})); 
        break; 
      case 1 : 
        stream = this.MatchTwoArguments(args,env,globals); 
        if (stream != KStream.theEmptyStream) 
          result = this.ProcessTwoArguments(env.adjoin((Frame)(stream.getHead())),globals); 
        break; 
      case 0 : 
        stream = this.SolveConjunction(args,env,globals); 
        if (stream != KStream.theEmptyStream) 
          if (exp != Symbols4.m30656)  
            result = this.MarkSucceeded(env.adjoin((Frame)(stream.getHead())),globals); 
        else 
          result = stream.flatmap(new GenericInternalFunction(this,2,new Object[]{globals})); 
        break; } 
      // An id outside 0-3 leaves stream null, so this fallback is skipped and null is returned.
      if(stream == KStream.theEmptyStream) 
          if( exp == Symbols4.m30656 ) 
             result = KStream.theEmptyStream; 
       else  
          if ( exp is SymbolAtom)  
           result = exp;  
          else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp); 
 
return result;
}

/// <summary>
/// Accepts exactly one argument and binds it to m30708; an empty or longer list gives the empty
/// stream.
/// </summary>
public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals)
{Frame aframe = PairFrame.nil;
if( exp != Compound.nil && exp.cdr == Compound.nil )
{aframe =  
  aframe.addBinding
   (new Variable
       (Symbols4.m30708,
        (Flowable)(exp.car)));
return aframe;
}
 else return KStream.theEmptyStream;
}

public Flowable FinishNegation(Environment env,Globals globals)
{
  // Forcing all solutions of this first assignment runs it to completion before m30724 is set to
  // FALSE.
  env.setVariable 
       (Symbols4.z130725, 
        env.lookupVariable(Symbols4.m30708)
       ).forceAllSolutions();
return env.setVariable 
       (Symbols4.m30724, 
        (Flowable)Globals.FALSE
       );
}

/// <summary>
/// Accepts exactly two arguments: for (a b) the frame holds m30708=a and z130707=b.
/// </summary>
public Flowable MatchTwoArguments(Compound exp,Environment env,Globals globals)
{
Frame cframe = PairFrame.nil;
if( exp.Length() == 2 )
{cframe =  
  cframe.addBinding
   (new Variable
       (Symbols4.m30708,
        (Flowable)(exp.car)));
exp = exp.cdr;
cframe =  
  cframe.addBinding
   (new Variable
       (Symbols4.z130707,
        (Flowable)(exp.car)));
exp = exp.cdr;
return cframe;
}
 else return KStream.theEmptyStream;
}

/// <summary>
/// Uses the same order as FinishNegation: the forced assignment runs first, and the second
/// assignment's result is returned.
/// </summary>
public Flowable ProcessTwoArguments(Environment env,Globals globals)
{
  env.setVariable 
       (Symbols4.m30704, 
        env.lookupVariable(Symbols4.z130707)
       ).forceAllSolutions();
return env.setVariable 
       (Symbols4.m30650, 
        env.lookupVariable(Symbols4.m30708)
       );
}

public Flowable BindArgument(Sexp exp,Frame cframe,Environment env,Globals globals)
{
cframe =  
  cframe.addBinding
   (new Variable
       (Symbols4.z130717,
        (Flowable)(exp)));
return cframe;
}
public Flowable MarkSucceeded(Environment env,Globals globals)
{
return env.setVariable 
       (Symbols4.m30686, 
        (Flowable)Globals.TRUE
       );
}
/// <summary>
/// Calls m30714 with no arguments and conses its result onto a list holding m30650. z130713 is
/// applied to that list, and its result is passed as the sole argument to m30712.
/// </summary>
public Flowable BuildNegatedQuery(Environment env,Globals globals)
{
return env.lookupVariable(Symbols4.m30712).apply(env.lookupVariable(Symbols4.z130713).apply(env.lookupVariable(Symbols4.m30714).apply((Compound)Compound.nil,null,globals).crossCons(env.lookupVariable(Symbols4.m30650).crossCons((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil),null,globals);
}

/// <summary>
/// After binding the single argument, the match holds only if the predicate in ApplyGoalQuery
/// accepts it.
/// </summary>
public Flowable MatchSingleGoal(Compound exp,Environment env,Globals globals)
{Frame aframe = PairFrame.nil;
if( exp != Compound.nil && exp.cdr == Compound.nil )
  return 
         ContinueSingleGoal
                 ( BindArgument(exp.car, aframe,env,globals),env,globals
                 ); 
else
 return KStream.theEmptyStream;
}

/// <summary>
/// An empty result fails, and a single value other than FALSE returns matchresult unchanged. A
/// longer stream goes through call label 3, yielding matchresult once per non-FALSE solution.
/// </summary>
public Flowable ContinueSingleGoal(Flowable matchresult,Environment env,Globals globals)
{if(matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
Flowable stream = ApplyGoalQuery(env.adjoin((Frame)(matchresult)),globals);
if(stream == KStream.theEmptyStream) stream = KStream.theEmptyStream;
else if(stream.isSingletonStream()) if ((stream != Globals.FALSE)) stream = matchresult;else stream = KStream.theEmptyStream;
else stream = stream.flatmap(new GenericInternalFunction(this,3,new Object[]{matchresult}));
return stream;}

/// <summary>
/// Applies z130651 to the list (z130717, m30650).
/// </summary>
public Flowable ApplyGoalQuery(Environment env,Globals globals)
{return env.lookupVariable(Symbols4.z130651).apply(env.lookupVariable(Symbols4.z130717).crossCons(env.lookupVariable(Symbols4.m30650).crossCons((Flowable)Compound.nil)),null,globals);}

/// <summary>
/// Binds the first argument to m30650 and checks it with BuildRestQuery. Label 1 then adds the
/// remaining arguments to each surviving frame.
/// </summary>
public Flowable SolveConjunction(Compound exp,Environment env,Globals globals)
{Frame aframe = PairFrame.nil;
if( exp != Compound.nil )
{
Flowable result = ContinueConjunction(BindHead(exp.car,aframe,env,globals),env,globals);
// The state order must match what call label 1 reads: rest of arguments, env, globals.
return result.flatmap(new GenericInternalFunction(this,1,new Object[]{exp.cdr,env,globals}) );
}
 else return KStream.theEmptyStream;
}

public Flowable CreateSegmentFrame(Compound exp,Frame cframe,Environment env,Globals globals)
{return
 BindSegment(exp,exp,cframe,env,globals);
}

/// <summary>
/// For arguments (x y z), z130631 holds a segment over (y z) ending at nil.
/// </summary>
public Flowable BindSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals)
{cframe =  
  cframe.addBinding
   (new Variable
       (Symbols4.z130631,
        (Flowable)(new SegmentAtom(exp,(Compound)Compound.nil))));
return cframe;
}

/// <summary>
/// Filters the BuildRestQuery result the way ContinueSingleGoal does, but continues through call
/// label 0.
/// </summary>
public Flowable ContinueConjunction(Flowable matchresult,Environment env,Globals globals)
{if(matchresult == KStream.theEmptyStream) return KStream.theEmptyStream;
Flowable stream = BuildRestQuery(env.adjoin((Frame)(matchresult)),globals);
if(stream == KStream.theEmptyStream) stream = KStream.theEmptyStream;
else if(stream.isSingletonStream()) if ((stream != Globals.FALSE)) stream = matchresult;else stream = KStream.theEmptyStream;
else stream = stream.flatmap(new GenericInternalFunction(this,0,new Object[]{matchresult}));
return stream;}

public Flowable BuildRestQuery(Environment env,Globals globals)
{return env.lookupVariable(Symbols4.z130651).apply(env.lookupVariable(Symbols4.m30650).crossCons(env.lookupVariable(Symbols4.z130687).crossCons((Flowable)Compound.nil)),null,globals);}

public Flowable BindHead(Sexp exp,Frame cframe,Environment env,Globals globals)
{
cframe =  
  cframe.addBinding
   (new Variable
       (Symbols4.m30650,
        (Flowable)(exp)));
return cframe;
}

/// <summary>
/// Each label matches one GenericInternalFunction built above, and state is read in the order it
/// was packed. arg is one element of the flatmapped stream.
/// </summary>
public override Flowable call(int label, Object[] state, Sexp arg)
{
    Flowable result = null;
switch(label)
{ 
// Labels 0 and 3 act alike: a FALSE solution becomes the empty stream, and anything else keeps the
// saved frame.
case 0:
if(arg != Globals.FALSE) 
    result = (Flowable)state[0];
else return KStream.theEmptyStream; 
 break;
case 1:
result = CreateSegmentFrame((Compound)state[0],(Frame)(arg),(Environment)state[1],(Globals)state[2]);
 break;
case 2:
// addjoinresult is written through the type name, so every call overwrites the same value; it is
// read at once.
InternalFunction.addjoinresult = env.adjoin((Frame)(arg.getHead()));
result = MarkSucceeded(InternalFunction.addjoinresult,(Globals)state[0]);
 break;
case 3:
if(arg != Globals.FALSE) 
    result = (Flowable)state[0];
else return KStream.theEmptyStream; 
 break;
case 4:
InternalFunction.addjoinresult = env.adjoin((Frame)(arg.getHead()));
result = BuildNegatedQuery(InternalFunction.addjoinresult,(Globals)state[0]);
 break; }
return result;
}
}
}
