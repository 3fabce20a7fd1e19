/*
 * Builds an operator expression type that joins its two operands into a string.
 * LibraryConstructor's match binds the two operands, and its execbody fills the environment with
 * procedures and state slots in a set order. ProcedureClosure2 supplies four procedures that share
 * that environment: one sets the self slot, one reads it back, one renders left and right as a
 * string, and one caches the computed type in the type slot. Each closure chooses its body by the
 * id it was given when created.
 */
using System;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{

    /// <summary>
    /// One class serves four procedures; the closure id passed to the constructor selects the body
    /// in apply.
    /// </summary>
    [Serializable]
    public  class ProcedureClosure2 : ClosureAtom
    {
        #region PARSE OBJECTS
        /// <summary>
        /// Callback used by the ifinternalfunction created in MapOverStoredItems: label 603 returns
        /// the cached type value, and label 604 computes it by calling CalcType with no arguments
        /// and stores the result in the type slot.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable result = null;
            switch(label)
            {
                case 603:
                    result = env.lookupVariable(KnownSymbols.TypeKeyword);
                break;
                case 604:
                    result = env.setVariable(KnownSymbols.TypeKeyword, env.lookupVariable(KnownSymbols.CalcType).apply(Compound.nil, null, globals));
                break;
            }                
            return result;
        }
        #endregion
        
        /// <summary>
        /// Calls StringAppend on a four-element argument list built by nested crossCons: the
        /// tostring* form of LeftSide, DotOp, the tostring* form of RightSide, then SpaceText.
        /// LeftSide and RightSide must already be bound, which match does.
        /// </summary>
        public Flowable BuildNestedApplication(Environment env, Globals globals){ return 
        env.lookupVariable(KnownSymbols.StringAppend).apply( env.lookupVariable(KnownSymbols.TostringStar).apply( env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil), null, globals).crossCons( ((Sexp) OperatorTokens.DotOp).crossCons( env.lookupVariable(KnownSymbols.TostringStar).apply( env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil), null, globals).crossCons( ((Sexp) OperatorTokens.SpaceText).crossCons(Compound.nil) ) ) ), null, globals)
;
    }public Flowable ReadStoredFrames(Environment env, Globals globals){ return 
        env.lookupVariable(KnownSymbols.TSelf)
;
    }public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){ Frame result = PairFrame.nil;
                // Accepts exactly one argument: a non-empty list whose cdr is nil. It returns a
                // frame that binds Me to that argument; zero arguments or two or more give the
                // empty stream.
                if ((object)exp != (object)Compound.nil && (object)exp.cdr == (object)Compound.nil)
                {
                    result = result.addBinding(new Binding(KnownSymbols.Me,(Flowable)exp.car));
                    return result;
                }
                else return KStream.theEmptyStream;
    }public Flowable StoreBoundArgument(Environment env, Globals globals){ return 
        env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me))
;
    }public Flowable MapOverStoredItems(Environment env, Globals globals){ return 
        env.lookupVariable(KnownSymbols.NullQuestion).apply(env.lookupVariable(KnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(
    new ifinternalfunction( 604, 603, this, env, globals))
;
    }

        /// <summary>
        /// Selects the body in apply; it is fixed at construction.
        /// </summary>
        private int closureid = 0;

        public ProcedureClosure2(int cid, Environment env, Globals globals) : base(env) 
        {
            closureid = cid;
        }
        /// <summary>
        /// Runs the body chosen by closureid and returns its result. For an id outside 0 to 3, the
        /// result stays null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable resultObject = null;
            switch (closureid)
            {
                // Ids 3, 2 and 0 accept only an empty argument list and then run their body in the
                // environment adjoined with an empty frame.
                case 3:
                    if ((object)args == (object)Compound.nil)
                    {
                        resultObject = PairFrame.nil;
                        result = BuildNestedApplication(env.adjoin((Frame)resultObject.getHead()), globals);
                    }
                    else resultObject = KStream.theEmptyStream;
                    break;
                case 2:
                    if ((object)args == (object)Compound.nil)
                    {
                        resultObject = PairFrame.nil;
                        result = ReadStoredFrames(env.adjoin((Frame)resultObject.getHead()), globals);
                    }
                    else resultObject = KStream.theEmptyStream;
                    break;
                case 1:
                    resultObject = BindSingleArgument(args, env, globals);
                    // Id 1 binds Me through BindSingleArgument, and its body copies Me into the
                    // self slot.
                    if (resultObject != KStream.theEmptyStream) result = StoreBoundArgument(env.adjoin((Frame)resultObject.getHead()), globals);
                    break;
                case 0:
                    if ((object)args == (object)Compound.nil)
                    {
                        resultObject = PairFrame.nil;
                        result = MapOverStoredItems(env.adjoin((Frame)resultObject.getHead()), globals);
                    }
                    else resultObject = KStream.theEmptyStream;
                    break;
            }

            // A failed argument match is handled here. CallXOperator turns it into the empty
            // stream, any other symbol is returned unchanged, and any other expression raises
            // OutOfTheLanguageException.
            if (resultObject == KStream.theEmptyStream)
                if ((object)exp == (object)KnownSymbols.CallXOperator) result = KStream.theEmptyStream;
                else if (exp is SymbolAtom) result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
            
        }
    }

    [Serializable]
    public  class LibraryConstructor : TypeConstructor
    {
        #region PARSE OBJECTS
        #endregion
        
        /// <summary>
        /// The order matters. InstallHandlers calls Myself, so InstallFrameProcedures must define
        /// Myself first. CalcType is defined last, but GetExpType looks it up only when it runs.
        /// </summary>
        public override void execbody(Environment env, Globals globals)
    {
        this.InstallVariableProcedure(env, globals).forceAllSolutions();
this.InstallFrameProcedures(env, globals).forceAllSolutions();
this.InstallHandlers(env, globals).forceAllSolutions();
env.defineVariable(KnownSymbols.CalcType,(Flowable) new PatternClosure(2, env, globals));
env.defineVariable(KnownSymbols.Trans,(Flowable) new PatternClosure(3, env, globals));
    }public Flowable InstallHandlers(Environment env, Globals globals){ 
        // Applies Myself to the one-element list holding Self's value, which stores that value in
        // the self slot before the remaining handlers are defined.
        env.lookupVariable(KnownSymbols.Myself).apply( env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions()
;
((Sexp)
        env.defineVariable(KnownSymbols.TostringName,(Flowable) new ProcedureClosure2(3, env, globals))).forceAllSolutions();
((Sexp)
        env.defineVariable(KnownSymbols.UpdateOper,(Flowable) new PatternClosure(0, env, globals))).forceAllSolutions();
return         env.defineVariable(KnownSymbols.ToType,(Flowable) new PatternClosure(1, env, globals))
;
    }public Flowable InstallFrameProcedures(Environment env, Globals globals){ 
            ((Sexp)
        env.defineVariable(KnownSymbols.TSelf,(Flowable) Compound.nil)).forceAllSolutions();
((Sexp)
        env.defineVariable(KnownSymbols.Myself,(Flowable) new ProcedureClosure2(1, env, globals))).forceAllSolutions();
((Sexp)
        env.defineVariable(KnownSymbols.MyType,(Flowable) Compound.nil)).forceAllSolutions();
return         env.defineVariable(KnownSymbols.Clone,(Flowable) new ProcedureClosure2(2, env, globals))
;
    }public Flowable InstallVariableProcedure(Environment env, Globals globals){ 
            ((Sexp)
        env.defineVariable(KnownSymbols.TypeKeyword,(Flowable) Compound.nil)).forceAllSolutions();
return         env.defineVariable(KnownSymbols.GetExpType,(Flowable) new ProcedureClosure2(0, env, globals))
;
    }
        /// <summary>
        /// Matches only a two-element expression. For example, (a b) binds LeftSide to a and
        /// RightSide to b; any other length yields the empty stream.
        /// </summary>
        public override Flowable match(Compound exp, Environment env, Globals globals)
        {
            Frame result = PairFrame.nil;
            if (exp.Length() == 2)
            {
                result = result.addBinding(new Binding(KnownSymbols.LeftSide, (Flowable)exp.car));
                exp = exp.cdr;
                result = result.addBinding(new Binding(KnownSymbols.RightSide, (Flowable)exp.car));
                exp = exp.cdr;
                return result;
            }
            else return KStream.theEmptyStream;
        }

        /// <summary>
        /// Registers under the DollarStrConcat functor.
        /// </summary>
        public LibraryConstructor(Environment e, Globals g) : base( KnownSymbols.DollarStrConcat )
        {
         env = e;
         globals = g;
         type = KnownSymbols.VjExpression;
         // The instance is also bound under VjExpression in the given environment, in addition to
         // any binding DefineConstructor makes.
         e.defineVariable(KnownSymbols.VjExpression, this);
        }
        
        /// <summary>
        /// Binds the functor to a new constructor; constructing it also defines VjExpression in the
        /// same environment.
        /// </summary>
        public static Flowable DefineConstructor (SymbolAtom functor, Environment env, Globals globals)
            {
                return env.defineVariable(functor, (Flowable) new LibraryConstructor(env, globals));
            }
    }
}
