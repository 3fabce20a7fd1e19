/*
 * Builds a type constructor whose match succeeds only on single-element lists and whose body fills
 * an environment with nil-valued slots and numbered assignment and rule closures. Define binds a
 * functor to a new instance, and the constructor also registers that instance under VjExpression
 * in the same environment. execbody runs the head, tail and list definitions in that order,
 * forcing each returned stream, then adds two more rule closures. Each Define*Rules method forces
 * its earlier definitions itself and returns the last one for the caller to force.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.modality;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds.nil;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
   [Serializable]
   public class SingletonType: TypeConstructor {
      /// <summary>
      /// Returns the unforced result of binding the functor, so the caller decides when the
      /// definition takes effect.
      /// </summary>
      public static Flowable
      Define(SymbolAtom functor, Environment env, Globals globals) {
         return env.defineVariable(
            functor, new SingletonType(env, globals)
         );
      }
      public override void execbody(Environment env, Globals globals) {
         // Tail rules must run before list rules, because DefineListRules looks up
         // CollectProcedure, which DefineTailRules defines.
         DefineHeadRules(env, globals).forceAllSolutions ();
         DefineTailRules(env, globals).forceAllSolutions ();
         DefineListRules(env, globals).forceAllSolutions ();
         env.defineVariable(
            KnownSymbols.SetItemProcedure, new RuleClosure7(2, env, globals)
         );
         env.defineVariable(
            KnownSymbols.EvalProcedure, new RuleClosure7(3, env, globals)
         );
      }
      public Flowable
      DefineListRules(Environment env, Globals globals) {
         // Applies the collect closure to a one-element list holding the current SourceStream
         // value; SourceStream itself is not defined by this class.
         env.lookupVariable(KnownSymbols.CollectProcedure)
            .apply(env.lookupVariable(KnownSymbols.SourceStream)
               .crossCons(Compound.nil), null, globals)
            .forceAllSolutions ();
         env.defineVariable(
            KnownSymbols.ContinueProcedure, new AssignmentClosure(3, env, globals)
         ).forceAllSolutions ();
         env.defineVariable(
            KnownSymbols.ApplyOperator, new RuleClosure7(0, env, globals)
         ).forceAllSolutions ();
         return env.defineVariable(
            KnownSymbols.OutputStream, new RuleClosure7(1, env, globals)
         );
      }
      public Flowable
      DefineTailRules(Environment env, Globals globals) {
         env.defineVariable(
            KnownSymbols.Buffer, Compound.nil
         ).forceAllSolutions ();
         env.defineVariable(
            KnownSymbols.CollectProcedure, new AssignmentClosure(1, env, globals)
         ).forceAllSolutions ();
         env.defineVariable(
            KnownSymbols.Marker, Compound.nil
         ).forceAllSolutions ();
         // Left unforced here; execbody forces it along with the rest of the tail rules.
         return env.defineVariable(
            KnownSymbols.FrameProcedure, new AssignmentClosure(2, env, globals)
         );
      }
      public Flowable
      DefineHeadRules(Environment env, Globals globals) {
         env.defineVariable(
            KnownSymbols.Accumulator, Compound.nil
         ).forceAllSolutions ();
         return env.defineVariable(
            KnownSymbols.Seed, new AssignmentClosure(0, env, globals)
         );
      }
      public override Flowable match(
         Compound exp, Environment env, Globals globals
      ) {
         Frame frame = PairFrame.nil;
         // For (x), car is x and cdr is nil, so Expression is bound to x; nil, or (x y) whose cdr
         // is not nil, falls through.
         if (exp != Compound.nil && exp.cdr == Compound.nil) {
            frame = frame.addBinding(
               new Binding(KnownSymbols.Expression, exp.car)
            );
            return frame;
         }
         // An empty stream means no match, as opposed to a frame with no bindings.
         return KStream.theEmptyStream;
      }
      public SingletonType(Environment e, Globals g): base(KnownSymbols.DollarBitNot) {
         env = e;
         globals = g;
         type = KnownSymbols.VjExpression;
         // Binds this instance in the constructor's environment, separately from the functor
         // binding made by Define.
         e.defineVariable(KnownSymbols.VjExpression, this);
      }
   }
   //class SingletonType
}
//namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq
