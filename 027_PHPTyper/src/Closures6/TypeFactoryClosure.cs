/*
 * Implements several pattern-matching closures in one class, told apart by the id given to the
 * constructor, which apply switches on. Ids 2 and 3 accept only an empty argument list and call a
 * function looked up in the environment. Id 0 accepts one argument that is the bare functor z12809
 * and returns the value bound to m2644. Id 1 accepts one argument whose functor is m2624 with
 * exactly one argument, binds that whole term to z12761 and runs CreateAndRegister. Each matcher
 * returns either a frame or KStream.theEmptyStream, and apply detects a failed match by comparing
 * references with that empty stream.
 */
namespace PHPTyper.Closures6 {
    [System.Serializable]
    public class TypeFactoryClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
/// <summary>
/// Looks up the value of z13151 in the adjoined environment and applies it to an empty argument
/// list with a null expression marker, returning its stream unchanged.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeSymbol(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.z13151).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}

/// <summary>
/// Builds a one-element argument list by consing the current value of m2644 onto nil, then applies
/// the function bound to m2624 to it; if m2644 holds v, the call is m2624 applied to (v).
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeWithDefaults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2624).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2644)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}

/// <summary>
/// Starts from an empty PairFrame and succeeds only when exp holds exactly one element; nil and
/// lists of two or more elements both yield the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCreateArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return this.MatchCreatePattern(exp.car, f, env, globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Runs the functor check first, then for each frame it yields calls back into call with label 1.
/// The exp stored in state is this method's own parameter, because the reassignment inside
/// MatchCreateFunctor only changes that method's local copy. BindCreateExpression therefore binds
/// the whole term, functor included.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCreatePattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;
matches = this.MatchCreateFunctor(exp, cframe, env, globals);
return matches.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{exp, env, globals}));
}

/// <summary>
/// Adds a binding of z12761 to exp on the received frame and returns the extended frame itself as
/// the stream result. CreateAndRegister later reads z12761 from the environment adjoined with this
/// frame.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindCreateExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
cframe = (Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(KnownSymbols.z12761, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)cframe;
}

/// <summary>
/// wfeFunctorCheckExpression yields null when exp does not have m2624 as its functor; otherwise its
/// result is cast to a compound whose cdr holds the functor's arguments.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCreateFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.m2624)) != (object)null)
return this.MatchCreateFunctorArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Requires exactly one functor argument, as in (m2624 x); the argument itself is not bound, and
/// the incoming frame is passed on unchanged.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCreateFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return (Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe;
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Needs z12761 and m2644 bound in env. It first defines m2772 as the result of applying
/// the_sexecuting(m2766, value of z12761) to the one-element list holding m2644's value, forcing
/// all solutions so the work happens now. Only then does it apply m2760 to (m2772 value, z12761
/// value), again forcing every solution. The order matters because the second call looks up m2772,
/// which must already be defined.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CreateAndRegister(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
{
((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(KnownSymbols.m2772, Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(KnownSymbols.m2766, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.z12761)).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2644)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals) as Zenletia.Kablok.Runtime.evaluator.streams.Flowable)).forceAllSolutions();
((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2760).apply(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2772)).crossCons(((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.z12761)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals) as Zenletia.Kablok.Runtime.evaluator.streams.Flowable).forceAllSolutions();
};
// Returns the value just defined under m2772, read back through lookupVariable.
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2772);
}

/// <summary>
/// Follows the same one-element test as MatchCreateArgument but checks the element against the
/// z12809 functor, with no flatmap or binding step.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGetArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return this.MatchGetFunctor(exp.car, f, env, globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGetFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.z12809)) != (object)null)
return this.MatchGetFunctorArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Unlike MatchCreateFunctorArgs, this accepts only an empty argument list, so (z12809) matches and
/// (z12809 x) fails.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGetFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if ((object)exp == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
return (Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe;
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Ignores globals and returns the environment's current value of m2644, the same value
/// InvokeWithDefaults and CreateAndRegister pass as their single argument.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetDefaults(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2644);
}

/// <summary>
/// Continuation entry reached through GenericInternalFunction; label picks the step, and state
/// holds the values captured when that function was built. Labels 0 and 2 adjoin the head frame of
/// arg to the closure's env and store it in the static InternalFunction.addjoinresult before using
/// it, so that field is overwritten on each such call. Label 1 receives arg as the frame itself,
/// and any other label returns null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result_ = null;
switch(label) {
case 0 : Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
_result_ = this.GetDefaults(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
break;
case 1 : _result_ = this.BindCreateExpression((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1], (Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
break;
case 2 : Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
_result_ = this.CreateAndRegister(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
break; };
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)_result_;
}

/// <summary>
/// cid selects the case that apply runs; globals is not stored, because apply and call receive it
/// again.
/// </summary>
public TypeFactoryClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) {
this.closureid = cid;
}

/// <summary>
/// args is the actual argument list and exp acts as a mode marker. When a match succeeds and exp is
/// z12789, the result is built with flatmap over every matching frame; for any other exp, only the
/// head frame is adjoined and evaluated directly.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result_ = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _internalResult_ = null;
switch (closureid) {
// Ids 3 and 2 take no arguments. The empty PairFrame is recorded as the successful match so the
// failure test after the switch does not fire, and any non-empty args counts as a failed match.
case 3 : if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
_result_ = this.InvokeSymbol(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
}
else
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
case 2 : if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
_result_ = this.InvokeWithDefaults(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
}
else
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
// Id 1 expects one (m2624 x) argument. On success, CreateAndRegister runs once on the first frame,
// or in z12789 mode runs through call label 2 for each frame.
case 1 : _internalResult_ = this.MatchCreateArgument(args, env, globals);
if ((object)_internalResult_ != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if ((object)exp != (object)KnownSymbols.z12789)
_result_ = this.CreateAndRegister(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
else
_result_ = _internalResult_.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2, new object[]{globals}));
break;
// Id 0 expects one bare z12809 argument and yields m2644's value, either once or per frame through
// call label 0.
case 0 : _internalResult_ = this.MatchGetArgument(args, env, globals);
if ((object)_internalResult_ != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if ((object)exp != (object)KnownSymbols.z12789)
_result_ = this.GetDefaults(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
else
_result_ = _internalResult_.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{globals}));
break;
}
// Failure handling is shared by all ids: in z12789 mode a failed match yields the empty stream;
// otherwise a symbol exp is returned as is, and any other exp raises OutOfTheLanguageException.
// For example, id 2 called with one argument and a symbol s as exp returns s.
if ((object)_internalResult_ == (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if ((object)exp == (object)KnownSymbols.z12789)
_result_ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
else if ((object)exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
_result_ = exp;
else
throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
return _result_;
}

/// <summary>
/// Selects which case of apply this instance runs; it is set only by the constructor.
/// </summary>
private int closureid = 0;
    }
}
