/*
 * Rewrites the expression stored in the environment variable Symbols.z122577 by matching it
 * against fixed Kablok s-expression shapes, choosing one of four behaviours in apply by the
 * closure id given to the constructor. Each rewrite reads the head of z122577's value and expects
 * a SegmentAtom whose first element passes the functor check against Symbols.z122631. It splits
 * that element's arguments into named bindings in a fresh Frame, then builds a new z122631 form
 * from them. It applies the function bound to Symbols.m22578 to that form plus the remaining
 * elements, and stores the result back into z122577. Ids 0, 1 and 2 first call the function bound
 * to Symbols.z122581 with no arguments and hand its results to an ifinternalfunction carrying two
 * ifmethod labels, while id 3 rewrites at once using its single argument. Matching continues
 * lazily through GenericInternalFunction and GenericPromise objects that re-enter the class
 * through call, keyed by small integer labels.
 */
using System;

using Zenletia.Kablok.Runtime;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq
{
	/// <summary>
	/// Closure atom whose behaviour is fixed by closureid. Its small methods are the stages of four
	/// near-identical match-and-rebuild pipelines: first phase, second phase, join and plain
	/// assignment. The pipelines share the same symbol bindings, so a binding renamed in a matcher
	/// must also be renamed in the rebuild expression that looks it up.
	/// </summary>
	[Serializable]
	public class ControlClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		
		/// <summary>
		/// Branch targets for the ifinternalfunction objects built in EvaluateFirstPhase
		/// (2181/2182), EvaluateSecondPhase (2183/2184) and ExpandJoinBody (2185/2186). In each
		/// pair the lower label returns nil and the higher one runs the matching rewrite and writes
		/// its result into z122577. These numbers must stay in step with those constructor calls,
		/// and a label not listed leaves result null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			
			switch(label) { 
						case 2186: result=env.setVariable(Symbols.z122577, ExpandAssignmentWithJoin(env, globals)); break;
						
						case 2185: result=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; break;
						case 2184: result=env.setVariable(Symbols.z122577, ExpandSecondPhase(env, globals)); break;
						
						case 2183: result=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; break;
						case 2182: result=env.setVariable(Symbols.z122577, ExpandFirstPhase(env, globals)); break;
						
						case 2181: result=Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; break;
		}
			return result; 
		}
		
		/// <summary>
		/// Accepts only a one-element argument list: for (x) it returns a fresh frame binding
		/// Symbols.m22808 to x, while () or (x y) give the empty stream, which apply treats as a
		/// failed match. The frame itself is the returned Flowable, and apply adjoins its getHead()
		/// to the closure environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.environments.Frame outer15=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
		{
outer15=outer15.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22808, exp.car));

