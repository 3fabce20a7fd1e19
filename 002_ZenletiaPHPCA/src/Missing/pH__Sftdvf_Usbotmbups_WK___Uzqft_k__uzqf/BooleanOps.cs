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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq {
  /// <summary>
  /// Definer that pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq/PrimitiveBootstrap.cs:36 calls and no file of the module defines. Like the module's other
  /// TypeConstructors, each static definer binds the functor it is given to a new instance.
  /// </summary>
  [Serializable]
  public class BooleanOps : TypeConstructor {
    public BooleanOps(Environment e, Globals g, Sexp f) : base(f) { env = e; globals = g; }
    public static Flowable m16322(Sexp functor, Environment env, Globals globals) => env.defineVariable(functor, new BooleanOps(env, globals, functor));
  }
}
