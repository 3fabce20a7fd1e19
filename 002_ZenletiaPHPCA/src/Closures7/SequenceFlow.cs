/*
 * SequenceFlow is a closure with several clauses, and its constructor's id picks which one `apply`
 * runs. A clause first matches the argument list into a binding frame, or into
 * `KStream.theEmptyStream` when the match fails. On success, it runs its body in `env` extended
 * with the head frame. The bodies call the `Handle` value with a single symbol, call `Segment`, or
 * return a constant. Results from `Handle` pass through `LiftResult`, which uses deferred promises
 * back into `call`, so a `UserThrownKablokException` raised while reading a later stream element
 * still reaches `CatchThrown`.
 */
using Zenletia.Kablok.Runtime.dispatcher;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams.console;
using Zenletia.Kablok.Runtime.unification.unifiers;
using Zenletia.Kablok.Runtime.factory;
using Zenletia.Kablok.Runtime.evaluator.analyzer;
using Zenletia.Kablok.Runtime.engine;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.primites;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.analyzer.primites;
using Zenletia.Kablok.Runtime.parser.sexpressions.analyzer;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.math;
using Zenletia.Kablok.Runtime.Primites;



namespace Zenletia.PHPCA.Closures7
{
	/// <summary>
	/// Each body runs in the captured `env` extended with the matched frame, never in the caller's
	/// environment.
	/// </summary>
	[Serializable()]
	public class SequenceFlow : ClosureAtom {

