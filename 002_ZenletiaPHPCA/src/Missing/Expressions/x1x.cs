// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.Expressions {
  public partial class x1x {
    public static SymbolAtom m18166 = SymbolTable.getSymbol("x1x.m18166"); // placeholder
    public static SymbolAtom m18168 = SymbolTable.getSymbol("x1x.m18168"); // placeholder
    public static SymbolAtom m18170 = SymbolTable.getSymbol("x1x.m18170"); // placeholder
    public static SymbolAtom m18172 = SymbolTable.getSymbol("x1x.m18172"); // placeholder
    public static SymbolAtom m18174 = SymbolTable.getSymbol("x1x.m18174"); // placeholder
    public static SymbolAtom m18176 = SymbolTable.getSymbol("x1x.m18176"); // placeholder
    public static SymbolAtom m18178 = SymbolTable.getSymbol("x1x.m18178"); // placeholder
    public static SymbolAtom m18180 = SymbolTable.getSymbol("x1x.m18180"); // placeholder
    public static SymbolAtom m18182 = SymbolTable.getSymbol("x1x.m18182"); // placeholder
    public static SymbolAtom m18184 = SymbolTable.getSymbol("x1x.m18184"); // placeholder
    public static SymbolAtom m18186 = SymbolTable.getSymbol("x1x.m18186"); // placeholder
    public static SymbolAtom m18188 = SymbolTable.getSymbol("x1x.m18188"); // placeholder
    public static SymbolAtom m18190 = SymbolTable.getSymbol("x1x.m18190"); // placeholder
    public static SymbolAtom m18192 = SymbolTable.getSymbol("x1x.m18192"); // placeholder
    public static SymbolAtom m18194 = SymbolTable.getSymbol("x1x.m18194"); // placeholder
    public static SymbolAtom m18196 = SymbolTable.getSymbol("x1x.m18196"); // placeholder
    public static SymbolAtom m18198 = SymbolTable.getSymbol("x1x.m18198"); // placeholder
    public static SymbolAtom m18200 = SymbolTable.getSymbol("x1x.m18200"); // placeholder
    public static SymbolAtom m18202 = SymbolTable.getSymbol("x1x.m18202"); // placeholder
    public static SymbolAtom m18204 = SymbolTable.getSymbol("x1x.m18204"); // placeholder
    public static SymbolAtom m18206 = SymbolTable.getSymbol("x1x.m18206"); // placeholder
    public static SymbolAtom m18208 = SymbolTable.getSymbol("x1x.m18208"); // placeholder
    public static SymbolAtom m18210 = SymbolTable.getSymbol("x1x.m18210"); // placeholder
    public static SymbolAtom m18212 = SymbolTable.getSymbol("x1x.m18212"); // placeholder
    public static SymbolAtom m18214 = SymbolTable.getSymbol("x1x.m18214"); // placeholder
    public static SymbolAtom z118167 = SymbolTable.getSymbol("x1x.z118167"); // placeholder
    public static SymbolAtom z118169 = SymbolTable.getSymbol("x1x.z118169"); // placeholder
    public static SymbolAtom z118171 = SymbolTable.getSymbol("x1x.z118171"); // placeholder
    public static SymbolAtom z118173 = SymbolTable.getSymbol("x1x.z118173"); // placeholder
    public static SymbolAtom z118175 = SymbolTable.getSymbol("x1x.z118175"); // placeholder
    public static SymbolAtom z118177 = SymbolTable.getSymbol("x1x.z118177"); // placeholder
    public static SymbolAtom z118179 = SymbolTable.getSymbol("x1x.z118179"); // placeholder
    public static SymbolAtom z118181 = SymbolTable.getSymbol("x1x.z118181"); // placeholder
    public static SymbolAtom z118183 = SymbolTable.getSymbol("x1x.z118183"); // placeholder
    public static SymbolAtom z118185 = SymbolTable.getSymbol("x1x.z118185"); // placeholder
    public static SymbolAtom z118187 = SymbolTable.getSymbol("x1x.z118187"); // placeholder
    public static SymbolAtom z118189 = SymbolTable.getSymbol("x1x.z118189"); // placeholder
    public static SymbolAtom z118191 = SymbolTable.getSymbol("x1x.z118191"); // placeholder
    public static SymbolAtom z118193 = SymbolTable.getSymbol("x1x.z118193"); // placeholder
    public static SymbolAtom z118195 = SymbolTable.getSymbol("x1x.z118195"); // placeholder
    public static SymbolAtom z118197 = SymbolTable.getSymbol("x1x.z118197"); // placeholder
    public static SymbolAtom z118199 = SymbolTable.getSymbol("x1x.z118199"); // placeholder
    public static SymbolAtom z118201 = SymbolTable.getSymbol("x1x.z118201"); // placeholder
    public static SymbolAtom z118203 = SymbolTable.getSymbol("x1x.z118203"); // placeholder
    public static SymbolAtom z118205 = SymbolTable.getSymbol("x1x.z118205"); // placeholder
    public static SymbolAtom z118207 = SymbolTable.getSymbol("x1x.z118207"); // placeholder
    public static SymbolAtom z118209 = SymbolTable.getSymbol("x1x.z118209"); // placeholder
    public static SymbolAtom z118211 = SymbolTable.getSymbol("x1x.z118211"); // placeholder
    public static SymbolAtom z118213 = SymbolTable.getSymbol("x1x.z118213"); // placeholder
    public static SymbolAtom z118215 = SymbolTable.getSymbol("x1x.z118215"); // placeholder
  }
}
