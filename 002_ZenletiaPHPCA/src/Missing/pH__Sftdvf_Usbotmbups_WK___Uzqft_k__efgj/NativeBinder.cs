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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efgjojujpot_mtq {
  /// <summary>
  /// Definer that pH__Sftdvf_Usbotmbups_WK___Uzqft_k__efgjojujpot_mtq/mtq-15525.cs:205 calls and no file of the module defines. Like the module's other
  /// TypeConstructors, each static definer binds the functor it is given to a new instance.
  /// </summary>
  [Serializable]
  public class NativeBinder : TypeConstructor {
    public NativeBinder(Environment e, Globals g, Sexp f) : base(f) { env = e; globals = g; }
    public static Flowable Bind(Sexp functor, Environment env, Globals globals) => env.defineVariable(functor, new NativeBinder(env, globals, functor));
  }
}