		/// <summary>
		/// Branch targets for the `ifinternalfunction` that `CheckBuiltin` builds, which picks
		/// label 1606 or 1605 for each predicate result. An unknown label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch(label) {
			case 1605: result = CallParamReferences(env, globals);break;
			case 1606: result = env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil, (Flowable)null, globals); break;
			
			}
			return result;
		}

		/// <summary>
		/// Fixed at construction: 0 matches a single zero, 1 queries original parameter types, 2
		/// checks builtin, 3 binds `Failed`, 4 matches zero or nil.
		/// </summary>
		private int closureid=0;
		public SequenceFlow(int cid,Environment env, Globals globals) : base(env){
			closureid = cid;
		}
		
		/// <summary>
		/// For clauses other than 4, only the head frame of `val` is used, so further matches are
		/// ignored.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable returnvalue=null;
			Flowable val=null;
			switch(closureid) {
			case 3: {
			val = BindFailed(args,env,globals);
			if(val!=KStream.theEmptyStream)
			returnvalue = CallSegment(env.adjoin((Frame)val.getHead()),globals);
			} break;
			case 4: {
			val = MatchZeroArgs(args,env,globals);
			// The `else` binds to this inner `if`. A `CallXOperator` call gets zero once for every
			// matching frame, while any other caller gets zero once.
			if(val!=KStream.theEmptyStream)
			if(exp!=PredefinedSymbols.CallXOperator)
			returnvalue = ReturnZero(env.adjoin((Frame)val.getHead()),globals);
			else
			returnvalue = val.flatmap(new GenericInternalFunction(this, 2, new object[] { globals }));
			} break;
			case 2: {
			val = BindHandleForBuiltin(args,env,globals);
			if(val!=KStream.theEmptyStream)
			returnvalue = CheckBuiltin(env.adjoin((Frame)val.getHead()),globals);
			} break;
			case 1: {
			val = BindHandleForTypes(args,env,globals);
			if(val!=KStream.theEmptyStream)
			returnvalue = CallOriginalParamTypes(env.adjoin((Frame)val.getHead()),globals);
			} break;
			case 0: {
			val = MatchZeroIdentity(args,env,globals);
			if(val!=KStream.theEmptyStream)
			returnvalue = ReturnFalse(env.adjoin((Frame)val.getHead()),globals);
			} break;
			}
			// Failure handling differs by caller. A `CallXOperator` call gets an empty stream, a
			// symbol `exp` is returned unchanged, and anything else throws.
			if(val==KStream.theEmptyStream) {
			if(exp==PredefinedSymbols.CallXOperator)
			returnvalue = KStream.theEmptyStream;
			else
			if(exp is SymbolAtom)
			returnvalue=exp;
			else
			throw new OutOfTheLanguageException(exp);
			}
			return returnvalue;
		}

		public override Flowable call (int label, object[] state, Sexp arg)
		{
			Flowable returnvalue=null;
			switch (label)
			{
				// Promise body from `LiftResult`: state holds the stream, the environment and the
				// globals.
				case 0:
				{
					Flowable val1 = null;
					Flowable result = null;
					try
					{
						// Forcing the tail can raise a user exception, so it is caught here,
						// element by element.
						val1 = ((Flowable)state[0]).tail();
					}
					catch(UserThrownKablokException e)
					{
						result = CatchThrown(e, (Environment)state[1], (Globals)state[2]);
					}
					if (result == null)
						result = LiftResult(val1, (Environment)state[1], (Globals)state[2]);
					returnvalue = result;
				
				}
				break;
				case 1:
				{
					// Deferred second alternative of `MatchZeroOrNil`, run only when the
					// interleave reaches it.
					returnvalue = MatchNil((Sexp) state[0], (Frame) state[1], (Environment) state[2], (Globals) state[3]);
				}
				break;
				case 2:
				{
					// The adjoined environment is stored in the static
					// `InternalFunction.addjoinresult` before the body runs.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					returnvalue = ReturnZero(InternalFunction.addjoinresult, (Globals) state[0]);
				}
				break;
			}
			return returnvalue;
		}

		public Flowable MatchZeroArgs(Compound exp,Environment env, Globals globals){
			// Accepts exactly one argument. Both `()` and a list of two or more fail.
			Frame frame = PairFrame.nil;
			if ( exp != Compound.nil&&exp.cdr==Compound.nil)
				return MatchZeroOrNil(exp.car,frame,env,globals);
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// For the argument 0, `MatchZero` yields the frame and the nil alternative then yields the
		/// empty stream. For nil, the order is reversed.
		/// </summary>
		public Flowable MatchZeroOrNil(Sexp exp,Frame cframe,Environment env, Globals globals){
			Frame sframe = cframe;
			Flowable rr=null;
			rr = MatchZero(exp,cframe,env,globals);
			return rr.interleave(new GenericPromise(this, 1, new object[] { exp, sframe, env, globals }));
		}

		public Flowable MatchNil(Sexp exp,Frame cframe,Environment env, Globals globals){
			if ( exp!=Compound.nil)
				return KStream.theEmptyStream;
			return cframe;
		}

		public Flowable MatchZero(Sexp exp,Frame cframe,Environment env, Globals globals){
			if(!exp.equalp(WellKnownAtoms.ZeroInteger))
				return KStream.theEmptyStream;
			return cframe;
		}

		public Flowable ReturnZero(Environment env, Globals globals){
			return WellKnownAtoms.ZeroInteger;
		}

		public Flowable BindHandleForBuiltin(Compound exp,Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if ( exp != Compound.nil&&exp.cdr==Compound.nil){
				//symbol argument.cdr==null
				frame = frame.addBinding(new Binding(PredefinedSymbols.Handle, exp.car ));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable CheckBuiltin(Environment env, Globals globals){
			// Applies `Handle` to the one-element list built from `StIsBuiltinP` with `crossCons`,
			// then branches through `ifmethod` for each result.
			return env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StIsBuiltinP).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1606, 1605, this,  env, globals));
		}

		public Flowable CatchThrown(UserThrownKablokException c,Environment env, Globals globals){
			// Only a thrown type equal to the quoted `NotFound` symbol is handled. Every other
			// exception propagates unchanged.
			if(MatchNotFound(c.type,PairFrame.nil,env,globals)==KStream.theEmptyStream)
				throw c;
			// Passes a fresh clause-3 closure over the same `env` and the exception to
			// `KCatchInternalFunction`.
			return new SequenceFlow(3, env, globals).flatmap(new KCatchInternalFunction(c, globals));
		}

		public Flowable BindFailed(Compound exp,Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if ( exp != Compound.nil&&exp.cdr==Compound.nil){
				//symbol argument.cdr==null
				frame = frame.addBinding(new Binding(PredefinedSymbols.Failed, exp.car ));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable CallSegment(Environment env, Globals globals){
			return env.lookupVariable(PredefinedSymbols.Segment).apply((Compound)Compound.nil, (Flowable)null, globals);
		}

		public Flowable CallParamReferences(Environment env, Globals globals) {
			Flowable function = null;
			Flowable result=null;
			try {
			// The exception can be raised only by this call. `LiftResult` then covers the ones
			// raised later, while the stream is read.
			function = env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StParamReferences).crossCons(Compound.nil), null, globals);
			}
			catch(UserThrownKablokException e) {
			result = CatchThrown(e, env, globals);
			}
			if(result==null)
			result = LiftResult(function, env, globals);
			return result;
		}

		public Flowable LiftResult(Flowable result,Environment env, Globals globals) {
		// Empty and singleton results need no wrapping, because no tail will be forced later.
		if(result==KStream.theEmptyStream || result.isSingletonStream())
			return result;
		/* If result is a stream of evaluations, apply lift over each evaluation*/
			Sexp temporal = result.getHead();
			// The head is returned at once. The rest is lifted lazily by `call` label 0, which
			// recurses into `LiftResult` on the tail.
			return temporal.interleave(
				new GenericPromise(this, 0, new object[] { result, env, globals })
			);
		}

		public Flowable MatchNotFound(Sexp exp,Frame cframe,Environment env, Globals globals){
			Flowable rr = null;
			// Compared with `equalp` against a freshly built quoted atom, so the match depends on
			// structural equality.
			if(!exp.equalp(new QuotedAtom(PredefinedSymbols.NotFound)))
				return KStream.theEmptyStream;
			rr = cframe;
			return rr;
		}

		public Flowable BindHandleForTypes(Compound exp,Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if ( exp != Compound.nil&&exp.cdr==Compound.nil){
				//symbol argument.cdr==null
				frame = frame.addBinding(new Binding(PredefinedSymbols.Handle, exp.car ));
				return frame;
			}
			return KStream.theEmptyStream;
		}

		public Flowable CallOriginalParamTypes(Environment env, Globals globals){
			Flowable pred;
			pred = env.lookupVariable(PredefinedSymbols.Handle).apply(env.lookupVariable(PredefinedSymbols.StOriginalParamTypes).crossCons(Compound.nil), null, globals);
			return pred;
		}

		public Flowable MatchZeroIdentity(Compound exp,Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			// Unlike clause 4, nil is not accepted here. Only a single argument equal to zero
			// matches.
			if ( exp != Compound.nil&&exp.cdr==Compound.nil&&
				exp.car.equalp(WellKnownAtoms.ZeroInteger)){
				return frame;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Clause 0 always answers false once its zero pattern has matched.
		/// </summary>
		public Flowable ReturnFalse(Environment env, Globals globals){
			return Globals.FALSE;
		}
	}
}
