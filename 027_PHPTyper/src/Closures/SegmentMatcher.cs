/*
 * Splits the string bound under the Name symbol at its last backslash, and passes the part before
 * that backslash to the function bound to StringWord. The string is turned into a character list
 * and searched as lazy streams of frames. Path is bound to the head segment and File to the tail.
 * Suspended searches resume through call, using a label and a saved state array.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.primitive;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures {
	[System.Serializable]
	public class SegmentMatcher : ClosureAtom{
		/// <summary>
		/// Only a one-element list succeeds, giving a frame that binds Name to that element. An
		/// empty list or a longer list gives the empty stream.
		/// </summary>
		public Flowable MatchSingleArgument(Compound exp,Environment env,Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp!=Compound.nil && exp.cdr==Compound.nil){cframe = cframe.addBinding(new Binding(TyperSymbols.Name,(Flowable)exp.car));return cframe;
			}			return KStream.theEmptyStream;
		}
		public Flowable Resolve(Environment env,Globals globals) { return this.ResolveInEnvironment(env,globals);
		}
		/// <summary>
		/// When the search finds a split, only the first frame of the result stream is adjoined. If
		/// the Name value is not a string or has no backslash, the result is EmptyText.
		/// </summary>
		public Flowable ResolveInEnvironment(Environment env,Globals globals) {
			Sexp ss = env.lookupVariable(TyperSymbols.Name).getHead();Flowable result = null;Frame cframe = PairFrame.nil;
			if ((result=this.MatchStringSegment(ss,cframe,env,globals))!=KStream.theEmptyStream){env = env.adjoin((Frame)(object)result.getHead());
			return env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.Path).crossAppend(Compound.nil),(Flowable)null,globals);
			}else {return ConstantAtoms.EmptyText;
			}
		}
		public Flowable MatchStringSegment(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if (exp is StringAtom)return this.MatchCharSegment(((StringAtom)exp).toCharList(),cframe,env,globals);
			return KStream.theEmptyStream;
		}
		public Flowable MatchCharSegment(Compound exp,Frame cframe,Environment env,Globals globals) { return this.MatchSegment(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Grows segment p from iseg to the current position and tries MatchPrefix at each step. On
		/// success it interleaves the result with a promise (label 1) that resumes one character
		/// later with goC, which lacks this Path binding. Example for a\b\c: the backslash at index
		/// 1 fails because another backslash follows it. The one at index 3 succeeds with Path a\b
		/// and File c, and the resumed search finds nothing more.
		/// </summary>
		public Flowable MatchSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			Frame goC = cframe;Flowable reC = null;SegmentAtom p = new SegmentAtom(iseg, exp);cframe = cframe.addBinding(new Binding(TyperSymbols.Path,p));for(;exp!=Compound.nil;exp = exp.cdr,p.setEnd(exp))if((reC=this.MatchPrefix(exp,cframe,env,globals))!=KStream.theEmptyStream){Flowable stream = reC;SegmentMatcher closure = this;int label = 1;object[] state = new object[5];state[0]=exp;state[1]=iseg;state[2]=goC;state[3]=env;state[4]=globals;return stream.interleave((Forzable)new GenericPromise(closure,label,state));}return this.MatchPrefix(exp,cframe,env,globals);
		}
		public Flowable MatchPrefix(Compound exp,Frame cframe,Environment env,Globals globals) {
			// The backslash must be at the head and is skipped, so File starts just after it.
			if(exp!=Compound.nil && exp.car.equalp(ConstantAtoms.BackslashChar))exp = exp.cdr;else return KStream.theEmptyStream;
			return this.MatchSequence(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds File to segment cs, whose end setEnd moves forward after each character. Any
		/// backslash makes MatchItem fail, and MatchEnd on the non-empty rest then gives the empty
		/// stream, so only a tail with no backslash matches. A result with more than one element
		/// continues through flatmap with label 0.
		/// </summary>
		public Flowable MatchSequence(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			Flowable ra = null;Frame goC = cframe;SegmentAtom cs = new SegmentAtom(iseg, exp);cframe = cframe.addBinding(new Binding(TyperSymbols.File,cs));for(;exp!=Compound.nil;cs.setEnd(exp))if((ra=this.MatchItem(exp.car,goC,env,globals))!=KStream.theEmptyStream){exp = exp.cdr;if(ra.isSingletonStream())goC = (Frame)(object)ra.getHead();else {Flowable stream = ra;SegmentMatcher closure = this;int label = 0;object[] state = new object[4];state[0]=exp;state[1]=iseg;state[2]=env;state[3]=globals;return stream.flatmap(new GenericInternalFunction(closure,label,state));}}else {return this.MatchEnd(exp,cframe,env,globals);}return this.MatchEnd(exp,cframe,env,globals);
		}
		public Flowable MatchItem(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if((this.MatchMarker(exp,cframe,env,globals))!=KStream.theEmptyStream)return KStream.theEmptyStream;
			return cframe;
		}
		public Flowable MatchEnd(Compound exp,Frame cframe,Environment env,Globals globals) {
			if(exp==Compound.nil)return cframe;
			return KStream.theEmptyStream;
		}
		public Flowable MatchMarker(Sexp exp,Frame cframe,Environment env,Globals globals) {
			if(!exp.equalp(ConstantAtoms.BackslashChar))return KStream.theEmptyStream;
			return cframe;
		}
		/// <summary>
		/// Label 0 continues MatchSequence with arg as the frame, and label 1 restarts MatchSegment
		/// after state[0]. The state index order must match the arrays built in those methods.
		/// </summary>
		public override Flowable call (int label,object[] state,Sexp arg) {Flowable returnCall = null;
			switch(label){
				case 0:returnCall=(this.MatchSequence((Compound)state[0],(Compound)state[1],(Frame)(object)arg,(Environment)state[2],(Globals)state[3]));break;
				case 1:returnCall=(this.MatchSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]));break;
			}
			return returnCall;
		}
		int closureid;
		public SegmentMatcher(int cid,Environment env,Globals globals) : base(env){closureid=cid;}
		public override Flowable apply(Compound args,Flowable exp,Globals globals) {
			Flowable returnCall = null;Flowable frame = null;
			switch(closureid){
				case 0:{
					frame=this.MatchSingleArgument(args,env,globals);
					if(!(frame==KStream.theEmptyStream))returnCall=this.Resolve(env.adjoin((Frame)(object)frame.getHead()),globals);
				}
				break;
			}
			// When the arguments do not fit, the call operator symbol yields no result, any other
			// symbol is returned unchanged, and anything else throws OutOfTheLanguageException.
			if(frame==KStream.theEmptyStream){
				if(exp==TyperSymbols.Callxoperator)returnCall=KStream.theEmptyStream;
				else if(exp is SymbolAtom)returnCall=exp;else throw new OutOfTheLanguageException(exp);
			}
			return returnCall;
		}
		}
	}
