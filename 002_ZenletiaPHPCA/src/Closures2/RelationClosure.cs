/*
 * Implements a rule-language closure whose closureid picks one of five argument patterns. apply
 * binds the call's arguments into a frame, adjoins the frame to the captured environment and runs
 * the matching body. Most bodies call functions looked up by symbol, then test RsMigrationLog, the
 * EwisPrinted hash or an exit flag, and hand the outcome to an ifinternalfunction carrying two
 * labels. That function comes back into ifmethod to run the branch for one of its labels, and a
 * branch can call further helpers in this class. Closure 2 also builds a closure 3 to map over its
 * remaining arguments, and call runs the deferred path of closure 2.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.Closures2
{
[Serializable()]
	public class RelationClosure: ClosureAtom{public override Flowable ifmethod(int label,Environment env, Globals globals) {Flowable result = null;
// Runs the branch body for a label passed by an ifinternalfunction. Labels come in pairs (23/24,
// 21/22, 19/20, 17/18, 15/16, 13/14, 11/12), one pair for each conditional built in this class.
switch(label){
case 23: 
// One branch of the RsMigrationLog test in RunTailQuery passes the bound Percentage as the only
// argument to UpdateTotalProgress. The other branch (24) yields nil and makes no call.
result=env.lookupVariable(RuleSymbols.UpdateTotalProgress).apply(env.lookupVariable(RuleSymbols.Percentage).crossCons(Compound.nil),(Flowable)null,globals);
break;
case 24: 
result=Compound.nil;
break;
case 21: 
// Branch of the exit-flag test in ResolveCachedRule that goes on to build the error message.
result=BuildClosureQuery(env,globals);
break;
case 22: 
// Calls Throw with the quoted symbol CancelMigration, not with that symbol's value.
result=env.lookupVariable(RuleSymbols.Throw).apply(new QuotedAtom(RuleSymbols.CancelMigration).crossCons(Compound.nil),(Flowable)null,globals);
break;
case 19: 
// Branches of the RsMigrationLog test in BuildClosureQuery. The error message collected so far is
// fetched with GetErrorMsg and sent either to UpdateStatus here or to FormatToWindow below.
result=env.lookupVariable(RuleSymbols.UpdateStatus).apply(env.lookupVariable(RuleSymbols.GetErrorMsg).apply(Compound.nil,(Flowable)null,globals).crossCons(Compound.nil),(Flowable)null,globals);
break;
case 20: 
result=env.lookupVariable(RuleSymbols.FormatToWindow).apply(LispConstants.AnyFormat.crossCons(env.lookupVariable(RuleSymbols.GetErrorMsg).apply(Compound.nil,(Flowable)null,globals).crossCons(Compound.nil)),(Flowable)null,globals);
break;
case 17: 
// Builds a key by appending Message, CurrentMigFilename, CurrentClassNameForLogInstructions and
// CurrentSection, then looks it up in the EwisPrinted hash. The result goes to a second
// conditional with labels 16 and 15. RunNegatedCheck writes this same key.
result=env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Message).crossCons(env.lookupVariable(RuleSymbols.CurrentMigFilename).crossCons(env.lookupVariable(RuleSymbols.CurrentClassNameForLogInstructions).crossCons(env.lookupVariable(RuleSymbols.CurrentSection).crossCons(Compound.nil)))),(Flowable)null,globals).crossCons(env.lookupVariable(RuleSymbols.EwisPrinted).crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(16,15,this,env,globals));
break;
case 18: 
// Writes CurrentClassName, Text and Link to the window using TextMessageFormat.
result=env.lookupVariable(RuleSymbols.FormatToWindow).apply(LispConstants.TextMessageFormat.crossCons(env.lookupVariable(RuleSymbols.CurrentClassName).crossCons(env.lookupVariable(RuleSymbols.Text).crossCons(env.lookupVariable(RuleSymbols.Link).crossCons(Compound.nil)))),(Flowable)null,globals);
break;
case 15: 
// Ends this branch and yields TRUE without any further call.
result=Globals.TRUE;
break;
case 16: 
result=RunNegatedCheck(env,globals);
break;
case 13: 
// Same key lookup as label 17, but for the Num/Message closure; its branches are labels 12 and 11.
result=env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Message).crossCons(env.lookupVariable(RuleSymbols.CurrentMigFilename).crossCons(env.lookupVariable(RuleSymbols.CurrentClassNameForLogInstructions).crossCons(env.lookupVariable(RuleSymbols.CurrentSection).crossCons(Compound.nil)))),(Flowable)null,globals).crossCons(env.lookupVariable(RuleSymbols.EwisPrinted).crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(12,11,this,env,globals));
break;
case 14: 
// Writes CurrentClassName, Num and Message to the window using MessageFormat.
result=env.lookupVariable(RuleSymbols.FormatToWindow).apply(LispConstants.MessageFormat.crossCons(env.lookupVariable(RuleSymbols.CurrentClassName).crossCons(env.lookupVariable(RuleSymbols.Num).crossCons(env.lookupVariable(RuleSymbols.Message).crossCons(Compound.nil)))),(Flowable)null,globals);
break;
case 11: 
result=Globals.TRUE;
break;
case 12: 
result=AssertNegatedPair(env,globals);
break;
}
// Stays null when the label matches no case.
return result;
}public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals)
{
Frame result=PairFrame.nil;

// Matches exactly one argument, meaning a non-nil list whose cdr is nil. For (50), Percentage is
// bound to 50. Both nil and (50 60) yield theEmptyStream, which apply treats as a failed match.
if(exp!=Compound.nil && ((Compound)exp).cdr==Compound.nil)
	{
		result=result.addBinding(new Binding(RuleSymbols.Percentage,((Compound)exp).car));
		return  result;
	
	}
else return KStream.theEmptyStream;
}
public Flowable RunTailQuery(Environment env,Globals globals)
{
// Writes a debug line from the list (nil PercentageFormat Percentage). forceAllSolutions runs the
// call now, and its value is dropped.
env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.Format).apply(Compound.nil.crossCons(LispConstants.PercentageFormat.crossCons(env.lookupVariable(RuleSymbols.Percentage).crossCons(Compound.nil))),(Flowable)null,globals).crossCons(Compound.nil),(Flowable)null,globals).forceAllSolutions();
// EqP compares RsMigrationLog with ZeroValue, and the outcome is routed to label 24 or 23 in
// ifmethod.
return env.lookupVariable(RuleSymbols.EqP).apply(env.lookupVariable(RuleSymbols.RsMigrationLog).crossCons(LispConstants.ZeroValue.crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(24,23,this,env,globals));}
public Flowable BindFirstAndRest(Compound exp,Environment env,Globals globals)
{
Frame result=PairFrame.nil;

// Binds the first argument to Message and the rest, which may be nil, to Params. For (m a b),
// Message is m and Params holds (a b). An empty argument list fails with theEmptyStream.
if(exp!=Compound.nil)
	{
		result=result.addBinding(new Binding(RuleSymbols.Message,exp.car));
		exp=exp.cdr;
	
	}
else return KStream.theEmptyStream;

return BindSegment(exp,exp,result,env,globals);
}
/// <summary>
/// Adds the Params binding as a SegmentAtom over exp. The value of the assignment is the extended
/// frame, and that frame is returned.
/// </summary>
public Flowable BindSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) => cframe=cframe.addBinding(new Binding(RuleSymbols.Params,new SegmentAtom(exp,Compound.nil)));
public Flowable ResolveCachedRule(Environment env,Globals globals)
{
Flowable result=env.lookupVariable(RuleSymbols.WriteDebug);
// The debug argument list (ExitFlagLookupName) is built on the first call only. It is kept in the
// static LispConstants.CachedCompound7, so every instance reuses the same compound.
Compound exparg=LispConstants.CachedCompound7;
if(LispConstants.CachedCompound7==null) 
{
exparg=new Compound(LispConstants.ExitFlagLookupName,Compound.nil);
LispConstants.CachedCompound7=exparg;
}
result.apply(exparg,(Flowable)null,globals).forceAllSolutions();

((Sexp)env.defineVariable(RuleSymbols.RsGetExitFlag1,env.lookupVariable(RuleSymbols.RsGetExitFlag).apply(Compound.nil,(Flowable)null,globals))).forceAllSolutions();
// RsGetExitFlag1 is defined on the line above from a single call to RsGetExitFlag. Both this debug
// write and the EqualP test below read that stored value, so RsGetExitFlag is called only once.
env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.RsGetExitFlag1).crossCons(Compound.nil),(Flowable)null,globals).forceAllSolutions();

// Compares the flag with OneValue. Label 22 throws CancelMigration, and label 21 runs
// BuildClosureQuery.
return env.lookupVariable(RuleSymbols.EqualP).apply(env.lookupVariable(RuleSymbols.RsGetExitFlag1).crossCons(LispConstants.OneValue.crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(22,21,this,env,globals));}
public Flowable BuildClosureQuery(Environment env,Globals globals)
{
// Starts an error message from the string resource found for Message.
env.lookupVariable(RuleSymbols.BeginErrorMsg).apply(env.lookupVariable(RuleSymbols.GetStringRes).apply(env.lookupVariable(RuleSymbols.Message).crossCons(Compound.nil),(Flowable)null,globals).crossCons(Compound.nil),(Flowable)null,globals).forceAllSolutions();
// Maps a new closure 3 over the Params segment. Each element is bound to OperandX, formatted with
// AnyFormat and added as an error-message argument.
env.lookupVariable(RuleSymbols.MapSegment).apply(new RelationClosure(3,env,globals).crossCons(env.lookupVariable(RuleSymbols.Params).crossCons(Compound.nil)),(Flowable)null,globals).forceAllSolutions();
return env.lookupVariable(RuleSymbols.EqP).apply(env.lookupVariable(RuleSymbols.RsMigrationLog).crossCons(LispConstants.ZeroValue.crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(20,19,this,env,globals));}
public Flowable BindSingleSymbol(Compound exp,Environment env,Globals globals)
{
Frame result=PairFrame.nil;

// Uses the same one-argument rule as BindSingleArgument, but binds OperandX.
if(exp!=Compound.nil && ((Compound)exp).cdr==Compound.nil)
	{
		result=result.addBinding(new Binding(RuleSymbols.OperandX,((Compound)exp).car));
		return  result;
	
	}
else return KStream.theEmptyStream;
}
/// <summary>
/// Formats OperandX from the list (nil AnyFormat OperandX) and adds the result as an error-message
/// argument.
/// </summary>
public Flowable CheckSymbolRelation(Environment env,Globals globals) => env.lookupVariable(RuleSymbols.AddErrorMsgArg).apply(env.lookupVariable(RuleSymbols.Format).apply(Compound.nil.crossCons(LispConstants.AnyFormat.crossCons(env.lookupVariable(RuleSymbols.OperandX).crossCons(Compound.nil))),(Flowable)null,globals).crossCons(Compound.nil),(Flowable)null,globals);
public Flowable BindPairArguments(Compound exp,Environment env,Globals globals)
{
Frame result=PairFrame.nil;

// Matches exactly two arguments. For (t l), Text is bound to t and Link to l; any other length
// yields theEmptyStream.
if(exp.Length()==2)
	{
		result=result.addBinding(new Binding(RuleSymbols.Text,exp.car));
		exp=exp.cdr;
		result=result.addBinding(new Binding(RuleSymbols.Link,exp.car));
		exp=exp.cdr;
		return  result;
	
	}
else return KStream.theEmptyStream;
}
/// <summary>
/// Tests RsMigrationLog against ZeroValue. Label 18 writes to the window, and label 17 goes on to
/// the EwisPrinted check.
/// </summary>
public Flowable ApplyPairSearch(Environment env,Globals globals) => env.lookupVariable(RuleSymbols.EqP).apply(env.lookupVariable(RuleSymbols.RsMigrationLog).crossCons(LispConstants.ZeroValue.crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(18,17,this,env,globals));
public Flowable RunNegatedCheck(Environment env,Globals globals)
{
// Stores FALSE in EwisPrinted under the appended key that label 17 reads, before the entry is
// logged.
env.lookupVariable(RuleSymbols.PutHash).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Message).crossCons(env.lookupVariable(RuleSymbols.CurrentMigFilename).crossCons(env.lookupVariable(RuleSymbols.CurrentClassNameForLogInstructions).crossCons(env.lookupVariable(RuleSymbols.CurrentSection).crossCons(Compound.nil)))),(Flowable)null,globals).crossCons(env.lookupVariable(RuleSymbols.EwisPrinted).crossCons(Globals.FALSE.crossCons(Compound.nil))),(Flowable)null,globals).forceAllSolutions();

// Logs Text, the current file, class, section and Link through CrsMigrationLogLogExt, and returns
// that call's stream.
return env.lookupVariable(RuleSymbols.CrsMigrationLogLogExt).apply(env.lookupVariable(RuleSymbols.RsMigrationLog).crossCons(env.lookupVariable(RuleSymbols.Text).crossCons(env.lookupVariable(RuleSymbols.CurrentMigFilename).crossCons(env.lookupVariable(RuleSymbols.CurrentClassNameForLogInstructions).crossCons(env.lookupVariable(RuleSymbols.CurrentSection).crossCons(env.lookupVariable(RuleSymbols.Link).crossCons(Compound.nil)))))),(Flowable)null,globals);}
public Flowable BindPairHeadTail(Compound exp,Environment env,Globals globals)
{
Frame result=PairFrame.nil;

// Matches exactly two arguments, bound as Num and then Message.
if(exp.Length()==2)
	{
		result=result.addBinding(new Binding(RuleSymbols.Num,exp.car));
		exp=exp.cdr;
		result=result.addBinding(new Binding(RuleSymbols.Message,exp.car));
		exp=exp.cdr;
		return  result;
	
	}
else return KStream.theEmptyStream;
}
/// <summary>
/// Works like ApplyPairSearch, but for closure 0, whose branches are labels 14 and 13.
/// </summary>
public Flowable SearchTail(Environment env,Globals globals) => env.lookupVariable(RuleSymbols.EqP).apply(env.lookupVariable(RuleSymbols.RsMigrationLog).crossCons(LispConstants.ZeroValue.crossCons(Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(14,13,this,env,globals));
public Flowable AssertNegatedPair(Environment env,Globals globals)
{
// Performs the same PutHash of FALSE as RunNegatedCheck, on the key read by label 13.
env.lookupVariable(RuleSymbols.PutHash).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Message).crossCons(env.lookupVariable(RuleSymbols.CurrentMigFilename).crossCons(env.lookupVariable(RuleSymbols.CurrentClassNameForLogInstructions).crossCons(env.lookupVariable(RuleSymbols.CurrentSection).crossCons(Compound.nil)))),(Flowable)null,globals).crossCons(env.lookupVariable(RuleSymbols.EwisPrinted).crossCons(Globals.FALSE.crossCons(Compound.nil))),(Flowable)null,globals).forceAllSolutions();

// Logs Num, Message, file, class and section through CrsMigrationLogLog.
return env.lookupVariable(RuleSymbols.CrsMigrationLogLog).apply(env.lookupVariable(RuleSymbols.RsMigrationLog).crossCons(env.lookupVariable(RuleSymbols.Num).crossCons(env.lookupVariable(RuleSymbols.Message).crossCons(env.lookupVariable(RuleSymbols.CurrentMigFilename).crossCons(env.lookupVariable(RuleSymbols.CurrentClassNameForLogInstructions).crossCons(env.lookupVariable(RuleSymbols.CurrentSection).crossCons(Compound.nil)))))),(Flowable)null,globals);}
public override Flowable call(int label,object[] state,Sexp arg) {Flowable result = null;switch(label){
case 0 :
// Runs the deferred body of closure 2: adjoins the frame at the head of arg to env, then runs
// ResolveCachedRule with the Globals stored in state[0]. The environment passes through the static
// InternalFunction.addjoinresult, which all instances share.
InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
result=ResolveCachedRule(InternalFunction.addjoinresult,(Globals)state[0]);
break;
}
return result;}
        /// <summary>
        /// Selects the argument pattern and body that apply uses; the constructor sets it once.
        /// </summary>
        private int closureid=0;
        /// <summary>
        /// env goes to the base ClosureAtom and serves as the captured environment for every body.
        /// globals is not stored.
        /// </summary>
        public RelationClosure(int cid,Environment env,Globals globals):base(env)=>closureid=cid;

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable temp = null;

            // Each case binds args into a frame; on a match, the frame is adjoined to env and the
            // body's stream becomes the result. For a closureid outside 0–4, temp and result stay
            // null, so null is returned.
            switch (closureid)
            {
                case 3:
                    temp = BindSingleSymbol(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        result = CheckSymbolRelation(env.adjoin((Frame)temp.getHead()), globals);
                    break;
                case 4:
                    temp = BindSingleArgument(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        result = RunTailQuery(env.adjoin((Frame)temp.getHead()), globals);
                    break;
                case 2:
                    temp = BindFirstAndRest(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                    {
                        // With CallXOperator, the body is deferred: the frame stream is flatmapped
                        // through a GenericInternalFunction that comes back into call with label 0
                        // and state { globals }. With any other exp, the body runs at once.
                        if (exp != RuleSymbols.CallXOperator)
                            result = ResolveCachedRule(env.adjoin((Frame)temp.getHead()), globals);
                        else
                            result = temp.flatmap(
                             new GenericInternalFunction(this, 0, new object[] { globals }));
                    }
                    break;
                case 1:
                    temp = BindPairArguments(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        result = ApplyPairSearch(env.adjoin((Frame)temp.getHead()), globals);
                    break;
                case 0:
                    temp = BindPairHeadTail(args, env, globals);
                    if (temp != KStream.theEmptyStream)
                        result = SearchTail(env.adjoin((Frame)temp.getHead()), globals);
                    break;
            }

            // Handles a failed match. With CallXOperator the empty stream is returned, and a
            // symbol exp is returned as the result; any other exp throws
            // OutOfTheLanguageException. For example, closure 4 given (50 60) reaches this point.
            if (temp == KStream.theEmptyStream)
                if (exp == RuleSymbols.CallXOperator)
                    result = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    result = exp;
                else
                    throw new OutOfTheLanguageException(exp);

            return result;
        }
    }
}
