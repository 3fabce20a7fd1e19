/*
 * Matches argument lists against one of four fixed patterns and expands a template in the captured
 * environment, with apply choosing the pattern and the template by closureid. The main path
 * (closureid 0) binds Name, CompleteName and Context, derives TmpName, NewName and NoRenamed
 * through ordered defineVariable calls, and then ExpandTemplate picks a symbol-table lookup by
 * comparing Context with MethodName, TypeName and ConstructorName; that result may later be
 * replaced by a RenamingTable entry. Branches are continuations: ifinternalfunction objects send a
 * test value back into ifmethod under a numeric label, while GenericInternalFunction and
 * GenericPromise re-enter call with a label and a state array. Match results are streams in which
 * theEmptyStream means failure and a Frame holds the bindings of a success.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.exceptions;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.utils;
  /// <summary>
  /// The only state of its own is closureid. env comes from the ClosureAtom base and is the
  /// environment every expansion adjoins its frames to. The label numbers used by ifmethod and call
  /// belong to this class alone, so each continuation created here must name a case that exists in
  /// the matching switch.
  /// </summary>
  [System.Serializable()]
  public class SyntaxRuleClosure5 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
    /// <summary>
    /// Holds the branch bodies reached through ifinternalfunction. Each such object is built with
    /// two labels and this closure, and the test value it is flatmapped over decides which of the
    /// two labels is evaluated here. Labels come in adjacent pairs that belong to one test; for
    /// example, 2364 and 2363 serve the TmpName test in ExpandSyntaxRule. Every case reads its
    /// inputs from env, so the environment passed in must already hold the bindings the case looks
    /// up. An unknown label leaves the result at default, which is null.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result_869026 = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
      switch (label) {
        // Paired with 2388 under the final NullCheck of Tmp in ExpandTemplate. This branch calls
        // ResolveNewConflicts2 with the three-element argument list NewName, OneInteger, Context.
        case 2387:
          result_869026 = env.lookupVariable(RuleSymbols.ResolveNewConflicts2).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.OneInteger)).crossCons(env.lookupVariable(RuleSymbols.Context).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2388:
          // Other branch of that final test: the expansion result is just the Name that
          // BindThreeElementPattern bound.
          result_869026 = env.lookupVariable(RuleSymbols.Name);
          break;
        case 2385:
          // Paired with 2386 under the first NullCheck of Tmp. This branch yields TRUE and changes
          // nothing, so Tmp keeps the value ExpandTemplate defined.
          result_869026 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
          break;
        case 2386:
          // The other branch overwrites Tmp with setVariable instead of defining a new binding,
          // because ExpandTemplate reads Tmp again on its last line. The new value is chosen by
          // comparing Context with ExpressionName, between labels 2384 and 2383.
          result_869026 = env.setVariable(RuleSymbols.Tmp, env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.ExpressionName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2384, 2383, this, env, globals)))));
          break;
        case 2383:
          // Second test of the Tmp recomputation: comparing Context with MethodName chooses
          // between a renaming-table lookup keyed on TypeName (2382) and a constant fallback
          // (2381).
          result_869026 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2382, 2381, this, env, globals))));
          break;
        case 2384:
          // Looks up RenamingTable through GetHash. The key is Epair applied to NoRenamed and
          // MethodName, so BuildExpansionEnv must already have defined NoRenamed before this
          // branch runs.
          result_869026 = env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.NoRenamed).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2381:
          // Flatmaps over the constant TRUE, so the choice between 2380 and 2379 depends only on
          // how TRUE is tested, not on any binding.
          result_869026 = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2380, 2379, this, env, globals))));
          break;
        case 2382:
          // Same GetHash lookup as 2384, but with TypeName in the Epair key instead of MethodName.
          result_869026 = env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.NoRenamed).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2379:
          result_869026 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
          break;
        case 2380:
          // When this branch is chosen, Compound.nil becomes the new Tmp, and the NullCheck on the
          // last line of ExpandTemplate then tests it.
          result_869026 = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
          break;
        case 2377:
          // Compares Context with TypeName first. The flatmap below sends that result through call
          // label 3 (ReduceCondition), which on FALSE tries ConstructorName as a second comparison
          // before the outcome reaches labels 2374 and 2373.
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869030 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          SyntaxRuleClosure5 self_869032 = this;
          // Label 3 selects the ReduceCondition case in call. The state array holds env at index 0
          // and globals at index 1, which is the layout that case casts back.
          int label_869031 = 3;
          object[] state_869033 = new object[2];
          state_869033[0] = env;
          state_869033[1] = globals;
          // The two flatmaps run in sequence, so ifinternalfunction tests the reduced condition
          // and not the raw EqualCheck result.
          result_869026 = foo_869030.flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self_869032, label_869031, state_869033)))).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2374, 2373, this, env, globals))));
          break;
        case 2378:
          // Reached from the first test in ExpandTemplate (Context against MethodName). Whether
          // CompleteName equals EmptyString picks between a plain function lookup (2376) and a
          // method-in-class lookup (2375).
          result_869026 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.EmptyString)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2376, 2375, this, env, globals))));
          break;
        case 2375:
          // Queries the symbol table bound to SymbolTableVar with GetMethodInClass, passing
          // CompleteName and then Name as the argument list.
          result_869026 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.GetMethodInClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2376:
          // Queries GetFunction with the single argument NewName, which ExpandSyntaxRule built
          // from TmpName and Name.
          result_869026 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.GetFunction, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2373:
          // Nested test: the inner if turns the CompleteName comparison into one of the constants
          // FALSE (2370) or TRUE (2369). A second ifinternalfunction then tests that constant to
          // pick 2372 or 2371.
          result_869026 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.EmptyString)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2370, 2369, this, env, globals)))).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2372, 2371, this, env, globals))));
          break;
        case 2374:
          // Calls GetClass on NewName when the reduced TypeName/ConstructorName condition selects
          // this branch.
          result_869026 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.GetClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.NewName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2371:
          // Like 2381, this tests the constant TRUE, so the choice between the global lookup 2366
          // and FALSE 2365 does not depend on the environment.
          result_869026 = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE)).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2366, 2365, this, env, globals))));
          break;
        case 2372:
          // Looks up the class named CompleteName with GetClass and applies NullCheck to the
          // result. The outcome chooses between TryMatchRule (2368) and a variable lookup inside
          // that class (2367).
          result_869026 = env.lookupVariable(RuleSymbols.NullCheck).apply(Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.GetClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2368, 2367, this, env, globals))));
          break;
        case 2369:
          result_869026 = Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
          break;
        case 2370:
          result_869026 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
          break;
        case 2367:
          // Calls GetVarInClass with CompleteName and Name, in that order.
          result_869026 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.GetVarInClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2368:
          // Delegates to TryMatchRule, which wraps a symbol-table Lookup in exception handling.
          result_869026 = this.TryMatchRule(env, globals);
          break;
        case 2365:
          result_869026 = Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
          break;
        case 2366:
          // Builds the key with StringAppend of AtomTable.GlobalPrefix and NewName, then passes
          // that single value to the symbol table's Get.
          result_869026 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.Get, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.GlobalPrefix)).crossCons(env.lookupVariable(RuleSymbols.NewName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
        case 2364:
          // Branches of the TmpName test in ExpandSyntaxRule: EmptyString here, or CompleteName
          // followed by DotString in 2363. The later StringAppend with Name therefore either
          // leaves Name bare or prefixes it with CompleteName and DotString.
          result_869026 = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.EmptyString));
          break;
        case 2363:
          result_869026 = env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.DotString)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
          break;
      }
      return result_869026;
    }
    /// <summary>
    /// Pattern for closure 3. It succeeds only for a list of exactly one element and binds XSymbol
    /// to that element in a fresh frame. A nil list, or a list with two or more elements, yields
    /// theEmptyStream, which apply treats as a failed match.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame input_869061 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if ((!(((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && !(((exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))) {
        input_869061 = input_869061.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.XSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
        return input_869061;
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Template for closure 3: it returns the bound element unchanged, so a successful apply with
    /// one argument returns that argument.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleBinding(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return env.lookupVariable(RuleSymbols.XSymbol);
    }
    /// <summary>
    /// Body of closure 2, which apply reaches only when it was given no arguments.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TestPatternMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return this.IsPatternMatch(env, globals);
    }
    /// <summary>
    /// Matches the head of the CurrentStatement stream against the keyword-list pattern, starting
    /// from an empty frame. Any non-empty stream of frames counts as a match and yields TRUE;
    /// theEmptyStream yields FALSE. The frames are discarded, so no bindings reach the caller.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsPatternMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.parser.sexpressions.Sexp foo_869064 = env.lookupVariable(RuleSymbols.CurrentStatement).getHead();
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable bar_869065 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      Zenletia.Kablok.Runtime.evaluator.environments.Frame input_869066 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (!(((bar_869065 = this.MatchExpression(foo_869064, input_869066, env, globals)) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
        return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
      }
      else {
        bar_869065 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
      }
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // wfeCheckExpression may return a replacement for exp or null. Null fails the match at once;
      // otherwise the checked value is cast to Compound and matched as a list.
      if (!(((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeCheckExpression(exp)) == null))) {
        return this.MatchExpressionList(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)), cframe, env, globals);
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Matches a non-empty list: its first element must satisfy MatchWithEllipsis, and each frame
    /// that produces is extended with the rest of the list as a segment. An empty list fails.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchExpressionList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (!(((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869071 = this.MatchWithEllipsis(exp.car, cframe, env, globals);
        SyntaxRuleClosure5 self_869073 = this;
        // Label 7 in call runs MatchTailSegment on state[0], the cdr of the list, with the frame
        // produced for the first element as its argument. The cdr, env and globals must therefore
        // stay at indices 0, 1 and 2.
        int label_869072 = 7;
        object[] state_869074 = new object[3];
        state_869074[0] = exp.cdr;
        state_869074[1] = env;
        state_869074[2] = globals;
        return foo_869071.flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self_869073, label_869072, state_869074))));
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Binds S0 to everything after the first element. exp is passed both as the segment start and
    /// as the list to bind.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTailSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return this.BindSegment(exp, exp, cframe, env, globals);
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      // The SegmentAtom runs from exp to Compound.nil, so S0 covers the whole remaining list. For
      // (a b c), the first element is matched by MatchWithEllipsis and S0 holds the segment over
      // (b c); for a one-element list, S0 holds an empty segment.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.S0, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))))));
      return cframe;
    }
    /// <summary>
    /// Tries four keyword alternatives on one element in a fixed order: MatchKeywordFour directly,
    /// then MatchKeywordThree, MatchKeywordTwo and MatchKeywordOne through promise labels 6, 5 and
    /// 4. Each later alternative is wrapped in a GenericPromise that interleave combines with the
    /// earlier result, so it is not computed in this call.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchWithEllipsis(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframeSAVED_869079 = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable alternative_869080 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      alternative_869080 = this.MatchKeywordFour(exp, cframe, env, globals);
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869082 = alternative_869080;
      SyntaxRuleClosure5 self_869084 = this;
      // State for labels 6, 5 and 4 is exp, frame, env and globals at indices 0 to 3. Each of
      // those cases passes the same layout on to the next.
      int label_869083 = 6;
      object[] state_869085 = new object[4];
      state_869085[0] = exp;
      // The saved frame is the one received, so every alternative starts from the same bindings
      // and not from anything an earlier alternative produced.
      state_869085[1] = cframeSAVED_869079;
      state_869085[2] = env;
      state_869085[3] = globals;
      return foo_869082.interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(self_869084, label_869083, state_869085))));
    }
    /// <summary>
    /// Keyword test used by MatchWithEllipsis. There is one such method per symbol: DollarWhile
    /// here, and DollarIf, DollarFor and DollarDo in the next three. Each returns either cframe
    /// unchanged, adding no binding, or theEmptyStream. The decision combines equalp on exp itself
    /// with equalp on the expression inside a typed expression.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordOne(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (!(exp.equalp(RuleSymbols.DollarWhile))) {
        if (!(((!(exp.typedExpressionp()) || !(exp.getExpression().equalp(RuleSymbols.DollarWhile)))))) {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
      }
      return cframe;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordTwo(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (!(exp.equalp(RuleSymbols.DollarIf))) {
        if (!(((!(exp.typedExpressionp()) || !(exp.getExpression().equalp(RuleSymbols.DollarIf)))))) {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
      }
      return cframe;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordThree(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (!(exp.equalp(RuleSymbols.DollarFor))) {
        if (!(((!(exp.typedExpressionp()) || !(exp.getExpression().equalp(RuleSymbols.DollarFor)))))) {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
      }
      return cframe;
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchKeywordFour(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (!(exp.equalp(RuleSymbols.DollarDo))) {
        if (!(((!(exp.typedExpressionp()) || !(exp.getExpression().equalp(RuleSymbols.DollarDo)))))) {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
      }
      return cframe;
    }
    /// <summary>
    /// Pattern for closure 0. It accepts exactly three arguments and binds them in order to Name,
    /// CompleteName and Context. For args (a b c), the frame holds Name=a, CompleteName=b and
    /// Context=c; two or four arguments give theEmptyStream.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindThreeElementPattern(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame input_869100 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (((exp.Length() == 3))) {
        input_869100 = input_869100.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Name, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
        exp = exp.cdr;
        input_869100 = input_869100.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.CompleteName, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
        exp = exp.cdr;
        input_869100 = input_869100.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.Context, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
        exp = exp.cdr;
        return input_869100;
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Derives names in a fixed order because each step reads the one before: TmpName from
    /// CompleteName, NewName as TmpName followed by Name, and NoRenamed from NewName through
    /// BuildExpansionEnv. Each defineVariable result is forced with forceAllSolutions before the
    /// next line looks the variable up. ExpandTemplate then reads all three values from the same
    /// env.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSyntaxRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(RuleSymbols.TmpName, env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.EmptyString)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2364, 2363, this, env, globals))))))).forceAllSolutions();
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(RuleSymbols.NewName, env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals)))).forceAllSolutions();
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(RuleSymbols.NoRenamed, this.BuildExpansionEnv(env, globals)))).forceAllSolutions();
      return this.ExpandTemplate(env, globals);
    }
    /// <summary>
    /// Computes Tmp from the kind of Context. A match with MethodName leads to GetFunction or
    /// GetMethodInClass; a match with TypeName or ConstructorName leads to GetClass on NewName.
    /// Otherwise the result comes from GetVarInClass, TryMatchRule or a global Get. The two
    /// NullCheck tests that follow both depend on this Tmp.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(env.defineVariable(RuleSymbols.Tmp, env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2378, 2377, this, env, globals))))))).forceAllSolutions();
      // First NullCheck on Tmp. One branch (2385) leaves Tmp alone, and the other (2386)
      // recomputes it from RenamingTable with setVariable. The stream is forced only for that side
      // effect, and its value is dropped.
      env.lookupVariable(RuleSymbols.NullCheck).apply(env.lookupVariable(RuleSymbols.Tmp).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2386, 2385, this, env, globals)))).forceAllSolutions();
      // Second NullCheck, on the possibly updated Tmp, decides the returned expansion: either Name
      // itself (2388) or ResolveNewConflicts2 applied to NewName, OneInteger and Context (2387).
      // It must run after the previous line, because it reads the Tmp that line may have replaced.
      return env.lookupVariable(RuleSymbols.NullCheck).apply(env.lookupVariable(RuleSymbols.Tmp).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2388, 2387, this, env, globals))));
    }
    /// <summary>
    /// Continuation for the Context/TypeName test. A symbolic value cannot be decided and raises
    /// UnknownErrorException. FALSE leads to a second test, Context against ConstructorName,
    /// reduced by ReduceConditionEager through call label 2. Any other constant passes through
    /// unchanged, so the combined condition fails only when both comparisons give FALSE.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceCondition(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (arg.symbolicP()) {
        throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
      }
      if (((arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))) {
        Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869081 = env.lookupVariable(RuleSymbols.EqualCheck).apply(env.lookupVariable(RuleSymbols.Context).crossCons(env.lookupVariable(RuleSymbols.ConstructorName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
        SyntaxRuleClosure5 self_869083 = this;
        // Label 2, with env at index 0 and globals at index 1, matches the layout that case 2 of
        // call reads.
        int label_869082 = 2;
        object[] state_869084 = new object[2];
        state_869084[0] = env;
        state_869084[1] = globals;
        return foo_869081.flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self_869083, label_869082, state_869084))));
      }
      else {
        return arg;
      }
    }
    /// <summary>
    /// Final step of that two-part test. It rejects symbolic values in the same way and otherwise
    /// returns the constant it was given; in the FALSE branch it returns the same Globals.FALSE
    /// object that arg already was.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReduceConditionEager(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (arg.symbolicP()) {
        throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Condition not reducible to constant");
      }
      if (((arg == Zenletia.Kablok.Runtime.evaluator.Globals.FALSE))) {
        return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
      }
      else {
        return arg;
      }
    }
    /// <summary>
    /// Handles a UserThrownKablokException raised while producing symbol-table results. Only an
    /// exception whose type equals the quoted NotFound symbol is handled; any other exception is
    /// rethrown unchanged. A handled one is answered with a new closure of id 1 over the same env,
    /// passed together with the exception to KCatchInternalFunction.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable HandleUserThrow(Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (((this.MatchQuotedDatum(c.type, Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil, env, globals) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
        throw c;
      }
      // Closure id 1 binds its single argument to SymbolE and then looks up FieldPrefix followed
      // by NewName, so env must still hold NewName.
      return new SyntaxRuleClosure5(1, env, globals).flatmap(((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)(new Zenletia.Kablok.Runtime.utils.KCatchInternalFunction(c, globals))));
    }
    /// <summary>
    /// Pattern for closure 1. It uses the same shape test as MatchSingleElement but binds SymbolE:
    /// exactly one argument, or failure.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame input_869088 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if ((!(((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) && !(((exp.cdr != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))) {
        input_869088 = input_869088.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.SymbolE, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(exp.car))));
        return input_869088;
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Template for closure 1: Get on the symbol table with the key StringAppend(FieldPrefix,
    /// NewName). The bound SymbolE is not read here.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSingleTemplate(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.Get, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.StringAppend).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.FieldPrefix)).crossCons(env.lookupVariable(RuleSymbols.NewName).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
    }
    /// <summary>
    /// Walks a result stream one element at a time, so that forcing each tail gets the same
    /// exception handling as TryMatchRule. An empty or single-element stream is returned as it is.
    /// Otherwise, the head is interleaved with a promise (call label 1) that takes the tail, routes
    /// a throw through HandleUserThrow, and recurses. For a three-element stream, the head is kept,
    /// the promise handles the two-element tail, and that tail's own promise returns the last
    /// element as a singleton.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InterleaveRest(Zenletia.Kablok.Runtime.evaluator.streams.Flowable result, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if (((result == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) || result.isSingletonStream())) {
        return result;
      }
      else {
        Zenletia.Kablok.Runtime.parser.sexpressions.Sexp foo_869086 = result.getHead();
        SyntaxRuleClosure5 self_869088 = this;
        int label_869087 = 1;
        // State for label 1 holds the whole stream at index 0, so the case can call tail() on it,
        // followed by env and globals.
        object[] state_869089 = new object[3];
        state_869089[0] = result;
        state_869089[1] = env;
        state_869089[2] = globals;
        return foo_869086.interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(self_869088, label_869087, state_869089))));
      }
    }
    /// <summary>
    /// Runs Lookup on the symbol table with GlobalPrefix, CompleteName and Name. A user throw
    /// during that call goes to HandleUserThrow. Only when the catch block left retryAlternative
    /// null does the lookup result go through InterleaveRest, which gives the later elements the
    /// same handling.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryMatchRule(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result_869090 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable retryAlternative_869091 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      try {
        result_869090 = Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(RuleSymbols.Lookup, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.GlobalPrefix)).crossCons(env.lookupVariable(RuleSymbols.CompleteName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
      }
      catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c) {
        retryAlternative_869091 = this.HandleUserThrow(c, env, globals);
      }
      if ((retryAlternative_869091 == null)) {
        retryAlternative_869091 = this.InterleaveRest(result_869090, env, globals);
      }
      return retryAlternative_869091;
    }
    /// <summary>
    /// Returns cframe unchanged only when exp equals a QuotedAtom wrapping RuleSymbols.NotFound;
    /// anything else gives theEmptyStream. HandleUserThrow uses this as its exception-type filter.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchQuotedDatum(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable found_869093 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      if (!(exp.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.QuotedAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(RuleSymbols.NotFound)))))))) {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
      else {
        found_869093 = cframe;
        return found_869093;
      }
    }
    /// <summary>
    /// Produces the value for NoRenamed from NewName. The head of NewName is matched as a string.
    /// If its characters end in the eight-element form that MatchEightElementForm checks, the part
    /// before that form is bound to SSymbol and StringSymbol is applied to that segment. Otherwise
    /// NewName is returned as it is.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildExpansionEnv(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.parser.sexpressions.Sexp foo_869096 = env.lookupVariable(RuleSymbols.NewName).getHead();
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable bar_869097 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      Zenletia.Kablok.Runtime.evaluator.environments.Frame input_869098 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
      if (!(((bar_869097 = this.MatchStringAtom(foo_869096, input_869098, env, globals)) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
        // env is a parameter here, so the adjoined environment, which makes SSymbol visible to the
        // next line, is used only inside this method.
        env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(bar_869097.getHead())));
        // crossAppend is used here instead of crossCons, joining the SSymbol segment onto nil to
        // form the argument list for StringSymbol.
        return env.lookupVariable(RuleSymbols.StringSymbol).apply(env.lookupVariable(RuleSymbols.SSymbol).crossAppend(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null)), globals);
      }
      else {
        // With no match, an empty frame is adjoined and NewName itself becomes NoRenamed.
        bar_869097 = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
        env = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(bar_869097.getHead())));
        return env.lookupVariable(RuleSymbols.NewName);
      }
    }
    /// <summary>
    /// Only StringAtom values are matched, through their character list; any other value fails.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)) {
        return this.MatchStringChars(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)(exp)).toCharList(), cframe, env, globals);
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchStringChars(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      return this.MatchSegmentSequence(exp, exp, cframe, env, globals);
    }
    /// <summary>
    /// Searches the character list for a split. iseg is the fixed start, exp is the current
    /// candidate suffix, and the SegmentAtom bound to SSymbol spans from iseg up to exp. Each
    /// suffix is tested with MatchEightElementForm. On the first success, the frame is returned
    /// interleaved with a promise (call label 0) that resumes the scan one element later. Example
    /// with eleven characters: the suffixes of length 11, 10 and 9 fail the length test, the suffix
    /// of length 8 is checked element by element, and if it matches, SSymbol spans the first three
    /// characters.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentSequence(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.environments.Frame cframeSAVED_869100 = cframe;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable alternative_869101 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom k_869102 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
      // The binding is added before the loop, and setEnd then moves the same SegmentAtom object.
      // The frame passed to MatchEightElementForm therefore sees a segment that ends where the
      // current suffix begins.
      cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(RuleSymbols.SSymbol, ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(k_869102))));
      while (!(((exp == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))) {
        if (!(((alternative_869101 = this.MatchEightElementForm(exp, cframe, env, globals)) == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))) {
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869106 = alternative_869101;
          SyntaxRuleClosure5 self_869108 = this;
          int label_869107 = 0;
          object[] state_869109 = new object[5];
          state_869109[0] = exp;
          state_869109[1] = iseg;
          // The resumed search starts from the frame as it was before SSymbol was bound, because
          // the recursive call binds a fresh SegmentAtom of its own.
          state_869109[2] = cframeSAVED_869100;
          state_869109[3] = env;
          state_869109[4] = globals;
          return foo_869106.interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(self_869108, label_869107, state_869109))));
        }
        // Advancing exp and the segment end together keeps SSymbol equal to exactly the elements
        // skipped so far.
        exp = exp.cdr;
        k_869102.setEnd(exp);
      }
      // After the loop, exp is nil, which cannot have length 8, so this last attempt fails, and a
      // list with no matching suffix yields theEmptyStream.
      return this.MatchEightElementForm(exp, cframe, env, globals);
    }
    /// <summary>
    /// Matches only a list of exactly eight elements whose members equal, in order, the AtomTable
    /// atoms UnderscoreChar, UpperRChar, LowerEChar, LowerNChar, LowerAChar, LowerMChar, LowerEChar
    /// and LowerDChar. Any mismatch returns theEmptyStream at once, and success returns cframe
    /// without adding bindings. The length check comes first, so the cdr walk below never runs past
    /// the end of the list.
    /// </summary>
    public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEightElementForm(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      if ((exp.Length() == 8)) {
        if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.UnderscoreChar))))))) {
          return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        else {
          exp = exp.cdr;
          if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.UpperRChar))))))) {
            return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          }
          else {
            exp = exp.cdr;
            if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.LowerEChar))))))) {
              return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
            }
            else {
              exp = exp.cdr;
              if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.LowerNChar))))))) {
                return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
              }
              else {
                exp = exp.cdr;
                if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.LowerAChar))))))) {
                  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else {
                  exp = exp.cdr;
                  if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.LowerMChar))))))) {
                    return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                  }
                  else {
                    exp = exp.cdr;
                    if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.LowerEChar))))))) {
                      return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                    }
                    else {
                      exp = exp.cdr;
                      if (!(((exp.car.equalp(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(AtomTable.LowerDChar))))))) {
                        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                      }
                      else {
                        exp = exp.cdr;
                        return cframe;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      else {
        return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
      }
    }
    /// <summary>
    /// Entry point for the GenericInternalFunction and GenericPromise objects built in this class.
    /// label picks the case, state is the object array stored when the continuation was created,
    /// and arg is the value supplied by flatmap, which labels 2, 3 and 7 read. Each case casts
    /// state entries by position, so the layout written where the continuation is created and the
    /// casts here must agree.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable _retres = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable input_869165;
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable retryAlternative_869166;
      object[] additional_869242;
      switch (label) {
        // Resumes MatchSegmentSequence one element past the suffix that matched. state holds exp,
        // iseg, the saved frame, env and globals.
        case 0:
          _retres = this.MatchSegmentSequence(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[2]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[3]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[4]));
          break;
        case 1:
          input_869165 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
          retryAlternative_869166 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
          try {
            // Forcing the tail can raise the same user exception as the original lookup, so it is
            // caught and passed to HandleUserThrow, just as in TryMatchRule.
            input_869165 = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(state[0])).tail();
          }
          catch (Zenletia.Kablok.Runtime.exceptions.UserThrownKablokException c) {
            retryAlternative_869166 = this.HandleUserThrow(c, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
          }
          if ((retryAlternative_869166 == null)) {
            retryAlternative_869166 = this.InterleaveRest(input_869165, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
          }
          _retres = retryAlternative_869166;
          break;
        // Second half of the ReduceCondition test: arg is the result of the ConstructorName
        // comparison.
        case 2:
          _retres = this.ReduceConditionEager(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
          break;
        // arg is the result of comparing Context with TypeName.
        case 3:
          _retres = this.ReduceCondition(arg, ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[0]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[1]));
          break;
        case 4:
          _retres = this.MatchKeywordOne(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
          break;
        // Labels 6 and 5 chain the keyword alternatives. Each runs one keyword test and
        // interleaves it with a promise for the next, copying the four-entry state unchanged;
        // label 4 ends the chain with MatchKeywordOne alone.
        case 5:
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869243 = this.MatchKeywordTwo(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
          SyntaxRuleClosure5 self_869245 = this;
          int label_869244 = 4;
          additional_869242 = new object[4];
          additional_869242[0] = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]);
          additional_869242[1] = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]);
          additional_869242[2] = ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]);
          additional_869242[3] = ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          _retres = foo_869243.interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(self_869245, label_869244, additional_869242))));
          break;
        case 6:
          Zenletia.Kablok.Runtime.evaluator.streams.Flowable foo_869247 = this.MatchKeywordThree(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
          SyntaxRuleClosure5 self_869249 = this;
          int label_869248 = 5;
          additional_869242 = new object[4];
          additional_869242[0] = ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]);
          additional_869242[1] = ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]);
          additional_869242[2] = ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]);
          additional_869242[3] = ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
          _retres = foo_869247.interleave(((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)(new Zenletia.Kablok.Runtime.utils.GenericPromise(self_869249, label_869248, additional_869242))));
          break;
        // arg is the frame produced for the first list element; it is cast to Frame and extended
        // with S0 for the rest of the list.
        case 7:
          _retres = this.MatchTailSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
          break;
      }
      return _retres;
    }
    /// <summary>
    /// Selects the pattern and template that apply uses: 0 for the three-argument rule, 1 for the
    /// FieldPrefix lookup, 2 for the no-argument pattern test and 3 for the one-argument identity.
    /// </summary>
    private int closureid = 0;
    /// <summary>
    /// The ClosureAtom base stores env, and apply reads it as this.env. globals is not kept; apply
    /// uses the globals passed to it.
    /// </summary>
    public SyntaxRuleClosure5(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : 
            base(env) {
      this.closureid = cid;
    }
    /// <summary>
    /// Matches args with the pattern chosen by closureid. On success, the template runs in this.env
    /// adjoined with the first frame of the match. The exp argument is read only when the match
    /// fails.
    /// </summary>
    public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = default(Zenletia.Kablok.Runtime.evaluator.streams.Flowable);
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable environment = ((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(null));
      switch (this.closureid) {
        case 1:
          environment = this.BindSingleElement(args, this.env, globals);
          if ((environment != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
            result = this.ExpandSingleTemplate(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(environment.getHead()))), globals);
          }
          break;
        case 3:
          environment = this.MatchSingleElement(args, this.env, globals);
          if ((environment != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
            result = this.ExpandSingleBinding(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(environment.getHead()))), globals);
          }
          break;
        case 2:
          // Closure 2 accepts only an empty argument list and adjoins the empty PairFrame before
          // testing CurrentStatement.
          if (((args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) {
            environment = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
            result = this.TestPatternMatch(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(environment.getHead()))), globals);
          }
          else {
            environment = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
          }
          break;
        case 0:
          environment = this.BindThreeElementPattern(args, this.env, globals);
          if ((environment != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
            result = this.ExpandSyntaxRule(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(environment.getHead()))), globals);
          }
          break;
      }
      // Handles a failed match. When exp is CallXOperator, the result is theEmptyStream; a
      // SymbolAtom exp is returned unchanged; any other exp raises OutOfTheLanguageException
      // carrying exp.
      if ((environment == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) {
        if ((exp == RuleSymbols.CallXOperator)) {
          result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
        }
        else {
          if ((exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)) {
            result = exp;
          }
          else {
            throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
          }
        }
      }
      return result;
    }
  }
}
