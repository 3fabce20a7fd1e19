// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  public partial class ResourceStrings {
    public static Compound ArgsListCache = null;
    public static SymbolAtom ArgsListItem = SymbolTable.getSymbol("ResourceStrings.ArgsListItem"); // placeholder
  }
