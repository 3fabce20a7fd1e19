/*
 * Holds symbols fetched by name from `SymbolTable.getSymbol`, shared as public static fields by
 * the session closures. The closures use them as environment keys. `expression` receives the
 * matched argument list, `b` receives the single bound argument, `$call` is the functor tested on
 * the incoming expression, and `*inside-class*` and `not-map` are read after a successful match.
 * Names starting with `%` are looked up in `ifmethod` and applied to build the output tree, as
 * with `%call`, `%dot`, `%id` and `%param`.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Kcompound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.exceptions;
using Zenletia.Kablok.Utils;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_TfttjpoGvodujpot_Sfmfbtf_TfttjpoGvodujpot_nmtq
{
[Serializable]
public class SessionSymbolTable
{
  /// <summary>
  /// The name `BindSingleArgument` binds the lone call argument to before the frame is adjoined.
  /// </summary>
  public static SymbolAtom BoundValueSymbol = SymbolTable.getSymbol("b");
  public static SymbolAtom CurrentStatementSymbol = SymbolTable.getSymbol("*current-statement*");
  public static SymbolAtom ArrowSymbol = SymbolTable.getSymbol("->");
  public static SymbolAtom Param4Symbol = SymbolTable.getSymbol("p4");
  public static SymbolAtom NotEqualSymbol = SymbolTable.getSymbol("%!=");
  public static SymbolAtom ArrayAccessSymbol = SymbolTable.getSymbol("%array-access");
  public static SymbolAtom Param2Symbol = SymbolTable.getSymbol("p2");
  public static SymbolAtom AssignSymbol = SymbolTable.getSymbol("%=");
  public static SymbolAtom Param6Symbol = SymbolTable.getSymbol("p6");
  public static SymbolAtom Param5Symbol = SymbolTable.getSymbol("p5");
  public static SymbolAtom Param3Symbol = SymbolTable.getSymbol("p3");
  public static SymbolAtom ParamMarkerSymbol = SymbolTable.getSymbol("p");
  public static SymbolAtom DollarIdSymbol = SymbolTable.getSymbol("$id");
  public static SymbolAtom Param1Symbol = SymbolTable.getSymbol("p1");
  public static SymbolAtom NullSymbol = SymbolTable.getSymbol("%null");
  public static SymbolAtom ParamsSymbol = SymbolTable.getSymbol("params");
  /// <summary>
  /// `mmpat` binds the closure's incoming argument list under this name, and `ExecuteUnset` and
  /// `ExecuteWriteClose` read its head back.
  /// </summary>
  public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("expression");
  /// <summary>
  /// `%dot`, `%id`, `%call` and `%param` are looked up in `ifmethod` and applied in nested order:
  /// `%id` wraps a name, `%dot` pairs a target with a member string, `%call` pairs that with a
  /// `%param` list.
  /// </summary>
  public static SymbolAtom DotSymbol = SymbolTable.getSymbol("%dot");
  public static SymbolAtom TrueSymbol = SymbolTable.getSymbol("%true");
  /// <summary>
  /// Returned directly by the write-close closure after a successful match.
  /// </summary>
  public static SymbolAtom NotMapSymbol = SymbolTable.getSymbol("not-map");
  /// <summary>
  /// Flat-mapped by the unset closure through an `ifinternalfunction` carrying labels 20 and 19.
  /// </summary>
  public static SymbolAtom InsideClassSymbol = SymbolTable.getSymbol("*inside-class*");
  public static SymbolAtom IdSymbol = SymbolTable.getSymbol("%id");
  public static SymbolAtom CallSymbol = SymbolTable.getSymbol("%call");
  public static SymbolAtom ParamSymbol = SymbolTable.getSymbol("%param");
  /// <summary>
  /// The functor that `wfeFunctorCheckExpression` requires at the head of the matched expression;
  /// any other head causes the match to fail.
  /// </summary>
  public static SymbolAtom CallDollarSymbol = SymbolTable.getSymbol("$call");
  public static SymbolAtom LogReturnDiffValueSymbol = SymbolTable.getSymbol("logm-return-diff-value-1007");
  public static SymbolAtom AddPreStatsSymbol = SymbolTable.getSymbol("maps-add-pre-stats");
  public static SymbolAtom PrintWarningSymbol = SymbolTable.getSymbol("print-warning");
  public static SymbolAtom AddSupportSymbol = SymbolTable.getSymbol("add-support");
  public static SymbolAtom SupportSessionSymbol = SymbolTable.getSymbol("supp-sessionsupport");
  public static SymbolAtom GetSupportClassNameSymbol = SymbolTable.getSymbol("get-support-classname");
}
}
