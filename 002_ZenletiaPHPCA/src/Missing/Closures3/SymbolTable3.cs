// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.Closures3 {
  public partial class SymbolTable3 {
    public static SymbolAtom AnalysisFile = SymbolTable.getSymbol("SymbolTable3.AnalysisFile"); // placeholder
    public static SymbolAtom Error = SymbolTable.getSymbol("SymbolTable3.Error"); // placeholder
    public static SymbolAtom ErrorWithMessage = SymbolTable.getSymbol("SymbolTable3.ErrorWithMessage"); // placeholder
    public static SymbolAtom Exit = SymbolTable.getSymbol("SymbolTable3.Exit"); // placeholder
    public static SymbolAtom Fail = SymbolTable.getSymbol("fail");
    public static SymbolAtom Format = SymbolTable.getSymbol("SymbolTable3.Format"); // placeholder
    public static SymbolAtom MainProgram = SymbolTable.getSymbol("SymbolTable3.MainProgram"); // placeholder
    public static SymbolAtom Message = SymbolTable.getSymbol("message");
    public static SymbolAtom Now = SymbolTable.getSymbol("SymbolTable3.Now"); // placeholder
    public static SymbolAtom OpenOutputFile = SymbolTable.getSymbol("SymbolTable3.OpenOutputFile"); // placeholder
    public static SymbolAtom Result = SymbolTable.getSymbol("SymbolTable3.Result"); // placeholder
    public static SymbolAtom ResultsFile = SymbolTable.getSymbol("SymbolTable3.ResultsFile"); // placeholder
    public static SymbolAtom RunProgram = SymbolTable.getSymbol("SymbolTable3.RunProgram"); // placeholder
    public static SymbolAtom RuntimeClock = SymbolTable.getSymbol("SymbolTable3.RuntimeClock"); // placeholder
    public static SymbolAtom SummaryFile = SymbolTable.getSymbol("SymbolTable3.SummaryFile"); // placeholder
    public static SymbolAtom TimeInit = SymbolTable.getSymbol("SymbolTable3.TimeInit"); // placeholder
    public static SymbolAtom TimeRuntime = SymbolTable.getSymbol("SymbolTable3.TimeRuntime"); // placeholder
    public static SymbolAtom m138 = SymbolTable.getSymbol("SymbolTable3.m138"); // placeholder
    public static SymbolAtom m144 = SymbolTable.getSymbol("SymbolTable3.m144"); // placeholder
    public static SymbolAtom m148 = SymbolTable.getSymbol("SymbolTable3.m148"); // placeholder
    public static SymbolAtom m150 = SymbolTable.getSymbol("SymbolTable3.m150"); // placeholder
    public static SymbolAtom m152 = SymbolTable.getSymbol("SymbolTable3.m152"); // placeholder
    public static SymbolAtom m156 = SymbolTable.getSymbol("SymbolTable3.m156"); // placeholder
    public static SymbolAtom m158 = SymbolTable.getSymbol("SymbolTable3.m158"); // placeholder
    public static SymbolAtom m160 = SymbolTable.getSymbol("SymbolTable3.m160"); // placeholder
    public static SymbolAtom m164 = SymbolTable.getSymbol("SymbolTable3.m164"); // placeholder
    public static SymbolAtom m168 = SymbolTable.getSymbol("SymbolTable3.m168"); // placeholder
    public static SymbolAtom m192 = SymbolTable.getSymbol("SymbolTable3.m192"); // placeholder
    public static SymbolAtom m198 = SymbolTable.getSymbol("SymbolTable3.m198"); // placeholder
    public static SymbolAtom m204 = SymbolTable.getSymbol("SymbolTable3.m204"); // placeholder
    public static SymbolAtom m208 = SymbolTable.getSymbol("SymbolTable3.m208"); // placeholder
    public static SymbolAtom m210 = SymbolTable.getSymbol("SymbolTable3.m210"); // placeholder
    public static SymbolAtom m212 = SymbolTable.getSymbol("SymbolTable3.m212"); // placeholder
    public static SymbolAtom m214 = SymbolTable.getSymbol("SymbolTable3.m214"); // placeholder
    public static SymbolAtom m218 = SymbolTable.getSymbol("SymbolTable3.m218"); // placeholder
    public static SymbolAtom m226 = SymbolTable.getSymbol("SymbolTable3.m226"); // placeholder
    public static SymbolAtom m234 = SymbolTable.getSymbol("SymbolTable3.m234"); // placeholder
    public static SymbolAtom m260 = SymbolTable.getSymbol("SymbolTable3.m260"); // placeholder
    public static SymbolAtom m262 = SymbolTable.getSymbol("SymbolTable3.m262"); // placeholder
    public static SymbolAtom m268 = SymbolTable.getSymbol("SymbolTable3.m268"); // placeholder
    public static SymbolAtom m288 = SymbolTable.getSymbol("SymbolTable3.m288"); // placeholder
    public static SymbolAtom m292 = SymbolTable.getSymbol("SymbolTable3.m292"); // placeholder
    public static SymbolAtom m298 = SymbolTable.getSymbol("SymbolTable3.m298"); // placeholder
    public static SymbolAtom m300 = SymbolTable.getSymbol("SymbolTable3.m300"); // placeholder
    public static SymbolAtom m310 = SymbolTable.getSymbol("SymbolTable3.m310"); // placeholder
    public static SymbolAtom m318 = SymbolTable.getSymbol("SymbolTable3.m318"); // placeholder
    public static SymbolAtom m326 = SymbolTable.getSymbol("SymbolTable3.m326"); // placeholder
    public static SymbolAtom m342 = SymbolTable.getSymbol("SymbolTable3.m342"); // placeholder
    public static SymbolAtom m348 = SymbolTable.getSymbol("SymbolTable3.m348"); // placeholder
    public static SymbolAtom m362 = SymbolTable.getSymbol("SymbolTable3.m362"); // placeholder
    public static SymbolAtom m370 = SymbolTable.getSymbol("SymbolTable3.m370"); // placeholder
    public static SymbolAtom z1139 = SymbolTable.getSymbol("SymbolTable3.z1139"); // placeholder
    public static SymbolAtom z1145 = SymbolTable.getSymbol("SymbolTable3.z1145"); // placeholder
    public static SymbolAtom z1149 = SymbolTable.getSymbol("SymbolTable3.z1149"); // placeholder
    public static SymbolAtom z1151 = SymbolTable.getSymbol("SymbolTable3.z1151"); // placeholder
    public static SymbolAtom z1155 = SymbolTable.getSymbol("SymbolTable3.z1155"); // placeholder
    public static SymbolAtom z1159 = SymbolTable.getSymbol("SymbolTable3.z1159"); // placeholder
    public static SymbolAtom z1195 = SymbolTable.getSymbol("SymbolTable3.z1195"); // placeholder
    public static SymbolAtom z1201 = SymbolTable.getSymbol("SymbolTable3.z1201"); // placeholder
    public static SymbolAtom z1205 = SymbolTable.getSymbol("SymbolTable3.z1205"); // placeholder
    public static SymbolAtom z1213 = SymbolTable.getSymbol("SymbolTable3.z1213"); // placeholder
    public static SymbolAtom z1217 = SymbolTable.getSymbol("SymbolTable3.z1217"); // placeholder
    public static SymbolAtom z1225 = SymbolTable.getSymbol("SymbolTable3.z1225"); // placeholder
    public static SymbolAtom z1229 = SymbolTable.getSymbol("SymbolTable3.z1229"); // placeholder
    public static SymbolAtom z1233 = SymbolTable.getSymbol("SymbolTable3.z1233"); // placeholder
    public static SymbolAtom z1239 = SymbolTable.getSymbol("SymbolTable3.z1239"); // placeholder
    public static SymbolAtom z1241 = SymbolTable.getSymbol("SymbolTable3.z1241"); // placeholder
    public static SymbolAtom z1251 = SymbolTable.getSymbol("SymbolTable3.z1251"); // placeholder
    public static SymbolAtom z1289 = SymbolTable.getSymbol("SymbolTable3.z1289"); // placeholder
    public static SymbolAtom z1297 = SymbolTable.getSymbol("SymbolTable3.z1297"); // placeholder
    public static SymbolAtom z1299 = SymbolTable.getSymbol("SymbolTable3.z1299"); // placeholder
    public static SymbolAtom z1305 = SymbolTable.getSymbol("SymbolTable3.z1305"); // placeholder
    public static SymbolAtom z1309 = SymbolTable.getSymbol("SymbolTable3.z1309"); // placeholder
    public static SymbolAtom z1311 = SymbolTable.getSymbol("SymbolTable3.z1311"); // placeholder
    public static SymbolAtom z1327 = SymbolTable.getSymbol("SymbolTable3.z1327"); // placeholder
    public static SymbolAtom z1335 = SymbolTable.getSymbol("SymbolTable3.z1335"); // placeholder
    public static SymbolAtom z1337 = SymbolTable.getSymbol("SymbolTable3.z1337"); // placeholder
    public static SymbolAtom z1339 = SymbolTable.getSymbol("SymbolTable3.z1339"); // placeholder
    public static SymbolAtom z1361 = SymbolTable.getSymbol("SymbolTable3.z1361"); // placeholder
    public static SymbolAtom z1363 = SymbolTable.getSymbol("SymbolTable3.z1363"); // placeholder
  }
}
