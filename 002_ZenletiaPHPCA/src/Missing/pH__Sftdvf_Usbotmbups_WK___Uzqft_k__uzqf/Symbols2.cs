// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__uzqft_mtq {
  public partial class Symbols2 {
    public static SymbolAtom m16062 = SymbolTable.getSymbol("Symbols2.m16062"); // placeholder
    public static SymbolAtom m16068 = SymbolTable.getSymbol("Symbols2.m16068"); // placeholder
    public static SymbolAtom m16090 = SymbolTable.getSymbol("Symbols2.m16090"); // placeholder
    public static SymbolAtom m16094 = SymbolTable.getSymbol("Symbols2.m16094"); // placeholder
    public static SymbolAtom m16096 = SymbolTable.getSymbol("Symbols2.m16096"); // placeholder
    public static SymbolAtom m16098 = SymbolTable.getSymbol("Symbols2.m16098"); // placeholder
    public static SymbolAtom m16100 = SymbolTable.getSymbol("Symbols2.m16100"); // placeholder
    public static SymbolAtom m16102 = SymbolTable.getSymbol("Symbols2.m16102"); // placeholder
    public static SymbolAtom m16104 = SymbolTable.getSymbol("Symbols2.m16104"); // placeholder
    public static SymbolAtom m16108 = SymbolTable.getSymbol("Symbols2.m16108"); // placeholder
    public static SymbolAtom m16110 = SymbolTable.getSymbol("Symbols2.m16110"); // placeholder
    public static SymbolAtom m16114 = SymbolTable.getSymbol("Symbols2.m16114"); // placeholder
    public static SymbolAtom m16122 = SymbolTable.getSymbol("Symbols2.m16122"); // placeholder
    public static SymbolAtom m16128 = SymbolTable.getSymbol("Symbols2.m16128"); // placeholder
    public static SymbolAtom m16136 = SymbolTable.getSymbol("Symbols2.m16136"); // placeholder
    public static SymbolAtom m16140 = SymbolTable.getSymbol("Symbols2.m16140"); // placeholder
    public static SymbolAtom m16148 = SymbolTable.getSymbol("Symbols2.m16148"); // placeholder
    public static SymbolAtom m16150 = SymbolTable.getSymbol("Symbols2.m16150"); // placeholder
    public static SymbolAtom m16154 = SymbolTable.getSymbol("Symbols2.m16154"); // placeholder
    public static SymbolAtom m16156 = SymbolTable.getSymbol("Symbols2.m16156"); // placeholder
    public static SymbolAtom m16162 = SymbolTable.getSymbol("Symbols2.m16162"); // placeholder
    public static SymbolAtom m16210 = SymbolTable.getSymbol("Symbols2.m16210"); // placeholder
    public static SymbolAtom m16308 = SymbolTable.getSymbol("Symbols2.m16308"); // placeholder
    public static SymbolAtom m16312 = SymbolTable.getSymbol("Symbols2.m16312"); // placeholder
    public static SymbolAtom m16410 = SymbolTable.getSymbol("Symbols2.m16410"); // placeholder
    public static SymbolAtom m16610 = SymbolTable.getSymbol("Symbols2.m16610"); // placeholder
    public static SymbolAtom m16716 = SymbolTable.getSymbol("Symbols2.m16716"); // placeholder
    public static SymbolAtom m16752 = SymbolTable.getSymbol("Symbols2.m16752"); // placeholder
    public static SymbolAtom m16754 = SymbolTable.getSymbol("Symbols2.m16754"); // placeholder
    public static SymbolAtom m16760 = SymbolTable.getSymbol("Symbols2.m16760"); // placeholder
    public static SymbolAtom m16764 = SymbolTable.getSymbol("Symbols2.m16764"); // placeholder
    public static SymbolAtom m16784 = SymbolTable.getSymbol("Symbols2.m16784"); // placeholder
    public static SymbolAtom m16786 = SymbolTable.getSymbol("Symbols2.m16786"); // placeholder
    public static SymbolAtom z116059 = SymbolTable.getSymbol("Symbols2.z116059"); // placeholder
    public static SymbolAtom z116065 = SymbolTable.getSymbol("Symbols2.z116065"); // placeholder
    public static SymbolAtom z116071 = SymbolTable.getSymbol("Symbols2.z116071"); // placeholder
    public static SymbolAtom z116089 = SymbolTable.getSymbol("Symbols2.z116089"); // placeholder
    public static SymbolAtom z116093 = SymbolTable.getSymbol("Symbols2.z116093"); // placeholder
    public static SymbolAtom z116097 = SymbolTable.getSymbol("Symbols2.z116097"); // placeholder
    public static SymbolAtom z116099 = SymbolTable.getSymbol("Symbols2.z116099"); // placeholder
    public static SymbolAtom z116101 = SymbolTable.getSymbol("Symbols2.z116101"); // placeholder
    public static SymbolAtom z116103 = SymbolTable.getSymbol("Symbols2.z116103"); // placeholder
    public static SymbolAtom z116105 = SymbolTable.getSymbol("Symbols2.z116105"); // placeholder
    public static SymbolAtom z116107 = SymbolTable.getSymbol("Symbols2.z116107"); // placeholder
    public static SymbolAtom z116113 = SymbolTable.getSymbol("Symbols2.z116113"); // placeholder
    public static SymbolAtom z116117 = SymbolTable.getSymbol("Symbols2.z116117"); // placeholder
    public static SymbolAtom z116125 = SymbolTable.getSymbol("Symbols2.z116125"); // placeholder
    public static SymbolAtom z116131 = SymbolTable.getSymbol("Symbols2.z116131"); // placeholder
    public static SymbolAtom z116135 = SymbolTable.getSymbol("Symbols2.z116135"); // placeholder
    public static SymbolAtom z116143 = SymbolTable.getSymbol("Symbols2.z116143"); // placeholder
    public static SymbolAtom z116153 = SymbolTable.getSymbol("Symbols2.z116153"); // placeholder
    public static SymbolAtom z116159 = SymbolTable.getSymbol("Symbols2.z116159"); // placeholder
    public static SymbolAtom z116161 = SymbolTable.getSymbol("Symbols2.z116161"); // placeholder
    public static SymbolAtom z116455 = SymbolTable.getSymbol("Symbols2.z116455"); // placeholder
    public static SymbolAtom z116507 = SymbolTable.getSymbol("Symbols2.z116507"); // placeholder
    public static SymbolAtom z116511 = SymbolTable.getSymbol("Symbols2.z116511"); // placeholder
    public static SymbolAtom z116561 = SymbolTable.getSymbol("Symbols2.z116561"); // placeholder
    public static SymbolAtom z116603 = SymbolTable.getSymbol("Symbols2.z116603"); // placeholder
    public static SymbolAtom z116651 = SymbolTable.getSymbol("Symbols2.z116651"); // placeholder
    public static SymbolAtom z116659 = SymbolTable.getSymbol("Symbols2.z116659"); // placeholder
    public static SymbolAtom z116703 = SymbolTable.getSymbol("Symbols2.z116703"); // placeholder
    public static SymbolAtom z116707 = SymbolTable.getSymbol("Symbols2.z116707"); // placeholder
    public static SymbolAtom z116715 = SymbolTable.getSymbol("Symbols2.z116715"); // placeholder
    public static SymbolAtom z116717 = SymbolTable.getSymbol("Symbols2.z116717"); // placeholder
    public static SymbolAtom z116751 = SymbolTable.getSymbol("Symbols2.z116751"); // placeholder
    public static SymbolAtom z116753 = SymbolTable.getSymbol("Symbols2.z116753"); // placeholder
    public static SymbolAtom z116755 = SymbolTable.getSymbol("Symbols2.z116755"); // placeholder
    public static SymbolAtom z116785 = SymbolTable.getSymbol("Symbols2.z116785"); // placeholder
  }
}
