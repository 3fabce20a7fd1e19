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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq {
  /// <summary>
  /// Class that pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq/ea43a81a6324978f2f475f308a8b71f3393247f6.c330a9ec073aa7f08576deb56cd2718e.eafd1c8277363fe43f2d4ddddcf3a38c.code_behind-rt.sexp.cs:231 builds and force and no file of the module defines. Like the
  /// module's other TypeConstructors it is built with the environment; no clause body or
  /// functor survives, so it binds nothing and forcing it yields itself.
  /// </summary>
  [Serializable]
  public class StatementRewriter : TypeConstructor {
    public StatementRewriter(Environment e, Globals g) : base(e) { env = e; globals = g; }
  }
}
