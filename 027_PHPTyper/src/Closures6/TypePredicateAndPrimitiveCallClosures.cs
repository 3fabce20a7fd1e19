/*
 * Two closure types whose apply runs one of several cases, picked by the id given at construction.
 * Each case first matches the argument list into a frame of bindings, or into
 * KStream.theEmptyStream on a mismatch. On a match, a body helper runs in the closure environment
 * with that frame adjoined. On a mismatch, the fallback looks at exp: it returns the empty stream
 * when exp is KnownSymbols.z12789, returns exp itself when exp is any other symbol, and throws
 * otherwise. TypePredicateClosure can also defer its body through flatmap, which calls back into
 * call with label 0 and the globals packed into state.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.faststream;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.primitives.basic;
using Zenletia.Kablok.Runtime.evaluator.primitives.numric;
using Zenletia.Kablok.Runtime.evaluator.primitives.structures;
using Zenletia.Kablok.Runtime.typed;
namespace PHPTyper.Closures6
{
	[Serializable]
	public class TypePredicateClosure : ClosureAtom
	{
		
		/// <summary>
		/// Accepts only a one-element list whose element passes the type check against m2864,
		/// binding that element to z12761. For example, (x) with a passing x yields a frame holding
		/// x; () or (x y) yields the empty stream.
		/// </summary>
		public Flowable MatchSingleTypedArg(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.m2864, exp.car, env, globals))
					cframe=cframe.addBinding(new Binding(KnownSymbols.z12761, (Flowable) exp.car));
				else
					return KStream.theEmptyStream;
				return cframe;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable InvokeWithArgs(Environment env, Globals globals)
		{
			// Reads z12761, which only exists once the frame from MatchSingleTypedArg has been
			// adjoined to env. The single argument list is built by cross-consing m2644's value
			// onto nil.
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.z12761)).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}
		
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			// Only the shape of the list is checked here; the frame stays empty and
			// ProcessFunctorArgs decides the match.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return this.ProcessFunctorArgs(exp.car, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ProcessFunctorArgs(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			
			// A null result means the argument failed the z15623 functor check. Otherwise exp is
			// replaced by the checked expression, and its cdr must be nil for the match to
			// succeed.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, KnownSymbols.z15623)) != null)
				return this.ReturnFrameIfNil(((Compound) exp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ReturnFrameIfNil(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ReturnTrue(Environment env, Globals globals)
		{
			return Globals.TRUE;
		}
		
		public Flowable BuildEmptyFrame(Compound exp, Environment env, Globals globals)
		{
			Frame cframe = PairFrame.nil;
			
			// Any single argument matches, without being inspected, and no bindings are added.
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return cframe;
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return Globals.FALSE;
		}
		
		public Flowable InvokeWithEmptyArgs(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z15623).apply(Compound.nil, null, globals);
		}
		
		/// <summary>
		/// Continuation target for the flatmap in apply case 2. Label 0 adjoins each frame the
		/// stream yields and returns TRUE; any other label returns null.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg)
		{
			Flowable result = null;
			switch(label)
			{
				case 0:
					InternalFunction.addjoinresult = env.adjoin((Frame) arg.getHead());
					result = this.ReturnTrue(InternalFunction.addjoinresult, (Globals) state[0]);
					break;
			}
			return result;
		}
		
		/// <summary>
		/// Chooses the case apply runs and is fixed for the life of the instance.
		/// </summary>
		int closureid = 0;
		public TypePredicateClosure(int cid, Environment env, Globals globals) : base(env)		{
			closureid = cid;
		}
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals)		{
			Flowable result = null;
			
			Flowable exptmpval = null;
			switch(closureid)
			{
				case 3:
					exptmpval = this.MatchSingleTypedArg(args, env, globals);
					if (exptmpval != KStream.theEmptyStream)
						result = this.InvokeWithArgs(env.adjoin((Frame) exptmpval.getHead()), globals);
					break;
				case 2:
					exptmpval = this.BindSingleArgument(args, env, globals);
					if (exptmpval != KStream.theEmptyStream)
						if (exp != KnownSymbols.z12789)
							result = this.ReturnTrue(env.adjoin((Frame) exptmpval.getHead()), globals);
						else
							result = exptmpval.flatmap(new GenericInternalFunction(this, 0, new Object[] { globals }));
					break;
				case 1:
					exptmpval = this.BuildEmptyFrame(args, env, globals);
					if (exptmpval != KStream.theEmptyStream)
						result = this.ReturnFalse(env.adjoin((Frame) exptmpval.getHead()), globals);
					break;
				case 0:
					// Only an empty argument list matches. PairFrame.nil serves as the frame, so
					// adjoin adds no bindings.
					if (args == Compound.nil)
					{
						exptmpval = PairFrame.nil;
						result = this.InvokeWithEmptyArgs(env.adjoin((Frame) exptmpval.getHead()), globals);
					}
					else
						exptmpval = KStream.theEmptyStream;
					break;
			}
			
			// Runs only when the chosen case did not match; a matched case keeps its computed
			// result.
			if (exptmpval == KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					result = KStream.theEmptyStream;
				else if ((exp is SymbolAtom))
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			
			return result;
		}
	}
	
	[Serializable]
	public class PrimitiveCallClosure : ClosureAtom
	{
		
		public Flowable ApplyCachedArgs(Environment env, Globals globals)
		{
			Flowable temp_0 = env.lookupVariable(KnownSymbols.m2742);
			Compound temp_1;
			
			// The one-element list holding m5628 is built on first use and stored in the static
			// TypeLabels.z15629. Later calls, from any instance, reuse that same Compound.
			if (TypeLabels.z15629 != null)
				temp_1 = TypeLabels.z15629;
			else
			{
				temp_1 = new Compound(TypeLabels.m5628, (Compound) Compound.nil);
				TypeLabels.z15629 = temp_1;
			}
			
			return temp_0.apply(temp_1, null, globals);
		}
		
		public Flowable InvokeEmptyArgsBranch(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.z15623).apply(Compound.nil, null, globals);
		}
		
		public Flowable ReturnTrueResult(Environment env, Globals globals)
		{
			return Globals.TRUE;
		}
		
		public Flowable CrossConsApply(Environment env, Globals globals)
		{
			// Same argument building as InvokeWithArgs, but applied to m2624's value; the env
			// lookups need no bindings from a match.
			return env.lookupVariable(KnownSymbols.m2624).apply(env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil), null, globals);
		}
		
		int closureid = 0;
		public PrimitiveCallClosure(int cid, Environment env, Globals globals) : base(env)		{
			closureid = cid;
		}
		
		public override Flowable apply(Compound args, Flowable exp, Globals globals)		{
			Flowable result = null;
			
			Flowable exptmpval = null;
			// Every case here requires an empty argument list and differs only in the body helper
			// it runs.
			switch(closureid)
			{
				case 3:
					if (args == Compound.nil)
					{
						exptmpval = PairFrame.nil;
						result = this.ApplyCachedArgs(env.adjoin((Frame) exptmpval.getHead()), globals);
					}
					else
						exptmpval = KStream.theEmptyStream;
					break;
				case 2:
					if (args == Compound.nil)
					{
						exptmpval = PairFrame.nil;
						result = this.InvokeEmptyArgsBranch(env.adjoin((Frame) exptmpval.getHead()), globals);
					}
					else
						exptmpval = KStream.theEmptyStream;
					break;
				case 1:
					if (args == Compound.nil)
					{
						exptmpval = PairFrame.nil;
						result = this.ReturnTrueResult(env.adjoin((Frame) exptmpval.getHead()), globals);
					}
					else
						exptmpval = KStream.theEmptyStream;
					break;
				case 0:
					if (args == Compound.nil)
					{
						exptmpval = PairFrame.nil;
						result = this.CrossConsApply(env.adjoin((Frame) exptmpval.getHead()), globals);
					}
					else
						exptmpval = KStream.theEmptyStream;
					break;
			}
			
			if (exptmpval == KStream.theEmptyStream)
				if (exp == KnownSymbols.z12789)
					result = KStream.theEmptyStream;
				else if ((exp is SymbolAtom))
					result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			
			return result;
		}
	}
}
