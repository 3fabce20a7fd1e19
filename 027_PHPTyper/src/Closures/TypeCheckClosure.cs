/*
 * Runs one of two type checks as a closure the runtime can apply, chosen by the id given at
 * construction. With id 1 the single argument is a class name, and the result is TRUE only when a
 * class lookup returns non-null and the builtin test on it and TypeName is false. With id 0 the
 * single argument must be a symbol-table key. Its external type is fetched into Defs, the symbol
 * is passed to SetExtSymboltableType, and the head of Defs is converted and matched against class
 * and instance forms. Branches of the lazy Flowable results continue through numbered labels in
 * ifmethod, and deferred matching re-enters through call.
 */
using System;


using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Closures
{
    /// <summary>
    /// A ClosureAtom the runtime applies like a function. closureid, fixed by the constructor,
    /// picks which argument pattern and check chain apply uses.
    /// </summary>
    [System.Serializable()]
    public class TypeCheckClosure: ClosureAtom
    {
        /// <summary>
        /// Continuation targets for ifinternalfunction. Each pair passed to it is (label run when
        /// the tested value is true, label run when false), as the 605/606 and 607/608 pairs show.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            switch(label)
            {
                // 613/614 follow RunChecks' first test: 614 runs only when the class lookup was
                // non-null, and 613 yields FALSE otherwise.
                case 613:
                    return Globals.FALSE;
                // IsBuiltin gets the arguments (ClassnameText TypeName). Its answer is inverted by
                // 609/610, so a builtin class gives FALSE and a non-builtin one TRUE.
                case 614:
                    return MUtils.the_sexecuting(TyperSymbols.IsBuiltin, env.lookupVariable(TyperSymbols.SymbolSource)).apply(env.lookupVariable(TyperSymbols.ClassnameText).crossCons(env.lookupVariable(TyperSymbols.TypeName).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(610, 609, this, env, globals));
                // 611/612 invert IsNull of the class lookup: a null class becomes FALSE, any other
                // value TRUE.
                case 611:
                    return Globals.TRUE;
                case 612:
                    return Globals.FALSE;
                case 609:
                    return Globals.TRUE;
                case 610:
                    return Globals.FALSE;
                // 607/608 follow DefineAndCheck's IsNull test on Defs: empty definitions end with
                // EmptyText, otherwise their head is checked.
                case 607:
                    return CheckHead(env , globals);
                case 608:
                    return ConstantAtoms.EmptyText;
                case 605:
                    // Label 605 runs when CheckExpression fails, i.e. the converted type is not a
                    // class form. It records the type together with its GetInitial value, wrapped
                    // by RestKeyword; label 606 records a class form's bare type.
                    return env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.Convertedtype).crossCons(env.lookupVariable(TyperSymbols.GetInitial).apply(env.lookupVariable(TyperSymbols.Convertedtype).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
                case 606:
                    return env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.Convertedtype).crossCons(Compound.nil), null, globals);
            }
            // Reached for any label outside 605–614.
            return null;
        }
    
        /// <summary>
        /// Accepts exactly one argument and binds it as ClassnameText in a fresh frame. For args
        /// (Foo) the frame holds ClassnameText = Foo, while () or (Foo Bar) return the empty
        /// stream, which apply treats as a failed match.
        /// </summary>
        public Flowable BindArgument(Compound exp, Environment env, Globals globals)
        {
            Frame tmpenv = PairFrame.nil;
            if (exp != Compound.nil)
            {
                if(exp.cdr == Compound.nil)
                {
                    tmpenv = tmpenv.addBinding(new Binding(TyperSymbols.ClassnameText, exp.car));
                    return tmpenv; 
                }
                else
                    return KStream.theEmptyStream;
            }
            return KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Chains two boolean steps: IsNull of the GetClass lookup on ClassnameText is flipped by
        /// labels 611/612, then 613/614 either stop with FALSE or ask IsBuiltin. The result is TRUE
        /// only for a class that is found and not builtin.
        /// </summary>
        public Flowable RunChecks(Environment env, Globals globals)
        {return 			env.lookupVariable(TyperSymbols.IsNull).apply(
             MUtils.the_sexecuting(TyperSymbols.GetClass, env.lookupVariable(TyperSymbols.SymbolSource)).apply(env.lookupVariable(TyperSymbols.ClassnameText).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(612, 611, this, env, globals)).flatmap(new ifinternalfunction(614, 613, this, env, globals));
        }
    
        /// <summary>
        /// Same single-argument pattern as BindArgument, but the argument must also pass
        /// AMHelper.isType against TsymtableKey before it is bound as Symb. Any other shape or type
        /// gives the empty stream.
        /// </summary>
        public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals)
        {
            Frame tmpenv = PairFrame.nil;
            if (exp != Compound.nil)
            {
                if(exp.cdr == Compound.nil)
                {
                    if (AMHelper.isType(TyperSymbols.TsymtableKey, exp.car, env, globals))
                        tmpenv = tmpenv.addBinding(new Binding(TyperSymbols.Symb, exp.car));
                    else
                        return KStream.theEmptyStream;
                    return tmpenv; 
                }
                else
                    return KStream.theEmptyStream;
            }
            return KStream.theEmptyStream;
        }
    
        /// <summary>
        /// Stores the external type of Symb in Defs before SetExtSymboltableType is called with
        /// Symb itself. Both calls are forced so their effects happen here and not when a stream is
        /// read. IsNull on Defs then routes to label 608 or 607.
        /// </summary>
        public Flowable DefineAndCheck(Environment env, Globals globals)
        {env.defineVariable(TyperSymbols.Defs, env.lookupVariable(TyperSymbols.GetExtSymbType).apply(env.lookupVariable(TyperSymbols.Symb).crossCons(Compound.nil),null,globals)).forceAllSolutions();
        						env.lookupVariable(TyperSymbols.SetExtSymboltableType).apply(env.lookupVariable(TyperSymbols.Symb).crossCons(Compound.nil),null,globals).forceAllSolutions();
        						return  		env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Defs).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(608, 607, this, env, globals));
        }
    
        /// <summary>
        /// Binds the first element of Defs as TypeWord and continues in CheckBody with that binding
        /// adjoined. The else branch runs only if AddExpression yields the empty stream.
        /// </summary>
        public Flowable CheckHead(Environment env, Globals globals)
        {var exp = env.lookupVariable(TyperSymbols.Defs).getHead();
            Flowable tmpenv = null;
            var env_ref1 = PairFrame.nil;if ((tmpenv = AddExpression(exp,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin(tmpenv.getHead() as Frame);
                return CheckBody(env, globals);
            }
            else
            {
            tmpenv = PairFrame.nil;
            return ConstantAtoms.EmptyText;
            }
        }
    
        /// <summary>
        /// Builds Convertedtype by applying Converttype to TypeWord followed by the elements of
        /// ResolveHeadType's result, then tests its head with CheckExpression. Forcing makes label
        /// 605 or 606 record the type before EmptyText is returned.
        /// </summary>
        public Flowable CheckBody(Environment env, Globals globals)
        {env.defineVariable(TyperSymbols.Convertedtype, env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.TypeWord).crossCons(ResolveHeadType(env,globals).crossAppend(Compound.nil)),null,globals)).forceAllSolutions();
        						CheckExpression(env,globals).flatmap(new ifinternalfunction(606, 605, this, env, globals)).forceAllSolutions();
        						return  		ConstantAtoms.EmptyText;
        }
    
        /// <summary>
        /// TRUE when the interleaved class/instance match on the head of Convertedtype gives
        /// anything but the empty stream. The match bindings are discarded.
        /// </summary>
        public  Flowable CheckExpression(Environment env, Globals globals)
        {var exp = env.lookupVariable(TyperSymbols.Convertedtype).getHead();
            Flowable tmpenv = null;
            var env_ref1 = PairFrame.nil;if ((tmpenv = InterleaveChecks(exp,env_ref1,env,globals)) != KStream.theEmptyStream)
            return Globals.TRUE;
            else
            {
            tmpenv = PairFrame.nil;
            return Globals.FALSE;
            }
        }
    
        /// <summary>
        /// Tries the ClassKeyword form first and lazily merges in the InstanceKeyword form. The
        /// GenericPromise with number 0 is resolved through call, which runs ExpandSexp with the
        /// same values.
        /// </summary>
        public  Flowable InterleaveChecks(Sexp exp, Frame cframe, Environment env, Globals globals)
        {var env_ref = cframe;
            Flowable tmpenv = null;
            
            tmpenv = ExpandHead(exp,cframe,env,globals);
            
            var moutput = tmpenv;
            var mobj = this;
            int mcnum = 0;
            // The element order must match the casts in call case 0.
            object[] mcenv = new object[4];
                mcenv[0] = exp;
                mcenv[1] = env_ref;
                mcenv[2] = env;
                mcenv[3] = globals;
            return moutput.interleave(new GenericPromise(mobj, mcnum, mcenv));
        }
    
        public Flowable ExpandSexp(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            return ExpandExpression(exp,cframe,env,globals);
        }
        /// <summary>
        /// Matches an expression whose functor is InstanceKeyword and binds the rest of the form as
        /// segment R. Any other expression gives the empty stream.
        /// </summary>
        public Flowable ExpandExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null)
                return ExpandCdr(((Compound)exp).cdr,cframe,env,globals);
            return KStream.theEmptyStream;
        }
    
        public Flowable ExpandCdr(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return AddSegment(exp,exp,cframe,env,globals);
        }
    
        public  Flowable AddSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
          // The whole list after the functor becomes one segment value under R.
          return cframe.addBinding(new Binding(TyperSymbols.R, new SegmentAtom(exp, Compound.nil)));
        }
    
        /// <summary>
        /// Counterpart of ExpandExpression for ClassKeyword forms, binding the rest of the form as
        /// segment S.
        /// </summary>
        public  Flowable ExpandHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null)
                return ExpandHeadTail(((Compound)exp).cdr,cframe,env,globals);
            return KStream.theEmptyStream;
        }
    
        public Flowable ExpandHeadTail(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            return AddHeadSegment(exp,exp,cframe,env,globals);
        }
    
        public  Flowable AddHeadSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
        {
          return cframe.addBinding(new Binding(TyperSymbols.S, new SegmentAtom(exp, Compound.nil)));
        }
    
        /// <summary>
        /// Reads the head of Symb. An AmpersandType form with exactly one argument has Segment
        /// applied to that argument (Name), and anything else gets Segment with no arguments. The
        /// result supplies the arguments after TypeWord in CheckBody.
        /// </summary>
        public Flowable ResolveHeadType(Environment env, Globals globals)
        {var exp = env.lookupVariable(TyperSymbols.Symb).getHead();
            Flowable tmpenv = null;
            var env_ref1 = PairFrame.nil;if ((tmpenv = MatchHead(exp,env_ref1,env,globals)) != KStream.theEmptyStream)
            {
                env = env.adjoin(tmpenv.getHead() as Frame);
                return env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Name).crossCons(Compound.nil),null,globals);
            }
            else
            {
            tmpenv = PairFrame.nil;
            env = env.adjoin(tmpenv.getHead() as Frame);
            return env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil,null,globals);
            }
        }
    
        /// <summary>
        /// Only AmpersandType forms reach BindHeadVariable, and others give the empty stream.
        /// </summary>
        public  Flowable MatchHead(Sexp exp, Frame cframe, Environment env, Globals globals)
        {
            if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.AmpersandType)) != null)
                return BindHeadVariable(((Compound)exp).cdr,cframe,env,globals);
            return KStream.theEmptyStream;
        }
        /// <summary>
        /// Binds Name to the only argument. Zero or several arguments give the empty stream, so
        /// ResolveHeadType falls back to Segment with no arguments.
        /// </summary>
        public Flowable BindHeadVariable(Compound exp, Frame cframe, Environment env, Globals globals)
        {
            if (exp != Compound.nil)
            {
                if(exp.cdr == Compound.nil)
                {
                    cframe = cframe.addBinding(new Binding(TyperSymbols.Name, exp.car));
                    return cframe; 
                }
                else
                    return KStream.theEmptyStream;
            }
            return KStream.theEmptyStream;
        }
       /// <summary>
       /// Binds expr as TypeWord whatever its shape.
       /// </summary>
       public  Flowable AddExpression(Sexp expr, Frame cframe, Environment env, Globals globals)
        {  
            cframe = cframe.addBinding(new Binding(TyperSymbols.TypeWord, expr));
            return cframe;
        }
    
        
        /// <summary>
        /// Resumes deferred work from GenericPromise objects made here. Label 0 is the
        /// instance-form match queued by InterleaveChecks, with state (exp, frame, env, globals).
        /// </summary>
        public override Flowable call(int label, Object[] state, Sexp arg)
        {
            switch(label)
            {
                case 0:
                	return ExpandSexp((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
            }
            return null;
        }
        /// <summary>
        /// Selects the entry behaviour in apply: 1 for the class-name check, 0 for the symbol-table
        /// check.
        /// </summary>
        int closureid = 0;
        
        public TypeCheckClosure(int cid, Environment env, Globals globals) : base(env) { closureid = cid; }
    
        /// <summary>
        /// Binds the arguments by the pattern for closureid. If that succeeds, it runs the matching
        /// check in the closure's environment extended with the new frame.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable ret = null;
            Flowable tmp = null;
            switch(closureid)
            {
                case 1:
                    tmp = BindArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        ret = RunChecks(env.adjoin(tmp.getHead() as Frame), globals);
                    break;
                case 0:
                    tmp = BindTypedArgument(args, env, globals);
                    if (tmp != KStream.theEmptyStream)
                        ret = DefineAndCheck(env.adjoin(tmp.getHead() as Frame), globals);
                    break;
            }
            // When the arguments do not fit the pattern, the Callxoperator marker yields the empty
            // stream. Any other symbol is returned as the result, and anything else raises
            // OutOfTheLanguageException.
            if (tmp == KStream.theEmptyStream)
                if (exp == TyperSymbols.Callxoperator)
                    ret = KStream.theEmptyStream;
                else if (exp is SymbolAtom)
                    ret = exp;
                else throw new OutOfTheLanguageException(exp);
            return ret;
        }
    }
}
