// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  public partial class Symbols {
    public static SymbolAtom AmbFunctor = SymbolTable.getSymbol("Symbols.AmbFunctor"); // placeholder
    public static SymbolAtom ArgsFunctor = SymbolTable.getSymbol("Symbols.ArgsFunctor"); // placeholder
    public static SymbolAtom ArgsRest = SymbolTable.getSymbol("Symbols.ArgsRest"); // placeholder
    public static SymbolAtom ArgsSegment = SymbolTable.getSymbol("Symbols.ArgsSegment"); // placeholder
    public static SymbolAtom FirstFunctor = SymbolTable.getSymbol("Symbols.FirstFunctor"); // placeholder
    public static SymbolAtom FirstSegment = SymbolTable.getSymbol("s1");
    public static SymbolAtom HeadFunctor = SymbolTable.getSymbol("Symbols.HeadFunctor"); // placeholder
    public static SymbolAtom InnerRest = SymbolTable.getSymbol("Symbols.InnerRest"); // placeholder
    public static SymbolAtom ListFunctor = SymbolTable.getSymbol("Symbols.ListFunctor"); // placeholder
    public static SymbolAtom PairFirst = SymbolTable.getSymbol("Symbols.PairFirst"); // placeholder
    public static SymbolAtom PairRest = SymbolTable.getSymbol("Symbols.PairRest"); // placeholder
    public static SymbolAtom PairSegment = SymbolTable.getSymbol("Symbols.PairSegment"); // placeholder
    public static SymbolAtom QuoteFunctor = SymbolTable.getSymbol("Symbols.QuoteFunctor"); // placeholder
    public static SymbolAtom SecondRest = SymbolTable.getSymbol("Symbols.SecondRest"); // placeholder
    public static SymbolAtom SequenceRest = SymbolTable.getSymbol("Symbols.SequenceRest"); // placeholder
    public static SymbolAtom SequenceSegment = SymbolTable.getSymbol("Symbols.SequenceSegment"); // placeholder
    public static SymbolAtom TailFunctor = SymbolTable.getSymbol("Symbols.TailFunctor"); // placeholder
  }
