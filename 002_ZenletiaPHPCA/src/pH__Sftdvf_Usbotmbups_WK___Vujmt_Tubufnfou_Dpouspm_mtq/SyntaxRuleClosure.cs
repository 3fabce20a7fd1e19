/*
 * Implements a set of pattern-matching rewrite rules, one of which is chosen by the id given to
 * the constructor. Each matcher walks the argument list and adds one Binding per matched position
 * to a Frame. It returns that frame on success and KStream.theEmptyStream on failure. A builder
 * then looks the bound names up in an environment adjoined with the frame and applies looked-up
 * functions to assemble the output. Segment searches are nondeterministic: they try split points
 * in order, defer later ones to a GenericPromise, and chain steps through flatmap. Those steps
 * re-enter call by numeric label, carrying their arguments in object arrays.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq
{
   [System.Serializable()]
   
   public class SyntaxRuleClosure : ClosureAtom
   {
      /// <summary>
      /// Succeeds only on a list of exactly four elements whose last is an empty SegmentAtom,
      /// binding the first three positions in order. Example: (a b c &lt;empty segment&gt;) yields
      /// a frame with three bindings, while a list of length three or five, or a non-empty fourth
      /// segment, yields the empty stream.
      /// </summary>
      public virtual Flowable MatchFourPartForm(Compound exp,  Environment env,  Globals globals)
      {
         Frame cframe = PairFrame.nil;
         if ((exp.Length() == 4))
         {
            cframe = cframe.addBinding(new Binding(Symbols.m22680, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
            cframe = cframe.addBinding(new Binding(Symbols.m22944, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
            cframe = cframe.addBinding(new Binding(Symbols.z122945, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
            if (((exp.car) is SegmentAtom) && (((SegmentAtom)(exp.car)).isEmpty()))
            {
               exp = (Compound)(exp.cdr);
               return cframe;
            }
            else
            {
               return KStream.theEmptyStream;
            }
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      /// <summary>
      /// Expects env to be already adjoined with the frame from MatchFourPartForm. Conses the
      /// second and third bound items into a two-element list and applies the function bound to
      /// Symbols.z122975 to it; the first bound item is not read.
      /// </summary>
      public virtual Flowable RewriteFourPartForm(Environment env,  Globals globals)
      {
         return env.lookupVariable(Symbols.z122975).apply(env.lookupVariable(Symbols.m22944).crossCons(env.lookupVariable(Symbols.z122945).crossCons(((Flowable)(Compound.nil)))), null, globals);
      }
      
      /// <summary>
      /// Checks the length one step at a time, so exactly four elements are needed. Unlike
      /// MatchFourPartForm, the fourth element is not required to be empty; it is passed on to
      /// ExpandSegmentTail.
      /// </summary>
      public virtual Flowable MatchThreeWithTail(Compound exp,  Environment env,  Globals globals)
      {
         Frame cframe = PairFrame.nil;
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.m22680, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.m22944, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.z122945, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         // Both tests together demand exactly one element left: (x) passes, while () and (x y)
         // fail.
         if ((exp != Compound.nil) && ((Compound)(exp.cdr) == Compound.nil))
         {
            return ExpandSegmentTail(exp.car, cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      /// <summary>
      /// Only a SegmentAtom is accepted; its contents are handed on as a plain Compound list along
      /// with the frame built so far.
      /// </summary>
      public virtual Flowable ExpandSegmentTail(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if (exp is SegmentAtom)
         {
            return ExpandSegmentElements(((SegmentAtom)(Sexp)(SegmentAtom)exp).segmentValue(), cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      /// <summary>
      /// Matches the segment's first element through MatchFunctorHead, which can yield several
      /// frames. Continuation 7 then runs on each frame and binds the remaining elements as one
      /// segment; an empty segment fails outright.
      /// </summary>
      public virtual Flowable ExpandSegmentElements(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp != Compound.nil))
         {
            Flowable matchResult = MatchFunctorHead(exp.car, cframe, env, globals);
            
            SyntaxRuleClosure closureObject = this;
            int closureId = 7;
            // The order here must match the casts in case 7 of call: the rest list, the
            // environment and the globals, with the frame arriving as the argument.
            object[] state = new object[]{((Compound)(exp.cdr)), env, globals};
               return matchResult.flatmap(new GenericInternalFunction(closureObject, closureId, state));
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable StartSegmentMatch(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         return BindSegment(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Binds all of exp, from its start to the end of the list, as one segment under
      /// Symbols.m22554; iseg is not read.
      /// </summary>
      public virtual Flowable BindSegment(Compound exp,  Compound iseg,  Frame cframe,  Environment env,  Globals globals)
      {
         return cframe.addBinding(new Binding(Symbols.m22554, ((Flowable)(new SegmentAtom(exp, Compound.nil)))));
      }
      
      /// <summary>
      /// When wfeFunctorCheckExpression accepts exp for Symbols.z122957 and returns a compound, its
      /// elements after the first are passed on; a null return fails the match.
      /// </summary>
      public virtual Flowable MatchFunctorHead(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.z122957)) != null)
         {
            return MatchSingleItemTail(((Compound)(((Compound)(object)exp).cdr)), cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      /// <summary>
      /// Requires exactly two elements after the functor. The first is bound under Symbols.z122955,
      /// and the second goes through BindSingleValue and the guard in ApplyMatchResult. (p q)
      /// passes; (p) and (p q r) fail.
      /// </summary>
      public virtual Flowable MatchSingleItemTail(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.z122955, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         if ((exp != Compound.nil) && ((Compound)(exp.cdr) == Compound.nil))
         {
            return ApplyMatchResult(BindSingleValue(exp.car, cframe, env, globals), env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      /// <summary>
      /// Acts as a guard on a matched frame. BuildMatchResult is evaluated with the frame adjoined,
      /// and the frame is rejected if that yields the empty stream or a singleton FALSE; any other
      /// singleton keeps the frame. A multi-valued result is flatmapped through continuation 6,
      /// which keeps the frame once for each value that is not FALSE. Two such values therefore
      /// yield the same frame twice.
      /// </summary>
      public virtual Flowable ApplyMatchResult(Flowable matchresult,  Environment env,  Globals globals)
      {
         if (matchresult == KStream.theEmptyStream)
         {
            return KStream.theEmptyStream;
         }
         else
         {
            Flowable prove = null;
            
            // The cast holds because every non-empty input here comes from BindSingleValue, which
            // returns a frame.
            prove = BuildMatchResult(env.adjoin(((Frame)(matchresult))), globals);
            
            if ((prove == KStream.theEmptyStream))
            {
               prove = KStream.theEmptyStream;
            }
            else
            {
               if (prove.isSingletonStream())
               {
                  if ((prove == Globals.FALSE))
                  {
                     prove = KStream.theEmptyStream;
                  }
                  else
                  {
                     prove = matchresult;
                  }
               }
               else
               {
                  Flowable leftresult = prove;
                  
                  SyntaxRuleClosure closureObject = this;
                  int closureId = 6;
                  object[] state = new object[]{matchresult};
                     prove = leftresult.flatmap(new GenericInternalFunction(closureObject, closureId, state));
               }
            }
            return prove;
         }
      }
      
      /// <summary>
      /// Applies the function bound to Symbols.z122961 to a three-item list of the values of
      /// m22680, m22962 and m22956. No matcher in this class binds m22962, so it must come from the
      /// environment.
      /// </summary>
      public virtual Flowable BuildMatchResult(Environment env,  Globals globals)
      {
         return env.lookupVariable(Symbols.z122961).apply(env.lookupVariable(Symbols.m22680).crossCons(env.lookupVariable(Symbols.m22962).crossCons(env.lookupVariable(Symbols.m22956).crossCons(((Flowable)(Compound.nil))))), null, globals);
      }
      
      /// <summary>
      /// The value bound here is read later by BuildMatchResult and BuildRewriteTemplate.
      /// </summary>
      public virtual Flowable BindSingleValue(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         cframe = cframe.addBinding(new Binding(Symbols.m22956, ((Flowable)(exp))));
         return cframe;
      }
      
      /// <summary>
      /// Calls the function bound to m22942 with four items. First comes the m22680 value. Second
      /// is m22578 applied to m22944, crossAppended with a one-item list: z122953's result on
      /// m22954 of z122955, followed by m22956. Third is m22578 applied to z122945, crossAppended
      /// with z122957 of z122955. Last is the m22554 segment.
      /// </summary>
      public virtual Flowable BuildRewriteTemplate(Environment env,  Globals globals)
      {
         return env.lookupVariable(Symbols.m22942).apply(env.lookupVariable(Symbols.m22680).crossCons(env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.m22944).crossAppend(env.lookupVariable(Symbols.z122953).apply(env.lookupVariable(Symbols.m22954).apply(env.lookupVariable(Symbols.z122955).crossCons(((Flowable)(Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.m22956).crossCons(((Flowable)(Compound.nil)))), null, globals).crossCons(((Flowable)(Compound.nil)))), null, globals).crossCons(env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.z122945).crossAppend(env.lookupVariable(Symbols.z122957).apply(env.lookupVariable(Symbols.z122955).crossCons(((Flowable)(Compound.nil))), null, globals).crossCons(((Flowable)(Compound.nil)))), null, globals).crossCons(env.lookupVariable(Symbols.m22554).crossCons(((Flowable)(Compound.nil)))))), null, globals);
      }
      
      /// <summary>
      /// Uses the same four-element walk as MatchThreeWithTail, but the fourth element goes to
      /// MatchSegmentTail.
      /// </summary>
      public virtual Flowable MatchThreeItemSegmentForm(Compound exp,  Environment env,  Globals globals)
      {
         Frame cframe = PairFrame.nil;
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.m22680, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.m22944, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.z122945, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         if ((exp != Compound.nil) && ((Compound)(exp.cdr) == Compound.nil))
         {
            return MatchSegmentTail(exp.car, cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchSegmentTail(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if (exp is SegmentAtom)
         {
            return MatchSegmentHead(((SegmentAtom)(Sexp)(SegmentAtom)exp).segmentValue(), cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      /// <summary>
      /// The segment must be non-empty. Example: segment (x y z) binds m22946 to x and m22554 to
      /// the segment (y z).
      /// </summary>
      public virtual Flowable MatchSegmentHead(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp != Compound.nil))
         {
            cframe = cframe.addBinding(new Binding(Symbols.m22946, ((Flowable)(exp.car))));
            exp = (Compound)(exp.cdr);
         }
         else
         {
            return KStream.theEmptyStream;
         }
         return BindTailSegment(exp, exp, cframe, env, globals);
      }
      
      public virtual Flowable BindTailSegment(Compound exp,  Compound iseg,  Frame cframe,  Environment env,  Globals globals)
      {
         return cframe.addBinding(new Binding(Symbols.m22554, ((Flowable)(new SegmentAtom(exp, Compound.nil)))));
      }
      
      /// <summary>
      /// Calls the function bound to m22942 with four items: the m22680 value, the m22944 value,
      /// m22578 applied to z122945 crossAppended with m22946, and the m22554 segment.
      /// </summary>
      public virtual Flowable BuildSegmentTemplate(Environment env,  Globals globals)
      {
         return env.lookupVariable(Symbols.m22942).apply(env.lookupVariable(Symbols.m22680).crossCons(env.lookupVariable(Symbols.m22944).crossCons(env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.z122945).crossAppend(env.lookupVariable(Symbols.m22946).crossAppend(((Flowable)(Compound.nil)))), null, globals).crossCons(env.lookupVariable(Symbols.m22554).crossCons(((Flowable)(Compound.nil)))))), null, globals);
      }
      
      /// <summary>
      /// Requires exactly one argument. It must be a SegmentAtom, whose elements are searched for
      /// two related items.
      /// </summary>
      public virtual Flowable MatchSingleItemForm(Compound exp,  Environment env,  Globals globals)
      {
         Frame cframe = PairFrame.nil;
         if ((exp != Compound.nil) && ((Compound)(exp.cdr) == Compound.nil))
         {
            return MatchSingleItemSegment(exp.car, cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchSingleItemSegment(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if (exp is SegmentAtom)
         {
            return MatchSegmentElements(((SegmentAtom)(Sexp)(SegmentAtom)exp).segmentValue(), cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchSegmentElements(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         return MatchElementsInterleaved(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Searches for the first element that MatchFirstElement accepts, binding the elements before
      /// it under Symbols.m22840. The prefix starts empty, because start and end are both exp. On
      /// the first non-empty result, it returns that stream interleaved with promise 3, which
      /// resumes from the next position with the original frame oframe. Example: for (a b c), if
      /// only b matches, the prefix is (a); the resumed search then starts at c with a new prefix
      /// (a b).
      /// </summary>
      public virtual Flowable MatchElementsInterleaved(Compound exp,  Compound iseg,  Frame cframe,  Environment env,  Globals globals)
      {
         Frame oframe = cframe;
         Flowable result = null;
         SegmentAtom useg = new SegmentAtom(iseg, exp);
         
         cframe = cframe.addBinding(new Binding(Symbols.m22840, ((Flowable)(useg))));
         while ((exp != Compound.nil))
         {
            if ((result = MatchFirstElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
               Flowable newLeftForcable = result;
               
               SyntaxRuleClosure closureObject = this;
               int closureId = 3;
               
               object[] state = new object[]{exp, iseg, oframe, env, globals};
               return newLeftForcable.interleave(new GenericPromise(closureObject, closureId, state));
            }
            // setEnd lengthens the same SegmentAtom that is already bound in cframe. Only failed
            // attempts have seen its shorter end, so no returned frame changes.
            exp = (Compound)(exp.cdr);
            useg.setEnd(exp);
            
         }
         // Here exp is always nil, so exhausting the list yields the empty stream.
         return MatchFirstElement(exp, cframe, env, globals);
         
      }
      
      /// <summary>
      /// Accepts the element if it is an m22534 form, binding its arguments. Continuation 2 then
      /// searches the elements after it for a second matching form.
      /// </summary>
      public virtual Flowable MatchFirstElement(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp != Compound.nil))
         {
            Flowable matchResult = MatchFunctorPattern(exp.car, cframe, env, globals);
            
            SyntaxRuleClosure closureObject = this;
            int closureId = 2;
            object[] state = new object[]{((Compound)(exp.cdr)), env, globals};
               return matchResult.flatmap(new GenericInternalFunction(closureObject, closureId, state));
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchRestElements(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         return MatchRestWithInterleave(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Runs the same split-point search as MatchElementsInterleaved over the remaining list. The
      /// skipped elements are bound under m22842, and the element found must pass MatchPatternHead.
      /// Continuation 0 binds everything after it, and promise 1 tries later positions.
      /// </summary>
      public virtual Flowable MatchRestWithInterleave(Compound exp,  Compound iseg,  Frame cframe,  Environment env,  Globals globals)
      {
         Frame oframe = cframe;
         Flowable result = null;
         SegmentAtom useg = new SegmentAtom(iseg, exp);
         
         cframe = cframe.addBinding(new Binding(Symbols.m22842, ((Flowable)(useg))));
         while ((exp != Compound.nil))
         {
            if ((result = MatchHeadElement(exp, cframe, env, globals)) != KStream.theEmptyStream)
            {
               Flowable newLeftForcable = result;
               
               SyntaxRuleClosure closureObject = this;
               int closureId = 1;
               
               object[] state = new object[]{exp, iseg, oframe, env, globals};
               return newLeftForcable.interleave(new GenericPromise(closureObject, closureId, state));
            }
            exp = (Compound)(exp.cdr);
            useg.setEnd(exp);
            
         }
         return MatchHeadElement(exp, cframe, env, globals);
         
      }
      
      /// <summary>
      /// Continuation 0 receives each frame this match yields, together with the elements after the
      /// matched one.
      /// </summary>
      public virtual Flowable MatchHeadElement(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp != Compound.nil))
         {
            Flowable matchResult = MatchPatternHead(exp.car, cframe, env, globals);
            
            SyntaxRuleClosure closureObject = this;
            int closureId = 0;
            object[] state = new object[]{((Compound)(exp.cdr)), env, globals};
               return matchResult.flatmap(new GenericInternalFunction(closureObject, closureId, state));
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchSegmentRest(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         return BindSegmentRest(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Binds the rest of the list under Symbols.z122843, which BuildSegmentPattern places last in
      /// its output.
      /// </summary>
      public virtual Flowable BindSegmentRest(Compound exp,  Compound iseg,  Frame cframe,  Environment env,  Globals globals)
      {
         return cframe.addBinding(new Binding(Symbols.z122843, ((Flowable)(new SegmentAtom(exp, Compound.nil)))));
      }
      
      /// <summary>
      /// Uses the same functor check as MatchFunctorPattern, but the arguments must equal the ones
      /// already bound from the first match. So two m22534 forms pair up only when their arguments
      /// agree.
      /// </summary>
      public virtual Flowable MatchPatternHead(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m22534)) != null)
         {
            return MatchPatternBody(((Compound)(((Compound)(object)exp).cdr)), cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchPatternBody(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         return MatchSegmentLiterals(exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Compares the arguments with the segment bound under z122841, element by element using
      /// equalp, then requires exp to be used up. Example: bound (1 2) accepts (1 2); (1) fails
      /// inside the loop, and (1 2 3) fails in CheckEmptyRemainder.
      /// </summary>
      public virtual Flowable MatchSegmentLiterals(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         Compound end = null;
         Compound begin = null;
         // This depends on BindFunctorSegment having run earlier on the same frame chain, which
         // the continuation order 2 then 0 guarantees.
         Sexp min = cframe.getBinding(Symbols.z122841).firstValue();
         if ((min is SegmentAtom))
         {
            SegmentAtom varMin = (SegmentAtom)min;
            end = varMin.getEnd();
            begin = varMin.getStart();
         }
         else
         {
            // Any binding under z122841 that is not a segment is treated as an evaluation error
            // rather than as a failed match.
            throw new System.Exception("Matcher evaluation error #3055: Invalid binding of segment");
         }
         while ((begin != end))
         {
            if ((exp != Compound.nil))
            {
               if (!(exp.car.equalp(begin.car)))
               {
                  return KStream.theEmptyStream;
               }
            }
            else
            {
               return KStream.theEmptyStream;
            }
            begin = (Compound)begin.cdr;
            exp = (Compound)exp.cdr;
         }
         return CheckEmptyRemainder(exp, cframe, env, globals);
      }
      
      public virtual Flowable CheckEmptyRemainder(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp == Compound.nil))
         {
            return cframe;
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchFunctorPattern(Sexp exp,  Frame cframe,  Environment env,  Globals globals)
      {
         if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)Symbols.m22534)) != null)
         {
            return MatchFunctorBody(((Compound)(((Compound)(object)exp).cdr)), cframe, env, globals);
         }
         else
         {
            return KStream.theEmptyStream;
         }
      }
      
      public virtual Flowable MatchFunctorBody(Compound exp,  Frame cframe,  Environment env,  Globals globals)
      {
         return BindFunctorSegment(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Binds the first form's arguments as a whole segment, for comparison in
      /// MatchSegmentLiterals and for reuse in BuildSegmentPattern.
      /// </summary>
      public virtual Flowable BindFunctorSegment(Compound exp,  Compound iseg,  Frame cframe,  Environment env,  Globals globals)
      {
         return cframe.addBinding(new Binding(Symbols.z122841, ((Flowable)(new SegmentAtom(exp, Compound.nil)))));
      }
      
      /// <summary>
      /// Applies m22834 to a one-item list: m22578 over the prefix m22840 crossAppended with one
      /// m22534 form of z122841, then the middle m22842 and the rest z122843. The second matched
      /// form has no binding of its own, so only one m22534 call sits between the middle and the
      /// rest.
      /// </summary>
      public virtual Flowable BuildSegmentPattern(Environment env,  Globals globals)
      {
         return env.lookupVariable(Symbols.m22834).apply(env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.m22840).crossAppend(env.lookupVariable(Symbols.m22534).apply(env.lookupVariable(Symbols.z122841).crossAppend(((Flowable)(Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.m22842).crossAppend(env.lookupVariable(Symbols.z122843).crossAppend(((Flowable)(Compound.nil)))))), null, globals).crossCons(((Flowable)(Compound.nil))), null, globals);
      }
      
      /// <summary>
      /// Resumes deferred work by label. Labels 0, 2 and 7 take the matched frame as arg, and
      /// labels 1 and 3 restart a search from the saved position. Labels 4, 5 and 8 adjoin the head
      /// of arg to this closure's own env field and run a builder. Label 6 keeps the saved frame
      /// unless arg is FALSE.
      /// </summary>
      public override Flowable call(int label, object[] state, Sexp arg)
      {
         Flowable result = null;
         switch (label)
         {
         
            case 0: result = MatchSegmentRest((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            
            case 1: result = MatchRestWithInterleave((Compound)(((Compound)state[0]).cdr), (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
            
            case 2: result = MatchRestElements((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            
            case 3: result = MatchElementsInterleaved((Compound)(((Compound)state[0]).cdr), (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
            
            case 4: InternalFunction.addjoinresult = env.adjoin(((Frame)(arg).getHead())); result = BuildSegmentPattern(InternalFunction.addjoinresult, (Globals)state[0]); break;
            
            case 5: InternalFunction.addjoinresult = env.adjoin(((Frame)(arg).getHead())); result = BuildSegmentTemplate(InternalFunction.addjoinresult, (Globals)state[0]); break;
            
            case 6: if ((arg != Globals.FALSE)) result = (Flowable)state[0]; else {
            
            return KStream.theEmptyStream; } break;
            
            case 7: result = StartSegmentMatch((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
            
            case 8: InternalFunction.addjoinresult = env.adjoin(((Frame)(arg).getHead())); result = BuildRewriteTemplate(InternalFunction.addjoinresult, (Globals)state[0]); break;
            
         }
         return result;
      }
      
      /// <summary>
      /// Chooses which rule apply runs; it is set only in the constructor.
      /// </summary>
      int closureid = 0;
      
      public SyntaxRuleClosure(int cid,  Environment env, Globals globals) :
      base(env)
      {
         closureid = cid;
      }
      
      /// <summary>
      /// Each id runs its own matcher and builder. For ids 0 to 2, when exp is Symbols.z122599
      /// every frame in the match stream is mapped through a builder via continuations 4, 5 and 8;
      /// otherwise only the head frame is used. Id 3 always uses the head frame.
      /// </summary>
      public override Flowable apply(Compound args,  Flowable exp,  Globals globals)
      {
         Flowable result = null;
         Flowable bindings = null;
         switch (closureid)
         {
         
            case 3: bindings = MatchFourPartForm(args, env, globals);
               if ((bindings != KStream.theEmptyStream))
                  result = RewriteFourPartForm(env.adjoin(((Frame)(bindings).getHead())), globals); break;
            case 2: bindings = MatchThreeWithTail(args, env, globals);
               // By C# rules the else below belongs to the inner test on exp, so it runs only when
               // the match succeeded.
               if ((bindings != KStream.theEmptyStream)) if ((exp != Symbols.z122599))
                  result = BuildRewriteTemplate(env.adjoin(((Frame)(bindings).getHead())), globals);
               else result = bindings.flatmap(new GenericInternalFunction(this, 8, new object[]{globals})); break;
            case 1: bindings = MatchThreeItemSegmentForm(args, env, globals);
               if ((bindings != KStream.theEmptyStream)) if ((exp != Symbols.z122599))
                  result = BuildSegmentTemplate(env.adjoin(((Frame)(bindings).getHead())), globals);
               else result = bindings.flatmap(new GenericInternalFunction(this, 5, new object[]{globals})); break;
            case 0: bindings = MatchSingleItemForm(args, env, globals);
               if ((bindings != KStream.theEmptyStream)) if ((exp != Symbols.z122599))
                  result = BuildSegmentPattern(env.adjoin(((Frame)(bindings).getHead())), globals);
               else result = bindings.flatmap(new GenericInternalFunction(this, 4, new object[]{globals})); break;
            
         }
         // On a failed match the result depends on exp: Symbols.z122599 gives the empty stream,
         // any other symbol is returned as it is, and anything else raises
         // OutOfTheLanguageException.
         if ((bindings == KStream.theEmptyStream))
         {
            if ((exp == Symbols.z122599))
            {
               result = KStream.theEmptyStream;
            }
            else if(exp is SymbolAtom)
            {
               result = exp;
            }
            else
            {
               throw new OutOfTheLanguageException(exp);
            }
         }
         return result;
      }
      
   }//class
}//package
