/*
 * Three closure classes hold pattern-matching clauses, and each instance runs one clause, chosen
 * by the closureid it was built with. apply tests the argument list against that clause's pattern.
 * The pattern needs exactly one argument (or none, for some clauses) and may also require an
 * AMHelper.isType check. A successful match yields a Frame whose head is adjoined onto the
 * captured env before the clause body runs; bodies then read and write variables by symbol through
 * that environment. When no clause matches, the exp argument decides the result, and CallTypeRules
 * also routes two flatmap steps back into its own ifmethod by numeric label.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
/// <summary>
/// Closure with four clauses, numbered 0 to 3 by closureid, plus an ifmethod that serves labels 301
/// to 304 for the steps ChainInternalFunctions creates.
/// </summary>
[Serializable]
public class CallTypeRules : ClosureAtom
   { 
    /// <summary>
    /// Chooses the clause apply runs; only 0 to 3 have a case in apply.
    /// </summary>
    int closureid = 0;

    /// <summary>
    /// The globals parameter is not stored; only env is passed to the base, and clause bodies later
    /// extend that environment.
    /// </summary>
    public CallTypeRules(int cid
    , Environment env
    , Globals globals)
      : base(env)
      { 
           	this.closureid = cid;
      }

  /// <summary>
  /// Each case first builds bindings with its matcher, and runs its body in env.adjoin of the
  /// match's head only if the matcher did not return the empty stream.
  /// </summary>
  public override Flowable apply(Compound args
                              , Flowable exp
                              ,  Globals globals)
    { Flowable ret = null;
      Flowable bindings = null;

      switch(closureid)
        { 
       	case 3:
         { 
         	// Succeeds only for a one-element list whose element passes the z12765 type test, and
         	// binds that element to z12761 for the body.
         	bindings = MatchTypedOperand(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = ApplyOperandFunction(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 2:
         { 
         	// Same pattern and binding as case 3, but the body defines and fills a new variable
         	// instead of applying a function.
         	bindings = MatchTypedOperandAlt(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = DefineResultVariable(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 1:
         { 
         	// Binds the single argument to m2614, which ifmethod labels 303 and 304 later look up.
         	bindings = MatchSubjectArgument(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = ChainInternalFunctions(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 0:
         { 
         	// Accepts any single argument without a type test.
         	bindings = BindSourceArgument(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = AssignAndApply(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
        }

      // Shared no-match rule: a two-element args list in case 0 fails BindSourceArgument, so exp
      // equal to z12789 gives the empty stream, any other SymbolAtom exp is returned unchanged,
      // and anything else throws OutOfTheLanguageException.
      if (bindings == KStream.theEmptyStream)
          if (exp == KnownSymbols.z12789)
              ret = KStream.theEmptyStream;
          else if (exp is SymbolAtom)
			  ret = exp;
          else throw new OutOfTheLanguageException (exp);

      return ret;
    }

  /// <summary>
  /// Returns the empty stream for a nil list, a list of two or more elements, or a failed type
  /// test; otherwise returns a frame with one binding.
  /// </summary>
  public virtual Flowable MatchTypedOperand(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
             bindings = bindings.addBinding(new Binding(KnownSymbols.z12761, exp.car));
           else return KStream.theEmptyStream;      
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  public virtual Flowable ApplyOperandFunction(Environment env, Globals globals)
      {
        // Applies z12617 to the list (m2644, z12761), passes that result with m2678 to
        // the_sexecuting, then applies the outcome to an empty argument list, so the final call
        // takes no arguments.
        return
          MUtils.the_sexecuting(KnownSymbols.m2678, env.lookupVariable(KnownSymbols.z12617).apply(
          (Compound) env.lookupVariable(KnownSymbols.m2644).crossCons(
          (Compound) env.lookupVariable(KnownSymbols.z12761).crossCons(
          Compound.nil
          )
          )
              ,
              (Flowable)null,globals)
             )
            .apply(
             Compound.nil,
             (Flowable)null,globals);
      }

  /// <summary>
  /// Matches exactly like MatchTypedOperand: one element, z12765 type test, bound to z12761.
  /// </summary>
  public virtual Flowable MatchTypedOperandAlt(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           if (AMHelper.isType(KnownSymbols.z12765, exp.car, env, globals))
             bindings = bindings.addBinding(new Binding(KnownSymbols.z12761, exp.car));
           else return KStream.theEmptyStream;      
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  /// <summary>
  /// Defines m2758 as the result of calling z12759 with no arguments; every later step looks m2758
  /// up, so this definition must come first.
  /// </summary>
  public virtual Flowable DefineResultVariable(Environment env, Globals globals)
    { 
        ((Sexp) env.defineVariable(KnownSymbols.m2758, 
        env.lookupVariable(KnownSymbols.z12759).apply(Compound.nil
            ,
            (Flowable)null,globals)
           )).forceAllSolutions();

        // Each statement calls forceAllSolutions so its stream is driven to completion before the
        // next statement runs; here the_sexecuting of z12681 over m2758 is applied to the
        // one-element list holding m2650.
        MUtils.the_sexecuting(KnownSymbols.z12681, env.lookupVariable(KnownSymbols.m2758)).apply(
          (Compound) env.lookupVariable(KnownSymbols.m2650).crossCons(
          Compound.nil
          )
              ,
              (Flowable)null,globals)
           .forceAllSolutions();

        // Applies m2760 to the two-element list (m2758, z12761).
        env.lookupVariable(KnownSymbols.m2760).apply(
          (Compound) env.lookupVariable(KnownSymbols.m2758).crossCons(
          (Compound) env.lookupVariable(KnownSymbols.z12761).crossCons(
          Compound.nil
          )
          )
              ,
              (Flowable)null,globals)
           .forceAllSolutions();

        // Builds its single argument from the_sexecuting of m2690 over z12761, called with no
        // arguments, and passes it to the_sexecuting of z12693 over m2758.
        MUtils.the_sexecuting(KnownSymbols.z12693, env.lookupVariable(KnownSymbols.m2758)).apply(
          (Compound) MUtils.the_sexecuting(KnownSymbols.m2690, env.lookupVariable(KnownSymbols.z12761)).apply(Compound.nil
            ,
            (Flowable)null,globals)
          .crossCons(
          Compound.nil
          )
              ,
              (Flowable)null,globals)
           .forceAllSolutions();

        // Returns the variable after all four forced steps, not the result of any single step.
        return env.lookupVariable(KnownSymbols.m2758);
      }

  /// <summary>
  /// Same one-element shape as the other matchers, but tests with z12755 and binds to m2614.
  /// </summary>
  public virtual Flowable MatchSubjectArgument(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           if (AMHelper.isType(KnownSymbols.z12755, exp.car, env, globals))
             bindings = bindings.addBinding(new Binding(KnownSymbols.m2614, exp.car));
           else return KStream.theEmptyStream;      
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  /// <summary>
  /// Flatmaps the stream found under z12741 through two ifinternalfunction steps in sequence, built
  /// with this instance as the Ifable and label pairs (302, 301) and (304, 303); ifmethod below
  /// supplies the body for each of those labels.
  /// </summary>
  public virtual Flowable ChainInternalFunctions(Environment env, Globals globals)
      {
        return
        env.lookupVariable(KnownSymbols.z12741)
        .flatmap((InternalFunction) new ifinternalfunction(302,301,  (Ifable) this, env, globals))
        .flatmap((InternalFunction) new ifinternalfunction(304,303,  (Ifable) this, env, globals));
      }

  /// <summary>
  /// Takes the sole element whatever its type and binds it to z12645; zero or several elements give
  /// the empty stream.
  /// </summary>
  public virtual Flowable BindSourceArgument(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           bindings = bindings.addBinding
             (new Binding(KnownSymbols.z12645, exp.car));
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  /// <summary>
  /// Sets m2644 to the argument and forces that assignment before calling z12641, so the assignment
  /// is complete before the call starts.
  /// </summary>
  public virtual Flowable AssignAndApply(Environment env, Globals globals)
      {
         env.setVariable(KnownSymbols.m2644, env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
         // Passes the same argument on to z12641 as a one-element list and returns that call's
         // result unforced.
         return env.lookupVariable(KnownSymbols.z12641).apply(
           (Compound) env.lookupVariable(KnownSymbols.z12645).crossCons(
           Compound.nil
           )
               ,
               (Flowable)null,globals);
      }

  /// <summary>
  /// Dispatches on the labels given to the ifinternalfunction objects in ChainInternalFunctions;
  /// any other label returns null.
  /// </summary>
  public override Flowable ifmethod(int label, Environment env, Globals globals) 
    { Flowable ret = null;
     switch (label) {
      case 303:{
        // Returns the subject bound by MatchSubjectArgument.
        ret = env.lookupVariable(KnownSymbols.m2614);
        break;
      }
      case 304:{
        // Applies m2746 to a four-element list: z12747 applied to m2614, the TypeLabels.m2748
        // constant, z12749 applied to m2650, and the TypeLabels.m2750 constant, in that order.
        ret = env.lookupVariable(KnownSymbols.m2746).apply(
            env.lookupVariable(KnownSymbols.z12747).apply(
            (Compound) env.lookupVariable(KnownSymbols.m2614).crossCons(
            Compound.nil
            )
        ,
        (Flowable)null,globals)
        .crossCons(
            (Compound) ((Sexp) TypeLabels.m2748).crossCons(
            (Compound) env.lookupVariable(KnownSymbols.z12749).apply(
            (Compound) env.lookupVariable(KnownSymbols.m2650).crossCons(
            Compound.nil
            )
        ,
        (Flowable)null,globals)
        .crossCons(
            (Compound) ((Sexp) TypeLabels.m2750).crossCons(
            Compound.nil
            )
            )
            )
            )
        ,
        (Flowable)null,globals);
        break;
      }
      case 301:{
        // Constant result that does not read the environment.
        ret = Globals.FALSE;
        break;
      }
      case 302:{
        // Applies z12751 to the pair (m2650, z12651).
        ret = env.lookupVariable(KnownSymbols.z12751).apply(
            (Compound) env.lookupVariable(KnownSymbols.m2650).crossCons(
            (Compound) env.lookupVariable(KnownSymbols.z12651).crossCons(
            Compound.nil
            )
            )
        ,
        (Flowable)null,globals);
        break;
      }
     }
     return ret; 
    }
    }

/// <summary>
/// Closure with four clauses, numbered 0 to 3, that either return a constant or read m2644; its
/// ifmethod has no labels.
/// </summary>
[Serializable]
public class VoidTypeRules : ClosureAtom
   { 
    /// <summary>
    /// Selects one of the four cases in apply.
    /// </summary>
    int closureid = 0;

    public VoidTypeRules(int cid
    , Environment env
    , Globals globals)
      : base(env)
      { 
           	this.closureid = cid;
      }

  public override Flowable apply(Compound args
                              , Flowable exp
                              ,  Globals globals)
    { Flowable ret = null;
      Flowable bindings = null;

      switch(closureid)
        { 
       	// Matches a single argument that passes the m2730 type test and returns a constant.
       	case 3:
         { 
         	bindings = MatchNotType(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = ReturnFalse(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 2:
         { 
         	// Same m2730 test as case 3, but the body returns m2644 instead of the constant.
         	bindings = MatchNotTypeOperand(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = ReturnSubject(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 1:
         { 
         	// Zero-argument clause: any non-empty args list counts as no match, and bindings is
         	// set to PairFrame.nil so the no-match rule below is skipped.
         	if(args == Compound.nil)
            { 
              bindings = PairFrame.nil;
              ret=ReturnSubjectFirst(env.adjoin((Frame) bindings.getHead()),globals);
            }
            else bindings = KStream.theEmptyStream;
            break;
         }
       	case 0:
         { 
         	// Same zero-argument check as case 1, with its own body method.
         	if(args == Compound.nil)
            { 
              bindings = PairFrame.nil;
              ret=ReturnSubjectSecond(env.adjoin((Frame) bindings.getHead()),globals);
            }
            else bindings = KStream.theEmptyStream;
            break;
         }
        }

      // Same no-match handling as in CallTypeRules: z12789 gives the empty stream, another
      // SymbolAtom is returned as is, and anything else throws.
      if (bindings == KStream.theEmptyStream)
          if (exp == KnownSymbols.z12789)
              ret = KStream.theEmptyStream;
          else if (exp is SymbolAtom)
			  ret = exp;
          else throw new OutOfTheLanguageException (exp);

      return ret;
    }

  /// <summary>
  /// Despite the name, the match succeeds only when the single argument passes the m2730 test, and
  /// it binds no variables, so the body sees env extended by an empty frame.
  /// </summary>
  public virtual Flowable MatchNotType(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
             return KStream.theEmptyStream;
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  /// <summary>
  /// Ignores the environment and returns Globals.FALSE.
  /// </summary>
  public virtual Flowable ReturnFalse(Environment env, Globals globals)
      {
        return Globals.FALSE;
      }

  /// <summary>
  /// Same test and empty frame as MatchNotType.
  /// </summary>
  public virtual Flowable MatchNotTypeOperand(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           if (!AMHelper.isType(KnownSymbols.m2730, exp.car, env, globals))
             return KStream.theEmptyStream;
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  /// <summary>
  /// Returns the current value of m2644 from the adjoined environment; the next two bodies do the
  /// same.
  /// </summary>
  public virtual Flowable ReturnSubject(Environment env, Globals globals)
      {
        return env.lookupVariable(KnownSymbols.m2644);
      }

  public virtual Flowable ReturnSubjectFirst(Environment env, Globals globals)
      {
        return env.lookupVariable(KnownSymbols.m2644);
      }

  public virtual Flowable ReturnSubjectSecond(Environment env, Globals globals)
      {
        return env.lookupVariable(KnownSymbols.m2644);
      }

  /// <summary>
  /// The switch has no cases, so every label returns null.
  /// </summary>
  public override Flowable ifmethod(int label, Environment env, Globals globals) 
    { Flowable ret = null;
     switch (label) {
     }
     return ret; 
    }
    }

/// <summary>
/// Closure with five clauses, numbered 0 to 4, that bind one argument and store or combine it
/// through m2644, m2650 and m2652; clause 4 is also created on the fly by ApplyNestedRule.
/// </summary>
[Serializable]
public class AssignmentTypeRules : ClosureAtom
   { 
    /// <summary>
    /// Selects one of cases 0 to 4 in apply.
    /// </summary>
    int closureid = 0;

    public AssignmentTypeRules(int cid
    , Environment env
    , Globals globals)
      : base(env)
      { 
           	this.closureid = cid;
      }

  public override Flowable apply(Compound args
                              , Flowable exp
                              ,  Globals globals)
    { Flowable ret = null;
      Flowable bindings = null;

      switch(closureid)
        { 
       	case 4:
         { 
         	// Reached through ApplyNestedRule, which builds an instance with id 4 and hands it to
         	// z12711.
         	bindings = BindTargetArgument(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = ExecuteTargetRule(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 3:
         { 
         	bindings = BindSubjectOperand(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = ApplyNestedRule(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 2:
         { 
         	bindings = BindValueArgument(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = StoreValueBinding(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
       	case 1:
         { 
         	// Zero-argument clause that reads back the value StoreValueBinding wrote.
         	if(args == Compound.nil)
            { 
              bindings = PairFrame.nil;
              ret=ReturnStoredValue(env.adjoin((Frame) bindings.getHead()),globals);
            }
            else bindings = KStream.theEmptyStream;
            break;
         }
       	case 0:
         { 
         	// Matches one argument of type z12689 and folds it into m2650.
         	bindings = MatchOperandType(args, env, globals);
            if (bindings != KStream.theEmptyStream)
                ret = UpdateAccumulator(env.adjoin((Frame) bindings.getHead()),globals);
            break;
         }
        }

      // Same no-match handling as the other two classes.
      if (bindings == KStream.theEmptyStream)
          if (exp == KnownSymbols.z12789)
              ret = KStream.theEmptyStream;
          else if (exp is SymbolAtom)
			  ret = exp;
          else throw new OutOfTheLanguageException (exp);

      return ret;
    }

  /// <summary>
  /// Binds any single argument to m2614 with no type test.
  /// </summary>
  public virtual Flowable BindSubjectOperand(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           bindings = bindings.addBinding
             (new Binding(KnownSymbols.m2614, exp.car));
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  /// <summary>
  /// Calls z12711 with the list (a new id-4 closure over the current env, m2614). The new closure
  /// captures the env in which m2614 is bound, so a later call to it with one argument runs
  /// ExecuteTargetRule there.
  /// </summary>
  public virtual Flowable ApplyNestedRule(Environment env, Globals globals)
      {
        return
        env.lookupVariable(KnownSymbols.z12711).apply(
           (Compound) new AssignmentTypeRules(4, env, globals).crossCons(
           (Compound) env.lookupVariable(KnownSymbols.m2614).crossCons(
           Compound.nil
           )
           )
               ,
               (Flowable)null,globals);
      }

  /// <summary>
  /// Binds any single argument to m2714.
  /// </summary>
  public virtual Flowable BindTargetArgument(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           bindings = bindings.addBinding
             (new Binding(KnownSymbols.m2714, exp.car));
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  public virtual Flowable ExecuteTargetRule(Environment env, Globals globals)
      {
        // Resolves z12713 through the_sexecuting over the bound argument and applies the result to
        // the one-element list (m2644).
        return 
           MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply(
           (Compound) env.lookupVariable(KnownSymbols.m2644).crossCons(
           Compound.nil
           )
               ,
               (Flowable)null,globals);
      }

  /// <summary>
  /// Binds any single argument to m2706.
  /// </summary>
  public virtual Flowable BindValueArgument(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           bindings = bindings.addBinding
             (new Binding(KnownSymbols.m2706, exp.car));
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  public virtual Flowable StoreValueBinding(Environment env, Globals globals)
      {
         // Writes the argument into m2652 and forces the write before reading m2644, so a later
         // zero-argument call (case 1) returns this value.
         env.setVariable(KnownSymbols.m2652, env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
         return env.lookupVariable(KnownSymbols.m2644);
      }

  /// <summary>
  /// Returns whatever m2652 currently holds.
  /// </summary>
  public virtual Flowable ReturnStoredValue(Environment env, Globals globals)
      {
        return env.lookupVariable(KnownSymbols.m2652);
      }

  /// <summary>
  /// One argument that passes the z12689 test, bound to z12685.
  /// </summary>
  public virtual Flowable MatchOperandType(Compound exp, Environment env, Globals globals)
    { Frame bindings = PairFrame.nil;
      
      if (exp != Compound.nil
        && exp.cdr == Compound.nil
        ){       
           if (AMHelper.isType(KnownSymbols.z12689, exp.car, env, globals))
             bindings = bindings.addBinding(new Binding(KnownSymbols.z12685, exp.car));
           else return KStream.theEmptyStream;      
           return bindings;
        }
      else return KStream.theEmptyStream;
    }

  public virtual Flowable UpdateAccumulator(Environment env, Globals globals)
      {
        // Replaces m2650 with z12695 applied to (old m2650, argument). For example, if m2650 holds
        // A and the argument is B, m2650 becomes z12695(A, B). The setVariable result is returned
        // unforced.
        return
        env.setVariable(KnownSymbols.m2650,  env.lookupVariable(KnownSymbols.z12695).apply(
          (Compound) env.lookupVariable(KnownSymbols.m2650).crossCons(
          (Compound) env.lookupVariable(KnownSymbols.z12685).crossCons(
          Compound.nil
          )
          )
              ,
              (Flowable)null,globals));
      }

  /// <summary>
  /// No labels are handled, so ifmethod returns null for any label.
  /// </summary>
  public override Flowable ifmethod(int label, Environment env, Globals globals) 
    { Flowable ret = null;
     switch (label) {
     }
     return ret; 
    }
    }
}
