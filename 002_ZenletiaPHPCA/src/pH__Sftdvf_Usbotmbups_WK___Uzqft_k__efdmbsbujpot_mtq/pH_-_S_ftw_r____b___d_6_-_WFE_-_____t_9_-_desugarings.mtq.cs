/*
 * Sets up environment bindings in a fixed sequence when initialize is called. It first forces the
 * empty list through ForceNilSolutions. It then defines CleanCurrentClassGlobalVars and
 * InitConstantTypeHandles as RecursiveBindingAtom instances numbered 0 and 1. Finally it hands
 * UnitSymbol, ExtendsSymbol and ImplementsSymbol to three registration calls. The result of each
 * step is forced with forceAllSolutions before the next starts.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efdmbsbujpot_mtq {
      using Kablok.Runtime.parser.sexpressions.compounds;
      using Kablok.Runtime.parser.sexpressions.atoms;
      using Kablok.Runtime.parser.sexpressions;
      using Kablok.Runtime.evaluator.environments;
      using Kablok.Runtime.exceptions;
      using Kablok.Runtime.evaluator.streams;
      using Kablok.Runtime.evaluator;
      using Kablok.Runtime.utils;
      using Kablok.Runtime;
      
      /// <summary>
      /// Declares no fields; initialize writes its effects into the env it receives.
      /// </summary>
      [System.Serializable]
      public class Bootstrap : FileBase {
            
            /// <summary>
            /// Runs every step in sequence and returns 1; an exception from any step propagates
            /// out, and the steps after it do not run.
            /// </summary>
            public int initialize(Environment env, Globals globals) {
                  // Both RecursiveBindingAtom instances are built over env, the same environment
                  // their names are then defined into, and they differ only in their ids 0 and 1.
                  this.ForceNilSolutions(env, globals).forceAllSolutions();
                  ((Sexp) env.defineVariable(SymbolConstants.CleanCurrentClassGlobalVars, 
                  new RecursiveBindingAtom(0, env, globals))).forceAllSolutions();
                  ((Sexp) env.defineVariable(SymbolConstants.InitConstantTypeHandles, 
                  new RecursiveBindingAtom(1, env, globals))).forceAllSolutions();
                  // Runs after the two definitions above, so both names are already bound in env
                  // when this call starts.
                  MacroLibrary.m3866(SymbolConstants.UnitSymbol, env, globals).forceAllSolutions();
                  // ExtendsSymbol goes to the pattern registrar here, and ImplementsSymbol goes to
                  // the segment registrar on the next line.
                  PatternTypeConstructor.RegisterPattern(SymbolConstants.ExtendsSymbol, env, globals).forceAllSolutions();
                  SegmentTypeConstructor.Register(SymbolConstants.ImplementsSymbol, env, globals).forceAllSolutions();
                  // The result is constant, so callers learn of failure only through exceptions.
                  return 1;
            }
            
            /// <summary>
            /// Forces Compound.nil thirty-eight times in a row and returns that same Compound.nil,
            /// which initialize then forces once more. It reads neither env nor globals.
            /// </summary>
            public Kablok.Runtime.evaluator.streams.Flowable ForceNilSolutions(Environment env, Globals globals) {
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  ((Sexp) Kablok.Runtime.parser.sexpressions.compounds.Compound.nil).forceAllSolutions();
                  // Declared as Flowable, but the object returned is the shared empty list.
                  return Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
            }
            
            /// <summary>
            /// Parameterless constructor with no body; all setup is in initialize, which must be
            /// called separately.
            /// </summary>
            public Bootstrap() {
            }
      }
}
