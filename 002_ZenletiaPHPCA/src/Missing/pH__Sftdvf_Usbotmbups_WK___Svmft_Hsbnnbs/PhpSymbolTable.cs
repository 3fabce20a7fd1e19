// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq {
  public partial class PhpSymbolTable {
    public static SymbolAtom BlankLineLimit = SymbolTable.getSymbol("PhpSymbolTable.BlankLineLimit"); // placeholder
    public static Compound BlankLineLimitArgs = null;
    public static SymbolAtom EmptyDimsSymbol = SymbolTable.getSymbol("PhpSymbolTable.EmptyDimsSymbol"); // placeholder
    public static SymbolAtom IdNodeArg = SymbolTable.getSymbol("PhpSymbolTable.IdNodeArg"); // placeholder
    public static Compound IdNodeArgs = null;
    public static SymbolAtom IdSymbol = SymbolTable.getSymbol("PhpSymbolTable.IdSymbol"); // placeholder
    public static Compound IdSymbolList = null;
    public static SymbolAtom NoMatchResult = SymbolTable.getSymbol("PhpSymbolTable.NoMatchResult"); // placeholder
    public static SymbolAtom SegmentMarker = SymbolTable.getSymbol("s");
    public static SymbolAtom StringSuffix = SymbolTable.getSymbol("PhpSymbolTable.StringSuffix"); // placeholder
    public static Compound TemplateCache = null;
    public static SymbolAtom TemplateTerm = SymbolTable.getSymbol("PhpSymbolTable.TemplateTerm"); // placeholder
    public static SymbolAtom TerminatorSymbol = SymbolTable.getSymbol("PhpSymbolTable.TerminatorSymbol"); // placeholder
    public static SymbolAtom TrueTermPattern = SymbolTable.getSymbol("PhpSymbolTable.TrueTermPattern"); // placeholder
    public static Compound m34768 = null;
    public static Compound m34782 = null;
    public static SymbolAtom m34792 = SymbolTable.getSymbol("PhpSymbolTable.m34792"); // placeholder
    public static SymbolAtom m34810 = SymbolTable.getSymbol("PhpSymbolTable.m34810"); // placeholder
    public static SymbolAtom m34812 = SymbolTable.getSymbol("PhpSymbolTable.m34812"); // placeholder
    public static SymbolAtom m34814 = SymbolTable.getSymbol("PhpSymbolTable.m34814"); // placeholder
    public static SymbolAtom m34816 = SymbolTable.getSymbol("PhpSymbolTable.m34816"); // placeholder
    public static SymbolAtom m34818 = SymbolTable.getSymbol("PhpSymbolTable.m34818"); // placeholder
    public static SymbolAtom m35250 = SymbolTable.getSymbol("PhpSymbolTable.m35250"); // placeholder
    public static SymbolAtom m36360 = SymbolTable.getSymbol("PhpSymbolTable.m36360"); // placeholder
    public static SymbolAtom m36682 = SymbolTable.getSymbol("PhpSymbolTable.m36682"); // placeholder
    public static Compound m36808 = null;
    public static SymbolAtom z134767 = SymbolTable.getSymbol("PhpSymbolTable.z134767"); // placeholder
    public static SymbolAtom z134781 = SymbolTable.getSymbol("PhpSymbolTable.z134781"); // placeholder
    public static Compound z134793 = null;
    public static SymbolAtom z134809 = SymbolTable.getSymbol("PhpSymbolTable.z134809"); // placeholder
    public static SymbolAtom z134811 = SymbolTable.getSymbol("PhpSymbolTable.z134811"); // placeholder
    public static SymbolAtom z134813 = SymbolTable.getSymbol("PhpSymbolTable.z134813"); // placeholder
    public static SymbolAtom z134815 = SymbolTable.getSymbol("PhpSymbolTable.z134815"); // placeholder
    public static SymbolAtom z134817 = SymbolTable.getSymbol("PhpSymbolTable.z134817"); // placeholder
    public static SymbolAtom z134819 = SymbolTable.getSymbol("PhpSymbolTable.z134819"); // placeholder
    public static SymbolAtom z135085 = SymbolTable.getSymbol("PhpSymbolTable.z135085"); // placeholder
    public static Compound z135251 = null;
    public static Compound z136683 = null;
    public static SymbolAtom z136687 = SymbolTable.getSymbol("PhpSymbolTable.z136687"); // placeholder
    public static Compound z136721 = null;
    public static SymbolAtom z136805 = SymbolTable.getSymbol("PhpSymbolTable.z136805"); // placeholder
    public static SymbolAtom z136807 = SymbolTable.getSymbol("PhpSymbolTable.z136807"); // placeholder
    public static SymbolAtom z137519 = SymbolTable.getSymbol("PhpSymbolTable.z137519"); // placeholder
  }
}
