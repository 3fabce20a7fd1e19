/*
 * Implements four compiled pattern-matching clauses as one closure class, and the clause an
 * instance runs is picked by the id passed to its constructor. apply tests the argument list with
 * that clause's matcher. A match yields a frame, either empty or binding Handle to the single
 * argument, and that frame is adjoined to the captured environment before the clause body runs.
 * Bodies call the bound Handle as a procedure with one-element argument lists. Branching bodies
 * pass the resulting stream to ifinternalfunction along with numeric labels that ifmethod
 * dispatches on.
 */
using primitives = Zenletia.Kablok.Runtime.matcher.MUtils;
using sexpressions=Zenletia.Kablok.Runtime.parser.sexpressions;
using kms=Zenletia.Kablok.Runtime.evaluator;
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;

namespace Zenletia.PHPCA.Closures7{
[System.SerializableAttribute()]
public class MapFormClosure:sexpressions.atoms.ClosureAtom{
/// <summary>
/// Continuation dispatcher for the labels handed to ifinternalfunction; a label other than the four
/// handled here leaves result null.
/// </summary>
public override Flowable ifmethod(int label, kms.environments.Environment env, kms.Globals globals){Flowable result = null;switch(label){
	case 1563:{
				result =  ((kms.Apliable)(env.lookupVariable(PredefinedSymbols.Handle))).apply(env.lookupVariable(PredefinedSymbols.StCompleteName).crossCons(sexpressions.compounds.Compound.nil),null,globals);;
				break;
			}
	case 1564:{
		// Asks Handle for its StIsClass value, then continues through labels 1562 and 1561, which
		// differ only in the prefix they prepend.
		result =  ((kms.Apliable)(env.lookupVariable(PredefinedSymbols.StIsClass))).apply(env.lookupVariable(PredefinedSymbols.Handle).crossCons(sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(1562,1561,this,env,globals));
				break;
			}
	case 1561:{
		// Builds the two-element list (DummyClassPrefix, Handle's StCompleteName value) and passes
		// it to StringAppend.
		result =  ((kms.Apliable)(env.lookupVariable(PredefinedSymbols.StringAppend))).apply(((sexpressions.Sexp)(WellKnownAtoms.DummyClassPrefix)).crossCons(((kms.Apliable)(env.lookupVariable(PredefinedSymbols.Handle))).apply(env.lookupVariable(PredefinedSymbols.StCompleteName).crossCons(sexpressions.compounds.Compound.nil),null,globals).crossCons(sexpressions.compounds.Compound.nil)),null,globals);;
				break;
			}
	case 1562:{
		// Same as label 1561 but with DummyPackagePrefix as the first string.
		result =  ((kms.Apliable)(env.lookupVariable(PredefinedSymbols.StringAppend))).apply(((sexpressions.Sexp)(WellKnownAtoms.DummyPackagePrefix)).crossCons(((kms.Apliable)(env.lookupVariable(PredefinedSymbols.Handle))).apply(env.lookupVariable(PredefinedSymbols.StCompleteName).crossCons(sexpressions.compounds.Compound.nil),null,globals).crossCons(sexpressions.compounds.Compound.nil)),null,globals);;
				break;
			}}return result;}
 /// <summary>
 /// Matches only a one-element list whose element equals ZeroInteger, and binds nothing; for
 /// example, (0) gives an empty frame, while (0 0) or () gives the empty stream.
 /// </summary>
 public Flowable MatchKeywordOnly (sexpressions.compounds.Compound exp, kms.environments.Environment env, kms.Globals globals){kms.environments.Frame result = kms.environments.PairFrame.nil;if(exp!=sexpressions.compounds.Compound.nil && exp.cdr==sexpressions.compounds.Compound.nil && exp.car.equalp(((sexpressions.Sexp)(WellKnownAtoms.ZeroInteger)))){return result;}return KStream.theEmptyStream; }
public Flowable BodyForKeyword (kms.environments.Environment env, kms.Globals globals){return WellKnownAtoms.EmptyString;}
 /// <summary>
 /// Accepts exactly one argument and binds it to Handle; for example, (x) gives a frame with
 /// Handle=x, while (x y) fails because cdr is not nil.
 /// </summary>
 public Flowable MatchSingleBinding (sexpressions.compounds.Compound exp, kms.environments.Environment env, kms.Globals globals){kms.environments.Frame result = kms.environments.PairFrame.nil;if(exp!=sexpressions.compounds.Compound.nil && exp.cdr==sexpressions.compounds.Compound.nil){ result = result.addBinding(new kms.environments.Binding(PredefinedSymbols.Handle,((Flowable)(exp.car))));return result;}return KStream.theEmptyStream; }
/// <summary>
/// Calls Handle with its StIsBuiltinP value, then continues with ifmethod labels 1564 and 1563.
/// </summary>
public Flowable MapOverArgument (kms.environments.Environment env, kms.Globals globals){return ((kms.Apliable)(env.lookupVariable(PredefinedSymbols.Handle))).apply(env.lookupVariable(PredefinedSymbols.StIsBuiltinP).crossCons(sexpressions.compounds.Compound.nil),null,globals).flatmap(new ifinternalfunction(1564,1563,this,env,globals));}
 public Flowable MatchKeywordOnlyList (sexpressions.compounds.Compound exp, kms.environments.Environment env, kms.Globals globals){kms.environments.Frame result = kms.environments.PairFrame.nil;if(exp!=sexpressions.compounds.Compound.nil && exp.cdr==sexpressions.compounds.Compound.nil && exp.car.equalp(((sexpressions.Sexp)(WellKnownAtoms.ZeroInteger)))){return result;}return KStream.theEmptyStream; }
public Flowable NilResult (kms.environments.Environment env, kms.Globals globals){return sexpressions.compounds.Compound.nil;}
 public Flowable MatchSingleBinder (sexpressions.compounds.Compound exp, kms.environments.Environment env, kms.Globals globals){kms.environments.Frame result = kms.environments.PairFrame.nil;if(exp!=sexpressions.compounds.Compound.nil && exp.cdr==sexpressions.compounds.Compound.nil){ result = result.addBinding(new kms.environments.Binding(PredefinedSymbols.Handle,((Flowable)(exp.car))));return result;}return KStream.theEmptyStream; }
/// <summary>
/// Applies the_sexecuting's result to Handle's value as the argument list, wraps that result in a
/// one-element list and passes it to StGetSymbolType.
/// </summary>
public Flowable ExecuteWithArgs (kms.environments.Environment env, kms.Globals globals){return ((kms.Apliable)(env.lookupVariable(PredefinedSymbols.StGetSymbolType))).apply(primitives.the_sexecuting(PredefinedSymbols.LookupVariable,env.lookupVariable(PredefinedSymbols.StarSt)).apply(env.lookupVariable(PredefinedSymbols.Handle).crossAppend(sexpressions.compounds.Compound.nil),null,globals).crossCons(sexpressions.compounds.Compound.nil),null,globals);}
/// <summary>
/// Selects which clause apply runs; only 0 to 3 are handled.
/// </summary>
private int closureid = 0;
public MapFormClosure(int cid, kms.environments.Environment env, kms.Globals globals):base(env){closureid = cid;}
public override Flowable apply(sexpressions.compounds.Compound args, Flowable exp, kms.Globals globals){
Flowable response = null;
Flowable branch = null;
switch(closureid){
case 3:{
		branch = MatchKeywordOnly(args, env, globals);
		// The matched frame is the stream head, and it must be adjoined so the body's lookups can
		// see its bindings.
		if(branch!=KStream.theEmptyStream)response =  BodyForKeyword(env.adjoin((kms.environments.Frame)(object)branch.getHead()),globals); 
break;
}
case 2:{
		branch = MatchSingleBinding(args, env, globals);
		if(branch!=KStream.theEmptyStream)response =  MapOverArgument(env.adjoin((kms.environments.Frame)(object)branch.getHead()),globals); 
break;
}
case 1:{
		branch = MatchKeywordOnlyList(args, env, globals);
		if(branch!=KStream.theEmptyStream)response =  NilResult(env.adjoin((kms.environments.Frame)(object)branch.getHead()),globals); 
break;
}
case 0:{
		branch = MatchSingleBinder(args, env, globals);
		if(branch!=KStream.theEmptyStream)response =  ExecuteWithArgs(env.adjoin((kms.environments.Frame)(object)branch.getHead()),globals); 
break;
}
}if(branch==KStream.theEmptyStream)
{
// On no match the exp argument, not args, decides the result: CallXOperator yields the empty
// stream, any other symbol is returned unchanged, and anything else raises
// OutOfTheLanguageException.
if(exp==PredefinedSymbols.CallXOperator)return KStream.theEmptyStream;else if( exp is sexpressions.atoms.SymbolAtom)return exp;else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
}return response;
}}}
