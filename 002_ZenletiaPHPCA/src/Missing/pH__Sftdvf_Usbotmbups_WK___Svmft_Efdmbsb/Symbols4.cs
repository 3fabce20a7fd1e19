// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Efdmbsbujpo_Dpogmjdut_mtq {
  public partial class Symbols4 {
    public static SymbolAtom m30634 = SymbolTable.getSymbol("Symbols4.m30634"); // placeholder
    public static SymbolAtom m30636 = SymbolTable.getSymbol("Symbols4.m30636"); // placeholder
    public static SymbolAtom m30638 = SymbolTable.getSymbol("Symbols4.m30638"); // placeholder
    public static SymbolAtom m30642 = SymbolTable.getSymbol("Symbols4.m30642"); // placeholder
    public static SymbolAtom m30646 = SymbolTable.getSymbol("Symbols4.m30646"); // placeholder
    public static SymbolAtom m30650 = SymbolTable.getSymbol("Symbols4.m30650"); // placeholder
    public static SymbolAtom m30656 = SymbolTable.getSymbol("callxoperator"); // the all-solutions marker: compared with exp where every generated closure compares CallXOperator
    public static SymbolAtom m30660 = SymbolTable.getSymbol("Symbols4.m30660"); // placeholder
    public static SymbolAtom m30684 = SymbolTable.getSymbol("Symbols4.m30684"); // placeholder
    public static SymbolAtom m30686 = SymbolTable.getSymbol("Symbols4.m30686"); // placeholder
    public static SymbolAtom m30702 = SymbolTable.getSymbol("Symbols4.m30702"); // placeholder
    public static SymbolAtom m30704 = SymbolTable.getSymbol("Symbols4.m30704"); // placeholder
    public static SymbolAtom m30708 = SymbolTable.getSymbol("Symbols4.m30708"); // placeholder
    public static SymbolAtom m30712 = SymbolTable.getSymbol("Symbols4.m30712"); // placeholder
    public static SymbolAtom m30714 = SymbolTable.getSymbol("Symbols4.m30714"); // placeholder
    public static SymbolAtom m30722 = SymbolTable.getSymbol("Symbols4.m30722"); // placeholder
    public static SymbolAtom m30724 = SymbolTable.getSymbol("Symbols4.m30724"); // placeholder
    public static SymbolAtom m30738 = SymbolTable.getSymbol("Symbols4.m30738"); // placeholder
    public static SymbolAtom m30740 = SymbolTable.getSymbol("Symbols4.m30740"); // placeholder
    public static SymbolAtom m30742 = SymbolTable.getSymbol("Symbols4.m30742"); // placeholder
    public static SymbolAtom m30744 = SymbolTable.getSymbol("Symbols4.m30744"); // placeholder
    public static SymbolAtom m30750 = SymbolTable.getSymbol("Symbols4.m30750"); // placeholder
    public static SymbolAtom z130631 = SymbolTable.getSymbol("Symbols4.z130631"); // placeholder
    public static SymbolAtom z130639 = SymbolTable.getSymbol("Symbols4.z130639"); // placeholder
    public static SymbolAtom z130643 = SymbolTable.getSymbol("Symbols4.z130643"); // placeholder
    public static SymbolAtom z130651 = SymbolTable.getSymbol("Symbols4.z130651"); // placeholder
    public static SymbolAtom z130657 = SymbolTable.getSymbol("Symbols4.z130657"); // placeholder
    public static SymbolAtom z130659 = SymbolTable.getSymbol("Symbols4.z130659"); // placeholder
    public static SymbolAtom z130661 = SymbolTable.getSymbol("Symbols4.z130661"); // placeholder
    public static SymbolAtom z130687 = SymbolTable.getSymbol("Symbols4.z130687"); // placeholder
    // The starting value of slot m30704 (set with m30650 by ProcessTwoArguments), read as a variable
    // from the enclosing scope: the empty value nil, as its sibling slots start empty.
    public static SymbolAtom z130705 = SymbolTable.getSymbol("nil");
    public static SymbolAtom z130707 = SymbolTable.getSymbol("Symbols4.z130707"); // placeholder
    public static SymbolAtom z130713 = SymbolTable.getSymbol("Symbols4.z130713"); // placeholder
    public static SymbolAtom z130717 = SymbolTable.getSymbol("Symbols4.z130717"); // placeholder
    public static SymbolAtom z130725 = SymbolTable.getSymbol("Symbols4.z130725"); // placeholder
    public static SymbolAtom z130741 = SymbolTable.getSymbol("Symbols4.z130741"); // placeholder
    public static SymbolAtom z130743 = SymbolTable.getSymbol("Symbols4.z130743"); // placeholder
    public static SymbolAtom z130745 = SymbolTable.getSymbol("Symbols4.z130745"); // placeholder
    public static SymbolAtom z130749 = SymbolTable.getSymbol("Symbols4.z130749"); // placeholder
  }
}
