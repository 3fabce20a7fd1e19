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
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
  /// <summary>
  /// Definer that pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq/pH_sftdvf_usbotmbups_wk_uzqft__k_jowplbujpot_mtq.cs:126 calls and no file of the module defines. Like the module's other
  /// TypeConstructors, each static definer binds the functor it is given to a new instance. Its
  /// pattern is not known, so it matches no form: defined last under the call marker, it is tried
  /// first among that marker's constructors and passes every call on to the ones the module has.
  /// </summary>
  [Serializable]
  public class DirectiveConstructor : TypeConstructor {
    public DirectiveConstructor(Environment e, Globals g, Sexp f) : base(f) { env = e; globals = g; }
    public static Flowable Install(Sexp functor, Environment env, Globals globals) => env.defineVariable(functor, new DirectiveConstructor(env, globals, functor));
    public override Flowable match(Compound exp, Environment env, Globals globals) => KStream.theEmptyStream;
  }
}
