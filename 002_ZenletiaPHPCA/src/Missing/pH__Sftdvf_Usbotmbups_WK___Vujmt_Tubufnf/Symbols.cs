// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition; the texts marked
// "from use" follow what the closures do with them on the statements-control object (RuleRunner.cs).
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq {
  public partial class Symbols {
    public static SymbolAtom m22534 = SymbolTable.getSymbol("Symbols.m22534"); // placeholder
    public static SymbolAtom m22554 = SymbolTable.getSymbol("leading-fields"); // from use (statements-control object)
    public static SymbolAtom m22578 = SymbolTable.getSymbol("segment"); // from use (statements-control object)
    public static SymbolAtom m22588 = SymbolTable.getSymbol("kill-pre&post-stats?"); // from use (statements-control object)
    public static SymbolAtom m22622 = SymbolTable.getSymbol("Symbols.m22622"); // placeholder
    public static SymbolAtom m22628 = SymbolTable.getSymbol("Symbols.m22628"); // placeholder
    public static SymbolAtom m22640 = SymbolTable.getSymbol("rollback-log-instructions?"); // from use (statements-control object)
    public static SymbolAtom m22662 = SymbolTable.getSymbol("segment-rest"); // from use (statements-control object)
    public static SymbolAtom m22668 = SymbolTable.getSymbol("+"); // from use (statements-control object)
    public static SymbolAtom m22680 = SymbolTable.getSymbol("pre-stats"); // from use (statements-control object)
    public static SymbolAtom m22686 = SymbolTable.getSymbol("append-segment"); // from use (statements-control object)
    public static SymbolAtom m22732 = SymbolTable.getSymbol("remove?"); // from use (statements-control object)
    public static SymbolAtom m22746 = SymbolTable.getSymbol("new-stats"); // from use (statements-control object)
    public static SymbolAtom m22782 = SymbolTable.getSymbol("stats"); // from use (statements-control object)
    public static SymbolAtom m22808 = SymbolTable.getSymbol("text"); // from use (statements-control object)
    public static SymbolAtom m22834 = SymbolTable.getSymbol("Symbols.m22834"); // placeholder
    public static SymbolAtom m22836 = SymbolTable.getSymbol("Symbols.m22836"); // placeholder
    public static SymbolAtom m22840 = SymbolTable.getSymbol("Symbols.m22840"); // placeholder
    public static SymbolAtom m22842 = SymbolTable.getSymbol("Symbols.m22842"); // placeholder
    public static SymbolAtom m22942 = SymbolTable.getSymbol("Symbols.m22942"); // placeholder
    public static SymbolAtom m22944 = SymbolTable.getSymbol("Symbols.m22944"); // placeholder
    public static SymbolAtom m22946 = SymbolTable.getSymbol("Symbols.m22946"); // placeholder
    public static SymbolAtom m22954 = SymbolTable.getSymbol("Symbols.m22954"); // placeholder
    public static SymbolAtom m22956 = SymbolTable.getSymbol("Symbols.m22956"); // placeholder
    public static SymbolAtom m22962 = SymbolTable.getSymbol("Symbols.m22962"); // placeholder
    public static SymbolAtom z122533 = SymbolTable.getSymbol("Symbols.z122533"); // placeholder
    public static SymbolAtom z122577 = SymbolTable.getSymbol("blocks-stack"); // from use (statements-control object)
    public static SymbolAtom z122579 = SymbolTable.getSymbol("inhibit-requests-counter"); // from use (statements-control object)
    public static SymbolAtom z122581 = SymbolTable.getSymbol("inhibit-requests?"); // from use (statements-control object)
    public static SymbolAtom z122593 = SymbolTable.getSymbol("commit-log-instruction"); // from use (statements-control object)
    public static SymbolAtom z122599 = SymbolTable.getSymbol("callxoperator"); // from use (statements-control object)
    public static SymbolAtom z122621 = SymbolTable.getSymbol("Symbols.z122621"); // placeholder
    public static SymbolAtom z122631 = SymbolTable.getSymbol("%statements-block"); // from use (statements-control object)
    public static SymbolAtom z122639 = SymbolTable.getSymbol("log-instructions"); // from use (statements-control object)
    public static SymbolAtom z122653 = SymbolTable.getSymbol("rest-blocks"); // from use (statements-control object)
    public static SymbolAtom z122657 = SymbolTable.getSymbol("map-segment"); // from use (statements-control object)
    public static SymbolAtom z122659 = SymbolTable.getSymbol("instruction"); // from use (statements-control object)
    public static SymbolAtom z122697 = SymbolTable.getSymbol("post-stats"); // from use (statements-control object)
    public static SymbolAtom z122717 = SymbolTable.getSymbol("block-kill-stats?"); // from use (statements-control object)
    public static SymbolAtom z122745 = SymbolTable.getSymbol("comment?"); // from use (statements-control object)
    public static SymbolAtom z122831 = SymbolTable.getSymbol("new-log-instruction"); // from use (statements-control object)
    public static SymbolAtom z122841 = SymbolTable.getSymbol("Symbols.z122841"); // placeholder
    public static SymbolAtom z122843 = SymbolTable.getSymbol("Symbols.z122843"); // placeholder
    public static SymbolAtom z122881 = SymbolTable.getSymbol("Symbols.z122881"); // placeholder
    public static SymbolAtom z122945 = SymbolTable.getSymbol("Symbols.z122945"); // placeholder
    public static SymbolAtom z122953 = SymbolTable.getSymbol("Symbols.z122953"); // placeholder
    public static SymbolAtom z122955 = SymbolTable.getSymbol("Symbols.z122955"); // placeholder
    public static SymbolAtom z122957 = SymbolTable.getSymbol("Symbols.z122957"); // placeholder
    public static SymbolAtom z122961 = SymbolTable.getSymbol("Symbols.z122961"); // placeholder
    public static SymbolAtom z122975 = SymbolTable.getSymbol("Symbols.z122975"); // placeholder
  }
}
