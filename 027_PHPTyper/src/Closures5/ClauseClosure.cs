/*
 * Implements five pattern-matched clauses of a typer on the Kablok runtime, with the clause chosen
 * by the id given to the constructor. apply matches the argument list against the clause's
 * pattern, which yields either a Frame of bindings or the empty stream. It then runs the clause
 * body in the closure's environment joined with that frame. Bodies build lazy Flowable streams:
 * branches of conditionals are numbered labels run by ifmethod, and flatmap or interleave
 * continuations call back into call with a label and their captured state. The clauses classify
 * literals, type an expression in a scope with exception recovery, test OLE size names, and decide
 * and cache whether a class is a library class.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper.Closures5
{
	/// <summary>
	/// A closure whose behaviour is fixed by closureid; it is also the target of its own branch and
	/// continuation callbacks, since every ifinternalfunction, GenericInternalFunction and
	/// GenericPromise built here is given this.
	/// </summary>
	[System.Serializable]public class ClauseClosure : ClosureAtom
	{
		/// <summary>
		/// Bodies of conditional branches. Each ifinternalfunction gets two labels from this
		/// switch, the first taken on a true test and the second otherwise; for example
		/// IsLibraryClassBody passes 116 (TRUE) and 115 (compute and cache).
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable retval=null;
			switch(label)
			{
// A number literal that fails integer? is typed with the double keyword.
case 123: 
retval = env.lookupVariable(TyperSymbols.DoubleKeyword).apply(Compound.nil,null,globals);
;
break;
case 124: 
// Integer literal: tests x >= IntMinValue, then (label 120) x <= IntMaxValue; the second flatmap
// sends a true outcome to 122 (integer keyword) and a false one to 121, so an integer outside that
// range is typed as double.
retval = env.lookupVariable(TyperSymbols.GreaterOrEqual).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(AtomConstants.IntMinValue.crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(120,119,this,env,globals)).flatmap(new ifinternalfunction(122,121,this,env,globals));
;
break;
case 121: 
// TRUE always selects label 118, the double keyword.
retval = Globals.TRUE.flatmap(new ifinternalfunction(118,117,this,env,globals));
;
break;
case 122: 
retval = env.lookupVariable(TyperSymbols.IntegerKeyword).apply(Compound.nil,null,globals);
;
break;
case 119: 
retval = Globals.FALSE;
;
break;
case 120: 
// Upper bound check, reached only when the lower bound held; label 119 supplies FALSE when it did
// not.
retval = env.lookupVariable(TyperSymbols.LessOrEqual).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(AtomConstants.IntMaxValue.crossCons(Compound.nil)),null,globals);
;
break;
case 117: 
retval = Globals.FALSE;
;
break;
case 118: 
retval = env.lookupVariable(TyperSymbols.DoubleKeyword).apply(Compound.nil,null,globals);
;
break;
case 115: 
// No cached library-class answer: compute it and store it on the class.
retval = ComputeIsLibraryClass(env,globals);
;
break;
case 116: 
retval = Globals.TRUE;
;
break;
case 113: 
retval = Globals.FALSE;
;
break;
case 114: 
// Second negated test of the chain: the class name must differ from the control-array virtual
// name.
retval = env.lookupVariable(TyperSymbols.EqualP).apply(MUtils.the_sexecuting(TyperSymbols.ClassNameDashed,env.lookupVariable(TyperSymbols.ClassSymbol)).crossCons(AtomConstants.ControlArrayVirtualName.crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(108,107,this,env,globals)).flatmap(new ifinternalfunction(110,109,this,env,globals));
;
break;
case 111: 
retval = Globals.TRUE;
;
break;
case 112: 
retval = Globals.FALSE;
;
break;
case 109: 
retval = Globals.FALSE;
;
break;
case 110: 
// Third negated test: the class name must not be a module name.
retval = env.lookupVariable(TyperSymbols.IsModuleNameP).apply(MUtils.the_sexecuting(TyperSymbols.ClassNameDashed,env.lookupVariable(TyperSymbols.ClassSymbol)).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(104,103,this,env,globals)).flatmap(new ifinternalfunction(106,105,this,env,globals));
;
break;
case 107: 
retval = Globals.TRUE;
;
break;
case 108: 
retval = Globals.FALSE;
;
break;
case 105: 
retval = Globals.FALSE;
;
break;
case 106: 
// Last test: the type name for the class name, evaluated in the external symbol-table environment,
// must not be null; label 102 gives FALSE for null, 101 gives TRUE otherwise.
retval = env.lookupVariable(TyperSymbols.NullP).apply(env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.ExternalGetTypeCompleteName).apply(MUtils.the_sexecuting(TyperSymbols.ClassNameDashed,env.lookupVariable(TyperSymbols.ClassSymbol)).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(102,101,this,env,globals));
;
break;
case 103: 
retval = Globals.TRUE;
;
break;
case 104: 
retval = Globals.FALSE;
;
break;
case 101: 
retval = Globals.TRUE;
;
break;
case 102: 
retval = Globals.FALSE;
;
break;
}
			return retval;
		}

		/// <summary>
		/// Clause 3 pattern: exactly two arguments, the first passing the Trlang type test (bound
		/// to ESymbol) and the second the Scope type test (bound to ScoSymbol); any other shape
		/// gives the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable MatchTypeArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe=PairFrame.nil;
if(exp.Length()==2)
{
if(AMHelper.isType(TyperSymbols.Trlang,exp.car,env,globals))cframe=cframe.addBinding(new Binding(TyperSymbols.ESymbol,exp.car));
else return KStream.theEmptyStream;
exp=exp.cdr;
if(AMHelper.isType(TyperSymbols.ScopeSymbol,exp.car,env,globals))cframe=cframe.addBinding(new Binding(TyperSymbols.ScoSymbol,exp.car));
else return KStream.theEmptyStream;
exp=exp.cdr;
// The frame is returned directly as a one-solution match; apply adjoins its head.
return cframe;
}
else return KStream.theEmptyStream;
}

		public Flowable TypeBody(Environment env, Globals globals)
{
// Records the statement being typed before typing it; forceAllSolutions makes the lazy assignment
// happen now, not when some stream is later consumed.
env.setVariable(TyperSymbols.TyperCurrentStatement,env.lookupVariable(TyperSymbols.ESymbol)).forceAllSolutions();
return TryToType(env,globals);
}

		/// <summary>
		/// Recovery for a user-thrown exception raised while typing: if the exception type fails
		/// the catch pattern the exception propagates; otherwise a fresh catch clause (closure id
		/// 4, whose body yields nil) is run through KCatchInternalFunction with the exception.
		/// </summary>
		public Flowable HandleTypeException(UserThrownKablokException c, Environment env, Globals globals) 
{
if(MatchExceptionType(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream){
throw c;
}
return new ClauseClosure(4,env,globals).flatmap(new KCatchInternalFunction(c, globals));
}


		/// <summary>
		/// Catch clause pattern: exactly one argument, bound to Error.
		/// </summary>
		public Flowable MatchCatchArgs(Sexp exp, Environment env, Globals globals)
{
Frame cframe=PairFrame.nil;
if(exp!=Compound.nil&&((Compound)exp).cdr==Compound.nil)
{
cframe=cframe.addBinding(new Binding(TyperSymbols.Error,((Compound)exp).car));
return cframe;
}
else return KStream.theEmptyStream;
}

		public Flowable CatchBody(Environment env, Globals globals)
{
return Compound.nil;
}

		/// <summary>
		/// Keeps exception handling in force for lazily produced results: an empty or
		/// single-element stream is returned as is, while a longer one becomes its head interleaved
		/// with a promise (call label 6) that forces the tail under the same try/catch and
		/// recurses.
		/// </summary>
		public Flowable InterleaveResults(Flowable result, Environment env,Globals globals) 
{
if((result==KStream.theEmptyStream)||result.isSingletonStream()){
return result;
}
else {
return result.getHead().interleave(new GenericPromise(this, 6,result, env, globals));
}
}

		/// <summary>
		/// Clause 3 body: sends the ToType message to e with the scope as its argument. A
		/// UserThrownKablokException raised while producing the first result goes to
		/// HandleTypeException; otherwise the stream is wrapped so that later elements get the same
		/// handling.
		/// </summary>
		public Flowable TryToType(Environment env, Globals globals)
{
        Flowable result = null;
        Flowable errorResult = null;
        try {

            result = (MUtils.the_sexecuting(TyperSymbols.ToType, (env.lookupVariable(TyperSymbols.ESymbol)))).apply(env.lookupVariable(TyperSymbols.ScoSymbol).crossCons(Compound.nil),null,globals);
        } catch (UserThrownKablokException c){
			errorResult = HandleTypeException(c, env, globals);
        }
        // errorResult doubles as the final result, set either by the handler or by
        // InterleaveResults.
        if (errorResult == null)
        {
            errorResult = InterleaveResults(result, env, globals);
        }
        return (Flowable) errorResult;
}

		/// <summary>
		/// Binds the exception type to Excep; this pattern accepts any type.
		/// </summary>
		public Flowable MatchExceptionType(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable retval=null;
cframe=cframe.addBinding(new Binding(TyperSymbols.Excep,exp));
retval = cframe;
return retval;
}

		/// <summary>
		/// Clause 2 pattern: like MatchTypeArgs, but the first argument is bound to ESymbol without
		/// a type test; the second must still pass the Scope test.
		/// </summary>
		public Flowable MatchLiteralTypeArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe=PairFrame.nil;
if(exp.Length()==2)
{
cframe=cframe.addBinding(new Binding(TyperSymbols.ESymbol,exp.car));
exp=exp.cdr;
if(AMHelper.isType(TyperSymbols.ScopeSymbol,exp.car,env,globals))cframe=cframe.addBinding(new Binding(TyperSymbols.ScoSymbol,exp.car));
else return KStream.theEmptyStream;
exp=exp.cdr;
return cframe;
}
else return KStream.theEmptyStream;
}

		public Flowable LiteralTypeBody(Environment env, Globals globals)
{
env.setVariable(TyperSymbols.TyperCurrentStatement,env.lookupVariable(TyperSymbols.ESymbol)).forceAllSolutions();
return MatchLiteral(env,globals);
}

		/// <summary>
		/// Literal typing as an ordered cond over the first solution of e; the first arm whose
		/// filter yields a frame wins. Example: 5 passes number?, and integer? sends it to label
		/// 124, giving the integer keyword when within the int range; a number failing integer?
		/// takes label 123, the double keyword.
		/// </summary>
		public Flowable MatchLiteral(Environment env, Globals globals)
{
Sexp test=env.lookupVariable(TyperSymbols.ESymbol).getHead();
Flowable matchresult=null;
Frame cframe=PairFrame.nil;
if((matchresult=FilterNumber(BindNumberValue(test,cframe,env,globals),env,globals))!=KStream.theEmptyStream){
env=env.adjoin((Frame)matchresult.getHead());
return env.lookupVariable(TyperSymbols.IntegerP).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(124,123, this, env, globals));
}
if((matchresult=FilterString(BindStringValue(test,cframe,env,globals),env,globals))!=KStream.theEmptyStream){
env=env.adjoin((Frame)matchresult.getHead());
return env.lookupVariable(TyperSymbols.StringKeyword).apply(Compound.nil,null,globals);
}
if((matchresult=FilterBoolean(BindBooleanValue(test,cframe,env,globals),env,globals))!=KStream.theEmptyStream){
env=env.adjoin((Frame)matchresult.getHead());
return env.lookupVariable(TyperSymbols.BooleanKeyword).apply(Compound.nil,null,globals);
}
// Catch-all arm: any other literal throws InvalidLiteral together with e.
if((matchresult=MatchElse(test,PairFrame.nil,env,globals))!=KStream.theEmptyStream){
env=env.adjoin((Frame)matchresult.getHead());
return env.lookupVariable(TyperSymbols.Throw).apply(new QuotedAtom(TyperSymbols.InvalidLiteral).crossCons(env.lookupVariable(TyperSymbols.ESymbol).crossCons(Compound.nil)),null,globals);
}
return Globals.FALSE;
}

		public Flowable MatchElse(Sexp expr, Frame cframe, Environment env, Globals globals)
{
cframe=cframe.addBinding(new Binding(TyperSymbols.ElseSymbol, expr));
return cframe;
}

		/// <summary>
		/// Guards a binding frame with boolean? applied to X. An empty predicate stream rejects. A
		/// single non-FALSE answer keeps the frame, and FALSE rejects it. A multi-solution answer
		/// is flatmapped through call label 5, which keeps the frame for each non-FALSE answer.
		/// </summary>
		public Flowable FilterBoolean(Flowable matchresult, Environment env, Globals globals)
{
if(matchresult==KStream.theEmptyStream){
return KStream.theEmptyStream;
}
else {
Flowable result = null;
result =TestBoolean(env.adjoin((Frame)matchresult),globals);
if (result == KStream.theEmptyStream){
result = KStream.theEmptyStream;
} else {
if (result.isSingletonStream()) {
if (result != Globals.FALSE) {
result = matchresult;
} else {
result = KStream.theEmptyStream;
}
} else {
result = result.flatmap(new GenericInternalFunction(this, 5, matchresult));
}
}
return result;
}
}

		public Flowable TestBoolean(Environment env, Globals globals)
{
return env.lookupVariable(TyperSymbols.BooleanP).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Compound.nil),null,globals);
}

		/// <summary>
		/// Binds the literal to X so that TestBoolean can read it; BindStringValue and
		/// BindNumberValue do the same for their predicates.
		/// </summary>
		public Flowable BindBooleanValue(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable retval=null;
cframe=cframe.addBinding(new Binding(TyperSymbols.XSymbol,exp));
retval = cframe;
return retval;
}

		/// <summary>
		/// Same scheme as FilterBoolean, using string? and call label 4.
		/// </summary>
		public Flowable FilterString(Flowable matchresult, Environment env, Globals globals)
{
if(matchresult==KStream.theEmptyStream){
return KStream.theEmptyStream;
}
else {
Flowable result = null;
result =TestString(env.adjoin((Frame)matchresult),globals);
if (result == KStream.theEmptyStream){
result = KStream.theEmptyStream;
} else {
if (result.isSingletonStream()) {
if (result != Globals.FALSE) {
result = matchresult;
} else {
result = KStream.theEmptyStream;
}
} else {
result = result.flatmap(new GenericInternalFunction(this, 4, matchresult));
}
}
return result;
}
}

		public Flowable TestString(Environment env, Globals globals)
{
return env.lookupVariable(TyperSymbols.StringP).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Compound.nil),null,globals);
}

		public Flowable BindStringValue(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable retval=null;
cframe=cframe.addBinding(new Binding(TyperSymbols.XSymbol,exp));
retval = cframe;
return retval;
}

		/// <summary>
		/// Same scheme as FilterBoolean, using number? and call label 3.
		/// </summary>
		public Flowable FilterNumber(Flowable matchresult, Environment env, Globals globals)
{
if(matchresult==KStream.theEmptyStream){
return KStream.theEmptyStream;
}
else {
Flowable result = null;
result =TestNumber(env.adjoin((Frame)matchresult),globals);
if (result == KStream.theEmptyStream){
result = KStream.theEmptyStream;
} else {
if (result.isSingletonStream()) {
if (result != Globals.FALSE) {
result = matchresult;
} else {
result = KStream.theEmptyStream;
}
} else {
result = result.flatmap(new GenericInternalFunction(this, 3, matchresult));
}
}
return result;
}
}
	
		public Flowable TestNumber(Environment env, Globals globals)
{
return env.lookupVariable(TyperSymbols.NumberP).apply(env.lookupVariable(TyperSymbols.XSymbol).crossCons(Compound.nil),null,globals);
}

		public Flowable BindNumberValue(Sexp exp, Frame cframe, Environment env, Globals globals)
{
cframe=cframe.addBinding(new Binding(TyperSymbols.XSymbol,exp));
return cframe;
}

		/// <summary>
		/// Clause 1 pattern: exactly one argument, bound to ValName.
		/// </summary>
		public Flowable MatchValNameArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe=PairFrame.nil;
if(exp!=Compound.nil&&((Compound)exp).cdr==Compound.nil)
{
cframe=cframe.addBinding(new Binding(TyperSymbols.ValName,((Compound)exp).car));
return cframe;
}
else return KStream.theEmptyStream;
}


		public Flowable IsOleSizeBody(Environment env, Globals globals)
{
return MatchOleSizeType(env,globals);
}

		/// <summary>
		/// Clause 1 answers TRUE when the first solution of ValName is equalp to either OLE
		/// himetric size constant, the x constant tried first, and FALSE otherwise.
		/// </summary>
		public Flowable MatchOleSizeType(Environment env, Globals globals)
{
Sexp test=env.lookupVariable(TyperSymbols.ValName).getHead();
Flowable matchresult=null;
Frame cframe=PairFrame.nil;
if((matchresult=MatchOleXSize(test,PairFrame.nil,env,globals))!=KStream.theEmptyStream)return Globals.TRUE;
if((matchresult=MatchOleYSize(test,PairFrame.nil,env,globals))!=KStream.theEmptyStream)return Globals.TRUE;
matchresult=PairFrame.nil;
return Globals.FALSE;
}

		public Flowable MatchOleYSize(Sexp expr, Frame cframe, Environment env, Globals globals)
{
if(!(expr.equalp(AtomConstants.OleYSizeHimetricType))) return KStream.theEmptyStream;
return cframe;
}

		public Flowable MatchOleXSize(Sexp expr, Frame cframe, Environment env, Globals globals)
{
if(!(expr.equalp(AtomConstants.OleXSizeHimetricType))) return KStream.theEmptyStream;
return cframe;
}

		/// <summary>
		/// Clause 0 pattern: exactly one argument, handed to MatchClassPattern.
		/// </summary>
		public Flowable MatchClassArgs(Compound exp, Environment env, Globals globals)
{
Frame cframe=PairFrame.nil;
if(exp!=Compound.nil&&((Compound)exp).cdr==Compound.nil)
return MatchClassPattern(((Compound)exp).car,cframe, env, globals);
else return KStream.theEmptyStream;
}

		/// <summary>
		/// Every frame from the class/instance match goes through call label 1, which also binds
		/// the whole argument to ClassSymbol.
		/// </summary>
		public Flowable MatchClassPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Flowable retval=null;
retval = MatchClassOrInstance(exp,cframe,env,globals);
return retval.flatmap(new GenericInternalFunction(this, 1, exp,env,globals));
}

		public Flowable BindClass(Sexp exp, Frame cframe, Environment env, Globals globals)
{
cframe=cframe.addBinding(new Binding(TyperSymbols.ClassSymbol,exp));
return cframe;
}

		/// <summary>
		/// Tries the class functor form first and interleaves it with the instance form, which the
		/// promise (call label 0) evaluates only when needed; both start from the same incoming
		/// frame.
		/// </summary>
		public Flowable MatchClassOrInstance(Sexp exp, Frame cframe, Environment env, Globals globals)
{
Frame global=cframe;
Flowable retval=null;
retval = MatchClassFunctor(exp, cframe,env,globals);
return retval.interleave(new GenericPromise(this, 0, exp,global, env, globals));
}

		public Flowable MatchInstanceAlternative(Sexp exp, Frame cframe, Environment env, Globals globals)
{
return MatchInstance(exp,cframe,env,globals);
}

		public Flowable MatchInstance(Sexp exp, Frame cframe, Environment env, Globals globals)
{
// Matches an instance-keyword form and binds the arguments after the functor to RSymbol as a
// segment.
if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.InstanceKeyword))!=null){
return MatchInstanceSegment(((Compound)exp).cdr,cframe, env, globals);
}
return KStream.theEmptyStream;
}

		public Flowable MatchInstanceSegment(Compound exp, Frame cframe, Environment env, Globals globals) 
{
return BindInstanceSegment(exp,exp,cframe,env,globals);
}

		public Flowable BindInstanceSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 

		{
cframe=cframe.addBinding(new Binding(TyperSymbols.RSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}

		public Flowable MatchClassFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
// Matches a class-keyword form and binds the arguments after the functor to SSymbol as a segment.
if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.ClassKeyword))!=null){
return MatchClassSegment(((Compound)exp).cdr,cframe, env, globals);
}
return KStream.theEmptyStream;
}

		public Flowable MatchClassSegment(Compound exp, Frame cframe, Environment env, Globals globals) 
{
return BindClassSegment(exp,exp,cframe,env,globals);
}

		public Flowable BindClassSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) 

		{
cframe=cframe.addBinding(new Binding(TyperSymbols.SSymbol,new SegmentAtom(exp,Compound.nil)));
return cframe;
}

		/// <summary>
		/// Clause 0 body: reads the class's IsLibraryClassP value; TRUE (label 116) is returned as
		/// is, and anything else (label 115) computes and caches the answer.
		/// </summary>
		public Flowable IsLibraryClassBody(Environment env, Globals globals)
{
return MUtils.the_sexecuting(TyperSymbols.IsLibraryClassP,env.lookupVariable(TyperSymbols.ClassSymbol)).flatmap(new ifinternalfunction(116,115, this, env, globals));
}

		/// <summary>
		/// Defines IsSymbol as the result of a chain of negated tests, each mapping a true test to
		/// FALSE and running the next only on TRUE: the evaluated type name is not the VBA
		/// collection type, the class name is neither the control-array virtual name nor a module
		/// name, and the evaluated type name is not null. The value is forced, stored on the class
		/// through SetIsLibraryClassP, and returned.
		/// </summary>
		public Flowable ComputeIsLibraryClass(Environment env, Globals globals)
{
env.defineVariable(
TyperSymbols.IsSymbol,
env.lookupVariable(TyperSymbols.EqualP).apply(env.lookupVariable(TyperSymbols.Eval).apply(env.lookupVariable(TyperSymbols.ExternalGetTypeCompleteName).apply(MUtils.the_sexecuting(TyperSymbols.ClassNameDashed,env.lookupVariable(TyperSymbols.ClassSymbol)).crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)),null,globals).crossCons(AtomConstants.VbaCollectionType.crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(112,111, this, env, globals)).flatmap(new ifinternalfunction(114,113,this,env,globals)))
.forceAllSolutions();
MUtils.the_sexecuting(TyperSymbols.SetIsLibraryClassP, env.lookupVariable(TyperSymbols.ClassSymbol)).apply(env.lookupVariable(TyperSymbols.IsSymbol).crossCons(Compound.nil),null,globals).forceAllSolutions();
return env.lookupVariable(TyperSymbols.IsSymbol);
}

		/// <summary>
		/// Continuation entry for the GenericPromise and GenericInternalFunction objects built in
		/// this class; state holds what they captured and arg is the value flowing in.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
	{
		Flowable retval=null;
		switch(label){
case 0:
retval= MatchInstanceAlternative((Sexp)state[0],
						(Frame)state[1],
						(Environment)state[2],
						(Globals)state[3]);
;
break;
case 1:
retval= BindClass((Sexp)state[0],
						(Frame)((Sexp)arg),
						(Environment)state[1],
						(Globals)state[2]);
;
break;
case 2:
// Joins this closure's own environment with the head frame of the incoming binding and keeps it in
// the static InternalFunction.addjoinresult before running the body.
InternalFunction.addjoinresult= env.adjoin((Frame)arg.getHead());
retval= IsLibraryClassBody(InternalFunction.addjoinresult,(Globals)state[0]);
;
break;
case 3:
// Filter continuations for FilterNumber, FilterString and FilterBoolean: keep the captured frame
// when the predicate answer is not FALSE.
if(arg!=Globals.FALSE) retval=(Flowable)state[0]; 
else return KStream.theEmptyStream;
break;
case 4:
if(arg!=Globals.FALSE) retval=(Flowable)state[0]; 
else return KStream.theEmptyStream;
break;
case 5:
if(arg!=Globals.FALSE) retval=(Flowable)state[0]; 
else return KStream.theEmptyStream;;
break;
case 6:
// Forces the next tail of a typing result stream under the same exception handling as TryToType,
// then keeps interleaving the rest.
Flowable result=null;
Flowable errorResult=null;
try {result=((Flowable)state[0]).tail();} 
catch (UserThrownKablokException c){errorResult= HandleTypeException(c,(Environment)state[1], (Globals)state[2]);}
if (errorResult == null)	{errorResult= InterleaveResults(result,(Environment)state[1], (Globals)state[2]);}
retval= errorResult;;
break;
}
		return retval;
		} //call method

		/// <summary>
		/// Selects the clause that apply runs: 0 library class, 1 OLE size, 2 literal, 3 typing, 4
		/// catch.
		/// </summary>
		int closureid=0;

		/// <summary>
		/// globals is not kept; only the environment goes to the base.
		/// </summary>
		public ClauseClosure(int cid,Environment env,Globals globals) : base(env){this.closureid=cid;}

		/// <summary>
		/// Matches args against the selected clause's pattern and runs its body in env joined with
		/// the first matching frame.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
        Flowable retval = null;
        Flowable workingObject = null;
		switch(closureid)
		{
case 4: 
workingObject= MatchCatchArgs(args, env, globals);
                if (workingObject != KStream.theEmptyStream) {
                    retval =CatchBody(env.adjoin((Frame)((Flowable) workingObject).getHead()),globals);
                }
;
break;

case 3: 
workingObject= MatchTypeArgs(args, env, globals);
                if (workingObject != KStream.theEmptyStream) {
                    retval =TypeBody(env.adjoin((Frame)((Flowable) workingObject).getHead()),globals);
                }
;
break;

case 2: 
workingObject= MatchLiteralTypeArgs(args, env, globals);
                if (workingObject != KStream.theEmptyStream) {
                    retval =LiteralTypeBody(env.adjoin((Frame)((Flowable) workingObject).getHead()),globals);
                }
;
break;

case 1: 
workingObject= MatchValNameArgs(args, env, globals);
                if (workingObject != KStream.theEmptyStream) {
                    retval =IsOleSizeBody(env.adjoin((Frame)((Flowable) workingObject).getHead()),globals);
                }
;
break;

case 0: 
workingObject= MatchClassArgs(args, env, globals);
                if (workingObject != KStream.theEmptyStream) {
                    // With CallXOperator as exp, every matching frame is run through call label 2;
                    // otherwise only the first frame is used.
                    if (exp!=TyperSymbols.CallXOperator) {retval =IsLibraryClassBody(env.adjoin((Frame)((Flowable) workingObject).getHead()),globals);}
                    else retval = 
(((Flowable) workingObject)).flatmap(new GenericInternalFunction(this, 2, globals));
                }
;
break;
}
        // No match: under CallXOperator the clause yields no solutions; a symbol exp is returned
        // as the result; anything else raises OutOfTheLanguageException.
        if (workingObject == KStream.theEmptyStream) {
            if (exp == TyperSymbols.CallXOperator)
                retval = KStream.theEmptyStream;
            else if (exp is SymbolAtom)
                retval = exp;
            else
                throw new OutOfTheLanguageException(exp);
        }
				return retval;
}//apply method
	} //ClauseClosure class
} //PHPTyper.Closures5 namespace
