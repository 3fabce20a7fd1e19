/*
 * Registers a type constructor in the evaluator environment and matches one shape of call
 * expression against it. A match produces frames of bindings as a stream of solutions. The head
 * must be an IdMarker form holding the closing or opening marker. Exactly two arguments must
 * follow: the first is bound to Name and the second to IdSymbol, and the second must itself be an
 * IdMarker form around one string atom, bound to IdName, whose first character equals FirstMarker
 * or SecondMarker and whose remaining characters are bound to Rest. Each successful step passes
 * its frame onward through flatmap or interleave continuations that re-enter the class through
 * call with a numeric label, and any failed check yields the empty stream.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
	[System.Serializable]
		public class SequenceConstructor:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
 
 		
		
		/// <summary>
		/// Binds functor in env to a new instance. The constructor also registers that instance
		/// under VjStatementExpression, so after one call both symbols refer to it.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Install(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)//-1
			{
				return env.defineVariable(functor,new SequenceConstructor(env,globals));
			}		
		
			
		/// <summary>
		/// Runs the two definition stages, applies Myself, then defines the remaining closures,
		/// forcing each stream before the next step.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{

	// DefineSecondStage must run before the lookup of Myself here because that stage is where
	// Myself is defined. Myself is applied to the list built by crossCons from the current value
	// of Self and nil, with null as the second argument. ToType, CalcType, PreProcess and Trans
	// are defined only after this call, so this method has not yet defined them while Myself runs.
	DefineFirstStage(env,globals).forceAllSolutions();DefineSecondStage(env,globals).forceAllSolutions();env.lookupVariable(SymbolConstants.Myself).apply(env.lookupVariable(SymbolConstants.Self).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,
globals).forceAllSolutions();
// BindingClosure indices 0 to 2 are used by the two stages and 3 is used here; PatternClosure
// indices 0 to 2 appear only on these lines.
env.defineVariable(SymbolConstants.ToType,new BindingClosure(3,env,globals));
env.defineVariable(SymbolConstants.CalcType,new PatternClosure(0,env,globals));
env.defineVariable(SymbolConstants.PreProcess,new PatternClosure(1,env,globals));
env.defineVariable(SymbolConstants.Trans,new PatternClosure(2,env,globals));


			}
			
			
		/// <summary>
		/// Defines TSelf and MyType as nil and Myself and Clone as BindingClosure 1 and 2. Every
		/// definition except the last is forced here; the stream of the Clone definition is
		/// returned so that execbody forces it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSecondStage(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
	env.defineVariable(SymbolConstants.TSelf,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
env.defineVariable(SymbolConstants.Myself,new BindingClosure(1,env,globals)).forceAllSolutions();
env.defineVariable(SymbolConstants.MyType,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();


				
				return env.defineVariable(SymbolConstants.Clone,new BindingClosure(2,env,globals));
				
//END

			}
		/// <summary>
		/// Defines TypeKeyword as nil and forces it, then returns the unforced stream of the
		/// GetExpType definition (BindingClosure 0) for execbody to force.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineFirstStage(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
	env.defineVariable(SymbolConstants.TypeKeyword,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();


				return env.defineVariable(SymbolConstants.GetExpType,new BindingClosure(0,env,globals));
				
			}
			
		/// <summary>
		/// The expression must be a non-empty compound whose car is the head form and whose cdr is
		/// the argument list.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{				
				// Matching starts from the empty pair frame, so every binding in a solution is
				// added by this match.
				Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

				
// BEGIN TYPECONSTRUCTOR

if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
// Each frame the head check yields is passed as arg to label 5 in call, which runs
// BindFirstArgument on the argument list with that frame. If the head check yields nothing, the
// argument list is never examined.
return CheckFunctorHead(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,new object[]{
((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,env,globals}));
}
else
{
// A nil expression has no head, so there are no solutions.
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

//END
 
			}
		/// <summary>
		/// Accepts only a two-element argument list. For the arguments (a b), Name is bound to a
		/// and b goes to BindAndContinue. For (a) the remainder is nil, and for (a b c) the
		/// remainder's cdr is not nil, so both yield the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				

// BEGIN /Compound

if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
// addBinding's result is reassigned to cframe; later steps use only the reassigned frame.
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Name,exp.car));
exp=((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr;
}
else
{
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
// Passes only when exactly one element remains after the first argument.
if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return BindAndContinue(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car,cframe,env,globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

//END

			}
		/// <summary>
		/// Binds IdSymbol to the whole second argument before it is examined, so that binding holds
		/// the complete form even though later steps bind parts of it separately.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAndContinue(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
				
// BEGIN /Normal

cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.IdSymbol,exp));
// The frame itself serves as the result stream, which is then flatmapped.
result=cframe;
// Label 4 routes each frame to DispatchFunctorBody together with the same second argument.
return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,4,new object[]{
exp,env,globals}));
//END

			}
		/// <summary>
		/// Target of label 4; forwards to the functor check unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchFunctorBody(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				return CheckFunctorExpression(exp,cframe,env,globals);
			}																						
		/// <summary>
		/// exp is reassigned to the helper's result. A non-null result is cast to a compound whose
		/// cdr is read as the form's argument list; null means the form was rejected.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
// BEGIN SYMBOLCHECK
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.IdMarker))!=null)
{
// The double cast has the same effect as one cast to Compound.
return ExtractSingleArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
}
else
{
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
//END


			}
		/// <summary>
		/// The form must carry exactly one argument; zero or two or more give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
// BEGIN /Compound

if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
// The sole argument is taken from the car.
return BindArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car,cframe,env,globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

//END

			}
		/// <summary>
		/// Binds IdName to the form's argument before its type is checked. If the check fails, the
		/// empty stream is returned and this frame produces no solution.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
				
// BEGIN /Normal

cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.IdName,exp));
result=cframe;
// Label 3 continues with DispatchStringAtom on the same argument and the frame carrying IdName.
return result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,3,new object[]{
exp,env,globals}));
//END

			}
		/// <summary>
		/// Target of label 3; forwards to the string check unchanged.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DispatchStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				return CheckStringAtom(exp,cframe,env,globals);
			}																						
		/// <summary>
		/// Only a StringAtom passes, and its characters are matched as a list through toCharList.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckStringAtom(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
// BEGIN STRINGCHECK

if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)
{
// Character matching starts from the current frame, which already holds Name, IdSymbol and IdName.
return WalkCharList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom)exp).toCharList(),cframe,env,globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

//END


			}
		/// <summary>
		/// An empty string gives a nil character list and so no solution. Otherwise the first
		/// character is tested by MatchHead, and each resulting frame continues through label 2
		/// with the remaining characters.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable WalkCharList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
// BEGIN /Compound

if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return MatchHead(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car,cframe,env,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{
((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,env,globals}));
}
else
{
// The empty-string case.
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}

//END

			}
		/// <summary>
		/// Target of label 2; passes the remaining characters both as the start of the segment and
		/// as iseg.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				return BindSegment(exp,exp,cframe,env,globals);
			}																						
		/// <summary>
		/// The segment runs from exp to nil, so it covers every remaining character. If c0 equals
		/// FirstMarker in the characters c0 c1 c2, Rest becomes a segment over (c1 c2). For a
		/// one-character string exp is nil, and Rest is an empty segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
// The frame with Rest added is returned directly as the result stream; no check can fail at this
// step.
return cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.Rest,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp),((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))));
			}																						
		/// <summary>
		/// Accepts a character equal to FirstMarker or to SecondMarker. Neither alternative adds a
		/// binding.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				// foffset keeps the incoming frame so that the second alternative starts from the
				// same bindings as the first.
				Zenletia.Kablok.Runtime.evaluator.environments.Frame foffset=cframe;


				Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
				
// BEGIN /Disjunction

result=CheckFirstMarker(exp,cframe,env,globals);
// interleave merges the solutions of both alternatives. The promise carries label 1, so call runs
// CheckSecondMarker with the saved frame and the same character.
return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,1,new object[]{
exp,foffset,env,globals}));
//END

			}

		/// <summary>
		/// Target of label 1. Returns the frame unchanged when exp equals SecondMarker under
		/// equalp, and the empty stream otherwise.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckSecondMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
if (! exp.equalp(Markers.SecondMarker)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return cframe;

			}
		/// <summary>
		/// First alternative of MatchHead. It has the same shape but compares against FirstMarker.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFirstMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
if (! exp.equalp(Markers.FirstMarker)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return cframe;

			}
		/// <summary>
		/// Uses the same IdMarker helper check as CheckFunctorExpression, but the accepted form's
		/// argument is tested against markers instead of being treated as a string.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctorHead(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
// BEGIN SYMBOLCHECK
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.IdMarker))!=null)
{
// The helper's non-null result is cast to a compound, and its cdr is taken as the form's argument
// list.
return ExtractSingleHeadArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
}
else
{
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
//END


			}
		/// <summary>
		/// Requires exactly one argument in the head form; anything else gives no solution.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExtractSingleHeadArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
// BEGIN /Compound

if(exp!=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil&&((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr==Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
{
return MatchHeadArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).car,cframe,env,globals);
}
return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

//END

			}
		/// <summary>
		/// Tries the closing marker first and the opening marker through a promise with label 0. No
		/// bindings are added, so a head that passes yields the incoming frame unchanged. From
		/// match, that is the empty frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchHeadArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				// Saves the incoming frame for the deferred alternative, as in MatchHead.
				Zenletia.Kablok.Runtime.evaluator.environments.Frame foffset=cframe;


				Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
				
// BEGIN /Disjunction

result=CheckClosingMarker(exp,cframe,env,globals);
// Label 0 makes call run CheckOpeningMarker on the same argument with the saved frame.
return result.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(this,0,new object[]{
exp,foffset,env,globals}));
//END

			}

		/// <summary>
		/// Target of label 0. Passes the frame through only when exp equals OpeningMarker under
		/// equalp.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckOpeningMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
if (! exp.equalp(Markers.OpeningMarker)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return cframe;

			}
		/// <summary>
		/// First alternative of MatchHeadArgument, comparing against ClosingMarker.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckClosingMarker(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals)
			{
				
if (! exp.equalp(Markers.ClosingMarker)) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
return cframe;

			}

		/// <summary>
		/// Dispatches the continuations created in this class. Labels 0 and 1 come from
		/// GenericPromise, and their frame is read from state[1]. Labels 2 to 5 come from
		/// GenericInternalFunction flatmaps, where state holds the expression, env and globals, and
		/// the frame arrives as arg. The order of each state array must match the object array
		/// built at the call site. An unknown label returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label,object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
switch(label){
		case 0:
		return CheckOpeningMarker((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
		
		case 1:
		return CheckSecondMarker((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
		
		case 2:
		// arg is the frame produced by MatchHead, and state[0] is the list of characters after the
		// first.
		return MatchSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
		
		case 3:
		// arg is the frame carrying IdName, and state[0] is the argument that was bound to IdName.
		return DispatchStringAtom((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
		
		case 4:
		// arg is the frame carrying IdSymbol, and state[0] is the second argument of the call.
		return DispatchFunctorBody((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
		
		case 5:
		// arg is a frame from the head check, and state[0] is the argument list after the head.
		return BindFirstArgument((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)arg),(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
		}return null;
		}		

		
		/// <summary>
		/// Passes CallMarker to the base constructor and stores e and g in inherited fields.
		/// </summary>
		public SequenceConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e,Zenletia.Kablok.Runtime.evaluator.Globals g):base(SymbolConstants.CallMarker) {
			env=e;
			globals=g;
			// type and the name registered on the next line are the same symbol.
			type=SymbolConstants.VjStatementExpression;
			// Every construction registers the new instance in e under VjStatementExpression,
			// including the one made by Install.
			e.defineVariable(SymbolConstants.VjStatementExpression,this);
		}

}
}
