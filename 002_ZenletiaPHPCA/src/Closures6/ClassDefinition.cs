/*
 * Registers a class-like type constructor in a Kablok environment and, when its body runs, fills
 * that environment with the slots and closures a class instance uses. DefineClassType binds a new
 * instance under the given functor, and the constructor also binds it under VjReference. execbody
 * first builds the structure (starting from DefineClassRoot), then the fields, then calls Myself
 * on Self and runs a VjReference type check of LeftSide through IsTypeMatched. After that it binds
 * the remaining slot and rule closures. match splits a two-element call into the LeftSide and Name
 * bindings that the body later reads.
 */
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.visitors;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.aexpressions.nodes;
using Zenletia.Kablok.Runtime.evaluator.closures;
using Zenletia.Kablok.Runtime.parser.pes.patterns;
using Zenletia.Kablok.Runtime.drivers.embedded;
using Zenletia.Kablok.Runtime.parser.pes.patterns.list;
using Zenletia.Kablok.Runtime.drivers.thread;
using Zenletia.Kablok.Runtime.parser.pes.substitutions;
using Zenletia.Kablok.Runtime.drivers.embedded.repl;
using Zenletia.Kablok.Runtime.parser.pes.patterns.character;
using Zenletia.Kablok.Runtime.parser.pes.patterns.quant;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.pes.datum.atoms;
using Zenletia.Kablok.Runtime.parser.pes.datum.compounds;
using Zenletia.Kablok.Runtime.parser.pes.datum;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.operators;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.visitors.dnodes;
using Zenletia.Kablok.Runtime.exceptions;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
namespace Zenletia.PHPCA.Closures6
{
    [Serializable]
    public class ClassDefinition : TypeConstructor
    {
        /// <summary>
        /// Returns the stream from defineVariable. Because the constructor also binds the instance
        /// under VjReference, one call creates two bindings in env.
        /// </summary>
        public static Flowable DefineClassType(SymbolAtom functor, Environment env, Globals globals) 
		{
			return env.defineVariable(functor,new ClassDefinition(env,globals));
		}
		
		/// <summary>
		/// Stores env and globals, sets the type symbol to VjReference and binds this instance
		/// under that symbol in e, so the instance is visible there as soon as it is constructed.
		/// </summary>
		public ClassDefinition(Environment e,Globals g) : base(Zenletia.PHPCA.Closures6.WellKnownSymbols.DollarDot) 
		{
			env = e;
			globals = g;
			this.type = Zenletia.PHPCA.Closures6.WellKnownSymbols.VjReference;
			e.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.VjReference, this);
		}
		