return outer15;

}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// Runs ExpandAssignment in an environment that already holds m22808 and writes the result
		/// to z122577, so the stored value is replaced even when matching fails and
		/// ExpandAssignment returns Globals.FALSE.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateIntoVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return env.setVariable(Symbols.z122577,ExpandAssignment(env,globals));

}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAssignment(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// z122577 must hold a stream whose head is the expression to rewrite; only that head is examined.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp sexpPHPvar120199=env.lookupVariable(Symbols.z122577).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer16=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame outer17=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
// Matching starts from an empty frame, so the frame adjoined below holds only bindings made by
// this match, and only its first frame (getHead) is used.
if((outer16=MatchSegmentExpression(sexpPHPvar120199, outer17, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
// Adjoining makes m22554, z122745, m22746 and z122653 visible to the lookups in the rebuild.
env=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer16.getHead())));

// The argument list for m22578 is z122631 applied to the elements of m22554 followed by m22808 and
// m22746, then the elements of z122653. The element bound to z122745 is left out, so m22808 takes
// its place. Example: head segment ((F a b c d) r), with F passing the functor check and m22808 =
// x, gives z122631 over (a b x d), then m22578 over that result and r.
return env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.z122631).apply(env.lookupVariable(Symbols.m22554).crossAppend(env.lookupVariable(Symbols.m22808).crossCons(env.lookupVariable(Symbols.m22746).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).crossCons(env.lookupVariable(Symbols.z122653).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);

}
else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
		
		/// <summary>
		/// Anything other than a SegmentAtom, an ordinary list included, fails with the empty
		/// stream; a segment is unwrapped with segmentValue into the list to scan.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentExpression(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return ExpandSegmentList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// Matches only the first list element against the functor shape; for each frame that
		/// yields, call label 7 adds the remaining elements (exp.cdr) under z122653, and an empty
		/// list fails outright.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
ControlClosure self=this;

if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return ExpandFunctorArgs(exp.car, cframe, env ,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self, 7, exp.cdr, env, globals));

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// Continuation target of call label 7, with arg supplying the frame built from the first
		/// element.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return AddSegmentBinding(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Binds z122653 to a SegmentAtom from exp to the end of the list, for example r and s for
		/// rest (r s), and adds to cframe rather than replacing it, so earlier bindings stay in the
		/// returned frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122653,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
		
		/// <summary>
		/// A null result from WfeHelper.wfeFunctorCheckExpression fails the match; otherwise the
		/// result is cast to Compound and only its cdr, the arguments after the functor, is
		/// scanned.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Symbols.z122631)) != null) return ExpandSegmentTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// Starts the scan with the prefix start and the scan point at the same cell, so the prefix
		/// bound to m22554 begins empty.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return ExpandSegmentLoop(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Looks for the split where exactly two arguments remain, binding m22554 to a SegmentAtom
		/// from iseg up to the scan point and moving the scan point one cell per pass. Example:
		/// arguments (a b c d) fail at (a b c d) and (b c d), then succeed at (c d) with m22554 = a
		/// b, z122745 = c and m22746 = d.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegmentLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// oframe keeps the frame without the m22554 binding, so a resumed scan can bind a new prefix
// segment of its own.
Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer18=null;
// newiseg is bound once and then moved by setEnd, so the m22554 binding in cframe follows the scan
// point until a match returns.
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom newiseg=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22554,newiseg));

while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		{
if((outer18=BindTwoArguments(exp, cframe, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
ControlClosure self=this;



// The first match is returned at once; GenericPromise label 6 resumes the scan one cell later from
// oframe, and interleave merges whatever it yields. The remaining tails only get shorter, so no
// later one has length two.
return outer18.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(self,6, exp, iseg, oframe, env, globals));

}

// Advancing exp also moves the end of the prefix segment already bound in cframe.
exp=exp.cdr; newiseg.setEnd(exp);
}
// Reached only once exp is nil, including for an empty argument list; a nil tail does not have two
// elements, so this yields the empty stream.
return BindTwoArguments(exp, cframe, env ,globals);
}
		
		/// <summary>
		/// Requires exactly two remaining elements: binds the first to z122745 and the second to
		/// m22746 and returns the extended frame, otherwise the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindTwoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp.Length() == 2){
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122745,exp.car)); 
exp=exp.cdr;
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22746,exp.car)); 
exp=exp.cdr;

return cframe;
}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// Binds the whole argument list of apply, as one segment, to m22782 in a fresh frame;
		/// there is no failure branch, so any argument count is accepted.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildTrunkFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.environments.Frame outer19=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

return AddAllSegmentBinding(exp, exp, outer19 ,env, globals);
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddAllSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22782,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandJoinBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Calls the function bound to z122581 with no arguments and flatmaps its results through ifmethod
// labels 2185 (nil) and 2186 (ExpandAssignmentWithJoin stored in z122577); env must already hold
// m22782 from BuildTrunkFrame.
return env.lookupVariable(Symbols.z122581).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2185,2186,this,env,globals));

}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAssignmentWithJoin(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Same head lookup and first-frame-only match as ExpandAssignment, but through the join matcher,
// which splits off just the last argument.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp sexpPHPvar120202=env.lookupVariable(Symbols.z122577).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer20=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame outer21=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((outer20=MatchJoinSegment(sexpPHPvar120202, outer21, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
env=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer20.getHead())));

