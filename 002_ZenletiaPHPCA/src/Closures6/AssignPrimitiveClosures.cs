/*
 * Three closure classes that share one calling pattern: each instance keeps a closure id given at
 * construction, and apply uses that id to choose both an argument pattern and a body. A pattern
 * needs either an empty argument list or a list of exactly one element; a one-element list is
 * bound to a symbol in a fresh frame. On a match, that frame is adjoined to the captured
 * environment and the body runs in it, reading and writing variables through lookupVariable,
 * setVariable and defineVariable. On a mismatch, apply returns the empty stream when exp is
 * CallXOperator, returns exp itself when it is any other symbol, and throws
 * OutOfTheLanguageException otherwise. Bodies that branch through flatmap build an
 * ifinternalfunction with two labels, and ifmethod handles exactly those labels.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.Closures6
{
	/// <summary>
	/// Closure ids 0 to 3 select four bodies; only id 3 takes an argument, which it binds to Tl.
	/// </summary>
	[Serializable]
	public class QueryClosure : ClosureAtom
	{
		/// <summary>
		/// Runs the branch body for a label passed in LookupAndFlatMap's ifinternalfunction; any
		/// other label yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable tmp_element = null;
			switch (label)
			{
				case 429:  tmp_element = ExecutePairAndForce(env,globals); break;
				case 430:  tmp_element = ExecuteAndForce(env,globals); break;
			}
			return tmp_element;
		}
		/// <summary>
		/// Matches exactly one argument: (x) yields a frame binding Tl to x, while () or (x y)
		/// yields the empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable MakeSingleBinding(Compound exp, Environment env, Globals globals)
		{
			Frame bindings = PairFrame.nil;
			if ((exp != Compound.nil && ( exp.cdr ) == Compound.nil))
			{
				bindings = bindings.addBinding(new Binding(WellKnownSymbols.Tl,(Flowable)(exp.car)));
				return bindings;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Flatmaps the value of InsideCallMarker through an ifinternalfunction carrying labels 430
		/// and 429, so the continuation re-enters ifmethod with this closure and environment.
		/// </summary>
		public Flowable LookupAndFlatMap(Environment env, Globals globals) => (env.lookupVariable(WellKnownSymbols.InsideCallMarker)).flatmap((InternalFunction)new ifinternalfunction(430, 429, this, env, globals));
		public Flowable ExecuteAndForce(Environment env, Globals globals) {
	// Forces every solution of the warning step so that its effect on StatementsControl happens
	// before the Arrow call whose result is returned.
	MUtils.the_sexecuting(WellKnownSymbols.AddPreStats,(env.lookupVariable(WellKnownSymbols.StatementsControl))).apply((env.lookupVariable(WellKnownSymbols.PrintWarning)).apply((env.lookupVariable(WellKnownSymbols.InconsistentRef1013)).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
	return (env.lookupVariable(WellKnownSymbols.Arrow)).apply((env.lookupVariable(WellKnownSymbols.Expression)).crossCons(Compound.nil),null,globals); }
		public Flowable ExecutePairAndForce(Environment env, Globals globals) {
	// Same ordering as ExecuteAndForce, but the warning list also holds the CodeElementLabel and
	// Ampersand literals, and the result of Arrow is passed through PercentRef.
	MUtils.the_sexecuting(WellKnownSymbols.AddPreStats,(env.lookupVariable(WellKnownSymbols.StatementsControl))).apply((env.lookupVariable(WellKnownSymbols.PrintWarning)).apply((env.lookupVariable(WellKnownSymbols.LogmMemberNotSup1000)).crossCons((SexpLiterals.CodeElementLabel as Sexp).crossCons((SexpLiterals.Ampersand as Sexp).crossCons(Compound.nil))),null,globals).crossCons(Compound.nil),null,globals).forceAllSolutions();
	return (env.lookupVariable(WellKnownSymbols.PercentRef)).apply((env.lookupVariable(WellKnownSymbols.Arrow)).apply((env.lookupVariable(WellKnownSymbols.Expression)).crossCons(Compound.nil),null,globals).crossCons(Compound.nil),null,globals); }
		/// <summary>
		/// Body for id 2, which takes no arguments and calls GetType with Expression.
		/// </summary>
		public Flowable ApplyOnArgument(Environment env, Globals globals) => (env.lookupVariable(WellKnownSymbols.GetType)).apply((env.lookupVariable(WellKnownSymbols.Expression)).crossCons(Compound.nil),null,globals);
		/// <summary>
		/// Body for id 1, which sends CalcHandle to Expression with no arguments.
		/// </summary>
		public Flowable RunFirstOperator(Environment env, Globals globals) => MUtils.the_sexecuting(WellKnownSymbols.CalcHandle,(env.lookupVariable(WellKnownSymbols.Expression))).apply(Compound.nil,null,globals);
		public Flowable RunSecondOperator(Environment env, Globals globals) => MUtils.the_sexecuting(WellKnownSymbols.GetCompleteName,(env.lookupVariable(WellKnownSymbols.Expression))).apply(Compound.nil,null,globals);
		/// <summary>
		/// Chosen once in the constructor; ids other than 0 to 3 match no case, so the result stays
		/// null and the fallback below is skipped.
		/// </summary>
		private int closureid = 0;
		public QueryClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// The frame returned on a match is passed through getHead and cast to Frame before being
		/// adjoined, so each body sees the pattern's bindings on top of the captured environment.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp, Globals globals)
		{
			Flowable tmp_return = null;
			Flowable tmp_if_cond_2_1_1_1_1 = null;
			switch  (closureid)
			{
				// With args (x), Tl is x while LookupAndFlatMap runs; any other argument count
				// falls through to the fallback.
				case 3: tmp_if_cond_2_1_1_1_1 = MakeSingleBinding(args,env,globals);
						if(tmp_if_cond_2_1_1_1_1 != KStream.theEmptyStream)
							tmp_return = LookupAndFlatMap(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_1.getHead()))),globals);
						break;
				// A zero-argument case uses PairFrame.nil as its frame, so the adjoined
				// environment adds no bindings.
				case 2: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1_1 = PairFrame.nil;
							tmp_return = ApplyOnArgument(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_1.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1_1 = KStream.theEmptyStream;
						break;
				case 1: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1_1 = PairFrame.nil;
							tmp_return = RunFirstOperator(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_1.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1_1 = KStream.theEmptyStream;
						break;
				case 0: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1_1 = PairFrame.nil;
							tmp_return = RunSecondOperator(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_1.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1_1 = KStream.theEmptyStream;
						break;
			}
			// Reached only after a failed match; the else branches attach to the inner if, so a
			// non-symbol exp throws, and a matched pattern keeps the body's result.
			if(tmp_if_cond_2_1_1_1_1 == KStream.theEmptyStream)
			if(exp==WellKnownSymbols.CallXOperator) tmp_return =  KStream.theEmptyStream;
			else if(exp is SymbolAtom)
				tmp_return =  exp;
			else throw new OutOfTheLanguageException(exp);
			return tmp_return;
		}
	}
	/// <summary>
	/// Closure ids 3 and 0 each take one argument and store it in a variable, while ids 2 and 1
	/// take none and evaluate Expression.
	/// </summary>
	[Serializable]
	public class RuleClosure6 : ClosureAtom
	{
		/// <summary>
		/// Binds a single argument to Classification; any other argument count yields the empty
		/// stream.
		/// </summary>
		public Flowable MakeNameBinding(Compound exp, Environment env, Globals globals)
		{
			Frame bindings = PairFrame.nil;
			if ((exp != Compound.nil && ( exp.cdr ) == Compound.nil))
			{
				bindings = bindings.addBinding(new Binding(WellKnownSymbols.Classification,(Flowable)(exp.car)));
				return bindings;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Copies the bound Classification into ContextClassification and returns whatever
		/// setVariable returns.
		/// </summary>
		public Flowable StoreFirstArgument(Environment env, Globals globals) => env.setVariable(WellKnownSymbols.ContextClassification, env.lookupVariable(WellKnownSymbols.Classification));
		/// <summary>
		/// Body for id 2: applies the value of DollarRef to a one-element list holding Expression.
		/// </summary>
		public Flowable ApplyLookupRule(Environment env, Globals globals) => (env.lookupVariable(WellKnownSymbols.DollarRef)).apply((env.lookupVariable(WellKnownSymbols.Expression)).crossCons(Compound.nil),null,globals);
		public Flowable RunPrimaryOperator(Environment env, Globals globals) => MUtils.the_sexecuting(WellKnownSymbols.AppendNames,(env.lookupVariable(WellKnownSymbols.Expression))).apply(Compound.nil,null,globals);
		/// <summary>
		/// Same one-argument pattern as MakeNameBinding, but binds the argument to NewHandle for id
		/// 0.
		/// </summary>
		public Flowable MakeValueBinding(Compound exp, Environment env, Globals globals)
		{
			Frame bindings = PairFrame.nil;
			if ((exp != Compound.nil && ( exp.cdr ) == Compound.nil))
			{
				bindings = bindings.addBinding(new Binding(WellKnownSymbols.NewHandle,(Flowable)(exp.car)));
				return bindings;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Copies NewHandle into Handle; for example, calling id 0 with (h) leaves Handle set to h.
		/// </summary>
		public Flowable StoreValueArgument(Environment env, Globals globals) => env.setVariable(WellKnownSymbols.Handle, env.lookupVariable(WellKnownSymbols.NewHandle));
		private int closureid = 0;
		public RuleClosure6(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Dispatch follows QueryClosure.apply; cases 3 and 0 use binding patterns, while cases 2
		/// and 1 accept only an empty argument list.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp, Globals globals)
		{
			Flowable tmp_return = null;
			Flowable tmp_if_cond_2_1_1_1_2 = null;
			switch  (closureid)
			{
				case 3: tmp_if_cond_2_1_1_1_2 = MakeNameBinding(args,env,globals);
						if(tmp_if_cond_2_1_1_1_2 != KStream.theEmptyStream)
							tmp_return = StoreFirstArgument(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_2.getHead()))),globals);
						break;
				case 2: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1_2 = PairFrame.nil;
							tmp_return = ApplyLookupRule(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_2.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1_2 = KStream.theEmptyStream;
						break;
				case 1: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1_2 = PairFrame.nil;
							tmp_return = RunPrimaryOperator(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_2.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1_2 = KStream.theEmptyStream;
						break;
				case 0: tmp_if_cond_2_1_1_1_2 = MakeValueBinding(args,env,globals);
						if(tmp_if_cond_2_1_1_1_2 != KStream.theEmptyStream)
							tmp_return = StoreValueArgument(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1_2.getHead()))),globals);
						break;
			}
			// Same fallback as QueryClosure: an empty stream for CallXOperator, exp for other
			// symbols, and an exception for anything else.
			if(tmp_if_cond_2_1_1_1_2 == KStream.theEmptyStream)
			if(exp==WellKnownSymbols.CallXOperator) tmp_return =  KStream.theEmptyStream;
			else if(exp is SymbolAtom)
				tmp_return =  exp;
			else throw new OutOfTheLanguageException(exp);
			return tmp_return;
		}
	}
	/// <summary>
	/// Closure ids 3 and 2 take one argument, while ids 1 and 0 take none; id 0 runs id 1 by
	/// building a new instance.
	/// </summary>
	[Serializable]
	public class DefineClosure2 : ClosureAtom
	{
		/// <summary>
		/// Label 427 yields the current Temp; label 428 sets IsFromUser to the result of
		/// StIsFromUser applied to a fresh GetHandle call.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable tmp_element = null;
			switch (label)
			{
				case 427:  tmp_element = env.lookupVariable(WellKnownSymbols.Temp); break;
				case 428:  tmp_element = env.setVariable(WellKnownSymbols.IsFromUser, (env.lookupVariable(WellKnownSymbols.StIsFromUser)).apply((env.lookupVariable(WellKnownSymbols.GetHandle)).apply(Compound.nil,null,globals).crossCons(Compound.nil),null,globals)); break;
			}
			return tmp_element;
		}
		/// <summary>
		/// Binds a single argument to Params for id 3; any other argument count fails the match.
		/// </summary>
		public Flowable MakeDefinitionBinding(Compound exp, Environment env, Globals globals)
		{
			Frame bindings = PairFrame.nil;
			if ((exp != Compound.nil && ( exp.cdr ) == Compound.nil))
			{
				bindings = bindings.addBinding(new Binding(WellKnownSymbols.Params,(Flowable)(exp.car)));
				return bindings;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Copies the bound Params into ParametersList.
		/// </summary>
		public Flowable StoreDefinitionName(Environment env, Globals globals) => env.setVariable(WellKnownSymbols.ParametersList, env.lookupVariable(WellKnownSymbols.Params));
		/// <summary>
		/// Binds a single argument to Value for id 2, though the body below never reads it.
		/// </summary>
		public Flowable MakeBodyBinding(Compound exp, Environment env, Globals globals)
		{
			Frame bindings = PairFrame.nil;
			if ((exp != Compound.nil && ( exp.cdr ) == Compound.nil))
			{
				bindings = bindings.addBinding(new Binding(WellKnownSymbols.Value,(Flowable)(exp.car)));
				return bindings;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Returns the empty list regardless of the bound Value.
		/// </summary>
		public Flowable ReturnNilList(Environment env, Globals globals) => Compound.nil;
		/// <summary>
		/// Builds a new DefineClosure2 with id 1 over the adjoined environment and calls it with no
		/// arguments, so id 0 behaves like id 1.
		/// </summary>
		public Flowable RunEmptyDefinition(Environment env, Globals globals) => new DefineClosure2(1, env, globals).apply(Compound.nil,null,globals);
		/// <summary>
		/// Defines Temp as the current IsFromUser and forces that definition first, so the IsNull
		/// test below sees it; the test result is then flatmapped through labels 428 and 427.
		/// </summary>
		public Flowable DefineAndApply(Environment env, Globals globals) {
	(env.defineVariable(WellKnownSymbols.Temp, env.lookupVariable(WellKnownSymbols.IsFromUser)) as Sexp).forceAllSolutions();
	return (env.lookupVariable(WellKnownSymbols.IsNull)).apply((env.lookupVariable(WellKnownSymbols.Temp)).crossCons(Compound.nil),null,globals).flatmap((InternalFunction)new ifinternalfunction(428, 427, this, env, globals)); }
		private int closureid = 0;
		public DefineClosure2(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}
		/// <summary>
		/// Cases are listed out of numeric order, which has no effect because each case is selected
		/// by closureid alone.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp, Globals globals)
		{
			Flowable tmp_return = null;
			Flowable tmp_if_cond_2_1_1_1 = null;
			switch  (closureid)
			{
				case 1: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1 = PairFrame.nil;
							tmp_return = DefineAndApply(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1 = KStream.theEmptyStream;
						break;
				case 3: tmp_if_cond_2_1_1_1 = MakeDefinitionBinding(args,env,globals);
						if(tmp_if_cond_2_1_1_1 != KStream.theEmptyStream)
							tmp_return = StoreDefinitionName(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1.getHead()))),globals);
						break;
				case 2: tmp_if_cond_2_1_1_1 = MakeBodyBinding(args,env,globals);
						if(tmp_if_cond_2_1_1_1 != KStream.theEmptyStream)
							tmp_return = ReturnNilList(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1.getHead()))),globals);
						break;
				case 0: if(args == Compound.nil) {	tmp_if_cond_2_1_1_1 = PairFrame.nil;
							tmp_return = RunEmptyDefinition(env.adjoin(((Frame)(tmp_if_cond_2_1_1_1.getHead()))),globals);}
						else tmp_if_cond_2_1_1_1 = KStream.theEmptyStream;
						break;
			}
			// Fallback for a failed match, identical to the one in the other two classes.
			if(tmp_if_cond_2_1_1_1 == KStream.theEmptyStream)
			if(exp==WellKnownSymbols.CallXOperator) tmp_return =  KStream.theEmptyStream;
			else if(exp is SymbolAtom)
				tmp_return =  exp;
			else throw new OutOfTheLanguageException(exp);
			return tmp_return;
		}
	}
}
