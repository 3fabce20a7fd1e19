/*
 * Implements four closure bodies, chosen by the id given to the constructor. Each body matches its
 * argument list into a frame of bindings, runs in the closure environment extended with that
 * frame, and yields a result stream. Matching runs as chained flatmap steps whose continuations
 * re-enter call with an integer label and a state array, so the helper methods and the call labels
 * form one pipeline. Body 0 looks up a named variable through the object bound to StarSt and tests
 * it with NullP; a NotFound user throw is passed to a catch function over a new id-1 closure. Body
 * 2 passes a name and two more values to AddGlobalVar, and results with several elements are
 * interleaved lazily.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.matcher;
namespace Zenletia.PHPCA.Closures7
{
	/// <summary>
	/// Bodies 0 and 2 require string-atom first arguments, while bodies 1 and 3 accept any single
	/// argument and return FALSE and nil respectively.
	/// </summary>
	[Serializable]
	public class ControlFlowClosure : ClosureAtom
	{
		/// <summary>
		/// Selects which body apply runs; an id outside 0 to 3 matches no case, leaves matched null
		/// and skips the fallback, so apply returns null.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// The globals argument is not stored; apply and every body receive globals on each call
		/// instead.
		/// </summary>
		public ControlFlowClosure (int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// Branch targets of the ifinternalfunction built in RunGuardedBody, which passes labels
		/// 1560 and 1559; 1559 yields TRUE, 1560 yields FALSE and any other label yields null.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label) {
			case 1559:
				result = Globals.TRUE;
				break;
			case 1560:
				result = Globals.FALSE;
				break;
			}
			return result;
		}

		/// <summary>
		/// Matches a list of exactly one element and binds O to it; an empty or longer list yields
		/// the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable BindSingleArgument (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((!Object.ReferenceEquals (exp, Compound.nil) && Object.ReferenceEquals (exp.cdr, Compound.nil))) {
				cframe = cframe.addBinding (new Binding (PredefinedSymbols.O, (Flowable)exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ReturnNil (Environment env, Globals globals)
		{
			return Compound.nil;
		}
		
		/// <summary>
		/// Matches body 2's arguments: the first element must be a string atom, and each frame from
		/// binding it goes with the rest of the list to label 4, which demands exactly two more
		/// elements. For example ("x" a b) binds S, P, Type and StaticP, while ("x" a) fails in
		/// BindTwoArguments.
		/// </summary>
		public Flowable EvaluateFirstThenRest (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((!Object.ReferenceEquals (exp, Compound.nil))) {
				Flowable result = EvaluateAndBindValue (exp.car, cframe, env, globals);
				result = result.flatmap (new GenericInternalFunction (this, 4, new object[] { exp.cdr, env, globals }));
				return result;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindTwoArguments (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// Length 2 is the only accepted shape; Type takes the first remaining element and
			// StaticP the second.
			if (exp.Length () == 2) {
				cframe = cframe.addBinding (new Binding (PredefinedSymbols.Type, (Flowable)exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding (new Binding (PredefinedSymbols.StaticP, (Flowable)exp.car));
				exp = exp.cdr;
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// S is bound first, then label 3 binds P to the whole string atom, so P holds the atom
		/// itself rather than its character list.
		/// </summary>
		public Flowable EvaluateAndBindValue (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			result = EvaluateStringAtom (exp, cframe, env, globals);
			result = result.flatmap (new GenericInternalFunction (this, 3, new object[] { exp, env, globals }));
			return result;
		}
		
		public Flowable BindValue (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding (new Binding (PredefinedSymbols.P, (Flowable)exp));
			return cframe;
		}
		
		/// <summary>
		/// Any argument that is not a string atom makes the whole match fail with the empty stream.
		/// </summary>
		public Flowable EvaluateStringAtom (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is StringAtom) {
				return BindCharSegments (((StringAtom)exp).toCharList (), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindCharSegments (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindCharSegment (exp, exp, cframe, env, globals);
		}

		/// <summary>
		/// S is bound to a segment covering the full character list, so each string produces
		/// exactly one frame.
		/// </summary>
		public Flowable BindCharSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding (new Binding (PredefinedSymbols.S, (Flowable)new SegmentAtom (exp, Compound.nil)));
		}
		
		/// <summary>
		/// Calls AddGlobalVar on the object bound to StarSt with the list (P Type StaticP) in that
		/// order, so env must already hold all three bindings.
		/// </summary>
		public Flowable InvokeWithBoundArguments (Environment env, Globals globals)
		{
			return MUtils.the_sexecuting (PredefinedSymbols.AddGlobalVar, env.lookupVariable (PredefinedSymbols.StarSt)).apply (
				env.lookupVariable (PredefinedSymbols.P).crossCons (
					env.lookupVariable (PredefinedSymbols.Type).crossCons (
						env.lookupVariable (PredefinedSymbols.StaticP).crossCons (Compound.nil))),
				null, globals);
		}

		/// <summary>
		/// Matches body 0's single string argument, binding S and then Var through label 1; any
		/// other shape yields the empty stream.
		/// </summary>
		public Flowable EvaluateSingleArgument (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((!Object.ReferenceEquals (exp, Compound.nil) && Object.ReferenceEquals (exp.cdr, Compound.nil))) {
				return EvaluateThenBindFirst (exp.car, cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}

		public Flowable EvaluateThenBindFirst (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			result = EvaluateStringName (exp, cframe, env, globals);
			result = result.flatmap (new GenericInternalFunction (this, 1, new object[] { exp, env, globals }));
			return result;
		}
		
		public Flowable BindArgument (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding (new Binding (PredefinedSymbols.Var, (Flowable)exp));
			return cframe;
		}
		
		public Flowable EvaluateStringName (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp is StringAtom) {
				return BindNameChars (((StringAtom)exp).toCharList (), cframe, env, globals);
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable BindNameChars (Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return BindNameSegment (exp, exp, cframe, env, globals);
		}
		
		public Flowable BindNameSegment (Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding (new Binding (PredefinedSymbols.S, (Flowable)new SegmentAtom (exp, Compound.nil)));
		}
		
		public Flowable RunGuarded (Environment env, Globals globals)
		{
			return RunGuardedBody (env, globals);
		}

		/// <summary>
		/// Rethrows the exception unless its type equals the quoted NotFound symbol; in that case a
		/// new id-1 closure in the same environment is flatmapped through a KCatchInternalFunction
		/// holding the exception.
		/// </summary>
		public Flowable HandleUserThrow (UserThrownKablokException c, Environment env, Globals globals)
		{
			if (Object.ReferenceEquals (MatchQuotedAtom (c.type, PairFrame.nil, env, globals), KStream.theEmptyStream))
				throw c;
			return (new ControlFlowClosure (1, env, globals)).flatmap (new KCatchInternalFunction ((KablokException)c, globals));
		}
		
		public Flowable BindSingleValue (Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			if ((!Object.ReferenceEquals (exp, Compound.nil) && Object.ReferenceEquals (exp.cdr, Compound.nil))) {
				cframe = cframe.addBinding (new Binding (PredefinedSymbols.X, (Flowable)exp.car));
				return cframe;
			}
			return KStream.theEmptyStream;
		}

		public Flowable ReturnFalse (Environment env, Globals globals)
		{
			return Globals.FALSE;
		}

		/// <summary>
		/// Empty and single-element streams are returned as they are; otherwise the head is
		/// interleaved with a promise for label 0, which forces the tail later and handles throws
		/// from that forcing the same way as the first evaluation.
		/// </summary>
		public Flowable InterleaveResults (Flowable result, Environment env, Globals globals)
		{
			if (ReferenceEquals (result, KStream.theEmptyStream) || result.isSingletonStream ())
				return result;
			Sexp head = result.getHead ();
			return head.interleave (new GenericPromise (this, 0, new object[] { result, env, globals }));
		}
		
		/// <summary>
		/// Looks up the variable named by Var through the LookupVariable method of the StarSt
		/// object, applies NullP to that result and branches on it through ifmethod.
		/// </summary>
		public Flowable RunGuardedBody (Environment env, Globals globals)
		{
			Flowable result = null;
			Flowable handled = null;
			try {
				result = env.lookupVariable (PredefinedSymbols.NullP).apply (
					MUtils.the_sexecuting (PredefinedSymbols.LookupVariable, env.lookupVariable (PredefinedSymbols.StarSt)).apply (env.lookupVariable (PredefinedSymbols.Var).crossCons (Compound.nil), null, globals).crossCons (Compound.nil),
					null, globals).flatmap (new ifinternalfunction (1560, 1559, (Ifable)this, env, globals));
			}
			catch (UserThrownKablokException x) {
				handled = HandleUserThrow (x, env, globals);
			}
			// handled stays null only when no throw was caught, so a handled throw skips
			// interleaving.
			if (handled == null)
				handled = InterleaveResults (result, env, globals);
			return handled;
		}
		
		/// <summary>
		/// Succeeds with the given frame unchanged only when exp equals the quoted NotFound symbol;
		/// no bindings are added.
		/// </summary>
		public Flowable MatchQuotedAtom (Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable result = null;
			if (!exp.equalp (new QuotedAtom (PredefinedSymbols.NotFound)))
				return KStream.theEmptyStream;
			result = cframe;
			return result;
		}
		
		/// <summary>
		/// Resumes a pipeline step: label selects the continuation and state carries what its
		/// creator captured. Labels 1, 3 and 4 receive the frame being built in arg, while labels 2
		/// and 5 receive only globals in state and extend the closure's own env with the frame.
		/// </summary>
		public override Flowable call (int label, object[] state, Sexp arg)
		{
			Flowable result = null;
			switch (label) {
			case 0:
				Flowable resulttail = null;
				Flowable resultInterleaved = null;
				try {
					resulttail = ((Flowable)state [0]).tail ();
				}
				catch (UserThrownKablokException c) {
					resultInterleaved = HandleUserThrow (c, (Environment)state [1], (Globals)state [2]);
				}
				if (resultInterleaved == null)
					resultInterleaved = InterleaveResults (resulttail, (Environment)state [1], (Globals)state [2]);
				result = resultInterleaved;
				break;
			case 1:
				result = BindArgument ((Sexp)state [0], (Frame)arg, (Environment)state [1], (Globals)state [2]);
				break;
			case 2:
				// The extended environment is stored in the static InternalFunction.addjoinresult
				// before use, so any other code reading that field sees this value.
				InternalFunction.addjoinresult = env.adjoin ((Frame)arg.getHead ());
				result = RunGuarded (InternalFunction.addjoinresult, (Globals)state [0]);
				break;
			case 3:
				result = BindValue ((Sexp)state [0], (Frame)arg, (Environment)state [1], (Globals)state [2]);
				break;
			case 4:
				result = BindTwoArguments ((Compound)state [0], (Frame)arg, (Environment)state [1], (Globals)state [2]);
				break;
			case 5:
				InternalFunction.addjoinresult = env.adjoin ((Frame)arg.getHead ());
				result = InvokeWithBoundArguments (InternalFunction.addjoinresult, (Globals)state [0]);
				break;
			}
			return result; 
		}
		
		/// <summary>
		/// Bodies 1 and 3 always use the first matched frame. Bodies 0 and 2 also use only the
		/// first frame unless exp is CallXOperator, in which case they run once for each matched
		/// frame through flatmap labels 2 or 5.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable matched = null;
			object[] localCallCachingList;
			switch (closureid) {
			case 1:
				matched = BindSingleValue (args, env, globals);
				if (!ReferenceEquals (matched, KStream.theEmptyStream))
					result = ReturnFalse (env.adjoin ((Frame)matched.getHead ()), globals);
				break;
			case 3:
				matched = BindSingleArgument (args, env, globals);
				if (!ReferenceEquals (matched, KStream.theEmptyStream))
					result = ReturnNil (env.adjoin ((Frame)matched.getHead ()), globals);
				break;
			case 2:
				matched = EvaluateFirstThenRest (args, env, globals);
				if (!ReferenceEquals (matched, KStream.theEmptyStream))
					if (!ReferenceEquals (exp, PredefinedSymbols.CallXOperator))
						result = InvokeWithBoundArguments (env.adjoin ((Frame)matched.getHead ()), globals);
					else {
						localCallCachingList = new object[]{globals};
						result = matched.flatmap (new GenericInternalFunction (this, 5, localCallCachingList)); 
					}
				break;
			case 0:
				matched = EvaluateSingleArgument (args, env, globals);
				if (!ReferenceEquals (matched, KStream.theEmptyStream))
					if (!ReferenceEquals (exp, PredefinedSymbols.CallXOperator))
						result = RunGuarded (env.adjoin ((Frame)matched.getHead ()), globals);
					else {
						localCallCachingList = new object[]{globals};
						result = matched.flatmap (new GenericInternalFunction (this, 2, localCallCachingList)); 
					}
				break;
			}
			// On no match, a CallXOperator call yields the empty stream, a symbol exp is returned
			// as it is, and any other exp raises OutOfTheLanguageException.
			if (ReferenceEquals (matched, KStream.theEmptyStream))
				if (ReferenceEquals (exp, PredefinedSymbols.CallXOperator))
					result = KStream.theEmptyStream;
				else
					if ((exp is SymbolAtom))
						result = exp;
					else
						throw new OutOfTheLanguageException (exp);
			return result;
		}
	}
}