		public override void execbody(Environment env,Globals globals) 
		{
			// Structure must come before fields, and both must come before the Myself call below,
			// because Myself is only bound by DefineClassFields.
			DefineClassStructure(env,globals).forceAllSolutions();
			DefineClassFields(env,globals).forceAllSolutions();
			// Calls Myself, the StreamClosure 0 bound by DefineClassFields, with a one-element
			// argument list holding the current value of Self.
			env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Myself).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Self).crossCons(Compound.nil),null,globals).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.DotNameCorrection, new StreamClosure( 2,env,globals));
			// Runs the VjReference check on LeftSide and passes its TRUE or FALSE through an
			// ifinternalfunction carrying labels 370 and 369, the two labels ifmethod handles.
			// Label 370 is the one that calls SetContextClassification.
			IsTypeMatched(env,globals).flatmap(new ifinternalfunction(370,369,this,env,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.AppendNames, new StreamClosure( 3,env,globals));
			// Clone and SetContextClassification were already bound, as StreamClosure 1 and
			// ProcedureClosure 2. These SlotClosure bindings are made only after the type check
			// step above.
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Clone, new SlotClosure( 0,env,globals));
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.SetContextClassification, new SlotClosure( 1,env,globals));
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CalcHandle, new SlotClosure( 2,env,globals));
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CalcType, new SlotClosure( 3,env,globals));
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Trans, new RuleClosure4( 0,env,globals));
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.ToType, new RuleClosure4( 2,env,globals));
		}
		
		/// <summary>
		/// Only the head of the LeftSide value is tested. CheckTypeExpr returns PairFrame.nil on
		/// success and the empty stream otherwise, and the reference comparison maps that to
		/// Globals.TRUE or Globals.FALSE.
		/// </summary>
		public Flowable IsTypeMatched(Environment env,Globals globals) 
		{
            Sexp leftSide = env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.LeftSide).getHead();
            Flowable result = null;
            Frame result_environment = PairFrame.nil;
            if ((result = this.CheckTypeExpr(leftSide,PairFrame.nil,env,globals)) != KStream.theEmptyStream)
            {
                return Globals.TRUE;
            }
            else
            {
                result = PairFrame.nil;
                return Globals.FALSE;
            }
		}
		
		/// <summary>
		/// Returns the given frame unchanged when AMHelper.isType reports expr as VjReference, and
		/// the empty stream otherwise. No bindings are added.
		/// </summary>
		public Flowable CheckTypeExpr(Sexp expr,Frame cframe,Environment env,Globals globals) 
		{
            if (!AMHelper.isType(Zenletia.PHPCA.Closures6.WellKnownSymbols.VjReference, expr, env, globals))
                return KStream.theEmptyStream;
            else
                return cframe;
		}
		
		/// <summary>
		/// TSelf and MyType start as nil, and Myself is StreamClosure 0, which execbody calls right
		/// after this. Returns the stream of the Clone definition.
		/// </summary>
		public Flowable DefineClassFields(Environment env,Globals globals) 
		{
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.TSelf, Compound.nil).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Myself, new StreamClosure( 0,env,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.MyType, Compound.nil).forceAllSolutions();
			return env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Clone, new StreamClosure( 1,env,globals));
		}
		
		/// <summary>
		/// DefineClassRoot runs first, so TypeKeyword and GetExpType exist before the other slots.
		/// Handle, CompleteName, Parent, Path and IsFromUser start as nil; the RuleClosure3 getters
		/// with ids 1, 2 and 4 later fill Handle, CompleteName and Parent on demand.
		/// </summary>
		public Flowable DefineClassStructure(Environment env,Globals globals) 
		{
			DefineClassRoot(env,globals).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Handle, Compound.nil).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CompleteName, Compound.nil).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Parent, Compound.nil).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Path, Compound.nil).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.IsFromUser, Compound.nil).forceAllSolutions();
			// Binds ContextClassification to the value ExpressionName holds at this point.
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.ContextClassification, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.ExpressionName)).forceAllSolutions();
			// ParametersList holds the result of calling Segment with no arguments, not the
			// Segment closure itself.
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.ParametersList, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Segment).apply(Compound.nil,null,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.GetHandle, new RuleClosure3( 1,env,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.GetCompleteName, new RuleClosure3( 2,env,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.GetParent, new RuleClosure3( 4,env,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.IsFromUserCheck, new ProcedureClosure( 0,env,globals)).forceAllSolutions();
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.SetContextClassification, new ProcedureClosure( 2,env,globals)).forceAllSolutions();
			return env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.SetParametersList, new ProcedureClosure( 3,env,globals));
		}
		
		public Flowable DefineClassRoot(Environment env,Globals globals) 
		{
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.TypeKeyword, Compound.nil).forceAllSolutions();
			return env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.GetExpType, new RuleClosure3( 0,env,globals));
		}
		
		/// <summary>
		/// Accepts only a two-element list. For (a b) it binds LeftSide to a and Name to b in a
		/// fresh frame, while (a) or (a b c) give the empty stream. Reassigning exp only moves the
		/// local reference along the list.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) 
		{
			Frame frm = PairFrame.nil;
			if (exp.Length() == 2)
            {
                frm = frm.addBinding(new Binding(WellKnownSymbols.LeftSide, exp.car));
                exp = exp.cdr;
                frm = frm.addBinding(new Binding(WellKnownSymbols.Name, exp.car));
                exp = exp.cdr;
				return frm;
			}
			else
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Any label other than 369 or 370 returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) 
		{
			Flowable result = null;
			switch(label)
			{
				case 369: result = Globals.TRUE;
				break; 
				// Passes the SetContextClassification symbol and the LeftSide value to
				// MUtils.the_sexecuting, then applies the result to a one-element list holding
				// ExpressionName.
				case 370: result = MUtils.the_sexecuting(Zenletia.PHPCA.Closures6.WellKnownSymbols.SetContextClassification, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.LeftSide)).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.ExpressionName).crossCons(Compound.nil),null,globals);
				break; 
			}
			return result;
		}
	}
}
