/*
 * Provides four closure bodies chosen by id. Id 3 takes three arguments and returns the third. Id
 * 1 and id 0 take none and return a SolvedTypes message and the project scope's FullOwner result.
 * Id 2 takes one argument S and answers TRUE or FALSE through a pattern matcher. The matcher
 * threads a Frame of bindings through its methods, uses the empty stream for failure, and resumes
 * through call() with numbered labels. It tests whether Pair(S, table) has the shape (Pair E [T...
 * (EPair E F) R...]).
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures5 {
   [Serializable]
   public class QueryClosure: ClosureAtom {
      /// <summary>
      /// Requires exactly three arguments. The first is bound to KeySymbol and the third to
      /// ResSymbol, and the middle one is skipped. For (a b c), LookupResult then returns c.
      /// </summary>
      public Flowable BindThreeArguments(Compound exp, Environment env, Globals globals) {
         Frame cframe = PairFrame.nil;
         if (exp.Length() == 3) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.KeySymbol, (Flowable)exp.car));
            exp = exp.cdr;
            exp = exp.cdr;
            cframe = cframe.addBinding(new Binding(TyperSymbols.ResSymbol, (Flowable)exp.car));
            exp = exp.cdr;
            return cframe;
         } else
            return KStream.theEmptyStream;
      }
      public Flowable LookupResult(Environment env, Globals globals) {
         return env.lookupVariable(TyperSymbols.ResSymbol);
      }
      public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
         Frame cframe = PairFrame.nil;
         // Accepts exactly one argument and binds it to SSymbol. An empty or longer list yields
         // the empty stream.
         if ((Object)exp != (Object)Compound.nil && (Object)exp.cdr == (Object)Compound.nil) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, (Flowable)exp.car));
            return cframe;
         } else
            return KStream.theEmptyStream;
      }
      /// <summary>
      /// Defines ImpSymbol as ImplementsTable evaluated in ExtSymboltableEnvStar, forced so that
      /// EvaluateCondition can read it.
      /// </summary>
      public Flowable ExecuteQuery(Environment env, Globals globals) {
         ((Sexp)env.defineVariable(TyperSymbols.ImpSymbol, env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)(TyperSymbols.ImplementsTable)).crossCons(env.lookupVariable(TyperSymbols.ExtSymboltableEnvStar).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
         return EvaluateCondition(env, globals);
      }
      public Flowable EvaluateCondition(Environment env, Globals globals) {
         // Builds Pair(S, Imp) and takes its head as the value to match.
         Sexp cexp = env.lookupVariable(TyperSymbols.Pair).apply(env.lookupVariable(TyperSymbols.SSymbol).crossCons(env.lookupVariable(TyperSymbols.ImpSymbol).crossCons(Compound.nil)), null, globals).getHead();
         Flowable result = null;
         Frame cframe = PairFrame.nil;
         // Only non-emptiness is checked, so the lazy search stops at the first match. Example:
         // with S = k and the segment ((EPair j x) (EPair k y)), position 0 fails because j is not
         // equalp to k. Position 1 matches, so the result is TRUE.
         if ((result = MatchFunctorArguments(cexp, cframe, env, globals)) != KStream.theEmptyStream)
            return Globals.TRUE;
         result = PairFrame.nil;
         return Globals.FALSE;
      }
      public Flowable MatchFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals) {
         // The value must be a Pair form. Its arguments are then matched with the functor
         // stripped.
         if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(TyperSymbols.Pair))) != null)
            return MatchHeadAndTail(((Compound)(exp)).cdr, cframe, env, globals);
         return KStream.theEmptyStream;
      }
      public Flowable MatchHeadAndTail(Compound exp, Frame cframe, Environment env, Globals globals) {
         // The first argument is bound to ESymbol, and MatchLiteral later compares each entry
         // against it.
         if ((Object)exp != (Object)Compound.nil) {
            cframe = cframe.addBinding(new Binding(TyperSymbols.ESymbol, (Flowable)exp.car));
            exp = exp.cdr;
         }
         else
            return KStream.theEmptyStream;
         // The second argument must be the last one and must be a SegmentAtom.
         if ((Object)exp != (Object)Compound.nil && (Object)exp.cdr == (Object)Compound.nil)
            return MatchSegment(exp.car, cframe, env, globals);
         return KStream.theEmptyStream;
      }
      public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals) {
         if (exp is SegmentAtom)
            return MatchSegmentFrom(((Sexp)((SegmentAtom)(exp))).segmentValue(), cframe, env, globals);
         return KStream.theEmptyStream;
      }
      public Flowable MatchSegmentFrom(Compound exp, Frame cframe, Environment env, Globals globals) {
         return MatchSegments(exp, exp, cframe, env, globals);
      }
      /// <summary>
      /// Tries each start position in turn. T is bound to the prefix before the current position,
      /// and exp is the remainder to match.
      /// </summary>
      public Flowable MatchSegments(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
         Frame newcframe = cframe;
         Flowable result = null;
         // The SegmentAtom is shared through the T binding. setEnd in the loop grows the prefix as
         // exp advances.
         SegmentAtom c = new SegmentAtom(iseg, exp);
         cframe = cframe.addBinding(new Binding(TyperSymbols.TSymbol, (Flowable)c));
         // On the first success, the result is interleaved with a promise to resume from the next
         // cell. That promise passes the frame from before T was bound, so T gets bound afresh.
         for(;(Object)exp != (Object)Compound.nil; exp = exp.cdr, c.setEnd(exp))
            if ((result = MatchSequence(exp, cframe, env, globals)) != KStream.theEmptyStream)
               return result.interleave(new GenericPromise(this, 1, new Object[] { exp, iseg, newcframe, env, globals }));
         // The loop ends with exp at nil, so this returns the empty stream.
         return MatchSequence(exp, cframe, env, globals);
      }
      public Flowable MatchSequence(Compound exp, Frame cframe, Environment env, Globals globals) {
         // Matches the first element. Each resulting frame is passed through call label 0 with the
         // rest of the list.
         if ((Object)exp != (Object)Compound.nil)
            return MatchElement(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 0, new Object[] { exp.cdr, env, globals }));
         return KStream.theEmptyStream;
      }
      public Flowable MatchRest(Compound exp, Frame cframe, Environment env, Globals globals) {
         return BindRemainder(exp, exp, cframe, env, globals);
      }
      public Flowable BindRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
         // Binds R to the whole remaining list after the matched element.
         cframe = cframe.addBinding(new Binding(TyperSymbols.RSymbol, (new SegmentAtom(exp, Compound.nil))));
         return cframe;
      }
      public Flowable MatchElement(Sexp exp, Frame cframe, Environment env, Globals globals) {
         // Each element must be an EPair form.
         if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)(TyperSymbols.EPair))) != null)
            return MatchLiteral(((Compound)(exp)).cdr, cframe, env, globals);
         return KStream.theEmptyStream;
      }
      public Flowable MatchLiteral(Compound exp, Frame cframe, Environment env, Globals globals) {
         // An EPair must have exactly two arguments. The first must be equalp to E, and the second
         // is bound to F.
         if (exp.Length() == 2)
            if (!cframe.getBinding(TyperSymbols.ESymbol).firstValue().equalp(exp.car))
               return KStream.theEmptyStream;
            else {
               exp = exp.cdr;
               cframe = cframe.addBinding(new Binding(TyperSymbols.FSymbol, (Flowable)exp.car));
               exp = exp.cdr;
               return cframe;
            }
         else
            return KStream.theEmptyStream;
      }
      public Flowable ExecuteSuccessBranch(Environment env, Globals globals) {
         // Returns the SolvedTypesTable message of SolvedTypes without applying it.
         return MUtils.the_sexecuting(TyperSymbols.SolvedTypesTable, env.lookupVariable(TyperSymbols.SolvedTypes));
      }
      public Flowable ExecuteFailBranch(Environment env, Globals globals) {
         return MUtils.the_sexecuting(TyperSymbols.FullOwner, env.lookupVariable(TyperSymbols.TyperProjectScope)).apply(Compound.nil, null, globals);
      }

      /// <summary>
      /// Continuation entry for the matcher. State arrays are laid out as packed in MatchSegments
      /// and MatchSequence.
      /// </summary>
      override public Flowable call(int label, Object[] state, Sexp arg) {
         Flowable output = null;
         switch(label) {
            case 1: {
               // Label 1 resumes the segment search one cell past the position that matched.
               output = MatchSegments(((Compound)state[0]).cdr, (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]);
               break;
            }
            case 0: {
               // Label 0 receives each frame produced by MatchElement as arg and binds the rest of
               // the list.
               output = MatchRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
               break;
            }
         }
         return output;
      }
      int closureid = 0;
      public QueryClosure(int cid, Environment env, Globals globals) : base (env) {
         closureid = cid;
      }
      override public Flowable apply(Compound args, Flowable exp, Globals globals) {
         Flowable output = null;
         Flowable cframe = null;
         switch (closureid) {
            case 3: {
               // A failed argument match returns the empty stream, which skips the body and
               // triggers the fallback below.
               cframe = BindThreeArguments(args, env, globals);
               if (cframe != KStream.theEmptyStream)
                  output = LookupResult(env.adjoin((Frame)(cframe.getHead())), globals);
               break;
            }
            case 2: {
               cframe = BindSingleArgument(args, env, globals);
               if (cframe != KStream.theEmptyStream)
                  output = ExecuteQuery(env.adjoin((Frame)(cframe.getHead())), globals);
               break;
            }
            case 1: {
               if ((Object)args == (Object)(Compound.nil)) {
                  cframe = PairFrame.nil;
                  output = ExecuteSuccessBranch(env.adjoin((Frame)(cframe.getHead())), globals);
               }
               else
                  cframe = KStream.theEmptyStream;
               break;
            }
            case 0: {
               if ((Object)args == (Object)(Compound.nil)) {
                  cframe = PairFrame.nil;
                  output = ExecuteFailBranch(env.adjoin((Frame)(cframe.getHead())), globals);
               }
               else
                  cframe = KStream.theEmptyStream;
               break;
            }
         }
         // Same fallback as for an argument mismatch: a CallXOperator caller gets the empty
         // stream, a symbol gets itself back, and anything else raises OutOfTheLanguageException.
         if (cframe == KStream.theEmptyStream)
            if (exp == TyperSymbols.CallXOperator)
               output = KStream.theEmptyStream;
            else if (exp is SymbolAtom)
               output = exp;
            else
               throw new OutOfTheLanguageException(exp);
         return output;
      }
    }
}
