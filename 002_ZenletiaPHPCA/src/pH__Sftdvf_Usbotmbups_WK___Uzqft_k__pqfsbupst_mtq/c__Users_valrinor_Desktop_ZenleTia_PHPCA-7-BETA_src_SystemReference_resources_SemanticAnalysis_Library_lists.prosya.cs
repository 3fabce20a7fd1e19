/*
 * Builds a runtime type whose instances are two-part expressions, and fills each instance's
 * environment with its operations. ModuleType registers itself under its type symbol. Its match
 * accepts only two-element expressions and binds the halves as LeftSide and RightSide. execbody
 * then defines slots and closures in the instance environment. The three Define methods must run
 * in order: DefineProcedureBindings calls the Myself closure and writes TSelf, and both are
 * defined by DefineArgumentBindings. ProcedureClosure holds four behaviours, chosen by an id fixed
 * at construction; each reads or writes slots in the environment it captured.
 */
using System;
using ArrayList = System.Collections.ArrayList;
using HashMap = System.Collections.Hashtable;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.chaineds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.compiler;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
{
[System.Serializable]
public class ModuleType : TypeConstructor {
    /// <summary>
    /// Binds functor in env to a fresh ModuleType built over that same environment, and returns the
    /// result of that definition.
    /// </summary>
    public static Flowable DefineConstructor (SymbolAtom functor, Environment env, Globals globals) {
       return env.defineVariable( functor, new ModuleType( env, globals ) );
    }

    /// <summary>
    /// Besides storing the environment, defines the VjExpression symbol in it as this instance, so
    /// the type can also be found by that name.
    /// </summary>
    public ModuleType (Environment e, Globals g) : base(KnownSymbols.DollarOr) {
       env=e;
       globals=g;
       type=KnownSymbols.VjExpression;
       e.defineVariable( KnownSymbols.VjExpression, this );
    }

    public override Flowable match
    (Compound exp, Environment env, Globals globals) {
   // Yields one frame binding LeftSide and RightSide when exp has exactly two elements: (a b)
   // gives LeftSide=a and RightSide=b. Any other length gives the empty stream, meaning no match.
   Frame left=PairFrame.nil;
         if (exp.Length()==2) {
          left=left.addBinding(new Binding(KnownSymbols.LeftSide, (Flowable)exp.car));
          exp=exp.cdr;
          left=left.addBinding(new Binding(KnownSymbols.RightSide, (Flowable)exp.car));
          exp=exp.cdr;
          return left;
         } else
        return KStream.theEmptyStream;
    }
    /// <summary>
    /// Each forceAllSolutions runs the returned flowable to completion before the next step, so
    /// every earlier binding exists when a later step reads it.
    /// </summary>
    public override void execbody (Environment env, Globals globals) {
       DefineLoadBinding(env,globals).forceAllSolutions();
       DefineArgumentBindings(env,globals).forceAllSolutions();
       DefineProcedureBindings(env,globals).forceAllSolutions();
       // TypeKeyword, first defined as nil by DefineLoadBinding, is overwritten here with the
       // result of calling DollarBoolean with no arguments.
       env.setVariable( KnownSymbols.TypeKeyword, env.lookupVariable( KnownSymbols.DollarBoolean ).apply((Compound)Compound.nil, null, globals )).forceAllSolutions();
       env.defineVariable( KnownSymbols.Trans, new RuleClosure13(2, env, globals));
        }
    public Flowable DefineLoadBinding (Environment env, Globals globals) {
        ((Sexp)env.defineVariable( KnownSymbols.TypeKeyword, Compound.nil )).forceAllSolutions();
        // GetExpType (closure 0) reads TypeKeyword and may write it, so TypeKeyword is defined
        // first.
        return env.defineVariable( KnownSymbols.GetExpType, new ProcedureClosure(0, env, globals));
    }
    public Flowable DefineArgumentBindings (Environment env, Globals globals) {
        ((Sexp)env.defineVariable( KnownSymbols.TSelf, Compound.nil )).forceAllSolutions();
        ((Sexp)env.defineVariable( KnownSymbols.Myself, new ProcedureClosure(1, env, globals))).forceAllSolutions();
        ((Sexp)env.defineVariable( KnownSymbols.MyType, Compound.nil )).forceAllSolutions();
        // Myself (closure 1) writes TSelf and Clone (closure 2) reads it, so TSelf is defined
        // before both.
        return env.defineVariable( KnownSymbols.Clone, new ProcedureClosure(2, env, globals));
    }
    public Flowable DefineProcedureBindings (Environment env, Globals globals) {
        // Calls Myself with the single argument Self, which stores Self into TSelf; this needs
        // DefineArgumentBindings to have run already.
        env.lookupVariable( KnownSymbols.Myself ).apply((Compound)env.lookupVariable( KnownSymbols.Self ).crossCons( Compound.nil ), null, globals ).forceAllSolutions();
        ((Sexp)env.defineVariable( KnownSymbols.TostringName, new ProcedureClosure(3, env, globals))).forceAllSolutions();
        ((Sexp)env.defineVariable( KnownSymbols.UpdateOper, new RuleClosure13(0, env, globals))).forceAllSolutions();
        return env.defineVariable( KnownSymbols.ToType, new RuleClosure13(1, env, globals));
    }
}//ModuleType


[System.Serializable]
public class ProcedureClosure : ClosureAtom {
    /// <summary>
    /// Used by closure 1: copies the value bound to Me by BindSingleArgument's frame into TSelf.
    /// </summary>
    public Flowable StoreArgument (Environment env, Globals globals) {
        return env.setVariable( KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me));
    }
    public Flowable LookupResult (Environment env, Globals globals) {
        return env.lookupVariable( KnownSymbols.TSelf );
    }
    public Flowable FlatMapLoad (Environment env, Globals globals) {
        // Closure 0: tests TypeKeyword with NullQuestion and flat-maps the outcome into ifmethod's
        // labels 692 and 691. Either the type is computed by CalcType and stored, or the stored
        // value is returned.
        return env.lookupVariable( KnownSymbols.NullQuestion ).apply((Compound)env.lookupVariable( KnownSymbols.TypeKeyword ).crossCons( Compound.nil ), null, globals ).flatmap(new ifinternalfunction( 692, 691, this, env, globals ));
    }
    public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals) {
        Frame left=PairFrame.nil;
     // Accepts exactly one argument. An empty list, or a list of two or more, yields the empty
     // stream, which apply treats as a mismatch.
     if (exp!=Compound.nil&&exp.cdr==Compound.nil) {
          left=left.addBinding(new Binding(KnownSymbols.Me, (Flowable)exp.car));
          return left;
     } else
        return KStream.theEmptyStream;
    }
    public Flowable EvaluateBody (Environment env, Globals globals) {
        // Closure 3 appends four parts into one string: the printed LeftSide, the LogicalOrOp
        // token, the printed RightSide and the SpaceText token.
        return env.lookupVariable( KnownSymbols.StringAppend ).apply( env.lookupVariable( KnownSymbols.TostringStar ).apply((Compound)env.lookupVariable( KnownSymbols.LeftSide ).crossCons( Compound.nil ), null, globals ).crossCons( ((Sexp)OperatorTokens.LogicalOrOp).crossCons( env.lookupVariable( KnownSymbols.TostringStar ).apply((Compound)env.lookupVariable( KnownSymbols.RightSide ).crossCons( Compound.nil ), null, globals ).crossCons( ((Sexp)OperatorTokens.SpaceText).crossCons( Compound.nil )) )), null, globals );
    }
    /// <summary>
    /// Branch bodies for FlatMapLoad; any label other than these two returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) { Flowable _ret=null; switch(label) {
    case (691): return env.lookupVariable( KnownSymbols.TypeKeyword );
    case (692): return env.setVariable( KnownSymbols.TypeKeyword, env.lookupVariable( KnownSymbols.CalcType ).apply((Compound)Compound.nil, null, globals ));
        } return _ret;}
    /// <summary>
    /// Set at construction and never changed; selects the case in apply.
    /// </summary>
    private int closureid = 0;
    public ProcedureClosure(int cid, Environment env, Globals globals) : base(env) { closureid=cid; }
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
        { Flowable left=null;
        Flowable ret=null;
        switch (closureid) {
    // Cases 0, 2 and 3 take no arguments; passing any argument sets left to the empty stream.
    case 0: if (args==Compound.nil) {
          left=PairFrame.nil;
          ret=FlatMapLoad( env.adjoin((Frame)left.getHead()), globals );
        } else left=KStream.theEmptyStream;
        break;
    case 1: left=BindSingleArgument(args, env, globals);
        if (left!=KStream.theEmptyStream) ret=StoreArgument( env.adjoin((Frame)left.getHead()), globals );
        break;
    case 2: if (args==Compound.nil) {
          left=PairFrame.nil;
          ret=LookupResult( env.adjoin((Frame)left.getHead()), globals );
        } else left=KStream.theEmptyStream;
        break;
    case 3: if (args==Compound.nil) {
          left=PairFrame.nil;
          ret=EvaluateBody( env.adjoin((Frame)left.getHead()), globals );
        } else left=KStream.theEmptyStream;
        break;
        }
        // On an argument mismatch, exp equal to CallXOperator yields the empty stream; this is
        // checked before the SymbolAtom case. Any other symbol is returned unchanged, and anything
        // else raises OutOfTheLanguageException.
        if (left==KStream.theEmptyStream) {
        if (exp==KnownSymbols.CallXOperator) {
        return KStream.theEmptyStream;  }
        if (exp is SymbolAtom) {
        return exp;  }
        throw new OutOfTheLanguageException( exp ); }
        return ret; }
}//ProcedureClosure
}
