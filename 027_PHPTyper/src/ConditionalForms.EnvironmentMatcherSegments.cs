/*
 * Matches a list against a segment pattern marked by the renames-to marker and yields result
 * frames as lazily interleaved streams. MatchSegment checks the marker, then MatchRest picks a
 * path depending on whether the segment variable is already bound in the frame. An unbound segment
 * is tried at growing lengths by MatchSegmentBindings, with the remaining choices deferred through
 * GenericPromise and resumed in call. A bound segment is compared item by item with the input by
 * MatchSegmentItems.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using StringBuilder = System.Text.StringBuilder;
using Convert = System.Convert;
using CultureInfo = System.Globalization.CultureInfo;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper
{
   public partial class ConditionalForms : ClosureAtom
   {
      public partial class EnvironmentMatcher : SchMatcherFunc
      {
         public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
         {
            // A form whose functor is not the marker gives the empty stream, meaning no match;
            // otherwise only the arguments after the marker are matched.
            if (((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.RenamesToMarker)) != null))
               return MatchRest(((Compound) exp).cdr, cframe, env, globals);
            else
               return KStream.theEmptyStream;
         }
         public Flowable MatchRest(Compound exp, Frame cframe, Environment env, Globals globals)
         {
            // A bound segment must be reproduced exactly, while an unbound one has to be searched
            // for.
            if ((cframe.getValue(TyperSymbols.SAtom) != null))
               return MatchSegmentItems(exp, cframe, env, globals);
            else
               return MatchSegmentBindings(exp, exp, cframe, env, globals);
         }
         public Flowable MatchSegmentBindings(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
         {
            // The continuation restarts from the frame without this segment binding, so later
            // alternatives get a new SegmentAtom and never alter the one held by frames already
            // returned.
            Frame beforeFrame = cframe;
            Flowable result = null;
            // The segment starts and ends at iseg, so it is empty; for iseg = (a b), each step
            // moves the end one cell on, covering [a], then [a b] when the end reaches nil.
            SegmentAtom segment = new SegmentAtom(iseg, exp);
            cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, segment));
            for (;(exp != Compound.nil);exp = exp.cdr, segment.setEnd(exp))
            {
               if ((result = MatchTerminal(exp, cframe, env, globals)) != KStream.theEmptyStream)
               {
                  Flowable first = result;
                  EnvironmentMatcher func = this;
                  int label = 0;
                  var state = new Object[]{exp, iseg, beforeFrame, env, globals};
                  // The first success is returned at once, and the label 0 promise computes the
                  // remaining segment lengths only on demand.
                  return first.interleave(new GenericPromise(func, label, state));
               }
            }
            return MatchTerminal(exp, cframe, env, globals);
         }
         public Flowable MatchSegmentItems(Compound exp, Frame cframe, Environment env, Globals globals)
         {
            Compound end = null;
            Compound start = null;
            // The stored SegmentAtom gives the start and end cells of the earlier match.
            Sexp binding = cframe.getBinding(TyperSymbols.SAtom).firstValue();
            if ((binding as SegmentAtom) == null)
               throw new Exception("Matcher evaluation error #3055: Invalid binding of segment");
            else
            {
               SegmentAtom bindingSegment = (SegmentAtom) binding;
               end = bindingSegment.getEnd();
               start = bindingSegment.getStart();
            }
            // Each element from start up to end must equal the next input item under equalp; for
            // segment [a b], input (a b) passes, while (a) runs out early and gives the empty
            // stream.
            for (;(start != end);start = start.cdr, exp = exp.cdr)
            {
               if ((exp != Compound.nil))
               {
                  if (!(exp.car.equalp(start.car)))
                     return KStream.theEmptyStream;
               }
               else
                  return KStream.theEmptyStream;

            }
            // Input left after the segment, such as c in (a b c), fails the match.
            return MatchAtEnd(exp, cframe, env, globals);
         }
         public Flowable MatchAtEnd(Compound exp, Frame cframe, Environment env, Globals globals)
         {
            // A match succeeds only when the whole input is used up, and the frame itself is then
            // returned as the single result.
            if ((exp == Compound.nil))
               return cframe;
            else
               return KStream.theEmptyStream;
         }
         public Flowable MatchTerminal(Compound exp, Frame cframe, Environment env, Globals globals)
         {
            if ((exp == Compound.nil))
               return cframe;
            else
               return KStream.theEmptyStream;
         }
         public override Flowable call(int label, Object[] state, Sexp arg)
         {
            Flowable result = null;
            // Each label fixes the layout of state; labels 1, 2 and 4 take the current frame from
            // arg, whereas labels 0 and 3 read a saved frame from the state.
            switch (label)
            {
               case 0 :
                  // Resumes the segment search one element further on, from the frame saved before
                  // the segment was bound.
                  result = MatchSegmentBindings(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                  break;
               case 1 :
                  result = MatchLeadingSegment((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
                  break;
               case 2 :
                  result = BindRemainder((Compound) state[0], (Frame) arg, (Environment) state[1], (Globals) state[2]);
                  break;
               case 3 :
                  result = MatchTailSegment(((Compound) state[0]).cdr, (Compound) state[1], (Frame) state[2], (Environment) state[3], (Globals) state[4]);
                  break;
               case 4 :
                  result = MatchSegmentSequence((Compound) state[0], (Compound) state[1], (Frame) arg, (Environment) state[2], (Globals) state[3]);
                  break;
            }
            return result;
         }
         public override Flowable match(Sexp exp, Frame cframe, Environment env, Globals globals)
         {
            // The public matcher entry hands the expression straight to MatchExpression.
            return MatchExpression(exp, cframe, env, globals);
         }
      }
   }
}
