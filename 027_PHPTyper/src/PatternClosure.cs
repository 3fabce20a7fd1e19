/*
 * Sorts type-keyword forms into category symbols and maps category symbols back to lists of
 * keywords, through a closure object whose apply picks its behaviour from the closure id given to
 * the constructor. Id 0 takes one form and returns TcatScalar, TcatObject, TcatGeneric, TcatNil or
 * TcatOther, trying keyword matchers in that order. Id 1 takes one value, defines TypeCat from
 * GetTypeCategory and answers with the Segment of keywords for that category. Id 3 takes a segment
 * and a category, defines TypeCategory from the segment's head and compares it with the category
 * given; id 2 answers FALSE for an empty segment paired with one value. Each matcher returns a
 * Frame on success or the shared empty stream, and alternatives are chained lazily through
 * numbered promises handled by call. The if-branches of the bodies run through numbered labels in
 * ifmethod, and bodies read bindings such as TAtom, RAtom, Cat and AAtom from the environment that
 * the match frame was adjoined to.
 */
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

using Zenletia.Kablok.Runtime.evaluator; using Zenletia.Kablok.Runtime.evaluator.environments; using Zenletia.Kablok.Runtime.evaluator.streams; using Zenletia.Kablok.Runtime.exceptions; using Zenletia.Kablok.Runtime.matcher; using Zenletia.Kablok.Runtime.parser; using Zenletia.Kablok.Runtime.parser.sexpressions; using Zenletia.Kablok.Runtime.parser.sexpressions.atoms; using Zenletia.Kablok.Runtime.parser.sexpressions.compounds; using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper {
  [Serializable()]
  public class PatternClosure : ClosureAtom {
    /// <summary>
    /// Runs the branch body for a numbered label and returns null for a label not listed. Labels
    /// come in pairs handed to ifinternalfunction, and the pairing shows that the first runs when
    /// the preceding test holds and the second otherwise: 768, the first label after the TcatScalar
    /// test, lists the scalar keywords, while 767 moves on to the next category test.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals) {
      Flowable retval = null;
      switch (label) {
        // Reached when Cat is not null. IsEqual(Cat, TypeCategory) feeds the pair 770/769, which
        // turns "equal" into FALSE and "unequal" into TRUE, and that result feeds the pair
        // 772/771. An unequal category therefore ends in TRUE at 772, and an equal one reaches
        // CategoryConflict at 771. Example: Cat = TcatScalar and TypeCategory = TcatScalar gives
        // FALSE from 770, so 771 runs.
        case 773:
          retval = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.Cat).crossCons(env.lookupVariable(TyperSymbols.TypeCategory).crossCons(Compound.nil)), 
            null, 
            globals).flatmap(new ifinternalfunction(770, 
            769, 
            this, 
            env, 
            globals)).flatmap(new ifinternalfunction(772, 
            771, 
            this, 
            env, 
            globals));
          break;
        // Null-Cat branch. With no category to compare, CategoryConflict is applied directly to
        // the rest segment RAtom and the computed TypeCategory.
        case 774:
          retval = env.lookupVariable(TyperSymbols.CategoryConflict).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(env.lookupVariable(TyperSymbols.TypeCategory).crossCons(Compound.nil)), 
            null, 
            globals);
          break;
        // Same call as 774, reached when Cat equals TypeCategory, that is, when the inner test
        // returned FALSE.
        case 771:
          retval = env.lookupVariable(TyperSymbols.CategoryConflict).apply(env.lookupVariable(TyperSymbols.RAtom).crossCons(env.lookupVariable(TyperSymbols.TypeCategory).crossCons(Compound.nil)), 
            null, 
            globals);
          break;
        // Cat differs from TypeCategory, so the check ends with TRUE.
        case 772:
          retval = Globals.TRUE;
          break;
        // Inner branch for unequal categories; its TRUE selects 772 in the outer test.
        case 769:
          retval = Globals.TRUE;
          break;
        // Inner branch for equal categories; its FALSE selects 771 in the outer test.
        case 770:
          retval = Globals.FALSE;
          break;
        // TypeCat is not TcatScalar, so TcatObject is tested next, with 766 on a match and 765 to
        // continue down the chain.
        case 767:
          retval = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TypeCat).crossCons(TyperSymbols.TcatObject.crossCons(Compound.nil)), 
            null, 
            globals).flatmap(new ifinternalfunction(766, 
            765, 
            this, 
            env, 
            globals));
          break;
        // TcatScalar answer: a Segment of 14 keywords, each applied to an empty argument list.
        // They are the same 14 keywords that TryCompoundRuleInterleaved accepts as zero-argument
        // forms.
        case 768:
          retval = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.DoubleKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.DecimalKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.UlongKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.Uint32Keyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.UintegerKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.IntegerKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.SingleKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.ByteKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.NumberKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.StringKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.BooleanKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.DateKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.CurrencyKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(Compound.nil)))))))))))))), 
            null, 
            globals);
          break;
        // Neither scalar nor object, so TcatGeneric is tested, with 764 on a match and 763 to
        // continue.
        case 765:
          retval = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TypeCat).crossCons(TyperSymbols.TcatGeneric.crossCons(Compound.nil)), 
            null, 
            globals).flatmap(new ifinternalfunction(764, 
            763, 
            this, 
            env, 
            globals));
          break;
        // TcatObject answer: three forms built from the class, type and instance keywords. The
        // class form carries an IdMarker form and an ArrowStar form, the type form carries an
        // IdMarker form, and the instance form wraps a class form plus one more ArrowStar form.
        case 766:
          Flowable segmentFn = env.lookupVariable(TyperSymbols.Segment);
