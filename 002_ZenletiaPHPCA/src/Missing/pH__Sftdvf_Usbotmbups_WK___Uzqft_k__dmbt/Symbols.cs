// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq {
  public partial class Symbols {
    public static SymbolAtom Answers = SymbolTable.getSymbol("Symbols.Answers"); // placeholder
    public static SymbolAtom Assertions = SymbolTable.getSymbol("Symbols.Assertions"); // placeholder
    public static SymbolAtom Bindings = SymbolTable.getSymbol("Symbols.Bindings"); // placeholder
    public static SymbolAtom Clauses = SymbolTable.getSymbol("Symbols.Clauses"); // placeholder
    public static SymbolAtom ClearStore = SymbolTable.getSymbol("Symbols.ClearStore"); // placeholder
    public static SymbolAtom Collect = SymbolTable.getSymbol("Symbols.Collect"); // placeholder
    public static SymbolAtom CollectMatches = SymbolTable.getSymbol("Symbols.CollectMatches"); // placeholder
    public static SymbolAtom Combine = SymbolTable.getSymbol("Symbols.Combine"); // placeholder
    public static SymbolAtom Compose = SymbolTable.getSymbol("Symbols.Compose"); // placeholder
    public static SymbolAtom Conjoin = SymbolTable.getSymbol("Symbols.Conjoin"); // placeholder
    public static SymbolAtom DeclarationRule = SymbolTable.getSymbol("Symbols.DeclarationRule"); // placeholder
    public static SymbolAtom Deduplicate = SymbolTable.getSymbol("Symbols.Deduplicate"); // placeholder
    public static SymbolAtom Derivations = SymbolTable.getSymbol("Symbols.Derivations"); // placeholder
    public static SymbolAtom Expander = SymbolTable.getSymbol("Symbols.Expander"); // placeholder
    public static SymbolAtom Extend = SymbolTable.getSymbol("Symbols.Extend"); // placeholder
    public static SymbolAtom Facts = SymbolTable.getSymbol("Symbols.Facts"); // placeholder
    public static SymbolAtom Finalize = SymbolTable.getSymbol("Symbols.Finalize"); // placeholder
    public static SymbolAtom Functor = SymbolTable.getSymbol("Symbols.Functor"); // placeholder
    public static SymbolAtom FunctorName = SymbolTable.getSymbol("Symbols.FunctorName"); // placeholder
    public static SymbolAtom Goal = SymbolTable.getSymbol("Symbols.Goal"); // placeholder
    public static SymbolAtom GoalCompiler = SymbolTable.getSymbol("Symbols.GoalCompiler"); // placeholder
    public static SymbolAtom Head = SymbolTable.getSymbol("Symbols.Head"); // placeholder
    public static SymbolAtom Identity = SymbolTable.getSymbol("Symbols.Identity"); // placeholder
    public static SymbolAtom InitialQuery = SymbolTable.getSymbol("Symbols.InitialQuery"); // placeholder
    public static SymbolAtom IsRunning = SymbolTable.getSymbol("Symbols.IsRunning"); // placeholder
    public static SymbolAtom ListToSolutions = SymbolTable.getSymbol("list");
    public static SymbolAtom Lookup = SymbolTable.getSymbol("lookup");
    public static SymbolAtom Marker = SymbolTable.getSymbol("Symbols.Marker"); // placeholder
    public static SymbolAtom PendingGoals = SymbolTable.getSymbol("Symbols.PendingGoals"); // placeholder
    public static SymbolAtom Project = SymbolTable.getSymbol("Symbols.Project"); // placeholder
    public static SymbolAtom Queries = SymbolTable.getSymbol("Symbols.Queries"); // placeholder
    public static SymbolAtom Reset = SymbolTable.getSymbol("reset");
    public static SymbolAtom Rest = SymbolTable.getSymbol("Symbols.Rest"); // placeholder
    public static SymbolAtom Result = SymbolTable.getSymbol("Symbols.Result"); // placeholder
    public static SymbolAtom Results = SymbolTable.getSymbol("Symbols.Results"); // placeholder
    public static SymbolAtom Rules = SymbolTable.getSymbol("Symbols.Rules"); // placeholder
    public static SymbolAtom Second = SymbolTable.getSymbol("Symbols.Second"); // placeholder
    public static SymbolAtom Segment = SymbolTable.getSymbol("Symbols.Segment"); // placeholder
    public static SymbolAtom Segments = SymbolTable.getSymbol("Symbols.Segments"); // placeholder
    public static SymbolAtom SelectCallable = SymbolTable.getSymbol("Symbols.SelectCallable"); // placeholder
    public static SymbolAtom Simplify = SymbolTable.getSymbol("Symbols.Simplify"); // placeholder
    public static SymbolAtom SolveSymbol = SymbolTable.getSymbol("Symbols.SolveSymbol"); // placeholder
    public static SymbolAtom SolverBase = SymbolTable.getSymbol("Symbols.SolverBase"); // placeholder
    public static SymbolAtom Start = SymbolTable.getSymbol("Symbols.Start"); // placeholder
    public static SymbolAtom StopMarker = SymbolTable.getSymbol("Symbols.StopMarker"); // placeholder
    public static SymbolAtom Tail = SymbolTable.getSymbol("Symbols.Tail"); // placeholder
    public static SymbolAtom ToFlat = SymbolTable.getSymbol("Symbols.ToFlat"); // placeholder
    public static SymbolAtom Unify = SymbolTable.getSymbol("Symbols.Unify"); // placeholder
    public static SymbolAtom Unique = SymbolTable.getSymbol("Symbols.Unique"); // placeholder
    public static SymbolAtom Variables = SymbolTable.getSymbol("Symbols.Variables"); // placeholder
    public static SymbolAtom Wildcard = SymbolTable.getSymbol("Symbols.Wildcard"); // placeholder
    public static SymbolAtom Wrap = SymbolTable.getSymbol("Symbols.Wrap"); // placeholder
    public static SymbolAtom Wrapper = SymbolTable.getSymbol("Symbols.Wrapper"); // placeholder
    public static SymbolAtom m3616 = SymbolTable.getSymbol("Symbols.m3616"); // placeholder
    public static SymbolAtom m3618 = SymbolTable.getSymbol("Symbols.m3618"); // placeholder
    public static SymbolAtom m3620 = SymbolTable.getSymbol("Symbols.m3620"); // placeholder
    public static SymbolAtom m3624 = SymbolTable.getSymbol("Symbols.m3624"); // placeholder
    public static SymbolAtom m3626 = SymbolTable.getSymbol("Symbols.m3626"); // placeholder
    public static SymbolAtom m3628 = SymbolTable.getSymbol("Symbols.m3628"); // placeholder
    public static SymbolAtom m3634 = SymbolTable.getSymbol("Symbols.m3634"); // placeholder
    public static SymbolAtom m3636 = SymbolTable.getSymbol("Symbols.m3636"); // placeholder
    public static SymbolAtom m3638 = SymbolTable.getSymbol("Symbols.m3638"); // placeholder
    public static SymbolAtom m3642 = SymbolTable.getSymbol("Symbols.m3642"); // placeholder
    public static SymbolAtom m3644 = SymbolTable.getSymbol("Symbols.m3644"); // placeholder
    public static SymbolAtom m3646 = SymbolTable.getSymbol("Symbols.m3646"); // placeholder
    public static SymbolAtom m3654 = SymbolTable.getSymbol("Symbols.m3654"); // placeholder
    public static SymbolAtom m3656 = SymbolTable.getSymbol("Symbols.m3656"); // placeholder
    public static SymbolAtom m3664 = SymbolTable.getSymbol("Symbols.m3664"); // placeholder
    public static SymbolAtom m3674 = SymbolTable.getSymbol("Symbols.m3674"); // placeholder
    public static SymbolAtom m3678 = SymbolTable.getSymbol("Symbols.m3678"); // placeholder
    public static SymbolAtom m3680 = SymbolTable.getSymbol("Symbols.m3680"); // placeholder
    public static SymbolAtom m3682 = SymbolTable.getSymbol("Symbols.m3682"); // placeholder
    public static SymbolAtom m3684 = SymbolTable.getSymbol("Symbols.m3684"); // placeholder
    public static SymbolAtom m3686 = SymbolTable.getSymbol("Symbols.m3686"); // placeholder
    public static SymbolAtom m3688 = SymbolTable.getSymbol("Symbols.m3688"); // placeholder
    public static SymbolAtom m3690 = SymbolTable.getSymbol("Symbols.m3690"); // placeholder
    public static SymbolAtom m3692 = SymbolTable.getSymbol("Symbols.m3692"); // placeholder
    public static SymbolAtom m3694 = SymbolTable.getSymbol("Symbols.m3694"); // placeholder
    public static SymbolAtom m3708 = SymbolTable.getSymbol("Symbols.m3708"); // placeholder
    public static SymbolAtom m3776 = SymbolTable.getSymbol("Symbols.m3776"); // placeholder
    public static SymbolAtom m3838 = SymbolTable.getSymbol("Symbols.m3838"); // placeholder
    public static SymbolAtom z13613 = SymbolTable.getSymbol("Symbols.z13613"); // placeholder
    public static SymbolAtom z13625 = SymbolTable.getSymbol("Symbols.z13625"); // placeholder
    public static SymbolAtom z13627 = SymbolTable.getSymbol("Symbols.z13627"); // placeholder
    public static SymbolAtom z13629 = SymbolTable.getSymbol("Symbols.z13629"); // placeholder
    public static SymbolAtom z13633 = SymbolTable.getSymbol("Symbols.z13633"); // placeholder
    public static SymbolAtom z13635 = SymbolTable.getSymbol("Symbols.z13635"); // placeholder
    public static SymbolAtom z13637 = SymbolTable.getSymbol("Symbols.z13637"); // placeholder
    public static SymbolAtom z13639 = SymbolTable.getSymbol("Symbols.z13639"); // placeholder
    public static SymbolAtom z13653 = SymbolTable.getSymbol("Symbols.z13653"); // placeholder
    public static SymbolAtom z13665 = SymbolTable.getSymbol("Symbols.z13665"); // placeholder
    public static SymbolAtom z13673 = SymbolTable.getSymbol("Symbols.z13673"); // placeholder
    public static SymbolAtom z13677 = SymbolTable.getSymbol("Symbols.z13677"); // placeholder
    public static SymbolAtom z13697 = SymbolTable.getSymbol("Symbols.z13697"); // placeholder
    public static SymbolAtom z13699 = SymbolTable.getSymbol("Symbols.z13699"); // placeholder
    public static SymbolAtom z13725 = SymbolTable.getSymbol("Symbols.z13725"); // placeholder
    public static SymbolAtom z13765 = SymbolTable.getSymbol("Symbols.z13765"); // placeholder
  }
}
