namespace Zenletia.PHPCA.Maps
{
  /// <summary>
  /// The symbol table SymbolOrEmptyClosure reads its marker from (m468.m474), which no file of the
  /// part held. m474 is the callxoperator symbol: a callxoperator call that does not match fails
  /// quietly with the empty stream (002 Closures/FileModule.cs).
  /// </summary>
  [System.Serializable]
  public class m468
  {
    public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m474 = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
  }
}
