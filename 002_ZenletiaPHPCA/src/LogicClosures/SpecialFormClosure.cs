/*
 * Implements a set of pattern-matched special forms as one closure class whose `closureid` picks
 * the form that `apply` runs. Each form first destructures its argument list into a binding Frame,
 * or yields `KStream.theEmptyStream` on mismatch. It then evaluates its body in the closure's
 * environment extended with that frame. The body runs directly, or lazily through a `flatmap`
 * whose `GenericInternalFunction` label routes back into `call`. Form 3 needs a second match stage
 * (label 2), then a conditional whose `ifinternalfunction` labels land in `ifmethod`. Form 0
 * evaluates an expression in a child environment whose frame gets new closures of forms 1 and 2.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.LogicClosures
{
	/// <summary>
	/// Instances share the dispatch methods; only `closureid` and the captured `env` from the base
	/// constructor differ, so one class serves several distinct callable forms.
	/// </summary>
	[Serializable()]  		
	public class SpecialFormClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom 
	{ 
		/// <summary>
		/// Targets of the conditional built in `ExpandMatchForm`: label 2168 applies `PercentDot`
		/// to the list (Expression Name), and label 2167 applies `PercentId` to the one-element
		/// list (Name). Other labels return null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{ 
			Flowable flow0=null;

			switch (label)
			{
				case 2167: 
				{
					flow0=env.lookupVariable(MappingSymbols.PercentId).apply(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil), null, globals);
					break;
				}   				
				case 2168: 
				{
					flow0=env.lookupVariable(MappingSymbols.PercentDot).apply(env.lookupVariable(MappingSymbols.Expression).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil)), null, globals);
					break;
				}   				
			}
			return flow0;
		}  

		/// <summary>
		/// Entry pattern for form 3. The argument list must be non-empty; its head must match
		/// `MatchHead`. The rest is checked afterwards by label 2 of `call`, which receives
		/// `exp.cdr` through the `GenericInternalFunction` state.
		/// </summary>
		public Flowable EvaluateSequence(Compound exp, Environment env, Globals globals)
		{ 
			Frame frame0=PairFrame.nil;

			if (exp!=Compound.nil)
			{
				// The Frame returned by `MatchHead` is itself a Flowable, so `flatmap` feeds it to
				// `call` label 2. An empty stream from a failed head match yields nothing further.
				return this.MatchHead(exp.car, frame0, env, globals).flatmap(new GenericInternalFunction(this, 2, exp.cdr, env, globals));
			}
			else
			{
				return KStream.theEmptyStream;
			}   
		}  
		
		/// <summary>
		/// Second stage of form 3. What remains after the head must be exactly one element, bound
		/// to `Name` in the frame already holding `Expression`. For example, args ((%joker e) n)
		/// end with Expression=e and Name=n.
		/// </summary>
		public Flowable BindSingleVariable(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp!=Compound.nil && exp.cdr==Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(MappingSymbols.Name, exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
		}  
		
		public Flowable MatchHead(Sexp exp, Frame cframe, Environment env, Globals globals)
		{ 
			// `wfeFunctorCheckExpression` returns null unless the form is headed by
			// `PercentJoker`; its cdr holds the arguments.
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.PercentJoker))!=null) return this.BindSingleTail(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}  
		
		public Flowable BindSingleTail(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// The headed form must carry exactly one argument, bound to `Expression`.
			if (exp!=Compound.nil && exp.cdr==Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(MappingSymbols.Expression, exp.car));
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
		}  
		
		/// <summary>
		/// Applies `IsEqual` to the value of `StGetCompleteName(StGetVarHandle(Name))` and to
		/// `Name` itself. The outcome is handed to `ifinternalfunction`, which picks label 2168 or
		/// 2167 and evaluates it via `ifmethod` in this same environment.
		/// </summary>
		public Flowable ExpandMatchForm(Environment env, Globals globals)
		{ 
			return env.lookupVariable(MappingSymbols.IsEqual).apply(env.lookupVariable(MappingSymbols.StGetCompleteName).apply(env.lookupVariable(MappingSymbols.StGetVarHandle).apply(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil)), null, globals).flatmap(new ifinternalfunction(2168, 2167, this, env, globals));
		}  
		
		/// <summary>
		/// Form 0 accepts exactly one argument, bound to `Expression` in a fresh frame; zero or
		/// several arguments give the empty stream.
		/// </summary>
		public Flowable BindSingleValue(Compound exp, Environment env, Globals globals)
		{
			Frame frame0=PairFrame.nil;

			if (exp!=Compound.nil && exp.cdr==Compound.nil)
			{
				frame0 = frame0.addBinding(new Binding(MappingSymbols.Expression, exp.car));
				return frame0;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
		}  
		
		public Flowable ExecuteTailRule(Environment env, Globals globals)
		{ 
			// `Eval` receives two arguments: the result of `MtMap2` on `Expression`, and the child
			// environment built by `DefineSpecialForms`.
			return env.lookupVariable(MappingSymbols.Eval).apply(env.lookupVariable(MappingSymbols.MtMap2).apply(env.lookupVariable(MappingSymbols.Expression).crossCons(Compound.nil), null, globals).crossCons(DefineSpecialForms(env, globals).crossCons(Compound.nil)), null, globals);
		}  
		
		public Flowable DefineSpecialForms(Environment env1, Globals globals)
		{ 
			// Both `env` and `env1` refer to a new environment extending the caller's with an
			// empty frame. The definitions go into that frame, leaving the caller's frames
			// untouched.
			Environment env=env1=env1.adjoin(PairFrame.nil);
			Flowable flowSymbol=env.defineVariable(MappingSymbols.PercentAssign, MappingSymbols.PercentAssign);
			// The closures of forms 1 and 2 capture this child environment as their own `env`.
			Flowable flowKeyed=env.defineVariable(MappingSymbols.PercentAssign, new SpecialFormClosure(1, env, globals));
			Flowable flowEquality=env.defineVariable(MappingSymbols.PercentAssign, new SpecialFormClosure(2, env, globals));
			return env1;
		}  
		
		/// <summary>
		/// Forms 1 and 2 share this shape: the first argument is bound to `XSymbol`, and exactly
		/// one more argument must follow.
		/// </summary>
		public Flowable ParseFirstPair(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (exp!=Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(MappingSymbols.XSymbol, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
			// An empty remainder or extra arguments both fail; the single remaining element must
			// be a `PercentMinus`-headed form.
			if (exp!=Compound.nil && exp.cdr==Compound.nil) return MatchSecondForm(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
		}  
		
		public Flowable MatchSecondForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{ 
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.PercentMinus))!=null) return this.BindComparedValue(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}  
		
		public Flowable BindComparedValue(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			// The headed form needs exactly two arguments; the first must be `equalp` to the value
			// already bound to `XSymbol`, and the second becomes `YSymbol`. The trailing `else`
			// belongs to the length check.
			if (exp.Length()==2)
			if (!cframe.getBinding(MappingSymbols.XSymbol).firstValue().equalp(exp.car )) return KStream.theEmptyStream; else
			{
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(MappingSymbols.YSymbol, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
		}  
		
		public Flowable ApplyEqualityTest(Environment env, Globals globals)
		{ 
			// Evaluates `PercentMinusAssign` on the list (X Y) taken from the frame built by
			// `BindComparedValue`.
			return env.lookupVariable(MappingSymbols.PercentMinusAssign).apply(env.lookupVariable(MappingSymbols.XSymbol).crossCons(env.lookupVariable(MappingSymbols.YSymbol).crossCons(Compound.nil)), null, globals);
		}  
		
		/// <summary>
		/// Same destructuring as `ParseFirstPair` but expecting `PercentPlus`. For example, args (a
		/// (%+ a b)) bind X=a and Y=b, while (a (%+ c b)) fails because c is not `equalp` to a.
		/// </summary>
		public Flowable ParseKeyedPair(Compound exp, Environment env, Globals globals)
		{
			Frame cframe=PairFrame.nil;

			if (exp!=Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(MappingSymbols.XSymbol, exp.car));
				exp = exp.cdr;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
			if (exp!=Compound.nil && exp.cdr==Compound.nil) return MatchKeyedForm(exp.car, cframe, env, globals); else return KStream.theEmptyStream;
		}  
		
		public Flowable MatchKeyedForm(Sexp exp, Frame cframe, Environment env, Globals globals)
		{ 
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, MappingSymbols.PercentPlus))!=null) return this.BindKeyedValue(((Compound)exp).cdr, cframe, env, globals); else return KStream.theEmptyStream;
		}  
		
		public Flowable BindKeyedValue(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp.Length()==2)
			if (!cframe.getBinding(MappingSymbols.XSymbol).firstValue().equalp(exp.car )) return KStream.theEmptyStream; else
			{
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(MappingSymbols.YSymbol, exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else
			{
				return KStream.theEmptyStream;
			}   
		}  
		  
		public Flowable ApplyKeyedTest(Environment env, Globals globals)
		{
			// Evaluates `PercentPlusAssign` on the list (X Y).
			return env.lookupVariable(MappingSymbols.PercentPlusAssign).apply(env.lookupVariable(MappingSymbols.XSymbol).crossCons(env.lookupVariable(MappingSymbols.YSymbol).crossCons(Compound.nil)), null, globals);
		}

		/// <summary>
		/// Continuation entry for the lazy paths. Labels 0, 1 and 3 get `Globals` in `state[0]` and
		/// run the body of form 1, 2 or 3 in `env` extended with the matched frame. Label 2 gets
		/// (rest, env, globals) and continues form 3's match.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) 
		{ 
			Flowable flow0=null;

			switch (label) 
			{
				case 0: 
				{
					// The extended environment passes through the shared static
					// `InternalFunction.addjoinresult` before use, so it must be read right after
					// this assignment.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					flow0=this.ApplyKeyedTest(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}  
				case 1: 
				{
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					flow0=this.ApplyEqualityTest(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}  
				case 2: 
				{
					flow0=this.BindSingleVariable((Compound)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}  
				case 3: 
				{
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					flow0=this.ExpandMatchForm(InternalFunction.addjoinresult, (Globals)state[0]);
					break;
				}  
			}
			return flow0;
		}

		/// <summary>
		/// Selects which form `apply` runs: 0 evaluate, 1 the `PercentPlus` pair test, 2 the
		/// `PercentMinus` pair test, 3 the `PercentJoker` match.
		/// </summary>
		private int closureid = 0;

		//Caso especial de constructor.
        public SpecialFormClosure(int cid, Environment env, Globals globals) : base(env)
        {
            closureid=cid;
        }

		//Metodo llamado cuando una clausura debe evaluar su cuerpo una vez.
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
			Flowable flow0=null;
			Flowable flowForm=null;

			switch (closureid)
			{
				case 2:
				{
					flowForm=this.ParseFirstPair(args, env, globals);
					// When the caller passes `KStream.internalPromiseMethod`, the body is deferred
					// through `flatmap` into `call`; otherwise it is evaluated at once on the
					// first matched frame.
					if (flowForm!=KStream.theEmptyStream)
						if (exp!=KStream.internalPromiseMethod) 
							flow0=this.ApplyEqualityTest(env.adjoin((Frame)flowForm.getHead()), globals);
						else 
							flow0=flowForm.flatmap(new GenericInternalFunction(this, 1, globals));
					break;
				}   
			
				case 1:
				{
					flowForm=this.ParseKeyedPair(args, env, globals);
					if (flowForm!=KStream.theEmptyStream)
						if (exp!=KStream.internalPromiseMethod) 
							flow0=this.ApplyKeyedTest(env.adjoin((Frame)flowForm.getHead()), globals);
						else 
							flow0=flowForm.flatmap(new GenericInternalFunction(this, 0, globals));
					break;
				}   
			
				case 3:
				{
					flowForm=this.EvaluateSequence(args, env, globals);
					if (flowForm!=KStream.theEmptyStream)
						if (exp!=KStream.internalPromiseMethod) 
							flow0=this.ExpandMatchForm(env.adjoin((Frame)flowForm.getHead()), globals);
						else 
							flow0=flowForm.flatmap(new GenericInternalFunction(this, 3, globals));
					break;
				}   
			
				case 0:
				{
					flowForm=this.BindSingleValue(args, env, globals);
					// Form 0 has no deferred branch and always evaluates immediately after a
					// match.
					if (flowForm!=KStream.theEmptyStream)
						flow0=this.ExecuteTailRule(env.adjoin((Frame)flowForm.getHead()), globals);
					break;
				}  
			}
			// On a failed match, a deferred caller gets the empty stream, a `SymbolAtom` passed as
			// `exp` is returned unchanged, and any other `exp` raises `OutOfTheLanguageException`.
			if (flowForm==KStream.theEmptyStream)
			{
				if (exp==KStream.internalPromiseMethod) 
					flow0=KStream.theEmptyStream;
				else 
				if (exp is SymbolAtom) 
					flow0=exp;
				else 
					throw new OutOfTheLanguageException(exp);
			}
			return flow0;
        }  	
	}
}
