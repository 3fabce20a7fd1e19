// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tqfdjbm_dmbttft_mtq {
  public partial class AssignmentSymbols {
    public static SymbolAtom m3490 = SymbolTable.getSymbol("AssignmentSymbols.m3490"); // placeholder
    public static SymbolAtom m3566 = SymbolTable.getSymbol("AssignmentSymbols.m3566"); // placeholder
    public static SymbolAtom m3568 = SymbolTable.getSymbol("AssignmentSymbols.m3568"); // placeholder
    public static SymbolAtom z13497 = SymbolTable.getSymbol("AssignmentSymbols.z13497"); // placeholder
    public static SymbolAtom z13571 = SymbolTable.getSymbol("AssignmentSymbols.z13571"); // placeholder
    public static SymbolAtom z13591 = SymbolTable.getSymbol("AssignmentSymbols.z13591"); // placeholder
  }
}
