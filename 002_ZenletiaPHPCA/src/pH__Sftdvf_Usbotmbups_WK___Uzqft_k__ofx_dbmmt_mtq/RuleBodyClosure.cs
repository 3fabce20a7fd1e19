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
    /// Internal class that defines the closures created by the type constructor
    /// <literal>Scan_Function_Acceptor</literal>.
    /// </summary>
    [System.SerializableAttribute()]
    public class RuleBodyClosure : ClosureAtom
    {
        /// <summary>
        /// Interface methods definition
        /// </summary>
        #region IfableInterface
        
        public override Flowable ifmethod(int label, Environment env, Globals globals)
        {
            Flowable rslt = null;


    // The label passed to ifinternalfunction picks the branch: closureBody0 constructs it with
    // 1174 and 1173, so the two cases must keep those numbers.
    switch(label) {
    // Reads the current value of m12336 back as the result of this step.
    case 1173:
    { rslt = env.lookupVariable(Symbols.m12336);
      };
    break;
    // Replaces m12336 with the result of calling the closure held in m12340 with no arguments.
    case 1174:
    { rslt = env.setVariable(Symbols.m12336,
           env.lookupVariable(Symbols.m12340).apply(Compound.nil,null,globals));
      };
    break;
    };





            
            // An unmatched label leaves rslt null, so a caller gets null rather than an empty
            // stream.
            return rslt;
        }
        // End ifmethod

        #endregion


        /// <summary>
        /// Closures definitions
        /// </summary>
        #region Closures
        
        /// <summary>
        /// This method implements the behaviour of the internal closure number 3.
        /// </summary>
        ///     
        public Flowable closureBody3(Environment env, Globals globals)
        {


       // Calls z112421 with the constant m12422 followed by the result of running z112417 on the
       // bound z112387, giving a two-element argument list.
       return env.lookupVariable(Symbols.z112421).
              apply(Constants.m12422.crossCons(
              MUtils.the_sexecuting(Symbols.z112417,
              env.lookupVariable(Symbols.z112387)).apply(Compound.nil,null,globals).
              crossCons(Compound.nil)),null,globals);

      

        } 
        // End internal closure closureBody3;



        /// <summary>
        /// This method implements the behaviour of the internal closure number 2.
        /// </summary>
        ///     
        public Flowable closureBody2(Environment env, Globals globals)
        {



       // Returns whatever closure 1 last stored in m12344, which starts as nil.
       return env.lookupVariable(Symbols.m12344);

      

        } 
        // End internal closure closureBody2;



        /// <summary>
        /// This method matches the arguments of the internal closure number 1.
        /// </summary>    
        public Flowable closureArgs1(Compound exp, Environment env, Globals globals)
        {


     Frame frame=PairFrame.nil;


     // Accepts exactly one argument; an empty list or two or more arguments give the empty stream,
     // which apply treats as a failed match.
     if ( exp != Compound.nil &&

          exp.cdr == Compound.nil)
     {

     frame = frame.addBinding
        (new Binding
         (Symbols.z112347,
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



       // Stores the single argument bound by closureArgs1 as the new value of m12344.
       return env.setVariable(Symbols.m12344,
             env.lookupVariable(Symbols.z112347));

      

        } 
        // End internal closure closureBody1;


        /// <summary>
        /// This method implements the behaviour of the internal closure number 0.
        /// </summary>
        ///     
        public Flowable closureBody0(Environment env, Globals globals)
        {



       // Passes the current m12336 to z112341, then chains the two labelled steps over each result
       // through flatmap.
       return env.lookupVariable(Symbols.z112341).
              apply(env.lookupVariable(Symbols.m12336).
              crossCons(Compound.nil),null,globals).
              flatmap(new ifinternalfunction(1174,1173,this,env,globals));

      

        } 
        // End internal closure closureBody0;


        #endregion


        private int closureid=0;

        /// <summary>
        /// The closure id chooses which body apply runs; 0 to 3 are the only ids with a case, and
        /// any other id leaves aux null.
        /// </summary>
        public RuleBodyClosure(int cid,Environment env,Globals globals):base(env) {closureid = cid;}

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

        // Cases 0, 2 and 3 take no arguments and fail on any; case 1 takes exactly one.
        switch (closureid)
        {

        case 3:
               if ( args.Equals(Compound.nil))
         {
                // An empty PairFrame is used so the adjoined frame adds no bindings.
                aux=PairFrame.nil;

                rslt= closureBody3(env.adjoin(aux.getHead()),globals);
          }
          else
             aux=KStream.theEmptyStream;
        break;

        case 2:
               if ( args.Equals(Compound.nil))
         {
                aux=PairFrame.nil;

                rslt= closureBody2(env.adjoin(aux.getHead()),globals);
          }
          else
             aux=KStream.theEmptyStream;
        break;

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

// On a failed argument match, the m12520 symbol means failure as the empty stream, any other
// symbol is returned as the result, and anything else throws.
if ( aux.Equals(KStream.theEmptyStream) )
if ( exp.Equals(Symbols.m12520) )
rslt = KStream.theEmptyStream;
else
if ( exp is SymbolAtom ) rslt = exp;
else throw new OutOfTheLanguageException(exp);

        // On success rslt is the body's result; aux is never compared again.
        return rslt;
        }
    }
}
