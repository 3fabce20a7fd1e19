/*
 * Implements a two-operand expression type whose constructor is registered under the
 * DollarNotEqualEqual functor, along with the closures that serve as its members.
 * PrimitiveRule29.match splits an operand list into LeftSide and RightSide bindings. execbody then
 * fills the instance environment with type, self, clone, string and conversion members, mostly
 * PrimitiveRule29Closure objects that share that environment and pick a body by closure id.
 * OperandTypeClosure works on the same LeftSide, RightSide and Self variables for either a CSharp
 * marker or a Scope argument. Each closure matches its arguments into a frame, runs its body in
 * the environment extended with that frame, and falls back through the same failure rule when
 * matching fails.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.evaluator.memory;
using Zenletia.Kablok.Runtime.evaluator.debugging;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq 
{
  /// <summary>
  /// Member closure of a PrimitiveRule29 instance; the id passed at construction (0 to 3, assigned
  /// in the Define*Members methods) selects which argument check and body apply runs.
  /// </summary>
  [Serializable()]
  public class PrimitiveRule29Closure : ClosureAtom
  {
    /// <summary>
    /// Callback for the conditional in GetExpTypeBody: ifinternalfunction is built with labels 818
    /// and 817 and calls back here with one of them, depending on the NullQuestion result; 817
    /// returns the stored TypeKeyword, and 818 recomputes it.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable result = null;
      switch(label)
      {
        case 817:
          {
            result = env.lookupVariable(KnownSymbols.TypeKeyword) ;
            
          }
          break;
        case 818:
          {
            // Calls CalcType with no arguments and stores the outcome in TypeKeyword, so later
            // lookups see the computed type; the value of setVariable becomes the result.
            result = env.setVariable(KnownSymbols.TypeKeyword,( env.lookupVariable(KnownSymbols.CalcType)).apply(Compound.nil, null , globals)) ;
            
          }
          break;
      }
      return result;
    }
    public Flowable TostringNameBody(Environment env, Globals globals)
    {
      // Builds a seven-element list for StringAppend: OpenParenSpaced, tostring* of LeftSide,
      // StrictNotEqualOp, SpaceText, tostring* of RightSide, EmptyString, CloseParenSpaced. The
      // nested crossCons calls read right to left, so the innermost call supplies the last
      // element.
      return ( env.lookupVariable(KnownSymbols.StringAppend)).apply( ((Sexp)(OperatorTokens.OpenParenSpaced)).crossCons( ( env.lookupVariable(KnownSymbols.TostringStar)).apply( ( env.lookupVariable(KnownSymbols.LeftSide)).crossCons(Compound.nil) , null , globals).crossCons( ((Sexp)(OperatorTokens.StrictNotEqualOp)).crossCons( ((Sexp)(OperatorTokens.SpaceText)).crossCons( ( env.lookupVariable(KnownSymbols.TostringStar)).apply( ( env.lookupVariable(KnownSymbols.RightSide)).crossCons(Compound.nil) , null , globals).crossCons( ((Sexp)(OperatorTokens.EmptyString)).crossCons( ((Sexp)(OperatorTokens.CloseParenSpaced)).crossCons(Compound.nil)) )) )) ) , null , globals) ;
    }
    public Flowable CloneBody(Environment env, Globals globals)
    {
      // Returns whatever TSelf holds; it is nil until Myself has stored a value in it.
      return env.lookupVariable(KnownSymbols.TSelf) ;
    }
    public Flowable MatchMyselfArguments(Compound exp, Environment env, Globals globals)
    {
      Frame currentframe = PairFrame.nil;
      // Accepts exactly one argument and binds it to Me; an empty list or two or more arguments
      // give the empty stream, which apply treats as a failed match. For args (x) the frame holds
      // Me = x.
      if( exp != Compound.nil && exp.cdr == Compound.nil )
      {
        currentframe = currentframe.addBinding(new Binding( KnownSymbols.Me, exp.car));
        return currentframe; 
        
      }
      else return KStream.theEmptyStream;
    }
    public Flowable MyselfBody(Environment env, Globals globals)
    {
      // The lookup of Me succeeds because apply adjoins the matcher's frame before calling this
      // body.
      return env.setVariable(KnownSymbols.TSelf, env.lookupVariable(KnownSymbols.Me)) ;
    }
    public Flowable GetExpTypeBody(Environment env, Globals globals)
    {
      // Tests TypeKeyword with NullQuestion and flatmaps the result through ifinternalfunction,
      // which dispatches back to ifmethod with label 818 or 817.
      return ( env.lookupVariable(KnownSymbols.NullQuestion)).apply( ( env.lookupVariable(KnownSymbols.TypeKeyword)).crossCons(Compound.nil) , null , globals).flatmap(new ifinternalfunction ( 818, 817 ,(Ifable) this ,  env ,  globals )) ;
    }
    /// <summary>
    /// Chooses the case in apply; it is set once by the constructor.
    /// </summary>
    private int closureid = 0;
    public PrimitiveRule29Closure(int cid, Environment env, Globals globals) : base(env){this.closureid = cid;}
    /// <summary>
    /// Zero-argument members use an inline nil check instead of a matcher method and get an empty
    /// frame. On a match, the body runs in the closure environment adjoined with the frame's
    /// bindings.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null;
       Flowable tryingempty = null;
            switch(this.closureid)
            {
               case 3:
               {
                   if (args == Compound.nil) {
                      tryingempty = PairFrame.nil;
                  result = TostringNameBody(env.adjoin(tryingempty.getHead()),globals);
                    } else tryingempty = KStream.theEmptyStream;
                  
               } break;
               case 2:
               {
                   if (args == Compound.nil) {
                      tryingempty = PairFrame.nil;
                  result = CloneBody(env.adjoin(tryingempty.getHead()),globals);
                    } else tryingempty = KStream.theEmptyStream;
                  
               } break;
               case 1:
               {
                   tryingempty = MatchMyselfArguments(args,env,globals);
                if (tryingempty != KStream.theEmptyStream) result = MyselfBody(env.adjoin(tryingempty.getHead()),globals);
                  
               } break;
               case 0:
               {
                   if (args == Compound.nil) {
                      tryingempty = PairFrame.nil;
                  result = GetExpTypeBody(env.adjoin(tryingempty.getHead()),globals);
                    } else tryingempty = KStream.theEmptyStream;
                  
               } break;
               
            }
            // On a mismatch: a call through CallXOperator gets the empty stream, a symbol exp is
            // returned unchanged, and any other exp raises OutOfTheLanguageException. An id
            // outside the switch leaves tryingempty null, so this is skipped and null is returned.
            if (tryingempty == KStream.theEmptyStream)
                if ( exp == KnownSymbols.CallXOperator ) result = KStream.theEmptyStream;
                else if ( exp is SymbolAtom ) result = exp;
                else throw new OutOfTheLanguageException(exp);
            return result;
        }
    }
    /// <summary>
    /// Type constructor for two-operand expressions, keyed by DollarNotEqualEqual; its execbody
    /// sets up the members that the closures read.
    /// </summary>
    [Serializable()]
  	public class PrimitiveRule29 : TypeConstructor
    {
      public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
      {
        // Binds functor to a new instance; the constructor also defines VjExpression to that
        // instance in the same env.
        return env.defineVariable(functor ,(Flowable) new PrimitiveRule29(env,globals)) ;
      }
      public override void execbody(Environment env, Globals globals)
      {
        // Order matters: DefineSelfMembers must run before DefineConversionMembers, which looks up
        // Myself, and DefineExpTypeMembers creates TypeKeyword before it is assigned below.
        // forceAllSolutions drives each stream to completion, so each definition takes effect
        // before the next step.
        DefineExpTypeMembers(env,globals).forceAllSolutions();
DefineSelfMembers(env,globals).forceAllSolutions();
DefineConversionMembers(env,globals).forceAllSolutions();
// Replaces the nil placeholder in TypeKeyword with DollarBoolean's result; this is the value
// GetExpType's NullQuestion test will see.
env.setVariable(KnownSymbols.TypeKeyword,( env.lookupVariable(KnownSymbols.DollarBoolean)).apply(Compound.nil, null , globals)).forceAllSolutions();
env.defineVariable(KnownSymbols.Trans ,(Flowable) new TypedExpressionRule ( 1, env,  globals )) ;
      }
      
      /// <summary>
      /// Calls Myself (closure 1) with Self, which stores Self in TSelf for Clone to return, then
      /// defines TostringName and ToType.
      /// </summary>
      public Flowable DefineConversionMembers(Environment env,Globals globals)
      {
        ( env.lookupVariable(KnownSymbols.Myself)).apply( ( env.lookupVariable(KnownSymbols.Self)).crossCons(Compound.nil) , null , globals).forceAllSolutions();
(env.defineVariable(KnownSymbols.TostringName,(Flowable) new PrimitiveRule29Closure ( 3,env,  globals ))).forceAllSolutions();
return env.defineVariable(KnownSymbols.ToType ,(Flowable) new TypedExpressionRule ( 0, env,  globals )) ;
        
      }
      /// <summary>
      /// Defines TSelf and MyType as nil placeholders and binds Myself and Clone to closures 1 and
      /// 2; the last definition's stream is returned for execbody to force.
      /// </summary>
      public Flowable DefineSelfMembers(Environment env,Globals globals)
      {
        (env.defineVariable(KnownSymbols.TSelf,(Flowable)Compound.nil)).forceAllSolutions();
(env.defineVariable(KnownSymbols.Myself,(Flowable) new PrimitiveRule29Closure ( 1,env,  globals ))).forceAllSolutions();
(env.defineVariable(KnownSymbols.MyType,(Flowable)Compound.nil)).forceAllSolutions();
return env.defineVariable(KnownSymbols.Clone ,(Flowable) new PrimitiveRule29Closure ( 2, env,  globals )) ;
        
      }
      /// <summary>
      /// TypeKeyword starts as nil; GetExpType (closure 0) reads and may recompute it.
      /// </summary>
      public Flowable DefineExpTypeMembers(Environment env,Globals globals)
      {
        (env.defineVariable(KnownSymbols.TypeKeyword,(Flowable)Compound.nil)).forceAllSolutions();
return env.defineVariable(KnownSymbols.GetExpType ,(Flowable) new PrimitiveRule29Closure ( 0, env,  globals )) ;
        
      }
      public override Flowable match(Compound exp, Environment env, Globals globals)
      {
        Frame currentframe = PairFrame.nil;
        // Succeeds only for exactly two operands: for (a b) the frame holds LeftSide = a and
        // RightSide = b; any other length yields the empty stream.
        if( exp.Length() == 2 )
        {
          currentframe = currentframe.addBinding(new Binding( KnownSymbols.LeftSide, exp.car));
// Advances to the second operand before binding it.
exp = exp.cdr;
currentframe = currentframe.addBinding(new Binding( KnownSymbols.RightSide, exp.car));
exp = exp.cdr;
          return currentframe; 
          
        }
        else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Passes DollarNotEqualEqual to the base as functor, keeps env and globals, sets type to
      /// VjExpression and registers this instance under VjExpression in e.
      /// </summary>
      public PrimitiveRule29( Environment e, Globals g ) : base( KnownSymbols.DollarNotEqualEqual ) { env = e; globals = g; type = KnownSymbols.VjExpression; e.defineVariable( KnownSymbols.VjExpression ,( Flowable ) this ) ; }
      
      
    }
    /// <summary>
    /// Closure with two bodies chosen by id: 1 handles a CSharp argument and 0 a Scope argument;
    /// both read LeftSide and RightSide from the environment the closure was created in.
    /// </summary>
    [Serializable()]
    public class OperandTypeClosure : ClosureAtom
    {
      /// <summary>
      /// Callback for the conditional in CSharpBody: label 815 returns Casted, and label 816 goes
      /// on to CompareWithWinnerType.
      /// </summary>
      public override Flowable ifmethod(int label, Environment env, Globals globals)
      {
        Flowable result = null;
        switch(label)
        {
          case 815:
            {
              result = env.lookupVariable(KnownSymbols.Casted) ;
              
            }
            break;
          case 816:
            {
              result = CompareWithWinnerType(env,globals) ;
              
            }
            break;
        }
        return result;
      }
      public Flowable MatchCSharpArguments(Compound exp, Environment env, Globals globals)
      {
        Frame currentframe = PairFrame.nil;
        if( exp != Compound.nil && exp.cdr == Compound.nil )
        {
          // Accepts the CSharp symbol itself or a typed expression wrapping it; anything else
          // fails. The match binds nothing, so the frame stays empty.
          if (!exp.car.equalp((Sexp)KnownSymbols.CSharp)) if (!exp.car.typedExpressionp()||!exp.car.getExpression().equalp((Sexp)KnownSymbols.CSharp)) return KStream.theEmptyStream;
          return currentframe;
          
        }
        else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Stores CastRelationalOperator applied to Self in Casted; NullQuestion on Casted then
      /// selects label 815 or 816 through ifinternalfunction.
      /// </summary>
      public Flowable CSharpBody(Environment env, Globals globals)
      {
        (env.defineVariable(KnownSymbols.Casted,( env.lookupVariable(KnownSymbols.CastRelationalOperator)).apply( env.lookupVariable(KnownSymbols.Self).crossCons(Compound.nil) , null , globals))).forceAllSolutions();
return ( env.lookupVariable(KnownSymbols.NullQuestion)).apply( env.lookupVariable(KnownSymbols.Casted).crossCons(Compound.nil) , null , globals).flatmap(new ifinternalfunction ( 816, 815 ,(Ifable) this ,  env ,  globals )) ;
      }
      /// <summary>
      /// Asks TypeExpQuestion for WinnerType from both operands, coerces each operand to it with
      /// ForceType, and passes the two coerced values to PercentEqualEqual, whose result is
      /// returned.
      /// </summary>
      public Flowable CompareWithWinnerType(Environment env, Globals globals)
      {
        (env.defineVariable(KnownSymbols.WinnerType,( env.lookupVariable(KnownSymbols.TypeExpQuestion)).apply( env.lookupVariable(KnownSymbols.LeftSide).crossCons( env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)) , null , globals))).forceAllSolutions();
return env.lookupVariable(KnownSymbols.PercentEqualEqual).apply( env.lookupVariable(KnownSymbols.ForceType).apply( env.lookupVariable(KnownSymbols.WinnerType).crossCons( env.lookupVariable(KnownSymbols.LeftSide).crossCons(Compound.nil)) , null , globals).crossCons( env.lookupVariable(KnownSymbols.ForceType).apply( env.lookupVariable(KnownSymbols.WinnerType).crossCons( env.lookupVariable(KnownSymbols.RightSide).crossCons(Compound.nil)) , null , globals).crossCons(Compound.nil)) , null , globals) ;
      }
      public Flowable MatchScopeArguments(Compound exp, Environment env, Globals globals)
      {
        Frame currentframe = PairFrame.nil;
        if( exp != Compound.nil && exp.cdr == Compound.nil )
        {
          // A single argument passes only if AMHelper.isType reports it as Scope; it is then bound
          // to Sco.
          if (AMHelper.isType(KnownSymbols.Scope,exp.car,env,globals)) currentframe = currentframe.addBinding(new Binding( KnownSymbols.Sco, exp.car));
          else return KStream.theEmptyStream;
          return currentframe;
          
        }
        else return KStream.theEmptyStream;
      }
      /// <summary>
      /// Sets MyType from ColonBoolean and computes the left operand's type in Sco as Tipo1 before
      /// joining. The join's stream is forced but its value is not used; MyType is returned.
      /// </summary>
      public Flowable ScopeBody(Environment env, Globals globals)
      {
        env.setVariable(KnownSymbols.MyType,( env.lookupVariable(KnownSymbols.ColonBoolean)).apply(Compound.nil, null , globals)).forceAllSolutions();
(env.defineVariable(KnownSymbols.Tipo1,( env.lookupVariable(KnownSymbols.TotypeStar)).apply( env.lookupVariable(KnownSymbols.LeftSide).crossCons( env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)) , null , globals))).forceAllSolutions();
JoinOperandTypes(env,globals).forceAllSolutions();
        return env.lookupVariable(KnownSymbols.MyType) ;
      }
      public Flowable JoinOperandTypes(Environment env, Globals globals)
      {
        (env.defineVariable(KnownSymbols.Tipo2,( env.lookupVariable(KnownSymbols.TotypeStar)).apply( env.lookupVariable(KnownSymbols.RightSide).crossCons( env.lookupVariable(KnownSymbols.Sco).crossCons(Compound.nil)) , null , globals))).forceAllSolutions();
// Computes Tipo2 for the right operand first, then applies the function MUtils.the_sexecuting
// returns for Joint and Tipo1 to Tipo2.
Flowable innerf = MUtils.the_sexecuting(KnownSymbols.Joint,env.lookupVariable(KnownSymbols.Tipo1));
return innerf.apply( env.lookupVariable(KnownSymbols.Tipo2).crossCons(Compound.nil) , null , globals) ;
      }
      private int closureid = 0;
      public OperandTypeClosure(int cid, Environment env, Globals globals) : base(env){this.closureid = cid;}
      /// <summary>
      /// Follows the same protocol as PrimitiveRule29Closure.apply, except both ids use a matcher
      /// method.
      /// </summary>
      public override Flowable apply(Compound args, Flowable exp, Globals globals)
      {
        Flowable result = null;
         Flowable tryingempty = null;
              switch(this.closureid)
              {
                 case 1:
                 {
                     tryingempty = MatchCSharpArguments(args,env,globals);
                if (tryingempty != KStream.theEmptyStream) result = CSharpBody(env.adjoin(tryingempty.getHead()),globals);
                    
                 } break;
                 case 0:
                 {
                     tryingempty = MatchScopeArguments(args,env,globals);
                if (tryingempty != KStream.theEmptyStream) result = ScopeBody(env.adjoin(tryingempty.getHead()),globals);
                    
                 } break;
                 
              }
              // A failed match falls back to the empty stream, the symbol itself, or
              // OutOfTheLanguageException, as in PrimitiveRule29Closure.
              if (tryingempty == KStream.theEmptyStream)
                  if ( exp == KnownSymbols.CallXOperator ) result = KStream.theEmptyStream;
                  else if ( exp is SymbolAtom ) result = exp;
                  else throw new OutOfTheLanguageException(exp);
              return result;
          }
    }
}
