// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq {
  public partial class Symbols3 {
    public static SymbolAtom AllFunction = SymbolTable.getSymbol("Symbols3.AllFunction"); // placeholder
    public static SymbolAtom AlternateFunction = SymbolTable.getSymbol("Symbols3.AlternateFunction"); // placeholder
    public static SymbolAtom AlternativeFunction = SymbolTable.getSymbol("Symbols3.AlternativeFunction"); // placeholder
    public static SymbolAtom AlternativesKey = SymbolTable.getSymbol("Symbols3.AlternativesKey"); // placeholder
    public static SymbolAtom BlockFunction = SymbolTable.getSymbol("Symbols3.BlockFunction"); // placeholder
    public static SymbolAtom BranchFunction = SymbolTable.getSymbol("Symbols3.BranchFunction"); // placeholder
    public static SymbolAtom ChainFunction = SymbolTable.getSymbol("Symbols3.ChainFunction"); // placeholder
    public static SymbolAtom ChoiceJoinFunction = SymbolTable.getSymbol("Symbols3.ChoiceJoinFunction"); // placeholder
    public static SymbolAtom ClauseKey = SymbolTable.getSymbol("Symbols3.ClauseKey"); // placeholder
    public static SymbolAtom ClauseKeyword = SymbolTable.getSymbol("Symbols3.ClauseKeyword"); // placeholder
    public static SymbolAtom CombinedJoinFunction = SymbolTable.getSymbol("Symbols3.CombinedJoinFunction"); // placeholder
    public static SymbolAtom ComposeFunction = SymbolTable.getSymbol("Symbols3.ComposeFunction"); // placeholder
    public static SymbolAtom ConcatFunction = SymbolTable.getSymbol("Symbols3.ConcatFunction"); // placeholder
    public static SymbolAtom ConjunctionsKey = SymbolTable.getSymbol("Symbols3.ConjunctionsKey"); // placeholder
    public static SymbolAtom CrossJoinFunction = SymbolTable.getSymbol("Symbols3.CrossJoinFunction"); // placeholder
    public static SymbolAtom CrossQueryFunction = SymbolTable.getSymbol("Symbols3.CrossQueryFunction"); // placeholder
    public static SymbolAtom FormKey = SymbolTable.getSymbol("Symbols3.FormKey"); // placeholder
    public static SymbolAtom GroupFunction = SymbolTable.getSymbol("Symbols3.GroupFunction"); // placeholder
    public static SymbolAtom HeadKey = SymbolTable.getSymbol("Symbols3.HeadKey"); // placeholder
    public static SymbolAtom IterationFunction = SymbolTable.getSymbol("Symbols3.IterationFunction"); // placeholder
    public static SymbolAtom JoinFunction = SymbolTable.getSymbol("Symbols3.JoinFunction"); // placeholder
    public static SymbolAtom KeywordSymbol = SymbolTable.getSymbol("Symbols3.KeywordSymbol"); // placeholder
    public static SymbolAtom LoopFunction = SymbolTable.getSymbol("Symbols3.LoopFunction"); // placeholder
    public static SymbolAtom MarkerKey = SymbolTable.getSymbol("Symbols3.MarkerKey"); // placeholder
    public static SymbolAtom NewFrameJoinFunction = SymbolTable.getSymbol("Symbols3.NewFrameJoinFunction"); // placeholder
    public static SymbolAtom OneOrMoreFunction = SymbolTable.getSymbol("Symbols3.OneOrMoreFunction"); // placeholder
    public static SymbolAtom OperatorSymbol = SymbolTable.getSymbol("operator");
    public static SymbolAtom PairJoinFunction = SymbolTable.getSymbol("Symbols3.PairJoinFunction"); // placeholder
    public static SymbolAtom PairQueryFunction = SymbolTable.getSymbol("Symbols3.PairQueryFunction"); // placeholder
    public static SymbolAtom PatternHead = SymbolTable.getSymbol("Symbols3.PatternHead"); // placeholder
    public static SymbolAtom PatternHeadKey = SymbolTable.getSymbol("Symbols3.PatternHeadKey"); // placeholder
    public static SymbolAtom PatternHeadSymbol = SymbolTable.getSymbol("Symbols3.PatternHeadSymbol"); // placeholder
    public static SymbolAtom PlainJoinFunction = SymbolTable.getSymbol("Symbols3.PlainJoinFunction"); // placeholder
    public static SymbolAtom QuoteMarker = SymbolTable.getSymbol("Symbols3.QuoteMarker"); // placeholder
    public static SymbolAtom RepeatFunction = SymbolTable.getSymbol("Symbols3.RepeatFunction"); // placeholder
    public static SymbolAtom RepetitionJoinFunction = SymbolTable.getSymbol("Symbols3.RepetitionJoinFunction"); // placeholder
    public static SymbolAtom RestSegmentKey = SymbolTable.getSymbol("Symbols3.RestSegmentKey"); // placeholder
    public static SymbolAtom RightJoinFunction = SymbolTable.getSymbol("Symbols3.RightJoinFunction"); // placeholder
    public static SymbolAtom RootOperatorKey = SymbolTable.getSymbol("Symbols3.RootOperatorKey"); // placeholder
    public static SymbolAtom SegmentFunction = SymbolTable.getSymbol("Symbols3.SegmentFunction"); // placeholder
    public static SymbolAtom SegmentJoinFunction = SymbolTable.getSymbol("Symbols3.SegmentJoinFunction"); // placeholder
    public static SymbolAtom SegmentKey = SymbolTable.getSymbol("Symbols3.SegmentKey"); // placeholder
    public static SymbolAtom SegmentOperatorKey = SymbolTable.getSymbol("Symbols3.SegmentOperatorKey"); // placeholder
    public static SymbolAtom SeparatorKey = SymbolTable.getSymbol("Symbols3.SeparatorKey"); // placeholder
    public static SymbolAtom SequenceFunction = SymbolTable.getSymbol("Symbols3.SequenceFunction"); // placeholder
    public static SymbolAtom SequenceJoinFunction = SymbolTable.getSymbol("Symbols3.SequenceJoinFunction"); // placeholder
    public static SymbolAtom SequencesKey = SymbolTable.getSymbol("Symbols3.SequencesKey"); // placeholder
    public static SymbolAtom SimpleFunction = SymbolTable.getSymbol("Symbols3.SimpleFunction"); // placeholder
    public static SymbolAtom SpanJoinFunction = SymbolTable.getSymbol("Symbols3.SpanJoinFunction"); // placeholder
    public static SymbolAtom StreamFunction = SymbolTable.getSymbol("Symbols3.StreamFunction"); // placeholder
    public static SymbolAtom TailHeadKey = SymbolTable.getSymbol("Symbols3.TailHeadKey"); // placeholder
    public static SymbolAtom TailOperatorKey = SymbolTable.getSymbol("Symbols3.TailOperatorKey"); // placeholder
    public static SymbolAtom TailSegmentKey = SymbolTable.getSymbol("Symbols3.TailSegmentKey"); // placeholder
    public static SymbolAtom TerminatorKey = SymbolTable.getSymbol("Symbols3.TerminatorKey"); // placeholder
    public static SymbolAtom ZeroOrMoreFunction = SymbolTable.getSymbol("Symbols3.ZeroOrMoreFunction"); // placeholder
    public static SymbolAtom m23452 = SymbolTable.getSymbol("Symbols3.m23452"); // placeholder
    public static SymbolAtom m23454 = SymbolTable.getSymbol("Symbols3.m23454"); // placeholder
    public static SymbolAtom m23458 = SymbolTable.getSymbol("Symbols3.m23458"); // placeholder
    public static SymbolAtom m23460 = SymbolTable.getSymbol("Symbols3.m23460"); // placeholder
    public static SymbolAtom m23462 = SymbolTable.getSymbol("Symbols3.m23462"); // placeholder
    public static SymbolAtom m23464 = SymbolTable.getSymbol("Symbols3.m23464"); // placeholder
    public static SymbolAtom m23466 = SymbolTable.getSymbol("Symbols3.m23466"); // placeholder
    public static SymbolAtom m23468 = SymbolTable.getSymbol("Symbols3.m23468"); // placeholder
    public static SymbolAtom m23474 = SymbolTable.getSymbol("Symbols3.m23474"); // placeholder
    public static SymbolAtom m23476 = SymbolTable.getSymbol("Symbols3.m23476"); // placeholder
    public static SymbolAtom m23480 = SymbolTable.getSymbol("Symbols3.m23480"); // placeholder
    public static SymbolAtom z123453 = SymbolTable.getSymbol("Symbols3.z123453"); // placeholder
    public static SymbolAtom z123455 = SymbolTable.getSymbol("Symbols3.z123455"); // placeholder
    public static SymbolAtom z123463 = SymbolTable.getSymbol("Symbols3.z123463"); // placeholder
    public static SymbolAtom z123465 = SymbolTable.getSymbol("Symbols3.z123465"); // placeholder
    public static SymbolAtom z123467 = SymbolTable.getSymbol("Symbols3.z123467"); // placeholder
    public static SymbolAtom z123473 = SymbolTable.getSymbol("Symbols3.z123473"); // placeholder
    public static SymbolAtom z123477 = SymbolTable.getSymbol("Symbols3.z123477"); // placeholder
    public static SymbolAtom z123479 = SymbolTable.getSymbol("Symbols3.z123479"); // placeholder
    public static SymbolAtom z123481 = SymbolTable.getSymbol("Symbols3.z123481"); // placeholder
  }
}
