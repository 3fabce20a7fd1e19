/*
 * Matches an s-expression against four alternative rule shapes and returns a lazy stream of
 * binding frames, one per successful match. smatch starts from an empty frame, and
 * ExpandAlternatives chains the shapes through GenericPromise labels 3, 2 and 1 so that later
 * alternatives are built only when the stream is forced. Each shape first checks the head functor,
 * then walks the argument list with car/cdr. Element checks use the symbol that the constructor
 * binds to this matcher in the environment. Successful matches extend the frame with SegmentAtom
 * bindings that mark slices of the argument list.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.promises;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.lexer;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq
{
/// <summary>
/// A Property that registers itself in an environment and answers smatch with a stream of frames.
/// </summary>
[ Serializable() ]
public class StreamRuleMatcher : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.Property
{
/// <summary>
/// The result interleaves the alternation match with a promise for label 3. In call, label 3 yields
/// MatchRepeat followed by label 2, label 2 yields MatchGuard followed by label 1, and label 1
/// yields MatchBranch.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandAlternatives(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = cframe;Zenletia.Kablok.Runtime.evaluator.streams.Flowable match1 = null;
match1 = MatchAlternation( exp, cframe, env, globals );
// f keeps the caller's frame, so every deferred alternative starts from the same bindings.
return match1.interleave( new Zenletia.Kablok.Runtime.utils.GenericPromise( this, 3, new object[]{ exp, f, env, globals } ));}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBranch(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return MatchSpecialForm( exp, cframe, env, globals );
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchGuard(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return MatchTrueForm( exp, cframe, env, globals );
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRepeat(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return MatchBinding( exp, cframe, env, globals );
}
/// <summary>
/// The z112875 functor with a FALSE first argument; MatchGuard uses the same functor with TRUE.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSpecialForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression( exp, Symbols.z112875
)) != null){  
// The cast relies on a non-null result being a Compound; cdr drops the functor and leaves the
// arguments.
return MatchFalseConditional( ((Compound)exp).cdr, cframe, env, globals );
} else {return KStream.theEmptyStream;}
}
/// <summary>
/// Accepts exactly three arguments: FALSE, then any value, then an element of this matcher's type.
/// It returns the frame unchanged, with no new bindings.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFalseConditional(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp.Length() == 3){

// Any other first argument makes the whole form fail, with an empty stream.
if( exp.car.equalp( Globals.FALSE ) ){} else { return KStream.theEmptyStream;}
// The middle argument is skipped with no check.
exp = exp.cdr;
exp = exp.cdr;

if( AMHelper.isType( Symbols.z113141, exp.car, env, globals ) ){} else {return KStream.theEmptyStream;}

exp = exp.cdr;


// The frame itself is the single-result stream.
return cframe;
} else {return KStream.theEmptyStream;}
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueForm(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression( exp, Symbols.z112875
)) != null){  
return MatchTrueClause( ((Compound)exp).cdr, cframe, env, globals );
} else {return KStream.theEmptyStream;}
}
/// <summary>
/// Needs at least two arguments: TRUE, then an element of this matcher's type. Any further
/// arguments are captured rather than rejected.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTrueClause(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp != Compound.nil && exp.car.equalp( Globals.TRUE )){ exp = exp.cdr;} else {return KStream.theEmptyStream;}
if(exp != Compound.nil){

if( AMHelper.isType( Symbols.z113141, exp.car, env, globals ) ){} else {return KStream.theEmptyStream;}

exp = exp.cdr;
 } else {return KStream.theEmptyStream;}

// exp now points past the second argument, so the rest of the list, possibly nil, is what gets
// bound.
return BindSegment( exp, exp, cframe, env, globals );
}
/// <summary>
/// Binds m12798 to a segment running from exp to the end of the list; the iseg argument does not
/// take part.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
 iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return cframe = cframe.addBinding( new Binding( Symbols.m12798, new SegmentAtom( exp, Compound.nil ) )); 
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBinding(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
// The z112870 form: any prefix, then one typed element, then any rest.
if((exp = WfeHelper.wfeFunctorCheckExpression( exp, Symbols.m12870
)) != null){  
return MatchBindingTail( ((Compound)exp).cdr, cframe, env, globals );
} else {return KStream.theEmptyStream;}
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBindingTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return MatchSegmentList( exp, exp, cframe, env, globals );
}
/// <summary>
/// Searches left to right for a split point, producing one result per typed element. For example,
/// with arguments (a b c) and only b typed, m12798 becomes (a) and z112819 becomes (c). The
/// deferred retry then grows the prefix to (a b) and then to (a b c), and finds no further match.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentList(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
 iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
Zenletia.Kablok.Runtime.evaluator.environments.Frame f = cframe;Zenletia.Kablok.Runtime.evaluator.streams.Flowable match1 = null;
// The SegmentAtom is shared with the binding already in cframe. setEnd therefore widens the bound
// prefix in place as exp advances, with no need to rebind.
SegmentAtom last = new SegmentAtom( iseg, exp );cframe = cframe.addBinding( new Binding( Symbols.m12798, last ));while(exp != Compound.nil)
{if( (match1 = MatchSegmentItem( exp, cframe, env, globals )) != KStream.theEmptyStream ){  

// Label 0 resumes from exp.cdr with the untouched frame f. It builds a fresh segment, so later
// results do not mutate the prefix object of this one.
return match1.interleave( new Zenletia.Kablok.Runtime.utils.GenericPromise( this, 0, new object[]{ exp, iseg, f, env, globals } ));}
// The prefix end moves past an element that failed the type check.
exp = exp.cdr;last.setEnd( exp );
}

// exp is nil here, so this returns the empty stream.
return MatchSegmentItem( exp, cframe, env, globals );}
/// <summary>
/// The element at exp must have this matcher's type; nil fails.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentItem(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if(exp != Compound.nil){

if( AMHelper.isType( Symbols.z113141, exp.car, env, globals ) ){} else {return KStream.theEmptyStream;}

exp = exp.cdr;
 } else {return KStream.theEmptyStream;}

// Whatever follows the typed element becomes the rest segment.
return BindSegmentTail( exp, exp, cframe, env, globals );
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegmentTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
 iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return cframe = cframe.addBinding( new Binding( Symbols.z112819, new SegmentAtom( exp, Compound.nil ) )); 
}
/// <summary>
/// The m13138 form succeeds for any argument list and binds the whole list to z113135.
/// </summary>
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternation(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
if((exp = WfeHelper.wfeFunctorCheckExpression( exp, Symbols.m13138
)) != null){  
return MatchAlternationTail( ((Compound)exp).cdr, cframe, env, globals );
} else {return KStream.theEmptyStream;}
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAlternationTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame
 cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return BindAlternation( exp, exp, cframe, env, globals );
}
public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindAlternation(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound
 iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
return cframe = cframe.addBinding( new Binding( Symbols.z113135, new SegmentAtom( exp, Compound.nil ) )); 
}

	/// <summary>
	/// Resumes a deferred match for a promise label. The state arrays must keep the exact order and
	/// types that the GenericPromise constructions in this class pack into them.
	/// </summary>
	public override Flowable call( int label, object[] state, Sexp arg ) {
		Flowable match1 = null;
		switch(label)
		{
		case 0:
		// state[0] is the position where the previous split matched. Its cdr makes the retry try
		// strictly longer prefixes.
		match1 = MatchSegmentList( ((Compound )state[ 0  ]).cdr, (Compound )state[ 1  ], (Frame)state[ 2 ], (Environment)state[ 3 ], (Globals)state[ 4 ] );
		break;
		case 1:
		match1 = MatchBranch( (Sexp)state[ 0 ], (Frame)state[ 1 ], (Environment)state[ 2 ], (Globals)state[ 3 ] );
		break;
		case 2:
		// Guard results come first, then the branch form, which is deferred through label 1.
		Flowable f1 = MatchGuard( (Sexp)state[ 0 ], (Frame)state[ 1 ], (Environment)state[ 2 ], (Globals)state[ 3 ] );match1 = f1.interleave( new Zenletia.Kablok.Runtime.utils.GenericPromise( this, 1, new object[]{  (Sexp)state[ 0 ], (Frame)state[ 1 ], (Environment)state[ 2 ], (Globals)state[ 3 ] } ));
		break;
		case 3:
		// Repeat results come first, then the label 2 chain with guard and branch.
		Flowable f2 = MatchRepeat( (Sexp)state[ 0 ], (Frame)state[ 1 ], (Environment)state[ 2 ], (Globals)state[ 3 ] );match1 = f2.interleave( new Zenletia.Kablok.Runtime.utils.GenericPromise( this, 2, new object[]{  (Sexp)state[ 0 ], (Frame)state[ 1 ], (Environment)state[ 2 ], (Globals)state[ 3 ] } ));
		break;
		}
	return match1;
	}
 	/// <summary>
 	/// Matching always begins with no bindings, so each result frame holds only bindings added by
 	/// the shape that matched.
 	/// </summary>
 	public override Flowable smatch( Sexp exp, Environment env, Globals globals ) {
		Flowable umatch;Frame frame = PairFrame.nil;
		umatch = ExpandAlternatives( exp, frame, env, globals );
	return umatch;
	}

/// <summary>
/// Stores the environment and globals on inherited fields, then binds z113141 to this instance.
/// Elements that are checked for type z113141 are therefore tested against this matcher's own
/// symbol, which lets the rules recurse.
/// </summary>
public StreamRuleMatcher( Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) {
this.env = e; this.globals = g;
this.type = Symbols.z113141;
this.env.defineVariable(Symbols.z113141, this);}
}
}
