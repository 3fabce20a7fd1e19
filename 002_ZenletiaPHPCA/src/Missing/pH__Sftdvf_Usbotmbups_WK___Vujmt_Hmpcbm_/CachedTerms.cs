// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Hmpcbm_Wbst_mtq {
  public partial class CachedTerms {
    public static SymbolAtom AliasName1 = SymbolTable.getSymbol("CachedTerms.AliasName1"); // placeholder
    public static SymbolAtom AliasName10 = SymbolTable.getSymbol("CachedTerms.AliasName10"); // placeholder
    public static SymbolAtom AliasName11 = SymbolTable.getSymbol("CachedTerms.AliasName11"); // placeholder
    public static SymbolAtom AliasName12 = SymbolTable.getSymbol("CachedTerms.AliasName12"); // placeholder
    public static SymbolAtom AliasName13 = SymbolTable.getSymbol("CachedTerms.AliasName13"); // placeholder
    public static SymbolAtom AliasName14 = SymbolTable.getSymbol("CachedTerms.AliasName14"); // placeholder
    public static SymbolAtom AliasName15 = SymbolTable.getSymbol("CachedTerms.AliasName15"); // placeholder
    public static SymbolAtom AliasName16 = SymbolTable.getSymbol("CachedTerms.AliasName16"); // placeholder
    public static SymbolAtom AliasName17 = SymbolTable.getSymbol("CachedTerms.AliasName17"); // placeholder
    public static SymbolAtom AliasName18 = SymbolTable.getSymbol("CachedTerms.AliasName18"); // placeholder
    public static SymbolAtom AliasName19 = SymbolTable.getSymbol("CachedTerms.AliasName19"); // placeholder
    public static SymbolAtom AliasName2 = SymbolTable.getSymbol("CachedTerms.AliasName2"); // placeholder
    public static SymbolAtom AliasName20 = SymbolTable.getSymbol("CachedTerms.AliasName20"); // placeholder
    public static SymbolAtom AliasName21 = SymbolTable.getSymbol("CachedTerms.AliasName21"); // placeholder
    public static SymbolAtom AliasName22 = SymbolTable.getSymbol("CachedTerms.AliasName22"); // placeholder
    public static SymbolAtom AliasName23 = SymbolTable.getSymbol("CachedTerms.AliasName23"); // placeholder
    public static SymbolAtom AliasName24 = SymbolTable.getSymbol("CachedTerms.AliasName24"); // placeholder
    public static SymbolAtom AliasName25 = SymbolTable.getSymbol("CachedTerms.AliasName25"); // placeholder
    public static SymbolAtom AliasName3 = SymbolTable.getSymbol("CachedTerms.AliasName3"); // placeholder
    public static SymbolAtom AliasName4 = SymbolTable.getSymbol("CachedTerms.AliasName4"); // placeholder
    public static SymbolAtom AliasName5 = SymbolTable.getSymbol("CachedTerms.AliasName5"); // placeholder
    public static SymbolAtom AliasName6 = SymbolTable.getSymbol("CachedTerms.AliasName6"); // placeholder
    public static SymbolAtom AliasName7 = SymbolTable.getSymbol("CachedTerms.AliasName7"); // placeholder
    public static SymbolAtom AliasName8 = SymbolTable.getSymbol("CachedTerms.AliasName8"); // placeholder
    public static SymbolAtom AliasName9 = SymbolTable.getSymbol("CachedTerms.AliasName9"); // placeholder
    public static Compound AliasPair1 = null;
    public static Compound AliasPair10 = null;
    public static Compound AliasPair11 = null;
    public static Compound AliasPair12 = null;
    public static Compound AliasPair13 = null;
    public static Compound AliasPair14 = null;
    public static Compound AliasPair15 = null;
    public static Compound AliasPair16 = null;
    public static Compound AliasPair17 = null;
    public static Compound AliasPair18 = null;
    public static Compound AliasPair19 = null;
    public static Compound AliasPair2 = null;
    public static Compound AliasPair20 = null;
    public static Compound AliasPair21 = null;
    public static Compound AliasPair22 = null;
    public static Compound AliasPair23 = null;
    public static Compound AliasPair24 = null;
    public static Compound AliasPair25 = null;
    public static Compound AliasPair3 = null;
    public static Compound AliasPair4 = null;
    public static Compound AliasPair5 = null;
    public static Compound AliasPair6 = null;
    public static Compound AliasPair7 = null;
    public static Compound AliasPair8 = null;
    public static Compound AliasPair9 = null;
    public static SymbolAtom AliasTarget1 = SymbolTable.getSymbol("CachedTerms.AliasTarget1"); // placeholder
    public static SymbolAtom AliasTarget10 = SymbolTable.getSymbol("CachedTerms.AliasTarget10"); // placeholder
    public static SymbolAtom AliasTarget11 = SymbolTable.getSymbol("CachedTerms.AliasTarget11"); // placeholder
    public static SymbolAtom AliasTarget12 = SymbolTable.getSymbol("CachedTerms.AliasTarget12"); // placeholder
    public static SymbolAtom AliasTarget13 = SymbolTable.getSymbol("CachedTerms.AliasTarget13"); // placeholder
    public static SymbolAtom AliasTarget14 = SymbolTable.getSymbol("CachedTerms.AliasTarget14"); // placeholder
    public static SymbolAtom AliasTarget15 = SymbolTable.getSymbol("CachedTerms.AliasTarget15"); // placeholder
    public static SymbolAtom AliasTarget16 = SymbolTable.getSymbol("CachedTerms.AliasTarget16"); // placeholder
    public static SymbolAtom AliasTarget18 = SymbolTable.getSymbol("CachedTerms.AliasTarget18"); // placeholder
    public static SymbolAtom AliasTarget19 = SymbolTable.getSymbol("CachedTerms.AliasTarget19"); // placeholder
    public static SymbolAtom AliasTarget2 = SymbolTable.getSymbol("CachedTerms.AliasTarget2"); // placeholder
    public static SymbolAtom AliasTarget20 = SymbolTable.getSymbol("CachedTerms.AliasTarget20"); // placeholder
    public static SymbolAtom AliasTarget21 = SymbolTable.getSymbol("CachedTerms.AliasTarget21"); // placeholder
    public static SymbolAtom AliasTarget22 = SymbolTable.getSymbol("CachedTerms.AliasTarget22"); // placeholder
    public static SymbolAtom AliasTarget23 = SymbolTable.getSymbol("CachedTerms.AliasTarget23"); // placeholder
    public static SymbolAtom AliasTarget24 = SymbolTable.getSymbol("CachedTerms.AliasTarget24"); // placeholder
    public static SymbolAtom AliasTarget25 = SymbolTable.getSymbol("CachedTerms.AliasTarget25"); // placeholder
    public static SymbolAtom AliasTarget3 = SymbolTable.getSymbol("CachedTerms.AliasTarget3"); // placeholder
    public static SymbolAtom AliasTarget4 = SymbolTable.getSymbol("CachedTerms.AliasTarget4"); // placeholder
    public static SymbolAtom AliasTarget5 = SymbolTable.getSymbol("CachedTerms.AliasTarget5"); // placeholder
    public static SymbolAtom AliasTarget6 = SymbolTable.getSymbol("CachedTerms.AliasTarget6"); // placeholder
    public static SymbolAtom AliasTarget9 = SymbolTable.getSymbol("CachedTerms.AliasTarget9"); // placeholder
    public static SymbolAtom ConstantsRenamingStart = SymbolTable.getSymbol("CachedTerms.ConstantsRenamingStart"); // placeholder
    public static Compound CurrentClassRefArgs = null;
    public static SymbolAtom CurrentClassRefId = SymbolTable.getSymbol("CachedTerms.CurrentClassRefId"); // placeholder
    public static SymbolAtom DeclarationsMapsPathValue = SymbolTable.getSymbol("CachedTerms.DeclarationsMapsPathValue"); // placeholder
    public static SymbolAtom StandardMapsPathValue = SymbolTable.getSymbol("CachedTerms.StandardMapsPathValue"); // placeholder
    public static IntegerAtom Zero = new IntegerAtom(0); // FunctionLevel/ClassLevel start: added to and subtracted from (method-declaration SyntaxRuleClosure)
  }
}
