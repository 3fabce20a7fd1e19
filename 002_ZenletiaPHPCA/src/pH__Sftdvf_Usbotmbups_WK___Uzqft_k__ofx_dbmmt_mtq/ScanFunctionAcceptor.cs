using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.atomevaluators;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.utils.libraries;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq
{
    /// <summary>
    /// Internal class that defines the type constructor called
    /// <literal>Scan_Function_Acceptor</literal>.
    /// </summary>
    [System.SerializableAttribute()]
    public class RuleTypeConstructor : TypeConstructor
    {
        /// <summary>
        /// Global variables definition
        /// </summary>
        #region Define_Global_Variables
        
        public static Flowable defineTypeConstructor(SymbolAtom functor, Environment env, Globals globals)
        {
        // The new constructor also registers itself under z112521 in its constructor, so env ends
        // up with two entries.
        Flowable flow = env.defineVariable(functor,
        new RuleTypeConstructor(env,globals));
        return flow;
        }
        #endregion


        /// <summary>
        /// Interface methods definition
        /// </summary>
        #region ValuedFlowable_methods
        
        /// <summary>
        /// This method serves like a wrapper for the execution of sub-expressions
        /// defining the behaviour of the type constructor called
        /// <literal>Scan_Function_Acceptor</literal>.
        /// </summary>
        /// <param name="env">Closure environment.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public override void execbody(Environment env, Globals globals)
        {
        // Order matters: the scan variables must exist before z112387 and z112407 are used, and
        // the acceptor variables must exist before z112345 is looked up at line 314.
        defineScanVariables(env,globals).forceAllSolutions();
    // z112407 holds the result of running z112351 on the bound z112387.
    env.defineVariable(Symbols.z112407,
    MUtils.the_sexecuting(Symbols.z112351,env.lookupVariable(Symbols.z112387)).
    apply(Compound.nil,null,globals));
    // m12408 is applied to z112407 and then to z112387, with z112409 and m12410 as arguments;
    // forceAllSolutions runs every solution before moving on.
    MUtils.the_sexecuting(Symbols.m12408,env.lookupVariable(Symbols.z112407)).
    apply(env.lookupVariable(Symbols.z112409).
    crossCons(Compound.nil),null,globals).forceAllSolutions();
    MUtils.the_sexecuting(Symbols.m12408,env.lookupVariable(Symbols.z112387)).
    apply(env.lookupVariable(Symbols.m12410).
    crossCons(Compound.nil),null,globals).forceAllSolutions();
    defineAcceptorVariables(env,globals).forceAllSolutions();
    // Calls closure 1 with m12354, so m12344 holds m12354 before the result closures are defined.
    env.lookupVariable(Symbols.z112345).
    apply(env.lookupVariable(Symbols.m12354).
    crossCons(Compound.nil),null,globals).forceAllSolutions();
    // The z112419 closures are defined last, after every variable they may refer to.
    env.defineVariable(Symbols.z112417,
    new RuleBodyClosure(3,env,globals));
    env.defineVariable(Symbols.z112355,
    new z112419(0,env,globals));
    env.defineVariable(Symbols.m12340,
    new z112419(1,env,globals));
    env.defineVariable(Symbols.z112367,
    new z112419(2,env,globals));
        }
        // End execbody


        /// <summary>
        /// This method evaluates the definitions of the acceptor variables.
        /// </summary>
        /// <param name="env">Closure environment.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable defineAcceptorVariables(Environment env, Globals globals)
        {
        // m12344 and m12350 start as nil; closure 1 later overwrites m12344.
        env.defineVariable(Symbols.m12344,
        Compound.nil).forceAllSolutions();
        env.defineVariable(Symbols.z112345,
        new RuleBodyClosure(1,env,globals)).forceAllSolutions();
        env.defineVariable(Symbols.m12350,
        Compound.nil).forceAllSolutions();
    return env.defineVariable(Symbols.z112351,
    new RuleBodyClosure(2,env,globals));
        } 
        // Fin corps de la fonction


        /// <summary>
        /// This method evaluates the definitions of the scan variables.
        /// </summary>
        /// <param name="env">Closure environment.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable defineScanVariables(Environment env, Globals globals)
        {
        // m12336 starts as nil and is read and rewritten by closure 0 through labels 1173 and
        // 1174.
        env.defineVariable(Symbols.m12336,
        Compound.nil).forceAllSolutions();
    return env.defineVariable(Symbols.z112337,
    new RuleBodyClosure(0,env,globals));
        } 
        // Fin corps de la fonction

        /// <summary>
        /// This method corresponds with the low level pattern matching defined for
        /// this type constructor. Basically the parameters "cframe"(Current frame
        /// under construction) and "env" (Current environment under construction)
        /// controls the process of pattern matching.
        /// </summary>
        /// <param name="exp">Sexp expression to be recognized as a type.</param>
        /// <param name="env">Environment to be used in the process of pattern matching
        /// (destructuring is performed by means of this parameter).</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public override Flowable match(Compound exp, Environment env,Globals globals)
        {
        Frame frame=PairFrame.nil;

        // An empty expression never matches; otherwise the head is matched first and the tail is
        // bound as a segment afterwards through call label 3.
        if ( exp != Compound.nil )
        return mappingFrameConstructors(exp.car,frame,env,globals).
               flatmap
               (new GenericInternalFunction(this,3,new object[]{exp.cdr,env,globals}));

        return KStream.theEmptyStream;
        } 
        // End match

        #endregion


        /// <summary>
        /// This method is called by the evaluator to bind the remaining arguments
        /// of the type constructor expression as a segment.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable mappingListTypeConstructors(Compound exp, Frame cframe, Environment env,Globals globals)
        {
        // The whole remaining list becomes one segment, so any number of trailing arguments,
        // including none, is accepted.
        return mappingSegmentConstructor(exp,exp,cframe,env,globals);
        }
        /// <summary>
        /// This method binds the current unification segment atom.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="iseg">Term unifier expression to be instantiated (unification segment)</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable mappingSegmentConstructor(Compound exp, Compound iseg, Frame cframe, Environment env,Globals globals)
        {
      // The segment is bound to z112333 with a nil tail, so the remaining arguments are kept as
      // they are.
      cframe=cframe.addBinding(new Binding(Symbols.z112333,
    new SegmentAtom(exp,Compound.nil)));

        return cframe;
        }


        /// <summary>
        /// This method is called by the evaluator to match the first argument
        /// of the type constructor expression.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable mappingFrameConstructors(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
        Flowable rslt=null;

        rslt=prometteurTerminalConstructor(exp,cframe,env,globals);

        // After the inner check succeeds, label 2 binds the whole first argument to z112397.
        return rslt.flatmap(new GenericInternalFunction(this,2,new object[]{exp,env,globals}));
        }


        /// <summary>
        /// This method binds the first argument of the type constructor expression.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable mappingFrameBinding(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
        // The cast assumes every Sexp reaching here is also a Flowable.
        cframe=cframe.addBinding(new Binding(Symbols.z112397,(Flowable)exp));

        return cframe;
        }


        /// <summary>
        /// This method is called by the evaluator to peek for the functor
        /// of the first argument of the type constructor expression.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable prometteurTerminalConstructor(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
        Flowable rslt=null;

      // The first argument must have functor m12396; any other shape yields the empty stream.
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12396))
       != null)
      rslt= makeInstanceCloneList(((Compound)exp).cdr,
                                cframe,env,globals);
      else  rslt=KStream.theEmptyStream;

        return rslt;
        }


        /// <summary>
        /// This method is called by the evaluator to match the arguments of
        /// the first argument of the type constructor expression.
        /// </summary>
        /// <param name="exp">Term unifier expression to be matched.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable makeInstanceCloneList(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        // The m12396 form needs at least one inner argument; with none it fails.
        if ( exp != Compound.nil )
            return mappingTerminalConstructor(exp.car,cframe,env,globals).
                   flatmap(new GenericInternalFunction(this,1,new object[]{exp.cdr,env,globals}));

        return KStream.theEmptyStream;
        }
        /// <summary>
        /// This method is called by the evaluator to bind the remaining inner
        /// arguments as a segment.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable postCupsTerminalConstructor(Compound exp, Frame cframe, Environment env,Globals globals)
        {
        // The inner arguments after the first are bound to z112393 as a segment, so their count is
        // unchecked.
        return postCupsSegmentConstructor(exp,exp,cframe,env,globals);
        }


        /// <summary>
        /// This method binds the inner unification segment atom.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="iseg">Term unifier expression to be instantiated (unification segment)</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable postCupsSegmentConstructor(Compound exp, Compound iseg, Frame cframe, Environment env,Globals globals)
        {
      cframe=cframe.addBinding(new Binding(Symbols.z112393,
    new SegmentAtom(exp,Compound.nil)));

        return cframe;
        }


        /// <summary>
        /// This method is called by the evaluator to match the first inner
        /// argument.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable mappingTerminalConstructor(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
        Flowable rslt=null;

        // Label 0 binds the first inner argument to z112387 only if its functor check passes.
        rslt=matchTerminalConstructor(exp,cframe,env,globals);

        return rslt.flatmap(new GenericInternalFunction(this,0,new object[]{exp,env,globals}));
        }


        /// <summary>
        /// This method binds the first inner argument.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable mappingTerminalBinding(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
        cframe=cframe.addBinding(new Binding(Symbols.z112387,(Flowable)exp));

        return cframe;
        }


        /// <summary>
        /// This method is called by the evaluator to peek for the functor
        /// of the first inner argument.
        /// </summary>
        /// <param name="exp">Term unifier expression to be recognized.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable matchTerminalConstructor(Sexp exp, Frame cframe, Environment env,Globals globals)
        {
        Flowable rslt=KStream.theEmptyStream;

      // The first inner argument must have functor m12386 and exactly one argument after it, for
      // example (m12386 x); (m12386) or (m12386 x y) fail.
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,Symbols.m12386)) != null)
      rslt= matchTCCloneList(((Compound)exp).cdr,cframe,env,globals);

        return rslt;
        }


        /// <summary>
        /// This method is called by the evaluator to check that the first inner
        /// argument holds exactly one term.
        /// </summary>
        /// <param name="exp">Term unifier expression to be matched.</param>
        /// <param name="cframe">Current frame under construction.</param>
        /// <param name="env">Current environment under construction.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public Flowable matchTCCloneList(Compound exp, Frame cframe, Environment env, Globals globals)
        {
        // The frame is returned unchanged, so the single argument is checked but not bound here.
        if ( exp != Compound.nil && exp.cdr == Compound.nil )
            return cframe;

        return KStream.theEmptyStream;
        }
        /// <summary>
        /// Method that serves to abbreviate the call to generic delayed call process
        /// for each instance of this class.
        /// </summary>
        /// <param name="label">Program point where the interruption occurrs.</param>
        /// <param name="state">Saved state of the body method evaluator.</param>
        /// <param name="arg">Result of the current program point.</param>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
        Flowable rslt=null;

        // The labels must match those given to GenericInternalFunction: 0 by
        // mappingTerminalConstructor, 1 by makeInstanceCloneList, 2 by mappingFrameConstructors
        // and 3 by match. state always holds expression, environment and globals in that order.
        switch (label)
        {

        case 0:
        rslt=mappingTerminalBinding((Sexp)state[0],
                          (Frame)arg,
                          (Environment)state[1],
                          (Globals)state[2]);

        break;

        case 1:
        rslt=postCupsTerminalConstructor(((Compound)state[0]),(Frame)arg,
                                    (Environment)state[1],
                                    (Globals)state[2]);
        break;

        case 2:
        rslt=mappingFrameBinding((Sexp)state[0],(Frame)arg,
                                    (Environment)state[1],
                                    (Globals)state[2]);
        break;

        case 3:
        rslt=mappingListTypeConstructors(((Compound)state[0])
                                    ,(Frame)arg,
                                    (Environment)state[1],
                                    (Globals)state[2]);
        break;
        }; // End of the switch statement

       // An unknown label gives null.
       return rslt;


        }
      /**
        * This method asserts the definition of type constructor feature called
        * <literal>Scan_Function_Acceptor</literal>.
        * @param globals Initial Global environment.
        */
        public RuleTypeConstructor(Environment e,Globals g):base(Symbols.m12374)
        {
        env=e;
        globals=g;

        // The same symbol is used as the type and as the variable name under which this instance
        // is defined in e.
        type = Symbols.z112521;

        /* New entry for the manual destructuring based in unification. */
        e.defineVariable(Symbols.z112521,this);
        }
    }


    /// <summary>
    /// Internal class that defines the second closure related with 
    /// <literal>Scan_Function_Acceptor</literal>.
    /// </summary>
    [System.SerializableAttribute()]
    public class SequenceClosure : ClosureAtom
    {
        /// <summary>
        /// Closures definitions
        /// </summary>
        #region Closures
        
        /// <summary>
        /// This method matches the arguments of the internal closure number 1.
        /// </summary>    
        public Flowable closureArgs1(Compound exp, Environment env, Globals globals)
        {
        Frame frame=PairFrame.nil;


     // Accepts exactly one argument and binds it to z112373; any other count makes apply fall back
     // on exp.
     if ( exp != Compound.nil &&

          exp.cdr == Compound.nil)
     {

     frame = frame.addBinding
        (new Binding
         (Symbols.z112373,
          ((Flowable)exp.car)));


     return frame;

     }
     else
       return  KStream.theEmptyStream;
        } 
        // End internal closure closureArgs1;


        /// <summary>
        /// This method implements the behaviour of the internal closure number 1.
        /// </summary>
        ///     
        public Flowable closureBody1(Environment env, Globals globals)
        {



       // Calls z112369 with m12370 applied to m12334, followed by the elements of m12370 applied
       // to the z112333 segment; crossAppend splices that second result into the argument list
       // instead of nesting it.
       return env.lookupVariable(Symbols.z112369).
              apply(env.lookupVariable(Symbols.m12370).
              apply(env.lookupVariable(Symbols.m12334).
              crossCons(Compound.nil),null,globals).
              crossCons(env.lookupVariable(Symbols.m12370).
              apply(env.lookupVariable(Symbols.z112333).
              crossCons(Compound.nil),null,globals).
              crossAppend(Compound.nil)),null,globals);

      

        } 
        // End internal closure closureBody1;


        /// <summary>
        /// This method implements the behaviour of the internal closure number 0.
        /// </summary>
        ///     
        public Flowable closureBody0(Environment env, Globals globals)
        {



       // Runs m12340 on m12334 with no arguments.
       return MUtils.the_sexecuting(Symbols.m12340,
              env.lookupVariable(Symbols.m12334)).apply(Compound.nil,null,globals);

      

        } 
        // End internal closure closureBody0;


        #endregion


        private int closureid=0;

        public SequenceClosure(int cid,Environment env,Globals globals):base(env) {closureid = cid;}

        /// <summary>
        /// Apply method to evaluate the closure selected by its identifier
        /// wrt <literal>globals</literal>.
        /// </summary>
        /// <param name="args">left hand side special form argument expressions.</param>
        /// <param name="exp">oring right hand side special form argument expressions.</param>
        /// <param name="globals">Globals environment for code evaluation.</param>
        public override Flowable apply(Compound  args, Flowable  exp, Globals globals)
        {
        Flowable rslt=null;
        Flowable aux=null;

        switch (closureid)
        {

        case 1:
                aux=closureArgs1(args,env,globals);

                if ( !aux.Equals(KStream.theEmptyStream) )
                   rslt= closureBody1(env.adjoin(aux.getHead()),globals);
        break;

        case 0:
               if ( args.Equals(Compound.nil))
         {
                aux=PairFrame.nil;

                rslt= closureBody0(env.adjoin(aux.getHead()),globals);
          }
          else
             aux=KStream.theEmptyStream;
        break;

        };  // End of the switch statement

// Same failure rule as RuleBodyClosure: m12520 means empty, another symbol is returned as is, and
// anything else throws.
if ( aux.Equals(KStream.theEmptyStream) )
if ( exp.Equals(Symbols.m12520) )
rslt = KStream.theEmptyStream;
else
if ( exp is SymbolAtom ) rslt = exp;
else throw new OutOfTheLanguageException(exp);

        return rslt;
        }



    }
}
