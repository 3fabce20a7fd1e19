/*
 * Runs a one-time initialization by forcing a fixed series of streams against one shared
 * environment and globals object. initialize first forces the entry rule, then BuildEnvironment,
 * which forces the main rule and a LazyStreamForm. It then calls each definer in a long list,
 * handing each its own symbol from KnownSymbols plus the same env and globals. Both rule methods
 * end by applying whatever env binds to KnownSymbols.z12607 with no arguments, so that symbol must
 * already resolve in env to something callable. The class has no fields of its own; every step
 * reads and changes state only through env and globals.
 */
using System;
using Zenletia.Kablok.Runtime.containers;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
    [Serializable]
    public class Bootstrapper : Zenletia.Kablok.Runtime.utils.FileBase
    {
        /// <summary>
        /// Runs every initialization step in a fixed order against the caller's env and globals.
        /// The return value is the constant 1 whatever happens, so a failure in any step reaches
        /// the caller only as an exception thrown out of one of the forced streams.
        /// </summary>
        public int initialize(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            // The entry rule runs first, and forceAllSolutions makes it produce every solution
            // before any later step starts, so its effects on env are complete by the time
            // BuildEnvironment runs.
            ResolveEntryRule(env,globals).forceAllSolutions();
            // BuildEnvironment calls ResolveMainRule, which applies the z12607 binding again, so
            // that function runs twice during initialize: once here and once on the line above.
            BuildEnvironment(env,globals).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // Each definer gets a distinct symbol with the same env and globals, and its stream is
            // forced fully before the next call begins. Because the calls are strictly sequential,
            // each definer sees in env whatever the calls above it left there, and moving a line
            // can change what a later definer finds.
            PHPTyper.Closures6.TypeDefinitionConstructor.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z12809,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BasicTypesModule.Define(PHPTyper.Closures6.KnownSymbols.z12997,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BasicTypesConstructor.Define(PHPTyper.Closures6.KnownSymbols.z13151,env,globals).forceAllSolutions();
            PHPTyper.Closures6.PreludeConstructor.RegisterTypeConstructor(PHPTyper.Closures6.KnownSymbols.z13305,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BuiltinInstaller.DefineSelfProcedure(PHPTyper.Closures6.KnownSymbols.z13459,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BuiltinTypeConstructor.DefineConstructor(PHPTyper.Closures6.KnownSymbols.z13613,env,globals).forceAllSolutions();
            PHPTyper.Closures6.PrimitiveInstaller.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z13767,env,globals).forceAllSolutions();
            PHPTyper.Closures6.InterpreterConstructor.DefineInterpreterAtom(PHPTyper.Closures6.KnownSymbols.z13921,env,globals).forceAllSolutions();
            PHPTyper.Closures6.TypeTableConstructor.Define(PHPTyper.Closures6.KnownSymbols.z14075,env,globals).forceAllSolutions();
            PHPTyper.Closures6.PrimitiveTypeConstructor.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z14229,env,globals).forceAllSolutions();
            PHPTyper.Closures6.Prelude.Define(PHPTyper.Closures6.KnownSymbols.z14383,env,globals).forceAllSolutions();
            PHPTyper.Closures6.LogicTypeConstructor.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z14537,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BuiltinsConstructor.RegisterConstructor(PHPTyper.Closures6.KnownSymbols.z14691,env,globals).forceAllSolutions();
            PHPTyper.Closures6.PrimitiveType.DefineType(PHPTyper.Closures6.KnownSymbols.z14845,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BuiltinTypeConstructor2.DefineType(PHPTyper.Closures6.KnownSymbols.z14999,env,globals).forceAllSolutions();
            // The symbols do not rise with call order; this step uses z12841, which is lower than
            // those just before it. Match each definer to its symbol by the name in its own call,
            // not by its position in the list.
            PHPTyper.Closures6.Prelude2.DefineConstructor(PHPTyper.Closures6.KnownSymbols.z12841,env,globals).forceAllSolutions();
            // This step and the PrimitiveTypeConstructor2 step pass m-prefixed symbols, where the
            // neighbouring steps pass z-prefixed ones.
            PHPTyper.Closures6.BuiltinTypeConstructor3.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.m5324,env,globals).forceAllSolutions();
            PHPTyper.Closures6.PrimitiveType2.DefineType(PHPTyper.Closures6.KnownSymbols.z15317,env,globals).forceAllSolutions();
            PHPTyper.Closures6.StateTypeConstructor.Register(PHPTyper.Closures6.KnownSymbols.z15623,env,globals).forceAllSolutions();
            PHPTyper.Closures6.PrimitiveTypeConstructor2.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.m2672,env,globals).forceAllSolutions();
            PHPTyper.Closures6.TyperTypesConstructor.Define(PHPTyper.Closures6.KnownSymbols.z15947,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BuiltinTypeConstructor4.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z16099,env,globals).forceAllSolutions();
            PHPTyper.Closures6.BuiltinTypeConstructor5.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z16253,env,globals).forceAllSolutions();
            // TypeConstructorDefinition runs last, after every other definer has been forced, and
            // gets z12627.
            PHPTyper.Closures6.TypeConstructorDefinition.DefineTypeConstructor(PHPTyper.Closures6.KnownSymbols.z12627,env,globals).forceAllSolutions();
            // No step's result affects this value, so callers cannot tell how far initialization
            // got from the return alone.
            return 1;
        }
        
        /// <summary>
        /// Forces the main rule, then a LazyStreamForm built on the same env and globals, in that
        /// order. It returns the empty compound rather than any stream it forced, so its caller
        /// learns only that the forcing completed without throwing.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildEnvironment(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            // The main rule is forced before the LazyStreamForm is constructed, so that form is
            // created after the z12607 function has already been applied.
            ResolveMainRule(env,globals).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)new LazyStreamForm(env,globals)).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // Returning Compound.nil means the forceAllSolutions call in initialize works on an
            // empty compound.
            return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
        }
        
        /// <summary>
        /// Forces the empty compound a number of times, then looks up KnownSymbols.z12607 in env
        /// and applies it. The resulting stream is returned unforced, so nothing in that call runs
        /// beyond its first step until the caller forces it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveMainRule(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // The call gets an empty argument list and a null exp, so the callee receives no
            // arguments and no calling expression to fall back on.
            return env.lookupVariable(KnownSymbols.z12607).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
        }
        
        /// <summary>
        /// Has the same body as ResolveMainRule and applies the same z12607 binding. initialize
        /// calls this one directly and reaches the other through BuildEnvironment, so a change to
        /// one does not affect the other.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ResolveEntryRule(
            Zenletia.Kablok.Runtime.evaluator.environments.Environment env,
            Zenletia.Kablok.Runtime.evaluator.Globals globals            )
        {
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
            // As in ResolveMainRule, the stream is handed back unforced; initialize forces it
            // immediately.
            return env.lookupVariable(KnownSymbols.z12607).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
        }
    }
}
