/*
 * Builds a small relation type for the Kablok runtime. RelationConstructor defines a set of named
 * rules in a shared environment, and most of them are RuleClosure8 instances told apart only by
 * the id passed to their constructor. When the type is built, execbody defines the core rules,
 * then the secondary rules, then calls Myself with Self, and only after that defines CalcType and
 * the RuleClosure9 rules. Each rule reads and writes variables such as TypeKeyword, TSelf and Me
 * by symbol in the environment at call time, so these bindings act as the state the rules share.
 */
using System;
using xz = Zenletia.Kablok.Runtime.utils.ifinternalfunction;
using sz = Zenletia.Kablok.Runtime.utils.Sutils;
using kz = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using z = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.interpreter;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.literals;
using Zenletia.Kablok.Runtime.evaluator.predicates;
using Zenletia.Kablok.Runtime.evaluator.literals.solutionvariables;
using Zenletia.Kablok.Runtime.exceptions;

using Zenletia.Kablok.Runtime.builtins;
using Zenletia.Kablok.Runtime.parser;

using io = Zenletia.Kablok.Runtime.IO.streamio;
using conssexp = Zenletia.Kablok.Runtime.builtins.ConsBuiltin;
using carsexp = Zenletia.Kablok.Runtime.builtins.CarBuiltin;
using cdrsexp = Zenletia.Kablok.Runtime.builtins.CdrBuiltin;
using sSym = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;
using litbool = Zenletia.Kablok.Runtime.evaluator.literals.Boolean;
using litint = Zenletia.Kablok.Runtime.evaluator.literals.Int;
using litreal = Zenletia.Kablok.Runtime.evaluator.literals.Real;
using litstring = Zenletia.Kablok.Runtime.evaluator.literals.Str;
using litvoid = Zenletia.Kablok.Runtime.evaluator.literals.Void;
using alist = System.Collections;
using Zenletia.Kablok.Runtime.evaluator.scapes;
using sjs = Zenletia.Kablok.Runtime.jscontrolhooks.scapes.ScapeJSEXPBuiltin;
using Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.scanner;
using fz = Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction;
using sEval = Zenletia.Kablok.Runtime.evaluator.Evaluator;

using bctr = Zenletia.Kablok.Runtime.evaluator.objcontrolhooks.BaseObject;
namespace Zenletia.PHPCA.Closures6{
	/// <summary>
	/// One closure class serves four rules: closureid picks which body apply runs, 0 for
	/// GetExpType, 1 for Myself, 2 for Clone and 3 for CalcType, matching the ids
	/// RelationConstructor passes in.
	/// </summary>
	[System.Serializable]
	public class RuleClosure8 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
		
		/// <summary>
		/// Dispatch target for the ifinternalfunction built in ExpandAlternatives, which is handed
		/// labels 494 and 493; an unknown label returns null.
		/// </summary>
		public override Flowable ifmethod (int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			
			Flowable fl_rsp=null;
			
			switch(label)
			{
				// Yields the current TypeKeyword value unchanged.
				case 493: fl_rsp = env.lookupVariable(WellKnownSymbols.TypeKeyword);
			break;
				// Computes the type lazily by calling CalcType with no arguments and stores the
				// result in TypeKeyword, so later reads hit the cached value.
				case 494: fl_rsp = env.setVariable(WellKnownSymbols.TypeKeyword, env.lookupVariable(WellKnownSymbols.CalcType).apply( Compound.nil, null, globals));
			break;
				default : 				break;
			}
			
			return fl_rsp;
		}
		
