// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq {
  public partial class Symbols {
    public static SymbolAtom m37706 = SymbolTable.getSymbol("Symbols.m37706"); // placeholder
    public static SymbolAtom m37726 = SymbolTable.getSymbol("Symbols.m37726"); // placeholder
    public static SymbolAtom m37904 = SymbolTable.getSymbol("Symbols.m37904"); // placeholder
    public static SymbolAtom m37912 = SymbolTable.getSymbol("Symbols.m37912"); // placeholder
    public static SymbolAtom m37916 = SymbolTable.getSymbol("Symbols.m37916"); // placeholder
    public static SymbolAtom m37932 = SymbolTable.getSymbol("Symbols.m37932"); // placeholder
    public static SymbolAtom m37958 = SymbolTable.getSymbol("Symbols.m37958"); // placeholder
    public static SymbolAtom m37962 = SymbolTable.getSymbol("Symbols.m37962"); // placeholder
    public static SymbolAtom m37964 = SymbolTable.getSymbol("Symbols.m37964"); // placeholder
    public static SymbolAtom m37966 = SymbolTable.getSymbol("Symbols.m37966"); // placeholder
    public static SymbolAtom m37968 = SymbolTable.getSymbol("Symbols.m37968"); // placeholder
    public static SymbolAtom m37972 = SymbolTable.getSymbol("Symbols.m37972"); // placeholder
    public static SymbolAtom m37976 = SymbolTable.getSymbol("Symbols.m37976"); // placeholder
    public static SymbolAtom m37984 = SymbolTable.getSymbol("Symbols.m37984"); // placeholder
    public static SymbolAtom m37988 = SymbolTable.getSymbol("Symbols.m37988"); // placeholder
    public static SymbolAtom m37994 = SymbolTable.getSymbol("Symbols.m37994"); // placeholder
    public static SymbolAtom m37998 = SymbolTable.getSymbol("Symbols.m37998"); // placeholder
    public static SymbolAtom m38004 = SymbolTable.getSymbol("Symbols.m38004"); // placeholder
    public static SymbolAtom m38006 = SymbolTable.getSymbol("Symbols.m38006"); // placeholder
    public static SymbolAtom m38008 = SymbolTable.getSymbol("Symbols.m38008"); // placeholder
    public static SymbolAtom m38028 = SymbolTable.getSymbol("Symbols.m38028"); // placeholder
    public static SymbolAtom m38030 = SymbolTable.getSymbol("Symbols.m38030"); // placeholder
    public static SymbolAtom m38034 = SymbolTable.getSymbol("Symbols.m38034"); // placeholder
    public static SymbolAtom m38070 = SymbolTable.getSymbol("Symbols.m38070"); // placeholder
    public static SymbolAtom m38074 = SymbolTable.getSymbol("Symbols.m38074"); // placeholder
    public static SymbolAtom m38076 = SymbolTable.getSymbol("Symbols.m38076"); // placeholder
    public static SymbolAtom m38102 = SymbolTable.getSymbol("Symbols.m38102"); // placeholder
    public static SymbolAtom m38110 = SymbolTable.getSymbol("Symbols.m38110"); // placeholder
    public static SymbolAtom m38114 = SymbolTable.getSymbol("Symbols.m38114"); // placeholder
    public static SymbolAtom m38118 = SymbolTable.getSymbol("Symbols.m38118"); // placeholder
    public static SymbolAtom m38122 = SymbolTable.getSymbol("Symbols.m38122"); // placeholder
    public static SymbolAtom m38124 = SymbolTable.getSymbol("Symbols.m38124"); // placeholder
    public static SymbolAtom m38140 = SymbolTable.getSymbol("Symbols.m38140"); // placeholder
    public static SymbolAtom m38144 = SymbolTable.getSymbol("Symbols.m38144"); // placeholder
    public static SymbolAtom m38156 = SymbolTable.getSymbol("Symbols.m38156"); // placeholder
    public static SymbolAtom m38158 = SymbolTable.getSymbol("Symbols.m38158"); // placeholder
    public static SymbolAtom m38160 = SymbolTable.getSymbol("Symbols.m38160"); // placeholder
    public static SymbolAtom m38162 = SymbolTable.getSymbol("Symbols.m38162"); // placeholder
    public static SymbolAtom m38164 = SymbolTable.getSymbol("Symbols.m38164"); // placeholder
    public static SymbolAtom m38204 = SymbolTable.getSymbol("Symbols.m38204"); // placeholder
    public static SymbolAtom m38238 = SymbolTable.getSymbol("Symbols.m38238"); // placeholder
    public static SymbolAtom m38240 = SymbolTable.getSymbol("Symbols.m38240"); // placeholder
    public static SymbolAtom m38264 = SymbolTable.getSymbol("Symbols.m38264"); // placeholder
    public static SymbolAtom m38272 = SymbolTable.getSymbol("Symbols.m38272"); // placeholder
    public static SymbolAtom m38282 = SymbolTable.getSymbol("Symbols.m38282"); // placeholder
    public static SymbolAtom m38290 = SymbolTable.getSymbol("Symbols.m38290"); // placeholder
    public static SymbolAtom m38298 = SymbolTable.getSymbol("Symbols.m38298"); // placeholder
    public static SymbolAtom m38340 = SymbolTable.getSymbol("Symbols.m38340"); // placeholder
    public static SymbolAtom m38342 = SymbolTable.getSymbol("Symbols.m38342"); // placeholder
    public static SymbolAtom m38344 = SymbolTable.getSymbol("Symbols.m38344"); // placeholder
    public static SymbolAtom m38346 = SymbolTable.getSymbol("Symbols.m38346"); // placeholder
    public static SymbolAtom m38366 = SymbolTable.getSymbol("Symbols.m38366"); // placeholder
    public static SymbolAtom m38482 = SymbolTable.getSymbol("Symbols.m38482"); // placeholder
    public static SymbolAtom m38484 = SymbolTable.getSymbol("Symbols.m38484"); // placeholder
    public static SymbolAtom m38642 = SymbolTable.getSymbol("Symbols.m38642"); // placeholder
    public static SymbolAtom m38644 = SymbolTable.getSymbol("Symbols.m38644"); // placeholder
    public static SymbolAtom z137707 = SymbolTable.getSymbol("Symbols.z137707"); // placeholder
    public static SymbolAtom z137919 = SymbolTable.getSymbol("Symbols.z137919"); // placeholder
    public static SymbolAtom z137933 = SymbolTable.getSymbol("Symbols.z137933"); // placeholder
    public static SymbolAtom z137959 = SymbolTable.getSymbol("Symbols.z137959"); // placeholder
    public static SymbolAtom z137965 = SymbolTable.getSymbol("Symbols.z137965"); // placeholder
    public static SymbolAtom z137967 = SymbolTable.getSymbol("Symbols.z137967"); // placeholder
    public static SymbolAtom z137985 = SymbolTable.getSymbol("Symbols.z137985"); // placeholder
    public static SymbolAtom z137991 = SymbolTable.getSymbol("Symbols.z137991"); // placeholder
    public static SymbolAtom z137997 = SymbolTable.getSymbol("Symbols.z137997"); // placeholder
    public static SymbolAtom z138003 = SymbolTable.getSymbol("Symbols.z138003"); // placeholder
    public static SymbolAtom z138011 = SymbolTable.getSymbol("Symbols.z138011"); // placeholder
    public static SymbolAtom z138039 = SymbolTable.getSymbol("Symbols.z138039"); // placeholder
    public static SymbolAtom z138041 = SymbolTable.getSymbol("Symbols.z138041"); // placeholder
    public static SymbolAtom z138061 = SymbolTable.getSymbol("Symbols.z138061"); // placeholder
    public static SymbolAtom z138075 = SymbolTable.getSymbol("Symbols.z138075"); // placeholder
    public static SymbolAtom z138083 = SymbolTable.getSymbol("Symbols.z138083"); // placeholder
    public static SymbolAtom z138085 = SymbolTable.getSymbol("Symbols.z138085"); // placeholder
    public static SymbolAtom z138109 = SymbolTable.getSymbol("Symbols.z138109"); // placeholder
    public static SymbolAtom z138115 = SymbolTable.getSymbol("Symbols.z138115"); // placeholder
    public static SymbolAtom z138119 = SymbolTable.getSymbol("Symbols.z138119"); // placeholder
    public static SymbolAtom z138159 = SymbolTable.getSymbol("Symbols.z138159"); // placeholder
    public static SymbolAtom z138161 = SymbolTable.getSymbol("Symbols.z138161"); // placeholder
    public static SymbolAtom z138163 = SymbolTable.getSymbol("Symbols.z138163"); // placeholder
    public static SymbolAtom z138201 = SymbolTable.getSymbol("Symbols.z138201"); // placeholder
    public static SymbolAtom z138203 = SymbolTable.getSymbol("Symbols.z138203"); // placeholder
    public static SymbolAtom z138237 = SymbolTable.getSymbol("Symbols.z138237"); // placeholder
    public static SymbolAtom z138239 = SymbolTable.getSymbol("Symbols.z138239"); // placeholder
    public static SymbolAtom z138263 = SymbolTable.getSymbol("Symbols.z138263"); // placeholder
    public static SymbolAtom z138265 = SymbolTable.getSymbol("Symbols.z138265"); // placeholder
    public static SymbolAtom z138269 = SymbolTable.getSymbol("Symbols.z138269"); // placeholder
    public static SymbolAtom z138319 = SymbolTable.getSymbol("Symbols.z138319"); // placeholder
    public static SymbolAtom z138339 = SymbolTable.getSymbol("Symbols.z138339"); // placeholder
    public static SymbolAtom z138341 = SymbolTable.getSymbol("Symbols.z138341"); // placeholder
    public static SymbolAtom z138343 = SymbolTable.getSymbol("Symbols.z138343"); // placeholder
    public static SymbolAtom z138345 = SymbolTable.getSymbol("Symbols.z138345"); // placeholder
    public static SymbolAtom z138483 = SymbolTable.getSymbol("Symbols.z138483"); // placeholder
    public static SymbolAtom z138485 = SymbolTable.getSymbol("Symbols.z138485"); // placeholder
    public static SymbolAtom z138571 = SymbolTable.getSymbol("Symbols.z138571"); // placeholder
    public static SymbolAtom z138643 = SymbolTable.getSymbol("Symbols.z138643"); // placeholder
  }
}
