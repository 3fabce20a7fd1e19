// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
  public partial class Markers {
    public static SymbolAtom ClosingMarker = SymbolTable.getSymbol("Markers.ClosingMarker"); // placeholder
    public static SymbolAtom DefaultValue = SymbolTable.getSymbol("Markers.DefaultValue"); // placeholder
    public static SymbolAtom FirstMarker = SymbolTable.getSymbol("Markers.FirstMarker"); // placeholder
    public static SymbolAtom LeftMarker = SymbolTable.getSymbol("Markers.LeftMarker"); // placeholder
    public static SymbolAtom OpeningMarker = SymbolTable.getSymbol("Markers.OpeningMarker"); // placeholder
    public static SymbolAtom ParamsMovedText = SymbolTable.getSymbol("Markers.ParamsMovedText"); // placeholder
    public static SymbolAtom RightMarker = SymbolTable.getSymbol("Markers.RightMarker"); // placeholder
    public static SymbolAtom SecondMarker = SymbolTable.getSymbol("Markers.SecondMarker"); // placeholder
    public static SymbolAtom TrueFlag = SymbolTable.getSymbol("Markers.TrueFlag"); // placeholder
    public static SymbolAtom WarningDetail = SymbolTable.getSymbol("Markers.WarningDetail"); // placeholder
    public static SymbolAtom WarningPrefix = SymbolTable.getSymbol("Markers.WarningPrefix"); // placeholder
    public static SymbolAtom m11484 = SymbolTable.getSymbol("Markers.m11484"); // placeholder
    public static Compound m11724 = null;
    public static SymbolAtom m11892 = SymbolTable.getSymbol("Markers.m11892"); // placeholder
    public static SymbolAtom m11894 = SymbolTable.getSymbol("Markers.m11894"); // placeholder
    public static SymbolAtom m11896 = SymbolTable.getSymbol("Markers.m11896"); // placeholder
    public static SymbolAtom m11898 = SymbolTable.getSymbol("Markers.m11898"); // placeholder
    public static SymbolAtom m12016 = SymbolTable.getSymbol("Markers.m12016"); // placeholder
    public static SymbolAtom m12022 = SymbolTable.getSymbol("Markers.m12022"); // placeholder
    public static SymbolAtom m12034 = SymbolTable.getSymbol("Markers.m12034"); // placeholder
    public static SymbolAtom m12036 = SymbolTable.getSymbol("Markers.m12036"); // placeholder
    public static SymbolAtom m12074 = SymbolTable.getSymbol("Markers.m12074"); // placeholder
    public static SymbolAtom m12080 = SymbolTable.getSymbol("Markers.m12080"); // placeholder
    public static SymbolAtom m12118 = SymbolTable.getSymbol("Markers.m12118"); // placeholder
    public static SymbolAtom m12120 = SymbolTable.getSymbol("Markers.m12120"); // placeholder
    public static SymbolAtom m12254 = SymbolTable.getSymbol("Markers.m12254"); // placeholder
    public static Compound m12258 = null;
    public static Compound m12260 = null;
    public static SymbolAtom m12262 = SymbolTable.getSymbol("Markers.m12262"); // placeholder
    public static SymbolAtom m12264 = SymbolTable.getSymbol("Markers.m12264"); // placeholder
    public static SymbolAtom m12266 = SymbolTable.getSymbol("Markers.m12266"); // placeholder
    public static Compound m12268 = null;
    public static Compound m12300 = null;
    public static Compound m12302 = null;
    public static SymbolAtom m12304 = SymbolTable.getSymbol("Markers.m12304"); // placeholder
    public static SymbolAtom m12306 = SymbolTable.getSymbol("Markers.m12306"); // placeholder
    public static Compound m12308 = null;
    public static Compound m12310 = null;
    public static Compound m12312 = null;
    public static SymbolAtom z111327 = SymbolTable.getSymbol("Markers.z111327"); // placeholder
    public static SymbolAtom z111485 = SymbolTable.getSymbol("Markers.z111485"); // placeholder
    public static SymbolAtom z111693 = SymbolTable.getSymbol("Markers.z111693"); // placeholder
    public static SymbolAtom z111793 = SymbolTable.getSymbol("Markers.z111793"); // placeholder
    public static SymbolAtom z111891 = SymbolTable.getSymbol("Markers.z111891"); // placeholder
    public static SymbolAtom z111893 = SymbolTable.getSymbol("Markers.z111893"); // placeholder
    public static SymbolAtom z111895 = SymbolTable.getSymbol("Markers.z111895"); // placeholder
    public static SymbolAtom z111897 = SymbolTable.getSymbol("Markers.z111897"); // placeholder
    public static SymbolAtom z112003 = SymbolTable.getSymbol("Markers.z112003"); // placeholder
    public static SymbolAtom z112023 = SymbolTable.getSymbol("Markers.z112023"); // placeholder
    public static SymbolAtom z112029 = SymbolTable.getSymbol("Markers.z112029"); // placeholder
    public static SymbolAtom z112031 = SymbolTable.getSymbol("Markers.z112031"); // placeholder
    public static SymbolAtom z112035 = SymbolTable.getSymbol("Markers.z112035"); // placeholder
    public static SymbolAtom z112057 = SymbolTable.getSymbol("Markers.z112057"); // placeholder
    public static SymbolAtom z112081 = SymbolTable.getSymbol("Markers.z112081"); // placeholder
    public static SymbolAtom z112119 = SymbolTable.getSymbol("Markers.z112119"); // placeholder
    public static SymbolAtom z112255 = SymbolTable.getSymbol("Markers.z112255"); // placeholder
    public static SymbolAtom z112257 = SymbolTable.getSymbol("Markers.z112257"); // placeholder
    public static SymbolAtom z112261 = SymbolTable.getSymbol("Markers.z112261"); // placeholder
    public static SymbolAtom z112265 = SymbolTable.getSymbol("Markers.z112265"); // placeholder
    public static SymbolAtom z112267 = SymbolTable.getSymbol("Markers.z112267"); // placeholder
    public static SymbolAtom z112299 = SymbolTable.getSymbol("Markers.z112299"); // placeholder
    public static SymbolAtom z112301 = SymbolTable.getSymbol("Markers.z112301"); // placeholder
    public static SymbolAtom z112305 = SymbolTable.getSymbol("Markers.z112305"); // placeholder
    public static SymbolAtom z112307 = SymbolTable.getSymbol("Markers.z112307"); // placeholder
    public static SymbolAtom z112309 = SymbolTable.getSymbol("Markers.z112309"); // placeholder
    public static SymbolAtom z112311 = SymbolTable.getSymbol("Markers.z112311"); // placeholder
  }
}
