// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq {
  public partial class KeywordSymbols {
    public static SymbolAtom BuildTableSymbol = SymbolTable.getSymbol("KeywordSymbols.BuildTableSymbol"); // placeholder
    public static SymbolAtom ClosureSymbol0 = SymbolTable.getSymbol("KeywordSymbols.ClosureSymbol0"); // placeholder
    public static SymbolAtom ClosureSymbol1 = SymbolTable.getSymbol("KeywordSymbols.ClosureSymbol1"); // placeholder
    public static SymbolAtom ClosureSymbol2 = SymbolTable.getSymbol("KeywordSymbols.ClosureSymbol2"); // placeholder
    public static SymbolAtom ClosureSymbol3 = SymbolTable.getSymbol("KeywordSymbols.ClosureSymbol3"); // placeholder
    public static SymbolAtom DefinitionSymbol = SymbolTable.getSymbol("KeywordSymbols.DefinitionSymbol"); // placeholder
    public static SymbolAtom FirstArgSymbol = SymbolTable.getSymbol("KeywordSymbols.FirstArgSymbol"); // placeholder
    public static SymbolAtom Keyword1 = SymbolTable.getSymbol("KeywordSymbols.Keyword1"); // placeholder
    public static SymbolAtom Keyword10 = SymbolTable.getSymbol("KeywordSymbols.Keyword10"); // placeholder
    public static SymbolAtom Keyword11 = SymbolTable.getSymbol("KeywordSymbols.Keyword11"); // placeholder
    public static SymbolAtom Keyword2 = SymbolTable.getSymbol("KeywordSymbols.Keyword2"); // placeholder
    public static SymbolAtom Keyword3 = SymbolTable.getSymbol("KeywordSymbols.Keyword3"); // placeholder
    public static SymbolAtom Keyword4 = SymbolTable.getSymbol("KeywordSymbols.Keyword4"); // placeholder
    public static SymbolAtom Keyword5 = SymbolTable.getSymbol("KeywordSymbols.Keyword5"); // placeholder
    public static SymbolAtom Keyword6 = SymbolTable.getSymbol("KeywordSymbols.Keyword6"); // placeholder
    public static SymbolAtom Keyword7 = SymbolTable.getSymbol("KeywordSymbols.Keyword7"); // placeholder
    public static SymbolAtom Keyword8 = SymbolTable.getSymbol("KeywordSymbols.Keyword8"); // placeholder
    public static SymbolAtom KeywordTableSymbol = SymbolTable.getSymbol("KeywordSymbols.KeywordTableSymbol"); // placeholder
    public static SymbolAtom MakeEntrySymbol = SymbolTable.getSymbol("KeywordSymbols.MakeEntrySymbol"); // placeholder
    public static SymbolAtom SecondArgSymbol = SymbolTable.getSymbol("KeywordSymbols.SecondArgSymbol"); // placeholder
    public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("KeywordSymbols.TypeSymbol"); // placeholder
    public static SymbolAtom m9408 = SymbolTable.getSymbol("KeywordSymbols.m9408"); // placeholder
    public static SymbolAtom m9412 = SymbolTable.getSymbol("KeywordSymbols.m9412"); // placeholder
    public static SymbolAtom m9416 = SymbolTable.getSymbol("KeywordSymbols.m9416"); // placeholder
    public static SymbolAtom m9418 = SymbolTable.getSymbol("KeywordSymbols.m9418"); // placeholder
    public static SymbolAtom m9422 = SymbolTable.getSymbol("KeywordSymbols.m9422"); // placeholder
    public static SymbolAtom m9424 = SymbolTable.getSymbol("KeywordSymbols.m9424"); // placeholder
    public static SymbolAtom m9426 = SymbolTable.getSymbol("KeywordSymbols.m9426"); // placeholder
    public static SymbolAtom m9428 = SymbolTable.getSymbol("KeywordSymbols.m9428"); // placeholder
    public static SymbolAtom m9430 = SymbolTable.getSymbol("KeywordSymbols.m9430"); // placeholder
    public static SymbolAtom m9432 = SymbolTable.getSymbol("KeywordSymbols.m9432"); // placeholder
    public static SymbolAtom m9434 = SymbolTable.getSymbol("KeywordSymbols.m9434"); // placeholder
    public static SymbolAtom m9436 = SymbolTable.getSymbol("KeywordSymbols.m9436"); // placeholder
    public static SymbolAtom m9438 = SymbolTable.getSymbol("KeywordSymbols.m9438"); // placeholder
    public static SymbolAtom m9444 = SymbolTable.getSymbol("KeywordSymbols.m9444"); // placeholder
    public static SymbolAtom m9452 = SymbolTable.getSymbol("KeywordSymbols.m9452"); // placeholder
    public static SymbolAtom m9454 = SymbolTable.getSymbol("KeywordSymbols.m9454"); // placeholder
    public static SymbolAtom m9460 = SymbolTable.getSymbol("KeywordSymbols.m9460"); // placeholder
    public static SymbolAtom m9464 = SymbolTable.getSymbol("KeywordSymbols.m9464"); // placeholder
    public static SymbolAtom m9466 = SymbolTable.getSymbol("KeywordSymbols.m9466"); // placeholder
    public static SymbolAtom m9468 = SymbolTable.getSymbol("KeywordSymbols.m9468"); // placeholder
    public static SymbolAtom m9470 = SymbolTable.getSymbol("KeywordSymbols.m9470"); // placeholder
    public static SymbolAtom m9472 = SymbolTable.getSymbol("KeywordSymbols.m9472"); // placeholder
    public static SymbolAtom m9478 = SymbolTable.getSymbol("KeywordSymbols.m9478"); // placeholder
    public static SymbolAtom m9484 = SymbolTable.getSymbol("KeywordSymbols.m9484"); // placeholder
    public static SymbolAtom m9494 = SymbolTable.getSymbol("KeywordSymbols.m9494"); // placeholder
    public static SymbolAtom m9502 = SymbolTable.getSymbol("KeywordSymbols.m9502"); // placeholder
    public static SymbolAtom m9504 = SymbolTable.getSymbol("KeywordSymbols.m9504"); // placeholder
    public static SymbolAtom m9610 = SymbolTable.getSymbol("KeywordSymbols.m9610"); // placeholder
    public static SymbolAtom m9632 = SymbolTable.getSymbol("KeywordSymbols.m9632"); // placeholder
    public static SymbolAtom m9658 = SymbolTable.getSymbol("KeywordSymbols.m9658"); // placeholder
    public static SymbolAtom m9660 = SymbolTable.getSymbol("KeywordSymbols.m9660"); // placeholder
    public static SymbolAtom z19409 = SymbolTable.getSymbol("KeywordSymbols.z19409"); // placeholder
    public static SymbolAtom z19411 = SymbolTable.getSymbol("KeywordSymbols.z19411"); // placeholder
    public static SymbolAtom z19415 = SymbolTable.getSymbol("KeywordSymbols.z19415"); // placeholder
    public static SymbolAtom z19419 = SymbolTable.getSymbol("KeywordSymbols.z19419"); // placeholder
    public static SymbolAtom z19441 = SymbolTable.getSymbol("KeywordSymbols.z19441"); // placeholder
    public static SymbolAtom z19447 = SymbolTable.getSymbol("KeywordSymbols.z19447"); // placeholder
    public static SymbolAtom z19449 = SymbolTable.getSymbol("KeywordSymbols.z19449"); // placeholder
    public static SymbolAtom z19455 = SymbolTable.getSymbol("KeywordSymbols.z19455"); // placeholder
    public static SymbolAtom z19459 = SymbolTable.getSymbol("KeywordSymbols.z19459"); // placeholder
    public static SymbolAtom z19461 = SymbolTable.getSymbol("KeywordSymbols.z19461"); // placeholder
    public static SymbolAtom z19467 = SymbolTable.getSymbol("KeywordSymbols.z19467"); // placeholder
    public static SymbolAtom z19469 = SymbolTable.getSymbol("KeywordSymbols.z19469"); // placeholder
    public static SymbolAtom z19471 = SymbolTable.getSymbol("KeywordSymbols.z19471"); // placeholder
    public static SymbolAtom z19477 = SymbolTable.getSymbol("KeywordSymbols.z19477"); // placeholder
    public static SymbolAtom z19497 = SymbolTable.getSymbol("KeywordSymbols.z19497"); // placeholder
    public static SymbolAtom z19499 = SymbolTable.getSymbol("KeywordSymbols.z19499"); // placeholder
    public static SymbolAtom z19503 = SymbolTable.getSymbol("KeywordSymbols.z19503"); // placeholder
    public static SymbolAtom z19507 = SymbolTable.getSymbol("KeywordSymbols.z19507"); // placeholder
    public static SymbolAtom z19511 = SymbolTable.getSymbol("KeywordSymbols.z19511"); // placeholder
    public static SymbolAtom z19649 = SymbolTable.getSymbol("KeywordSymbols.z19649"); // placeholder
    public static SymbolAtom z19659 = SymbolTable.getSymbol("KeywordSymbols.z19659"); // placeholder
  }
}
