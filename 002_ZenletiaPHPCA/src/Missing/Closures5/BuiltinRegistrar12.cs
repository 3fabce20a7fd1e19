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
namespace Zenletia.PHPCA.Closures5 {
  /// <summary>
  /// Definer that Closures5/RuntimeInitializer.cs:158 calls and no file of the module defines. Like the module's other
  /// TypeConstructors, each static definer binds the functor it is given to a new instance.
  /// </summary>
  [Serializable]
  public class BuiltinRegistrar12 : TypeConstructor {
    public BuiltinRegistrar12(Environment e, Globals g, Sexp f) : base(f) { env = e; globals = g; }
    public static Flowable Register(Sexp functor, Environment env, Globals globals) => env.defineVariable(functor, new BuiltinRegistrar12(env, globals, functor));
  }
}
