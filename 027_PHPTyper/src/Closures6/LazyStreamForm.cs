/*
 * Matches an S-expression against four alternative forms and returns a lazy stream of frames.
 * smatch starts from the empty PairFrame and calls MatchAlternatives. MatchAlternatives tries the
 * first form at once and defers the rest through a chain of GenericPromise objects: label 2 tries
 * the second form and defers label 1, label 1 tries the third form and defers label 0, and label 0
 * tries the fourth. Each step merges its own results with the deferred remainder through
 * interleave. The first and second forms bind KnownSymbols.m2614 to a segment over the argument
 * list, while the third and fourth accept exactly one argument and add no binding.
 */
namespace PHPTyper.Closures6
{
   [System.SerializableAttribute()]
public class LazyStreamForm : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
{
   /// <summary>
   /// The first form's matches are computed eagerly. The other three forms sit inside a promise
   /// labelled 2, so they are evaluated only when that promise reaches call.
   /// </summary>
   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
{
Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame = cframe;

Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstMatches = null;

firstMatches = MatchFirstForm(exp,cframe,env,globals);

Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream = firstMatches;

LazyStreamForm self = this;

// Label 2 selects the second-form case in call, which then chains labels 1 and 0. Starting at any
// other label would skip one or more forms.
int nextLabel = 2;

// The state array must stay in the order exp, frame, env, globals, because call casts state[0]
// through state[3] in that order. savedFrame is the frame passed in, so the deferred forms start
// from the same frame as the first form.
return stream.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(self, nextLabel, new object[]{exp,savedFrame,env,globals}));

}
}

   /// <summary>
   /// These Try methods are thin wrappers that call uses to reach the matching Match method for
   /// each deferred label.
   /// </summary>
   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryFourthForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
{
return MatchFourthForm(exp,cframe,env,globals);

}
}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TryThirdForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
{
return MatchThirdForm(exp,cframe,env,globals);

}
}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable TrySecondForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
{
return MatchSecondForm(exp,cframe,env,globals);

}
}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFourthForm( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

// wfeFunctorCheckExpression returns null when exp lacks the head symbol KnownSymbols.z12627, and
// that case yields the empty stream. Otherwise exp takes its result, which is cast to Compound,
// and the cdr is passed on for the arity check.
if( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12627)) != null ) {
return CheckFourthFormArity( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

} else {
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

}

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFourthFormArity( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

// This check accepts exactly one argument: the list must be non-empty and its tail must be nil.
// Example: for arguments (a), exp is not nil and exp.cdr is nil, so it matches. Both () and (a b)
// give the empty stream.
if( exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) {
// No binding is added here; the incoming frame is returned unchanged as the result.
return cframe;

} else {
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

}

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchThirdForm( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

// This follows the same pattern as the fourth form, except that the head symbol is
// KnownSymbols.m2624.
if( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.m2624)) != null ) {
return CheckThirdFormArity( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

} else {
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

}

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckThirdFormArity( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

if( exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ) {
return cframe;

} else {
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

}

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondForm( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

// The second form uses head KnownSymbols.z12621. Unlike the third and fourth forms it has no arity
// check, so any argument list, including nil, reaches the binding step.
if( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12621)) != null ) {
return BindSecondFormArgs( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

} else {
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

}

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondFormArgs( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

return BindSecondSegment(exp, exp, cframe, env, globals);

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondSegment( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

// Binds KnownSymbols.m2614 to a SegmentAtom running from the start of the argument list up to nil,
// which is the whole list. Example: for arguments (a b), the result is the frame returned by
// cframe.addBinding, carrying m2614 bound to the segment a b. Assigning to cframe changes only the
// local parameter.
return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
{
// The first form has head symbol KnownSymbols.z12617 and is the only form MatchAlternatives tries
// without deferral.
if( (exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z12617)) != null ) {
return BindFirstFormArgs( ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);

} else {
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

}

}
}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstFormArgs( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

return BindFirstSegment(exp, exp, cframe, env, globals);

}

   public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstSegment( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,  Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

// This is the same binding as the second form, so matches from both forms bind m2614 to the whole
// argument list.
return cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding( KnownSymbols.m2614, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
}

   /// <summary>
   /// Runs a deferred step chosen by label, unpacking state as Sexp, Frame, Environment and
   /// Globals. Labels 2 and 1 each try one form and interleave it with a promise for the next lower
   /// label. Label 0 tries only the fourth form and ends the chain.
   /// </summary>
   public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
   {
      Zenletia.Kablok.Runtime.evaluator.streams.Flowable result;
      switch( label ){
      case 0:
         result = TryFourthForm(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]), ((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]));
         break;

      case 1:
         // The new promise rebuilds the same four-element state array, so label 0 gets identical
         // inputs.
         result = (TryThirdForm(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 0,new object[]{((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])}));
         break;

      case 2:
         result = (TrySecondForm(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3]))).interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this, 1,new object[]{((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1]),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[3])}));
         break;

      default:
         // Any label other than 0, 1 and 2 yields null, not the empty stream.
         result = null;
         break;
      }

      return result;
   }
}
/// <summary>
/// Stores env and globals and sets type to KnownSymbols.m2864. The constructor also defines m2864
/// in env bound to this instance, so creating one changes that environment.
/// </summary>
public LazyStreamForm(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {this.env = e;
this.globals = g;
this.type = KnownSymbols.m2864;
this.env.defineVariable(KnownSymbols.m2864, this);}
public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable smatch( Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,  Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals  )
{

Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;

// Matching starts from the empty PairFrame, so the only bindings in a result are the ones the
// forms add.
Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

matches = MatchAlternatives(exp, emptyFrame, env, globals);
return matches;
}
}
}
