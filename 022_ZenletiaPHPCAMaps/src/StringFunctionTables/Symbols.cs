namespace Zenletia.PHPCA.Maps.StringFunctionTables
{
   using Zenletia.Kablok.Runtime.parser;
   using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
   /// <summary>
   /// The symbol table dummypackage_dummyclass_strstr reads (Symbols.mNN / zNNN), which no file of
   /// the part held. The texts are read off their use in strstr: m8 the pattern variable, z125 the
   /// functor checked, m20/z121/m22 the three bound call elements, m36 the pre-stats call, z1113 and
   /// z1645 the warning (print-warning logm-...), m646 the type test on the haystack, and the
   /// result (z1647 (m648 (z141 (m42 (m48 p1) "IndexOf") (z147 (m48 p2))) -1) (z141 ...) "") is
   /// "h.IndexOf(n) != -1 ? h.Substring(h.IndexOf(n)) : """.
   /// </summary>
   [System.Serializable]
   public class Symbols
   {
      public static SymbolAtom m8 = SymbolTable.getSymbol("expression");
      public static SymbolAtom z125 = SymbolTable.getSymbol("$call");
      public static SymbolAtom m20 = SymbolTable.getSymbol("b");
      public static SymbolAtom z121 = SymbolTable.getSymbol("p1");
      public static SymbolAtom m22 = SymbolTable.getSymbol("p2");
      public static SymbolAtom m36 = SymbolTable.getSymbol("maps-add-pre-stats");
      public static SymbolAtom z1113 = SymbolTable.getSymbol("print-warning");
      public static SymbolAtom z1645 = SymbolTable.getSymbol("logm-different-behavior-1001");
      public static SymbolAtom m646 = SymbolTable.getSymbol("number?");
      public static SymbolAtom z1647 = SymbolTable.getSymbol("%?");
      public static SymbolAtom m648 = SymbolTable.getSymbol("%!=");
      public static SymbolAtom z141 = SymbolTable.getSymbol("%call");
      public static SymbolAtom m42 = SymbolTable.getSymbol("%dot");
      public static SymbolAtom z147 = SymbolTable.getSymbol("%param");
      public static SymbolAtom m48 = SymbolTable.getSymbol("%paren");
   }
}
