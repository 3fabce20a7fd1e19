// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  public partial class PatternSymbols {
    public static SymbolAtom GroupJoinFunction = SymbolTable.getSymbol("PatternSymbols.GroupJoinFunction"); // placeholder
    public static SymbolAtom NestedMarker = SymbolTable.getSymbol("PatternSymbols.NestedMarker"); // placeholder
  }
