/*
 * Groups several small closures in one class, told apart by the id given to the constructor, which
 * apply switches on. Id 3 yields Globals.TRUE only for a single argument that is the bare functor
 * z13151. Id 2 yields Globals.FALSE for any single argument. Ids 1 and 0 take no arguments and
 * call functions looked up in the environment. When a match fails, apply compares by reference
 * with KStream.theEmptyStream and returns the empty stream, returns the symbol exp itself, or
 * throws OutOfTheLanguageException.
 */
namespace PHPTyper.Closures6 {
    [System.Serializable]
    public class TypeTestClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
/// <summary>
/// Succeeds only on a one-element list, whose element is then checked against z13151; nil or longer
/// lists give the empty stream.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTestArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return this.MatchTestFunctor(exp.car, f, env, globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// A null from wfeFunctorCheckExpression means the element does not have z13151 as its functor.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTestFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if ((object)(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)KnownSymbols.z13151)) != (object)null)
return this.MatchTestFunctorArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Only an empty argument list passes, so (z13151) matches and (z13151 x) does not.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTestFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if ((object)exp == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
return (Zenletia.Kablok.Runtime.evaluator.environments.Frame)cframe;
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

/// <summary>
/// Ignores both inputs and returns the shared Globals.TRUE object.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnTrue(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
}

/// <summary>
/// Accepts exactly one argument of any shape without inspecting it and returns the empty frame, so
/// no bindings are made.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAnyArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if (((object)exp != (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && ((object)exp.cdr == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
return (Zenletia.Kablok.Runtime.evaluator.environments.Frame)f;
else
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnFalse(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}

/// <summary>
/// Applies the value of z13151 in the environment to an empty argument list, passing null as the
/// expression marker.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeSymbol(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.z13151).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}

/// <summary>
/// The one-element list holding TypeLabels.m3154 is built on first use and cached in
/// TypeLabels.z13155, so later calls pass the same Compound object to the function bound to m2742.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable InvokeWithLabel(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)env.lookupVariable(KnownSymbols.m2742).apply(TypeLabels.z13155 ?? (TypeLabels.z13155 = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)TypeLabels.m3154, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null, globals);
}

/// <summary>
/// Only label 0 is handled: it adjoins the head frame of arg to the closure's env, records that
/// environment in the static InternalFunction.addjoinresult and returns TRUE; any other label
/// yields null.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result_ = null;
switch(label) {
case 0 : Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
_result_ = this.ReturnTrue(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
break; };
return (Zenletia.Kablok.Runtime.evaluator.streams.Flowable)_result_;
}

/// <summary>
/// cid picks the apply case; globals is not stored.
/// </summary>
public TypeTestClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals): base(env) {
this.closureid = cid;
}

/// <summary>
/// exp doubles as a mode marker: z12789 requests a stream over all matching frames, and any other
/// value takes the first frame directly.
/// </summary>
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _result_ = null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable _internalResult_ = null;
switch (closureid) {
// Id 3: in z12789 mode each matching frame maps to TRUE through call label 0; otherwise TRUE is
// returned directly.
case 3 : _internalResult_ = this.MatchTestArgument(args, env, globals);
if ((object)_internalResult_ != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
if ((object)exp != (object)KnownSymbols.z12789)
_result_ = this.ReturnTrue(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
else
_result_ = _internalResult_.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0, new object[]{globals}));
break;
// Id 2 has no z12789 branch, so it returns FALSE directly in either mode whenever exactly one
// argument is given.
case 2 : _internalResult_ = this.MatchAnyArgument(args, env, globals);
if ((object)_internalResult_ != (object)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
_result_ = this.ReturnFalse(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
break;
// Ids 1 and 0 succeed only on an empty argument list and record the empty PairFrame as the match
// so the failure test after the switch does not fire.
case 1 : if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
_result_ = this.InvokeSymbol(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
}
else
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
case 0 : if ((object)args == (object)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
_result_ = this.InvokeWithLabel(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)_internalResult_.getHead()), globals);
}
else
_internalResult_ = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
}
// For example, id 2 called with two arguments gives the empty stream when exp is z12789, gives the
// symbol back when exp is a symbol, and throws for any other exp.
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
/// Set only in the constructor; selects the case run by apply.
/// </summary>
private int closureid = 0;
    }
}
