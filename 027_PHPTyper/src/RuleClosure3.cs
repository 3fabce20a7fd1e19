/*
 * Implements four rule closures, chosen by the id given to the constructor, that match an argument
 * list against a pattern and then rewrite a declaration held in environment variables. apply runs
 * the matcher for closureid, then either runs the rule body on the first matching frame or, when
 * exp is CallXOperator, passes every frame through call, whose even labels adjoin the frame to the
 * closure's env and run the body. Ids 0, 1 and 2 take ((EPair v t) decls), split the head of
 * FileDecls into a functor, an optional name and an expression list, pass that list through a
 * typer function and rebuild the declaration with FileFunctor. Id 3 returns its third argument.
 * The bodies share state only through variables such as Skeleton, InternalExps, FileFunctor and
 * Filename, which each body defines before its dispatch step sets them, and ifmethod holds the
 * labelled branch bodies that ifinternalfunction chooses between.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
namespace PHPTyper{




	/// <summary>
	/// A closure whose single added field, closureid, picks one of four rules in apply; env comes
	/// from the base class and is the environment passed to the constructor.
	/// </summary>
	[System.Serializable]

	public class RuleClosure3:ClosureAtom{
		/// <summary>
		/// Bodies of the two-way branches built with ifinternalfunction(a, b, this, env, globals):
		/// each such call names two of these labels as the outcomes of one test, and each case
		/// reads and writes the variables of the env it was built with.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals){
		Flowable flowable = null;
		switch(label){
			// Label 869 is the rebuild side of the IsNull test in RunQueryProgram; it tests
			// Skeleton to choose between 868, the named shape, and 867, the bare shape.
			case 869:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.Skeleton)).flatmap
(new ifinternalfunction(868, 867, this, env, globals));} break;
			// Label 870 returns FileDecls untouched; it is the other side of the IsNull test on
			// InternalExps.
			case 870:{flowable=
((Environment)(env)).lookupVariable(TyperSymbols.FileDecls);} break;
			// Label 867 applies FileFunctor to the elements of InternalExps, rebuilding the (F e1
			// e2 ...) shape that MatchBodyExpression takes apart.
			case 867:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.FileFunctor)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossAppend
(Compound.nil), null, globals);} break;
			// Label 868 rebuilds the three-part shape (F Name (ClassMarker e1 e2 ...)): Filename
			// and a ClassMarker call over the elements of InternalExps become the two arguments of
			// FileFunctor. For example FileFunctor=f, Filename=n and InternalExps=(a b) give f
			// applied to (n, ClassMarker applied to a and b).
			case 868:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.FileFunctor)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.Filename).crossCons
((((Environment)(env)).lookupVariable(TyperSymbols.ClassMarker)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossAppend
(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);} break;
			// Label 865 is the property branch: RunGoalSequence runs the Let, Set and Get tests on
			// MemberCompleteName, each of which may wrap InternalExps.
			case 865:{flowable=
RunGoalSequence(env, globals);} break;
			// Label 866 is the other branch: InternalExps becomes ChangeSubDeclType applied to
			// (EPair(VAtom, TAtom), InternalExps), where the old list is passed as one argument
			// rather than spread.
			case 866:{flowable=
((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.ChangeSubDeclType).apply
(((Environment)(env)).lookupVariable(TyperSymbols.EPair).apply
(((Environment)(env)).lookupVariable(TyperSymbols.VAtom).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil)), null, globals));} break;
			// Labels 863 and 864 only turn the Eval result of IsTyperProp into Globals.TRUE or
			// Globals.FALSE, so the next flatmap tests a plain boolean.
			case 863:{flowable=
Globals.TRUE;} break;
			case 864:{flowable=
Globals.FALSE;} break;
			// Labels 861, 859 and 857 are the no-change sides of the Get, Set and Let tests;
			// returning TRUE leaves InternalExps as it was.
			case 861:{flowable=
Globals.TRUE;} break;
			// Label 862, the Get rewrite: InternalExps becomes ChangePropType over (PropGetMarker,
			// EPair(VAtom, TAtom), InternalExps). It differs from 860 and 858 only in the marker,
			// and because the Get test runs last its call wraps any Set or Let rewrite already
			// made.
			case 862:{flowable=
((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.ChangePropType).apply
(((Sexp)(CachedConstants.PropGetMarker)).crossCons(((Environment)(env)).lookupVariable
(TyperSymbols.EPair).apply(((Environment)(env)).lookupVariable(TyperSymbols.VAtom).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil))), null, globals));} break;
			case 859:{flowable=
Globals.TRUE;} break;
			// Label 860, the Set rewrite with PropSetMarker first; it runs after the Let step, so
			// InternalExps here may already be a ChangePropType result.
			case 860:{flowable=
((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.ChangePropType).apply
(((Sexp)(CachedConstants.PropSetMarker)).crossCons(((Environment)(env)).lookupVariable
(TyperSymbols.EPair).apply(((Environment)(env)).lookupVariable(TyperSymbols.VAtom).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil))), null, globals));} break;
			case 857:{flowable=
Globals.TRUE;} break;
			// Label 858, the Let rewrite, the first of the three property steps in
			// RunGoalSequence, so it wraps the list left by the dispatch.
			case 858:{flowable=
((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.ChangePropType).apply
(((Sexp)(CachedConstants.PropLetMarker)).crossCons(((Environment)(env)).lookupVariable
(TyperSymbols.EPair).apply(((Environment)(env)).lookupVariable(TyperSymbols.VAtom).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil))), null, globals));} break;
			// Labels 853 to 856 repeat 867 to 870 for RunMainQuery, so a change to the rebuild
			// step has to be made in each copy.
			case 855:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.Skeleton)).flatmap
(new ifinternalfunction(854, 853, this, env, globals));} break;
			case 856:{flowable=
((Environment)(env)).lookupVariable(TyperSymbols.FileDecls);} break;
			case 853:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.FileFunctor)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossAppend
(Compound.nil), null, globals);} break;
			case 854:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.FileFunctor)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.Filename).crossCons
((((Environment)(env)).lookupVariable(TyperSymbols.ClassMarker)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossAppend
(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);} break;
			// Labels 849 to 852 are the same rebuild once more, used by RunSecondQuery.
			case 851:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.Skeleton)).flatmap
(new ifinternalfunction(850, 849, this, env, globals));} break;
			case 852:{flowable=
((Environment)(env)).lookupVariable(TyperSymbols.FileDecls);} break;
			case 849:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.FileFunctor)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossAppend
(Compound.nil), null, globals);} break;
			case 850:{flowable=
(((Environment)(env)).lookupVariable(TyperSymbols.FileFunctor)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.Filename).crossCons
((((Environment)(env)).lookupVariable(TyperSymbols.ClassMarker)).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossAppend
(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);} break;
}
// flowable stays null for a label not listed in the switch.
return flowable;
}public Flowable BindClauseHead(Compound exp, Environment env, Globals globals){
// Rule 3's matcher for (p (EPair s t) d): p goes to PropPart, MatchFunctorExpression binds
// SymbName and TAtom, and call label 7 checks that exactly one item, d, is left and binds it to
// DAtom. A missing or extra item gives the empty stream.
Frame cframe=PairFrame.nil;
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.PropPart, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
// The EPair match yields frames, so the rest of the list is checked per frame through call label
// 7, which carries exp.cdr, env and globals in its state array.
if(exp!=Compound.nil){
return MatchFunctorExpression(exp.car, cframe, env, globals).
flatmap(new GenericInternalFunction(this, 7, new object[]{exp.cdr, env, globals}));
}

else return KStream.theEmptyStream;
}public Flowable BindSingleItem(Compound exp, Frame cframe, Environment env, Globals globals){
// Succeeds only on a one-element list; the frame itself is the match result, as in the other
// matchers here, and the empty stream means no match.
if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.DAtom, exp.car));return cframe;}

else return KStream.theEmptyStream;
}

public Flowable MatchFunctorExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
// wfeFunctorCheckExpression returns null when exp fails the check against EPair; otherwise the cdr
// of the returned compound is the argument list.
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.EPair))))!=null)
return BindPairArgs(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindPairArgs(Compound exp, Frame cframe, Environment env, Globals globals){
// Needs exactly two arguments: (EPair s t) binds SymbName=s and TAtom=t, while (EPair s) or (EPair
// s t u) give the empty stream. Rule 3 binds SymbName where the other rules bind VAtom.
if(exp.Length()==2){cframe=cframe.addBinding(new Binding(TyperSymbols.SymbName, exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));exp=exp.cdr;return cframe;}

else return KStream.theEmptyStream;
}

public Flowable ReadResultVariable(Environment env, Globals globals){
// Rule 3's body: the value bound to DAtom, the third argument, is the whole result.
return((Environment)(env)).lookupVariable(TyperSymbols.DAtom);
}public Flowable BindHeadThenRest(Compound exp, Environment env, Globals globals){
// Rule 2's matcher, the same shape as rules 0 and 1: ((EPair v t) decls) binds VAtom=v, TAtom=t
// and, through call label 5, FileDecls=decls. An empty argument list yields the empty stream.
var cframe=PairFrame.nil;
if(exp!=Compound.nil){
return MatchFunctorForm(exp.car, cframe, env, globals).
flatmap(new GenericInternalFunction(this, 5, new object[]{exp.cdr, env, globals}));
}

else return KStream.theEmptyStream;
}public Flowable BindSingleSymbol(Compound exp, Frame cframe, Environment env, Globals globals){
// FileDecls gets the single remaining argument; an extra argument makes the match fail.
if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FileDecls, exp.car));return cframe;}

else return KStream.theEmptyStream;
}

public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.EPair))))!=null)
return BindFormPairArgs(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindFormPairArgs(Compound exp, Frame cframe, Environment env, Globals globals){
// Same two-argument check as BindPairArgs but binding VAtom, which RunQueryProgram reads to build
// MemberCompleteName.
if(exp.Length()==2){cframe=cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));exp=exp.cdr;return cframe;}

else return KStream.theEmptyStream;
}

/// <summary>
/// Rule 2's body. It defines the shared variables with their start values, Skeleton TRUE and the
/// others nil, then sets MemberCompleteName to StringAppend of CurrentModuleName, ResultPrefix and
/// VAtom. Each step is forced with forceAllSolutions so that its effect on env is in place before
/// the next step reads the variables.
/// </summary>
public Flowable RunQueryProgram(Environment env, Globals globals){
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.Skeleton, Globals.TRUE)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.InternalExps, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.FileFunctor, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.Filename, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.MemberCompleteName, ((Environment)(env)).lookupVariable
(TyperSymbols.StringAppend).apply
(((Environment)(env)).lookupVariable(TyperSymbols.CurrentModuleName).crossCons
(((Sexp)(CachedConstants.ResultPrefix)).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.VAtom).crossCons(Compound.nil))), null, globals))).forceAllSolutions();
// The dispatch fills FileFunctor, Filename and InternalExps from the head of FileDecls, and may
// set Skeleton to FALSE, before the property test below reads InternalExps.
DispatchGoalBranch(env, globals).forceAllSolutions();
((Environment)(env)).lookupVariable(TyperSymbols.Eval).apply
(((Environment)(env)).lookupVariable(TyperSymbols.IsTyperProp).apply
(((Environment)(env)).lookupVariable(TyperSymbols.MemberCompleteName).crossCons(Compound.nil), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.ParentEnv).crossCons(Compound.nil)), null, globals).flatmap
(new ifinternalfunction(864, 863, this, env, globals)).flatmap
(new ifinternalfunction(866, 865, this, env, globals)).forceAllSolutions();
// Last step: IsNull on InternalExps chooses between label 870, which returns FileDecls unchanged,
// and 869, the rebuild. Unlike the define and set steps, this stream is returned unforced, so the
// caller decides how many results to take.
return((Environment)(env)).lookupVariable(TyperSymbols.IsNull).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil), null, globals).flatmap
(new ifinternalfunction(870, 869, this, env, globals));
}public Flowable RunGoalSequence(Environment env, Globals globals){
((Environment)(env)).lookupVariable(TyperSymbols.IsTyperPropLet).apply
(((Environment)(env)).lookupVariable(TyperSymbols.MemberCompleteName).crossCons(Compound.nil), null, globals).flatmap
(new ifinternalfunction(858, 857, this, env, globals)).forceAllSolutions();
((Environment)(env)).lookupVariable(TyperSymbols.IsTyperPropSet).apply
(((Environment)(env)).lookupVariable(TyperSymbols.MemberCompleteName).crossCons(Compound.nil), null, globals).flatmap
(new ifinternalfunction(860, 859, this, env, globals)).forceAllSolutions();
// The Let, Set and Get tests run in that order and each may replace InternalExps, so a name that
// passes several tests ends with nested ChangePropType calls, Get outermost. Let and Set are
// forced above; the Get stream is the method's result.
return((Environment)(env)).lookupVariable(TyperSymbols.IsTyperPropGet).apply
(((Environment)(env)).lookupVariable(TyperSymbols.MemberCompleteName).crossCons(Compound.nil), null, globals).flatmap
(new ifinternalfunction(862, 861, this, env, globals));
}

public Flowable DispatchGoalBranch(Environment env, Globals globals){
// Only the first value of FileDecls is examined; getHead takes the head of the stream that
// lookupVariable returns.
var head=((Environment)(env)).lookupVariable(TyperSymbols.FileDecls).getHead();
Flowable result=null;
var bindings=PairFrame.nil;
// The (F Name (ClassMarker ...)) pattern is tried before the bare (F ...) pattern, because any
// list that passes the first also passes the second. For (f n (ClassMarker a b)) the first wins
// with FAtom=f, Name=n, Exps=(a b); for (f a b c), which has four items, the second gives FAtom=f,
// Exps=(a b c).
if(((result=MatchConditionExpression(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return ApplyTrueBranch(env, globals);}
else if(((result=MatchBodyExpression(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return ApplyFalseBranch(env, globals);}
else {result=PairFrame.nil;
env=env.adjoin(((Frame)(result.getHead())));
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, Compound.nil);}
}

/// <summary>
/// Bare form: Skeleton FALSE records that there is no name or ClassMarker part, which the rebuild
/// reads to choose its shape; Filename keeps its nil start value.
/// </summary>
public Flowable ApplyFalseBranch(Environment env, Globals globals){
((Environment)(env)).setVariable(TyperSymbols.Skeleton, Globals.FALSE).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.FileFunctor, ((Environment)(env)).lookupVariable
(TyperSymbols.FAtom)).forceAllSolutions();
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.Exps));
}

public Flowable MatchBodyExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
// wfeCheckExpression returns null when head is not accepted; otherwise the list is taken apart as
// (F . rest).
if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
return BindBodyHead(((Compound)(exp)), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindBodyHead(Compound exp, Frame cframe, Environment env, Globals globals){
// Any accepted non-empty list matches: the first item goes to FAtom and the rest, possibly empty,
// to Exps.
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
return BuildBodySegment(exp, exp, cframe, env, globals);
}

/// <summary>
/// Exps stands for every remaining item as a SegmentAtom running from exp to the end of the list.
/// </summary>
public Flowable BuildBodySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)=>cframe=cframe.addBinding(new Binding(TyperSymbols.Exps, new SegmentAtom(exp, Compound.nil)));

/// <summary>
/// Named form: FileFunctor and Filename keep F and Name for the rebuild, and Skeleton keeps its
/// TRUE start value.
/// </summary>
public Flowable ApplyTrueBranch(Environment env, Globals globals){
((Environment)(env)).setVariable(TyperSymbols.FileFunctor, ((Environment)(env)).lookupVariable
(TyperSymbols.FAtom)).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.Filename, ((Environment)(env)).lookupVariable
(TyperSymbols.Name)).forceAllSolutions();
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.Exps));
}

public Flowable MatchConditionExpression(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
return BindConditionPair(((Compound)(exp)), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindConditionPair(Compound exp, Frame cframe, Environment env, Globals globals){
// Requires exactly three items (F Name Tail): a list of two or four items fails here and then
// falls through to the bare pattern in DispatchGoalBranch.
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
if(exp!=Compound.nil&&exp.cdr==Compound.nil)
return MatchConditionTail(exp.car, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable MatchConditionTail(Sexp exp, Frame cframe, Environment env, Globals globals){
// The third item must be a form headed by ClassMarker; its arguments, not the marker, become Exps.
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.ClassMarker))))!=null)
return BindConditionTail(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}

public Flowable BindConditionTail(Compound exp, Frame cframe, Environment env, Globals globals)=>BuildConditionSegment(exp, exp, cframe, env, globals);

public Flowable BuildConditionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)=>cframe=cframe.addBinding(new Binding(TyperSymbols.Exps, new SegmentAtom(exp, Compound.nil)));

/// <summary>
/// Rule 1's matcher, the same shape as rule 2's: ((EPair v t) decls), with call label 3 binding
/// FileDecls.
/// </summary>
public Flowable RunSecondGoal(Compound exp, Environment env, Globals globals){
var cframe=PairFrame.nil;
if(exp!=Compound.nil){
return MatchGoalFunctor(exp.car, cframe, env, globals).
flatmap(new GenericInternalFunction(this, 3, new object[]{exp.cdr, env, globals}));
}

else return KStream.theEmptyStream;
}public Flowable BindGoalHead(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FileDecls, exp.car));return cframe;}

else return KStream.theEmptyStream;
}

public Flowable MatchGoalFunctor(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.EPair))))!=null)
return BindGoalPair(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindGoalPair(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp.Length()==2){cframe=cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));exp=exp.cdr;return cframe;}

else return KStream.theEmptyStream;
}

/// <summary>
/// Rule 1's body: the same start values and dispatch as rule 2, without MemberCompleteName or the
/// property tests. ChangeEventDeclType is applied to (EPair(VAtom, TAtom), InternalExps) whatever
/// the dispatch chose, including when it left InternalExps nil, and IsNull then chooses between
/// labels 856 and 855.
/// </summary>
public Flowable RunMainQuery(Environment env, Globals globals){
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.Skeleton, Globals.TRUE)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.InternalExps, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.FileFunctor, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.Filename, Compound.nil)).forceAllSolutions();
// Forced so that FileFunctor, Filename, Skeleton and InternalExps hold the dispatch's values
// before ChangeEventDeclType reads InternalExps.
DispatchMainBranch(env, globals).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.ChangeEventDeclType).apply
(((Environment)(env)).lookupVariable(TyperSymbols.EPair).apply
(((Environment)(env)).lookupVariable(TyperSymbols.VAtom).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
return((Environment)(env)).lookupVariable(TyperSymbols.IsNull).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil), null, globals).flatmap
(new ifinternalfunction(856, 855, this, env, globals));
}public Flowable DispatchMainBranch(Environment env, Globals globals){
// Same choice as DispatchGoalBranch, in the same order: the three-item ClassMarker form, then the
// bare form, then nil.
var head=((Environment)(env)).lookupVariable(TyperSymbols.FileDecls).getHead();
Flowable result=null;
var bindings=PairFrame.nil;
if(((result=MatchMainCondition(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return ApplyMainTrueBranch(env, globals);}
else if(((result=MatchMainBody(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return ApplyMainFalseBranch(env, globals);}
else {result=PairFrame.nil;
env=env.adjoin(((Frame)(result.getHead())));
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, Compound.nil);}
}

/// <summary>
/// Bare form for rule 1; Skeleton FALSE steers the rebuild in labels 855 and 853.
/// </summary>
public Flowable ApplyMainFalseBranch(Environment env, Globals globals){
((Environment)(env)).setVariable(TyperSymbols.Skeleton, Globals.FALSE).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.FileFunctor, ((Environment)(env)).lookupVariable
(TyperSymbols.FAtom)).forceAllSolutions();
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.Exps));
}

public Flowable MatchMainBody(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
return BindMainBodyHead(((Compound)(exp)), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindMainBodyHead(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
return BuildMainBodySegment(exp, exp, cframe, env, globals);
}

public Flowable BuildMainBodySegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)=>cframe=cframe.addBinding(new Binding(TyperSymbols.Exps, new SegmentAtom(exp, Compound.nil)));

public Flowable ApplyMainTrueBranch(Environment env, Globals globals){
((Environment)(env)).setVariable(TyperSymbols.FileFunctor, ((Environment)(env)).lookupVariable
(TyperSymbols.FAtom)).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.Filename, ((Environment)(env)).lookupVariable
(TyperSymbols.Name)).forceAllSolutions();
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.Exps));
}

public Flowable MatchMainCondition(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
return BindMainConditionPair(((Compound)(exp)), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindMainConditionPair(Compound exp, Frame cframe, Environment env, Globals globals){
// Exactly three items again, the third checked for ClassMarker in MatchMainConditionTail.
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
if(exp!=Compound.nil&&exp.cdr==Compound.nil)
return MatchMainConditionTail(exp.car, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable MatchMainConditionTail(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.ClassMarker))))!=null)
return BindMainConditionTail(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}

public Flowable BindMainConditionTail(Compound exp, Frame cframe, Environment env, Globals globals)=>BuildMainConditionSegment(exp, exp, cframe, env, globals);

public Flowable BuildMainConditionSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)=>cframe=cframe.addBinding(new Binding(TyperSymbols.Exps, new SegmentAtom(exp, Compound.nil)));

/// <summary>
/// Rule 0's matcher, the same shape as rules 1 and 2, with call label 1 binding FileDecls.
/// </summary>
public Flowable RunFirstGoal(Compound exp, Environment env, Globals globals){
var cframe=PairFrame.nil;
if(exp!=Compound.nil){
return MatchFirstGoalFunctor(exp.car, cframe, env, globals).
flatmap(new GenericInternalFunction(this, 1, new object[]{exp.cdr, env, globals}));
}

else return KStream.theEmptyStream;
}public Flowable BindFirstGoalHead(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp!=Compound.nil&&exp.cdr==Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FileDecls, exp.car));return cframe;}

else return KStream.theEmptyStream;
}

public Flowable MatchFirstGoalFunctor(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.EPair))))!=null)
return BindFirstGoalPair(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindFirstGoalPair(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp.Length()==2){cframe=cframe.addBinding(new Binding(TyperSymbols.VAtom, exp.car));exp=exp.cdr;cframe=cframe.addBinding(new Binding(TyperSymbols.TAtom, exp.car));exp=exp.cdr;return cframe;}

else return KStream.theEmptyStream;
}

/// <summary>
/// Rule 0's body, laid out like RunMainQuery but using ChangeTypeDeclType, whose EPair takes the
/// value of ResolveJoinTarget in place of VAtom.
/// </summary>
public Flowable RunSecondQuery(Environment env, Globals globals){
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.Skeleton, Globals.TRUE)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.InternalExps, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.FileFunctor, Compound.nil)).forceAllSolutions();
((Sexp)((Environment)(env)).defineVariable(TyperSymbols.Filename, Compound.nil)).forceAllSolutions();
// Forced so that the dispatch's values for InternalExps and the other variables are in place
// before ChangeTypeDeclType wraps InternalExps.
DispatchJoinBranch(env, globals).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.ChangeTypeDeclType).apply
(((Environment)(env)).lookupVariable(TyperSymbols.EPair).apply
(ResolveJoinTarget(env, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil)), null, globals).crossCons
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
return((Environment)(env)).lookupVariable(TyperSymbols.IsNull).apply
(((Environment)(env)).lookupVariable(TyperSymbols.InternalExps).crossCons(Compound.nil), null, globals).flatmap
(new ifinternalfunction(852, 851, this, env, globals));
}public Flowable ResolveJoinTarget(Environment env, Globals globals){
// If the first value of VAtom is a string whose last character equals EllipsisMarker, the result
// is StringSymbol applied to the characters before it; any other value of VAtom is returned as it
// stands. For the characters c1 c2 M, with M equal to EllipsisMarker, RAtom becomes the segment
// (c1 c2).
var head=((Environment)(env)).lookupVariable(TyperSymbols.VAtom).getHead();
Flowable result=null;
var bindings=PairFrame.nil;
if(((result=MatchStringSymbol(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return((Environment)(env)).lookupVariable(TyperSymbols.StringSymbol).apply
(((Environment)(env)).lookupVariable(TyperSymbols.RAtom).crossAppend(Compound.nil), null, globals);}
else {result=PairFrame.nil;
env=env.adjoin(((Frame)(result.getHead())));
return((Environment)(env)).lookupVariable(TyperSymbols.VAtom);}
}

public Flowable MatchStringSymbol(Sexp exp, Frame cframe, Environment env, Globals globals){
// Non-strings fail at once; a string is matched as its list of characters.
if(exp is StringAtom)
return ConvertStringToFrame(((StringAtom)(exp)).toCharList(), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable ConvertStringToFrame(Compound exp, Frame cframe, Environment env, Globals globals)=>CollectSegmentMatches(exp, exp, cframe, env, globals);

/// <summary>
/// Searches the character list for a split where RAtom is the prefix before exp and the rest is
/// exactly the marker. splitter is bound into cframe before the loop and then moved by setEnd, so a
/// frame returned on a match sees the prefix ending at the matching position.
/// </summary>
public Flowable CollectSegmentMatches(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
// bup keeps the frame without RAtom, so the resumed search in call label 0 binds a new splitter
// instead of reusing this one.
var bup=cframe;
Flowable result=null;
var splitter=new SegmentAtom(iseg, exp);
cframe=cframe.addBinding(new Binding(TyperSymbols.RAtom, splitter));
// The loop advances exp first and then sets splitter's end to it, so at each check the prefix
// holds every character before exp, starting empty.
for(;exp!=Compound.nil;exp=((Compound)(exp)).cdr, splitter.setEnd(exp))
if((result=CheckEndOfSegment(exp, cframe, env, globals))!=KStream.theEmptyStream)
return result.interleave(new GenericPromise(this, 0, new object[]{exp, iseg, bup, env, globals}));
// Reached with exp nil, where the end check fails, so a list with no trailing marker yields the
// empty stream.
return CheckEndOfSegment(exp, cframe, env, globals);
}public Flowable CheckEndOfSegment(Compound exp, Frame cframe, Environment env, Globals globals){
// Matches only a one-item list whose item is equalp to EllipsisMarker.
if(exp!=Compound.nil&&exp.cdr==Compound.nil&&((Sexp)(exp.car)).equalp
(((Sexp)(CachedConstants.EllipsisMarker))))return cframe;

else return KStream.theEmptyStream;
}

/// <summary>
/// Tries the same two patterns as the other dispatchers in the same order; here MatchJoinBody is
/// the three-item ClassMarker pattern and MatchJoinCondition the bare one, the reverse of the
/// naming in DispatchGoalBranch.
/// </summary>
public Flowable DispatchJoinBranch(Environment env, Globals globals){
var head=((Environment)(env)).lookupVariable(TyperSymbols.FileDecls).getHead();
Flowable result=null;
var bindings=PairFrame.nil;
if(((result=MatchJoinBody(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return ApplyJoinTrueBranch(env, globals);}
else if(((result=MatchJoinCondition(head, bindings, env, globals))!=KStream.theEmptyStream)){
env=env.adjoin(((Frame)(result.getHead())));
return ApplyJoinFalseBranch(env, globals);}
else {result=PairFrame.nil;
env=env.adjoin(((Frame)(result.getHead())));
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, Compound.nil);}
}

/// <summary>
/// Bare form for rule 0: Skeleton FALSE, FileFunctor from FAtom, InternalExps from Exps.
/// </summary>
public Flowable ApplyJoinFalseBranch(Environment env, Globals globals){
((Environment)(env)).setVariable(TyperSymbols.Skeleton, Globals.FALSE).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.FileFunctor, ((Environment)(env)).lookupVariable
(TyperSymbols.FAtom)).forceAllSolutions();
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.Exps));
}

public Flowable MatchJoinCondition(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
return BindJoinHead(((Compound)(exp)), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindJoinHead(Compound exp, Frame cframe, Environment env, Globals globals){
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
return BuildJoinSegment(exp, exp, cframe, env, globals);
}

public Flowable BuildJoinSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)=>cframe=cframe.addBinding(new Binding(TyperSymbols.Exps, new SegmentAtom(exp, Compound.nil)));

/// <summary>
/// Named form for rule 0, filled from the three-item match in MatchJoinBody.
/// </summary>
public Flowable ApplyJoinTrueBranch(Environment env, Globals globals){
((Environment)(env)).setVariable(TyperSymbols.FileFunctor, ((Environment)(env)).lookupVariable
(TyperSymbols.FAtom)).forceAllSolutions();
((Environment)(env)).setVariable(TyperSymbols.Filename, ((Environment)(env)).lookupVariable
(TyperSymbols.Name)).forceAllSolutions();
return((Environment)(env)).setVariable(TyperSymbols.InternalExps, ((Environment)(env)).lookupVariable
(TyperSymbols.Exps));
}

public Flowable MatchJoinBody(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeCheckExpression(exp))!=null)
return BindJoinBodyPair(((Compound)(exp)), cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable BindJoinBodyPair(Compound exp, Frame cframe, Environment env, Globals globals){
// Exactly three items (F Name Tail); anything else falls through to MatchJoinCondition.
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.FAtom, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
if(exp!=Compound.nil){
cframe=cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));exp=exp.cdr;}

else return KStream.theEmptyStream;
if(exp!=Compound.nil&&exp.cdr==Compound.nil)
return MatchJoinTail(exp.car, cframe, env, globals);

else return KStream.theEmptyStream;
}public Flowable MatchJoinTail(Sexp exp, Frame cframe, Environment env, Globals globals){
if((exp=WfeHelper.wfeFunctorCheckExpression(exp, ((Sexp)(TyperSymbols.ClassMarker))))!=null)
return BuildJoinTailSegment(((Compound)(exp)).cdr, cframe, env, globals);

else return KStream.theEmptyStream;
}

public Flowable BuildJoinTailSegment(Compound exp, Frame cframe, Environment env, Globals globals)=>BuildJoinTailSegmentAlt(exp, exp, cframe, env, globals);

public Flowable BuildJoinTailSegmentAlt(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)=>cframe=cframe.addBinding(new Binding(TyperSymbols.Exps, new SegmentAtom(exp, Compound.nil)));

/// <summary>
/// Continuations used by the flatmap, interleave and promise calls above. Labels 1, 3, 5 and 7
/// receive one frame of a partial match as arg and finish matching the rest of the arguments;
/// labels 2, 4, 6 and 8 adjoin arg's head frame to the closure's env and run a rule body; label 0
/// resumes the segment search.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg){
Flowable flowable = null;
switch(label){
case 0:{flowable=
CollectSegmentMatches(((Compound)(state[0])).cdr, ((Compound)(state[1])), ((Frame)(state[2])), ((Environment)(state[3])), ((Globals)(state[4])));} break;
case 1:{flowable=
BindFirstGoalHead(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));} break;
// InternalFunction.addjoinresult holds the adjoined environment that is passed on to
// RunSecondQuery; state[0] is globals.
case 2:{InternalFunction.addjoinresult=
env.adjoin(((Frame)(arg.getHead())));flowable=
RunSecondQuery(InternalFunction.addjoinresult, ((Globals)(state[0])));} break;
case 3:{flowable=
BindGoalHead(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));} break;
case 4:{InternalFunction.addjoinresult=
env.adjoin(((Frame)(arg.getHead())));flowable=
RunMainQuery(InternalFunction.addjoinresult, ((Globals)(state[0])));} break;
case 5:{flowable=
BindSingleSymbol(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));} break;
case 6:{InternalFunction.addjoinresult=
env.adjoin(((Frame)(arg.getHead())));flowable=
RunQueryProgram(InternalFunction.addjoinresult, ((Globals)(state[0])));} break;
case 7:{flowable=
BindSingleItem(((Compound)(state[0])), ((Frame)(arg)), ((Environment)(state[1])), ((Globals)(state[2])));} break;
case 8:{InternalFunction.addjoinresult=
env.adjoin(((Frame)(arg.getHead())));flowable=
ReadResultVariable(InternalFunction.addjoinresult, ((Globals)(state[0])));} break;
}
return flowable;
}int closureid=0;
/// <summary>
/// cid picks the rule in apply, 0 to 3; env goes to the base class and is the environment that
/// match frames are adjoined to.
/// </summary>
public RuleClosure3(int cid, Environment env, Globals globals):base(env)=>closureid=cid;
/// <summary>
/// Runs rule closureid on args. When exp is anything but CallXOperator, only the first matching
/// frame is used and its body result returned; when exp is CallXOperator, every frame goes through
/// the matching even label of call, giving all results.
/// </summary>
public override Flowable apply(Compound args, Flowable exp, Globals globals){
Flowable result=null;
Flowable tmpresult=null;
switch(closureid){
case 3:{tmpresult=
BindClauseHead(args, env, globals);
// Nested if: the else belongs to the inner test on exp, so it runs only for a non-empty match with
// exp equal to CallXOperator.
if(tmpresult!=KStream.theEmptyStream)
if(exp!=TyperSymbols.CallXOperator)result=
ReadResultVariable(env.adjoin(((Frame)(tmpresult.getHead()))), globals);
else result=tmpresult.flatmap(new GenericInternalFunction
(this, 8, new object[]{globals}));} break;
case 2:{tmpresult=
BindHeadThenRest(args, env, globals);
if(tmpresult!=KStream.theEmptyStream)
if(exp!=TyperSymbols.CallXOperator)result=
RunQueryProgram(env.adjoin(((Frame)(tmpresult.getHead()))), globals);
else result=tmpresult.flatmap(new GenericInternalFunction
(this, 6, new object[]{globals}));} break;
case 1:{tmpresult=
RunSecondGoal(args, env, globals);
if(tmpresult!=KStream.theEmptyStream)
if(exp!=TyperSymbols.CallXOperator)result=
RunMainQuery(env.adjoin(((Frame)(tmpresult.getHead()))), globals);
else result=tmpresult.flatmap(new GenericInternalFunction
(this, 4, new object[]{globals}));} break;
case 0:{tmpresult=
RunFirstGoal(args, env, globals);
if(tmpresult!=KStream.theEmptyStream)
if(exp!=TyperSymbols.CallXOperator)result=
RunSecondQuery(env.adjoin(((Frame)(tmpresult.getHead()))), globals);
else result=tmpresult.flatmap(new GenericInternalFunction
(this, 2, new object[]{globals}));} break;
}
// A failed match gives the empty stream under CallXOperator, returns exp itself when it is a
// SymbolAtom, and otherwise throws OutOfTheLanguageException.
if(tmpresult==KStream.theEmptyStream)
if(exp==TyperSymbols.CallXOperator)result=
KStream.theEmptyStream;
else if(exp is SymbolAtom)result=
exp;
else throw new OutOfTheLanguageException(exp);
return result;
}}
}