Flowable classFn = env.lookupVariable(TyperSymbols.ClassKeyword);
Flowable classIdFn = env.lookupVariable(TyperSymbols.IdMarker);
Compound classIdArgs;
// Builds the one-element argument list for the class IdMarker on first use and keeps it in
// CachedConstants.m12256, so later runs reuse that same Compound instead of allocating a new one.
if (x1x_CachedCheck(CachedConstants.m12256)) classIdArgs = CachedConstants.m12256; else {classIdArgs = new Compound(CachedConstants.z112255, Compound.nil);
CachedConstants.m12256 = classIdArgs;}
Flowable classExpr = classFn.apply(classIdFn.apply(classIdArgs, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.ArrowStar).apply(Compound.nil, 
            null, 
            globals).crossCons(Compound.nil)), 
            null, 
            globals);
Flowable typeFn = env.lookupVariable(TyperSymbols.TypeKeyword);
Flowable typeIdFn = env.lookupVariable(TyperSymbols.IdMarker);
Compound typeIdArgs;
// Same lazy caching for the type IdMarker argument, kept in CachedConstants.z112259 and built from
// CachedConstants.m12258.
if (x1x_CachedCheck(CachedConstants.z112259)) typeIdArgs = CachedConstants.z112259; else {typeIdArgs = new Compound(CachedConstants.m12258, Compound.nil);
CachedConstants.z112259 = typeIdArgs;}
Flowable typeExpr = typeFn.apply(typeIdFn.apply(typeIdArgs, 
            null, 
            globals).crossCons(Compound.nil), 
            null, 
            globals);