		/// <summary>
		/// Body of CalcType: calls DollarArray with a two-element list, the result of
		/// DollarUnresolved called with no arguments and the result of SegmentLength applied to
		/// InitValues, which is the variable match binds.
		/// </summary>
		public Flowable EvaluateQuery (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.DollarArray).apply( env.lookupVariable(WellKnownSymbols.DollarUnresolved).apply( Compound.nil, null, globals).crossCons(env.lookupVariable(WellKnownSymbols.SegmentLength).apply( env.lookupVariable(WellKnownSymbols.InitValues).crossCons(Compound.nil), null, globals).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Body of Clone: returns whatever TSelf holds, which is nil until Myself has stored an
		/// argument.
		/// </summary>
		public Flowable ResultVariable (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.lookupVariable(WellKnownSymbols.TSelf);
		}
		
		/// <summary>
		/// Accepts exactly one argument: a non-empty list whose cdr is nil binds its car to Me in a
		/// fresh frame.
		/// </summary>
		public Flowable BindSingleArgument (Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			Frame aframe = PairFrame.nil;
			// For args (x) this binds Me to x; for () or (x y) the test fails and the empty stream
			// signals a mismatch to apply.
			if	((exp != Compound.nil &&	exp.cdr ==	Compound.nil ))
			{
			
			
			aframe = aframe.addBinding (new Binding(WellKnownSymbols.Me, (Flowable) exp.car));
			return aframe;
			
			
			}
			else return KStream.theEmptyStream;
			
		}
		
		/// <summary>
		/// Body of Myself: copies the Me binding from the adjoined frame into TSelf, so the
		/// argument outlives the call.
		/// </summary>
		public Flowable StoreArgument (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			return env.setVariable(WellKnownSymbols.TSelf, env.lookupVariable(WellKnownSymbols.Me));
		}
		
		public Flowable ExpandAlternatives (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals)
		{
			// Calls IsNull on TypeKeyword and flatmaps the result through ifmethod labels 494 and
			// 493, so CalcType is only reached through label 494.
			return env.lookupVariable(WellKnownSymbols.IsNull).apply( env.lookupVariable(WellKnownSymbols.TypeKeyword).crossCons(Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(494, 493, this, env, globals));
		}
		
		
		
		/// <summary>
		/// Chosen once in the constructor and never changed; it selects the branch in apply.
		/// </summary>
		private int closureid= 0;
		public RuleClosure8 ( int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env)
		{
			closureid = cid;
		}
		
		
		
		/// <summary>
		/// The zero-argument rules run only when args is nil, and Myself runs only when
		/// BindSingleArgument returns a frame; each body runs in env extended with the head of
		/// frames.
		/// </summary>
		public override Flowable apply( Compound args, Flowable exp, Globals globals){
			
			Flowable Switch174close_Switch_sez = null;
			Flowable frames = null;
			
			
				switch(closureid){
					 case 3: if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
                        frames = PairFrame.nil;
                        Switch174close_Switch_sez = EvaluateQuery((env.adjoin((Frame)frames.getHead())), globals);
        
                    }else
                        frames = KStream.theEmptyStream;
					break;
					
					 case 2: if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
                        frames = PairFrame.nil;
                        Switch174close_Switch_sez = ResultVariable((env.adjoin((Frame)frames.getHead())), globals);
        
                    }else
                        frames = KStream.theEmptyStream;
					break;
					
					 // Unlike the other cases, frames here is built from the arguments, so a wrong
					 // count leaves it as the empty stream and skips StoreArgument.
					 case 1: frames = BindSingleArgument( args,  env,  globals);
							if(frames != KStream.theEmptyStream){
                            Switch174close_Switch_sez = StoreArgument((env.adjoin((Frame)frames.getHead())), globals); 
						}
            break;
					
					 case 0: if(args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
                        frames = PairFrame.nil;
                        Switch174close_Switch_sez = ExpandAlternatives((env.adjoin((Frame)frames.getHead())), globals);
        
                    }else
                        frames = KStream.theEmptyStream;
					break;
					
				}
				
			// Reached on an argument mismatch, where exp decides the outcome: voidSymbol gives the
			// empty stream, any other symbol is returned as the result, and anything else raises
			// OutOfTheLanguageException.
			if( (frames == KStream.theEmptyStream) ) 
			{
				if(SymbolAtom.voidSymbol == exp)
				Switch174close_Switch_sez = KStream.theEmptyStream;
				else
				if(exp is SymbolAtom) Switch174close_Switch_sez = exp;
				else
			throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}
			return Switch174close_Switch_sez;
		}
	}
	/// <summary>
	/// Type constructor named DollarNewArray whose execbody installs the rules that the closures
	/// above implement.
	/// </summary>
	[System.Serializable] public class RelationConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor{
		
		/// <summary>
		/// Binds functor to a new constructor, and the constructor also registers itself under
		/// VjExpression in the same environment.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineConstructor (Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.defineVariable(functor, new RelationConstructor(env, globals));
		}
		
		
		/// <summary>
		/// Order matters: Myself must be defined by DefineSecondaryRules before it is called with
		/// Self, and that call sets TSelf to Self's value. forceAllSolutions makes each step's
		/// effects happen before the next.
		/// </summary>
		public override void execbody ( Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			
			DefineCoreRules (env, globals).forceAllSolutions();
			DefineSecondaryRules (env, globals).forceAllSolutions();
			env.lookupVariable(WellKnownSymbols.Myself).apply( env.lookupVariable(WellKnownSymbols.Self).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// GetExpType looks up CalcType only when it is called, so defining it after GetExpType
			// still works as long as no call comes earlier.
			env.defineVariable(WellKnownSymbols.CalcType, new RuleClosure8 ( 3,env, globals));
			env.defineVariable(WellKnownSymbols.CalcHandle, new RuleClosure9 ( 0,env, globals));
			env.defineVariable(WellKnownSymbols.Trans, new RuleClosure9 ( 1,env, globals));
			env.defineVariable(WellKnownSymbols.ToType, new RuleClosure9 ( 2,env, globals));
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineSecondaryRules (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp tempSexp= null;
			
			// Starts TSelf and MyType as nil; every define result is forced so the binding exists
			// before the next define, and the last one is returned for execbody to force.
			tempSexp= (Sexp)env.defineVariable(WellKnownSymbols.TSelf, Compound.nil);
			tempSexp.forceAllSolutions();
			tempSexp= (Sexp)env.defineVariable(WellKnownSymbols.Myself, new RuleClosure8 ( 1,env, globals));
			tempSexp.forceAllSolutions();
			tempSexp= (Sexp)env.defineVariable(WellKnownSymbols.MyType, Compound.nil);
			tempSexp.forceAllSolutions();
			tempSexp= (Sexp)env.defineVariable(WellKnownSymbols.Clone, new RuleClosure8 ( 2,env, globals));
			return tempSexp;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable DefineCoreRules (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp tempSexp= null;
			
			// TypeKeyword starts nil, which sends GetExpType down its compute-and-store path on
			// first use.
			tempSexp= (Sexp)env.defineVariable(WellKnownSymbols.TypeKeyword, Compound.nil);
			tempSexp.forceAllSolutions();
			tempSexp= (Sexp)env.defineVariable(WellKnownSymbols.GetExpType, new RuleClosure8 ( 0,env, globals));
			return tempSexp;
		}
		
		
		/// <summary>
		/// Matching binds the whole expression as a segment under InitValues in an empty frame, and
		/// that frame is the match result.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Frame globalFrame= PairFrame.nil;
			return AddSegmentBinding(exp, exp, globalFrame, env, globals);
		}
		
		
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			
			// The segment spans from exp to nil, that is, the full list exp.
			cframe = cframe.addBinding(new Binding( WellKnownSymbols.InitValues, new SegmentAtom( exp, Compound.nil)));
			
			return cframe;
		}
		
		/// <summary>
		/// The base receives DollarNewArray as the type name, while type is set to VjExpression,
		/// the key this instance registers itself under.
		/// </summary>
		public RelationConstructor (Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g) : base(WellKnownSymbols.DollarNewArray)
		{
			env = e;
			globals = g;
			type = WellKnownSymbols.VjExpression;
			e.defineVariable(WellKnownSymbols.VjExpression, this);
		}
	}
}
