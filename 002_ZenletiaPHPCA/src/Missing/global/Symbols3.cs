// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  public partial class Symbols3 {
    public static SymbolAtom AllFunction = SymbolTable.getSymbol("Symbols3.AllFunction"); // placeholder
    public static SymbolAtom BranchFunction = SymbolTable.getSymbol("Symbols3.BranchFunction"); // placeholder
    public static SymbolAtom ChoiceJoinFunction = SymbolTable.getSymbol("Symbols3.ChoiceJoinFunction"); // placeholder
    public static SymbolAtom ConcatFunction = SymbolTable.getSymbol("Symbols3.ConcatFunction"); // placeholder
    public static SymbolAtom HeadKey = SymbolTable.getSymbol("Symbols3.HeadKey"); // placeholder
    public static SymbolAtom LoopFunction = SymbolTable.getSymbol("Symbols3.LoopFunction"); // placeholder
    public static SymbolAtom QuoteMarker = SymbolTable.getSymbol("Symbols3.QuoteMarker"); // placeholder
    public static SymbolAtom RepetitionJoinFunction = SymbolTable.getSymbol("Symbols3.RepetitionJoinFunction"); // placeholder
    public static SymbolAtom RestSegmentKey = SymbolTable.getSymbol("Symbols3.RestSegmentKey"); // placeholder
    public static SymbolAtom SegmentJoinFunction = SymbolTable.getSymbol("Symbols3.SegmentJoinFunction"); // placeholder
    public static SymbolAtom SegmentKey = SymbolTable.getSymbol("Symbols3.SegmentKey"); // placeholder
    public static SymbolAtom SeparatorKey = SymbolTable.getSymbol("Symbols3.SeparatorKey"); // placeholder
    public static SymbolAtom SequenceFunction = SymbolTable.getSymbol("Symbols3.SequenceFunction"); // placeholder
    public static SymbolAtom SequenceJoinFunction = SymbolTable.getSymbol("Symbols3.SequenceJoinFunction"); // placeholder
    public static SymbolAtom TailSegmentKey = SymbolTable.getSymbol("Symbols3.TailSegmentKey"); // placeholder
    public static SymbolAtom TerminatorKey = SymbolTable.getSymbol("Symbols3.TerminatorKey"); // placeholder
  }