Flowable instanceFn = env.lookupVariable(TyperSymbols.InstanceKeyword);
Flowable instanceClassFn = env.lookupVariable(TyperSymbols.ClassKeyword);
Flowable instanceIdFn = env.lookupVariable(TyperSymbols.IdMarker);
Compound instanceIdArgs;
// Uses the same cache slot as the class form above, so both class IdMarker calls receive one
// shared Compound.
if (x1x_CachedCheck(CachedConstants.m12256)) instanceIdArgs = CachedConstants.m12256; else {instanceIdArgs = new Compound(CachedConstants.z112255, Compound.nil);
CachedConstants.m12256 = instanceIdArgs;}
// Result shape: Segment(class(Id, ArrowStar), type(Id), instance(class(Id, ArrowStar),
// ArrowStar)), with three elements in that order.
retval = segmentFn.apply(classExpr.crossCons(typeExpr.crossCons(instanceFn.apply(instanceClassFn.apply(instanceIdFn.apply(instanceIdArgs, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.ArrowStar).apply(Compound.nil, 
            null, 
            globals).crossCons(Compound.nil)), 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.ArrowStar).apply(Compound.nil, 
            null, 
            globals).crossCons(Compound.nil)), 
            null, 
            globals).crossCons(Compound.nil))), 
            null, 
            globals);
          break;
        // Last category test, for TcatNil, with 762 on a match and 761 for any other value.
        case 763:
          retval = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TypeCat).crossCons(TyperSymbols.TcatNil.crossCons(Compound.nil)), 
            null, 
            globals).flatmap(new ifinternalfunction(762, 
            761, 
            this, 
            env, 
            globals));
          break;
        // TcatGeneric answer: Variant, Object, Empty and Nothing, the four keywords that
        // TryRuleInterleaved matches.
        case 764:
          retval = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.ObjectKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.EmptyKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.NothingKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(Compound.nil)))), 
            null, 
            globals);
          break;
        // Fallback for any other category. TRUE is used as the test, so the first label of the
        // pair, 760, is the branch taken.
        case 761:
          retval = Globals.TRUE.flatmap(new ifinternalfunction(760, 
            759, 
            this, 
            env, 
            globals));
          break;
        // TcatNil answer: Null and Void, the two keywords that TryRuleWithPromise matches.
        case 762:
          retval = env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.NullKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(env.lookupVariable(TyperSymbols.VoidKeyword).apply(Compound.nil, 
            null, 
            globals).crossCons(Compound.nil)), 
            null, 
            globals);
          break;
        case 759:
          retval = Globals.FALSE;
          break;
        // A TypeCat that is none of the four tested categories gets an empty Segment.
        case 760:
          retval = env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, 
            null, 
            globals);
          break;
      }
      return retval;
    }

    /// <summary>
    /// Null test used by the lazy caches in ifmethod; a null slot means the Compound has not been
    /// built yet.
    /// </summary>
    private static bool x1x_CachedCheck(Compound cached) {
      return ((object)cached != null);
    }

    /// <summary>
    /// Matches the argument list of closure 3. The first argument must be a SegmentAtom with at
    /// least one element; its head and rest are bound into a fresh frame. Step 19 in call then
    /// requires exactly one more argument, which is bound to Cat in that same frame. Example: args
    /// (segment(a b), c) gives TAtom=a, RAtom=segment(b) and Cat=c. An empty args list, or any
    /// failed step, gives the empty stream.
    /// </summary>
    public Flowable EvaluateBody(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if ((exp != Compound.nil)) {
        // exp.cdr, env and globals are saved as the state array, and call(19) receives each frame
        // from this match as its arg.
        return EvaluateSegmentAtom(exp.car, cframe, env, globals).flatmap(new GenericInternalFunction(this, 19, new object[]{exp.cdr, env, globals}));
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Second half of closure 3's match. It accepts only a one-element list and extends the
    /// incoming frame rather than a new one, so TAtom and RAtom stay bound alongside Cat.
    /// </summary>
    public Flowable BindSingleArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
      if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
        cframe = cframe.addBinding(new Binding(TyperSymbols.Cat, (Flowable)exp.car));
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// A first argument that is not a SegmentAtom fails the match here.
    /// </summary>
    public Flowable EvaluateSegmentAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp is SegmentAtom)) {
        return BindSegmentHead(((SegmentAtom)exp).segmentValue(), cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Binds TAtom to the first element of the segment and passes the remainder to BindRestSegment;
    /// an empty segment fails. For segment(a b c), this gives TAtom=a and passes (b c) on.
    /// </summary>
    public Flowable BindSegmentHead(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp != Compound.nil)) {
        cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, (Flowable)exp.car));
        exp = exp.cdr;
      }
      else {
        return KStream.theEmptyStream;
      }
      return BindRestSegment(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Wraps the remaining list, possibly nil, in a new SegmentAtom bound to RAtom, so RAtom is
    /// bound even when the segment had only one element.
    /// </summary>
    public Flowable BindRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.RAtom, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }

    /// <summary>
    /// Body of closure 3. TypeCategory is defined in the environment from GetTypeCategory applied
    /// to TAtom, and then Cat is tested: a null Cat goes to 774, and anything else goes to the
    /// comparison chain at 773. The definition comes first because both of those branches look up
    /// TypeCategory.
    /// </summary>
    public Flowable DefineFunctorVariable(Environment env, Globals globals) {
      env.defineVariable(TyperSymbols.TypeCategory, env.lookupVariable(TyperSymbols.GetTypeCategory).apply(env.lookupVariable(TyperSymbols.TAtom).crossCons(Compound.nil), 
        null, 
        globals)).forceAllSolutions();
      return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.Cat).crossCons(Compound.nil), 
        null, 
        globals).flatmap(new ifinternalfunction(774, 
        773, 
        this, 
        env, 
        globals));
    }

    /// <summary>
    /// Matches closure 2: exactly two arguments, the first an empty SegmentAtom, with Cat bound to
    /// the second. Example: (segment(), x) binds Cat=x, while (segment(a), x) or a one-argument
    /// list gives the empty stream.
    /// </summary>
    public Flowable BindPairArguments(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if ((exp.Length() == 2)) {
        // Fails unless the first argument is a SegmentAtom and that segment is empty. Because of
        // short-circuiting, the cast is reached only after the type check has passed.
        if ((!(exp.car is SegmentAtom) || !((SegmentAtom)exp.car).isEmpty())) {
          return KStream.theEmptyStream;
        }
        else {
          exp = exp.cdr;
          cframe = cframe.addBinding(new Binding(TyperSymbols.Cat, (Flowable)exp.car));
          exp = exp.cdr;
          return cframe;
        }
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Body of closure 2: any successful match answers FALSE, whatever Cat holds.
    /// </summary>
    public Flowable ReturnFalse(Environment env, Globals globals) {
      return Globals.FALSE;
    }

    /// <summary>
    /// Matches closure 1: exactly one argument, bound to AAtom; an empty or longer list fails.
    /// </summary>
    public Flowable BindSingleElement(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
        cframe = cframe.addBinding(new Binding(TyperSymbols.AAtom, (Flowable)exp.car));
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Body of closure 1. TypeCat is defined from GetTypeCategory applied to AAtom and then
    /// compared with TcatScalar, TcatObject, TcatGeneric and TcatNil in that order; any other value
    /// falls through to an empty Segment. Example: if TypeCat comes out as TcatGeneric, the scalar
    /// and object tests fail and 764 returns the Variant/Object/Empty/Nothing segment.
    /// </summary>
    public Flowable DefineBooleanVariable(Environment env, Globals globals) {
      env.defineVariable(TyperSymbols.TypeCat, env.lookupVariable(TyperSymbols.GetTypeCategory).apply(env.lookupVariable(TyperSymbols.AAtom).crossCons(Compound.nil), 
        null, 
        globals)).forceAllSolutions();
      return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.TypeCat).crossCons(TyperSymbols.TcatScalar.crossCons(Compound.nil)), 
        null, 
        globals).flatmap(new ifinternalfunction(768, 
        767, 
        this, 
        env, 
        globals));
    }

    /// <summary>
    /// Matches closure 0: exactly one argument, bound to TAtom.
    /// </summary>
    public Flowable BindSymbolHead(Compound exp, Environment env, Globals globals) {
      Frame cframe = PairFrame.nil;
      if (((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
        cframe = cframe.addBinding(new Binding(TyperSymbols.TAtom, (Flowable)exp.car));
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Body of closure 0; here the category is chosen by direct matching rather than through
    /// ifmethod labels.
    /// </summary>
    public Flowable EvaluateRule(Environment env, Globals globals) {
      return SelectRuleBranch(env, globals);
    }

    /// <summary>
    /// Takes the head of TAtom's value and tries four matcher chains in a fixed order: the scalar
    /// keywords, then class/type/instance forms, then Variant/Object/Empty/Nothing, then Null/Void.
    /// It returns the category of the first chain whose result is not the shared empty stream.
    /// </summary>
    public Flowable SelectRuleBranch(Environment env, Globals globals) {
      Sexp exp_1 = env.lookupVariable(TyperSymbols.TAtom).getHead();
Flowable result_1 = null;
Frame frame0_1 = PairFrame.nil;
if ((result_1 = TryCompoundRuleInterleaved(exp_1, 
              frame0_1, 
              env, 
              globals)) != KStream.theEmptyStream) {
      env = env.adjoin(((Frame)result_1.getHead()));
      // Matched one of the 14 scalar keywords with no arguments.
      return TyperSymbols.TcatScalar;
    }
    else if ((result_1 = TryBindingRuleInterleaved(exp_1, 
              frame0_1, 
              env, 
              globals)) != KStream.theEmptyStream) {
      env = env.adjoin(((Frame)result_1.getHead()));
      // Matched a class, type or instance form; its arguments, however many, were bound to SAtom.
      return TyperSymbols.TcatObject;
    }
    else if ((result_1 = TryRuleInterleaved(exp_1, 
              frame0_1, 
              env, 
              globals)) != KStream.theEmptyStream) {
      env = env.adjoin(((Frame)result_1.getHead()));
      // Matched Variant, Object, Empty or Nothing with no arguments.
      return TyperSymbols.TcatGeneric;
    }
    else if ((result_1 = TryRuleWithPromise(exp_1, 
              frame0_1, 
              env, 
              globals)) != KStream.theEmptyStream) {
      env = env.adjoin(((Frame)result_1.getHead()));
      // Matched Null or Void with no arguments.
      return TyperSymbols.TcatNil;
    }
    else {
      // None of the four chains accepted the head, so the result is TcatOther.
      result_1 = PairFrame.nil;
      env = env.adjoin(((Frame)result_1.getHead()));
      return TyperSymbols.TcatOther;
    }
    }

    /// <summary>
    /// Null/Void chain. The Void check runs now, and the Null check (promise 18) is interleaved
    /// behind it; both start from the original frame, ocframe.
    /// </summary>
    public Flowable TryRuleWithPromise(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Frame ocframe = cframe;
Flowable retval = null;
retval = TryFunctorRule(exp, 
            cframe, 
            env, 
            globals);
;
return retval.interleave(new GenericPromise(this, 18, new object[]{exp, ocframe, env, globals}));
    }

    /// <summary>
    /// Promise 18 arrives here; it is the last link of this chain, so no further promise follows.
    /// </summary>
    public Flowable TryRuleFrame(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckRuleFunctor(exp, cframe, env, globals);
    }

    /// <summary>
    /// A non-null result from wfeFunctorCheckExpression means the head is the Null keyword. The
    /// result is then used as a Compound whose cdr holds the arguments.
    /// </summary>
    public Flowable CheckRuleFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NullKeyword)) != null) {
        return CheckRuleEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Accepts only an empty argument list and returns the frame unchanged. Every Check...End
    /// method in this class follows the same rule, so a keyword form given any argument fails its
    /// check.
    /// </summary>
    public Flowable CheckRuleEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Void check, the first link of the Null/Void chain.
    /// </summary>
    public Flowable TryFunctorRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VoidKeyword)) != null) {
        return CheckFunctorEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckFunctorEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Variant/Object/Empty/Nothing chain. Variant is checked now, and promise 17 interleaves
    /// Empty, then Nothing (16), then Object (15).
    /// </summary>
    public Flowable TryRuleInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Frame ocframe = cframe;
Flowable retval = null;
retval = CheckGuardRule(exp, 
            cframe, 
            env, 
            globals);
;
return retval.interleave(new GenericPromise(this, 17, new object[]{exp, ocframe, env, globals}));
    }

    /// <summary>
    /// Promise 15, the last link of this chain; it adds no further promise.
    /// </summary>
    public Flowable ForwardRuleMatch(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckLabelRule(exp, cframe, env, globals);
    }

    public Flowable ForwardRuleAlternate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckOperatorRule(exp, cframe, env, globals);
    }

    public Flowable ForwardRuleCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckPatternRule(exp, cframe, env, globals);
    }

    public Flowable CheckLabelRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ObjectKeyword)) != null) {
        return CheckLabelEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckLabelEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckOperatorRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NothingKeyword)) != null) {
        return CheckOperatorEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckOperatorEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckPatternRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.EmptyKeyword)) != null) {
        return CheckPatternEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckPatternEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckGuardRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.VariantKeyword)) != null) {
        return CheckGuardEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckGuardEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Class/type/instance chain. Class is checked now, promise 14 interleaves Type, and promise 13
    /// adds Instance as the last link.
    /// </summary>
    public Flowable TryBindingRuleInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Frame ocframe = cframe;
Flowable retval = null;
retval = CheckExtractRule(exp, 
            cframe, 
            env, 
            globals);
;
return retval.interleave(new GenericPromise(this, 14, new object[]{exp, ocframe, env, globals}));
    }

    public Flowable ForwardBindingRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckBindingRule(exp, cframe, env, globals);
    }

    public Flowable ForwardBindingAlternate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckAssertRule(exp, cframe, env, globals);
    }

    /// <summary>
    /// Instance forms take any arguments; the whole argument list goes to SAtom.
    /// </summary>
    public Flowable CheckBindingRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null) {
        return BindingRuleTail(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable BindingRuleTail(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindSegmentBinding(exp, exp, cframe, env, globals);
    }

    /// <summary>
    /// Wraps the argument list, possibly nil, as a SegmentAtom in SAtom, so an instance form with
    /// no arguments still matches.
    /// </summary>
    public Flowable BindSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }

    /// <summary>
    /// Type check, reached through promise 14; like the class and instance checks, it binds all of
    /// its arguments to SAtom.
    /// </summary>
    public Flowable CheckAssertRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.TypeKeyword)) != null) {
        return AssertRuleTail(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable AssertRuleTail(Compound exp, Frame cframe, Environment env, Globals globals) {
      return BindAssertSegment(exp, exp, cframe, env, globals);
    }

    public Flowable BindAssertSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }

    /// <summary>
    /// Class check, the first link of the object chain.
    /// </summary>
    public Flowable CheckExtractRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ClassKeyword)) != null) {
        return ExtractRuleTail(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable ExtractRuleTail(Compound exp, Frame cframe, Environment env, Globals globals) {
      return ExtractSegmentBinding(exp, exp, cframe, env, globals);
    }

    public Flowable ExtractSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
      cframe = cframe.addBinding(new Binding(TyperSymbols.SAtom, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }

    /// <summary>
    /// Scalar chain of 14 zero-argument keyword checks. String is checked now; then promises 12
    /// down to 0 check Number, Boolean, Long, Double, Date, Currency, Integer, Uint32, Uinteger,
    /// Decimal, Single, Byte and Ulong.
    /// </summary>
    public Flowable TryCompoundRuleInterleaved(Sexp exp, Frame cframe, Environment env, Globals globals) {
      Frame ocframe = cframe;
Flowable retval = null;
retval = CheckTermRule(exp, 
            cframe, 
            env, 
            globals);
;
return retval.interleave(new GenericPromise(this, 12, new object[]{exp, ocframe, env, globals}));
    }

    /// <summary>
    /// The forwarders below are reached from call, one per promise label; each only names the
    /// keyword check for its link in the scalar chain.
    /// </summary>
    public Flowable ForwardCompoundRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckDefaultRule(exp, cframe, env, globals);
    }

    public Flowable ForwardCompoundAlternate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckNilRule(exp, cframe, env, globals);
    }

    public Flowable ForwardCompoundCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckTailRule(exp, cframe, env, globals);
    }

    public Flowable ForwardPredicateRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckHeadRule(exp, cframe, env, globals);
    }

    public Flowable ForwardPredicateCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckSegmentRule(exp, cframe, env, globals);
    }

    public Flowable ForwardSeparatorRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckVectorRule(exp, cframe, env, globals);
    }

    public Flowable ForwardSeparatorCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckSequenceRule(exp, cframe, env, globals);
    }

    public Flowable ForwardCountRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckSetRule(exp, cframe, env, globals);
    }

    public Flowable ForwardCountCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckListRule(exp, cframe, env, globals);
    }

    public Flowable ForwardSpanRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckTupleRule(exp, cframe, env, globals);
    }

    public Flowable ForwardSpanCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckMapRule(exp, cframe, env, globals);
    }

    public Flowable ForwardTailRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckRecordRule(exp, cframe, env, globals);
    }

    public Flowable ForwardTailCandidate(Sexp exp, Frame cframe, Environment env, Globals globals) {
      return CheckPairRule(exp, cframe, env, globals);
    }

    /// <summary>
    /// Ulong check, reached last through promise 0.
    /// </summary>
    public Flowable CheckDefaultRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.UlongKeyword)) != null) {
        return CheckDefaultEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckDefaultEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckNilRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.ByteKeyword)) != null) {
        return CheckNilEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckNilEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckTailRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.SingleKeyword)) != null) {
        return CheckTailEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckTailEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckHeadRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DecimalKeyword)) != null) {
        return CheckHeadEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckHeadEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckSegmentRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.UintegerKeyword)) != null) {
        return CheckSegmentEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckSegmentEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckVectorRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.Uint32Keyword)) != null) {
        return CheckVectorEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckVectorEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckSequenceRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.IntegerKeyword)) != null) {
        return CheckSequenceEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckSequenceEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckSetRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.CurrencyKeyword)) != null) {
        return CheckSetEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckSetEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckListRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DateKeyword)) != null) {
        return CheckListEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckListEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckTupleRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.DoubleKeyword)) != null) {
        return CheckTupleEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckTupleEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckMapRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.LongKeyword)) != null) {
        return CheckMapEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckMapEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckRecordRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.BooleanKeyword)) != null) {
        return CheckRecordEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckRecordEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckPairRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.NumberKeyword)) != null) {
        return CheckPairEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckPairEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// String check, the first link of the scalar chain.
    /// </summary>
    public Flowable CheckTermRule(Sexp exp, Frame cframe, Environment env, Globals globals) {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.StringKeyword)) != null) {
        return CheckTermEnd(((Compound)exp).cdr, cframe, env, globals);
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    public Flowable CheckTermEnd(Compound exp, Frame cframe, Environment env, Globals globals) {
      if ((exp == Compound.nil)) {
        return cframe;
      }
      else {
        return KStream.theEmptyStream;
      }
    }

    /// <summary>
    /// Resumes deferred work by label. Labels 0 to 18 each run one keyword check on state {exp,
    /// frame, env, globals}. Except for the last link of each chain (0, 13, 15 and 18), each also
    /// interleaves the next lower label as a promise with the same state, which is how each matcher
    /// chain walks its alternatives lazily. Label 19 continues EvaluateBody with the matched frame
    /// as arg, and label 20 runs closure 3's body for each frame.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg) {
      Flowable retval = null;
      switch (label) {
        case 0:
          retval = ForwardCompoundRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3]));
          break;
        case 1:
          retval = ForwardCompoundAlternate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 0, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 2:
          retval = ForwardCompoundCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 1, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 3:
          retval = ForwardPredicateRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 2, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 4:
          retval = ForwardPredicateCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 3, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 5:
          retval = ForwardSeparatorRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 4, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 6:
          retval = ForwardSeparatorCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 5, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 7:
          retval = ForwardCountRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 6, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 8:
          retval = ForwardCountCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 7, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 9:
          retval = ForwardSpanRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 8, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 10:
          retval = ForwardSpanCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 9, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 11:
          retval = ForwardTailRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 10, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 12:
          retval = ForwardTailCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 11, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 13:
          retval = ForwardBindingRule(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3]));
          break;
        case 14:
          retval = ForwardBindingAlternate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 13, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 15:
          retval = ForwardRuleMatch(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3]));
          break;
        case 16:
          retval = ForwardRuleAlternate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 15, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 17:
          retval = ForwardRuleCandidate(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])).interleave(new GenericPromise(this, 16, new object[]{((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3])}));
          break;
        case 18:
          retval = TryRuleFrame(((Sexp)state[0]), ((Frame)state[1]), ((Environment)state[2]), ((Globals)state[3]));
          break;
        // Here state holds only three items, the remaining argument list, env and globals; the
        // frame comes in as arg.
        case 19:
          retval = BindSingleArgument(((Compound)state[0]), ((Frame)arg), ((Environment)state[1]), ((Globals)state[2]));
          break;
        // Adjoins the frame to this closure's env field and stores the result in the static
        // InternalFunction.addjoinresult, whose value is replaced on every pass through this step.
        // DefineFunctorVariable then runs on that environment; state holds only globals.
        case 20:
          InternalFunction.addjoinresult = env.adjoin(((Frame)arg.getHead()));
          retval = DefineFunctorVariable(InternalFunction.addjoinresult, ((Globals)state[0]));
          break;
      }
      return retval;
    }

      /// <summary>
      /// Selects which of the four argument patterns and bodies apply uses; it is set once, by the
      /// constructor.
      /// </summary>
      private int closureid = 0;
      /// <summary>
      /// env goes to the ClosureAtom base, where apply reads it as env.
      /// </summary>
      public PatternClosure(int cid, Environment env, Globals globals):base(env){
        closureid = cid;
      }

      /// <summary>
      /// Matches args against the pattern for closureid, adjoins the first matching frame to env
      /// and runs the body. exp steers the outcome when nothing matches: with CallXOperator the
      /// result is the empty stream, a SymbolAtom is returned as it is, and anything else throws
      /// OutOfTheLanguageException. Example: closure 1 called with two arguments and a SymbolAtom
      /// exp returns that symbol.
      /// </summary>
      public override Flowable apply(Compound args, Flowable exp, Globals globals) {
        Flowable retval = null;
        Flowable res = null;
        switch ( closureid ) {
          // Only closure 3 lets exp change a successful call: with CallXOperator, its body is
          // mapped over every frame of the match through label 20, rather than run on the first
          // frame alone.
          case 3:
            res = EvaluateBody(args,env,globals);
            if (res != KStream.theEmptyStream) {
              if ( exp != TyperSymbols.CallXOperator )
                retval = DefineFunctorVariable(env.adjoin((Frame) res.getHead()),globals);
              else
                retval = res.flatmap(
                           new GenericInternalFunction(
                                 this,20, new object[]{globals}));
            }
            break;
          // Closure 2 has no CallXOperator variant and always runs its body on the first frame.
          case 2:
            res = BindPairArguments(args,env,globals);
            if (res != KStream.theEmptyStream) {
              retval = ReturnFalse(env.adjoin((Frame) res.getHead()),globals);
            }
            break;
          // Closure 1 runs its body on the first frame of a one-argument match.
          case 1:
            res = BindSingleElement(args,env,globals);
            if (res != KStream.theEmptyStream) {
              retval = DefineBooleanVariable(env.adjoin((Frame) res.getHead()),globals);
            }
            break;
          // Closure 0 runs its body on the first frame of a one-argument match.
          case 0:
            res = BindSymbolHead(args,env,globals);
            if (res != KStream.theEmptyStream) {
              retval = EvaluateRule(env.adjoin((Frame) res.getHead()),globals);
            }
            break;
        }
        // A failed match is recognised by identity with the shared empty stream. An id outside 0
        // to 3 leaves res null, so this block is skipped and null is returned.
        if (res == KStream.theEmptyStream)
          if (exp == TyperSymbols.CallXOperator) retval = KStream.theEmptyStream;
          else if ( exp is SymbolAtom ) retval = exp;
          else throw new OutOfTheLanguageException(exp);
        return retval;
      }
  }
}
