/*
 * Implements a runtime closure whose behaviour is chosen by the id given at construction. apply
 * matches the argument list against a one-element pattern, adjoins the resulting frame to the
 * captured environment, and runs the body for that id. Ids 0, 2 and 3 require the one argument to
 * pass a type check and bind it to z11575, while id 1 binds any single argument to m1812. The id 0
 * body creates an id 1 closure over its own adjoined environment, so that inner closure sees the
 * z11575 binding. ifmethod supplies the TRUE or FALSE constants used by the flatmap branches.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.general;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.complex;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace PHPTyper.Closures2 {
	[Serializable]
	public class ConditionalClosure2 : ClosureAtom {

		/// <summary>
		/// Maps branch labels to constant results: 171 and 173 give TRUE, 172 and 174 give FALSE,
		/// and any other label gives null. These are the label pairs passed to ifinternalfunction
		/// below.
		/// </summary>
		public override Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) {
			Flowable result = null;
			switch(label){
				case 173:
					result = Globals.TRUE;
					break;
				
				case 174:
					result = Globals.FALSE;
					break;
				
				case 171:
					result = Globals.TRUE;
					break;
				
				case 172:
					result = Globals.FALSE;
					break;
			}
			return result;
		}
		/// <summary>
		/// Succeeds only for a list of exactly one element that passes the z11635 type check,
		/// returning a frame that binds z11575 to it. An empty list, a longer list or a failed
		/// check gives the empty stream, which apply treats as no match.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals){ Frame frame = PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil){if (AMHelper.isType(TyperSymbols.z11635, exp.car, env, globals))frame = frame.addBinding(new Binding(TyperSymbols.z11575, (Flowable)exp.car));else return KStream.theEmptyStream;return frame;} return KStream.theEmptyStream;}
		/// <summary>
		/// Calls z11873 with the bound argument and forces every solution, so the call runs to
		/// completion before m1872 is read. The value returned is whatever m1872 holds afterwards,
		/// not the call's own result.
		/// </summary>
		public Flowable RunAndReturnResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals){ env.lookupVariable(TyperSymbols.z11873).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(Compound.nil), null, globals).forceAllSolutions();return env.lookupVariable(TyperSymbols.m1872);}
		/// <summary>
		/// Same one-element, type-checked binding as BindTypedArgument, used for id 2.
		/// </summary>
		public Flowable BindPredicateArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals){ Frame frame = PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil){if (AMHelper.isType(TyperSymbols.z11635, exp.car, env, globals))frame = frame.addBinding(new Binding(TyperSymbols.z11575, (Flowable)exp.car));else return KStream.theEmptyStream;return frame;} return KStream.theEmptyStream;}
		/// <summary>
		/// Calls z11873 with the bound argument and maps each result through ifinternalfunction
		/// with labels 174 and 173, which ifmethod turns into FALSE and TRUE.
		/// </summary>
		public Flowable ApplyPredicateFlatMap(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => env.lookupVariable(TyperSymbols.z11873).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(174, 173, this, env, globals));
		/// <summary>
		/// Same one-element, type-checked binding as BindTypedArgument, used for id 0.
		/// </summary>
		public Flowable BindGuardArgument(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals){ Frame frame = PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil){if (AMHelper.isType(TyperSymbols.z11635, exp.car, env, globals))frame = frame.addBinding(new Binding(TyperSymbols.z11575, (Flowable)exp.car));else return KStream.theEmptyStream;return frame;} return KStream.theEmptyStream;}
		/// <summary>
		/// Stores in m1872 the result of calling m1882 with three arguments: z11575, the result of
		/// calling z11787 with no arguments, and a new id 1 closure over this environment. The
		/// store is forced first because the following m1742 call reads m1872. Its results are then
		/// branched with labels 172 and 171.
		/// </summary>
		public Flowable SetResultAndBranch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals){ env.setVariable(TyperSymbols.m1872, env.lookupVariable(TyperSymbols.m1882).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(env.lookupVariable(TyperSymbols.z11787).apply(Compound.nil, null, globals).crossCons(new ConditionalClosure2(1, env, globals).crossCons(Compound.nil))), null, globals)).forceAllSolutions();return env.lookupVariable(TyperSymbols.m1742).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(env.lookupVariable(TyperSymbols.m1872).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(172, 171, this, env, globals));}
		/// <summary>
		/// Accepts any single element without a type check and binds it to m1812. Any other list
		/// shape gives the empty stream.
		/// </summary>
		public Flowable BindHeadExpression(Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals){ Frame frame = PairFrame.nil; if(exp != Compound.nil && exp.cdr == Compound.nil){frame = frame.addBinding(new Binding(TyperSymbols.m1812, (Flowable)exp.car));return frame;} return KStream.theEmptyStream;}
		/// <summary>
		/// Applies z11813 to the bound m1812 value, then passes a one-element list of that result
		/// to the executing form built from m1760 and the z11575 value inherited from the creating
		/// environment.
		/// </summary>
		public Flowable BuildExecutionCall(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) => MUtils.the_sexecuting(TyperSymbols.m1760, env.lookupVariable(TyperSymbols.z11575)).apply(env.lookupVariable(TyperSymbols.z11813).apply(env.lookupVariable(TyperSymbols.m1812).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals);
		/// <summary>
		/// Selects which body apply runs; it is set once in the constructor.
		/// </summary>
		int closureid = 0;
		public ConditionalClosure2(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env) => closureid=cid;

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable tmpbindings = null;
			// Ids outside 0 to 3 match no case, leaving tmpbindings and result null, so null is
			// returned.
			switch(closureid){
				case 1: 
					tmpbindings = BindHeadExpression(args, env, globals);
					if(tmpbindings != KStream.theEmptyStream)
						result = BuildExecutionCall(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmpbindings.getHead()), globals);
					break;
				
				case 3: 
					tmpbindings = BindTypedArgument(args, env, globals);
					if(tmpbindings != KStream.theEmptyStream)
						result = RunAndReturnResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmpbindings.getHead()), globals);
					break;
				
				case 2: 
					tmpbindings = BindPredicateArgument(args, env, globals);
					if(tmpbindings != KStream.theEmptyStream)
						result = ApplyPredicateFlatMap(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmpbindings.getHead()), globals);
					break;
				
				case 0: 
					tmpbindings = BindGuardArgument(args, env, globals);
					if(tmpbindings != KStream.theEmptyStream)
						result = SetResultAndBranch(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)tmpbindings.getHead()), globals);
					break;
				}
			// Handles a failed match. When exp is z11821 the result is the empty stream, any other
			// symbol is returned as it is, and anything else raises OutOfTheLanguageException.
			if(tmpbindings == KStream.theEmptyStream)
				if(exp == TyperSymbols.z11821)
					result = KStream.theEmptyStream;
				else
					if(exp is SymbolAtom)
						result = exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}

	}

}
