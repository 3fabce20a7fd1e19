/*
 * PatternClosure picks one of four rewrite rules by its closure id; each rule matches the argument
 * list into a frame of bindings, then evaluates a result expression in the environment adjoined
 * with that frame. When a rule's match fails, the outcome depends on exp: CallXOperator yields the
 * empty stream, a SymbolAtom is returned unchanged, and anything else throws. Matching is stream
 * based: GenericInternalFunction and GenericPromise objects hold a label and saved state and
 * re-enter call, so alternative matches are produced lazily. TypePredicate registers itself under
 * ValidStatement and matches a one-argument ParenMarker form whose argument has that type.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
/// <summary>
/// Rule closure; closureid chooses which matcher/builder pair apply runs, and call resumes
/// suspended matching steps by label.
/// </summary>
[System.Serializable]
public class PatternClosure : ClosureAtom {
	/// <summary>
	/// Continuation entry point; label and the layout of state must agree with where the matching
	/// GenericInternalFunction or GenericPromise was created.
	/// </summary>
	public override Flowable call(int label, Object[] state, Sexp arg) {
		Flowable r = null;
		switch(label) {
			// Labels 0 and 1 resume MatchRemaining with the frame produced by the previous step;
			// state holds the remaining list, the segment start, env and globals.
			case 0: r = this.MatchRemaining((Compound)state[(0)],(Compound)state[(1)],(Frame)arg,(Environment)state[(2)],(Globals)state[(3)]);break;
			case 1: r = this.MatchRemaining((Compound)state[(0)],(Compound)state[(1)],(Frame)arg,(Environment)state[(2)],(Globals)state[(3)]);break;
			// Label 2 retries the prefix scan one element further on, from the frame saved before
			// S1 was bound, so later split points are also enumerated.
			case 2: r = this.MatchSegmentItems(((Compound)state[(0)]).cdr,(Compound)state[(1)],(Frame)state[(2)],(Environment)state[(3)],(Globals)state[(4)]);break;
			case 3: 
					// Labels 3 and 4 build one result per frame when apply flatmaps over every
					// match instead of only the first.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					r = this.BuildTwoSegmentPattern(InternalFunction.addjoinresult,(Globals)state[(0)]);break;
			case 4: 
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					r = this.ApplySegmentCons(InternalFunction.addjoinresult,(Globals)state[(0)]);break;
		}
		return r;
	}
	/// <summary>
	/// Selects the rule in apply; set once by the constructor.
	/// </summary>
	private int closureid = 0;
	public PatternClosure (int cid, Environment env, Globals globals) : base(env) {
		this.closureid = cid;
	}
	/// <summary>
	/// Only the head frame is used unless exp is CallXOperator, in which case rules 1 and 2 flatmap
	/// over all frames.
	/// </summary>
	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		Flowable r = null;

Flowable tmp = null;
			switch (this.closureid) 
			{
				// Rule 3: a one-element list yields its element unchanged.
				case 3: {tmp = this.BindSingleItem(args,env,globals);
														if (tmp != KStream.theEmptyStream) r = this.ResolveSingleItem(
														env.adjoin((Frame)tmp.getHead())
														,globals);
														break;}
				// Rule 2: binds the first argument as XSymbol and the rest as Params, then applies
				// Trans for that X.
				case 2: {tmp = this.BindHeadAndRest(args,env,globals);
														if (tmp != KStream.theEmptyStream) 
														if (exp != RuleSymbols.CallXOperator)
															r = this.ApplySegmentCons(
															env.adjoin((Frame)tmp.getHead())
															,globals);
														else r = tmp.flatmap(new GenericInternalFunction(this, 4, new object[] { globals }));
														break;}
				// Rule 1: splits a single string at a dot and duplicates the part after it.
				case 1: {tmp = this.MatchSingleElement(args,env,globals);
														if (tmp != KStream.theEmptyStream) 
														if (exp != RuleSymbols.CallXOperator)
															r = this.BuildTwoSegmentPattern(
															env.adjoin((Frame)tmp.getHead())
															,globals);
														else r = tmp.flatmap(new GenericInternalFunction(this, 3, new object[] { globals }));
														break;}
				// Rule 0: a single value is joined to itself around DotString.
				case 0: {tmp = this.MatchPairBinding(args,env,globals);
														if (tmp != KStream.theEmptyStream) r = this.BuildPairPattern(
														env.adjoin((Frame)tmp.getHead())
														,globals);
														break;}
			}

			// Reached for any rule whose matcher produced the empty stream, since r is then still
			// null.
			if (tmp == KStream.theEmptyStream) 
				if (exp == RuleSymbols.CallXOperator) r = KStream.theEmptyStream;
				else if (exp is SymbolAtom) r = exp;
				else throw new OutOfTheLanguageException(exp);
		

		return r;
	}
		/// <summary>
		/// Succeeds only for exactly one argument, binding it to OSymbol in a fresh frame.
		/// </summary>
		public Flowable BindSingleItem(Compound exp, Environment env, Globals globals) {
	Frame cframe = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.OSymbol, (Flowable)exp.car));
			return cframe;
		}
		else return KStream.theEmptyStream;
    }
	public Flowable ResolveSingleItem(Environment env, Globals globals) {    return env.lookupVariable(RuleSymbols.OSymbol);
    }
	/// <summary>
	/// Fails on an empty list; otherwise the head becomes XSymbol and the tail is passed on as the
	/// Params segment.
	/// </summary>
	public Flowable BindHeadAndRest(Compound exp, Environment env, Globals globals) {
	Frame cframe = PairFrame.nil;
		if (exp != Compound.nil) {
				cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, (Flowable)exp.car));
			 	exp = exp.cdr;
			} else return KStream.theEmptyStream;
							return BindSegment(exp, exp, cframe, env, globals);		}
	/// <summary>
	/// Params covers exp through to the list end; iseg and cframe's earlier bindings are kept
	/// unchanged.
	/// </summary>
	public Flowable BindSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
	cframe = cframe.addBinding(new Binding(RuleSymbols.Params, (Flowable)new SegmentAtom(exp, Compound.nil)));
		return cframe;
    }
	/// <summary>
	/// Calls the Trans executor for X with TargetLanguage followed by the Params elements as its
	/// argument list.
	/// </summary>
	public Flowable ApplySegmentCons(Environment env, Globals globals) {    return MUtils.the_sexecuting(RuleSymbols.Trans, env.lookupVariable(RuleSymbols.XSymbol)).apply(env.lookupVariable(RuleSymbols.TargetLanguage).crossCons(
 env.lookupVariable(RuleSymbols.Params).crossAppend(Compound.nil))
			,null,globals);
    }
	/// <summary>
	/// Needs exactly one argument, which must be a StringAtom; its characters become the list to
	/// split.
	/// </summary>
	public Flowable MatchSingleElement(Compound exp, Environment env, Globals globals) {
	Frame cframe = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil)
			return MatchStringAtom(exp.car, cframe, env, globals);
		else return KStream.theEmptyStream;
    }
	public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (exp is StringAtom) return this.MatchCharList(((StringAtom)exp).toCharList(),cframe,env,globals);
		else return KStream.theEmptyStream;
    }
	public Flowable MatchCharList(Compound exp, Frame cframe, Environment env, Globals globals) {    return MatchSegmentItems(exp, exp, cframe, env, globals);
    }
	/// <summary>
	/// Walks exp forward, trying each position as the dot that ends S1. For chars a . b: at a the
	/// marker test fails, S1 grows to [a], then the dot matches and S2 becomes [b].
	/// </summary>
	public Flowable MatchSegmentItems(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
	Frame tmpframe = cframe;
	Flowable tmp = null;
	// S1 is bound to this SegmentAtom object, so the later setEnd calls change which prefix S1
	// covers.
	SegmentAtom seg = new SegmentAtom(iseg, exp);
	cframe = cframe.addBinding(new Binding(RuleSymbols.S1, (Flowable)seg));
		while (exp != Compound.nil) {
			tmp = MatchAfterMarker(exp, cframe, env, globals);
			if (tmp != KStream.theEmptyStream)
				return tmp.interleave(new GenericPromise(this, 2, new object[] { exp, iseg, tmpframe, env, globals }));
			exp = exp.cdr;
			seg.setEnd(exp);
		}
		return MatchAfterMarker(exp, cframe, env, globals);
    }	
	/// <summary>
	/// Requires the current element to be DotChar followed by a non-dot element; that element
	/// starts S2 and the rest is checked by MatchRemaining through label 1.
	/// </summary>
	public Flowable MatchAfterMarker(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp != Compound.nil && exp.car.equalp(AtomTable.DotChar)) exp = exp.cdr;
		else return KStream.theEmptyStream;
		if (exp != Compound.nil) {
			Flowable tmp = CheckMarkerAbsent(exp.car, cframe, env, globals);
			return tmp.flatmap(new GenericInternalFunction(this, 1, new object[] { exp.cdr, exp, env, globals }));
		}
		else return KStream.theEmptyStream;
    }
	/// <summary>
	/// Extends S2 over elements that are not dots; reaching another dot leaves exp non-empty, so
	/// MatchEmpty fails and no split is produced.
	/// </summary>
	public Flowable MatchRemaining(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {    Flowable tmp = null;
		Frame tmpframe=cframe;
		SegmentAtom seg= new SegmentAtom(iseg,exp);
		cframe = cframe.addBinding(new Binding(RuleSymbols.S2, (Flowable)seg));
			while (exp != Compound.nil) {
	       		tmp = CheckNotMarker(exp.car, tmpframe, env, globals);
	       		if (tmp != KStream.theEmptyStream) {
			       	exp = exp.cdr;
			       	// A single resulting frame is carried on in the loop; a stream with more
			       	// frames is resumed through label 0 for each of them.
			       	if (!tmp.isSingletonStream()) {
				        return tmp.flatmap(new GenericInternalFunction(this, 0, new object[] { exp, iseg, env, globals }));
					} else tmpframe = (Frame)tmp.getHead();
		        seg.setEnd(exp);
				}
				else
					return MatchEmpty(exp, cframe, env, globals);
	     	}
	     	return MatchEmpty(exp, cframe, env, globals);
    }
	/// <summary>
	/// Inverts RequireNotMarker: returns the frame only when exp is not DotChar.
	/// </summary>
	public Flowable CheckNotMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (this.RequireNotMarker(exp, cframe, env, globals) != KStream.theEmptyStream) return KStream.theEmptyStream;
		else return cframe;
    }
	/// <summary>
	/// Same test as CheckNotMarker, used for the first element after the dot.
	/// </summary>
	public Flowable CheckMarkerAbsent(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (this.RequireNotMarkerCheck(exp, cframe, env, globals) != KStream.theEmptyStream) return KStream.theEmptyStream;
		else return cframe;
    }
	/// <summary>
	/// Succeeds only when the whole list has been consumed.
	/// </summary>
	public Flowable MatchEmpty(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp == Compound.nil) return cframe;
		else return KStream.theEmptyStream;
    }
	/// <summary>
	/// Returns the frame only when exp is DotChar, and the empty stream otherwise.
	/// </summary>
	public Flowable RequireNotMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if (!exp.equalp(AtomTable.DotChar)) return KStream.theEmptyStream;
		else return cframe;
    }
	public Flowable RequireNotMarkerCheck(Sexp exp, Frame cframe, Environment env, Globals globals) {
		if( !exp.equalp(AtomTable.DotChar) )  return KStream.theEmptyStream;
		else return cframe;
    }
	/// <summary>
	/// Applies StringSymbol to S1, a dot, S2, a dot and S2 again, so the string a.b becomes a.b.b.
	/// </summary>
	public Flowable BuildTwoSegmentPattern(Environment env, Globals globals) {    return env.lookupVariable(RuleSymbols.StringSymbol).apply(
env.lookupVariable(RuleSymbols.S1).crossAppend(
 AtomTable.DotChar.crossCons(
 env.lookupVariable(RuleSymbols.S2).crossAppend(
 AtomTable.DotChar.crossCons(
 env.lookupVariable(RuleSymbols.S2).crossAppend(
 Compound.nil)))))
			,null,globals);
    }
	/// <summary>
	/// Exactly one argument is required; it is bound to Str.
	/// </summary>
	public Flowable MatchPairBinding(Compound exp, Environment env, Globals globals) {
	Frame cframe = PairFrame.nil;
		if (exp != Compound.nil && exp.cdr == Compound.nil) {
			cframe = cframe.addBinding(new Binding(RuleSymbols.Str, (Flowable)exp.car));
			return cframe;
		}
		else return KStream.theEmptyStream;
    }
	/// <summary>
	/// Applies StringAppend to Str, DotString and Str, so the value appears twice.
	/// </summary>
	public Flowable BuildPairPattern(Environment env, Globals globals) {    return env.lookupVariable(RuleSymbols.StringAppend).apply(
env.lookupVariable(RuleSymbols.Str).crossCons(
 AtomTable.DotString.crossCons(
 env.lookupVariable(RuleSymbols.Str).crossCons(
 Compound.nil)))
			,null,globals);
    }
}

[System.Serializable]
public class TypePredicate : Property {
	/// <summary>
	/// Sets the type to ValidStatement and defines this object under that name in env, so other
	/// lookups of ValidStatement find it.
	/// </summary>
	public TypePredicate(Environment e, Globals g) {this.env = e; this.globals = g; this.type = RuleSymbols.ValidStatement; this.env.defineVariable(RuleSymbols.ValidStatement,this);}
	/// <summary>
	/// wfeFunctorCheckExpression returns null unless exp is a ParenMarker form; its arguments are
	/// the cdr.
	/// </summary>
	public Flowable MatchTypeExpression(Sexp exp, Frame cframe, Environment env, Globals globals) {
	if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, RuleSymbols.ParenMarker)) != null)		return MatchTypeArgument(((Compound)exp).cdr, cframe, env, globals);		else return KStream.theEmptyStream;
    }
	/// <summary>
	/// Succeeds with the unchanged frame only for a single argument that AMHelper accepts as a
	/// ValidStatement.
	/// </summary>
	public Flowable MatchTypeArgument(Compound exp, Frame cframe, Environment env, Globals globals) {
	if(exp != Compound.nil && exp.cdr == Compound.nil)		if(!AMHelper.isType(RuleSymbols.ValidStatement,exp.car, env, globals))			return KStream.theEmptyStream;
		else return cframe;		else return KStream.theEmptyStream;
    }
	/// <summary>
	/// Matching starts from an empty frame; the result is that frame on success or the empty stream
	/// otherwise.
	/// </summary>
	public override Flowable smatch(Sexp exp, Environment env, Globals globals) {
			Flowable r = null;
			Frame cframe = PairFrame.nil;
			if (( r = this.MatchTypeExpression(exp, cframe, env, globals) ) != null)
						return r;
			return r;
	}
}
}