// Builds z122631 over the elements of m22554 followed by a single element: m22686 applied to the
// two-item list of m22746's value and m22782's value. m22578 is then applied to that form plus
// z122653's elements. Example: head element (F a b c) with apply arguments (u v) gives z122631
// over (a b, m22686 applied to (c, segment u v)).
return env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.z122631).apply(env.lookupVariable(Symbols.m22554).crossAppend(env.lookupVariable(Symbols.m22686).apply(env.lookupVariable(Symbols.m22746).crossCons(env.lookupVariable(Symbols.m22782).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Symbols.z122653).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);

}
else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
		
		/// <summary>
		/// Same gate as MatchSegmentExpression, feeding the join pipeline, whose continuations use
		/// call labels 4 and 3.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchJoinSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return ExpandJoinSegmentList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// For each frame from the first element, call label 4 binds the elements after it under
		/// z122653; an empty list fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandJoinSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
ControlClosure self=this;

if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return ExpandJoinFunctorArgs(exp.car, cframe, env ,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self, 4, exp.cdr, env, globals));

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildJoinSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return AddJoinSegmentBinding(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Binds z122653 to the rest of the outer list, added to the frame from the functor match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddJoinSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122653,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
		
		/// <summary>
		/// Same functor check as ExpandFunctorArgs; only the cdr after the functor goes on to the
		/// join scan.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandJoinFunctorArgs(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Symbols.z122631)) != null) return ExpandJoinTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandJoinTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return ExpandJoinLoop(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Same scan as ExpandSegmentLoop with BindLastArgument as the test, so it splits at the
		/// last argument: (a b c) fails twice, then matches at (c) with m22554 = a b and m22746 =
		/// c.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandJoinLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer22=null;
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom newiseg=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22554,newiseg));

while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		{
if((outer22=BindLastArgument(exp, cframe, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
ControlClosure self=this;



// Call label 3 resumes the scan one cell past exp with the frame from before m22554 was bound; no
// shorter non-empty tail remains, so it adds nothing.
return outer22.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(self,3, exp, iseg, oframe, env, globals));

}

// Moving exp also moves the end of the m22554 segment already in cframe.
exp=exp.cdr; newiseg.setEnd(exp);
}
// An empty argument list ends here and fails, since BindLastArgument rejects nil.
return BindLastArgument(exp, cframe, env ,globals);
}
		
		/// <summary>
		/// Requires exactly one remaining element and binds it to m22746; nil or two or more
		/// elements give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindLastArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))
		{
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22746,exp.car)); 

return cframe;

}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSecondPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Labels 2183 (nil) and 2184 (ExpandSecondPhase stored in z122577) pick the branch for each result
// of the z122581 call.
return env.lookupVariable(Symbols.z122581).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2183,2184,this,env,globals));

}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSecondPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Same head lookup, empty starting frame and first-frame-only rule as the other rewrites.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp sexpPHPvar120204=env.lookupVariable(Symbols.z122577).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer23=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame outer24=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((outer23=MatchSecondPhaseSegment(sexpPHPvar120204, outer24, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
env=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer23.getHead())));

// Rebuilds z122631 over m22554's elements, then Globals.TRUE, z122745 and m22746. The element
// bound to m22640 is left out, so TRUE stands in its place. Example: arguments (p q x y z) give
// z122631 over (p q TRUE y z), then m22578 over that plus z122653's elements.
return env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.z122631).apply(env.lookupVariable(Symbols.m22554).crossAppend((Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).crossCons(env.lookupVariable(Symbols.z122745).crossCons(env.lookupVariable(Symbols.m22746).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))), null, globals).crossCons(env.lookupVariable(Symbols.z122653).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);

}
else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondPhaseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return ExpandSecondPhaseList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSecondPhaseList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
ControlClosure self=this;

// Call label 2 adds the elements after the first under z122653 for each frame the functor match
// yields.
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return ExpandSecondPhaseFunctor(exp.car, cframe, env ,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self, 2, exp.cdr, env, globals));

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSecondPhaseFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return AddSecondPhaseBinding(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Binds z122653 to the outer list's rest, kept alongside the bindings from the argument
		/// split.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSecondPhaseBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122653,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSecondPhaseFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Null from the functor check fails; otherwise the cdr after the functor is scanned for a
// three-element tail.
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Symbols.z122631)) != null) return BuildSecondPhaseTail(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSecondPhaseTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return ExpandSecondPhaseLoop(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Same scan as ExpandSegmentLoop but splitting off the last three arguments: (p q x y z)
		/// matches at (x y z) with m22554 = p q. Call label 1 resumes after a match and finds
		/// nothing more, since later tails are shorter.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSecondPhaseLoop(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.environments.Frame oframe=cframe;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer25=null;
Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom newiseg=new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22554,newiseg));

