/*
 * Implements a closure whose body is picked by the integer id given at construction. Ids 0 and 2
 * accept exactly one argument and ids 1 and 3 accept none, and each accepted call runs its body in
 * the closure's environment extended with the resulting frame. Calls whose results choose a branch
 * are flatmapped into an ifinternalfunction that carries two labels and calls back into ifmethod.
 * The id 0 path first defines z18655 from m9002, then checks the head of z18109 for the m7926
 * functor, and through chained label pairs ends in InitializeTypeEnvironment or ProcessCallChain.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.exceptions.instances;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures8
{
	/// <remarks>
	/// Closure for a wfe
	/// </remarks>
	[Serializable]
	public class TypeInferenceClosure : ClosureAtom
	{
		/// <summary>
		/// Chooses the case apply runs; an id outside 0 to 3 matches no case, so frames stays null
		/// and apply returns null.
		/// </summary>
		private int closureid = 0;

		public TypeInferenceClosure (int cid,Environment env,Globals globals)
			:base(env)
		{
			closureid = cid;
		}

		public override Flowable apply (Compound args,Flowable exp,Globals globals)
		{
			Flowable ret = null;
			Flowable frames = null;
			// Each case checks arity first (id 2 also checks type) and sets frames to
			// theEmptyStream on a mismatch, which the fallback below handles.
			switch(closureid){
			case 3:
				// Id 3 takes no arguments; for example, a call with one argument sets frames to
				// theEmptyStream and falls through to the fallback.
				if(args == Compound.nil)
				{
					frames = PairFrame.nil;
					ret = RunWithEmptyArgs(env.adjoin(frames.getHead()),globals);
				}
				else
					frames = KStream.theEmptyStream;
				break;
			case 2:
				frames = BindTypedArgument(args,env,globals);
				if(frames != KStream.theEmptyStream)
					ret = ProcessArgumentList(env.adjoin(frames.getHead()),globals);
				break;
			case 1:
				if(args == Compound.nil)
				{
					frames = PairFrame.nil;
					ret = ReadTail(env.adjoin(frames.getHead()),globals);
				}
				else
					frames = KStream.theEmptyStream;
				break;
			case 0:
				frames = BindFirstArgument(args,env,globals);
				if(frames != KStream.theEmptyStream)
					ret = DefineAndRun(env.adjoin(frames.getHead()),globals);
				break;
			}
			// On a mismatch the result depends on exp: m7956 gives an empty stream, any other
			// symbol is returned as it is, and anything else raises OutOfTheLanguageException.
			if(frames == KStream.theEmptyStream)
				if(exp == SymbolTable2.m7956)
					ret = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					ret = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return ret;
		}

		/// <summary>
		/// Holds the branch targets for the ifinternalfunction continuations, each built with a
		/// label pair such as (536, 535). Each continuation returns here with the environment it
		/// captured when it was built.
		/// </summary>
		public override Flowable ifmethod(int label,Environment env,Globals globals)
		{
			Flowable ret = null;
			switch(label)
			{
				// Calls z18159 on z18311, passing the m8066 value bound by BindTypedArgument as
				// its only argument.
				case 541:
					ret = MUtils.the_sexecuting(SymbolTable2.z18159,env.lookupVariable(SymbolTable2.z18311))
					.apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil),null,globals);
				break;
				case 542:
					ret = env.lookupVariable(SymbolTable2.z18311);
				break;
				case 539:
					ret = InitializeTypeEnvironment(env,globals);
				break;
				case 540:
					ret = env.lookupVariable(SymbolTable2.z18109);
				break;
				// Repeats the m8074 call with receiver and argument swapped (z18655 on z18109),
				// then chains to 535 or 536.
				case 537:
					ret = MUtils.the_sexecuting(SymbolTable2.m8074,env.lookupVariable(SymbolTable2.z18655))
					.apply(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil),null,globals)
					.flatmap(new ifinternalfunction(536, 535, this,env,globals));
				break;
				case 538:
					ret = env.lookupVariable(SymbolTable2.z18109);
				break;
				case 535:
					ret = ProcessCallChain(env,globals);
				break;
				case 536:
					ret = env.lookupVariable(SymbolTable2.z18655);
				break;
			}
			return ret;
		}

		public Flowable RunWithEmptyArgs(Environment env,Globals globals)
		{
			return MUtils.the_sexecuting(SymbolTable2.z18159,env.lookupVariable(SymbolTable2.z18311))
				.apply(Compound.nil,null,globals);
		}

		/// <summary>
		/// Succeeds only for exactly one argument that AMHelper.isType accepts against m8080. Zero
		/// arguments, two or more, or a rejected one all give theEmptyStream.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp,Environment env,Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				Frame frame = PairFrame.nil;
				if(AMHelper.isType(SymbolTable2.m8080,exp.car,env,globals))
					frame = frame.addBinding(new Binding(SymbolTable2.m8066,exp.car));
				else
					return KStream.theEmptyStream;
					return frame;

			}
			else
				return KStream.theEmptyStream;
		}

		/// <summary>
		/// Calls the function held in m8330 with z17997 and the bound m8066, then continues at 541
		/// or 542 depending on the result.
		/// </summary>
		public Flowable ProcessArgumentList(Environment env,Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m8330)
				.apply(env.lookupVariable(SymbolTable2.z17997).crossCons(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil)),null,globals)
				.flatmap(new ifinternalfunction(542, 541, this,env,globals));
		}

		public Flowable ReadTail(Environment env,Globals globals)
		{
			return env.lookupVariable(SymbolTable2.z17997);
		}

		/// <summary>
		/// Works like BindTypedArgument but has no type check, so any single argument is bound to
		/// z18109.
		/// </summary>
		public Flowable BindFirstArgument(Compound exp,Environment env,Globals globals)
		{
			if(exp != Compound.nil && exp.cdr == Compound.nil)
			{
				Frame frame = PairFrame.nil;
				frame = frame.addBinding(new Binding(SymbolTable2.z18109,exp.car));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable DefineAndRun(Environment env,Globals globals)
		{
			// z18655 is defined and forced before ProcessHead runs, because every later branch
			// reads it.
			env.defineVariable(SymbolTable2.z18655,
				env.lookupVariable(SymbolTable2.m9002)
				.apply(Compound.nil,null,globals))
				.forceAllSolutions();
			return ProcessHead(env,globals);
		}

		public Flowable ProcessHead(Environment env,Globals globals)
		{
			// Only the first value produced by z18109 is examined.
			Sexp exp = env.lookupVariable(SymbolTable2.z18109).getHead();
			Flowable frames = null;
			Frame frame = PairFrame.nil;
			// A match adds no bindings, because ReturnFrameIfSingle returns the empty frame
			// unchanged.
			if((frames = MatchFunctor(exp,frame,env,globals)) != KStream.theEmptyStream)
			{
				env = env.adjoin(frames.getHead());
				return ContinueWithRest(env,globals);
			}
			else
			{
				// When the functor does not match, the m8074 call on z18109 with z18655 as
				// argument leads to 539 or 540.
				frames = PairFrame.nil;
				env = env.adjoin(frames.getHead());
				return MUtils.the_sexecuting(SymbolTable2.m8074,env.lookupVariable(SymbolTable2.z18109))
					.apply(env.lookupVariable(SymbolTable2.z18655).crossCons(Compound.nil),null,globals)
					.flatmap(new ifinternalfunction(540, 539, this,env,globals));
			}
		}

		public Flowable InitializeTypeEnvironment(Environment env,Globals globals)
		{
			// Defines m8066 by running the z18311 then z18151 path on z18655 with z18109 as
			// argument. The m8108 call and the returned m8908 call both read m8066, so this step
			// must come first.
			env.defineVariable(SymbolTable2.m8066,
				MUtils.theexecuting(
					new Compound(SymbolTable2.z18311,new Compound(SymbolTable2.z18151,Compound.nil)),
					env.lookupVariable(SymbolTable2.z18655))
				.apply(
					env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil)
					,null,globals))
				.forceAllSolutions();
			// m8108 receives m8066, z18655's z18311 value and z18109; its result is forced and
			// then discarded.
			env.lookupVariable(SymbolTable2.m8108)
				.apply(env.lookupVariable(SymbolTable2.m8066).crossCons(
					(MUtils.the_sexecuting(SymbolTable2.z18311,env.lookupVariable(SymbolTable2.z18655)))
					.crossCons(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil))),null,globals).forceAllSolutions();
			return MUtils.the_sexecuting(SymbolTable2.m8908,env.lookupVariable(SymbolTable2.z18655))
				.apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil),null,globals);
		}

		public Flowable ContinueWithRest(Environment env,Globals globals)
		{
			// z18109 is updated in place with its own m9002 result, so the m8074 call below sees
			// the new value.
			env.setVariable(SymbolTable2.z18109,
				MUtils.the_sexecuting(SymbolTable2.m9002,env.lookupVariable(SymbolTable2.z18109))
				.apply(Compound.nil
					,null,globals))
				.forceAllSolutions();
			return MUtils.the_sexecuting(SymbolTable2.m8074,env.lookupVariable(SymbolTable2.z18109))
				.apply(env.lookupVariable(SymbolTable2.z18655).crossCons(Compound.nil),null,globals)
				.flatmap(new ifinternalfunction(538, 537, this,env,globals));
		}

		public Flowable ProcessCallChain(Environment env,Globals globals)
		{
			// Follows the same steps as InitializeTypeEnvironment, except that z18109's z18311
			// value replaces z18109 both in the definition of m8066 and in the m8108 call.
			env.defineVariable(SymbolTable2.m8066,
				MUtils.theexecuting(
					new Compound(SymbolTable2.z18311,new Compound(SymbolTable2.z18151,Compound.nil)),
					env.lookupVariable(SymbolTable2.z18655))
				.apply(
					MUtils.the_sexecuting(SymbolTable2.z18311,env.lookupVariable(SymbolTable2.z18109)).crossCons(Compound.nil)
					,null,globals))
				.forceAllSolutions();
			env.lookupVariable(SymbolTable2.m8108)
				.apply(env.lookupVariable(SymbolTable2.m8066).crossCons(
					(MUtils.the_sexecuting(SymbolTable2.z18311,env.lookupVariable(SymbolTable2.z18655)))
					.crossCons((MUtils.the_sexecuting(SymbolTable2.z18311,env.lookupVariable(SymbolTable2.z18109)))
						.crossCons(Compound.nil))),null,globals).forceAllSolutions();
			// This step is not in InitializeTypeEnvironment: m8908 is applied to z18109 with m8066
			// and forced for its effect. The final call then returns z18655's m8908 applied to
			// z18109.
			MUtils.the_sexecuting(SymbolTable2.m8908,env.lookupVariable(SymbolTable2.z18109))
				.apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil),null,globals).forceAllSolutions();
			return MUtils.the_sexecuting(SymbolTable2.m8908,env.lookupVariable(SymbolTable2.z18655))
				.apply(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil),null,globals);
		}

		public Flowable MatchFunctor(Sexp exp,Frame cframe,Environment env,Globals globals)
		{
			// wfeFunctorCheckExpression gives null when exp lacks the m7926 functor; otherwise the
			// cdr of its result holds the arguments.
			if((exp = WfeHelper.wfeFunctorCheckExpression(exp,SymbolTable2.m7926)) != null)
			{
				return ReturnFrameIfSingle(((Compound)exp).cdr,cframe,env,globals);
			}
			else
				return KStream.theEmptyStream;
		}

		public Flowable ReturnFrameIfSingle(Compound exp,Frame cframe,Environment env,Globals globals)
		{
			// Exactly one argument is required; for example, a functor with two arguments yields
			// theEmptyStream, so ProcessHead takes the m8074 branch.
			if(exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
	}
}
