// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq {
  public partial class ClosureSymbols {
    public static SymbolAtom m16802 = SymbolTable.getSymbol("ClosureSymbols.m16802"); // placeholder
    public static SymbolAtom m16804 = SymbolTable.getSymbol("ClosureSymbols.m16804"); // placeholder
    public static SymbolAtom m16806 = SymbolTable.getSymbol("ClosureSymbols.m16806"); // placeholder
    public static SymbolAtom m16808 = SymbolTable.getSymbol("ClosureSymbols.m16808"); // placeholder
    public static SymbolAtom m16814 = SymbolTable.getSymbol("ClosureSymbols.m16814"); // placeholder
    public static SymbolAtom m16816 = SymbolTable.getSymbol("ClosureSymbols.m16816"); // placeholder
    public static SymbolAtom m16846 = SymbolTable.getSymbol("ClosureSymbols.m16846"); // placeholder
    public static SymbolAtom m16864 = SymbolTable.getSymbol("ClosureSymbols.m16864"); // placeholder
    public static SymbolAtom z116799 = SymbolTable.getSymbol("ClosureSymbols.z116799"); // placeholder
    public static SymbolAtom z116803 = SymbolTable.getSymbol("ClosureSymbols.z116803"); // placeholder
    public static SymbolAtom z116805 = SymbolTable.getSymbol("ClosureSymbols.z116805"); // placeholder
    public static SymbolAtom z116807 = SymbolTable.getSymbol("ClosureSymbols.z116807"); // placeholder
    public static SymbolAtom z116809 = SymbolTable.getSymbol("ClosureSymbols.z116809"); // placeholder
    public static SymbolAtom z116811 = SymbolTable.getSymbol("ClosureSymbols.z116811"); // placeholder
    public static SymbolAtom z116817 = SymbolTable.getSymbol("ClosureSymbols.z116817"); // placeholder
    public static SymbolAtom z116827 = SymbolTable.getSymbol("ClosureSymbols.z116827"); // placeholder
    public static SymbolAtom z116833 = SymbolTable.getSymbol("ClosureSymbols.z116833"); // placeholder
  }
}
