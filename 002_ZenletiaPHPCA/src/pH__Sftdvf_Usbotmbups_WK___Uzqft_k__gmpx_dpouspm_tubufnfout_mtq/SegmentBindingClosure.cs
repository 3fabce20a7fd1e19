/*
 * Two closure classes each bundle several small compiled functions, with the integer passed to the
 * constructor choosing which one apply runs. Each function first matches the argument list against
 * a pattern and builds a frame of bindings. If the match succeeds, the body runs in the captured
 * environment extended by that frame. If it fails, apply returns the empty stream, hands back a
 * symbol expression unchanged, or throws. SegmentBindingClosure builds text with the environment's
 * string-append and mapping functions, while AssignmentClosure2 reads and writes two environment
 * variables in getter/setter pairs.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.exceptions;

using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

	[Serializable]
	public class SegmentBindingClosure : ClosureAtom {
		/// <summary>
		/// Matches exactly two arguments: a segment holding a single element, which BindSingle
		/// binds to Body, and any value, bound to Sco. For example, (seg(a) s) yields Body=a and
		/// Sco=s, while (seg(a b) s) or a non-segment first argument yields the empty stream.
		/// </summary>
		public Flowable BindSegment(Compound exp, Environment env, Globals globals) {
			Frame frm = PairFrame.nil;
			if(exp.Length() == 2) {
				if(exp.car is SegmentAtom) {
					Flowable res;
					res = BindSingle(((SegmentAtom)exp.car).segmentValue(), frm, env, globals);
					// BindSingle signals a mismatch with the empty stream rather than a frame, so
					// the value must be checked before the cast below.
					if(res == KStream.theEmptyStream) return KStream.theEmptyStream;
					frm = (Frame) res;
				} else {
					return KStream.theEmptyStream;
				}
				exp = exp.cdr;
				frm = frm.addBinding(new Binding(TranslatorSymbols.Sco, (Flowable) exp.car));
				exp = exp.cdr;
				return frm;
			} else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Succeeds only for a one-element list; nil and longer lists both return the empty stream.
		/// Body is added to the frame passed in, so the caller's earlier bindings are kept.
		/// </summary>
		public Flowable BindSingle(Compound exp, Frame cframe, Environment env, Globals globals) {
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(TranslatorSymbols.Body, (Flowable) exp.car));
				return cframe;
			} else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Calls the ToTypeCache function with the two-element list (Body Sco) built by consing
		/// onto nil.
		/// </summary>
		public Flowable ApplyToBoundArgs(Environment env, Globals globals) {
			return env.lookupVariable(TranslatorSymbols.ToTypeCache).apply(env.lookupVariable(TranslatorSymbols.Body).crossCons(env.lookupVariable(TranslatorSymbols.Sco).crossCons(Compound.nil)) , null, globals);
		}
		
		/// <summary>
		/// Chooses the function apply dispatches to; any value other than 0 to 3 makes apply return
		/// null.
		/// </summary>
		private int closureid = 0;
		public SegmentBindingClosure(int cid, Environment env, Globals globals) :base (env) {
			closureid = cid;
		}
		
		/// <summary>
		/// A pattern mismatch leaves ret1 as the empty stream. A CallXOperator caller then gets the
		/// empty stream, a symbol expression is returned as the result, and any other expression
		/// raises OutOfTheLanguageException.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable ret = null; Flowable ret1 = null; switch(closureid) {
			case 1: ret1 = BindFirst(args, env, globals); if(ret1 != KStream.theEmptyStream) ret = ApplyToFirst(env.adjoin((Frame) ret1.getHead()), globals); break;
			case 3: ret1 = BindSegment(args, env, globals); if(ret1 != KStream.theEmptyStream) ret = ApplyToBoundArgs(env.adjoin((Frame) ret1.getHead()), globals); break;
			case 2: ret1 = BindEmptySegment(args, env, globals); if(ret1 != KStream.theEmptyStream) ret = ApplyNullary(env.adjoin((Frame) ret1.getHead()), globals); break;
			// Id 0 takes no arguments: nil matches with an empty frame, and any argument list is a
			// mismatch.
			case 0: if(args == Compound.nil) { ret1 = PairFrame.nil; ret = BuildApplication(env.adjoin((Frame) ret1.getHead()), globals); } else ret1 = KStream.theEmptyStream; break;
			default: break;
			} if(ret1 == KStream.theEmptyStream) if(exp == TranslatorSymbols.CallXOperator) ret = KStream.theEmptyStream; else if(exp is SymbolAtom) ret = exp; else throw new OutOfTheLanguageException(exp); return ret;
		}
		
		/// <summary>
		/// Like BindSegment, but the first of the two arguments must be an empty segment and only
		/// Sco is bound.
		/// </summary>
		public Flowable BindEmptySegment(Compound exp, Environment env, Globals globals) {
			Frame frm = PairFrame.nil;
			if(exp.Length() == 2) {
				if(!(exp.car is SegmentAtom && ((SegmentAtom)exp.car).isEmpty())) return KStream.theEmptyStream;

				exp = exp.cdr;
				frm = frm.addBinding(new Binding(TranslatorSymbols.Sco, (Flowable) exp.car));
				exp = exp.cdr;
				return frm;
			} else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Returns the result of calling Bottom with no arguments; the bound Sco is not used.
		/// </summary>
		public Flowable ApplyNullary(Environment env, Globals globals) {
			return env.lookupVariable(TranslatorSymbols.Bottom).apply((Compound)Compound.nil, null, globals);
		}
		
		/// <summary>
		/// Concatenates FunctionQuote, the stringified Expression and a newline with one string per
		/// element of TrueFalseStatementOpt. That last part comes from mapping a new id-1 closure
		/// over the list. crossAppend splices the mapped results into the argument list rather than
		/// adding them as one nested element.
		/// </summary>
		public Flowable BuildApplication(Environment env, Globals globals) {
			return env.lookupVariable(TranslatorSymbols.StringAppend).apply(((Sexp)RuleLiterals.FunctionQuote).crossCons(env.lookupVariable(TranslatorSymbols.ToStringMarker).apply(env.lookupVariable(TranslatorSymbols.Expression).crossCons(Compound.nil) , null, globals).crossCons(env.lookupVariable(TranslatorSymbols.Newline).crossCons(env.lookupVariable(TranslatorSymbols.MapSegment).apply(new SegmentBindingClosure(1, env, globals).crossCons(env.lookupVariable(TranslatorSymbols.TrueFalseStatementOpt).crossCons(Compound.nil)) , null, globals).crossAppend(Compound.nil))))
			

			 , null, globals);
		}
		
		/// <summary>
		/// Binds a single argument to X; nil or more than one argument is a mismatch.
		/// </summary>
		public Flowable BindFirst(Compound exp, Environment env, Globals globals) {
			Frame frm = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				frm = frm.addBinding(new Binding(TranslatorSymbols.X, (Flowable) exp.car));
				return frm;
			} else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Yields a newline followed by the string form of X, so each mapped element starts on its
		/// own line.
		/// </summary>
		public Flowable ApplyToFirst(Environment env, Globals globals) {
			return env.lookupVariable(TranslatorSymbols.StringAppend).apply(env.lookupVariable(TranslatorSymbols.Newline).crossCons(env.lookupVariable(TranslatorSymbols.ToStringMarker).apply(env.lookupVariable(TranslatorSymbols.X).crossCons(Compound.nil) , null, globals).crossCons(Compound.nil))

			
			 , null, globals);
		}
		
	} // SegmentBindingClosure
	
	/// <summary>
	/// Ids 3 and 2 get and set TSelf, and ids 1 and 0 get and set EmbeddedComments.
	/// </summary>
	[Serializable]
	public class AssignmentClosure2 : ClosureAtom {
		public Flowable GetStoredValue(Environment env, Globals globals) {
			return env.lookupVariable(TranslatorSymbols.TSelf);
		}
		
		public Flowable BindValueArg(Compound exp, Environment env, Globals globals) {
			Frame frm = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				frm = frm.addBinding(new Binding(TranslatorSymbols.Me, (Flowable) exp.car));
				return frm;
			} else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The argument reaches TSelf through the Me binding. The value returned is whatever
		/// setVariable returns, not a fresh lookup.
		/// </summary>
		public Flowable StoreArgument(Environment env, Globals globals) {
			return env.setVariable(TranslatorSymbols.TSelf, env.lookupVariable(TranslatorSymbols.Me));
		}
		
		public Flowable ReadTarget(Environment env, Globals globals) {
			return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
		}
		
		public Flowable BindTargetArg(Compound exp, Environment env, Globals globals) {
			Frame frm = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil) {
				frm = frm.addBinding(new Binding(TranslatorSymbols.Comments, (Flowable) exp.car));
				return frm;
			} else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The setter's result is forced to all solutions before the new value is read back, so the
		/// assignment has taken effect when EmbeddedComments is returned.
		/// </summary>
		public Flowable AssignAndForce(Environment env, Globals globals) {
			env.setVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.Comments)).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
		}
		
		private int closureid = 0;
		public AssignmentClosure2(int cid, Environment env, Globals globals) :base (env) {
			closureid = cid;
		}
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable ret = null; Flowable ret1 = null; switch(closureid) {
			case 3: if(args == Compound.nil) { ret1 = PairFrame.nil; ret = GetStoredValue(env.adjoin((Frame) ret1.getHead()), globals); } else ret1 = KStream.theEmptyStream; break;
			case 2: ret1 = BindValueArg(args, env, globals); if(ret1 != KStream.theEmptyStream) ret = StoreArgument(env.adjoin((Frame) ret1.getHead()), globals); break;
			case 1: if(args == Compound.nil) { ret1 = PairFrame.nil; ret = ReadTarget(env.adjoin((Frame) ret1.getHead()), globals); } else ret1 = KStream.theEmptyStream; break;
			case 0: ret1 = BindTargetArg(args, env, globals); if(ret1 != KStream.theEmptyStream) ret = AssignAndForce(env.adjoin((Frame) ret1.getHead()), globals); break;
			default: break;
			} if(ret1 == KStream.theEmptyStream) if(exp == TranslatorSymbols.CallXOperator) ret = KStream.theEmptyStream; else if(exp is SymbolAtom) ret = exp; else throw new OutOfTheLanguageException(exp); return ret;
		}
	} // AssignmentClosure2
	
} // namespace
