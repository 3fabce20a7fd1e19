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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq {
  /// <summary>
  /// Class that pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq/BuiltinLoader.cs:114 builds and force and no file of the module defines. Like the
  /// module's other TypeConstructors it is built with the environment; no clause body or
  /// functor survives, so it binds nothing and forcing it yields itself.
  /// </summary>
  [Serializable]
  public class ArithmeticOperators : TypeConstructor {
    public ArithmeticOperators(Environment e, Globals g) : base(e) { env = e; globals = g; }
  }
}
