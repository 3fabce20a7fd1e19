/*
 * Implements a closure whose behaviour is chosen by an integer id given at construction. apply
 * matches the argument list against a pattern for that id and runs the matching body in the
 * environment extended with the bindings the match produced. Id 2 tests one value against several
 * keyword results and an array-functor head, chaining the tests through flatmap continuations that
 * call back into call with labels 0 to 5 and then into ifmethod. Id 1 defines Res as TRUE, hands a
 * new id-2 closure and its argument to the function bound to MapSegment, and returns Res, which
 * the id-2 checks may have set to FALSE. Ids 0 and 3 forward to CategoryConflict or return nil.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.ari;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.hokkaido;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.trace;
using Zenletia.Kablok.Runtime.evaluator.rewriters;
using Zenletia.Kablok.Runtime.evaluator;
using trace=Zenletia.Kablok.Runtime.evaluator.trace;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
namespace PHPTyper {
/// <summary>
/// Serializable closure whose captured environment is passed to the base constructor and read as
/// env in apply.
/// </summary>
[System.SerializableAttribute()]
public class ConditionalClosure : ClosureAtom {
/// <summary>
/// Branch bodies for the ifinternalfunction steps in ApplyConditionCheck: 775 and 776 yield the
/// TRUE and FALSE constants, 777 yields TRUE, and 778 assigns FALSE to Res and returns what
/// setVariable gives back.
/// </summary>
public override Flowable ifmethod(int label,Environment env ,Globals globals){ Flowable ret = null; switch(label) {
case 777: { ret= Globals.TRUE; break; }
case 778: { ret= env.setVariable(TyperSymbols.Res ,Globals.FALSE); break; }
case 775: { ret= Globals.TRUE; break; }
case 776: { ret= Globals.FALSE; break; }
 } return ret;}
/// <summary>
/// Succeeds only for a two-element list whose second element is an empty SegmentAtom; for example
/// (T, empty segment) binds TypePrio to T. Any other shape yields the empty stream, which apply
/// treats as no match.
/// </summary>
public Flowable BindOneArgument(Compound exp,Environment env ,Globals globals){Frame cFrame = PairFrame.nil;if(exp.Length() == 2 ){ cFrame = cFrame.addBinding(new Binding(TyperSymbols.TypePrio, ((Flowable)exp.car))); exp = exp.cdr;if(exp.car  is SegmentAtom && (((SegmentAtom)exp.car)).isEmpty())
  { exp = exp.cdr;return cFrame;} else return KStream.theEmptyStream;}else return  KStream.theEmptyStream;}
public Flowable EmptyArguments(Environment env ,Globals globals){return Compound.nil;}
/// <summary>
/// Matches exactly one argument and binds it to SAtom; nil or a longer list gives the empty stream.
/// </summary>
public Flowable BindSingleArg(Compound exp,Environment env ,Globals globals){Frame cFrame = PairFrame.nil;if(exp != Compound.nil && (exp.cdr == Compound.nil))
      { cFrame = cFrame.addBinding(new Binding(TyperSymbols.SAtom, ((Flowable)((Compound)exp).car)));return cFrame; } else return   KStream.theEmptyStream;}
/// <summary>
/// Res must exist before the mapping runs so that rejected items can overwrite it.
/// </summary>
public Flowable DefineTrueFlag(Environment env ,Globals globals){((Sexp)env.defineVariable(TyperSymbols.Res,Globals.TRUE)).forceAllSolutions();

// forceAllSolutions drives every mapped call now, so all id-2 checks have finished before Res is
// read on the next line.
env.lookupVariable( TyperSymbols.MapSegment).apply(new ConditionalClosure(2,env,globals).crossCons(env.lookupVariable( TyperSymbols.SAtom).crossCons((Flowable)Compound.nil)),null,globals).forceAllSolutions();
return env.lookupVariable(TyperSymbols.Res);}
/// <summary>
/// Same single-argument pattern, but binds XAtom, the value ApplyConditionCheck tests.
/// </summary>
public Flowable BindSingleTest(Compound exp,Environment env ,Globals globals){Frame cFrame = PairFrame.nil;if(exp != Compound.nil && (exp.cdr == Compound.nil))
      { cFrame = cFrame.addBinding(new Binding(TyperSymbols.XAtom, ((Flowable)((Compound)exp).car)));return cFrame; } else return   KStream.theEmptyStream;}
/// <summary>
/// Tests X against StringKeyword first. Each FALSE result falls through labels 5, 4, 3, 2, 1 and 0
/// to the next test: VariantKeyword, EmptyKeyword, NothingKeyword, ObjectKeyword, the array
/// functor, then the final reduction. The first non-FALSE result is passed on, so X equal to the
/// Empty keyword stops at the third test.
/// </summary>
public Flowable ApplyConditionCheck(Environment env ,Globals globals){return env.lookupVariable(TyperSymbols.IsEqual).apply(
   env.lookupVariable(TyperSymbols.XAtom).crossCons(
    env.lookupVariable(TyperSymbols.StringKeyword).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this,5,new object[2]{env, globals })).flatmap(new ifinternalfunction(776,775,this, env,  globals)).flatmap(new ifinternalfunction(778,777,this, env,  globals));}
/// <summary>
/// Shared shape of the ReduceFalseBranch steps: a symbolic result throws, since the chain needs a
/// constant, and any non-FALSE constant is returned unchanged, ending the chain.
/// </summary>
public Flowable ReduceFalseBranchFour(Sexp arg,Environment env ,Globals  globals){if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(
env.lookupVariable(TyperSymbols.XAtom).crossCons(
 env.lookupVariable(TyperSymbols.VariantKeyword).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this,4,new object[2]{env, globals })); else return
arg;
}
public Flowable ReduceFalseBranchThree(Sexp arg,Environment env ,Globals  globals){if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(
env.lookupVariable(TyperSymbols.XAtom).crossCons(
 env.lookupVariable(TyperSymbols.EmptyKeyword).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this,3,new object[2]{env, globals })); else return
arg;
}
public Flowable ReduceFalseBranchTwo(Sexp arg,Environment env ,Globals  globals){if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(
env.lookupVariable(TyperSymbols.XAtom).crossCons(
 env.lookupVariable(TyperSymbols.NothingKeyword).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this,2,new object[2]{env, globals })); else return
arg;
}
public Flowable ReduceFalseBranchOne(Sexp arg,Environment env ,Globals  globals){if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE) return env.lookupVariable(TyperSymbols.IsEqual).apply(
env.lookupVariable(TyperSymbols.XAtom).crossCons(
 env.lookupVariable(TyperSymbols.ObjectKeyword).apply((Compound)Compound.nil,null,globals).crossCons((Flowable)Compound.nil)),null,globals).flatmap(new GenericInternalFunction(this,1,new object[2]{env, globals })); else return
arg;
}
/// <summary>
/// Reached after the ObjectKeyword test, so the array-functor check runs next, followed by label 0.
/// </summary>
public Flowable ReduceFalseBranchZero(Sexp arg,Environment env ,Globals  globals){if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
if(arg == Globals.FALSE) return CheckFunctorMatch(env,globals).flatmap(new GenericInternalFunction(this,0,new object[2]{env, globals })); else return
arg;
}
/// <summary>
/// Only whether X's head matches an ArrayKeyword functor decides the TRUE or FALSE result; the
/// bindings made by the match are not returned.
/// </summary>
public Flowable CheckFunctorMatch(Environment env ,Globals globals){Frame emptycFrame = PairFrame.nil;Sexp headExp = env.lookupVariable(TyperSymbols.XAtom).getHead();
Flowable matchResult; if((matchResult = this.MatchFunctorExpression(headExp, emptycFrame  , env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else { emptycFrame = PairFrame.nil; return Globals.FALSE;}}
/// <summary>
/// wfeFunctorCheckExpression returns null when the head does not match; otherwise the rest of the
/// compound is bound as a segment.
/// </summary>
public Flowable MatchFunctorExpression(Sexp exp,Frame cframe ,Environment  env,Globals globals){return (exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ArrayKeyword)) != null ? BindCdrSegment(((Compound)exp).cdr,cframe,env , globals) : KStream.theEmptyStream ;}
public Flowable BindCdrSegment(Compound exp,Frame cframe ,Environment  env,Globals globals){return AddSegmentBinding(exp,exp,cframe,env,globals);}
/// <summary>
/// Binds SAtom to a SegmentAtom spanning exp up to nil, that is all remaining elements; iseg is not
/// read.
/// </summary>
public Flowable AddSegmentBinding(Compound exp,Compound iseg,Frame cframe ,Environment  env,Globals globals){return 
 cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom,((Flowable)new SegmentAtom(exp,(Compound)Compound.nil)))) ;}
/// <summary>
/// End of the chain: yields FALSE only when every earlier test was FALSE, and otherwise returns the
/// constant unchanged.
/// </summary>
public Flowable ReduceToFalse(Sexp arg,Environment env ,Globals  globals){if(arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
return arg == Globals.FALSE ? (Flowable)Globals.FALSE : arg;}
public Flowable BindSingleItem(Compound exp,Environment env ,Globals  globals){Frame cFrame = PairFrame.nil;if(exp != Compound.nil && (exp.cdr == Compound.nil))
      { cFrame = cFrame.addBinding(new Binding(TyperSymbols.SAtom, ((Flowable)((Compound)exp).car)));return cFrame; } else return   KStream.theEmptyStream;}
/// <summary>
/// Calls CategoryConflict with S and nil as its two arguments.
/// </summary>
public Flowable InvokeWithNilArgs(Environment env ,Globals globals){return env.lookupVariable(TyperSymbols.CategoryConflict).apply(env.lookupVariable(TyperSymbols.SAtom).crossCons(((Sexp)Compound.nil).crossCons((Flowable)Compound.nil)),null,globals);}
  /// <summary>
  /// Continuation entry for GenericInternalFunction. state holds env at index 0 and globals at
  /// index 1, as packed in the flatmap calls, and label n runs the step that follows the test
  /// created with label n.
  /// </summary>
  public override Flowable call(int label,object[] state,Sexp arg){ Flowable ret = null; switch(label) {
case 0: { ret= ReduceToFalse(arg, (Environment)state[0] , (Globals)state[1]); break; }
case 1: { ret= ReduceFalseBranchZero(arg, (Environment)state[0] , (Globals)state[1]); break; }
case 2: { ret= ReduceFalseBranchOne(arg, (Environment)state[0] , (Globals)state[1]); break; }
case 3: { ret= ReduceFalseBranchTwo(arg, (Environment)state[0] , (Globals)state[1]); break; }
case 4: { ret= ReduceFalseBranchThree(arg, (Environment)state[0] , (Globals)state[1]); break; }
case 5: { ret= ReduceFalseBranchFour(arg, (Environment)state[0] , (Globals)state[1]); break; }
 } return ret;}
/// <summary>
/// Selects which pattern and body apply uses; it is set only by the constructor.
/// </summary>
private int closureid = 0;
public ConditionalClosure( int cid, Environment env,Globals globals ) : base(env){ closureid = cid;}
/// <summary>
/// Each case binds first, and its body runs only with that frame adjoined. An id outside 0 to 3
/// leaves precond null, so _ret stays null.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals){	Flowable _ret = null;
Flowable precond = null;
switch(closureid) {case  2 : {
precond = BindSingleTest(args, env, globals);if(precond != KStream.theEmptyStream) _ret = ApplyConditionCheck(env.adjoin((Frame)((Sexp)precond).getHead()) , globals);
break;}
case  3 : {
precond = BindOneArgument(args, env, globals);if(precond != KStream.theEmptyStream) _ret = EmptyArguments(env.adjoin((Frame)((Sexp)precond).getHead()) , globals);
break;}
case  1 : {
precond = BindSingleArg(args, env, globals);if(precond != KStream.theEmptyStream) _ret = DefineTrueFlag(env.adjoin((Frame)((Sexp)precond).getHead()) , globals);
break;}
case  0 : {
precond = BindSingleItem(args, env, globals);if(precond != KStream.theEmptyStream) _ret = InvokeWithNilArgs(env.adjoin((Frame)((Sexp)precond).getHead()) , globals);
break;}
}
// On no match, CallXOperator as exp gives the empty stream, any other symbol is returned itself,
// and anything else throws OutOfTheLanguageException.
if(precond == KStream.theEmptyStream)
 { if(exp == TyperSymbols.CallXOperator) _ret = KStream.theEmptyStream; else if(exp is SymbolAtom) _ret = exp; else
 throw new OutOfTheLanguageException (exp); }
return _ret ;}

			
}
}
