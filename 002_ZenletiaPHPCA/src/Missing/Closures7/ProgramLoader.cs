using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.Closures7 {
  /// <summary>
  /// Definer that Closures7/EnvironmentBootstrap.cs:176 calls and no file of the module defines. It binds the functor it
  /// is given ($$symbol-table) to the symbol-table class, Modules/SymbolTableProgram.cs.
  /// </summary>
  [Serializable]
  public class ProgramLoader : TypeConstructor {
    public ProgramLoader(Environment e, Globals g, Sexp f) : base(f) { env = e; globals = g; }
    public static Flowable Load(Sexp functor, Environment env, Globals globals) => env.defineVariable(functor, new SymbolTableProgram(env, globals, functor));
  }
}
