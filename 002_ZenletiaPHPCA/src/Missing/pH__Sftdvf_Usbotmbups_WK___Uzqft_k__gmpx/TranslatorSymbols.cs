// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
  public partial class TranslatorSymbols {
    public static SymbolAtom AltMatchSymbol = SymbolTable.getSymbol("TranslatorSymbols.AltMatchSymbol"); // placeholder
    public static SymbolAtom AlternateVar = SymbolTable.getSymbol("TranslatorSymbols.AlternateVar"); // placeholder
    public static SymbolAtom AppendProc = SymbolTable.getSymbol("TranslatorSymbols.AppendProc"); // placeholder
    public static SymbolAtom ArgumentsList = SymbolTable.getSymbol("TranslatorSymbols.ArgumentsList"); // placeholder
    public static SymbolAtom AssertProc = SymbolTable.getSymbol("TranslatorSymbols.AssertProc"); // placeholder
    public static SymbolAtom BindingVariable = SymbolTable.getSymbol("TranslatorSymbols.BindingVariable"); // placeholder
    public static SymbolAtom CarProcedure = SymbolTable.getSymbol("TranslatorSymbols.CarProcedure"); // placeholder
    public static SymbolAtom CrossConsProc = SymbolTable.getSymbol("TranslatorSymbols.CrossConsProc"); // placeholder
    public static SymbolAtom ElementMatchSymbol = SymbolTable.getSymbol("TranslatorSymbols.ElementMatchSymbol"); // placeholder
    public static SymbolAtom ElementVar = SymbolTable.getSymbol("TranslatorSymbols.ElementVar"); // placeholder
    public static SymbolAtom EmptyProc = SymbolTable.getSymbol("TranslatorSymbols.EmptyProc"); // placeholder
    public static SymbolAtom EndSymbol = SymbolTable.getSymbol("TranslatorSymbols.EndSymbol"); // placeholder
    public static SymbolAtom FunctorSymbol2 = SymbolTable.getSymbol("TranslatorSymbols.FunctorSymbol2"); // placeholder
    public static SymbolAtom HeadVar = SymbolTable.getSymbol("TranslatorSymbols.HeadVar"); // placeholder
    public static SymbolAtom ItemsListSymbol = SymbolTable.getSymbol("TranslatorSymbols.ItemsListSymbol"); // placeholder
    public static SymbolAtom ItemsSymbol = SymbolTable.getSymbol("TranslatorSymbols.ItemsSymbol"); // placeholder
    public static SymbolAtom ListProc = SymbolTable.getSymbol("TranslatorSymbols.ListProc"); // placeholder
    public static SymbolAtom NilSymbol = SymbolTable.getSymbol("TranslatorSymbols.NilSymbol"); // placeholder
    public static SymbolAtom OptionMatchSymbol = SymbolTable.getSymbol("TranslatorSymbols.OptionMatchSymbol"); // placeholder
    public static SymbolAtom OptionVar = SymbolTable.getSymbol("TranslatorSymbols.OptionVar"); // placeholder
    public static SymbolAtom RepeatMatchSymbol = SymbolTable.getSymbol("TranslatorSymbols.RepeatMatchSymbol"); // placeholder
    public static SymbolAtom RepeatProc = SymbolTable.getSymbol("TranslatorSymbols.RepeatProc"); // placeholder
    public static SymbolAtom RepeatVar = SymbolTable.getSymbol("TranslatorSymbols.RepeatVar"); // placeholder
    public static SymbolAtom ResidueVar = SymbolTable.getSymbol("TranslatorSymbols.ResidueVar"); // placeholder
    public static SymbolAtom SegmentVar = SymbolTable.getSymbol("TranslatorSymbols.SegmentVar"); // placeholder
    public static SymbolAtom SeqMatchSymbol = SymbolTable.getSymbol("TranslatorSymbols.SeqMatchSymbol"); // placeholder
    public static SymbolAtom SequenceVar = SymbolTable.getSymbol("TranslatorSymbols.SequenceVar"); // placeholder
    public static SymbolAtom TypeBinding = SymbolTable.getSymbol("TranslatorSymbols.TypeBinding"); // placeholder
    public static SymbolAtom TypePredicate = SymbolTable.getSymbol("TranslatorSymbols.TypePredicate"); // placeholder
    public static SymbolAtom ValueFunctorSymbol = SymbolTable.getSymbol("TranslatorSymbols.ValueFunctorSymbol"); // placeholder
  }
}