while(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
		{
if((outer25=BindThreeArguments(exp, cframe, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
ControlClosure self=this;



return outer25.interleave(new Zenletia.Kablok.Runtime.utils.GenericPromise(self,1, exp, iseg, oframe, env, globals));

}

// Moving exp also moves the end of the m22554 segment already bound in cframe.
exp=exp.cdr; newiseg.setEnd(exp);
}
return BindThreeArguments(exp, cframe, env ,globals);
}
		
		/// <summary>
		/// Requires exactly three remaining elements, bound in order to m22640, z122745 and m22746;
		/// any other length gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindThreeArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp.Length() == 3){
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22640,exp.car)); 
exp=exp.cdr;
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122745,exp.car)); 
exp=exp.cdr;
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22746,exp.car)); 
exp=exp.cdr;

return cframe;

}
else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateFirstPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Labels 2181 (nil) and 2182 (ExpandFirstPhase stored in z122577) pick the branch for each result
// of the z122581 call.
return env.lookupVariable(Symbols.z122581).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(2181,2182,this,env,globals));

}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstPhase(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Same head lookup, empty starting frame and first-frame-only rule as the other rewrites.
Zenletia.Kablok.Runtime.parser.sexpressions.Sexp sexpPHPvar120206=env.lookupVariable(Symbols.z122577).getHead();
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer26=null;
Zenletia.Kablok.Runtime.evaluator.environments.Frame outer27=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
if((outer26=MatchFirstPhaseSegment(sexpPHPvar120206, outer27, env ,globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
		{
env=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer26.getHead())));

// Rebuilds z122631 over m22680, z122697, z122717, Globals.TRUE and then the elements of m22554.
// The fourth argument, bound to m22732, is left out and TRUE takes its place. Example: (a b c d e
// f) gives z122631 over (a b c TRUE e f), then m22578 over that plus z122653's elements.
return env.lookupVariable(Symbols.m22578).apply(env.lookupVariable(Symbols.z122631).apply(env.lookupVariable(Symbols.m22680).crossCons(env.lookupVariable(Symbols.z122697).crossCons(env.lookupVariable(Symbols.z122717).crossCons((Zenletia.Kablok.Runtime.evaluator.Globals.TRUE).crossCons(env.lookupVariable(Symbols.m22554).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))))), null, globals).crossCons(env.lookupVariable(Symbols.z122653).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);

}
else return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstPhaseSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) return ExpandFirstPhaseList(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)(exp)).segmentValue(), cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstPhaseList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
ControlClosure self=this;

// Call label 0 adds the elements after the first under z122653 for each frame the argument binding
// yields.
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) return ExpandFirstPhaseFunctor(exp.car, cframe, env ,globals).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self, 0, exp.cdr, env, globals));

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildFirstPhaseFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return AddFirstPhaseBinding(exp, exp, cframe ,env, globals);

}
		
		/// <summary>
		/// Binds z122653 to the outer list's rest in the frame that already holds the four
		/// fixed-position arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddFirstPhaseBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122653,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandFirstPhaseFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
// Unlike the other pipelines there is no scan loop: positions are fixed, so each head element
// yields at most one frame.
if((exp=Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Symbols.z122631)) != null) return BindFirstPhaseArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(exp)).cdr, cframe, env ,globals);

else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
}
		
		/// <summary>
		/// Takes the first four arguments in order into m22680, z122697, z122717 and m22732,
		/// failing with the empty stream as soon as fewer remain: (a b c) fails, while (a b c d)
		/// succeeds with an empty remainder.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstPhaseArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22680,exp.car)); 
