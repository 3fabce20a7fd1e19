using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.stateful;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq
{
  /// <summary>
  /// The env given to the base constructor is the environment apply adjoins match frames onto;
  /// every step after that reads and writes shared state through variables named by SymbolRegistry
  /// symbols, so the order of the setVariable steps matters.
  /// </summary>
  [System.Serializable]
  public class SyntaxRuleClosure : ClosureAtom
  {
    /// <summary>
    /// Branch bodies for ifinternalfunction(a, b, ...) objects. The pairings show the first label
    /// is taken when the test is true and the second when it is false: (242, 241) after
    /// IsEqual(ReturnType, $constructor) gives ConstructorName for a constructor and MethodName
    /// otherwise. A label with no case leaves the result null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
      Flowable result = null;
      switch (label)
      {
        // Labels 245/246 give CompleteMethodName. Outside a class it is the bare NameSymbol.
        // Inside a class it is GetCompleteName of CurrentClassRef, then Separator, then the name,
        // joined by StringAppend.
        case 245:
          result = env.lookupVariable(SymbolRegistry.NameSymbol);
          break;
        case 246:
          result = (env.lookupVariable(SymbolRegistry.StringAppend).apply((MUtils.the_sexecuting(SymbolRegistry.GetCompleteName, env.lookupVariable(SymbolRegistry.CurrentClassRef)).apply(Compound.nil, null, globals).crossCons(ResourceStrings.Separator.crossCons(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil)))), null, globals));
          break;
        // Labels 243/244 give the name prefix for the section text: EmptyText outside a class, or
        // the ProcessingClass of St followed by Separator inside one.
        case 243:
          result = ResourceStrings.EmptyText;
          break;
        case 244:
          result = (env.lookupVariable(SymbolRegistry.StringAppend).apply((MUtils.the_sexecuting(SymbolRegistry.ProcessingClass, env.lookupVariable(SymbolRegistry.St)).crossCons(ResourceStrings.Separator.crossCons(Compound.nil))), null, globals));
          break;
        case 241:
          result = env.lookupVariable(SymbolRegistry.MethodName);
          break;
        case 242:
          result = env.lookupVariable(SymbolRegistry.ConstructorName);
          break;
        // Labels 239/240 give ExpandBody's result: MyType wrapped in its Dynamic member when
        // MatchesPattern finds a ColonRest form, and MyType unchanged otherwise.
        case 239:
          result = env.lookupVariable(SymbolRegistry.MyType);
          break;
        case 240:
          result = MUtils.the_sexecuting(SymbolRegistry.Dynamic, env.lookupVariable(SymbolRegistry.MyType));
          break;
        // Labels 237/238 run ExpandCondition only for a non-null AncestorClass. The 235/236 pair
        // before them inverts IsNull, so a null class gives FALSE and selects 237.
        case 237:
          result = Globals.TRUE;
          break;
        case 238:
          result = ExpandCondition(env, globals);
          break;
        // Labels 235/236, 231/232, 227/228, 223/224, 219/220 and 215/216 each invert a boolean
        // (true gives FALSE, false gives TRUE), so the pair chained after them acts on the negated
        // test.
        case 235:
          result = Globals.TRUE;
          break;
        case 236:
          result = Globals.FALSE;
          break;
        // Labels 233/234: when ParentFrame is non-null, MyDotScope is replaced by ExpandLoop's
        // scope, which joins ParentFrame with Sco. ExpandRepeat's scope is then dropped.
        case 233:
          result = Globals.TRUE;
          break;
        case 234:
          result = env.setVariable(SymbolRegistry.MyDotScope, ExpandLoop(env, globals));
          break;
        case 231:
          result = Globals.TRUE;
          break;
        case 232:
          result = Globals.FALSE;
          break;
        // Labels 229/230 run ExpandSequence, and so set AncestorClass, only when AncestorName is
        // non-null.
        case 229:
          result = Globals.TRUE;
          break;
        case 230:
          result = ExpandSequence(env, globals);
          break;
        case 227:
          result = Globals.TRUE;
          break;
        case 228:
          result = Globals.FALSE;
          break;
        // Labels 225/226 form the body of LoopUntilDone: a non-empty S runs ExpandLambdaBody for
        // one parameter, and an empty S calls Break with no arguments.
        case 225:
          result = (env.lookupVariable(SymbolRegistry.Break).apply(Compound.nil, null, globals));
          break;
        case 226:
          result = ExpandLambdaBody(env, globals);
          break;
        case 223:
          result = Globals.TRUE;
          break;
        case 224:
          result = Globals.FALSE;
          break;
        // Labels 221/222: for a parameter with a default, a $= of $id(name) and DefaultVal is
        // joined onto DefArgValueAssignments with ConsSegment. NameSymbol here is the parameter
        // name bound by the $param match, not the function name.
        case 221:
          result = Globals.TRUE;
          break;
        case 222:
          result = env.setVariable(SymbolRegistry.DefArgValueAssignments, (env.lookupVariable(SymbolRegistry.ConsSegment).apply(env.lookupVariable(SymbolRegistry.DollarEquals).apply(env.lookupVariable(SymbolRegistry.DollarId).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.DefaultVal).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolRegistry.DefArgValueAssignments).crossCons(Compound.nil)), null, globals)));
          break;
        case 219:
          result = Globals.TRUE;
          break;
        case 220:
          result = Globals.FALSE;
          break;
        // Labels 217/218 pick the argument form for VarRest. ArgUno stays bare when X's type is
        // $object or $unresolved, since 215/216 invert that test; otherwise it is wrapped in
        // ColonBang.
        case 217:
          result = env.lookupVariable(SymbolRegistry.ArgUno);
          break;
        case 218:
          result = (env.lookupVariable(SymbolRegistry.ColonBang).apply(env.lookupVariable(SymbolRegistry.ArgUno).crossCons(Compound.nil), null, globals));
          break;
        case 215:
          result = Globals.TRUE;
          break;
        case 216:
          result = Globals.FALSE;
          break;
        // Labels 213/214 create ExpandBody's local scope. An empty TyperCurrentFuncName selects
        // ExpandLetForm, whose parent is Sco; any other name selects ExpandNamedLet, whose parent
        // is Sco's Parent.
        case 213:
          result = ExpandNamedLet(env, globals);
          break;
        case 214:
          result = ExpandLetForm(env, globals);
          break;
        // Labels 207–212 size a segment. A segment longer than Size keeps its first Size items
        // through SegmentNthFirst. A shorter one gets one PadElem appended and goes back through
        // AdjustSegSize with the same Size and PadElem. An equal length returns Seg, because 209
        // feeds TRUE into 208. Example: Seg with 2 items and Size 4 passes the Less test, so 210
        // sends a 3-item segment to AdjustSegSize.
        case 211:
          result = (env.lookupVariable(SymbolRegistry.Less).apply(env.lookupVariable(SymbolRegistry.SegmentLength).apply(env.lookupVariable(SymbolRegistry.Seg).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.Size).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(210, 209, this, env, globals)));
          break;
        case 212:
          result = (env.lookupVariable(SymbolRegistry.SegmentNthFirst).apply(env.lookupVariable(SymbolRegistry.Size).crossCons(env.lookupVariable(SymbolRegistry.Seg).crossCons(Compound.nil)), null, globals));
          break;
        case 209:
          result = Globals.TRUE.flatmap(new ifinternalfunction(208, 207, this, env, globals));
          break;
        case 210:
          result = (env.lookupVariable(SymbolRegistry.AdjustSegSize).apply(env.lookupVariable(SymbolRegistry.AppendSegment).apply(env.lookupVariable(SymbolRegistry.Seg).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.PadElem).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolRegistry.Size).crossCons(env.lookupVariable(SymbolRegistry.PadElem).crossCons(Compound.nil))), null, globals));
          break;
        case 207:
          result = Globals.FALSE;
          break;
        case 208:
          result = env.lookupVariable(SymbolRegistry.Seg);
          break;
      }
      return result;
    }
    
    /// <summary>
    /// Closure 3. It undoes ExpandDefinition by restoring the processing function, InsideFunction,
    /// CurrentMethod and CurrentSection from their Old* copies and lowering FunctionLevel. Each
    /// Old* variable holds only the latest saved value, so this restores whatever the most recent
    /// closure-2 call saved.
    /// </summary>
    public Flowable RunFinalBindings(Environment env, Globals globals)
    {
      // Each step is forced with forceAllSolutions and its result discarded. Only the change to St
      // or to the environment matters before the next step reads those variables.
      MUtils.the_sexecuting(SymbolRegistry.SetProcessingFunction, env.lookupVariable(SymbolRegistry.St)).apply((env.lookupVariable(SymbolRegistry.OldMethodName).crossCons(Compound.nil)), null, globals).forceAllSolutions();
      // FunctionLevel drops by the same LevelIncrement that ExpandDefinition adds. A level n
      // becomes n plus LevelIncrement on entry and returns to n here.
      env.setVariable(SymbolRegistry.FunctionLevel, env.lookupVariable(SymbolRegistry.Minus).apply((env.lookupVariable(SymbolRegistry.FunctionLevel).crossCons(ResourceStrings.LevelIncrement.crossCons(Compound.nil))), null, globals)).forceAllSolutions();
      env.setVariable(SymbolRegistry.InsideFunction, env.lookupVariable(SymbolRegistry.OldInsideFunction)).forceAllSolutions();
      env.setVariable(SymbolRegistry.CurrentMethod, env.lookupVariable(SymbolRegistry.OldMethod)).forceAllSolutions();
      env.setVariable(SymbolRegistry.CurrentSection, env.lookupVariable(SymbolRegistry.OldSection)).forceAllSolutions();
      // The result is that of the final setVariable; CurrentClassNameForLog is copied from
      // CurrentClassName, as it is on entry.
      return env.setVariable(SymbolRegistry.CurrentClassNameForLog, env.lookupVariable(SymbolRegistry.CurrentClassName));
    }
    
    /// <summary>
    /// Closure 2, run with no arguments. Saving must come first: the processing function,
    /// CurrentMethod, CurrentSection and InsideFunction are copied into Old* variables before they
    /// are overwritten. Then CurrentMethod becomes Self, FunctionLevel rises by LevelIncrement,
    /// InsideFunction becomes TRUE and NewVarCountersLocal gets a fresh Bag.
    /// </summary>
    public Flowable ExpandDefinition(Environment env, Globals globals)
    {
      // This read of St's processing function must come before SetProcessingFunction replaces it
      // with NameSymbol.
      env.setVariable(SymbolRegistry.OldMethodName, MUtils.the_sexecuting(SymbolRegistry.ProcessingFunction, env.lookupVariable(SymbolRegistry.St))).forceAllSolutions();
      MUtils.the_sexecuting(SymbolRegistry.SetProcessingFunction, env.lookupVariable(SymbolRegistry.St)).apply((env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil)), null, globals).forceAllSolutions();
      env.setVariable(SymbolRegistry.OldMethod, env.lookupVariable(SymbolRegistry.CurrentMethod)).forceAllSolutions();
      env.setVariable(SymbolRegistry.OldSection, env.lookupVariable(SymbolRegistry.CurrentSection)).forceAllSolutions();
      env.setVariable(SymbolRegistry.CurrentMethod, env.lookupVariable(SymbolRegistry.Self)).forceAllSolutions();
      env.setVariable(SymbolRegistry.FunctionLevel, env.lookupVariable(SymbolRegistry.Plus).apply((env.lookupVariable(SymbolRegistry.FunctionLevel).crossCons(ResourceStrings.LevelIncrement.crossCons(Compound.nil))), null, globals)).forceAllSolutions();
      // InsideFunction is saved before being forced to TRUE; swapping the two steps would save
      // TRUE and lose the old value.
      env.setVariable(SymbolRegistry.OldInsideFunction, env.lookupVariable(SymbolRegistry.InsideFunction)).forceAllSolutions();
      env.setVariable(SymbolRegistry.InsideFunction, Globals.TRUE).forceAllSolutions();
      env.setVariable(SymbolRegistry.NewVarCountersLocal, env.lookupVariable(SymbolRegistry.Bag).apply(Compound.nil, null, globals)).forceAllSolutions();
      // CurrentSection is StringAppend(RenameIfNeeded(name, kind, prefixed name), OpenParen,
      // ParamListToString(Params, EmptyText), CloseParen). Kind comes from labels 241/242 and the
      // prefix from labels 243/244. Example: outside a class with name f, the prefixed name is
      // EmptyText then f, and the section is RenameIfNeeded's result, OpenParen, the parameter
      // text and CloseParen.
      env.setVariable(SymbolRegistry.CurrentSection, env.lookupVariable(SymbolRegistry.StringAppend).apply((env.lookupVariable(SymbolRegistry.RenameIfNeeded).apply((env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(env.lookupVariable(SymbolRegistry.IsEqual).apply((env.lookupVariable(SymbolRegistry.ReturnType).crossCons(env.lookupVariable(SymbolRegistry.DollarConstructor).apply(Compound.nil, null, globals).crossCons(Compound.nil))), null, globals).flatmap(new ifinternalfunction(242, 241, this, env, globals)).crossCons((env.lookupVariable(SymbolRegistry.StringAppend).apply((env.lookupVariable(SymbolRegistry.InsideClass).flatmap(new ifinternalfunction(244, 243, this, env, globals)).crossCons(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil))), null, globals)).crossCons(Compound.nil)))), null, globals).crossCons(ResourceStrings.OpenParen.crossCons(env.lookupVariable(SymbolRegistry.ParamListToString).apply(env.lookupVariable(SymbolRegistry.Params).crossCons(ResourceStrings.EmptyText.crossCons(Compound.nil)), null, globals).crossCons(ResourceStrings.CloseParen.crossCons(Compound.nil))))), null, globals)).forceAllSolutions();
      env.setVariable(SymbolRegistry.CurrentClassNameForLog, env.lookupVariable(SymbolRegistry.CurrentClassName)).forceAllSolutions();
      // The returned value is this assignment of CompleteMethodName, built by labels 245/246.
      return env.setVariable(SymbolRegistry.CompleteMethodName, env.lookupVariable(SymbolRegistry.InsideClass).flatmap(new ifinternalfunction(246, 245, this, env, globals)));
    }
    
    /// <summary>
    /// Closure 1 accepts exactly one argument, and AMHelper.isType must report it as a Scope; it is
    /// bound as Sco. No argument, several arguments or a non-Scope argument give the empty stream,
    /// and apply then handles the call as unmatched.
    /// </summary>
    public Flowable MatchSingleArgument(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp != Compound.nil && exp.rest() == Compound.nil)
      {
        if (AMHelper.isType(SymbolRegistry.Scope, exp.head(), env, globals)) cframe = cframe.addBinding(new Binding(SymbolRegistry.Sco, exp.head())); else return KStream.theEmptyStream;
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Main rule for closure 1, with Sco bound. It makes a local scope, derives FunType, gets the
    /// argument types and sizes them to Params, then binds each parameter while collecting default
    /// assignments. Next it types the defaults and Body with TyperCurrentFuncName set to the name,
    /// records the scope and resets the proc scope. Finally it may join MyType with an ancestor's
    /// member type and returns MyType.
    /// </summary>
    public Flowable ExpandBody(Environment env, Globals globals)
    {
      (env.defineVariable(SymbolRegistry.NewScope, env.lookupVariable(SymbolRegistry.IsEqual).apply(env.lookupVariable(SymbolRegistry.TyperCurrentFuncName).crossCons(ResourceStrings.EmptyText.crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(214, 213, this, env, globals)))).forceAllSolutions();
      // TyperCurrentProcScope points at the new scope while parameters, defaults and Body are
      // typed, and is set back to TyperCurrentModuleScope afterwards.
      env.setVariable(SymbolRegistry.TyperCurrentProcScope, env.lookupVariable(SymbolRegistry.NewScope)).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.Proc, env.lookupVariable(SymbolRegistry.AmpFunction).apply(env.lookupVariable(SymbolRegistry.RemovePropPrefix).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.FunType, MUtils.the_sexecuting(SymbolRegistry.BoundTo, env.lookupVariable(SymbolRegistry.Sco)).apply(env.lookupVariable(SymbolRegistry.Proc).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.ArgsList, ExpandIfForm(env, globals))).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.ArgUno, Compound.nil)).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.VarRest, Compound.nil)).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.DefArgValueAssignments, env.lookupVariable(SymbolRegistry.Segment).apply(Compound.nil, null, globals))).forceAllSolutions();
      // ArgsList is padded or cut to the length of Params, with ColonBang(ColonEmpty()) as filler,
      // because ExpandFrameBindings takes one ArgsList item for each parameter. Example: 3
      // parameters and 1 argument type gain two fillers; 1 parameter and 3 argument types keep
      // only the first.
      env.setVariable(SymbolRegistry.ArgsList, env.lookupVariable(SymbolRegistry.AdjustSegSize).apply(env.lookupVariable(SymbolRegistry.ArgsList).crossCons(env.lookupVariable(SymbolRegistry.SegmentLength).apply(env.lookupVariable(SymbolRegistry.Params).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.ColonBang).apply(env.lookupVariable(SymbolRegistry.ColonEmpty).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil))), null, globals)).forceAllSolutions();
      // The per-parameter steps change ArgsList, ArgUno, VarRest and DefArgValueAssignments with
      // setVariable rather than defineVariable, so they update the variables defined just above.
      ExpandScope(env, globals).forceAllSolutions();
      // ProcessingSub is TRUE, and TyperCurrentFuncName holds the function name, only while the
      // defaults and Body go through ToTypeStar. The previous name is kept in a locally defined
      // OldMethodName and put back afterwards.
      env.setVariable(SymbolRegistry.ProcessingSub, Globals.TRUE).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.OldMethodName, env.lookupVariable(SymbolRegistry.TyperCurrentFuncName))).forceAllSolutions();
      env.setVariable(SymbolRegistry.TyperCurrentFuncName, env.lookupVariable(SymbolRegistry.NameSymbol)).forceAllSolutions();
      // The collected default assignments are typed as one $block before Body, both in
      // TyperCurrentProcScope.
      env.lookupVariable(SymbolRegistry.ToTypeStar).apply(env.lookupVariable(SymbolRegistry.DollarBlock).apply(env.lookupVariable(SymbolRegistry.DefArgValueAssignments).crossAppend(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.TyperCurrentProcScope).crossCons(Compound.nil)), null, globals).forceAllSolutions();
      env.lookupVariable(SymbolRegistry.ToTypeStar).apply(env.lookupVariable(SymbolRegistry.Body).crossCons(env.lookupVariable(SymbolRegistry.TyperCurrentProcScope).crossCons(Compound.nil)), null, globals).forceAllSolutions();
      env.setVariable(SymbolRegistry.TyperCurrentFuncName, env.lookupVariable(SymbolRegistry.OldMethodName)).forceAllSolutions();
      env.setVariable(SymbolRegistry.ProcessingSub, Globals.FALSE).forceAllSolutions();
      MUtils.the_sexecuting(SymbolRegistry.RecordLocal, env.lookupVariable(SymbolRegistry.NewScope)).apply(Compound.nil, null, globals).forceAllSolutions();
      // MyType starts as FunType. ExpandCondition may replace it with a joined type, and the
      // return step reads whichever value is current.
      env.setVariable(SymbolRegistry.MyType, env.lookupVariable(SymbolRegistry.FunType)).forceAllSolutions();
      env.setVariable(SymbolRegistry.TyperCurrentProcScope, env.lookupVariable(SymbolRegistry.TyperCurrentModuleScope)).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.AncestorClass, Compound.nil)).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.AncestorName, env.lookupVariable(SymbolRegistry.ExternalGetAncestor).apply(env.lookupVariable(SymbolRegistry.TyperCurrentClassName).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      // AncestorName comes from ExternalGetAncestor(TyperCurrentClassName). This runs before the
      // next step because ExpandSequence, chosen here for a non-null name, is what may set the
      // AncestorClass that the next step tests.
      env.lookupVariable(SymbolRegistry.IsNull).apply(env.lookupVariable(SymbolRegistry.AncestorName).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(228, 227, this, env, globals)).flatmap(new ifinternalfunction(230, 229, this, env, globals)).forceAllSolutions();
      env.lookupVariable(SymbolRegistry.IsNull).apply(env.lookupVariable(SymbolRegistry.AncestorClass).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(236, 235, this, env, globals)).flatmap(new ifinternalfunction(238, 237, this, env, globals)).forceAllSolutions();
      // Returns MyType, wrapped in Dynamic when it is a ColonRest form (labels 239/240).
      return MatchesPattern(env, globals).flatmap(new ifinternalfunction(240, 239, this, env, globals));
    }
    
    /// <summary>
    /// Returns TRUE when MyType's head is a ColonRest functor form and FALSE otherwise. The frame
    /// from the match is not used.
    /// </summary>
    public Flowable MatchesPattern(Environment env, Globals globals)
    {
      Sexp tmp = env.lookupVariable(SymbolRegistry.MyType).getHead();
      Flowable cframe = null;
      Frame init = PairFrame.nil;
      if ((cframe = MatchPattern(tmp, init, env, globals)) != KStream.theEmptyStream) return Globals.TRUE; else
      {
        cframe = PairFrame.nil;
        return Globals.FALSE;
      }
    }
    
    /// <summary>
    /// Any ColonRest form matches here, whatever its operands are; the operands are bound as
    /// segment S and nothing else is checked.
    /// </summary>
    public Flowable MatchPattern(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.ColonRest)) != null) return MatchSequence(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable MatchSequence(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchSegment(exp, exp, cframe, env, globals);
    }
    
    public Flowable MatchSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      // The segment runs from exp to the list end, so S covers every operand.
      cframe = cframe.addBinding(new Binding(SymbolRegistry.S, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    
    /// <summary>
    /// Runs for a non-null AncestorClass. ThisMethod is $id(name), classified with MethodName.
    /// MyDotScope starts as a scope under Sco and is replaced by a scope joining the ancestor's
    /// frame with Sco when GetTypeClassFrame returns non-null. ParentType is ThisMethod typed in
    /// MyDotScope, and MyType becomes ParentType's Joint with ExpandTemplate's result.
    /// </summary>
    public Flowable ExpandCondition(Environment env, Globals globals)
    {
      (env.defineVariable(SymbolRegistry.ThisMethod, env.lookupVariable(SymbolRegistry.DollarId).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      MUtils.the_sexecuting(SymbolRegistry.SetContextClassification, env.lookupVariable(SymbolRegistry.ThisMethod)).apply(env.lookupVariable(SymbolRegistry.MethodName).crossCons(Compound.nil), null, globals).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.MyDotScope, ExpandRepeat(env, globals))).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.ParentFrame, env.lookupVariable(SymbolRegistry.GetTypeClassFrame).apply(env.lookupVariable(SymbolRegistry.AncestorClass).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      // ParentFrame must be defined before this test, and ExpandLoop reads it to build its scope.
      env.lookupVariable(SymbolRegistry.IsNull).apply(env.lookupVariable(SymbolRegistry.ParentFrame).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(232, 231, this, env, globals)).flatmap(new ifinternalfunction(234, 233, this, env, globals)).forceAllSolutions();
      // DotScope is set only after the possible ExpandLoop step, so it receives the final
      // MyDotScope.
      env.setVariable(SymbolRegistry.DotScope, env.lookupVariable(SymbolRegistry.MyDotScope)).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.ParentType, env.lookupVariable(SymbolRegistry.ToTypeStar).apply(env.lookupVariable(SymbolRegistry.ThisMethod).crossCons(env.lookupVariable(SymbolRegistry.MyDotScope).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      return env.setVariable(SymbolRegistry.MyType, MUtils.the_sexecuting(SymbolRegistry.Joint, env.lookupVariable(SymbolRegistry.ParentType)).apply(ExpandTemplate(env, globals).crossCons(Compound.nil), null, globals));
    }
    
    /// <summary>
    /// For a ColonRest form, R is bound to the whole form and its Dynamic is returned. Any other
    /// value is bound as X and returned unchanged, because BindExpressionFrame always yields a
    /// frame.
    /// </summary>
    public Flowable ExpandTemplate(Environment env, Globals globals)
    {
      Sexp tmp = env.lookupVariable(SymbolRegistry.MyType).getHead();
      Flowable cframe = null;
      Frame init = PairFrame.nil;
      if ((cframe = TryMatchCapture(tmp, init, env, globals)) != KStream.theEmptyStream) {env = env.adjoin(cframe.getHeadAsFrame()); return MUtils.the_sexecuting(SymbolRegistry.Dynamic, env.lookupVariable(SymbolRegistry.R));}
      else if ((cframe = BindExpressionFrame(tmp, PairFrame.nil, env, globals)) != KStream.theEmptyStream) {env = env.adjoin(cframe.getHeadAsFrame()); return env.lookupVariable(SymbolRegistry.XSymbol);}
      else return Globals.FALSE;
    }
    
    public Flowable BindExpressionFrame(Sexp expr, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.XSymbol, expr));
      return cframe;
    }
    
    /// <summary>
    /// MatchFunctor checks the ColonRest functor; label 11 then adds R bound to the whole
    /// expression to each frame it yields.
    /// </summary>
    public Flowable TryMatchCapture(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Flowable test = null;
      test = MatchFunctor(exp, cframe, env, globals);
      return test.flatmap(new GenericInternalFunction(this, 11, new object[]{exp, env, globals}));
    }
    
    public Flowable BindSymbolFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.R, exp));
      return cframe;
    }
    
    public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.ColonRest)) != null) return MatchOperands(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable MatchOperands(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return BindSegment(exp, exp, cframe, env, globals);
    }
    
    public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.S, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    
    /// <summary>
    /// The child Environment makes the Sco defined here shadow the outer Sco only inside this
    /// method, while its lookup of Sco still reaches the outer one. The new scope joins ParentFrame
    /// and the outer Sco.
    /// </summary>
    public Flowable ExpandLoop(Environment env, Globals globals)
    {
      env = new Environment(env);
      (env.defineVariable(SymbolRegistry.Sco, env.lookupVariable(SymbolRegistry.LeftArrowDoubleStar).apply(env.lookupVariable(SymbolRegistry.ParentFrame).crossCons(env.lookupVariable(SymbolRegistry.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      // SetOwner receives the shared one-item list in ResourceStrings.SingletonArgs, which is
      // built from SingletonArgsHead on first use and reused afterwards.
      Flowable test = MUtils.the_sexecuting(SymbolRegistry.SetOwner, env.lookupVariable(SymbolRegistry.Sco)).apply(ResourceStrings.SingletonArgs != null ? ResourceStrings.SingletonArgs : ResourceStrings.SingletonArgs = new Compound(ResourceStrings.SingletonArgsHead, Compound.nil), null, globals);
      test.forceAllSolutions();
      return env.lookupVariable(SymbolRegistry.Sco);
    }
    
    /// <summary>
    /// Same as ExpandLoop, except the first operand to LeftArrowDoubleStar is a fresh
    /// LeftArrowStar() instead of ParentFrame.
    /// </summary>
    public Flowable ExpandRepeat(Environment env, Globals globals)
    {
      env = new Environment(env);
      (env.defineVariable(SymbolRegistry.Sco, env.lookupVariable(SymbolRegistry.LeftArrowDoubleStar).apply(env.lookupVariable(SymbolRegistry.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      Flowable test = MUtils.the_sexecuting(SymbolRegistry.SetOwner, env.lookupVariable(SymbolRegistry.Sco)).apply(ResourceStrings.SingletonArgs != null ? ResourceStrings.SingletonArgs : ResourceStrings.SingletonArgs = new Compound(ResourceStrings.SingletonArgsHead, Compound.nil), null, globals);
      test.forceAllSolutions();
      return env.lookupVariable(SymbolRegistry.Sco);
    }
    
    /// <summary>
    /// AmpType(AncestorName) is typed in TyperProjectScope. GetAncestorForMember then gets the
    /// dereferenced type, AmpFunction of the name and nil. Its result becomes AncestorClass, which
    /// ExpandBody tests next.
    /// </summary>
    public Flowable ExpandSequence(Environment env, Globals globals)
    {
      (env.defineVariable(SymbolRegistry.Ancestor, env.lookupVariable(SymbolRegistry.AmpType).apply(env.lookupVariable(SymbolRegistry.AncestorName).crossCons(Compound.nil), null, globals))).forceAllSolutions();
      env.setVariable(SymbolRegistry.Ancestor, env.lookupVariable(SymbolRegistry.ToTypeStar).apply(env.lookupVariable(SymbolRegistry.Ancestor).crossCons(env.lookupVariable(SymbolRegistry.TyperProjectScope).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
      return env.setVariable(SymbolRegistry.AncestorClass, env.lookupVariable(SymbolRegistry.GetAncestorForMember).apply(MUtils.the_sexecuting(SymbolRegistry.Deref, env.lookupVariable(SymbolRegistry.Ancestor)).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.AmpFunction).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).crossCons((Compound.nil).crossCons(Compound.nil))), null, globals));
    }
    
    /// <summary>
    /// The child environment holds the loop cursor: X starts as Fail() and S as Params, and each
    /// pass takes one item from S.
    /// </summary>
    public Flowable ExpandScope(Environment env, Globals globals)
    {
      env = new Environment(env);
      (env.defineVariable(SymbolRegistry.XSymbol, env.lookupVariable(SymbolRegistry.Fail).apply(Compound.nil, null, globals))).forceAllSolutions();
      (env.defineVariable(SymbolRegistry.S, env.lookupVariable(SymbolRegistry.Params))).forceAllSolutions();
      return ExpandBlock(env, globals);
    }
    
    /// <summary>
    /// Runs SafeExpand for its side effects only and returns nil whatever happened.
    /// </summary>
    public Flowable ExpandBlock(Environment env, Globals globals)
    {
      env = new Environment(env);
      SafeExpand(env, globals).forceAllSolutions();
      return Compound.nil;
    }
    
    /// <summary>
    /// Only a throw whose type equals the quoted End is absorbed, and its contents become the
    /// result; any other thrown value propagates to the caller.
    /// </summary>
    public Flowable HandleUserThrow(UserThrownKablokException c, Environment env, Globals globals)
    {
      if (MatchQuotedKeyword(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) throw(c);
      return c.getContents();
    }
    
    /// <summary>
    /// Streams with zero or one item pass through unchanged. A longer stream is rebuilt as its
    /// first item interleaved with a promise (label 10) that takes the tail under the same End
    /// handling, so a throw while forcing a later item is treated like one during the first.
    /// </summary>
    public Flowable InterleaveResult(Flowable result, Environment env, Globals globals)
    {
      if ((result == KStream.theEmptyStream) || (result.isSingletonStream())) return result;
      Sexp first = result.getHead();
      return first.interleave(new GenericPromise(this, 10, new object[]{result, env, globals}));
    }
    
    public Flowable SafeExpand(Environment env, Globals globals)
    {
      Flowable cframe = null; Flowable handled = null;
      // A throw from the loop skips InterleaveResult; otherwise the loop's result goes through it.
      try {cframe = LoopUntilDone(env, globals);} catch (UserThrownKablokException c) {handled = HandleUserThrow(c, env, globals);}
      if (handled == null) handled = InterleaveResult(cframe, env, globals);
      return handled;
    }
    
    public Flowable MatchQuotedKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Flowable result = null;
      if (!exp.equalp(new QuotedAtom(SymbolRegistry.End))) return KStream.theEmptyStream;
      result = cframe;
      return result;
    }
    
    /// <summary>
    /// continueLoop is never cleared, so the loop leaves only through an exception. SafeExpand
    /// absorbs one whose type is the quoted End, and any other propagates. Each pass tests S and
    /// runs labels 223–226.
    /// </summary>
    public Flowable LoopUntilDone(Environment env, Globals globals)
    {
      bool continueLoop = true;
      while (continueLoop)
        env.lookupVariable(SymbolRegistry.IsEmptySegment).apply(env.lookupVariable(SymbolRegistry.S).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(224, 223, this, env, globals)).flatmap(new ifinternalfunction(226, 225, this, env, globals)).forceAllSolutions();
      return Globals.TRUE;
    }
    
    /// <summary>
    /// Moves the cursor: X gets the first item of S and S its rest, both through setVariable so the
    /// variables defined in ExpandScope change.
    /// </summary>
    public Flowable ExpandLambdaBody(Environment env, Globals globals)
    {
      env = new Environment(env);
      env.setVariable(SymbolRegistry.XSymbol, env.lookupVariable(SymbolRegistry.SegmentFirst).apply(env.lookupVariable(SymbolRegistry.S).crossCons(Compound.nil), null, globals)).forceAllSolutions();
      env.setVariable(SymbolRegistry.S, env.lookupVariable(SymbolRegistry.SegmentRest).apply(env.lookupVariable(SymbolRegistry.S).crossCons(Compound.nil), null, globals)).forceAllSolutions();
      return ExpandFrameBindings(env, globals);
    }
    
    /// <summary>
    /// Handles one parameter X. ArgUno takes the next argument type, and VarRest is ColonRest(X's
    /// type through ToTypeStar in NewScope, the argument form). FunType gets VarRest through
    /// AddArgVar, and NewScope binds AmpId(X's name) to VarRest. Any default is collected, then
    /// ArgsList advances. Example: Params (a b) with ArgsList (t1 t2) pairs a with t1 and leaves
    /// (t2).
    /// </summary>
    public Flowable ExpandFrameBindings(Environment env, Globals globals)
    {
      env.setVariable(SymbolRegistry.ArgUno, env.lookupVariable(SymbolRegistry.SegmentFirst).apply(env.lookupVariable(SymbolRegistry.ArgsList).crossCons(Compound.nil), null, globals)).forceAllSolutions();
      Environment tmpenv = env;
      SymbolAtom symb = SymbolRegistry.VarRest;
      Flowable result = env.lookupVariable(SymbolRegistry.ColonRest);
      Flowable test = env.lookupVariable(SymbolRegistry.ToTypeStar).apply(MUtils.the_sexecuting(SymbolRegistry.TypeSymbol, env.lookupVariable(SymbolRegistry.XSymbol)).crossCons(env.lookupVariable(SymbolRegistry.NewScope).crossCons(Compound.nil)), null, globals);
      // test2 is TRUE when X's type equals $object. A FALSE goes through label 2 to a second
      // comparison with $unresolved, so test2 is true when either comparison holds.
      Flowable test2 = env.lookupVariable(SymbolRegistry.IsEqual).apply(MUtils.the_sexecuting(SymbolRegistry.TypeSymbol, env.lookupVariable(SymbolRegistry.XSymbol)).crossCons(env.lookupVariable(SymbolRegistry.DollarObject).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
      // Example: a type T with argument t gives ColonRest(typed T, ColonBang(t)), while $object
      // gives ColonRest(typed $object, t).
      tmpenv.setVariable(symb, result.apply(test.crossCons(test2.flatmap(new GenericInternalFunction(this, 2, new object [] {env, globals})).flatmap(new ifinternalfunction(216, 215, this, env, globals)).flatmap(new ifinternalfunction(218, 217, this, env, globals)).crossCons(Compound.nil)), null, globals)).forceAllSolutions();
      MUtils.theexecuting(new Compound(SymbolRegistry.Dynamic, new Compound(SymbolRegistry.AddArgVar, Compound.nil)), env.lookupVariable(SymbolRegistry.FunType)).apply(env.lookupVariable(SymbolRegistry.VarRest).crossCons(Compound.nil), null, globals).forceAllSolutions();
      MUtils.the_sexecuting(SymbolRegistry.AddBinding, env.lookupVariable(SymbolRegistry.NewScope)).apply(env.lookupVariable(SymbolRegistry.LeftArrow).apply(env.lookupVariable(SymbolRegistry.AmpId).apply(MUtils.the_sexecuting(SymbolRegistry.NameSymbol, env.lookupVariable(SymbolRegistry.XSymbol)).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.VarRest).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
      ExpandSubforms(env, globals).forceAllSolutions();
      return env.setVariable(SymbolRegistry.ArgsList, env.lookupVariable(SymbolRegistry.SegmentRest).apply(env.lookupVariable(SymbolRegistry.ArgsList).crossCons(Compound.nil), null, globals));
    }
    
    /// <summary>
    /// A $param form for X has its parts bound and ExpandTail records any default. For any other
    /// shape nil is returned and no assignment is added. Only the first frame of the match stream
    /// is used.
    /// </summary>
    public Flowable ExpandSubforms(Environment env, Globals globals)
    {
      Sexp tmp = env.lookupVariable(SymbolRegistry.XSymbol).getHead();
      Flowable cframe = null;
      Frame init = PairFrame.nil;
      if ((cframe = MatchTailFunctor(tmp, init, env, globals)) != KStream.theEmptyStream) {env = env.adjoin(cframe.getHeadAsFrame()); return ExpandTail(env, globals);}
      else return Compound.nil;
    }
    
    /// <summary>
    /// DefaultVal must be defined before labels 219–222 test it; those labels add the assignment
    /// only for a non-null value.
    /// </summary>
    public Flowable ExpandTail(Environment env, Globals globals)
    {
      (env.defineVariable(SymbolRegistry.DefaultVal, ExpandHead(env, globals))).forceAllSolutions();
      return env.lookupVariable(SymbolRegistry.IsNull).apply(env.lookupVariable(SymbolRegistry.DefaultVal).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(220, 219, this, env, globals)).flatmap(new ifinternalfunction(222, 221, this, env, globals));
    }
    
    /// <summary>
    /// Inits, bound by the $param match, is a segment. Its first item must be a $$init form whose
    /// single operand becomes the default. An empty Inits gives nil.
    /// </summary>
    public Flowable ExpandHead(Environment env, Globals globals)
    {
      Sexp tmp = env.lookupVariable(SymbolRegistry.Inits).getHead();
      Flowable cframe = null;
      Frame init = PairFrame.nil;
      if ((cframe = MatchSegmentHead(tmp, init, env, globals)) != KStream.theEmptyStream) {env = env.adjoin(cframe.getHeadAsFrame()); return env.lookupVariable(SymbolRegistry.InitExpression);}
      else return Compound.nil;
    }
    
    public Flowable MatchSegmentHead(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp is SegmentAtom) return MatchSegmentItems(((SegmentAtom)exp).segmentValue(), cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// An empty segment fails. Otherwise the first item must be a $$init form, and label 9 binds
    /// the remaining items as Rest.
    /// </summary>
    public Flowable MatchSegmentItems(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {Flowable test = MatchHeadFunctor(exp.head(), cframe, env, globals);
      return test.flatmap(new GenericInternalFunction(this, 9, new object[]{exp.rest(), env, globals}));}
      else return KStream.theEmptyStream;
    }
    
    public Flowable BindHeadSegment(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return BindHeadSegmentValue(exp, exp, cframe, env, globals);
    }
    
    public Flowable BindHeadSegmentValue(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.Rest, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    
    public Flowable MatchHeadFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarInit)) != null) return MatchSingleHead(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// Exactly one operand is allowed; it becomes InitExpression.
    /// </summary>
    public Flowable MatchSingleHead(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil && exp.rest() == Compound.nil)
      {
        cframe = cframe.addBinding(new Binding(SymbolRegistry.InitExpression, exp.head()));
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    public Flowable MatchTailFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DollarParam)) != null) return MatchTailOperands(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable MatchTailOperands(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchPairs(exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Two readings of the $param operands are interleaved. In one, the head is a mode marker that
    /// is consumed, and label 8 sets IsInOut TRUE. In the other, nothing is consumed and IsInOut is
    /// FALSE. Example: ((in) T x) yields type T and name x with IsInOut TRUE, and also type (in),
    /// name T and DimensionOpt [x] with IsInOut FALSE.
    /// </summary>
    public Flowable MatchPairs(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      // With no operands, BindPairTriple gets only the FALSE flag and fails at the type step.
      if (Compound.nil == exp) return BindPairTriple(new Compound (Globals.FALSE, exp), cframe, env, globals);
      Flowable test = MatchPairHead(exp.head(), cframe, env, globals);
      if (test != KStream.theEmptyStream) return test.flatmap(new GenericInternalFunction(this, 8, new object[]{exp, env, globals})).interleave(BindPairTriple(new Compound(Globals.FALSE, exp), cframe, env, globals));
      return BindPairTriple(new Compound(Globals.FALSE, exp), cframe, env, globals);
    }
    
    public Flowable MatchPairHead(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchFormHead(exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Binds the flag, the type and the name in order. A list too short for all three gives the
    /// empty stream, and the rest goes to MatchRemainder.
    /// </summary>
    public Flowable BindPairTriple(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) {cframe = cframe.addBinding(new Binding(SymbolRegistry.IsInOut, exp.head())); exp = exp.rest();} else return KStream.theEmptyStream;
      if (exp != Compound.nil) {cframe = cframe.addBinding(new Binding(SymbolRegistry.TypeSymbol, exp.head())); exp = exp.rest();} else return KStream.theEmptyStream;
      if (exp != Compound.nil) {cframe = cframe.addBinding(new Binding(SymbolRegistry.NameSymbol, exp.head())); exp = exp.rest();} else return KStream.theEmptyStream;
      return MatchRemainder(exp, exp, cframe, env, globals);
    }
    
    /// <summary>
    /// DimensionOpt is the run from iseg up to exp, and the rest must match as Inits; the shortest
    /// prefix is tried first. tmpseg is already bound, and setEnd moves its end as exp advances, so
    /// the bound segment grows with the loop. Example: (d ($$init e)) fails with an empty prefix,
    /// then gives DimensionOpt [d] and Inits [($$init e)].
    /// </summary>
    public Flowable MatchRemainder(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Frame tmpframe = cframe;
      Flowable test = null;
      SegmentAtom tmpseg = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(SymbolRegistry.DimensionOpt, tmpseg));
      for(;exp != Compound.nil; exp = exp.rest(), tmpseg.setEnd(exp))
      if ((test = MatchItem(exp, cframe, env, globals)) != KStream.theEmptyStream)
      return test.interleave(new GenericPromise(this, 7, new object[]{exp, iseg, tmpframe, env, globals}));
      return MatchItem(exp, cframe, env, globals);
    }
    
    public Flowable MatchItem(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchItems(exp, exp, cframe, env, globals);
    }
    
    /// <summary>
    /// Inits is the run from iseg to exp. Every remaining item must be a $$init form with the same
    /// operand, and success comes only when the list is used up. The returned frame is cframe with
    /// Inits; the InitExpression bindings gathered in saveframe are not included.
    /// </summary>
    public Flowable MatchItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      Flowable test = null;
      Frame saveframe = cframe;
      SegmentAtom tmpseg = new SegmentAtom(iseg, exp);
      cframe = cframe.addBinding(new Binding(SymbolRegistry.Inits, tmpseg));
      for(;exp != Compound.nil; tmpseg.setEnd(exp))
      if ((test = MatchItemHead(exp.head(), saveframe, env, globals)) != KStream.theEmptyStream)
      {
        exp = exp.rest();
        // A single frame is folded in and the loop goes on. A stream of several frames hands each
        // one to label 6, which continues from the next item.
        if (test.isSingletonStream()) saveframe = test.getHeadAsFrame(); else return test.flatmap(new GenericInternalFunction(this, 6, new object[]{exp, iseg, env, globals}));
      }
      else return FinishMatch(exp, cframe, env, globals);
      return FinishMatch(exp, cframe, env, globals);
    }
    
    public Flowable MatchItemHead(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchItemFunctor(exp, cframe, env, globals);
    }
    
    public Flowable FinishMatch(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream;
    }
    
    public Flowable MatchItemFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.DoubleDollarInit)) != null) return MatchSingleItem(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// The first $$init binds InitExpression, and later ones must be equalp to it. Example: ($$init
    /// 0) ($$init 0) matches, but ($$init 0) ($$init 1) fails at the second item.
    /// </summary>
    public Flowable MatchSingleItem(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil && exp.rest() == Compound.nil)
      {
        if (cframe.getValue(SymbolRegistry.InitExpression) != null)
        {
          if (!cframe.getBinding(SymbolRegistry.InitExpression).firstValue().equalp(exp.head())) return KStream.theEmptyStream;
          exp = exp.rest();
        }
        else {cframe = cframe.addBinding(new Binding(SymbolRegistry.InitExpression, exp.head())); exp = exp.rest();}
        return cframe;
      }
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// The mode marker must be an InSymbol, OutSymbol or InOutSymbol form with no operands. They
    /// are tried in that order through interleaved promises 4 and 3, and label 5 binds InOut to the
    /// marker that matched.
    /// </summary>
    public Flowable MatchFormHead(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Flowable test = null;
      test = MatchFormBody(exp, cframe, env, globals);
      return test.flatmap(new GenericInternalFunction(this, 5, new object[]{exp, env, globals}));
    }
    
    public Flowable BindFormFrame(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.InOut, exp));
      return cframe;
    }
    
    public Flowable MatchFormBody(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      Frame tmp = cframe;
      Flowable test = null;
      test = MatchFormKeyword(exp, cframe, env, globals);
      return test.interleave(new GenericPromise(this, 4, new object[]{exp, tmp, env, globals}));
    }
    
    public Flowable MatchFormItem(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchFormFunctor(exp, cframe, env, globals);
    }
    
    public Flowable MatchFormTail(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      return MatchFormEnd(exp, cframe, env, globals);
    }
    
    public Flowable MatchFormFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.InOutSymbol)) != null) return FinishFormMatch(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable FinishFormMatch(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream;
    }
    
    public Flowable MatchFormEnd(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.OutSymbol)) != null) return FinishFormEnd(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable FinishFormEnd(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream;
    }
    
    public Flowable MatchFormKeyword(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.InSymbol)) != null) return FinishFormKeyword(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable FinishFormKeyword(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp == Compound.nil) return cframe; else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// A symbolic argument throws, since only a constant can be tested. FALSE moves on to comparing
    /// X's type with $unresolved, and label 1 checks that result. Any other value is returned as it
    /// is.
    /// </summary>
    public Flowable ReduceFalseCondition(Sexp arg, Environment env, Globals globals)
    {
      if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
      if (arg == Globals.FALSE)
        return (env.lookupVariable(SymbolRegistry.IsEqual).apply(MUtils.the_sexecuting(SymbolRegistry.TypeSymbol, env.lookupVariable(SymbolRegistry.XSymbol)).crossCons(env.lookupVariable(SymbolRegistry.DollarUnresolved).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this, 1, new object[]{env, globals})));
      return (arg);
    }
    
    /// <summary>
    /// Requires a non-symbolic value and returns it. The FALSE case and the fall-through give the
    /// same value.
    /// </summary>
    public Flowable ReduceConstantCondition(Sexp arg, Environment env, Globals globals)
    {
      if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
      if (arg == Globals.FALSE) return Globals.FALSE;
      return (arg);
    }
    
    /// <summary>
    /// FunType's head must be a ColonRest form whose operands are exactly two ColonArrow forms,
    /// bound as S0 and S1. Then the Args(GivenArgs) result from FunType's Dynamic is returned.
    /// Otherwise Throw is called with the quoted NotFound and a one-item segment holding the name.
    /// </summary>
    public Flowable ExpandIfForm(Environment env, Globals globals)
    {
      Sexp tmp = env.lookupVariable(SymbolRegistry.FunType).getHead();
      Flowable cframe = null;
      Frame init = PairFrame.nil;
      if ((cframe = MatchQuotedForm(tmp, init, env, globals)) != KStream.theEmptyStream) {env = env.adjoin(cframe.getHeadAsFrame()); return ExpandQuotedResult(env, globals);}
      else {cframe = PairFrame.nil; env = env.adjoin(cframe.getHeadAsFrame()); return env.lookupVariable(SymbolRegistry.Throw).apply(new QuotedAtom(SymbolRegistry.NotFound).crossCons(env.lookupVariable(SymbolRegistry.Segment).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);}
    }
    
    /// <summary>
    /// The result of executing (Dynamic (Args GivenArgs)) against FunType is stored in SubArgs and
    /// returned, and ExpandBody uses it as ArgsList.
    /// </summary>
    public Flowable ExpandQuotedResult(Environment env, Globals globals)
    {
      (env.defineVariable(SymbolRegistry.SubArgs, MUtils.theexecuting(new Compound (SymbolRegistry.Dynamic, new Compound(SymbolRegistry.Args, new Compound(SymbolRegistry.GivenArgs, Compound.nil))), env.lookupVariable(SymbolRegistry.FunType)))).forceAllSolutions();
      return env.lookupVariable(SymbolRegistry.SubArgs);
    }
    
    public Flowable MatchQuotedForm(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.ColonRest)) != null) return MatchQuotedItems(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable MatchQuotedItems(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil) 
      {Flowable test = MatchQuotedOperand(exp.head(), cframe, env, globals);
      return test.flatmap(new GenericInternalFunction(this, 0, new object[]{exp.rest(), env, globals}));}
      else return KStream.theEmptyStream;
    }
    
    public Flowable MatchQuotedSingle(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      if (exp != Compound.nil && exp.rest() == Compound.nil) return MatchQuotedHead(exp.head(), cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable MatchQuotedHead(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.ColonArrow)) != null) return BindQuotedSegment(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable BindQuotedSegment(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return BindQuotedValue(exp, exp, cframe, env, globals);
    }
    
    public Flowable BindQuotedValue(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.S1, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    
    public Flowable MatchQuotedOperand(Sexp exp, Frame cframe, Environment env, Globals globals)
    {
      if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolRegistry.ColonArrow)) != null) return MatchQuotedTail(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
    }
    
    public Flowable MatchQuotedTail(Compound exp, Frame cframe, Environment env, Globals globals)
    {
      return BindQuotedTail(exp, exp, cframe, env, globals);
    }
    
    public Flowable BindQuotedTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
    {
      cframe = cframe.addBinding(new Binding(SymbolRegistry.S0, new SegmentAtom(exp, Compound.nil)));
      return cframe;
    }
    
    /// <summary>
    /// The child environment keeps the new Sco from replacing the outer one. The scope joins a
    /// fresh LeftArrowStar() with Sco, and NameSymbol becomes its owner.
    /// </summary>
    public Flowable ExpandLetForm(Environment env, Globals globals)
    {
      env = new Environment(env);
      (env.defineVariable(SymbolRegistry.Sco, env.lookupVariable(SymbolRegistry.LeftArrowDoubleStar).apply(env.lookupVariable(SymbolRegistry.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(SymbolRegistry.Sco).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      MUtils.the_sexecuting(SymbolRegistry.SetOwner, env.lookupVariable(SymbolRegistry.Sco)).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
      return env.lookupVariable(SymbolRegistry.Sco);
    }
    
    /// <summary>
    /// Same as ExpandLetForm, except the new scope is joined with Sco's Parent instead of Sco
    /// itself.
    /// </summary>
    public Flowable ExpandNamedLet(Environment env, Globals globals)
    {
      env = new Environment(env);
      (env.defineVariable(SymbolRegistry.Sco, env.lookupVariable(SymbolRegistry.LeftArrowDoubleStar).apply(env.lookupVariable(SymbolRegistry.LeftArrowStar).apply(Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(SymbolRegistry.Parent, env.lookupVariable(SymbolRegistry.Sco)).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
      MUtils.the_sexecuting(SymbolRegistry.SetOwner, env.lookupVariable(SymbolRegistry.Sco)).apply(env.lookupVariable(SymbolRegistry.NameSymbol).crossCons(Compound.nil), null, globals).forceAllSolutions();
      return env.lookupVariable(SymbolRegistry.Sco);
    }
    
    /// <summary>
    /// Closure 0 takes exactly three arguments, bound in order as Seg, Size and PadElem. Any other
    /// count gives the empty stream.
    /// </summary>
    public Flowable MatchThreeArguments(Compound exp, Environment env, Globals globals)
    {
      Frame cframe = PairFrame.nil;
      if (exp.Length() == 3) {cframe = cframe.addBinding(new Binding(SymbolRegistry.Seg, exp.head()));
      exp = exp.rest();
      cframe = cframe.addBinding(new Binding(SymbolRegistry.Size, exp.head()));
      exp = exp.rest();
      cframe = cframe.addBinding(new Binding(SymbolRegistry.PadElem, exp.head()));
      exp = exp.rest();
      return cframe;}
      else return KStream.theEmptyStream;
    }
    
    /// <summary>
    /// A Greater test first picks truncation (label 212); otherwise label 211 checks for padding.
    /// </summary>
    public Flowable ExpandIfBranches(Environment env, Globals globals)
    {
      return env.lookupVariable(SymbolRegistry.Greater).apply(env.lookupVariable(SymbolRegistry.SegmentLength).apply(env.lookupVariable(SymbolRegistry.Seg).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolRegistry.Size).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(212, 211, this, env, globals));
    }
    
    /// <summary>
    /// Resumes a stored step by label. state holds the values captured when the step was created,
    /// and arg is the stream item being mapped, which is a frame for the matchers. Labels 0–9 and
    /// 11 continue pattern matches, 1 and 2 reduce the $object/$unresolved test, and 10 forces a
    /// stream tail with End handling.
    /// </summary>
    public override Flowable call(int label, object[] state, Sexp arg)
    {
      Flowable result = null;
      switch(label)
      {case 0: result = MatchQuotedSingle((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
      case 1: result = ReduceConstantCondition(arg, (Environment)state[0], (Globals)state[1]); break;
      case 2: result = ReduceFalseCondition(arg, (Environment)state[0], (Globals)state[1]); break;
      case 3: result = MatchFormItem((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]); break;
      // Label 4 tries the OutSymbol marker, then through label 3 the InOutSymbol marker, both from
      // the frame saved before the InSymbol attempt.
      case 4: result = MatchFormTail((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 3, new object[]{(Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]})); break;
      case 5: result = BindFormFrame((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
      case 6: result = MatchItems((Compound)state[0], (Compound)state[1], (Frame)arg, (Environment)state[2], (Globals)state[3]); break;
      // Label 7 drops one more item, so each retry makes DimensionOpt one item longer.
      case 7: result = MatchRemainder(((Compound)state[0]).rest(), (Compound)state[1], (Frame)state[2], (Environment)state[3], (Globals)state[4]); break;
      // Label 8 puts TRUE in front of the items after the marker, so BindPairTriple reads flag,
      // type and name in that order.
      case 8: result = BindPairTriple(new Compound(Globals.TRUE, ((Compound)state[0]).rest()), (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
      case 9: result = BindHeadSegment((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;
      case 10: Flowable test = null; Flowable handled = null;
      // Label 10 forces the next tail, absorbs an End throw raised there as SafeExpand does, and
      // otherwise continues through InterleaveResult.
      try {test = ((Flowable)state[0]).tail();} catch (UserThrownKablokException c) {handled = HandleUserThrow(c, (Environment)state[1], (Globals)state[2]);} if (handled == null) handled = InterleaveResult(test, (Environment)state[1], (Globals)state[2]); result = handled; break;
      case 11: result = BindSymbolFrame((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]); break;}
      return result;
    }
    
    /// <summary>
    /// Set only by the constructor; it selects which rule body apply runs.
    /// </summary>
    private int closureid = 0;

    public SyntaxRuleClosure(int cid, Environment env, Globals globals): base(env) {closureid = cid;}
    
    /// <summary>
    /// Closures 2 and 3 need no arguments, closure 1 one Scope and closure 0 three arguments.
    /// Closures 2 and 3 run in env with an empty frame adjoined.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
      Flowable result = null, tmp = null;
      switch(closureid)
      {
        case 3:
          if (args == Compound.nil) {tmp = PairFrame.nil; result = RunFinalBindings(env.adjoin(tmp.getHeadAsFrame()), globals);} else tmp = KStream.theEmptyStream;
          break;
        case 2:
          if (args == Compound.nil) {tmp = PairFrame.nil; result = ExpandDefinition(env.adjoin(tmp.getHeadAsFrame()), globals);} else tmp = KStream.theEmptyStream;
          break;
        case 1:
          tmp = MatchSingleArgument(args, env, globals);
          if (tmp != KStream.theEmptyStream) result = ExpandBody(env.adjoin(tmp.getHeadAsFrame()), globals);
          break;
        case 0:
          tmp = MatchThreeArguments(args, env, globals);
          if (tmp != KStream.theEmptyStream) result = ExpandIfBranches(env.adjoin(tmp.getHeadAsFrame()), globals);
          break;
      }
      // For unmatched arguments the call expression decides: CallXOperator gives the empty stream,
      // any other SymbolAtom is returned as it is, and anything else throws
      // OutOfTheLanguageException.
      if (tmp == KStream.theEmptyStream)
      if (exp == SymbolRegistry.CallXOperator) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
      return result;
    }
  }
}
