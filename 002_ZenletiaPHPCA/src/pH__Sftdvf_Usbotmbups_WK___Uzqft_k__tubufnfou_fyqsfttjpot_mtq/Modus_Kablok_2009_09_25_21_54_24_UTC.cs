/*
 * Implements two closure kinds for the runtime, each picking its behaviour by the closure id given
 * at construction. LogicalClosure's apply matches its argument list against a pattern, building a
 * frame of bindings, then adjoins that frame to the captured environment and runs a body that
 * answers TRUE or FALSE. Matches that need more than one step continue through
 * GenericInternalFunction, which calls back into call with a numeric label and a saved state
 * array. VariableClosure's apply reads, sets or computes values held in the environment. When
 * arguments fail to match, both classes fall back on the same rule driven by the exp argument.
 */
using System;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;

	/// <summary>
	/// Its apply chooses one of four rules by closureid. Ids 1 to 3 test a one-element argument
	/// list against an operator form, and id 0 binds a single argument. Id 0 answers FALSE, ids 1
	/// and 3 answer TRUE, and id 2 answers whatever ApplyAndTestResult yields.
	/// </summary>
	[Serializable]
	public class LogicalClosure : ClosureAtom
	{
	    /// <summary>
	    /// Branch targets for the ifinternalfunction built in ApplyAndTestResult: label 825 yields
	    /// TRUE and label 826 yields FALSE, while any other label returns null.
	    /// </summary>
	    public override Flowable ifmethod(int label,Environment env,Globals globals)
	    {
	        Flowable res = null;
	        switch (label){
	            case 825:
	                res = Globals.TRUE;   
	                break;
	            case 826:
	                res = Globals.FALSE;   
	                break;
	        }
	        return res;
	    }
	    
	    /// <summary>
	    /// Entry matcher for id 2, succeeding only when args has exactly one element, e.g. (F). The
	    /// fresh empty frame is threaded through the following steps, which add the NameSymbol and
	    /// NSymbol bindings. Any other shape gives the empty stream, which apply treats as a failed
	    /// match.
	    /// </summary>
	    public Flowable EvaluateUnaryForm(Compound exp, Environment env,Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        // The (Object) casts make the nil and empty-stream checks compare by reference
	        // identity.
	        if ((Object)exp!= Compound.nil && exp.cdr== Compound.nil )
	            return EvaluateOperand(exp.car, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    /// <summary>
	    /// A non-null result from the ArrayAccessOperatorSymbol check is treated as a compound
	    /// whose tail holds the operands, and null means the form did not match.
	    /// </summary>
	    public Flowable EvaluateOperand(Sexp exp, Frame cframe, Environment env,Globals globals){
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrayAccessOperatorSymbol)) != null )
	            return EvaluateOperands(((Compound)exp).cdr, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    /// <summary>
	    /// Matches the first operand now and the rest later. The first match yields a stream, and
	    /// flatmap runs GenericInternalFunction label 1 on each of its elements, reaching call case
	    /// 1 with the saved state. Example: for operands (a b c), a is checked here and the segment
	    /// (b c) is bound through EvaluateRestForm.
	    /// </summary>
	    public Flowable EvaluateOperands(Compound exp, Frame cframe, Environment env,Globals globals){
	        if ((Object)exp != Compound.nil){
	            Flowable temp = EvaluateFirstOperand(exp.car, cframe, env,globals);
	            LogicalClosure t = this;
	            int f = 1;
	            // The order here must match call case 1, which reads state[0] as the Compound
	            // rest, state[1] as the Environment and state[2] as the Globals.
	            Object[] a = {exp.cdr,env,globals};
	            GenericInternalFunction gf = new GenericInternalFunction(t,f,a);
	            return temp.flatmap(gf);
	        }else return KStream.theEmptyStream;
	    }
	    
	    public Flowable EvaluateRestForm(Compound exp, Frame cframe, Environment env,Globals globals)
	    {
	        return  AddRestSegmentBinding(exp, exp, cframe, env,globals);
	    }
	    
	    /// <summary>
	    /// Binds NSymbol to a SegmentAtom spanning the whole remaining list, so (b c) becomes one
	    /// segment value, and an empty rest gives a segment over nil. The extended frame is the
	    /// result.
	    /// </summary>
	    public Flowable AddRestSegmentBinding(Compound exp, Compound iseg, Frame cframe,Environment env,Globals globals)
	    {
	        return  cframe = cframe.addBinding( new Binding(SymbolCatalog.NSymbol,new SegmentAtom(exp, Compound.nil)));
	    }
	    
	    /// <summary>
	    /// The first operand must pass the IdOperatorSymbol check, and its tail must then hold
	    /// exactly one element.
	    /// </summary>
	    public Flowable EvaluateFirstOperand(Sexp exp, Frame cframe, Environment env,Globals globals){
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.IdOperatorSymbol)) != null )
	            return BindSingleOperand(((Compound)exp).cdr, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    /// <summary>
	    /// Binds NameSymbol to the single element. The element is cast to Flowable, so a
	    /// non-Flowable element throws InvalidCastException. A tail of zero or several elements
	    /// fails with the empty stream.
	    /// </summary>
	    public Flowable BindSingleOperand(Compound exp, Frame cframe, Environment env,Globals globals){
	        if ((Object)exp!= Compound.nil && exp.cdr== Compound.nil ){
	            cframe = cframe.addBinding(new Binding(SymbolCatalog.NameSymbol,(Flowable)exp.car));
	            return cframe;
	        }else return KStream.theEmptyStream;
	    }
	    
	    /// <summary>
	    /// Body run after a successful id 1 match; call case 0 also reaches it through the CallX
	    /// path.
	    /// </summary>
	    public Flowable TrueResult(Environment env,Globals globals)
	    {
	        return  Globals.TRUE;
	    }
	    
	    /// <summary>
	    /// Entry matcher for id 1: a one-element argument list whose element passes the
	    /// ArrayAccessOperatorSymbol check.
	    /// </summary>
	    public Flowable EvaluateBinaryForm(Compound exp, Environment env,Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        if ((Object)exp!= Compound.nil && exp.cdr== Compound.nil )
	            return EvaluateTailForm(exp.car, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    public Flowable EvaluateTailForm(Sexp exp, Frame cframe, Environment env,Globals globals){
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.ArrayAccessOperatorSymbol)) != null )
	            return BindHeadAndRest(((Compound)exp).cdr, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    /// <summary>
	    /// Binds IdSymbol to the first element and NSymbol to a segment of the rest. Example: (p q
	    /// r) gives IdSymbol = p and NSymbol = segment (q r), (p) gives an empty segment, and ()
	    /// fails.
	    /// </summary>
	    public Flowable BindHeadAndRest(Compound exp, Frame cframe, Environment env,Globals globals){
	        if ((Object)exp != Compound.nil){
	            cframe = cframe.addBinding(new Binding(SymbolCatalog.IdSymbol,(Flowable)exp.car));
	            exp = exp.cdr;
	        }else return KStream.theEmptyStream;
	        return  AddSegmentRestBinding(exp, exp, cframe, env,globals);
	    }
	    
	    public Flowable AddSegmentRestBinding(Compound exp, Compound iseg, Frame cframe,Environment env,Globals globals)
	    {
	        return  cframe = cframe.addBinding( new Binding(SymbolCatalog.NSymbol,new SegmentAtom(exp, Compound.nil)));
	    }
	    /// <summary>
	    /// Body for id 3, reached directly from apply or through call case 3.
	    /// </summary>
	    public Flowable ReturnTrue(Environment env,Globals globals)
	    {
	        return  Globals.TRUE;
	    }
	    
	    /// <summary>
	    /// Entry matcher for id 3: a one-element list whose element passes the NewListSymbol check.
	    /// The whole tail of that form, of any length including none, is bound to S0Symbol.
	    /// </summary>
	    public Flowable EvaluateSingleForm(Compound exp, Environment env,Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        if ((Object)exp!= Compound.nil && exp.cdr== Compound.nil )
	            return EvaluateFunctorArguments(exp.car, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    public Flowable EvaluateFunctorArguments(Sexp exp, Frame cframe, Environment env,Globals globals){
	        if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolCatalog.NewListSymbol)) != null )
	            return EvaluateSegmentForm(((Compound)exp).cdr, cframe, env,globals);
	        else return KStream.theEmptyStream;
	    }
	    
	    public Flowable EvaluateSegmentForm(Compound exp, Frame cframe, Environment env,Globals globals)
	    {
	        return  AddSegmentBinding(exp, exp, cframe, env,globals);
	    }
	    
	    public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe,Environment env,Globals globals)
	    {
	        return  cframe = cframe.addBinding( new Binding(SymbolCatalog.S0Symbol,new SegmentAtom(exp, Compound.nil)));
	    }
	    
	    /// <summary>
	    /// Body for id 2. It passes IsBuiltinSymbol and the value of StSymbol to
	    /// MUtils.the_sexecuting, then applies the result to the two-element list (NameSymbol
	    /// value, ExpressionNameSymbol value) built by crossCons onto nil. Each result feeds an
	    /// ifinternalfunction whose labels 826 and 825 return into ifmethod, so the answers are
	    /// FALSE or TRUE.
	    /// </summary>
	    public Flowable ApplyAndTestResult(Environment env,Globals globals)
	    {
	        return  MUtils.the_sexecuting(SymbolCatalog.IsBuiltinSymbol,env.lookupVariable(SymbolCatalog.StSymbol)).apply(env.lookupVariable(SymbolCatalog.NameSymbol).crossCons(env.lookupVariable(SymbolCatalog.ExpressionNameSymbol).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(826,825,this,env,globals));
	    }
	    
	    /// <summary>
	    /// Entry matcher for id 0: binds XSymbol to the only argument, and any other argument count
	    /// fails.
	    /// </summary>
	    public Flowable BindSingleNameFrame(Compound exp,Environment env,Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        if ((Object)exp!= Compound.nil && exp.cdr== Compound.nil ){
	            cframe = cframe.addBinding(new Binding(SymbolCatalog.XSymbol,(Flowable)exp.car));
	            return cframe;
	        }else return KStream.theEmptyStream;
	    }
	    
	    public Flowable ReturnFalse(Environment env,Globals globals)
	    {
	        return  Globals.FALSE;
	    }
	    
	    /// <summary>
	    /// Continuation entry for GenericInternalFunction: the label selects the step and state
	    /// holds what was saved when it was built. Labels 0, 2 and 3 come from apply with state
	    /// {globals}, and they adjoin the frame at the head of arg to the captured env before
	    /// running the body. Label 1 comes from EvaluateOperands and uses arg itself as the frame.
	    /// </summary>
	    public override Flowable call(int label, Object[] state, Sexp arg){
	        Flowable res = null;
	        switch (label){
	            case 0:
	                // The adjoined environment passes through the static
	                // InternalFunction.addjoinresult before it reaches the body.
	                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	                res = TrueResult(InternalFunction.addjoinresult,(Globals)state[0]);
	                break;
	            case 1:
	                res = EvaluateRestForm((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);   
	                break;
	            case 2:
	                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	                res = ApplyAndTestResult(InternalFunction.addjoinresult,(Globals)state[0]);
	                break;
	            case 3:
	                InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
	                res = ReturnTrue(InternalFunction.addjoinresult,(Globals)state[0]);
	                break;
	        }
	        return res;
	    }
	    	
	    /// <summary>
	    /// Set by the constructor and read only by apply to select the rule. Ids outside 0 to 3
	    /// leave both res and envsolver null, so apply returns null.
	    /// </summary>
	    private int closureid = 0;
	    
	    public LogicalClosure(int cid, Environment env,Globals globals) : base(env){
	        closureid = cid;
	    }

	    /// <summary>
	    /// Without CallXOperatorSymbol as exp, only the head frame of a successful match is used
	    /// and the body result is returned directly. With CallXOperatorSymbol, the match stream is
	    /// flatmapped so each element is continued through call.
	    /// </summary>
	    public override Flowable apply(Compound args, Flowable exp, Globals globals)
	    {
	        Flowable res = null;
	        Flowable envsolver = null;

	        switch (closureid){
	            case 3:
	                envsolver = EvaluateSingleForm(args, env, globals);
	                if ((Object)envsolver != KStream.theEmptyStream)
	                    if ((Object)exp !=SymbolCatalog.CallXOperatorSymbol)
	                        res = ReturnTrue(env.adjoin((Frame)envsolver.getHead()), globals);
	                    else{
	                        Flowable t = envsolver;
	                        LogicalClosure h = this;
	                        // Label 3 routes back to call case 3, which runs ReturnTrue.
	                        int f = 3;
	                        Object[] a = {globals};
	                        GenericInternalFunction gf = new GenericInternalFunction(h,f,a);
	                        res = t.flatmap(gf);
	                    }
	                    break;
	            case 2:
	                envsolver = EvaluateUnaryForm(args, env, globals);
	                    if ((Object)envsolver != KStream.theEmptyStream)
	                        if ((Object)exp!=SymbolCatalog.CallXOperatorSymbol)
	                            res = ApplyAndTestResult(env.adjoin((Frame)envsolver.getHead()), globals);
	                        else{
	                            Flowable t = envsolver;
	                            LogicalClosure h = this;
	                            // Label 2 reaches call case 2 and ApplyAndTestResult.
	                            int f = 2;
	                            Object[] a = {globals};
	                            GenericInternalFunction gf = new GenericInternalFunction(h,f,a);
	                            res = t.flatmap(gf);
	                        }
	                    break;
	            case 1:
	                envsolver = EvaluateBinaryForm(args, env, globals);
	                if ((Object)envsolver != KStream.theEmptyStream)
	                    if ((Object)exp != SymbolCatalog.CallXOperatorSymbol)
	                        res = TrueResult(env.adjoin((Frame)envsolver.getHead()), globals);
	                    else{
	                        Flowable t = envsolver;
	                        LogicalClosure h = this;
	                        // Label 0 reaches call case 0, which runs TrueResult, the id 1 body.
	                        int f = 0;
	                        Object[] a = {globals};
	                        GenericInternalFunction gf = new GenericInternalFunction(h,f,a);
	                        res = t.flatmap(gf);
	                    }
	                    break;
	            // Id 0 has no CallX branch: a matched XSymbol frame gives FALSE directly.
	            case 0:
	                envsolver = BindSingleNameFrame(args, env, globals);
	                if ((Object)envsolver != KStream.theEmptyStream)
	                    res = ReturnFalse(env.adjoin((Frame)envsolver.getHead()), globals);
	                break;
	        }
	        
	        // A failed match falls back on exp. Under CallXOperatorSymbol the result is the empty
	        // stream, a SymbolAtom exp is returned as the result, and anything else throws
	        // OutOfTheLanguageException.
	        if ((Object)envsolver == KStream.theEmptyStream)
	            if ((Object)exp==SymbolCatalog.CallXOperatorSymbol)
	                res = KStream.theEmptyStream;
	            else
	                if (exp is SymbolAtom)
	                    res = exp;
	                else
	                    throw new OutOfTheLanguageException(exp);
	        
            return res;
	        
	    }
	    
	}
}
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.environments;

	/// <summary>
	/// Its apply chooses a rule by closureid. Id 0 reads or sets TypeSymbol through ifmethod, id 1
	/// stores its single argument into TSelfSymbol, id 2 reads TSelfSymbol, and id 3 applies
	/// GetTypeSymbol to LeftSideSymbol.
	/// </summary>
	[Serializable]
	public class VariableClosure : ClosureAtom
	{
	    /// <summary>
	    /// Branch targets for the ifinternalfunction built in ApplyWithIfResult. Label 823 returns
	    /// the current TypeSymbol value, and label 824 sets TypeSymbol to the result of applying
	    /// CalcTypeSymbol to no arguments and returns what setVariable returns.
	    /// </summary>
	    public override Flowable ifmethod(int label,Environment env,Globals globals)
	    {
	        Flowable res = null;
	        switch (label){
	            case 823:
	                res = env.lookupVariable(SymbolCatalog.TypeSymbol);   
	                break;
	            case 824:
	                res = env.setVariable(SymbolCatalog.TypeSymbol,env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil,null,globals));   
	                break;
	        }
	        return res;
	    }
	    
	    /// <summary>
	    /// Body for id 3: applies the value of GetTypeSymbol to a one-element list holding the
	    /// value of LeftSideSymbol.
	    /// </summary>
	    public Flowable InvokeWithArguments(Environment env,Globals globals)
	    {
	        return  env.lookupVariable(SymbolCatalog.GetTypeSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(Compound.nil),null,globals);
	    }
	    
	    public Flowable LookupTargetVariable(Environment env,Globals globals)
	    {
	        return  env.lookupVariable(SymbolCatalog.TSelfSymbol);
	    }
	    
	    /// <summary>
	    /// Matcher for id 1: binds MeSymbol to the only argument, so that SetTargetFromName can
	    /// copy it into TSelfSymbol once the frame is adjoined.
	    /// </summary>
	    public Flowable BindNameFrame(Compound exp, Environment env,Globals globals)
	    {
	        Frame cframe = PairFrame.nil;
	        if ((Object)exp!= Compound.nil && exp.cdr== Compound.nil ){
	            cframe = cframe.addBinding(new Binding(SymbolCatalog.MeSymbol,(Flowable)exp.car));
	            return cframe;
	        }else return KStream.theEmptyStream;
	    }
	    
	    public Flowable SetTargetFromName(Environment env,Globals globals)
	    {
	        return  env.setVariable(SymbolCatalog.TSelfSymbol,env.lookupVariable(SymbolCatalog.MeSymbol));
	    }
	    
	    /// <summary>
	    /// Body for id 0: applies NullPredicateSymbol to the current TypeSymbol value and picks
	    /// ifmethod label 824 or 823 from the result. TypeSymbol is therefore either computed from
	    /// CalcTypeSymbol and stored, or returned as it is.
	    /// </summary>
	    public Flowable ApplyWithIfResult(Environment env,Globals globals)
	    {
	        return  env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(824,823,this,env,globals));
	    }
	    
	    /// <summary>
	    /// Set by the constructor and read only by apply. Ids outside 0 to 3 leave res and
	    /// envsolver null, so apply returns null.
	    /// </summary>
	    private int closureid = 0;
	    
	    public VariableClosure(int cid, Environment env,Globals globals) : base(env){
	        closureid = cid;
	    }
	    
	    /// <summary>
	    /// Ids 0, 2 and 3 take no arguments: an empty args list matches with the empty frame, and
	    /// anything else fails. Id 1 needs exactly one argument. Unlike LogicalClosure, a match
	    /// never branches on CallXOperatorSymbol, so the body always runs directly.
	    /// </summary>
	    public override Flowable apply(Compound args, Flowable exp, Globals globals)
	    {
	        Flowable res = null;
	        Flowable envsolver = null;

	        switch (closureid){
	            case 3:
	                if ((Object)args== Compound.nil){
	                    envsolver = PairFrame.nil;
	                    res = InvokeWithArguments(env.adjoin((Frame)envsolver.getHead()), globals);
	                }else
	                    envsolver = KStream.theEmptyStream;
	                    break;
	            case 2:
	                if ((Object)args== Compound.nil){
	                    envsolver = PairFrame.nil;
	                    res = LookupTargetVariable(env.adjoin((Frame)envsolver.getHead()), globals);
	                }else
	                    envsolver = KStream.theEmptyStream;
	                    break;
	            case 1:
	                envsolver = BindNameFrame(args, env, globals);
	                    if ((Object)envsolver != KStream.theEmptyStream)
	                        res = SetTargetFromName(env.adjoin((Frame)envsolver.getHead()), globals);
	                    break;
	            case 0:
	                if ((Object)args== Compound.nil){
	                    envsolver = PairFrame.nil;
	                    res = ApplyWithIfResult(env.adjoin((Frame)envsolver.getHead()), globals);
	                }else
	                    envsolver = KStream.theEmptyStream;
	                    break;
	        }
	        
	        // This is the same fallback as in LogicalClosure: the empty stream under
	        // CallXOperatorSymbol, exp itself when it is a SymbolAtom, and otherwise
	        // OutOfTheLanguageException.
	        if ((Object)envsolver == KStream.theEmptyStream)
	            if ((Object)exp==SymbolCatalog.CallXOperatorSymbol)
	                res = KStream.theEmptyStream;
	            else
	                if (exp is SymbolAtom)
	                    res = exp;
	                else
	                    throw new OutOfTheLanguageException(exp);
	        
            return res;
	        
	    }
	    
	}
}
