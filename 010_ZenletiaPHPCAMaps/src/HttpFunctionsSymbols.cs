namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_IuuqGvodujpot_Sfmfbtf_IuuqGvodujpot_nmtq
{
  using Zenletia.Kablok.Runtime.parser;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  /// <summary>
  /// The symbol table every file of dummypackage_dummyclass_header imports, which no file of the
  /// part held. Texts are read off their use: m8 the pattern variable, m24 the functor checked,
  /// m20/z121 the two-element form (b p), m20/m36/z137/z141 the longer forms (b p1 p2 p3),
  /// m26 the pre-stats call (with no argument or with one add-support form), z177 the flag that
  /// picks the qualified target (m74.m76.z169.m) over the short one (z169.m), z197 the assignment
  /// of p3 to z169.m98, z129/m30/m12 the call, dot and id forms of the rewritten code.
  /// The texts of z183, z187, m66, z167, m82, z135 and the string atoms are guesses from their role.
  /// </summary>
  [System.Serializable]
  public class xxxx
  {
    public static SymbolAtom m8 = SymbolTable.getSymbol("expression");
    public static SymbolAtom m24 = SymbolTable.getSymbol("$call");
    public static SymbolAtom m20 = SymbolTable.getSymbol("b");
    public static SymbolAtom z121 = SymbolTable.getSymbol("p");
    public static SymbolAtom m36 = SymbolTable.getSymbol("p1");
    public static SymbolAtom z137 = SymbolTable.getSymbol("p2");
    public static SymbolAtom z141 = SymbolTable.getSymbol("p3");
    public static SymbolAtom m26 = SymbolTable.getSymbol("maps-add-pre-stats");
    public static SymbolAtom m66 = SymbolTable.getSymbol("add-support");
    public static SymbolAtom z167 = SymbolTable.getSymbol("supp-httpsupport");
    public static SymbolAtom z177 = SymbolTable.getSymbol("*inside-class*");
    public static SymbolAtom z183 = SymbolTable.getSymbol("string?");
    public static SymbolAtom z187 = SymbolTable.getSymbol("remove-expression");
    public static SymbolAtom z129 = SymbolTable.getSymbol("%call");
    public static SymbolAtom m30 = SymbolTable.getSymbol("%dot");
    public static SymbolAtom m12 = SymbolTable.getSymbol("%id");
    public static SymbolAtom m34 = SymbolTable.getSymbol("%param");
    public static SymbolAtom z135 = SymbolTable.getSymbol("tostring");
    public static SymbolAtom m82 = SymbolTable.getSymbol("%paren");
    public static SymbolAtom z197 = SymbolTable.getSymbol("%=");
  }
  /// <summary>
  /// Compound and string constants of the same package; the compounds are built on first use by
  /// the rules (m70 = (z169), z175 = (m74)).
  /// </summary>
  [System.Serializable]
  public class xxxxx
  {
    public static Compound m70 = null;
    public static Compound z175 = null;
    public static StringAtom m68 = new StringAtom("HttpSupport");
    public static StringAtom m74 = new StringAtom("HttpContext");
    public static StringAtom m76 = new StringAtom("Current");
    public static StringAtom z169 = new StringAtom("Response");
    public static StringAtom z171 = new StringAtom("AddHeader");
    public static StringAtom z181 = new StringAtom("AppendHeader");
    public static StringAtom m72 = new StringAtom(":");
    public static StringAtom m98 = new StringAtom("StatusCode");
  }
}
