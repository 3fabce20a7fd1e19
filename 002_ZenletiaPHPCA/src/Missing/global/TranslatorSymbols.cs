// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  public partial class TranslatorSymbols {
    public static SymbolAtom CaseToken = SymbolTable.getSymbol("$case");
    public static SymbolAtom CatchToken = SymbolTable.getSymbol("$catch");
    public static SymbolAtom ClassDeclToken = SymbolTable.getSymbol("$class-decl");
    public static SymbolAtom Clone = SymbolTable.getSymbol("TranslatorSymbols.Clone"); // placeholder
    public static SymbolAtom DoToken = SymbolTable.getSymbol("$do");
    public static SymbolAtom EmbeddedComments = SymbolTable.getSymbol("TranslatorSymbols.EmbeddedComments"); // placeholder
    public static SymbolAtom EmbeddedCommentsToken = SymbolTable.getSymbol("$embedded-comments");
    public static SymbolAtom Expression = SymbolTable.getSymbol("TranslatorSymbols.Expression"); // placeholder
    public static SymbolAtom FinallyToken = SymbolTable.getSymbol("$finally");
    public static SymbolAtom ForToken = SymbolTable.getSymbol("$for");
    public static SymbolAtom GetEmbeddedComments = SymbolTable.getSymbol("TranslatorSymbols.GetEmbeddedComments"); // placeholder
    public static SymbolAtom IfToken = SymbolTable.getSymbol("$if");
    public static SymbolAtom MethodDeclToken = SymbolTable.getSymbol("$method-decl");
    public static SymbolAtom MyType = SymbolTable.getSymbol("TranslatorSymbols.MyType"); // placeholder
    public static SymbolAtom Myself = SymbolTable.getSymbol("TranslatorSymbols.Myself"); // placeholder
    public static SymbolAtom Segment = SymbolTable.getSymbol("TranslatorSymbols.Segment"); // placeholder
    public static SymbolAtom Self = SymbolTable.getSymbol("TranslatorSymbols.Self"); // placeholder
    public static SymbolAtom SetEmbeddedComments = SymbolTable.getSymbol("TranslatorSymbols.SetEmbeddedComments"); // placeholder
    public static SymbolAtom SwitchToken = SymbolTable.getSymbol("$switch");
    public static SymbolAtom TSelf = SymbolTable.getSymbol("TranslatorSymbols.TSelf"); // placeholder
    public static SymbolAtom ToType = SymbolTable.getSymbol("TranslatorSymbols.ToType"); // placeholder
    public static SymbolAtom Trans = SymbolTable.getSymbol("TranslatorSymbols.Trans"); // placeholder
    public static SymbolAtom TryToken = SymbolTable.getSymbol("$try");
    public static SymbolAtom Values = SymbolTable.getSymbol("TranslatorSymbols.Values"); // placeholder
    public static SymbolAtom VjSwitchLabel = SymbolTable.getSymbol("vj-switch-label");
    public static SymbolAtom WhileToken = SymbolTable.getSymbol("$while");
  }
