/*
 * Implements four rule closures of a typer runtime in one class, chosen by the closure id given at
 * construction. apply checks that exactly one argument was passed, extends the captured
 * environment with a frame binding it to a fixed symbol (or binding nothing), and runs the
 * matching body. A wrong argument count falls back to returning the expression, an empty stream,
 * or an exception. The bodies match values against patterns and constants, chain conditionals
 * through ifmethod labels, and build or update a table held in the environment. Lazy alternatives
 * are GenericPromise objects whose labels are dispatched back through call.
 */
using Zenletia.Kablok.Runtime.builtins;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures5 {
/// <summary>
/// A closure atom whose behaviour is selected by closureid. It is the target both of
/// ifinternalfunction branches, through ifmethod, and of deferred promises, through call, so the
/// label numbers used in the bodies must match the cases in those two switches.
/// </summary>
[System.Serializable]
public class RuleClosure : ClosureAtom {
    /// <summary>
    /// Branch bodies for the conditionals in EvaluateClauses. Each ifinternalfunction is created
    /// with a pair of labels, and the label it passes in selects one case here. Labels 93 to 96
    /// give constant booleans, 97 and 98 form the second test, and 99 and 100 the final outcome. An
    /// unknown label returns null.
    /// </summary>
    public override Flowable ifmethod(int label, Environment env, Globals globals)
    {
        Flowable retVal = null;
        switch (label)
        {
            case 99:
                // Returns the argument bound by BindSingleVariable unchanged.
                retVal = env.lookupVariable(TyperSymbols.XSymbol);
                break;
            case 100:
                // Applies the instance function and updates the last evaluated type; see
                // ApplyAndStoreResult.
                retVal = ApplyAndStoreResult(env, globals);
                break;
            case 97:
                retVal = Globals.FALSE;
                break;
            case 98:
                // Nested conditional: tests the last evaluated type against the instance pattern
                // and turns the outcome into a boolean through labels 94 and 93.
                retVal = MatchesSecondPattern(env, globals).flatmap(new ifinternalfunction(94, 93, this, env, globals));
                break;
            case 95:
                retVal = Globals.TRUE;
                break;
            case 96:
                retVal = Globals.FALSE;
                break;
            case 93:
                retVal = Globals.TRUE;
                break;
            case 94:
                retVal = Globals.FALSE;
                break;
        }

        return retVal;
    }


    /// <summary>
    /// Chooses which body apply runs, 0 to 3; it is set once by the constructor.
    /// </summary>
    private int closureid = 0;

    /// <summary>
    /// env becomes the closure's captured environment through the base class, and every body
    /// adjoins its argument frame onto it.
    /// </summary>
    public RuleClosure(int cid, Environment env, Globals globals) : base(env)
    {
        this.closureid = cid;
    }

    /// <summary>
    /// Each case turns the argument list into a one-binding frame (an empty frame for case 3),
    /// adjoins it to the captured environment and evaluates the body. The frame helpers return the
    /// empty stream when args is not a one-element list.
    /// </summary>
    public override Flowable apply(Compound args, Flowable exp, Globals globals)
    {
        Flowable retVal = null;
        Flowable objectParameters = null;

        // An id outside 0 to 3 leaves both locals null, so the fallback below is skipped and null
        // is returned.
        switch(this.closureid) {
            
            // Case 3 ignores the argument's value; only the count is checked.
            case 3:
                objectParameters = CheckSingleArgument(args, this.env, globals);
                if (objectParameters != KStream.theEmptyStream)
                {
                    retVal = EvaluateFalse(this.env.adjoin(((Frame)(object)objectParameters.getHead())), globals);
                }
                break;
            
            case 2:
                objectParameters = BindSingleVariable(args, this.env, globals);
                if (objectParameters != KStream.theEmptyStream)
                {
                    retVal = EvaluateClauses(this.env.adjoin(((Frame)(object)objectParameters.getHead())), globals);
                }
                break;
            
            case 1:
                objectParameters = BindSingleOperand(args, this.env, globals);
                if (objectParameters != KStream.theEmptyStream)
                {
                    retVal = MatchesOperand(this.env.adjoin(((Frame)(object)objectParameters.getHead())), globals);
                }
                break;
            
            case 0:
                objectParameters = BindSingleResult(args, this.env, globals);
                if (objectParameters != KStream.theEmptyStream)
                {
                    retVal = ExecuteRule(this.env.adjoin(((Frame)(object)objectParameters.getHead())), globals);
                }
                break;
            
        }

        // Argument count mismatch: a call through CallXOperator yields no solutions, a symbol
        // expression is returned as is, and any other expression is rejected. For example, two
        // arguments with exp a SymbolAtom return that symbol.
        if (objectParameters == KStream.theEmptyStream)
           if (exp == TyperSymbols.CallXOperator)
              retVal = KStream.theEmptyStream;
           else if (exp is SymbolAtom)
              retVal = exp;
           else
              throw new OutOfTheLanguageException (exp);

        return retVal;
    }


/// <summary>
/// Accepts exactly one argument without binding it: (a) yields the empty frame, while () or (a b)
/// yield the empty stream.
/// </summary>
public Flowable CheckSingleArgument(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil))
  { 
    return cframe;
  } else {
    return KStream.theEmptyStream; 
  }
}
public Flowable EvaluateFalse(Environment env, Globals globals)
{
  return Globals.FALSE;
}
/// <summary>
/// Binds XSymbol to the sole argument, so (v) gives a frame with XSymbol bound to v; any other
/// length gives the empty stream.
/// </summary>
public Flowable BindSingleVariable(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil))
  { 
    cframe = cframe.addBinding(new Binding(TyperSymbols.XSymbol, ((Compound)exp).car));
    return cframe;
  } else {
    return KStream.theEmptyStream; 
  }
}
/// <summary>
/// Runs three conditionals in sequence through flatmap. The head-pattern test feeds the branch pair
/// 96/95, whose boolean feeds pair 98/97 (which may run the second pattern test), whose result
/// feeds pair 100/99, choosing between ApplyAndStoreResult and returning X.
/// </summary>
public Flowable EvaluateClauses(Environment env, Globals globals)
{
  return MatchesHeadPattern(env, globals).flatmap(new ifinternalfunction(96, 95, this, env, globals)).flatmap(new ifinternalfunction(98, 97, this, env, globals)).flatmap(new ifinternalfunction(100, 99, this, env, globals));
}
/// <summary>
/// Tests whether X is a compound headed by InstanceKeyword. The segment frame built on success is
/// discarded, and only TRUE or FALSE is returned.
/// </summary>
public Flowable MatchesHeadPattern(Environment env, Globals globals)
{
  Sexp exp = env.lookupVariable(TyperSymbols.XSymbol).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchHeadFunctor(exp, cframe, env, globals)) != KStream.theEmptyStream)
  { 
    return Globals.TRUE;
  }
  else
  {
    result = PairFrame.nil;
    return Globals.FALSE;
  }
}
public Flowable MatchHeadFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  // A null result means the functor test failed. Otherwise the result is used as a compound and
  // its cdr, the argument list, is matched.
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null)
  {
    return MatchHeadTail(((Compound)exp).cdr, cframe, env, globals);
  }
  return KStream.theEmptyStream;
}
public Flowable MatchHeadTail(Compound exp, Frame cframe, Environment env, Globals globals)
{
  // The whole tail is matched as one segment, so this step succeeds whenever the functor matched.
  return BindHeadSegment(exp, exp, cframe, env, globals);
}
public Flowable BindHeadSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
  // SSymbol is bound to the segment from exp to the end of the list. For (InstanceKeyword a b) the
  // cdr passed in is (a b), and the segment covers both elements.
  cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, Compound.nil)));
  return cframe;
}
/// <summary>
/// Same test as MatchesHeadPattern, applied to the current value of TyperLastEvaluatedType instead
/// of X.
/// </summary>
public Flowable MatchesSecondPattern(Environment env, Globals globals)
{
  Sexp exp = env.lookupVariable(TyperSymbols.TyperLastEvaluatedType).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = MatchSecondFunctor(exp, cframe, env, globals)) != KStream.theEmptyStream)
  { 
    return Globals.TRUE;
  }
  else
  {
    result = PairFrame.nil;
    return Globals.FALSE;
  }
}
public Flowable MatchSecondFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, TyperSymbols.InstanceKeyword)) != null)
  {
    return MatchSecondTail(((Compound)exp).cdr, cframe, env, globals);
  }
  return KStream.theEmptyStream;
}
public Flowable MatchSecondTail(Compound exp, Frame cframe, Environment env, Globals globals)
{
  return BindSecondSegment(exp, exp, cframe, env, globals);
}
public Flowable BindSecondSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
{
  cframe = cframe.addBinding(new Binding(TyperSymbols.SSymbol, new SegmentAtom(exp, Compound.nil)));
  return cframe;
}
/// <summary>
/// Calls the InstanceKeyword function with two arguments, the last evaluated type and the result of
/// that type's Vbtable member. It stores the result in Ret and then makes it the new last evaluated
/// type. forceAllSolutions runs the define before setVariable reads Ret.
/// </summary>
public Flowable ApplyAndStoreResult(Environment env, Globals globals)
{
  ((Sexp)env.defineVariable(TyperSymbols.Ret, env.lookupVariable(TyperSymbols.InstanceKeyword).apply(env.lookupVariable(TyperSymbols.TyperLastEvaluatedType).crossCons(MUtils.the_sexecuting(TyperSymbols.Vbtable, env.lookupVariable(TyperSymbols.TyperLastEvaluatedType)).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
  env.setVariable(TyperSymbols.TyperLastEvaluatedType, env.lookupVariable(TyperSymbols.Ret)).forceAllSolutions();
  return env.lookupVariable(TyperSymbols.Ret);
}
/// <summary>
/// Binds ClassName to the sole argument, with the same length rule as the other binders.
/// </summary>
public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil))
  { 
    cframe = cframe.addBinding(new Binding(TyperSymbols.ClassName, ((Compound)exp).car));
    return cframe;
  } else {
    return KStream.theEmptyStream; 
  }
}
public Flowable MatchesOperand(Environment env, Globals globals)
{
  return CheckOperandPattern(env, globals);
}
/// <summary>
/// TRUE when ClassName equals any of the five constants, otherwise FALSE; the match frame is not
/// kept.
/// </summary>
public Flowable CheckOperandPattern(Environment env, Globals globals)
{
  Sexp exp = env.lookupVariable(TyperSymbols.ClassName).getHead();
  Flowable result = null;
  Frame cframe = PairFrame.nil;
  if ((result = InterleaveOperandMatches(exp, cframe, env, globals)) != KStream.theEmptyStream)
  { 
    return Globals.TRUE;
  }
  else
  {
    result = PairFrame.nil;
    return Globals.FALSE;
  }
}
/// <summary>
/// Tries the fifth constant now and defers the rest to promise label 3. In call, labels 3, 2, 1 and
/// 0 test the fourth, third, second and first constants in turn. The frame is passed along
/// unchanged.
/// </summary>
public Flowable InterleaveOperandMatches(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  Frame aframe = cframe;
  Flowable cframe1 = null;
  cframe1 = ExpectFifthConstant(exp, cframe, env, globals);
  return cframe1.interleave(new GenericPromise(this, 3, new object[] {exp, aframe, env, globals}));
}
/// <summary>
/// Each Expect...Constant method yields the given frame when exp is equalp to its constant and the
/// empty stream otherwise.
/// </summary>
public Flowable ExpectFirstConstant(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if (!(exp.equalp(AtomConstants.OleTriStateType)))
  {
    return KStream.theEmptyStream;
  }
  return cframe;
}
public Flowable ExpectSecondConstant(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if (!(exp.equalp(AtomConstants.OleOptExclusiveType)))
  {
    return KStream.theEmptyStream;
  }
  return cframe;
}
public Flowable ExpectThirdConstant(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if (!(exp.equalp(AtomConstants.OleHandleType)))
  {
    return KStream.theEmptyStream;
  }
  return cframe;
}
public Flowable ExpectFourthConstant(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if (!(exp.equalp(AtomConstants.OleColorType)))
  {
    return KStream.theEmptyStream;
  }
  return cframe;
}
public Flowable ExpectFifthConstant(Sexp exp, Frame cframe, Environment env, Globals globals)
{
  if (!(exp.equalp(AtomConstants.OleCancelBoolType)))
  {
    return KStream.theEmptyStream;
  }
  return cframe;
}
/// <summary>
/// Binds ArrayType to the sole argument, which ExecuteRule uses in the ControlTypeAttribute and
/// ItemName entries.
/// </summary>
public Flowable BindSingleResult(Compound exp, Environment env, Globals globals)
{
  Frame cframe = PairFrame.nil;
  if ((exp != Compound.nil && ((Compound)exp).cdr == Compound.nil))
  { 
    cframe = cframe.addBinding(new Binding(TyperSymbols.ArrayType, ((Compound)exp).car));
    return cframe;
  } else {
    return KStream.theEmptyStream; 
  }
}
/// <summary>
/// Creates a fresh table by calling LeftArrowStar with no arguments, stores it in Vbtable, then
/// adds seven entries through its AddBinding member and returns the table. Each entry is AddBinding
/// applied to one LeftArrow pair of an AmpId key and a RestKeyword signature built from the type
/// functions in the environment. forceAllSolutions runs each addition before the next.
/// </summary>
public Flowable ExecuteRule(Environment env, Globals globals)
{
  ((Sexp)env.defineVariable(TyperSymbols.Vbtable, env.lookupVariable(TyperSymbols.LeftArrowStar).apply(Compound.nil, null, globals))).forceAllSolutions();
  Flowable id = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id1 = env.lookupVariable(TyperSymbols.LeftArrow);
  Flowable id2 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id3;
  // One-element argument lists are built once and kept in shared AtomConstants fields, so later
  // calls reuse the same compound. CachedCompound14 holds the list (FALSE) and is reused for
  // several Star calls below.
  if (AtomConstants.CachedCompound08 != null)
   id3 = AtomConstants.CachedCompound08;
  else
  {
    id3 = new Compound(AtomConstants.ControlTypeAttribute, Compound.nil);
    AtomConstants.CachedCompound08 = ((Compound)id3);
  }
  // ControlTypeAttribute entry: RestKeyword over Variant() and Bang(ArrayType).
  id.apply(id1.apply(id2.apply(((Compound)id3), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.BangKeyword).apply(env.lookupVariable(TyperSymbols.ArrayType).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
  Flowable[] ids = new Flowable[3];
  ids[0] = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  ids[1] = env.lookupVariable(TyperSymbols.LeftArrow);
  ids[2] = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id4;
  if (AtomConstants.CachedCompound04 != null)
   id4 = AtomConstants.CachedCompound04;
  else
  {
    id4 = new Compound(AtomConstants.NameAttribute, Compound.nil);
    AtomConstants.CachedCompound04 = ((Compound)id4);
  }
  // NameAttribute entry: RestKeyword over two String() results.
  ids[0].apply(ids[1].apply(ids[2].apply(((Compound)id4), null, globals).crossCons(env.lookupVariable(TyperSymbols.RestKeyword).apply(env.lookupVariable(TyperSymbols.StringKeyword).apply(Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.StringKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
  Flowable id6 = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id7 = env.lookupVariable(TyperSymbols.LeftArrow);
  Flowable id8 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id9;
  if (AtomConstants.CachedCompound01 != null)
   id9 = AtomConstants.CachedCompound01;
  else
  {
    id9 = new Compound(AtomConstants.IndexName, Compound.nil);
    AtomConstants.CachedCompound01 = ((Compound)id9);
  }
  // IndexName entry: RestKeyword over two identical Arrow(Star(FALSE), Long()) signatures, id15
  // and the one built inline in the final call.
  Flowable id10 = id8.apply(((Compound)id9), null, globals);
  Flowable id11 = env.lookupVariable(TyperSymbols.RestKeyword);
  Flowable id12 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id13 = env.lookupVariable(TyperSymbols.StarKeyword);
  Flowable id14;
  if (AtomConstants.CachedCompound14 != null)
   id14 = AtomConstants.CachedCompound14;
  else
  {
    id14 = new Compound(Globals.FALSE, Compound.nil);
    AtomConstants.CachedCompound14 = ((Compound)id14);
  }
  Flowable id15 = id12.apply(id13.apply(((Compound)id14), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
  Flowable id16 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id17 = env.lookupVariable(TyperSymbols.StarKeyword);
  Flowable id18;
  if (AtomConstants.CachedCompound14 != null)
   id18 = AtomConstants.CachedCompound14;
  else
  {
    id18 = new Compound(Globals.FALSE, Compound.nil);
    AtomConstants.CachedCompound14 = ((Compound)id18);
  }
  id6.apply(id7.apply(id10.crossCons(id11.apply(id15.crossCons(id16.apply(id17.apply(((Compound)id18), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
  Flowable id19 = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id20 = env.lookupVariable(TyperSymbols.LeftArrow);
  Flowable id21 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id22;
  if (AtomConstants.CachedCompound02 != null)
   id22 = AtomConstants.CachedCompound02;
  else
  {
    id22 = new Compound(AtomConstants.CountName, Compound.nil);
    AtomConstants.CachedCompound02 = ((Compound)id22);
  }
  // The CountName entry has the same shape as IndexName.
  Flowable id23 = id21.apply(((Compound)id22), null, globals);
  Flowable id24 = env.lookupVariable(TyperSymbols.RestKeyword);
  Flowable id25 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id26 = env.lookupVariable(TyperSymbols.StarKeyword);
  Flowable id27;
  if (AtomConstants.CachedCompound14 != null)
   id27 = AtomConstants.CachedCompound14;
  else
  {
    id27 = new Compound(Globals.FALSE, Compound.nil);
    AtomConstants.CachedCompound14 = ((Compound)id27);
  }
  Flowable id28 = id25.apply(id26.apply(((Compound)id27), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
  Flowable id29 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id30 = env.lookupVariable(TyperSymbols.StarKeyword);
  Flowable id31;
  if (AtomConstants.CachedCompound14 != null)
   id31 = AtomConstants.CachedCompound14;
  else
  {
    id31 = new Compound(Globals.FALSE, Compound.nil);
    AtomConstants.CachedCompound14 = ((Compound)id31);
  }
  id19.apply(id20.apply(id23.crossCons(id24.apply(id28.crossCons(id29.apply(id30.apply(((Compound)id31), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
  Flowable id32 = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id33 = env.lookupVariable(TyperSymbols.LeftArrow);
  Flowable id34 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id35;
  if (AtomConstants.CachedCompound05 != null)
   id35 = AtomConstants.CachedCompound05;
  else
  {
    id35 = new Compound(AtomConstants.ItemName, Compound.nil);
    AtomConstants.CachedCompound05 = ((Compound)id35);
  }
  Flowable id36 = id34.apply(((Compound)id35), null, globals);
  Flowable id37 = env.lookupVariable(TyperSymbols.RestKeyword);
  // ItemName entry: its first signature is Arrow(Star(Long(), FALSE), ArrayType), and its second
  // ends in Bang applied to the Dynamic member of a table lookup.
  Flowable id38 = env.lookupVariable(TyperSymbols.ArrowKeyword).apply(env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.ArrayType).crossCons(Compound.nil)), null, globals);
  Flowable id39 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id40 = env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals);
  Flowable id41 = env.lookupVariable(TyperSymbols.BangKeyword);
  SymbolAtom symbol = TyperSymbols.Dynamic;
  // Reads the table being built through its BoundTo member with the ControlTypeAttribute key,
  // which the first addition put there. This entry therefore depends on that addition running
  // earlier.
  Flowable id42 = MUtils.the_sexecuting(TyperSymbols.BoundTo, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id43 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id44;
  if (AtomConstants.CachedCompound08 != null)
   id44 = AtomConstants.CachedCompound08;
  else
  {
    id44 = new Compound(AtomConstants.ControlTypeAttribute, Compound.nil);
    AtomConstants.CachedCompound08 = ((Compound)id44);
  }
  Flowable id46 = id42.apply(id43.apply(((Compound)id44), null, globals).crossCons(Compound.nil), null, globals);
  id32.apply(id33.apply(id36.crossCons(id37.apply(id38.crossCons(id39.apply(id40.crossCons(id41.apply(MUtils.the_sexecuting(symbol, id46).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
  Flowable id47 = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id48 = env.lookupVariable(TyperSymbols.LeftArrow);
  Flowable id49 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id50;
  if (AtomConstants.CachedCompound15 != null)
   id50 = AtomConstants.CachedCompound15;
  else
  {
    id50 = new Compound(AtomConstants.UBoundName, Compound.nil);
    AtomConstants.CachedCompound15 = ((Compound)id50);
  }
  // UBoundName entry: two signatures, Arrow(Star(Long(), FALSE), Long()) and the same again
  // through id57 and id58.
  Flowable id51 = id49.apply(((Compound)id50), null, globals);
  Flowable id52 = env.lookupVariable(TyperSymbols.RestKeyword);
  Flowable id53 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id54 = env.lookupVariable(TyperSymbols.StarKeyword);
  Flowable id55 = id53.apply(id54.apply(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
  Flowable id56 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id57 = env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals);
  Flowable id58 = env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil);
  Flowable id59 = id56.apply(id57.crossCons(id58), null, globals);
  Flowable id60 = id52.apply(id55.crossCons(id59.crossCons(Compound.nil)), null, globals).crossCons(Compound.nil);
  Flowable id61 = id48.apply(id51.crossCons(id60), null, globals);
  id47.apply(id61.crossCons(Compound.nil), null, globals).forceAllSolutions();
  Flowable id63 = MUtils.the_sexecuting(TyperSymbols.AddBinding, env.lookupVariable(TyperSymbols.Vbtable));
  Flowable id64 = env.lookupVariable(TyperSymbols.LeftArrow);
  Flowable id65 = env.lookupVariable(TyperSymbols.AmpId);
  Flowable id66;
  if (AtomConstants.CachedCompound13 != null)
   id66 = AtomConstants.CachedCompound13;
  else
  {
    id66 = new Compound(AtomConstants.LBoundName, Compound.nil);
    AtomConstants.CachedCompound13 = ((Compound)id66);
  }
  // The LBoundName entry is built the same way as UBoundName.
  Flowable id67 = id65.apply(((Compound)id66), null, globals);
  Flowable id68 = env.lookupVariable(TyperSymbols.RestKeyword);
  Flowable id69 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id70 = env.lookupVariable(TyperSymbols.StarKeyword);
  Flowable id71 = id69.apply(id70.apply(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
  Flowable id72 = env.lookupVariable(TyperSymbols.ArrowKeyword);
  Flowable id73 = env.lookupVariable(TyperSymbols.StarKeyword).apply(env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(((Sexp)Globals.FALSE).crossCons(Compound.nil)), null, globals);
  Flowable id74 = env.lookupVariable(TyperSymbols.LongKeyword).apply(Compound.nil, null, globals).crossCons(Compound.nil);
  Flowable id75 = id72.apply(id73.crossCons(id74), null, globals);
  Flowable id76 = id68.apply(id71.crossCons(id75.crossCons(Compound.nil)), null, globals).crossCons(Compound.nil);
  Flowable id77 = id64.apply(id67.crossCons(id76), null, globals);
  id63.apply(id77.crossCons(Compound.nil), null, globals).forceAllSolutions();
  return env.lookupVariable(TyperSymbols.Vbtable);
}
/// <summary>
/// Runs the deferred checks for InterleaveOperandMatches. state holds exp, frame, environment and
/// globals in that order and is forwarded unchanged; arg is not read. Label n tests one constant
/// and interleaves promise n-1, ending at label 0, which has no follow-up.
/// </summary>
public override Flowable call(int label, object[] state, Sexp arg)
{
  Flowable retVal = null;
  switch (label)
  {
    case 0:
      retVal = ExpectFirstConstant((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]);
      break;
    case 1:
      retVal = ExpectSecondConstant((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 0, new object[] {state[0], state[1], state[2], state[3]}));
      break;
    case 2:
      retVal = ExpectThirdConstant((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 1, new object[] {state[0], state[1], state[2], state[3]}));
      break;
    case 3:
      retVal = ExpectFourthConstant((Sexp)state[0], (Frame)state[1], (Environment)state[2], (Globals)state[3]).interleave(new GenericPromise(this, 2, new object[] {state[0], state[1], state[2], state[3]}));
      break;
  }
  return retVal;
}
}
}
