/*
 * Holds three static SymbolAtom fields, each set once from SymbolTable.getSymbol when the class is
 * initialized. mainclass binds one of them to the command-line argument list and defines another
 * as a MainClosure. MainClosure.apply compares its expression with the third.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps {
    // " Start Generator UsesCode (K-MetaKablok)".
    // " End Generator UsesCode".
    [Serializable]
    public class EntrySymbols {
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom /*SymbolLiteral*/FooSymbol/*foo*/ = SymbolTable.getSymbol("foo");
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom /*SymbolLiteral*/CommandLineArgumentsSymbol/*command-line-arguments*/ = SymbolTable.getSymbol("*command-line-arguments*");
        /// <summary>
        /// MainClosure.apply returns the empty stream when the expression it is given is this
        /// symbol.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom /*SymbolLiteral*/CallXOperatorSymbol/*callxoperator*/ = SymbolTable.getSymbol("callxoperator");
    }
}
