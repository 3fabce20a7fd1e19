// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
  public partial class RuleLiterals {
    public static SymbolAtom ArrayTypeName = SymbolTable.getSymbol("RuleLiterals.ArrayTypeName"); // placeholder
    public static Compound FirstMemberArgs = null;
    public static SymbolAtom FirstMemberName = SymbolTable.getSymbol("RuleLiterals.FirstMemberName"); // placeholder
    public static SymbolAtom FlowControlEntry = SymbolTable.getSymbol("RuleLiterals.FlowControlEntry"); // placeholder
    public static SymbolAtom FlowControlMarker = SymbolTable.getSymbol("RuleLiterals.FlowControlMarker"); // placeholder
    public static SymbolAtom ForeachStackEntry = SymbolTable.getSymbol("RuleLiterals.ForeachStackEntry"); // placeholder
    public static SymbolAtom FunctionQuote = SymbolTable.getSymbol("RuleLiterals.FunctionQuote"); // placeholder
    public static SymbolAtom MessageHead = SymbolTable.getSymbol("RuleLiterals.MessageHead"); // placeholder
    public static SymbolAtom MessageMiddle = SymbolTable.getSymbol("RuleLiterals.MessageMiddle"); // placeholder
    public static SymbolAtom NewVarPrefix = SymbolTable.getSymbol("RuleLiterals.NewVarPrefix"); // placeholder
    public static SymbolAtom One = SymbolTable.getSymbol("RuleLiterals.One"); // placeholder
    public static SymbolAtom Primitive = SymbolTable.getSymbol("RuleLiterals.Primitive"); // placeholder
    public static SymbolAtom RenameMarker = SymbolTable.getSymbol("RuleLiterals.RenameMarker"); // placeholder
    public static Compound SecondMemberArgs = null;
    public static SymbolAtom SecondMemberName = SymbolTable.getSymbol("RuleLiterals.SecondMemberName"); // placeholder
    public static SymbolAtom SegmentOffset = SymbolTable.getSymbol("RuleLiterals.SegmentOffset"); // placeholder
    public static Compound SingleMemberArgs = null;
    public static SymbolAtom SingleMemberName = SymbolTable.getSymbol("RuleLiterals.SingleMemberName"); // placeholder
    public static SymbolAtom WhileCaption = SymbolTable.getSymbol("RuleLiterals.WhileCaption"); // placeholder
    public static SymbolAtom WhileTag = SymbolTable.getSymbol("RuleLiterals.WhileTag"); // placeholder
    public static SymbolAtom z114251 = SymbolTable.getSymbol("RuleLiterals.z114251"); // placeholder
  }
}
