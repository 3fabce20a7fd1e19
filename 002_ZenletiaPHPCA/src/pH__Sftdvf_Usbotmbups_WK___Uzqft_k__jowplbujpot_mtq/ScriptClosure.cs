/*
 * Implements several interpreted procedures in one closure class, and the id given to the
 * constructor picks which one apply runs. Each procedure first checks the shape of its argument
 * list and binds the arguments in a new frame joined onto the captured environment. It then runs
 * its body by looking up runtime variables and applying them. Intermediate results are stored with
 * defineVariable and forced with forceAllSolutions before later steps read them. Conditionals go
 * through ifinternalfunction, which calls back into ifmethod by label, and pattern-match
 * continuations go through GenericInternalFunction, which calls back into call by label.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq
{
	[Serializable]
	public class ScriptClosure : ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the conditionals built with ifinternalfunction in RunProcedure and
		/// LookupAndMap; each label pair handed to ifinternalfunction names two cases here, and an
		/// unknown label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable __var_return_value = null;
			switch (label)
			{
				// Non-empty case: applies SegmentFirst to a one-element list holding the value of
				// Rest.
				case (1125):
					__var_return_value = env.lookupVariable(SymbolConstants.SegmentFirst).apply(env.lookupVariable(SymbolConstants.Rest).crossCons(Compound.nil), null, globals);
					break;
				case (1126):
					__var_return_value = Markers.z111693;
					break;
				case (1123):
					// Returns the stored TypeKeyword value unchanged.
					__var_return_value = env.lookupVariable(SymbolConstants.TypeKeyword);
					break;
				case (1124):
					// Computes the type by calling CalcType with no arguments and stores it in
					// TypeKeyword; the branch value is what setVariable returns.
					__var_return_value = env.setVariable(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.CalcType).apply(Compound.nil, null, globals));
					break;
			}
			return __var_return_value;
		}
		
		/// <summary>
		/// Succeeds only for exactly one argument that passes the Scope type test, binding it as
		/// Sco; any other list, including an empty one, yields the empty stream, so apply falls
		/// through to its fallback.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame f = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if(AMHelper.isType(SymbolConstants.Scope, exp.car, env, globals))
					f = f.addBinding(new Binding(SymbolConstants.Sco, (Flowable)(exp.car)));
				else
					return KStream.theEmptyStream;
				return f;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for closure id 3. Each define is forced so its lazy value exists before the next
		/// line looks it up: InitialValue depends on whether Rest is empty, ValType converts it
		/// against Sco, and IdType comes from DispatchForm.
		/// </summary>
		public Flowable RunProcedure(Environment env, Globals globals)
		{
			((Sexp)(env.defineVariable(SymbolConstants.InitialValue, env.lookupVariable(SymbolConstants.IsEmptySegment).apply(env.lookupVariable(SymbolConstants.Rest).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1126, 1125, this, env, globals))))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolConstants.ValType, env.lookupVariable(SymbolConstants.ToTypeStar).apply(env.lookupVariable(SymbolConstants.InitialValue).crossCons(((Flowable)(env.lookupVariable(SymbolConstants.Sco))).crossCons(Compound.nil)), null, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(SymbolConstants.IdType, DispatchForm(env, globals)))).forceAllSolutions();
			// Runs Joint on IdType with ValType as its only argument; only the effects matter, and
			// the result is dropped after forcing.
			MUtils.the_sexecuting(SymbolConstants.Joint, ((Flowable)(env.lookupVariable(SymbolConstants.IdType)))).apply(env.lookupVariable(SymbolConstants.ValType).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// The procedure's result is the value of setting MyType to BooleanMarker().
			return env.setVariable(SymbolConstants.MyType, env.lookupVariable(SymbolConstants.BooleanMarker).apply(Compound.nil, null, globals));
		}
		
		/// <summary>
		/// Matches the head of ConstantName's value against two patterns in order: a bare string,
		/// then a CharValue functor holding one string. The first pattern that yields a frame has
		/// its S and Name bindings joined onto the environment before the matching body runs.
		/// </summary>
		public Flowable DispatchForm(Environment env, Globals globals)
		{
			Sexp exp = env.lookupVariable(SymbolConstants.ConstantName).getHead();
			Flowable s = null;
			Frame f = PairFrame.nil;
			if((s = MatchFirstForm(exp, f, env, globals))!=KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)s.getHead());
				return RunAfterBinding(env, globals);
			}
			else if((s = MatchFunctorForm(exp, f, env, globals))!=KStream.theEmptyStream)
			{
				env = env.adjoin((Frame)s.getHead());
				return RunSecondaryForm(env, globals);
			}
			else
			{
				// No pattern matched: an empty frame is joined so the environment has the same
				// shape as in the other branches, and EmptyMarker() is the result.
				s = PairFrame.nil;
				env = env.adjoin((Frame)s.getHead());
				return env.lookupVariable(SymbolConstants.EmptyMarker).apply(Compound.nil, null, globals);
			}
		}
		
		/// <summary>
		/// Same steps as RunAfterBinding, but reached through the functor pattern, where Name holds
		/// the string inside the functor rather than a bare string.
		/// </summary>
		public Flowable RunSecondaryForm(Environment env, Globals globals)
		{
			((Sexp)(env.defineVariable(SymbolConstants.K, env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.Name).crossCons(Compound.nil), null, globals)))).forceAllSolutions();
			// Passes the ConstantName symbol itself, not its value, as the argument.
			MUtils.the_sexecuting(SymbolConstants.SetContextClassification, ((Flowable)(env.lookupVariable(SymbolConstants.K)))).apply(((Sexp)SymbolConstants.ConstantName).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.ToTypeStar).apply(((Flowable)(env.lookupVariable(SymbolConstants.K))).crossCons(((Flowable)(env.lookupVariable(SymbolConstants.Sco))).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Returns the empty stream unless the expression is a CharValue functor; if it is, the
		/// functor's argument list goes on to MatchSingleElement.
		/// </summary>
		public Flowable MatchFunctorForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp, SymbolConstants.CharValue))!=null)
				return this.MatchSingleElement(((Compound)(exp)).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Accepts exactly one argument; a list of two arguments, or an empty one, fails with the
		/// empty stream.
		/// </summary>
		public Flowable MatchSingleElement(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return this.EvaluateElement(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Matches the argument as a string, and each frame produced continues through call label
		/// 1, which binds Name to that string.
		/// </summary>
		public Flowable EvaluateElement(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable cfs = null;
			cfs = MatchStringAtom(exp, cframe, env, globals);
			Flowable _temp = cfs;
			ScriptClosure closure = this;
			return ((Flowable)(_temp)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure, 1, new object[]{exp, env, globals}));
		}
		
		public Flowable BindClosureExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(SymbolConstants.Name, (Flowable)exp));
			return cframe;
		}
		
		public Flowable MatchStringAtom(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			// Non-string expressions fail; a string is turned into its list of characters for the
			// segment binding.
			if(exp is StringAtom)
				return ExplodeCharList(((StringAtom)(exp)).toCharList(), cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ExplodeCharList(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			// Binds S to a segment covering the whole character list, from exp up to the nil end.
			cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)(new SegmentAtom(exp, Compound.nil))));
			return cframe;
		}
		
		/// <summary>
		/// Body for the bare-string pattern: K is IdMarker applied to Name,
		/// SetContextClassification is run on K with the ConstantName symbol, and the result is
		/// ToTypeStar of K and Sco.
		/// </summary>
		public Flowable RunAfterBinding(Environment env, Globals globals)
		{
			((Sexp)(env.defineVariable(SymbolConstants.K, env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.Name).crossCons(Compound.nil), null, globals)))).forceAllSolutions();
			MUtils.the_sexecuting(SymbolConstants.SetContextClassification, ((Flowable)(env.lookupVariable(SymbolConstants.K)))).apply(((Sexp)SymbolConstants.ConstantName).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.ToTypeStar).apply(((Flowable)(env.lookupVariable(SymbolConstants.K))).crossCons(((Flowable)(env.lookupVariable(SymbolConstants.Sco))).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Matches a bare string and continues through call label 0, which binds Name to that same
		/// string, so Name holds the string and S holds its characters.
		/// </summary>
		public Flowable MatchFirstForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable cfs = null;
			cfs = MatchStringSegment(exp, cframe, env, globals);
			Flowable _temp = cfs;
			ScriptClosure closure = this;
			return ((Flowable)(_temp)).flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(closure, 0, new object[]{exp, env, globals}));
		}
		
		public Flowable BindFrameExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(SymbolConstants.Name, (Flowable)exp));
			return cframe;
		}
		
		public Flowable MatchStringSegment(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			if(exp is StringAtom)
				return ExplodeSegmentChars(((StringAtom)(exp)).toCharList(), cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ExplodeSegmentChars(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			return AddSegmentFrame(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddSegmentFrame(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(SymbolConstants.S, (Flowable)(new SegmentAtom(exp, Compound.nil))));
			return cframe;
		}
		
		/// <summary>
		/// Body for closure id 2: returns the value of TSelf.
		/// </summary>
		public Flowable LookupResult(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolConstants.TSelf);
		}
		
		/// <summary>
		/// Accepts exactly one argument and binds it as Me; any other list yields the empty stream.
		/// </summary>
		public Flowable BuildSingleBinding(Compound exp, Environment env, Globals globals)
		{
			Frame f = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				f = f.addBinding(new Binding(SymbolConstants.Me, (Flowable)exp.car));
				return f;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Body for closure id 1: copies Me into TSelf and returns what setVariable returns.
		/// </summary>
		public Flowable StoreResultVariable(Environment env, Globals globals)
		{
			return env.setVariable(SymbolConstants.TSelf, env.lookupVariable(SymbolConstants.Me));
		}
		
		/// <summary>
		/// Body for closure id 0: tests TypeKeyword with IsNull and lets ifmethod either compute
		/// and store it through CalcType or return it unchanged, so CalcType runs only from inside
		/// that branch.
		/// </summary>
		public Flowable LookupAndMap(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolConstants.IsNull).apply(env.lookupVariable(SymbolConstants.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(1124, 1123, this, env, globals));
		}
		
		/// <summary>
		/// Continuation entry for GenericInternalFunction: state holds exp, env and globals in that
		/// order, as packed by MatchFirstForm and EvaluateElement, and arg is the frame taken from
		/// the match stream. An unknown label returns null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
Flowable __var_return_value = null;
			switch (label)
			{
				case (0):
					__var_return_value = BindFrameExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				case (1):
					__var_return_value = BindClosureExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
			}
			return __var_return_value;
		}
		
		/// <summary>
		/// Selects which procedure apply runs; it is set only by the constructor.
		/// </summary>
		int closureid = 0;
		public ScriptClosure(int cid, Environment env, Globals globals):base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Each case checks the argument shape before binding: ids 0 and 2 take no arguments, and
		/// ids 1 and 3 take exactly one. An id outside 0 to 3 leaves both results null, so null is
		/// returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable _temp_result = null;
			switch(closureid)
			{
				case 3:
					_temp_result = BindSingleArgument(args, env, globals);
					if(_temp_result != KStream.theEmptyStream)
						result = RunProcedure(env.adjoin((Frame)_temp_result.getHead()), globals);
					break;
				case 2:
					if(args == Compound.nil)
					{
						_temp_result = PairFrame.nil;
						result = LookupResult(env.adjoin((Frame)_temp_result.getHead()), globals);
					}
					else
						_temp_result = KStream.theEmptyStream;
					break;
				case 1:
					_temp_result = BuildSingleBinding(args, env, globals);
					if(_temp_result != KStream.theEmptyStream)
						result = StoreResultVariable(env.adjoin((Frame)_temp_result.getHead()), globals);
					break;
				case 0:
					if(args == Compound.nil)
					{
						_temp_result = PairFrame.nil;
						result = LookupAndMap(env.adjoin((Frame)_temp_result.getHead()), globals);
					}
					else
						_temp_result = KStream.theEmptyStream;
					break;
			}
			// On a shape mismatch, a call made under CallXOperator yields the empty stream, a
			// symbol expression is returned as it is, and anything else raises
			// OutOfTheLanguageException.
			if(_temp_result == KStream.theEmptyStream)
				if(exp == SymbolConstants.CallXOperator)
					result = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return result;
		}
		
	}
}