exp=exp.cdr;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122697,exp.car)); 
exp=exp.cdr;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.z122717,exp.car)); 
exp=exp.cdr;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22732,exp.car)); 
exp=exp.cdr;
} else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

// Whatever follows the fourth argument, possibly nothing, becomes the m22554 segment.
return AddFinalBodyBinding(exp, exp, cframe ,env, globals);
}
		
		/// <summary>
		/// Binds m22554, not z122653, to a segment from exp to the end of the list, which the
		/// first-phase rebuild appends after TRUE.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddFinalBodyBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg,Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m22554,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
return cframe;
}
		/// <summary>
		/// Re-entry point for the GenericInternalFunction and GenericPromise objects created above,
		/// so each label and its state layout must match the creating call. Flatmap labels 0, 2, 4
		/// and 7 get the rest list, env and globals in state and the frame built so far as arg.
		/// Promise labels 1, 3 and 6 get the scan cell, prefix start, original frame, env and
		/// globals, and resume one cell past the saved scan cell. Label 5 gets only globals.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) { 
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
switch(label) { 
						case 0: result=BuildFirstPhaseFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[2]); break;
					
						case 1: result=ExpandSecondPhaseLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[4]); break;
					
						case 2: result=BuildSecondPhaseFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[2]); break;
					
						case 3: result=ExpandJoinLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[4]); break;
					
						case 4: result=BuildJoinSegmentFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[2]); break;
					
						// Uses the closure's own env, not one from state, adjoined with arg's head
						// frame; the result is also left in the static
						// InternalFunction.addjoinresult before ExpandJoinBody runs.
						case 5: Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(arg.getHead()))); result=ExpandJoinBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) state[0]); break;
					
						case 6: result=ExpandSegmentLoop(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0]).cdr, (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[1], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) state[2], (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[3] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[4]); break;
					
						case 7: result=BuildSegmentFrame((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) state[1] ,(Zenletia.Kablok.Runtime.evaluator.Globals) state[2]); break;
		} return result;
		}
		
/// <summary>
/// Selects the branch in apply: 0 first phase, 1 second phase, 2 join, 3 single-argument
/// assignment; it is set only by the constructor.
/// </summary>
private int closureid=0;

 /// <summary>
 /// env is handed to the base ClosureAtom, and apply and call read it back as env.
 /// </summary>
 public ControlClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid=cid;

} 
  
	/// <summary>
	/// Matches args against the shape the closure id needs and runs that pipeline in env extended
	/// with the match frame. On a failed argument match it falls back: empty stream when exp is
	/// Symbols.z122599, exp itself when it is a SymbolAtom, otherwise OutOfTheLanguageException.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.streams.Flowable outer28=null;
Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
switch(closureid) {
case 3:
// Id 3 needs exactly one argument, which becomes m22808 for the plain assignment rewrite.
outer28=BindSingleArgument(args, env, globals); 
if(outer28 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result=EvaluateIntoVariable(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer28.getHead()))),globals);

break;

case 2:
outer28=BuildTrunkFrame(args, env, globals);
// BuildTrunkFrame has no failure branch, so id 2 takes any argument list. When exp is z122599, the
// same ExpandJoinBody work goes through flatmap with call label 5, which adjoins onto the closure
// env.
if(outer28 != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp != Symbols.z122599) result=ExpandJoinBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer28.getHead()))),globals);

else {
ControlClosure self=this;





result=outer28.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self, 5, globals));
}
break;

case 1:
// Ids 1 and 0 accept only an empty argument list; any argument sets outer28 to the empty stream
// and leads to the fallback below.
if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
outer28=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

result=EvaluateSecondPhase(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer28.getHead()))),globals);

}
else outer28=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;

case 0:
if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
outer28=Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

result=EvaluateFirstPhase(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(outer28.getHead()))),globals);

}
else outer28=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
break;
}

// The fallback covers only a failed argument match; a pipeline that later yields FALSE or nothing
// is returned unchanged. A closure id outside 0 to 3 leaves outer28 null, skips the fallback and
// returns null.
if(outer28 == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp == Symbols.z122599) result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

else if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result=exp;

else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);return result;
} 
		
		
	}
}
