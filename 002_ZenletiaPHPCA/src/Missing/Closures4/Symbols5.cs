// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.Closures4 {
  public partial class Symbols5 {
    public static SymbolAtom m38956 = SymbolTable.getSymbol("Symbols5.m38956"); // placeholder
    public static SymbolAtom m38962 = SymbolTable.getSymbol("Symbols5.m38962"); // placeholder
    public static SymbolAtom m38964 = SymbolTable.getSymbol("Symbols5.m38964"); // placeholder
    public static SymbolAtom m38966 = SymbolTable.getSymbol("Symbols5.m38966"); // placeholder
    public static SymbolAtom m38970 = SymbolTable.getSymbol("Symbols5.m38970"); // placeholder
    public static SymbolAtom m38972 = SymbolTable.getSymbol("Symbols5.m38972"); // placeholder
    public static SymbolAtom m38974 = SymbolTable.getSymbol("Symbols5.m38974"); // placeholder
    public static SymbolAtom m38976 = SymbolTable.getSymbol("Symbols5.m38976"); // placeholder
    public static SymbolAtom m38984 = SymbolTable.getSymbol("Symbols5.m38984"); // placeholder
    public static SymbolAtom m38986 = SymbolTable.getSymbol("Symbols5.m38986"); // placeholder
    public static SymbolAtom m38990 = SymbolTable.getSymbol("Symbols5.m38990"); // placeholder
    public static SymbolAtom m39006 = SymbolTable.getSymbol("Symbols5.m39006"); // placeholder
    public static SymbolAtom m39014 = SymbolTable.getSymbol("Symbols5.m39014"); // placeholder
    public static SymbolAtom m39016 = SymbolTable.getSymbol("Symbols5.m39016"); // placeholder
    public static SymbolAtom z138961 = SymbolTable.getSymbol("Symbols5.z138961"); // placeholder
    public static SymbolAtom z138965 = SymbolTable.getSymbol("Symbols5.z138965"); // placeholder
    public static SymbolAtom z138967 = SymbolTable.getSymbol("Symbols5.z138967"); // placeholder
    public static SymbolAtom z138973 = SymbolTable.getSymbol("Symbols5.z138973"); // placeholder
    public static SymbolAtom z138975 = SymbolTable.getSymbol("Symbols5.z138975"); // placeholder
    public static SymbolAtom z138977 = SymbolTable.getSymbol("Symbols5.z138977"); // placeholder
    public static SymbolAtom z138983 = SymbolTable.getSymbol("Symbols5.z138983"); // placeholder
    public static SymbolAtom z138985 = SymbolTable.getSymbol("Symbols5.z138985"); // placeholder
    public static SymbolAtom z138987 = SymbolTable.getSymbol("Symbols5.z138987"); // placeholder
    public static SymbolAtom z139003 = SymbolTable.getSymbol("Symbols5.z139003"); // placeholder
    public static SymbolAtom z139005 = SymbolTable.getSymbol("Symbols5.z139005"); // placeholder
    public static SymbolAtom z139007 = SymbolTable.getSymbol("Symbols5.z139007"); // placeholder
    public static SymbolAtom z139013 = SymbolTable.getSymbol("Symbols5.z139013"); // placeholder
    public static SymbolAtom z139015 = SymbolTable.getSymbol("Symbols5.z139015"); // placeholder
    public static SymbolAtom z139019 = SymbolTable.getSymbol("Symbols5.z139019"); // placeholder
  }
}
