/*
 * Registers a type constructor for expression objects: building one binds VjExpression to the
 * instance in the given environment, and Define binds a functor symbol to a new instance. When the
 * type body runs, execbody first lays down the data fields and getter closures through
 * DefineMembers, which calls DefineBaseMembers first, and only then binds the rule, query and
 * unary-form closures. Each definition returns a Flowable that is forced with forceAllSolutions,
 * so its effect is in place before the next line runs. match accepts exactly one argument and
 * binds it to Expression.
 */
using System;
namespace Zenletia.PHPCA.Closures6
{
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams.tabling;

[Serializable]
public class AssignPrimitive : TypeConstructor
{
public AssignPrimitive(Environment e,Globals g): base(WellKnownSymbols.DollarRef) {
   this.env = e;
   this.globals = g;
   this.type = WellKnownSymbols.VjExpression;
   // The instance registers itself under VjExpression, the same symbol stored as its type.
   e.defineVariable(WellKnownSymbols.VjExpression,this);
}

public static Flowable Define
(SymbolAtom functor, Environment env, Globals globals) {
	return env.defineVariable(functor, new AssignPrimitive(env,globals));
}
public
 override void
execbody(Environment env,Globals globals){
   {(DefineMembers(env,globals)).forceAllSolutions();}
   env.defineVariable(WellKnownSymbols.SetHandle,new  RuleClosure6(0,env,globals) );
   env.defineVariable(WellKnownSymbols.AppendNames,new  RuleClosure6(1,env,globals) );
   env.defineVariable(WellKnownSymbols.Clone,new  RuleClosure6(2,env,globals) );
   env.defineVariable(WellKnownSymbols.SetContextClassification,new  RuleClosure6(3,env,globals) );
   env.defineVariable(WellKnownSymbols.GetCompleteName,new  QueryClosure(0,env,globals) );
   env.defineVariable(WellKnownSymbols.CalcHandle,new  QueryClosure(1,env,globals) );
   env.defineVariable(WellKnownSymbols.CalcType,new  QueryClosure(2,env,globals) );
   env.defineVariable(WellKnownSymbols.Trans,new  QueryClosure(3,env,globals) );
   env.defineVariable(WellKnownSymbols.ToType,new  UnaryFormClosure(0,env,globals) );
}

public Flowable
/* define */  DefineMembers
(Environment env, Globals globals) {
   (DefineBaseMembers(env,globals)).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.Handle,Compound.nil)).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.CompleteName,Compound.nil)).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.Parent,Compound.nil)).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.Path,Compound.nil)).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.IsFromUser,Compound.nil)).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.ContextClassification,env.lookupVariable(WellKnownSymbols.ExpressionName))).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.ParametersList,env.lookupVariable(WellKnownSymbols.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.GetHandle,new GetterClosure(1,env,globals) )).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.GetCompleteName,new GetterClosure(2,env,globals) )).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.GetParent,new GetterClosure(4,env,globals) )).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.IsFromUserCheck,new DefineClosure2(0,env,globals) )).forceAllSolutions();
   ((Sexp)env.defineVariable(WellKnownSymbols.SetContextClassification,new DefineClosure2(2,env,globals) )).forceAllSolutions();
   // The last definition is returned unforced, and execbody forces it.
   return env.defineVariable(WellKnownSymbols.SetParametersList,new DefineClosure2(3,env,globals) );
}
public Flowable
/* define */  DefineBaseMembers
(Environment env, Globals globals) {
	((Sexp)env.defineVariable(WellKnownSymbols.TypeKeyword,Compound.nil)).forceAllSolutions();
   return env.defineVariable(WellKnownSymbols.GetExpType,new GetterClosure(0,env,globals) );
}


public override Flowable
 match(Compound exp,Environment env,Globals globals){
    Frame bindings = PairFrame.nil;
    // Example: (x) binds Expression to x, while nil or (x y) fall through to the empty stream,
    // meaning no match.
    if (exp != Compound.nil && exp.cdr == Compound.nil) {
      bindings = bindings.addBinding(new Binding(WellKnownSymbols.Expression, /*from-object*/exp.car));
      return bindings;
    }
    return KStream.theEmptyStream;
}
}
}
