// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq {
  public partial class Constants {
    public static SymbolAtom m12422 = SymbolTable.getSymbol("Constants.m12422"); // placeholder
    public static SymbolAtom m12502 = SymbolTable.getSymbol("Constants.m12502"); // placeholder
  }
}
