/*
 * Recognises a two-operand $call expression and, on a match, runs two rounds of conditional checks
 * about the current method and returns the result of the second round. apply binds the incoming
 * arguments to the expression variable, EvaluateBody pattern-matches that expression through
 * MatchCallExpression and BindTwoParameters, and RunValidations chains ifinternalfunction steps
 * whose numeric labels ifmethod turns into values. Interned symbols and lazily built compounds are
 * shared as static fields of SymbolNames and AtomCache. A separate CallClosure returns an empty
 * list for an empty argument list, and otherwise returns an empty stream, the given symbol, or an
 * exception, depending on exp.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.ast;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.intpretations;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;


namespace Zenletia.PHPCA.Maps
{
	[Serializable]
  public class dummypackage_dummyclass_func_get_arg : ClosureAtom
  {



      public dummypackage_dummyclass_func_get_arg(Environment env)

    : base(env)
      {
}



      /// <summary>
      /// Entry point: MUtils.mmpat binds args to the expression variable in a new environment built
      /// from the closure's captured env, and the body is then evaluated in that environment.
      /// </summary>
      public override Flowable apply(Compound args,Flowable exp,Globals globals) 
      {
              
    Environment newenv1 = null;
    newenv1 = MUtils.mmpat(Symbols.SymbolNames.ExpressionSymbol,args,this.env);
    return EvaluateBody(newenv1,globals);

      }
    

      
                         public Flowable EvaluateBody(Environment env, Globals globals)
{
    
   
    {
                  // The expression variable holds a list, so its head is the actual call form to
                  // examine.
                  Sexp expression = env.lookupVariable(Symbols.SymbolNames.ExpressionSymbol).getHead();
Flowable match = null;
  Frame frame = PairFrame.nil;
    // A successful match yields a stream whose head is the frame of new bindings, while a failed
    // match yields KStream.theEmptyStream, so comparing by reference separates the two.
    if ((match = MatchCallExpression(expression, frame, env, globals)) != KStream.theEmptyStream) {
    // Adjoining the frame makes b and p visible to the conditional steps and to ifmethod.
    env = env.adjoin((Frame)match.getHead());
    return RunValidations (env, globals);
}
match = PairFrame.nil;
// Any expression that is not a two-operand $call gives the empty list instead of running the
// checks.
return Compound.nil;
    }
}
 

                         /// <summary>
                         /// Both chains start from null? applied to the one-element list holding
                         /// *current-method*, and each ifinternalfunction carries a label pair that
                         /// ifmethod resolves.
                         /// </summary>
                         public Flowable RunValidations(Environment env, Globals globals)
{
    
   
                  // This first round is forced eagerly and its result is discarded, so only its
                  // effects count, and they happen before the statistics call below.
                  env.lookupVariable(Symbols.SymbolNames.NullPredicate).apply(env.lookupVariable(Symbols.SymbolNames.CurrentMethod).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(30,29,this,env,globals)).flatmap(new ifinternalfunction(32,31,this,env,globals)).flatmap(new ifinternalfunction(34,33,this,env,globals)).forceAllSolutions();
    // maps-add-pre-stats is called with no arguments, after the first round and before the second.
    env.lookupVariable(Symbols.SymbolNames.MapsAddPreStats).apply(Compound.nil, null, globals).forceAllSolutions();
    // The second round repeats the first with labels 35 to 40 and is returned without forcing, so
    // the caller drives its evaluation.
    return env.lookupVariable(Symbols.SymbolNames.NullPredicate).apply(env.lookupVariable(Symbols.SymbolNames.CurrentMethod).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(36,35,this,env,globals)).flatmap(new ifinternalfunction(38,37,this,env,globals)).flatmap(new ifinternalfunction(40,39,this,env,globals));
}

              public Flowable MatchCallExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
{
    
   
    // The functor check returns null when the head is not $call, and in that case no bindings are
    // made.
    if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, Symbols.SymbolNames.DollarCall)) != null) return BindTwoParameters(((Compound) (exp)).cdr, cframe, env, globals);
    return KStream.theEmptyStream;
 

}



              /// <summary>
              /// Binds the operand list only when it has exactly two elements, for example ($call x
              /// y) gives b = x and p = y, while ($call x) or ($call x y z) gives the empty stream.
              /// </summary>
              public Flowable BindTwoParameters(Compound exp, Frame cframe, Environment env, Globals globals)
{
    
   
    if (exp.Length() == 2) {
    cframe = cframe.addBinding(new Binding(Symbols.SymbolNames.FirstParamName, exp.car));
    exp = exp.cdr;
    cframe = cframe.addBinding(new Binding(Symbols.SymbolNames.SecondParamName, exp.car));
    exp = exp.cdr;
    // The frame itself is returned as the match result, and EvaluateBody reads it back through
    // getHead.
    return cframe;
}
return KStream.theEmptyStream;
 

}



 






        /// <summary>
        /// Labels 29/35 yield TRUE, 30/31/36/37 yield FALSE, 32/38 test segment inclusion, 33/39
        /// yield not-map, and 34/40 build an array access; any other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label,Environment env, Globals globals) {
        Flowable cons = null;
        switch (label) {
        
                        case 39 :
            cons =env.lookupVariable(Symbols.SymbolNames.NotMap);
            break;
        case 40 :
            // Indexes %id of the ParameterList compound with p forced to the $integer type, and
            // the compound is built on first use and then reused through the static cache.
            cons =env.lookupVariable(Symbols.SymbolNames.PercentArrayAccess).apply(env.lookupVariable(Symbols.SymbolNames.PercentId).apply(Symbols.AtomCache.CachedParameterList != null ? Symbols.AtomCache.CachedParameterList : Symbols.AtomCache.CachedParameterList = new Compound(Symbols.AtomCache.ParameterListName, Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.SymbolNames.ForceType).apply(env.lookupVariable(Symbols.SymbolNames.DollarInteger).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.SymbolNames.SecondParamName).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
            break;
        case 37 : 
            cons =Globals.FALSE;
             break;
         case 38 :
            // Asks whether the segment of the current method's name includes *variable-args-func*.
            cons =env.lookupVariable(Symbols.SymbolNames.SegmentIncludes).apply(env.lookupVariable(Symbols.SymbolNames.SegmentSymbol).apply(MUtils.the_sexecuting (Symbols.SymbolNames.NameSymbol, env.lookupVariable(Symbols.SymbolNames.CurrentMethod)).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.SymbolNames.VariableArgsFunc).crossCons(Compound.nil)), null, globals);
         break;
        case 35 : 
            cons =Globals.TRUE;
             break;
         case 36 :
            cons =Globals.FALSE;
             break;
        case 33 :
            cons =env.lookupVariable(Symbols.SymbolNames.NotMap);
            break;
        case 34 :
            cons =env.lookupVariable(Symbols.SymbolNames.PercentArrayAccess).apply(env.lookupVariable(Symbols.SymbolNames.PercentId).apply(Symbols.AtomCache.CachedParameterList != null ? Symbols.AtomCache.CachedParameterList : Symbols.AtomCache.CachedParameterList = new Compound(Symbols.AtomCache.ParameterListName, Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.SymbolNames.ForceType).apply(env.lookupVariable(Symbols.SymbolNames.DollarInteger).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(Symbols.SymbolNames.SecondParamName).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals);
            break;
        case 31 : 
            cons =Globals.FALSE;
             break;
         case 32 :
            cons =env.lookupVariable(Symbols.SymbolNames.SegmentIncludes).apply(env.lookupVariable(Symbols.SymbolNames.SegmentSymbol).apply(MUtils.the_sexecuting (Symbols.SymbolNames.NameSymbol, env.lookupVariable(Symbols.SymbolNames.CurrentMethod)).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(Symbols.SymbolNames.VariableArgsFunc).crossCons(Compound.nil)), null, globals);
         break;
        case 29 : 
            cons =Globals.TRUE;
             break;
         case 30 :
            cons =Globals.FALSE;
             break;
        }
        return cons;
    }


  }

  }
namespace Zenletia.PHPCA.Maps.Symbols
{
	/// <summary>
	/// Symbols are interned once when the class is first used, so these fields can be compared by
	/// reference with atoms from the symbol table.
	/// </summary>
	[Serializable]
  public class SymbolNames
  {
  
       public static SymbolAtom DollarCall = SymbolTable.getSymbol("$call");
       public static SymbolAtom FirstParamName = SymbolTable.getSymbol("b");
       public static SymbolAtom SecondParamName = SymbolTable.getSymbol("p");
       public static SymbolAtom PercentCall = SymbolTable.getSymbol("%call");
       public static SymbolAtom PercentDot = SymbolTable.getSymbol("%dot");
       public static SymbolAtom PercentParam = SymbolTable.getSymbol("%param");
       public static SymbolAtom ArrowSymbol = SymbolTable.getSymbol("->");
       public static SymbolAtom InsideClassFlag = SymbolTable.getSymbol("*inside-class*");
       public static SymbolAtom MapsAddPreStats = SymbolTable.getSymbol("maps-add-pre-stats");
       public static SymbolAtom PrintWarning = SymbolTable.getSymbol("print-warning");
       public static SymbolAtom LogDifferentBehavior = SymbolTable.getSymbol("logm-different-behavior-1001");
       public static SymbolAtom PercentNotEqual = SymbolTable.getSymbol("%!=");
       public static SymbolAtom NotMap = SymbolTable.getSymbol("not-map");
       public static SymbolAtom NameSymbol = SymbolTable.getSymbol("name");
       public static SymbolAtom CurrentMethod = SymbolTable.getSymbol("*current-method*");
       public static SymbolAtom VariableArgsFunc = SymbolTable.getSymbol("*variable-args-func*");
       public static SymbolAtom PercentArrayAccess = SymbolTable.getSymbol("%array-access");
       public static SymbolAtom ForceType = SymbolTable.getSymbol("force-type");
       public static SymbolAtom DollarInteger = SymbolTable.getSymbol("$integer");
       public static SymbolAtom NullPredicate = SymbolTable.getSymbol("null?");
       public static SymbolAtom SegmentIncludes = SymbolTable.getSymbol("segment-includes?");
       public static SymbolAtom SegmentSymbol = SymbolTable.getSymbol("segment");
       public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
       public static SymbolAtom PercentId = SymbolTable.getSymbol("%id");
     }
	
	/// <summary>
	/// The string atoms are created when the class is initialised, while the Compound fields stay
	/// null until some code assigns them.
	/// </summary>
	[Serializable]
  public class AtomCache
  {
  
       public static StringAtom LengthName = new StringAtom("Length");
       public static Compound CachedParameterList ;
       public static StringAtom CurrentName = new StringAtom("Current");
       public static StringAtom DummyParentName = new StringAtom("dummyparent");
       public static StringAtom ParameterListName = new StringAtom("ParameterList");
       public static StringAtom NotEqualsName = new StringAtom("!=");
       public static Compound CachedFourthCompound ;
       public static StringAtom HttpContextName = new StringAtom("HttpContext");
       public static StringAtom NullName = new StringAtom("null");
       public static StringAtom WriteName = new StringAtom("Write");
       public static Compound CachedFifthCompound ;
       public static Compound CachedThirdCompound ;
       public static Compound CachedExtraCompound ;
       public static StringAtom ResponseName = new StringAtom("Response");
     }

   }
namespace Zenletia.PHPCA.Maps
{
	[Serializable]
  public class CallClosure : ClosureAtom
  {
      /// <summary>
      /// A non-zero id skips both argument branches in apply.
      /// </summary>
      private int closureid=0;
      public CallClosure(int cid,Environment env, Globals globals)

    : base(env)
      {
        this.closureid = cid;
    }
      /// <summary>
      /// Chooses a result from closureid, args and exp, as traced in the steps below.
      /// </summary>
      public override Flowable apply(Compound args,Flowable exp,Globals globals) 
      {

              
    Flowable code = null;
    Flowable newenv1 = null;
    int code1 = this.closureid;
 // When closureid is non-zero neither code nor newenv1 is assigned, so the method returns null.
 if (code1 != 0)
  { }
else if (args == Compound.nil)
{
 // For an empty argument list an empty frame is adjoined and YieldEmptyList returns the empty
 // list.
 newenv1 = PairFrame.nil;
code = YieldEmptyList(env.adjoin((Frame)newenv1.getHead()),globals);
}
else newenv1 = KStream.theEmptyStream;
// The two else clauses belong to the inner if, so the throw is reached only when newenv1 is the
// empty stream.
if (newenv1 == KStream.theEmptyStream) 
if (exp == OperatorSymbols.CallXOperator) code = KStream.theEmptyStream;
else if (exp is SymbolAtom)code = exp;
else throw new OutOfTheLanguageException(exp);
        return code;

      }
        /// <summary>
        /// The environment argument is ignored and the result is always the empty list.
        /// </summary>
        public Flowable YieldEmptyList(Environment env,Globals globals) {
    return Compound.nil;
}
  }
[Serializable]
  public class OperatorSymbols
  {
        public static SymbolAtom FooSymbol = SymbolTable.getSymbol("foo");
        public static SymbolAtom CommandLineArguments = SymbolTable.getSymbol("*command-line-arguments*");
        public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
   }
   }
