/*
 * Binds a functor to a type-constructor closure whose body fills an environment with the variables
 * and closures that model a type declaration. match accepts a two-element expression and binds
 * LeftSide and Name. execbody then defines plain variables, most of them nil at first, and
 * installs RuleClosure5 getters for Handle, CompleteName, Parent and TypeKeyword. It also binds
 * AssignClosure, ForEachClosure, SyntaxRulesClosure and DefineClosure instances under their names.
 * When the head of LeftSide has type VjReference, execbody also calls SetContextClassification on
 * LeftSide with ExpressionName.
 */
using Zenletia.PHPCA.Closures6;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.matcher.constraints;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using MOclosure = Zenletia.Kablok.Runtime.utils.ifclosure;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Closures6
{
	[Serializable]
	public class TypeDeclaration : TypeConstructor
	{
		
		/// <summary>
		/// Through its constructor, the new instance also binds VjReference to itself in env.
		/// </summary>
		public static Flowable RegisterType (SymbolAtom functor, Environment env, Globals globals)
		{
		
			{
				return env.defineVariable(functor, new TypeDeclaration(env, globals));
			} // end of environment
		
		}

		public override void execbody (Environment env, Globals globals)
		{
		
			{
				 // Order matters here. DefineTypeVariables first creates the stored variables and
				 // getters, then DefineBaseVariables binds Myself, which the next line calls with
				 // Self as its only argument.
				 DefineTypeVariables(env, globals).forceAllSolutions();
				 DefineBaseVariables(env, globals).forceAllSolutions();
				 env.lookupVariable(WellKnownSymbols.Myself).apply(((Flowable)env.lookupVariable(WellKnownSymbols.Self)).crossCons((Flowable)Compound.nil), null, globals).forceAllSolutions();
				env.defineVariable(WellKnownSymbols.DotNameCorrection, new AssignClosure(2, env, globals));
				 // HasTypeMatch yields TRUE or FALSE, and the flatmap sends it to ifmethod label
				 // 406 or 405. Label 405 only returns TRUE.
				 HasTypeMatch(env, globals).flatmap(new ifinternalfunction(406, 405, this, env, globals)).forceAllSolutions();
				env.defineVariable(WellKnownSymbols.AppendNames, new AssignClosure(3, env, globals));
				env.defineVariable(WellKnownSymbols.Clone, new ForEachClosure(0, env, globals));
				env.defineVariable(WellKnownSymbols.SetContextClassification, new ForEachClosure(1, env, globals));
				// CalcHandle and CalcType are looked up only when the RuleClosure5 getters run, so
				// binding them here, after the getters were installed, is enough.
				env.defineVariable(WellKnownSymbols.CalcHandle, new ForEachClosure(2, env, globals));
				env.defineVariable(WellKnownSymbols.CalcType, new ForEachClosure(3, env, globals));
				env.defineVariable(WellKnownSymbols.ToType, new SyntaxRulesClosure(0, env, globals));
				env.defineVariable(WellKnownSymbols.GetParents, new SyntaxRulesClosure(1, env, globals));
				env.defineVariable(WellKnownSymbols.GetParents, new SyntaxRulesClosure(2, env, globals));
				env.defineVariable(WellKnownSymbols.Trans, new SyntaxRulesClosure(3, env, globals));
			} // end of environment
		
		}

		public Flowable HasTypeMatch (Environment env, Globals globals)
		{
		
			{
				// Only the head of LeftSide is tested, so for a list value just its first element
				// counts.
				Sexp _the_expr = env.lookupVariable(WellKnownSymbols.LeftSide).getHead();
				Flowable _check_expr = null;
			
				if( (_check_expr = FilterMatchingFrame(_the_expr, PairFrame.nil, env, globals)) != KStream.theEmptyStream )
				{
					return Globals.TRUE;
				}
				else
				{ 
					return Globals.FALSE; 
				}
			}
			
		
		}

		public Flowable FilterMatchingFrame (Sexp expr, Frame cframe, Environment env, Globals globals)
		{
		
			{
				// Returns the given frame as a match, or the empty stream, which HasTypeMatch
				// turns into FALSE.
				if( !AMHelper.isType(WellKnownSymbols.VjReference, expr, env, globals) )
				{
					return KStream.theEmptyStream;
				}
				else
				{
					return cframe;
				} // end if
			} // end of environment
		
		}

		public Flowable DefineBaseVariables (Environment env, Globals globals)
		{
		
			// Each definition is forced at once so its binding exists before the next step. Only
			// the last Flowable is left for execbody to force.
			env.defineVariable(WellKnownSymbols.TSelf, Compound.nil).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.Myself, new AssignClosure(0, env, globals)).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.MyType, Compound.nil).forceAllSolutions();
			return env.defineVariable(WellKnownSymbols.Clone, new AssignClosure(1, env, globals));
		}

		public Flowable DefineTypeVariables (Environment env, Globals globals)
		{
		
			 DefineListVariables(env, globals).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.Handle, Compound.nil).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.CompleteName, Compound.nil).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.Parent, Compound.nil).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.Path, Compound.nil).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.IsFromUser, Compound.nil).forceAllSolutions();
			// ContextClassification starts as ExpressionName, and RuleClosure5 label 398 later
			// reads it to build the handle.
			env.defineVariable(WellKnownSymbols.ContextClassification, env.lookupVariable(WellKnownSymbols.ExpressionName)).forceAllSolutions();
			// Segment is called once here with no arguments, and ParametersList keeps that result.
			env.defineVariable(WellKnownSymbols.ParametersList, env.lookupVariable(WellKnownSymbols.Segment).apply(Compound.nil, null, globals)).forceAllSolutions();
			// RuleClosure5 id 1 covers the handle, id 2 the complete name and id 4 the parent.
			// Each one fills the matching nil variable above through its own ifmethod.
			env.defineVariable(WellKnownSymbols.GetHandle, new RuleClosure5(1, env, globals)).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.GetCompleteName, new RuleClosure5(2, env, globals)).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.GetParent, new RuleClosure5(4, env, globals)).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.IsFromUserCheck, new DefineClosure(0, env, globals)).forceAllSolutions();
			env.defineVariable(WellKnownSymbols.SetContextClassification, new DefineClosure(2, env, globals)).forceAllSolutions();
			return env.defineVariable(WellKnownSymbols.SetParametersList, new DefineClosure(3, env, globals));
		}

		public Flowable DefineListVariables (Environment env, Globals globals)
		{
		
			env.defineVariable(WellKnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
			// Id 0 yields TypeKeyword, and label 396 stores a value produced by CalcType.
			return env.defineVariable(WellKnownSymbols.GetExpType, new RuleClosure5(0, env, globals));
		}

		public override Flowable match (Compound exp, Environment env, Globals globals)
		{
		
			Frame _matched_frame = PairFrame.nil;
			// Accepts exactly two elements: for (a b) the frame binds LeftSide to a and Name to b.
			// Any other length returns the empty stream, meaning no match.
			if( exp.Length() == 2 )
			{
				_matched_frame = _matched_frame.addBinding(new Binding(WellKnownSymbols.LeftSide, exp.car));
				exp = exp.cdr;
				_matched_frame = _matched_frame.addBinding(new Binding(WellKnownSymbols.Name, exp.car));
				return _matched_frame;
			}
			else
			{
				return KStream.theEmptyStream;
			}
		}

		public override Flowable ifmethod (int label, Environment env, Globals globals)
		{
		
			Flowable res = null;
			switch( label )
			{
				case 405 :
					res = Globals.TRUE;
					break;

				case 406 :
					// Invokes SetContextClassification on the value of LeftSide, passing
					// ExpressionName as the single argument.
					res = MUtils.the_sexecuting(WellKnownSymbols.SetContextClassification, env.lookupVariable(WellKnownSymbols.LeftSide)).apply(((Flowable)env.lookupVariable(WellKnownSymbols.ExpressionName)).crossCons((Flowable)Compound.nil), null, globals);
					break;
			}

			return res;
		}

		/// <summary>
		/// Passes DollarScope to the base and keeps env and globals for execbody. It then registers
		/// itself in e under VjReference, the same symbol that FilterMatchingFrame passes to
		/// AMHelper.isType.
		/// </summary>
		public TypeDeclaration (Environment e, Globals g) : base(WellKnownSymbols.DollarScope)
		{
		
			env = e;
			globals = g;
			type = WellKnownSymbols.VjReference;
			e.defineVariable(WellKnownSymbols.VjReference, this);
		}
	}

}
