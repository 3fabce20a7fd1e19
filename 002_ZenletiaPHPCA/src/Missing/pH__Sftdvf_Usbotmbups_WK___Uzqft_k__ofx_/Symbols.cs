// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__ofx_dbmmt_mtq {
  public partial class Symbols {
    public static SymbolAtom clogic_nil = SymbolTable.getSymbol("Symbols.clogic_nil"); // placeholder
    public static SymbolAtom m12334 = SymbolTable.getSymbol("Symbols.m12334"); // placeholder
    public static SymbolAtom m12336 = SymbolTable.getSymbol("Symbols.m12336"); // placeholder
    public static SymbolAtom m12340 = SymbolTable.getSymbol("Symbols.m12340"); // placeholder
    public static SymbolAtom m12344 = SymbolTable.getSymbol("Symbols.m12344"); // placeholder
    public static SymbolAtom m12350 = SymbolTable.getSymbol("Symbols.m12350"); // placeholder
    public static SymbolAtom m12354 = SymbolTable.getSymbol("Symbols.m12354"); // placeholder
    public static SymbolAtom m12360 = SymbolTable.getSymbol("Symbols.m12360"); // placeholder
    public static SymbolAtom m12364 = SymbolTable.getSymbol("Symbols.m12364"); // placeholder
    public static SymbolAtom m12370 = SymbolTable.getSymbol("Symbols.m12370"); // placeholder
    public static SymbolAtom m12374 = SymbolTable.getSymbol("Symbols.m12374"); // placeholder
    public static SymbolAtom m12386 = SymbolTable.getSymbol("Symbols.m12386"); // placeholder
    public static SymbolAtom m12396 = SymbolTable.getSymbol("Symbols.m12396"); // placeholder
    public static SymbolAtom m12408 = SymbolTable.getSymbol("Symbols.m12408"); // placeholder
    public static SymbolAtom m12410 = SymbolTable.getSymbol("Symbols.m12410"); // placeholder
    public static SymbolAtom m12428 = SymbolTable.getSymbol("Symbols.m12428"); // placeholder
    public static SymbolAtom m12432 = SymbolTable.getSymbol("Symbols.m12432"); // placeholder
    public static SymbolAtom m12440 = SymbolTable.getSymbol("Symbols.m12440"); // placeholder
    public static SymbolAtom m12442 = SymbolTable.getSymbol("Symbols.m12442"); // placeholder
    public static SymbolAtom m12454 = SymbolTable.getSymbol("Symbols.m12454"); // placeholder
    public static SymbolAtom m12456 = SymbolTable.getSymbol("Symbols.m12456"); // placeholder
    public static SymbolAtom m12460 = SymbolTable.getSymbol("Symbols.m12460"); // placeholder
    public static SymbolAtom m12464 = SymbolTable.getSymbol("Symbols.m12464"); // placeholder
    public static SymbolAtom m12468 = SymbolTable.getSymbol("Symbols.m12468"); // placeholder
    public static SymbolAtom m12474 = SymbolTable.getSymbol("Symbols.m12474"); // placeholder
    public static SymbolAtom m12486 = SymbolTable.getSymbol("Symbols.m12486"); // placeholder
    public static SymbolAtom m12488 = SymbolTable.getSymbol("Symbols.m12488"); // placeholder
    public static SymbolAtom m12490 = SymbolTable.getSymbol("Symbols.m12490"); // placeholder
    public static SymbolAtom m12492 = SymbolTable.getSymbol("Symbols.m12492"); // placeholder
    public static SymbolAtom m12494 = SymbolTable.getSymbol("Symbols.m12494"); // placeholder
    public static SymbolAtom m12496 = SymbolTable.getSymbol("Symbols.m12496"); // placeholder
    public static SymbolAtom m12498 = SymbolTable.getSymbol("Symbols.m12498"); // placeholder
    public static SymbolAtom m12500 = SymbolTable.getSymbol("Symbols.m12500"); // placeholder
    public static SymbolAtom m12512 = SymbolTable.getSymbol("Symbols.m12512"); // placeholder
    public static SymbolAtom m12516 = SymbolTable.getSymbol("Symbols.m12516"); // placeholder
    public static SymbolAtom m12520 = SymbolTable.getSymbol("Symbols.m12520"); // placeholder
    public static SymbolAtom z112333 = SymbolTable.getSymbol("Symbols.z112333"); // placeholder
    public static SymbolAtom z112337 = SymbolTable.getSymbol("Symbols.z112337"); // placeholder
    public static SymbolAtom z112341 = SymbolTable.getSymbol("Symbols.z112341"); // placeholder
    public static SymbolAtom z112345 = SymbolTable.getSymbol("Symbols.z112345"); // placeholder
    public static SymbolAtom z112347 = SymbolTable.getSymbol("Symbols.z112347"); // placeholder
    public static SymbolAtom z112351 = SymbolTable.getSymbol("Symbols.z112351"); // placeholder
    public static SymbolAtom z112355 = SymbolTable.getSymbol("Symbols.z112355"); // placeholder
    public static SymbolAtom z112359 = SymbolTable.getSymbol("Symbols.z112359"); // placeholder
    public static SymbolAtom z112367 = SymbolTable.getSymbol("Symbols.z112367"); // placeholder
    public static SymbolAtom z112369 = SymbolTable.getSymbol("Symbols.z112369"); // placeholder
    public static SymbolAtom z112373 = SymbolTable.getSymbol("Symbols.z112373"); // placeholder
    public static SymbolAtom z112387 = SymbolTable.getSymbol("Symbols.z112387"); // placeholder
    public static SymbolAtom z112393 = SymbolTable.getSymbol("Symbols.z112393"); // placeholder
    public static SymbolAtom z112397 = SymbolTable.getSymbol("Symbols.z112397"); // placeholder
    public static SymbolAtom z112407 = SymbolTable.getSymbol("Symbols.z112407"); // placeholder
    public static SymbolAtom z112409 = SymbolTable.getSymbol("Symbols.z112409"); // placeholder
    public static SymbolAtom z112417 = SymbolTable.getSymbol("Symbols.z112417"); // placeholder
    public static SymbolAtom z112421 = SymbolTable.getSymbol("Symbols.z112421"); // placeholder
    public static SymbolAtom z112425 = SymbolTable.getSymbol("Symbols.z112425"); // placeholder
    public static SymbolAtom z112431 = SymbolTable.getSymbol("Symbols.z112431"); // placeholder
    public static SymbolAtom z112433 = SymbolTable.getSymbol("Symbols.z112433"); // placeholder
    public static SymbolAtom z112437 = SymbolTable.getSymbol("Symbols.z112437"); // placeholder
    public static SymbolAtom z112441 = SymbolTable.getSymbol("Symbols.z112441"); // placeholder
    public static SymbolAtom z112445 = SymbolTable.getSymbol("Symbols.z112445"); // placeholder
    public static SymbolAtom z112453 = SymbolTable.getSymbol("Symbols.z112453"); // placeholder
    public static SymbolAtom z112455 = SymbolTable.getSymbol("Symbols.z112455"); // placeholder
    public static SymbolAtom z112457 = SymbolTable.getSymbol("Symbols.z112457"); // placeholder
    public static SymbolAtom z112467 = SymbolTable.getSymbol("Symbols.z112467"); // placeholder
    public static SymbolAtom z112487 = SymbolTable.getSymbol("Symbols.z112487"); // placeholder
    public static SymbolAtom z112489 = SymbolTable.getSymbol("Symbols.z112489"); // placeholder
    public static SymbolAtom z112493 = SymbolTable.getSymbol("Symbols.z112493"); // placeholder
    public static SymbolAtom z112495 = SymbolTable.getSymbol("Symbols.z112495"); // placeholder
    public static SymbolAtom z112497 = SymbolTable.getSymbol("Symbols.z112497"); // placeholder
    public static SymbolAtom z112499 = SymbolTable.getSymbol("Symbols.z112499"); // placeholder
    public static SymbolAtom z112501 = SymbolTable.getSymbol("Symbols.z112501"); // placeholder
    public static SymbolAtom z112507 = SymbolTable.getSymbol("Symbols.z112507"); // placeholder
    public static SymbolAtom z112511 = SymbolTable.getSymbol("Symbols.z112511"); // placeholder
    public static SymbolAtom z112515 = SymbolTable.getSymbol("Symbols.z112515"); // placeholder
    public static SymbolAtom z112521 = SymbolTable.getSymbol("Symbols.z112521"); // placeholder
  }
}
