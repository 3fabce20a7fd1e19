/*
 * Implements the on-demand getters of a class environment as one closure type that switches on
 * closureid. ClassDefinition binds ids 0, 1, 2 and 4 to GetExpType, GetHandle, GetCompleteName and
 * GetParent. Ids 2 and 4 build a nested closure with id 3 or 5 over an adjoined environment, and
 * those copy CompleteName or Parent into Temp first. Each body asks IsNull about its slot and
 * flatmaps the answer through an ifinternalfunction whose two labels ifmethod resolves: one
 * recomputes and stores the slot with setVariable, the other returns a value unchanged. Computing
 * CompleteName or Parent calls GetHandle first.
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
    public class RuleClosure3 : ClosureAtom
    {
        /// <summary>
        /// Selects which rule body apply runs and is set once by the constructor. Only ids 0 to 5
        /// have a body.
        /// </summary>
        int closureid = 0;
        /// <summary>
        /// Labels come in pairs, one pair per slot: 359/360 for TypeKeyword, 361/362 for Handle,
        /// 363/364 for CompleteName and 365/366 for Parent. Each even label stores a new value. Any
        /// other label returns null.
        /// </summary>
        public override Flowable ifmethod(int label, Environment env, Globals globals) 
        {
            Flowable result = null;
            switch(label)
            {
                case 365: result = env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Temp); break;
                // Parent becomes StGetParent applied to the handle, so the GetHandle rule runs
                // first and may itself compute and store Handle.
                case 366: result = env.setVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Parent, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.StGetParent).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.GetHandle).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)); break;
                case 363: result = env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Temp); break;
                case 364: result = env.setVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CompleteName, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.StGetCompleteName).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.GetHandle).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals)); break;
                case 361: result = Globals.TRUE; break;
                // The new handle is MakeHandle applied to the two-element list of
                // ContextClassification and the result of calling CalcHandle with no arguments.
                case 362: result = env.setVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Handle, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.MakeHandle).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.ContextClassification).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CalcHandle).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals)); break;
                case 359: result = env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.TypeKeyword); break;
                case 360: result = env.setVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.TypeKeyword, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CalcType).apply(Compound.nil, null, globals)); break;
            }
            return result;
        }
        /// <summary>
        /// Only env goes to the base, which supplies the env field that apply adjoins to. globals
        /// is not stored.
        /// </summary>
        public RuleClosure3(int cid, Environment env,Globals globals) : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// Every rule takes no arguments. With an empty args list, apply adjoins a frame to the
        /// captured env and runs the body chosen by closureid. Any other args marks failure, and
        /// exp then decides the outcome: CallXOperator yields the empty stream, another SymbolAtom
        /// is returned as the result, and anything else, null included, throws
        /// OutOfTheLanguageException. An id outside 0 to 5 leaves result null.
        /// </summary>
        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            Flowable result = null;
            Flowable result_environment = null;
            
            switch(this.closureid)
            {
                case 4: 
                    if (args == Compound.nil)
                    {
                        result_environment = PairFrame.nil;
                        result = this.InvokeRule5(env.adjoin((Frame)result_environment.getHead()),globals);
                    }
                    else
                    {
                        result_environment = KStream.theEmptyStream;
                    }
                    break;
                case 3: 
                    if (args == Compound.nil)
                    {
                        result_environment = PairFrame.nil;
                        result = this.RunRule3Body(env.adjoin((Frame)result_environment.getHead()),globals);
                    }
                    else
                    {
                        result_environment = KStream.theEmptyStream;
                    }
                    break;
                case 0: 
                    if (args == Compound.nil)
                    {
                        result_environment = PairFrame.nil;
                        result = this.RunRule0(env.adjoin((Frame)result_environment.getHead()),globals);
                    }
                    else
                    {
                        result_environment = KStream.theEmptyStream;
                    }
                    break;
                case 2: 
                    if (args == Compound.nil)
                    {
                        result_environment = PairFrame.nil;
                        result = this.InvokeRule3(env.adjoin((Frame)result_environment.getHead()),globals);
                    }
                    else
                    {
                        result_environment = KStream.theEmptyStream;
                    }
                    break;
                case 1: 
                    if (args == Compound.nil)
                    {
                        result_environment = PairFrame.nil;
                        result = this.RunRule1(env.adjoin((Frame)result_environment.getHead()),globals);
                    }
                    else
                    {
                        result_environment = KStream.theEmptyStream;
                    }
                    break;
                case 5: 
                    if (args == Compound.nil)
                    {
                        result_environment = PairFrame.nil;
                        result = this.RunRule5Body(env.adjoin((Frame)result_environment.getHead()),globals);
                    }
                    else
                    {
                        result_environment = KStream.theEmptyStream;
                    }
                    break;
            }
            // Example: apply((x), CallXOperator) returns the empty stream, while apply((x), null)
            // throws because null is not a SymbolAtom.
            if (result_environment == KStream.theEmptyStream)
            {
                if (exp == Zenletia.PHPCA.Closures6.WellKnownSymbols.CallXOperator)
                {
                    result = KStream.theEmptyStream;
                }
                else
                {
                    if (exp is SymbolAtom)
                    {
                        result = exp;
                    }
                    else
                    {
                        throw new OutOfTheLanguageException(exp);
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Id 4 hands off to a new id-5 closure over the already adjoined env, so the body runs one
        /// frame deeper than the env the GetParent closure captured.
        /// </summary>
        public Flowable InvokeRule5(Environment env,Globals globals) 
		{
            return new RuleClosure3( 5,env,globals).apply(Compound.nil,null,globals);
		}
		
		/// <summary>
		/// Temp takes the current Parent before the IsNull test. Label 365 returns Temp unchanged,
		/// and label 366 stores a freshly computed Parent and returns the stream from setVariable.
		/// </summary>
		public Flowable RunRule5Body(Environment env,Globals globals) 
		{
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Temp, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Parent)).forceAllSolutions();
            return env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Temp).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(366,365,this,env,globals));
		}
		
		/// <summary>
		/// Id 2 hands off to a new id-3 closure over the already adjoined env, in the same way id 4
		/// does.
		/// </summary>
		public Flowable InvokeRule3(Environment env,Globals globals) 
		{
            return new RuleClosure3( 3,env,globals).apply(Compound.nil,null,globals);
		}
		
		/// <summary>
		/// Temp takes the current CompleteName before the IsNull test. Label 363 returns it, and
		/// label 364 recomputes CompleteName from the handle.
		/// </summary>
		public Flowable RunRule3Body(Environment env,Globals globals) 
		{
			env.defineVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Temp, env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.CompleteName)).forceAllSolutions();
            return env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Temp).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(364,363,this,env,globals));
		}
		
		/// <summary>
		/// Unlike the other bodies, this one forces the conditional and discards its stream. The
		/// rule returns whatever Handle holds afterwards, so the TRUE from label 361 never reaches
		/// the caller.
		/// </summary>
		public Flowable RunRule1(Environment env,Globals globals) 
		{
			env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Handle).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(362,361,this,env,globals)).forceAllSolutions();
			return env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.Handle);
		}
		
		/// <summary>
		/// Returns the flatmapped stream without forcing it. Label 359 yields TypeKeyword, and
		/// label 360 yields the stream from setting it to the result of CalcType.
		/// </summary>
		public Flowable RunRule0(Environment env,Globals globals) 
		{
            return env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.IsNull).apply(env.lookupVariable(Zenletia.PHPCA.Closures6.WellKnownSymbols.TypeKeyword).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(360,359,this,env,globals));
		}
	}
}
