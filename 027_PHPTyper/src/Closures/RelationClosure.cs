/*
 * Implements three closure behaviours chosen by the id given at construction: unpacking one
 * argument, typing one argument against the project scope, or splitting one string argument at its
 * last backslash. For strings, apply drives ExpandSegment, ExpandAfterMarker and
 * ExpandGoalSequence, which build solution frames binding Ini and Filename. When a step yields
 * several frames, the remaining work is deferred through call, which picks a label and unpacks the
 * state array that the deferring step packed. Each non-empty result adjoins a frame to the closure
 * environment before the follow-up step reads its bindings.
 */
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.machine;
using Zenletia.Kablok.Runtime.engine;
using Zenletia.Kablok.Runtime.repl;
using Zenletia.Kablok.Runtime.jsre;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.lexer;
using Zenletia.Kablok.Runtime.parser.scanner;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.cfgrule;
using Zenletia.Kablok.Runtime.parser.cfgrule.constructions;
using Zenletia.Kablok.Runtime.parser.cfgrule.lambdabuilders;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.streams.state;
using Zenletia.Kablok.Runtime.evaluator.environments;

using Zenletia.Kablok.Runtime.relations;
using Zenletia.Kablok.Runtime.relations.file;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.unification;

namespace PHPTyper.Closures
{
	[System.Serializable()]
	
	public class RelationClosure : ClosureAtom {
	
		// CLOSURE INITIALIZATION
		
		
		private int closureid = 0;
		/// <summary>
		/// The id is fixed per instance and selects the branch in apply; an id other than 0, 1 or 2
		/// makes apply return null.
		/// </summary>
		public RelationClosure (int cid, Environment env, Globals globals) : base (env) { closureid = cid; }
		
		// END CLOSURE INITIALIZATION
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable rv = null;
			Flowable rs = null;
			switch (closureid) {
			case 2:
			
			rs = ParseSingleGoal(args, env, globals);
			if (rs != KStream.theEmptyStream) {
				// Without Callxoperator only the first solution frame is used; with it, label 2 of
				// call handles every frame.
				if (exp != TyperSymbols.Callxoperator) {
					rv = AppendResults(env.adjoin((Frame)rs.getHead()), globals);
				} else {
					
					Flowable temp = rs;
					RelationClosure self = this;
					int cId = 2;
					object[] state = new object[]{ globals};
					rv = 
					(Flowable)temp.flatmap((InternalFunction)new GenericInternalFunction( self , cId ,  state ))
					;
				}
			}
			break;
			case 1:
			
			rs = BindSingleArgument(args, env, globals);
			if (rs != KStream.theEmptyStream) {
				rv = LookupBoundArgument(env.adjoin((Frame)rs.getHead()), globals);
			}
			break;
			case 0:
			
			rs = BindPairArguments(args, env, globals);
			if (rs != KStream.theEmptyStream) {
				rv = UnifyPairArguments(env.adjoin((Frame)rs.getHead()), globals);
			}
			break;
			}
			
