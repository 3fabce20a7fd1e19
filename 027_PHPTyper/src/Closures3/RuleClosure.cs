/*
 * Implements four closures that TypeDefinition.execbody installs on each scope object, with
 * closureid choosing which one runs: setting the owner name, building the dotted full owner name,
 * recording the local bindings as typed records, and linking a frame into the parent chain. apply
 * matches the arguments, adjoins the matched frame to the captured environment and runs a body.
 * The recording path runs DefineTypeBindings, ExecuteBody, RunInNewScope, RunGuarded,
 * RepeatUntilStable, PrepareEnvironment and BuildTypeEnvironment in that order. They share B and S
 * through nested environments. Branch bodies chosen by ifinternalfunction come back through
 * ifmethod by label, and lazy stream tails come back through call.
 */
using System;
using Var = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using VarCons = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using D = Zenletia.Kablok.Runtime.parser.sexpressions.Sexp;
using DC = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using DA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Atom;
using DCA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.CompoundAtom;
using DSA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using DLA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.LiteralAtom;
using DQA = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom;
using BX = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.BinderAtom;
using Frame = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using Env = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using GlobalEnv = Zenletia.Kablok.Runtime.evaluator.Globals;
using FrameV = Zenletia.Kablok.Runtime.evaluator.environments.Frame;
using Binding = Zenletia.Kablok.Runtime.evaluator.environments.Binding;
using PFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame;
using IFInt = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;
using KEmpty = Zenletia.Kablok.Runtime.evaluator.streams.KStream;
using KFlow = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
using UserThrownKablokException = Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException;
using OutExc = Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException;
using AMHelper = Zenletia.Kablok.Runtime.matcher.AMHelper;
using MUtils = Zenletia.Kablok.Runtime.matcher.MUtils;
using TypeConstructor = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor;
using System.Dynamic;
using ClosureAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures3
{
    [Serializable()]
    public class RuleClosure : ClosureAtom
    {
        #region Metodo if
        
          /// <summary>
          /// Branch bodies for the ifinternalfunction continuations built in ApplyToEachArgument
          /// (184, 183) and RepeatUntilStable (180, 179, 182, 181); any other label yields null.
          /// </summary>
          public override KFlow ifmethod(int label,Env env, GlobalEnv globals)
           {  KFlow retValue = null;
              switch(label) { 
               // Sends SetParent with the frame p to the current parent scope, which hands the
               // work one level up the chain.
               case 183: retValue = 
                     MUtils.the_sexecuting(SymbolNames.SetParent,env.lookupVariable(SymbolNames.Parent)).apply(env.lookupVariable(SymbolNames.SymbolP).crossCons(DC.nil),null,globals);
                    break; 
               // Replaces Parent with a new scope built by the ArrowDoubleStar constructor from p
               // and the old parent; TypeDefinition.match binds these as Local and Parent, so p's
               // scope sits between this object and its former parent.
               case 184: retValue = 
                      env.setVariable(SymbolNames.Parent,env.lookupVariable(SymbolNames.ArrowDoubleStar)
                       .apply(env.lookupVariable(SymbolNames.SymbolP).crossCons(env.lookupVariable(SymbolNames.Parent).crossCons(DC.nil)),null,globals));
                    break; 
               // Taken when IsEmptySegment(S) held. The loop in RepeatUntilStable ends only
               // through an exception, and RunGuarded accepts only a user throw whose type is the
               // quoted End symbol.
               case 181: retValue = 
                       env.lookupVariable(SymbolNames.Break)
                        .apply(DC.nil,null,globals);
                    break; 
               // Taken while S still has elements: consumes one binding from S and records it.
               case 182: retValue = 
                       PrepareEnvironment( env,globals); // closure evaluation
                    break; 
               // The first continuation in RepeatUntilStable turns the emptiness test into one of
               // these two values, which the second continuation then branches on.
               case 179: retValue = 
                       GlobalEnv.TRUE;
                    break; 
               case 180: retValue = 
                       GlobalEnv.FALSE;
                    break; 
              }
              return retValue;
          }

        #endregion
        
         /// <summary>
         /// Accepts exactly one argument that AMHelper reports as of type Frame and binds it to
         /// SymbolP. An empty list, several arguments or a non-frame give the empty stream, which
         /// apply treats as a mismatch.
         /// </summary>
         public KFlow MatchSingleArgument(DC exp, Env env, GlobalEnv globals)
        { 
            FrameV frame = PFrame.nil;
            if (exp != DC.nil &&  exp.cdr ==  DC.nil ) {
             if (AMHelper.isType( SymbolNames.Frame, exp.car,
                                     env,globals))
                  frame = frame.addBinding(new Binding(SymbolNames.SymbolP, exp.car));
              else return KEmpty.theEmptyStream; 
             return frame;
            } 
            return KEmpty.theEmptyStream; 
        }
        
        
        #region Body ApplyToEachArgument
        
        /// <summary>
        /// Compares Parent with the NullEnv value and lets ifmethod run label 184 or 183.
        /// forceAllSolutions runs the branch at once for its effect on Parent. The branch value is
        /// discarded and the Self binding is returned.
        /// </summary>
        public  KFlow ApplyToEachArgument(Env env, GlobalEnv globals) {
          env.lookupVariable(SymbolNames.IsEq).
          apply(env.lookupVariable(SymbolNames.Parent).crossCons(env.lookupVariable(SymbolNames.NullEnv).
          apply(DC.nil,null,globals).crossCons(DC.nil)),null,globals).
          flatmap(new ifinternalfunction(184,183,this,env, globals)).forceAllSolutions(); 
          return env.lookupVariable(SymbolNames.Self);
         } // closing body of function ApplyToEachArgument


        #endregion 

         /// <summary>
         /// Binds the single argument, of any type, to NewOwner; zero or several arguments give the
         /// empty stream.
         /// </summary>
         public  KFlow MatchOneArgument(DC exp, Env env, GlobalEnv globals) {
                      FrameV frame = PFrame.nil;
                      if(  exp != DC.nil && exp.cdr == DC.nil )
                      {
                      {frame = frame.addBinding( new Binding(SymbolNames.NewOwner, exp.car) ); }
                      return frame;
                      }
                      else return KEmpty.theEmptyStream;
                } // closing body of function MatchOneArgument


         /// <summary>
         /// setVariable updates the Owner binding that execbody defined, found through the captured
         /// environment, rather than creating a new one in the adjoined frame.
         /// </summary>
         public  KFlow BindCurrentValue(Env env, GlobalEnv globals) {
                return env.setVariable(SymbolNames.Owner,env.lookupVariable( SymbolNames.NewOwner));
                } // closing body of function BindCurrentValue

        #region Body SetupArgument
        
        /// <summary>
        /// Builds the name recursively: asks the parent scope for its FullOwner, then appends
        /// LiteralAtoms.DotString and this Owner. For example, a parent full owner "A" and Owner
        /// "B" give "A", DotString and "B" joined into one string.
        /// </summary>
        public  KFlow SetupArgument(Env env, GlobalEnv globals) {
          return env.lookupVariable( SymbolNames.StringAppend).
          apply(MUtils.the_sexecuting( SymbolNames.FullOwner,env.lookupVariable(SymbolNames.Parent)).
          apply(DC.nil,null,globals).crossCons(LiteralAtoms.DotString.crossCons(env.lookupVariable(SymbolNames.Owner).crossCons(DC.nil))),null,globals); 
         } // closing body of function SetupArgument


        #endregion 

        /// <summary>
        /// A UserThrownKablokException from the loop goes to HandleUserThrow, which either rethrows
        /// it or supplies the result. toReturn stays null only when nothing was thrown, and only
        /// then is the loop result passed to InterleaveResults.
        /// </summary>
        public  KFlow RunGuarded(Env env, GlobalEnv globals) {
                KFlow retValue = null;
                KFlow toReturn = null;
                try{
                retValue = RepeatUntilStable( env,globals); // closure evaluation
                }catch(UserThrownKablokException c){
                        toReturn=HandleUserThrow(c, env,globals);}
                if(toReturn==null)
                    toReturn=InterleaveResults(retValue, env,globals);
                return toReturn;
                            } // closing body of function RunGuarded

        /// <summary>
        /// Only a throw whose type MatchSymbol accepts, the quoted End symbol, is absorbed, and its
        /// contents become the result; any other throw propagates unchanged.
        /// </summary>
        public  KFlow HandleUserThrow(UserThrownKablokException c, Env env, GlobalEnv globals) {
                if(MatchSymbol(c.type, PFrame.nil, env,globals) == KEmpty.theEmptyStream)
                    throw c;
                return c.getContents();
                } // closing body of function HandleUserThrow

        /// <summary>
        /// Empty and single-element streams are returned as they are. Longer ones keep the head and
        /// interleave it with a GenericPromise carrying label 0 and the state (stream, env,
        /// globals). call then computes the rest later and guards each tail the same way RunGuarded
        /// guards the first evaluation.
        /// </summary>
        public  KFlow InterleaveResults(KFlow result, Env env, GlobalEnv globals) {
                if(result == KEmpty.theEmptyStream || result.isSingletonStream())
                    return result;
                Var head = result.getHead();
                Object[] state = new Object[3];
                state[0] = result;
                state[1] = env;
                state[2] = globals;
                return head.interleave(new GenericPromise(this, 0, state));
                } // closing body of function InterleaveResults

        /// <summary>
        /// Pattern test: succeeds with cframe only if exp equals the quoted End symbol, otherwise
        /// gives the empty stream.
        /// </summary>
        public  KFlow MatchSymbol(Var exp, FrameV cframe, Env env, GlobalEnv globals) {
                KFlow retValue = null;
                if(!exp.equalp(new DQA(SymbolNames.End)))
                    return KEmpty.theEmptyStream;
                retValue = cframe;
                return retValue;
                } // closing body of function MatchSymbol
        
        /// <summary>
        /// Opens a child environment and defines B, starting as the result of Fail, and S, the
        /// segment taken from Binds. Defining them here, above the scopes made by RunInNewScope and
        /// PrepareEnvironment, lets those inner scopes update them with setVariable on every loop
        /// pass.
        /// </summary>
        public  KFlow ExecuteBody(Env env, GlobalEnv globals) {
          env = new Env(env);
          env.defineVariable(SymbolNames.SymbolB, (
          env.lookupVariable(SymbolNames.Fail).
          apply(DC.nil,null,globals))).forceAllSolutions();
          env.defineVariable(SymbolNames.SymbolS, env.lookupVariable(SymbolNames.Binds)).forceAllSolutions(); 
          return RunInNewScope(env, globals);
         } // closing body of function ExecuteBody

        /// <summary>
        /// Adds another scope level and forces the guarded loop to completion; its values are
        /// discarded and nil is returned.
        /// </summary>
        public  KFlow RunInNewScope(Env env, GlobalEnv globals) {
          env = new Env(env);
          RunGuarded(env,globals).forceAllSolutions(); 
          return DC.nil;
         } // closing body of function RunInNewScope


        #region Body DefineTypeBindings
        
        /// <summary>
        /// Body of RecordLocal. It defines Left and Right as Fail placeholders, Full as this
        /// scope's FullOwner, and Binds as the segment produced by sending ToSeg to the Local
        /// frame. Once ExecuteBody has been forced over every binding, it returns the quoted Done
        /// symbol.
        /// </summary>
        public  KFlow DefineTypeBindings(Env env, GlobalEnv globals) {
          env.defineVariable(SymbolNames.Left, (
          env.lookupVariable(SymbolNames.Fail).
          apply(DC.nil,null,globals))).forceAllSolutions();
          env.defineVariable(SymbolNames.Right, (
          env.lookupVariable(SymbolNames.Fail).
          apply(DC.nil,null,globals))).forceAllSolutions(); 
          env.defineVariable(SymbolNames.Full, (
          env.lookupVariable(SymbolNames.FullOwner).
          apply(DC.nil,null,globals))).forceAllSolutions(); 
          env.defineVariable(SymbolNames.Binds, 
          MUtils.the_sexecuting( SymbolNames.ToSeg,env.lookupVariable(SymbolNames.Local)).
          apply(DC.nil,null,globals)).forceAllSolutions(); 
          ExecuteBody( env,globals).forceAllSolutions(); 
          return new DQA(SymbolNames.Done);
         } // closing body of function DefineTypeBindings
        
        /// <summary>
        /// Each pass tests whether S is empty. The first continuation maps the test to FALSE or
        /// TRUE (labels 180, 179), and the second runs PrepareEnvironment or Break (labels 182,
        /// 181). The loop has no exit condition of its own and ends when a call inside it throws.
        /// </summary>
        public  KFlow RepeatUntilStable(Env env, GlobalEnv globals) {
                bool sentinel=true;
                while(sentinel){
                
                 env.lookupVariable(SymbolNames.IsEmptySegment)
                  .apply(env.lookupVariable(SymbolNames.SymbolS).crossCons(DC.nil),null,globals).
                  flatmap(new ifinternalfunction(180,179,this,env, globals)).
                  flatmap(new ifinternalfunction(182,181,this,env, globals)).forceAllSolutions();
                   }
                       return GlobalEnv.TRUE; 
                } // closing body of function RepeatUntilStable
        
        /// <summary>
        /// Moves the first element of S into B and the rest back into S. The new Env holds no own
        /// bindings, so setVariable reaches the B and S defined in ExecuteBody. This shrinking of S
        /// is what moves the loop forward. For example, S holding x then y gives B = x and S = y.
        /// </summary>
        public  KFlow PrepareEnvironment(Env env, GlobalEnv globals) {
          env = new Env(env);
          env.setVariable(SymbolNames.SymbolB,
          env.lookupVariable(SymbolNames.SegmentFirst).
          apply(
          env.lookupVariable(SymbolNames.SymbolS).crossCons(DC.nil),null,globals)).forceAllSolutions(); 
          env.setVariable(SymbolNames.SymbolS,
          env.lookupVariable(SymbolNames.SegmentRest).
          apply(
          env.lookupVariable(SymbolNames.SymbolS).crossCons(DC.nil),null,globals)).forceAllSolutions(); 
          return BuildTypeEnvironment( env,globals);
         } // closing body of function PrepareEnvironment

        /// <summary>
        /// Left becomes the qualified key: Full, then DotString, then TrimRight of what ValForTable
        /// returns for Car(B). Right is Cdr(B). The pair goes to RecordType, whose result is the
        /// value of label 182.
        /// </summary>
        public  KFlow BuildTypeEnvironment(Env env, GlobalEnv globals) {
          env.setVariable(SymbolNames.Left,
          env.lookupVariable(SymbolNames.StringAppend).
          apply(env.lookupVariable(SymbolNames.Full).crossCons(LiteralAtoms.DotString.crossCons(env.lookupVariable(SymbolNames.TrimRight).
          apply(MUtils.the_sexecuting( SymbolNames.ValForTable,
          env.lookupVariable(SymbolNames.Car).
          apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(DC.nil),null,globals)).crossCons(DC.nil),null,globals).crossCons(DC.nil))),null,globals)).forceAllSolutions(); 
          env.setVariable(SymbolNames.Right,
          env.lookupVariable(SymbolNames.Cdr).
          apply(env.lookupVariable(SymbolNames.SymbolB).crossCons(DC.nil),null,globals)).forceAllSolutions(); 
          return env.lookupVariable(SymbolNames.RecordType).
          apply(
          env.lookupVariable(SymbolNames.Left).crossCons(
          env.lookupVariable(SymbolNames.Right).crossCons(DC.nil)),null,globals); 
         } // closing body of function BuildTypeEnvironment

        #endregion 

        /// <summary>
        /// Selects the body that apply runs; it is set only by the constructor.
        /// </summary>
        int closureid=0;
        public RuleClosure(int cid,Env env, GlobalEnv globals):base(env){closureid=cid;}

        #region General Interface for Anonymous Closures

        /// <summary>
        /// Dispatches on closureid. For ids 0 and 3 the head of the match result is the binding
        /// frame adjoined to the captured env. Ids 1 and 2 take no arguments and adjoin an empty
        /// frame. An id outside 0 to 3 returns null.
        /// </summary>
        public override KFlow apply(DC args, KFlow exp,GlobalEnv globals)
        { KFlow retValue =null;
          KFlow internalExp=null;
          switch (closureid)
         { case 3:
                 internalExp = MatchSingleArgument(  args ,env,globals);
                if(internalExp!=KEmpty.theEmptyStream)
                {retValue = ApplyToEachArgument(env.adjoin((FrameV) internalExp.getHead()),globals);}
                break; 
          case 2:
                 if( args==DC.nil )
                {FrameV frame = PFrame.nil;
                retValue =  DefineTypeBindings(env.adjoin((FrameV)frame.getHead()),  globals); }
                else internalExp=KEmpty.theEmptyStream; 
                break; 
          case 1:
                 if( args==DC.nil )
                {FrameV frame = PFrame.nil;
                retValue =  SetupArgument(env.adjoin((FrameV)frame.getHead()),  globals); }
                else internalExp=KEmpty.theEmptyStream; 
                break; 
          case 0:
                  internalExp = MatchOneArgument(  args ,env,globals);
                if(internalExp!=KEmpty.theEmptyStream)
                {retValue = BindCurrentValue(env.adjoin((FrameV) internalExp.getHead()),globals);}
                 break;
          default: break; }
          
           // Argument mismatch. If exp is the CallXOperator marker, the empty stream reports
           // failure to the caller. A symbol exp is returned as it is, and anything else raises
           // OutOfTheLanguageException.
           if(internalExp==KEmpty.theEmptyStream)
           { if(exp == SymbolNames.CallXOperator)
                return KEmpty.theEmptyStream;
             else if(exp is DSA)
                return exp; 
             else throw new OutExc(exp);
           }
          return retValue; 
        }

        #endregion
        
         /// <summary>
         /// Resumes a GenericPromise from InterleaveResults, whose state holds the stream, env and
         /// globals. Taking the tail may raise a user throw, handled as in RunGuarded; otherwise
         /// the tail is interleaved again, so each further element comes from a new promise.
         /// </summary>
         public override KFlow call(int label, Object[] state,Var arg)
         { KFlow toReturn = null;
             switch(label) {
             case 0: 
              { KFlow aux= null; KFlow rest=null;
        try{ aux = ((KFlow)state[0]).tail();}
        catch(UserThrownKablokException c){
                        rest=HandleUserThrow(c,(Env)state[1],(GlobalEnv)state[2]); }
         if(rest==null)
          rest = InterleaveResults(aux, (Env)state[1], (GlobalEnv)state[2]);
          return rest;}
                             
             default: break;
           }
           return toReturn;
        }
    }
}
