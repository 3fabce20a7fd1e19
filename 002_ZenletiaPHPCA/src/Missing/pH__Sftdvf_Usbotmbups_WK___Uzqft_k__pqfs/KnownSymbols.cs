// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__pqfsbupst_mtq {
  public partial class KnownSymbols {
    public static SymbolAtom Accumulator = SymbolTable.getSymbol("KnownSymbols.Accumulator"); // placeholder
    public static SymbolAtom ApplyOperator = SymbolTable.getSymbol("KnownSymbols.ApplyOperator"); // placeholder
    public static SymbolAtom Buffer = SymbolTable.getSymbol("KnownSymbols.Buffer"); // placeholder
    public static SymbolAtom CollectProcedure = SymbolTable.getSymbol("KnownSymbols.CollectProcedure"); // placeholder
    public static SymbolAtom ContinueProcedure = SymbolTable.getSymbol("KnownSymbols.ContinueProcedure"); // placeholder
    public static SymbolAtom EvalProcedure = SymbolTable.getSymbol("KnownSymbols.EvalProcedure"); // placeholder
    public static SymbolAtom FrameProcedure = SymbolTable.getSymbol("KnownSymbols.FrameProcedure"); // placeholder
    public static SymbolAtom Marker = SymbolTable.getSymbol("KnownSymbols.Marker"); // placeholder
    public static SymbolAtom OutputStream = SymbolTable.getSymbol("KnownSymbols.OutputStream"); // placeholder
    public static SymbolAtom Seed = SymbolTable.getSymbol("KnownSymbols.Seed"); // placeholder
    public static SymbolAtom SetItemProcedure = SymbolTable.getSymbol("KnownSymbols.SetItemProcedure"); // placeholder
    public static SymbolAtom SourceStream = SymbolTable.getSymbol("KnownSymbols.SourceStream"); // placeholder
  }
}
