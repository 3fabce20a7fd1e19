/*
 * Implements four pattern rules, chosen by the closure id given to the constructor. apply binds
 * the argument list into a frame, then runs the rule body in the closure's environment extended
 * with that frame. Id 3 splits a string argument at its last BackslashChar into Path and Filename
 * segments, through a chain of matchers that hand backtracking points to GenericPromise and
 * GenericInternalFunction, which re-enter through call. Id 2 builds a segment through ifmethod
 * depending on TyperIsAUserControl, id 1 may call Remhash, and id 0 calls the GetType function
 * from the symbol table.
 */
using System;
namespace PHPTyper.Closures 
{
	using Zenletia.Kablok.Runtime;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions;

	using Zenletia.Kablok.Runtime.utils;


	[System.Serializable]	
	public class PatternRuleClosure:ClosureAtom { 
		/// <summary>
		/// Branch bodies reached through the ifinternalfunction built in ApplyToEachElement; label
		/// 667 applies Segment to an empty argument list, 668 builds a nested structure, and any
		/// other label yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			switch(label) {
				case	  667:
return 	env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil,null,globals);
case	  668:
// Built innermost first: AmpersandType of the one-element list (UserControlName), an Epair of
// ModNameSymbol's value with it, an Epair of TRUE with that, then ListStar of UserControlName onto
// it, each layer wrapped in Segment; SharedCompoundB is created on first use and reused
// afterwards.
return 	env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.ListStar).apply(ConstantAtoms.UserControlName.crossCons(env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Epair).apply(Globals.TRUE.crossCons(env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Epair).apply(env.lookupVariable(TyperSymbols.ModNameSymbol).crossCons(env.lookupVariable(TyperSymbols.AmpersandType).apply((ConstantAtoms.SharedCompoundB==null?(ConstantAtoms.SharedCompoundB=(new Compound((Sexp)ConstantAtoms.UserControlName,(Compound)Compound.nil))):ConstantAtoms.SharedCompoundB),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals).crossCons(Compound.nil),null,globals);
			}return null;
		}
		/// <summary>
		/// Binding for id 3: succeeds only on exactly one argument, bound to Name; an empty or
		/// longer list yields the empty stream, which sends apply to its fallback.
		/// </summary>
		public Flowable BindOnlyElement(Compound exp,Environment env,Globals globals) { 		
Frame frame=PairFrame.nil;		
if ((!exp.isNil() && ((SexpressionList.cdr((Compound)exp)).isNil()))) { 
	frame = frame.addBinding(new Binding(TyperSymbols.Name,((Compound)exp).car));

	return frame;
}else {	
	return KStream.theEmptyStream;
}	}	
		public Flowable Evaluate(Environment env,Globals globals) { return EvaluateMatch(env,globals);}	
		public Flowable EvaluateMatch(Environment env,Globals globals) { 	
// Name holds the single argument; a non-string value makes MatchStringAtom fail and leads to the
// else branch.
Sexp expr=env.lookupVariable(TyperSymbols.Name).getHead();			
Flowable ftarget=null;
Frame frame=PairFrame.nil;
if (!(
SexpressionList.equals(
		ftarget=(MatchStringAtom(expr,frame,env,globals)),
		KStream.theEmptyStream)
		)) { 
// On a match, the Filename segment's elements are appended onto nil to form StringWord's argument
// list, and StringWord's result becomes the one argument to GetLeftSide.
Environment newenv=env.adjoin((Frame)ftarget.getHead());return newenv.lookupVariable(TyperSymbols.GetLeftSide).apply((newenv.lookupVariable(TyperSymbols.StringWord).apply((newenv.lookupVariable(TyperSymbols.Filename)).crossAppend(
Compound.nil),
	null,
	globals)).crossCons(Compound.nil),null,globals);
		}else {
// Without a match, including a string with no BackslashChar, the original argument goes to
// GetLeftSide unchanged.
ftarget=PairFrame.nil;
Environment newenv=env.adjoin((Frame)ftarget.getHead());return newenv.lookupVariable(TyperSymbols.GetLeftSide).apply((newenv.lookupVariable(TyperSymbols.Name)).crossCons(Compound.nil),
	null,
	globals);
		}	}	
		public Flowable MatchStringAtom(Sexp exp,Frame cframe,Environment env,Globals globals) { if((exp is StringAtom)) {return
MatchCharList(((StringAtom)(exp)).toCharList(),cframe,env,globals);

}else {return KStream.theEmptyStream;}	}	
		public Flowable MatchCharList(Compound exp,Frame cframe,Environment env,Globals globals) {return
MatchSegmentFrom(exp,exp,cframe,env,globals);}	
		/// <summary>
		/// Path is bound to a segment from iseg up to exp, and each time the element at exp fails
		/// to start a match, exp advances and the segment end grows by one; backupframe keeps the
		/// frame without Path so a resumed search rebinds it. Example: for x S y S z with S the
		/// BackslashChar, the S at index 1 fails because y S z still holds an S, and the S at index
		/// 3 succeeds with Path = x S y and Filename = z.
		/// </summary>
		public Flowable MatchSegmentFrom(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) { 		 		
Frame backupframe=cframe;		
Flowable rtarget=null;	
SegmentAtom segatom=new SegmentAtom(iseg,exp);	cframe = cframe.addBinding(new Binding(TyperSymbols.Path,segatom));

while(!(SexpressionList.equals(exp,Compound.nil))) { 
if (!(
SexpressionList.equals(
		rtarget=(MatchHeadLiteral(exp,cframe,env,globals)),
		KStream.theEmptyStream)
		)) { 
// The first match is interleaved with a lazy promise that, through call label 1, resumes the
// search one element past the current position.
return rtarget.interleave(new GenericPromise(this,1,new Object[] {(Compound)exp,(Compound)iseg,(Frame)backupframe,(Environment)env,(Globals)globals}));
		}exp=((Compound)exp).cdr;
		segatom.setEnd(exp);
}
// At the end of the list this call receives nil and so yields the empty stream.
return MatchHeadLiteral(exp,cframe,env,globals);
}	
		/// <summary>
		/// Requires the current element to be BackslashChar, then matches everything after it as
		/// the Filename segment.
		/// </summary>
		public Flowable MatchHeadLiteral(Compound exp,Frame cframe,Environment env,Globals globals) { if(!((!SexpressionList.equals(exp,Compound.nil)) && (((((Sexp)(((Sexp)(SexpressionList.car((Compound)(exp)))))).equalp(ConstantAtoms.BackslashChar)))))) {return
KStream.theEmptyStream;}			
exp=(SexpressionList.cdr((Compound) exp))
;
return
MatchSequenceItems(exp,exp,cframe,env,globals);
}	
		/// <summary>
		/// Binds Filename to the segment starting at exp and extends it over each element that is
		/// not BackslashChar; MatchEnd accepts only when the whole remainder is consumed, so any
		/// later BackslashChar rejects this split.
		/// </summary>
		public Flowable MatchSequenceItems(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) { 		 			
Flowable rtarget=null;	
Frame backupframe=cframe;		
SegmentAtom segatom=new SegmentAtom(iseg,exp);	cframe = cframe.addBinding(new Binding(TyperSymbols.Filename,segatom));

while(!(SexpressionList.equals(exp,Compound.nil))) { 
if (!(
SexpressionList.equals(
		rtarget=(MatchItemAsFrame(((Sexp)(SexpressionList.car((Compound)(exp)))),backupframe,env,globals)),
		KStream.theEmptyStream)
		)) { 
exp=((Compound)exp).cdr;
// A single resulting frame continues the loop; several frames are each resumed through call label
// 0 with the remaining list.
if(rtarget.isSingletonStream()) {backupframe = (Frame)((Frame)(rtarget.getHead()));}else {return rtarget.flatmap(new GenericInternalFunction(this,0,new Object[] {(Compound)exp,(Compound)iseg,(Environment)env,(Globals)globals}));}		
}else {
// Reached on a BackslashChar, so exp is not nil and MatchEnd returns the empty stream.
return 
MatchEnd(exp,cframe,env,globals);
		}
		segatom.setEnd(exp);}return 
MatchEnd(exp,cframe,env,globals);
}	
		/// <summary>
		/// Inverts MatchLiteral: succeeds, returning cframe unchanged, for any element other than
		/// BackslashChar.
		/// </summary>
		public Flowable MatchItemAsFrame(Sexp exp,Frame cframe,Environment env,Globals globals) {if(( !(SexpressionList.equals(MatchLiteral(exp,cframe,env,globals),KStream.theEmptyStream)))) {return
KStream.theEmptyStream;}else {return cframe;}	}	
		public Flowable MatchEnd(Compound exp,Frame cframe,Environment env,Globals globals) {if(((SexpressionList.equals(exp,Compound.nil)))) {return
cframe;
}else {return
KStream.theEmptyStream;}	}	
		public Flowable MatchLiteral(Sexp exp,Frame cframe,Environment env,Globals globals) {if(!((exp.equalp(ConstantAtoms.BackslashChar)))) {return
KStream.theEmptyStream;}else {return cframe;}	}	
		/// <summary>
		/// Binding for id 2: exactly one argument, bound to ModNameSymbol.
		/// </summary>
		public Flowable BindSingleValue(Compound exp,Environment env,Globals globals) { 		
Frame frame=PairFrame.nil;		
if ((!exp.isNil() && ((SexpressionList.cdr((Compound)exp)).isNil()))) { 
	frame = frame.addBinding(new Binding(TyperSymbols.ModNameSymbol,((Compound)exp).car));

	return frame;
}else {	
	return KStream.theEmptyStream;
}	}	
		/// <summary>
		/// Applies TyperIsAUserControl to the argument; for each result, ifinternalfunction routes
		/// to ifmethod label 668 or 667.
		/// </summary>
		public Flowable ApplyToEachElement(Environment env,Globals globals) { return
env.lookupVariable(TyperSymbols.TyperIsAUserControl).apply((env.lookupVariable(TyperSymbols.ModNameSymbol)).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(668,667,this,env,globals));
}	
		/// <summary>
		/// Binding for id 1: requires exactly two arguments, bound in order to Programelement and
		/// Elementname.
		/// </summary>
		public Flowable BindTwoElements(Compound exp,Environment env,Globals globals) { 		
Frame frame=PairFrame.nil;		
if (((exp.Length())==(2))) { 
	frame = frame.addBinding(new Binding(TyperSymbols.Programelement,((Compound)exp).car));
	exp=SexpressionList.cdr( ((Compound)exp));
	frame = frame.addBinding(new Binding(TyperSymbols.Elementname,((Compound)exp).car));
	exp=SexpressionList.cdr( ((Compound)exp));

	return frame;
}else {	
	return KStream.theEmptyStream;
}	}	
		public Flowable Rewrite(Environment env,Globals globals) { return RewriteBody(env,globals);}	
		public Flowable RewriteBody(Environment env,Globals globals) { 	
Sexp plexp=env.lookupVariable(TyperSymbols.Programelement).getHead();			
Flowable ftarget=null;
Frame frame=PairFrame.nil;
if (!(
SexpressionList.equals(
		ftarget=(MatchKeyword(plexp,PairFrame.nil,env,globals)),
		KStream.theEmptyStream)
		)) { 
// Remhash is called with Elementname and ActivexEventInterfaceValue only when Programelement
// equals EventInterfaceName; otherwise nil is returned.
Environment newenv=env.adjoin((Frame)ftarget.getHead());return newenv.lookupVariable(TyperSymbols.Remhash).apply((newenv.lookupVariable(TyperSymbols.Elementname)).crossCons((newenv.lookupVariable(TyperSymbols.ActivexEventInterfaceValue)).crossCons(Compound.nil)),null,globals);
		}else {
ftarget=PairFrame.nil;return Compound.nil;
		}	}	
		public Flowable MatchKeyword(Sexp expr,Frame cframe,Environment env,Globals globals) {if(!((expr.equalp(ConstantAtoms.EventInterfaceName)))) {return
KStream.theEmptyStream;}else {return cframe;}	}	
		/// <summary>
		/// Binding for id 0: exactly one argument, bound to Name.
		/// </summary>
		public Flowable BindOnlyItem(Compound exp,Environment env,Globals globals) { 		
Frame frame=PairFrame.nil;		
if ((!exp.isNil() && ((SexpressionList.cdr((Compound)exp)).isNil()))) { 
	frame = frame.addBinding(new Binding(TyperSymbols.Name,((Compound)exp).car));

	return frame;
}else {	
	return KStream.theEmptyStream;
}	}	
		/// <summary>
		/// Applies AmpersandId to Name, then passes that result as the one argument to the function
		/// MUtils.the_sexecuting returns for GetType and SymbolTableValue.
		/// </summary>
		public Flowable ExecuteRewrite(Environment env,Globals globals) { return
Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(TyperSymbols.GetType,env.lookupVariable(TyperSymbols.SymbolTableValue)).apply(env.lookupVariable(TyperSymbols.AmpersandId).apply((
env.lookupVariable(TyperSymbols.Name)).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals);
}
		/// <summary>
		/// Continuation entry point; state layouts must match those built in MatchSequenceItems
		/// (label 0: rest, segment start, env, globals, with arg as the frame) and MatchSegmentFrom
		/// (label 1: current position, segment start, backup frame, env, globals, resumed one
		/// element further). Other labels return null.
		/// </summary>
		public override Flowable call(int label,object []state, Sexp arg) {
			switch(label) {
				case	  0:
{return 	MatchSequenceItems((Compound)((object[])state)[0],(Compound)((object[])state)[1],(Frame)(Frame)arg,(Environment)((object[])state)[2],(Globals)((object[])state)[3]);
}case	  1:
{return 	MatchSegmentFrom((Compound)SexpressionList.cdr((Compound)((object[])state)[0]),(Compound)((object[])state)[1],(Frame)((object[])state)[2],(Environment)((object[])state)[3],(Globals)((object[])state)[4]);
}			}
			return null;
 		}
/// <summary>
/// Selects which rule apply runs; set once by the constructor.
/// </summary>
private int closureid=0;
public PatternRuleClosure(int cid,Environment env,Globals globals) : base(env) {closureid=cid;}
/// <summary>
/// The chosen Bind method must yield a frame before the rule body is evaluated in env extended by
/// that frame.
/// </summary>
public override Flowable apply(Compound args,Flowable exp,Globals globals) { 
Flowable target = null;
Flowable compenv = null;
switch(closureid) {
case 3:
if(!(SexpressionList.equals(compenv=BindOnlyElement(args,env,globals),KStream.theEmptyStream))) { 
target = Evaluate(env.adjoin((Frame)compenv.getHead()),globals);
}break;
case 2:
if(!(SexpressionList.equals(compenv=BindSingleValue(args,env,globals),KStream.theEmptyStream))) { 
target = ApplyToEachElement(env.adjoin((Frame)compenv.getHead()),globals);
}break;
case 1:
if(!(SexpressionList.equals(compenv=BindTwoElements(args,env,globals),KStream.theEmptyStream))) { 
target = Rewrite(env.adjoin((Frame)compenv.getHead()),globals);
}break;
case 0:
if(!(SexpressionList.equals(compenv=BindOnlyItem(args,env,globals),KStream.theEmptyStream))) { 
target = ExecuteRewrite(env.adjoin((Frame)compenv.getHead()),globals);
}break;
}
// When binding fails, an exp equal to Callxoperator gives the empty stream, any other symbol is
// returned as is, and anything else throws OutOfTheLanguageException.
if(SexpressionList.equals(compenv,KStream.theEmptyStream)) { 
if(exp==TyperSymbols.Callxoperator) { 
target = KStream.theEmptyStream;
}else { 
if(exp is SymbolAtom) { 
target = exp;
}else { throw new OutOfTheLanguageException(exp);}
} }
return target;}
	}
}
