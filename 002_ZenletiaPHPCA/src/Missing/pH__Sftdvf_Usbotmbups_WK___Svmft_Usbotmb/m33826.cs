// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft2_mtq {
  public partial class m33826 {
    public static SymbolAtom m33906 = SymbolTable.getSymbol("m33826.m33906"); // placeholder
    public static SymbolAtom m34334 = SymbolTable.getSymbol("m33826.m34334"); // placeholder
    public static SymbolAtom m34338 = SymbolTable.getSymbol("m33826.m34338"); // placeholder
    public static SymbolAtom m34352 = SymbolTable.getSymbol("m33826.m34352"); // placeholder
    public static SymbolAtom m34404 = SymbolTable.getSymbol("m33826.m34404"); // placeholder
    public static SymbolAtom m34406 = SymbolTable.getSymbol("m33826.m34406"); // placeholder
    public static SymbolAtom m34408 = SymbolTable.getSymbol("m33826.m34408"); // placeholder
    public static SymbolAtom z134333 = SymbolTable.getSymbol("m33826.z134333"); // placeholder
    public static SymbolAtom z134341 = SymbolTable.getSymbol("m33826.z134341"); // placeholder
    public static SymbolAtom z134403 = SymbolTable.getSymbol("m33826.z134403"); // placeholder
    public static SymbolAtom z134405 = SymbolTable.getSymbol("m33826.z134405"); // placeholder
    public static SymbolAtom z134407 = SymbolTable.getSymbol("m33826.z134407"); // placeholder
    public static SymbolAtom z134409 = SymbolTable.getSymbol("m33826.z134409"); // placeholder
  }
}