			// An empty stream here means the argument count or shape did not match. The result is
			// then an empty stream for Callxoperator or the symbol itself; any other expression
			// throws.
			if (rs == KStream.theEmptyStream) {
				if (exp == TyperSymbols.Callxoperator) {
					rv = KStream.theEmptyStream;
				} else if (exp is SymbolAtom) {
					rv = exp;
				} else {
					throw new OutOfTheLanguageException(exp);
				}
			}
			return rv;
		}
		/// <summary>
		/// Labels must match the state layouts packed by the callers: 0 by ExpandGoalSequence, 1 by
		/// ExpandSegment and 2 by apply.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable rv = null;
			switch (label) {
			case 0:
			
				rv = ExpandGoalSequence(
				((Compound)state[ 0 ])
				, 
				((Compound)state[ 1 ])
				, 
				((Frame)arg)
				, 
				((Environment)state[ 2 ])
				, 
				((Globals)state[ 3 ])
				);
			
				break;
			case 1:
			
				// Resumes the scan one element past the position already tried, so each position
				// is tried once.
				rv = ExpandSegment(
				((Compound)state[ 0 ]).cdr
				, 
				((Compound)state[ 1 ])
				, 
				((Frame)state[ 2 ])
				, 
				((Environment)state[ 3 ])
				, 
				((Globals)state[ 4 ])
				);
			
				break;
			case 2:
			
				// This uses the closure's own environment, not the state, and stores the result in
				// a static field of InternalFunction before reading it back.
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				rv = AppendResults(InternalFunction.addjoinresult, 
				((Globals)state[ 0 ])
				);
			
				break;
			}
			return rv;
		}
		
		public Flowable ParseSingleGoal(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			// Only a list with exactly one element proceeds; an empty list or two or more
			// arguments gives the empty stream.
			if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil) { return ParseStringGoal(exp.car, cframe, env, globals); } else { return KStream.theEmptyStream; };
		}
		public Flowable ParseStringGoal(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (exp is StringAtom) { return ExpandCharGoals( ((StringAtom)exp).toCharList() , cframe, env, globals); } else { return KStream.theEmptyStream; };
		}
		public Flowable ExpandCharGoals(Compound exp, Frame cframe, Environment env, Globals globals) { return ExpandSegment(exp,  exp , cframe, env, globals); }
		public Flowable ExpandSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Frame outerframe = cframe;
			Flowable temp = null;
			// Ini holds this segment object, and later setEnd calls mutate it. The bound value
			// therefore grows as the loop advances rather than being copied.
			SegmentAtom accframe = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.Ini, accframe));
			// Example "a\b\c": at the first backslash the goal sequence meets the second one and
			// fails. At the second it succeeds with Ini "a\b" and Filename "c", so only the last
			// backslash splits the string.
			for (;exp != Compound.nil;exp = exp.cdr, accframe.setEnd(exp)) {
				if ((temp = ExpandAfterMarker(exp, cframe, env, globals)) != KStream.theEmptyStream) {
				// The first success is returned at once, interleaved with a lazy promise that
				// resumes the scan later.
				return temp.interleave((Forzable)new GenericPromise( this , 1 ,  new object[]{exp, iseg, outerframe, env, globals}));
			}
			}
			// Reached when no position produced a result, which includes a string with no
			// backslash; that case yields the empty stream.
			return ExpandAfterMarker(exp, cframe, env, globals);
		}
		public Flowable ExpandAfterMarker(Compound exp, Frame cframe, Environment env, Globals globals) {
			// Consumes the backslash itself, so Filename starts just after it.
			if (exp != Compound.nil &&exp.car.equalp(
			ConstantAtoms.BackslashChar
			)) exp = exp.cdr; else return KStream.theEmptyStream;
			return ExpandGoalSequence(exp,  exp , cframe, env, globals);
		}
		public Flowable ExpandGoalSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Flowable temp = null;
			Frame outerframe = cframe;
			SegmentAtom accframe = new SegmentAtom(iseg, exp);
			cframe = cframe.addBinding(new Binding(TyperSymbols.Filename, accframe));
			// The end of Filename is updated in the increment step, after exp has moved in the
			// body, so the segment always covers the characters already accepted.
			for (;exp != Compound.nil; accframe.setEnd(exp)) {
				// The check is against outerframe, which lacks the Filename binding, but the frame
				// finally returned is cframe.
				if ((temp = CheckGoalSucceeds(exp.car, outerframe, env, globals)) != KStream.theEmptyStream) {
				exp = exp.cdr;
				if (temp.isSingletonStream()) {
					outerframe = (Frame)temp.getHead();
				} else {
					// More than one solution means the rest of the sequence is expanded per frame
					// through label 0.
					return temp.flatmap((InternalFunction)new GenericInternalFunction( this , 0 ,  new object[]{exp, iseg, env, globals}));
				}
			} else { return FinishGoalList(exp, cframe, env, globals); };
			}
			return FinishGoalList(exp, cframe, env, globals);
		}
		public Flowable CheckGoalSucceeds(Sexp exp, Frame cframe, Environment env, Globals globals) {
			// This inverts MatchMarker: a backslash fails the goal and any other element passes.
			if (MatchMarker(exp, cframe, env, globals) != KStream.theEmptyStream) { return KStream.theEmptyStream; } else { return cframe; };
		}
		public Flowable FinishGoalList(Compound exp, Frame cframe, Environment env, Globals globals) {
			// Success requires reaching the end; stopping at a backslash midway returns the empty
			// stream.
			if (exp == Compound.nil) { return cframe; } else { return KStream.theEmptyStream; };
		}
		public Flowable MatchMarker(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (!exp.equalp(
			ConstantAtoms.BackslashChar
			)) return KStream.theEmptyStream; else return cframe;
		}
		public Flowable AppendResults(Environment env, Globals globals) { return env.lookupVariable(TyperSymbols.StringWord).apply(env.lookupVariable(TyperSymbols.Filename).crossAppend(Compound.nil), null, globals); }
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.X, exp.car));
				return cframe;
			} else { return KStream.theEmptyStream; };
		}
		public Flowable LookupBoundArgument(Environment env, Globals globals) { return env.lookupVariable(TyperSymbols.X); }
		public Flowable BindPairArguments(Compound exp, Environment env, Globals globals) {
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.Ast, exp.car));
				return cframe;
			} else { return KStream.theEmptyStream; };
		}
		public Flowable UnifyPairArguments(Environment env, Globals globals) {
			// The order matters. The module scope is set from the project scope before the proc
			// scope copies the module scope. forceAllSolutions evaluates each assignment
			// immediately.
			env.setVariable(TyperSymbols.TyperCurrentModuleScope, env.lookupVariable(TyperSymbols.TyperProjectScope)).forceAllSolutions();
			env.setVariable(TyperSymbols.TyperCurrentProcScope, env.lookupVariable(TyperSymbols.TyperCurrentModuleScope)).forceAllSolutions();
			return MUtils.the_sexecuting(TyperSymbols.Totype, env.lookupVariable(TyperSymbols.Ast)).apply(env.lookupVariable(TyperSymbols.TyperProjectScope).crossCons(Compound.nil), null, globals);
		}
	}
}
