/*
 * Provides two pattern-matching type constructors for the Kablok runtime. TypeDeclaration accepts
 * a list only when every element passes an isType check against VbType; the result is a frame that
 * binds GivenArgs to a segment covering the matched list. Its execbody fills an environment with
 * numbered closures and primitives plus initial state values, then runs several of them at once.
 * PropertyPattern accepts an expression whose head is one of three keyword functors and binds S to
 * that expression's argument list. Branch matches are split into numbered steps that resume
 * through the class's call(label, state, arg) dispatcher. Each constructor also registers its
 * instance under its own type symbol.
 */
using System;
using evaluator = Zenletia.Kablok.Runtime.evaluator;
using parser = Zenletia.Kablok.Runtime.parser;
using matcher = Zenletia.Kablok.Runtime.matcher;
using utils = Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures7
{
    /// <summary>
    /// A list matcher whose constructor registers the instance under VbType, the same symbol
    /// MatchElementType tests each list element against.
    /// </summary>
    [Serializable]
    public class TypeDeclaration : parser.sexpressions.atoms.TypeConstructor
    {
      /// <summary>
      /// The constructor already stores the new instance under VbType; this also binds it under
      /// functor and returns whatever defineVariable returns.
      /// </summary>
      public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineTypeConstructor(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
      {
        return env.defineVariable(functor, new TypeDeclaration(env, globals));
      }
      
      /// <summary>
      /// Definitions come before the calls near the end because those calls look up SetArgs,
      /// Myself, Resize and DefMyConstructor by name, so each must already be bound. Each closure
      /// class is created with a small integer label and shares this env and globals.
      /// </summary>
      public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
      {
        env.defineVariable(SymbolConstants.MyselfUpper, new AssertClosure(0, env, globals));
        // Seeds the state slots Source, Strength and Context from marker values already bound in
        // env, so those markers must be defined before execbody runs.
        env.defineVariable(SymbolConstants.Source, env.lookupVariable(SymbolConstants.NullMarker));
        env.defineVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.MinStrengthMarker));
        env.defineVariable(SymbolConstants.Context, env.lookupVariable(SymbolConstants.ProcessingSubMarker));
        env.defineVariable(SymbolConstants.IsNullable, new AssertClosure(1, env, globals));
        env.defineVariable(SymbolConstants.GetSource, new AssertClosure(2, env, globals));
        env.defineVariable(SymbolConstants.SetSource, new AssertClosure(3, env, globals));
        env.defineVariable(SymbolConstants.Clone, new TypeCheckClosure(0, env, globals));
        env.defineVariable(SymbolConstants.SetStrength, new TypeCheckClosure(1, env, globals));
        env.defineVariable(SymbolConstants.GetStrength, new TypeCheckClosure(2, env, globals));
        env.defineVariable(SymbolConstants.IncStrength, new TypeCheckClosure(3, env, globals));
        env.defineVariable(SymbolConstants.GetContext, new SolveClosure(0, env, globals));
        env.defineVariable(SymbolConstants.SetContext, new SolveClosure(1, env, globals));
        env.defineVariable(SymbolConstants.IsIn, new SolveClosure(2, env, globals));
        env.defineVariable(SymbolConstants.ToRef, new SolveClosure(4, env, globals));
        env.defineVariable(SymbolConstants.DerefCont, new ListQueryClosure(0, env, globals));
        env.defineVariable(SymbolConstants.Initial, new ListQueryClosure(1, env, globals));
        env.defineVariable(SymbolConstants.IsRefInDynamic, evaluator.Globals.FALSE);
        // Self is the result of applying the value bound to Fail to an empty argument list,
        // computed here during setup.
        env.defineVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Fail).apply(parser.sexpressions.compounds.Compound.nil, null, globals));
        env.defineVariable(SymbolConstants.Myself, new ListQueryClosure(2, env, globals));
        env.defineVariable(SymbolConstants.SetArgs, new ListQueryClosure(3, env, globals));
        env.defineVariable(SymbolConstants.GetArgs, new ListPrimitive(0, env, globals));
        // Size starts at the integer constant minus one, before Resize is run below.
        env.defineVariable(SymbolConstants.Size, AtomConstants.IntegerMinusOne);
        env.defineVariable(SymbolConstants.Resize, new ListPrimitive(1, env, globals));
        env.defineVariable(SymbolConstants.DefMyConstructor, new ListPrimitive(2, env, globals));
        env.defineVariable(SymbolConstants.Value, new ListPrimitive(3, env, globals));
        env.defineVariable(SymbolConstants.FlatArgs, new ArithmeticPrimitive(0, env, globals));
        env.defineVariable(SymbolConstants.CloneArgs, new ArithmeticPrimitive(2, env, globals));
        env.defineVariable(SymbolConstants.IsSameArgs, new ArithmeticPrimitive(4, env, globals));
        env.defineVariable(SymbolConstants.TheArgs, new RewriteClosure(0, env, globals));
        env.defineVariable(SymbolConstants.Flat, new RewriteClosure(2, env, globals));
        env.defineVariable(SymbolConstants.ToStringSymbol, new RewriteClosure(3, env, globals));
        env.defineVariable(SymbolConstants.Deref, new SpecialFormClosure(0, env, globals));
        env.defineVariable(SymbolConstants.Deref, new SpecialFormClosure(2, env, globals));
        env.defineVariable(SymbolConstants.RefCheck, new SpecialFormClosure(4, env, globals));
        env.defineVariable(SymbolConstants.ExpLastArray, evaluator.Globals.FALSE);
        env.defineVariable(SymbolConstants.SetExpLastArray, new PairPrimitive(0, env, globals));
        env.defineVariable(SymbolConstants.Add, new PairPrimitive(1, env, globals));
        env.defineVariable(SymbolConstants.Add, new PairPrimitive(2, env, globals));
        // Args takes the value of GivenArgs. MatchSegments binds that name to the matched argument
        // segment, so this lookup depends on such a binding being visible from env.
        env.defineVariable(SymbolConstants.Args, env.lookupVariable(SymbolConstants.GivenArgs));
        // The argument list is built by consing Args onto nil. forceAllSolutions drives the
        // returned stream, so SetArgs runs here and not only when someone later reads a result.
        env.lookupVariable(SymbolConstants.SetArgs).apply(env.lookupVariable(SymbolConstants.Args).crossCons(parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        // Same pattern: Myself is applied to a one-element list holding Self, and the stream is
        // forced.
        env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        // Resize is called with no arguments, after SetArgs and Myself have run.
        env.lookupVariable(SymbolConstants.Resize).apply(parser.sexpressions.compounds.Compound.nil, null, globals).forceAllSolutions();
        env.defineVariable(SymbolConstants.MySymbol, new PairPrimitive(4, env, globals));
        env.defineVariable(SymbolConstants.MyConstructor, new UnifyPrimitive(0, env, globals));
        // MyConstructor must be bound on the previous line before it is looked up and passed to
        // DefMyConstructor.
        env.lookupVariable(SymbolConstants.DefMyConstructor).apply(env.lookupVariable(SymbolConstants.MyConstructor).crossCons(parser.sexpressions.compounds.Compound.nil), null, globals).forceAllSolutions();
        env.defineVariable(SymbolConstants.Neuter, new UnifyPrimitive(1, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new UnifyPrimitive(2, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new UnifyPrimitive(3, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new FailPrimitive(0, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new FailPrimitive(1, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new FailPrimitive(2, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new FailPrimitive(3, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new MatchClosure(0, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new MatchClosure(1, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new MatchClosure(2, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new MatchClosure(3, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new RuleClosure2(0, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new RuleClosure2(1, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new RuleClosure2(2, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new RuleClosure2(3, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new NotPrimitive(0, env, globals));
        env.defineVariable(SymbolConstants.SimplyFlat, new NotPrimitive(1, env, globals));
        env.defineVariable(SymbolConstants.IsSame, new NotPrimitive(2, env, globals));
        env.defineVariable(SymbolConstants.IsSame, new NotPrimitive(3, env, globals));
        env.defineVariable(SymbolConstants.The, new AmbMatchClosure(0, env, globals));
        env.defineVariable(SymbolConstants.Joint, new AmbMatchClosure(1, env, globals));
        env.defineVariable(SymbolConstants.Joint, new AmbMatchClosure(2, env, globals));
        env.defineVariable(SymbolConstants.Joint, new AmbMatchClosure(3, env, globals));
        env.defineVariable(SymbolConstants.Joint, new HaltPrimitive(0, env, globals));
      }
      
      /// <summary>
      /// Starts from an empty PairFrame. The whole list serves both as the segment start and as the
      /// cursor.
      /// </summary>
      public override evaluator.streams.Flowable match(parser.sexpressions.compounds.Compound exp, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        var cframe = evaluator.environments.PairFrame.nil;
        return MatchSegments(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Walks exp one element at a time. For (a b) with both elements of VbType, the segment
      /// begins as (a b)..(a b), grows to (a b)..(b), then to (a b)..nil, and the frame is returned
      /// with GivenArgs bound to it. If b fails the check, the result is the empty stream. For an
      /// empty list the loop is skipped and GivenArgs covers an empty segment.
      /// </summary>
      public evaluator.streams.Flowable MatchSegments(parser.sexpressions.compounds.Compound exp, parser.sexpressions.compounds.Compound iseg, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        evaluator.streams.Flowable _tmp = null;
        var collect_cframe = cframe;
        // iseg fixes the segment's start. The end begins at the current cursor, and setEnd moves
        // it forward as elements are accepted.
        var seg = new parser.sexpressions.atoms.SegmentAtom(iseg, exp);
        // The binding is added before the loop, so the frame this method returns always holds
        // GivenArgs. collect_cframe keeps the incoming frame without it; that frame is handed to
        // each element test.
        cframe = cframe.addBinding(new evaluator.environments.Binding(SymbolConstants.GivenArgs, seg));
        while ((object)exp != parser.sexpressions.compounds.Compound.nil)
        {
          // A rejected element yields the shared empty stream, compared by reference. Any other
          // result means the element was accepted, and the cursor advances.
          if ((object)(_tmp = MatchElementType(exp.car, collect_cframe, env, globals)) != evaluator.streams.KStream.theEmptyStream)
          {
            exp = exp.cdr;
            // With one solution, matching continues in this loop. With several, the rest of the
            // list is matched once per solution through flatmap. That restarts MatchSegments via
            // call label 0, with the state array {exp, iseg, env, globals} and each solution frame
            // as arg.
            if (_tmp.isSingletonStream()) collect_cframe = (evaluator.environments.Frame)_tmp.getHead();
            else return _tmp.flatmap(new utils.GenericInternalFunction(this, 0, new object[] { exp, iseg, env, globals })) as evaluator.streams.Flowable;
          }
          else return MatchEndOfList(exp, cframe, env, globals);
          // Runs only after an element is accepted, so the segment never covers a rejected
          // element.
          seg.setEnd(exp);
        }
        // Reached when the cursor hits nil, so MatchEndOfList returns the frame with the GivenArgs
        // binding.
        return MatchEndOfList(exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Succeeds with the frame itself, a single-solution stream, when exp is of type VbType.
      /// Otherwise it returns the empty stream that MatchSegments tests for.
      /// </summary>
      public evaluator.streams.Flowable MatchElementType(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        // The first element that fails this check makes the whole list match fail, through
        // MatchEndOfList with a non-nil cursor.
        if (!matcher.AMHelper.isType(SymbolConstants.VbType, exp, env, globals)) return evaluator.streams.KStream.theEmptyStream;
        else return cframe;
      }
      
      /// <summary>
      /// Succeeds only when the whole list has been consumed; any leftover elements give the empty
      /// stream.
      /// </summary>
      public evaluator.streams.Flowable MatchEndOfList(parser.sexpressions.compounds.Compound exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        if ((object)exp == parser.sexpressions.compounds.Compound.nil) return cframe;
        else return evaluator.streams.KStream.theEmptyStream;
      }
      
      /// <summary>
      /// Resumes suspended matching steps. The state array layout must match what MatchSegments
      /// packs for the flatmap continuation, and arg is cast to the Frame produced by the previous
      /// solution.
      /// </summary>
      public override evaluator.streams.Flowable call(int label, object[] state, parser.sexpressions.Sexp arg)
      {
        evaluator.streams.Flowable _tmp = null;
        switch(label)
        {
          // Indexes 0 to 3 are the remaining list, the segment start, the environment and the
          // globals, in that order.
          case 0:  _tmp = MatchSegments((parser.sexpressions.compounds.Compound)state[0], (parser.sexpressions.compounds.Compound)state[1], (evaluator.environments.Frame)(object)arg, (evaluator.environments.Environment)state[2], (evaluator.Globals)state[3]);  break;
        }
        return _tmp;
      }
      
      /// <summary>
      /// The base constructor receives PlusKeyword. The type field and the environment registration
      /// both use VbType.
      /// </summary>
      public TypeDeclaration(evaluator.environments.Environment e, evaluator.Globals g) : base(SymbolConstants.PlusKeyword)
      {
        env = e;
        globals = g;
        type = SymbolConstants.VbType;
        // Registration happens during construction, so simply creating an instance rebinds VbType
        // in e.
        e.defineVariable(SymbolConstants.VbType, (evaluator.streams.Flowable)this);
      }
    }
    
    /// <summary>
    /// Matches expressions with a + , &amp; or * functor. Each successful shape yields a frame with
    /// S bound to a segment that runs from the arguments to nil.
    /// </summary>
    [Serializable]
    public class PropertyPattern : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
    {
      /// <summary>
      /// The + check runs now. The &amp; and * checks are wrapped in a GenericPromise with label 1
      /// and combined through interleave, so they are computed only when that part of the stream is
      /// needed.
      /// </summary>
      public evaluator.streams.Flowable MatchPropertyInterleaved(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        var frame_cframe = cframe;
        evaluator.streams.Flowable basic_spel;
        basic_spel = CheckHeadFunctor(exp, cframe, env, globals);
        // frame_cframe holds the frame as received, so the deferred checks start from the same
        // bindings as the + check.
        return basic_spel.interleave((evaluator.streams.Forzable)new utils.GenericPromise(this, 1, new object[] { exp, frame_cframe, env, globals }));
      }
      
      /// <summary>
      /// Reached through call label 0, the last of the three alternatives.
      /// </summary>
      public evaluator.streams.Flowable MatchFirstFunctor(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return CheckFunctorArguments(exp, cframe, env, globals);
      }
      
      public evaluator.streams.Flowable MatchRemainingFunctor(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return CheckTailFunctor(exp, cframe, env, globals);
      }
      
      /// <summary>
      /// wfeFunctorCheckExpression returns null when exp does not fit the * keyword shape. A
      /// non-null result is cast to a compound, and its cdr is matched as the argument list.
      /// </summary>
      public evaluator.streams.Flowable CheckFunctorArguments(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.MultiplyKeyword)) != null) return MatchArgumentList(((parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
        else return evaluator.streams.KStream.theEmptyStream;
      }
      
      public evaluator.streams.Flowable MatchArgumentList(parser.sexpressions.compounds.Compound exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return BindArgumentSegment(exp, exp, cframe, env, globals);
      }
      
      /// <summary>
      /// Binds S to a segment from exp to nil, covering every remaining argument. An empty argument
      /// list still succeeds, with an empty segment.
      /// </summary>
      public evaluator.streams.Flowable BindArgumentSegment(parser.sexpressions.compounds.Compound exp, parser.sexpressions.compounds.Compound iseg, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return cframe = cframe.addBinding(new evaluator.environments.Binding(SymbolConstants.S, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
      }
      
      /// <summary>
      /// Same shape check as the * case, but for the &amp; keyword.
      /// </summary>
      public evaluator.streams.Flowable CheckTailFunctor(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.AmpersandKeyword)) != null) return MatchTailArguments(((parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
        else return evaluator.streams.KStream.theEmptyStream;
      }
      
      public evaluator.streams.Flowable MatchTailArguments(parser.sexpressions.compounds.Compound exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return BindTailSegment(exp, exp, cframe, env, globals);
      }
      
      public evaluator.streams.Flowable BindTailSegment(parser.sexpressions.compounds.Compound exp, parser.sexpressions.compounds.Compound iseg, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return cframe = cframe.addBinding(new evaluator.environments.Binding(SymbolConstants.S, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
      }
      
      /// <summary>
      /// The + check runs first, ahead of the deferred &amp; and * checks.
      /// </summary>
      public evaluator.streams.Flowable CheckHeadFunctor(parser.sexpressions.Sexp exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.PlusKeyword)) != null) return MatchHeadArguments(((parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
        else return evaluator.streams.KStream.theEmptyStream;
      }
      
      public evaluator.streams.Flowable MatchHeadArguments(parser.sexpressions.compounds.Compound exp, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return BindHeadSegment(exp, exp, cframe, env, globals);
      }
      
      public evaluator.streams.Flowable BindHeadSegment(parser.sexpressions.compounds.Compound exp, parser.sexpressions.compounds.Compound iseg, evaluator.environments.Frame cframe, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        return cframe = cframe.addBinding(new evaluator.environments.Binding(SymbolConstants.S, new parser.sexpressions.atoms.SegmentAtom(exp, parser.sexpressions.compounds.Compound.nil)));
      }
      
      /// <summary>
      /// Chains the deferred alternatives. Label 1 runs the &amp; check and defers label 0, the *
      /// check, by interleaving it behind. Both expect state as {exp, frame, env, globals}.
      /// </summary>
      public override evaluator.streams.Flowable call(int label, object[] state, parser.sexpressions.Sexp arg)
      {
        evaluator.streams.Flowable _tmp = null;
        switch(label)
        {
          case 0:  _tmp = MatchFirstFunctor((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);  break;
          // Label 1 repeats the pattern of MatchPropertyInterleaved one level down: the & results
          // come first, and the * check stays in a promise until needed.
          case 1:  var basic_spel = MatchRemainingFunctor((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);  _tmp = basic_spel.interleave((evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0, new object[] { (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2], (Zenletia.Kablok.Runtime.evaluator.Globals)state[3] }));  break;
        }
        return _tmp;
      }
      
      /// <summary>
      /// Property is handled here as a TypeConstructor, so the env, globals and type fields are set
      /// through casts. This registers the instance under VbComposedTypeSon.
      /// </summary>
      public PropertyPattern(evaluator.environments.Environment e, evaluator.Globals g)
      {
        ((parser.sexpressions.atoms.TypeConstructor)this).env = e;
        ((parser.sexpressions.atoms.TypeConstructor)this).globals = g;
        ((parser.sexpressions.atoms.TypeConstructor)this).type = SymbolConstants.VbComposedTypeSon;
        e.defineVariable(SymbolConstants.VbComposedTypeSon, this);
      }
      
      /// <summary>
      /// Entry point for single-expression matching. It starts from an empty frame, so S is the
      /// only binding a successful match adds.
      /// </summary>
      public override evaluator.streams.Flowable smatch(parser.sexpressions.Sexp exp, evaluator.environments.Environment env, evaluator.Globals globals)
      {
        evaluator.streams.Flowable _tmp = null;
        var cframe = evaluator.environments.PairFrame.nil;
        _tmp = MatchPropertyInterleaved(exp, cframe, env, globals);
        return _tmp;
      }
    }
}
