/*
 * Implements a closure whose closureid chooses the body that apply runs: 0 takes one input list, 1
 * is the visit function and 2 is the per-item callback. Body 0 defines Kind, an empty Accumulator,
 * Current and Visit (a closure with id 1) in its env. It then hands a closure with id 2 and Input
 * to ForEach, which calls Visit on each item. Visit matches an item headed by Functor that has at
 * least two arguments and compares Current with the second argument. It then either prepends a new
 * entry to Accumulator or rebuilds it through Combine, and Complete of the final Accumulator is
 * the result.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.control;
using Zenletia.Kablok.Runtime.profiler;
using Console = System.Console;
using Zenletia.Kablok.Runtime.utils;
using Parallel=System.Threading.Tasks.Parallel;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq
{
	using Zenletia.Kablok.Runtime.search;
	
	[Serializable]
	public class DeclarationsClosure : ClosureAtom
	{		
		
		/// <summary>
		/// This is the continuation for the Compare result in TestCurrent; labels 141 and 142 are
		/// the two branches passed to ifinternalfunction.
		/// </summary>
		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{ 
			Flowable ifresult = null;
			switch(label)
			{
				case 141:
				{
					ifresult = UpdateAccumulator(env, globals);
					break;
				}
				case 142:
				{
					// Current stays unchanged on this branch. Accumulator becomes a list whose
					// first element is Combine of Fetch(Accumulator) and a one-element list
					// holding Expression, followed by the elements of Rest(Accumulator).
					ifresult = env.setVariable(SymbolTable4.Accumulator, env.lookupVariable(SymbolTable4.ListFunction).apply(env.lookupVariable(SymbolTable4.Combine).apply(env.lookupVariable(SymbolTable4.Fetch).apply(env.lookupVariable(SymbolTable4.Accumulator).crossCons(Compound.nil), null, globals).crossCons(env.lookupVariable(SymbolTable4.ListFunction).apply(env.lookupVariable(SymbolTable4.Expression).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals).crossCons(env.lookupVariable(SymbolTable4.Rest).apply(env.lookupVariable(SymbolTable4.Accumulator).crossCons(Compound.nil), null, globals).crossAppend(Compound.nil)), null, globals));
					break;
				}
			
			}
			return ifresult;
		}
		
		/// <summary>
		/// Accepts exactly one argument. A one-element list yields a frame binding Input; an empty
		/// list or two or more arguments yields the empty stream, which apply treats as a failed
		/// match.
		/// </summary>
		public Flowable BindInput(Compound exp, Environment env, Globals globals)
		{
			Frame frm = (Frame)PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frm = frm.addBinding(new Binding(SymbolTable4.Input, (Flowable)exp.car));
				return frm;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Each definition is forced immediately so that the variables exist in env before ForEach
		/// starts calling Visit, which reads and sets Current and Accumulator.
		/// </summary>
		public Flowable EvaluateDeclarations(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolTable4.Kind, (Flowable)(ResourceStrings.KindValue))).forceAllSolutions();// comp: forceAllSolutionsAtRunTimeComp
			((Sexp)env.defineVariable(SymbolTable4.Accumulator, env.lookupVariable(SymbolTable4.ListFunction).apply((Compound)Compound.nil, null, globals))).forceAllSolutions();// comp: forceAllSolutionsAtRunTimeComp
			((Sexp)env.defineVariable(SymbolTable4.Current, (Flowable)(ResourceStrings.InitialCurrent))).forceAllSolutions();// comp: forceAllSolutionsAtRunTimeComp
			((Sexp)env.defineVariable(SymbolTable4.Visit, (Flowable)(new DeclarationsClosure(1, env, globals)))).forceAllSolutions();// comp: forceAllSolutionsAtRunTimeComp
			// The id-2 closure shares this env, so every item's visit updates the same Accumulator
			// and Current, and forcing finishes all items before Complete reads the result.
			env.lookupVariable(SymbolTable4.ForEach).apply(new DeclarationsClosure(2, env, globals).crossCons(env.lookupVariable(SymbolTable4.Input).crossCons(Compound.nil)), null, globals).forceAllSolutions();// comp: forceAllSolutionsAtRunTimeComp
			return env.lookupVariable(SymbolTable4.Complete).apply(env.lookupVariable(SymbolTable4.Accumulator).crossCons(Compound.nil)  
			, null  
			, globals)

			;
		}
		
		public Flowable BindItem(Compound exp, Environment env, Globals globals)
		{
			Frame frm = (Frame)PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frm = frm.addBinding(new Binding(SymbolTable4.Item, (Flowable)exp.car));
				return frm;
			}
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable VisitItem(Environment env, Globals globals)
		{
			return env.lookupVariable(SymbolTable4.Visit).apply(env.lookupVariable(SymbolTable4.Item).crossCons(Compound.nil)  
			, null  
			, globals)

			;
		}
		
		public Flowable BindVisitArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frm = (Frame)PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				return MatchExpression(exp.car, frm, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		public Flowable MatchExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Flowable generator = null;
			generator = MatchFunctor(exp, cframe, env, globals);
			// Each frame that MatchFunctor yields goes through call label 0, which adds Expression
			// bound to the whole matched item.
			return generator.flatmap(new GenericInternalFunction(this, 0, new object[] { exp, env, globals }));
		}
		
		public Flowable BindExpression(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			cframe = cframe.addBinding(new Binding(SymbolTable4.Expression, (Flowable)exp));
			return cframe;
		}
		
		public Flowable MatchFunctor(Sexp exp, Frame cframe, Environment env, Globals globals)
		{
			Sexp funcexp;
			if (null != (funcexp = WfeHelper.wfeFunctorCheckExpression(exp, (Sexp)SymbolTable4.Functor)))
				return BindFunctorArgs(((Compound)funcexp).cdr, cframe, env, globals);
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Needs at least two arguments. For the item (Functor a b c), FirstArg is a, SecondArg is
		/// b and RestArgs is a segment holding (c), while (Functor a) gives the empty stream.
		/// </summary>
		public Flowable BindFunctorArgs(Compound exp, Frame cframe, Environment env, Globals globals)
		{
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable4.FirstArg, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if (exp != Compound.nil)
			{
				cframe = cframe.addBinding(new Binding(SymbolTable4.SecondArg, (Flowable)exp.car));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindRestArgs(exp, exp, cframe, env, globals);
		}
		
		public Flowable BindRestArgs(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals)
		{
			return cframe = cframe.addBinding(new Binding(SymbolTable4.RestArgs, (Flowable)(new SegmentAtom(exp, Compound.nil))));
		}
		
		public Flowable TestCurrent(Environment env, Globals globals)
		{
			// Compare(Current, SecondArg) picks the branch, so the first item is compared against
			// InitialCurrent.
			return env.lookupVariable(SymbolTable4.Compare).apply(env.lookupVariable(SymbolTable4.Current).crossCons(env.lookupVariable(SymbolTable4.SecondArg).crossCons(Compound.nil))  
			, null  
			, globals).flatmap(new ifinternalfunction( 142 , 141 , this , env , globals))
;
		}
		
		public Flowable UpdateAccumulator(Environment env, Globals globals)
		{
			// Current is set and forced first, so later comparisons use the new value.
			env.setVariable(SymbolTable4.Current, env.lookupVariable(SymbolTable4.SecondArg)).forceAllSolutions(); // comp: forceAllSolutionsAtRunTimeComp

			// Places (#f SecondArg Expression) ahead of the existing elements: with Accumulator
			// (e1) and the item (Functor a b), the result is ((#f b (Functor a b)) e1).
			return env.setVariable(SymbolTable4.Accumulator, env.lookupVariable(SymbolTable4.ListFunction).apply(env.lookupVariable(SymbolTable4.ListFunction).apply(((Sexp)Globals.FALSE).crossCons(env.lookupVariable(SymbolTable4.SecondArg).crossCons(env.lookupVariable(SymbolTable4.Expression).crossCons(Compound.nil)))  
			, null  
			, globals).crossCons(env.lookupVariable(SymbolTable4.Accumulator).crossAppend(Compound.nil))  
			, null  
			, globals))

			;
		}

		/// <summary>
		/// Label 0 comes from MatchExpression, with state holding exp, env and globals. Label 1
		/// comes from stream-mode visits, with state holding only globals.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg)
		{
			 Flowable ret = null;
			switch (label)
			{
				case 0:
				{
					ret = BindExpression((Sexp)state[0], (Frame)arg, (Environment)state[1], (Globals)state[2]);
					break;
				}
				case 1:
				{
					// The frame is joined onto the captured env and stored in the static
					// InternalFunction.addjoinresult field before TestCurrent runs on it.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					ret = TestCurrent(InternalFunction.addjoinresult
					, (Globals)state[0]);
					break;
				}
			
			}
			return ret;
		}
		
		/// <summary>
		/// Set once by the constructor; it selects which body apply executes.
		/// </summary>
		private int closureid = 0;
		public DeclarationsClosure(int cid, Environment env, Globals globals) : base(env){closureid = cid;}
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable applyres = null;
			Flowable check_lam_exp = null;
			switch(closureid)
			{
				case 2:
				{
					check_lam_exp = BindItem(args, env, globals);
					if (check_lam_exp != KStream.theEmptyStream)
						applyres = VisitItem(env.adjoin((Frame)check_lam_exp.getHead()), globals);
					break;
				}
				case 1:
				{
					check_lam_exp = BindVisitArgument(args, env, globals);
					// Outside stream mode only the head frame is visited, while with StreamMarker
					// every frame goes through call label 1.
					if (check_lam_exp != KStream.theEmptyStream)
						if (exp != SymbolTable4.StreamMarker)
							applyres = TestCurrent(env.adjoin((Frame)check_lam_exp.getHead()), globals);
						else
							applyres = check_lam_exp.flatmap(new GenericInternalFunction(this, 1, new object[] { globals }));
					break;
				}
				case 0:
				{
					check_lam_exp = BindInput(args, env, globals);
					if (check_lam_exp != KStream.theEmptyStream)
						applyres = EvaluateDeclarations(env.adjoin((Frame)check_lam_exp.getHead()), globals);
					break;
				}
				
			}
			// On a failed argument match, stream callers get the empty stream, a symbol exp is
			// returned unchanged and anything else throws OutOfTheLanguageException.
			if (check_lam_exp == KStream.theEmptyStream)
				if (exp == SymbolTable4.StreamMarker)
					applyres = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
								applyres = exp;
							else
								throw new OutOfTheLanguageException(exp);
			return applyres;
		}
	}
	

}
