/*
 * Holds the symbol atoms that the translation rules look up, an empty RuleDefaults class, and a
 * loader. The loader's initialize constructs the rule properties with the same environment and
 * globals. ConditionProperty's constructor defines it in that environment under the tliteral
 * symbol.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_UMboh_UJMboh_mtq
{
    [System.Serializable]
    public class TranslationSymbols
    {
        public static SymbolAtom CommentStatementSymbol = SymbolTable.getSymbol("vj-comment-statement");
        public static SymbolAtom StatementSymbol = SymbolTable.getSymbol("vj-statement");
        public static SymbolAtom ExpressionSymbol = SymbolTable.getSymbol("vj-expression");
        /// <summary>
        /// Together with string? and number?, these are looked up in the environment at match time,
        /// so each must be bound to an applicable procedure there.
        /// </summary>
        public static SymbolAtom BooleanPredicateSymbol = SymbolTable.getSymbol("boolean?");
        public static SymbolAtom ControlStatementSymbol = SymbolTable.getSymbol("vj-control-statement");
        public static SymbolAtom ClassDeclSymbol = SymbolTable.getSymbol("vj-class-decl");
        public static SymbolAtom BodyDeclSymbol = SymbolTable.getSymbol("vj-body-decl");
        public static SymbolAtom ParamDeclSymbol = SymbolTable.getSymbol("vj-param-decl");
        public static SymbolAtom ErrorStatementSymbol = SymbolTable.getSymbol("vj-error-statement");
        public static SymbolAtom EwiCommentSymbol = SymbolTable.getSymbol("vj-ewi-comment");
        public static SymbolAtom BlockSymbol = SymbolTable.getSymbol("vj-block");
        public static SymbolAtom TypeSymbol = SymbolTable.getSymbol("vj-type");
        public static SymbolAtom SwitchLabelSymbol = SymbolTable.getSymbol("vj-switch-label");
        /// <summary>
        /// The name under which ConditionProperty defines itself in the environment.
        /// </summary>
        public static SymbolAtom TLiteralSymbol = SymbolTable.getSymbol("tliteral");
        public static SymbolAtom TLangSymbol = SymbolTable.getSymbol("tlang");
        public static SymbolAtom StringPredicateSymbol = SymbolTable.getSymbol("string?");
        public static SymbolAtom TrLangSymbol = SymbolTable.getSymbol("trlang");
        /// <summary>
        /// The variable that ConditionProperty binds the candidate expression to and passes to each
        /// predicate.
        /// </summary>
        public static SymbolAtom VariableSymbol = SymbolTable.getSymbol("x");
        public static SymbolAtom NumberPredicateSymbol = SymbolTable.getSymbol("number?");
    }//class TranslationSymbols

    [System.Serializable]
    public class RuleDefaults
    {
    }//class RuleDefaults

    [System.Serializable]
    public class RuleSetLoader : FileBase
    {
        /// <summary>
        /// Constructs ConditionProperty, UnionTypeProperty and TypeCheckProperty in this order with
        /// the same env and globals, discarding the results of forceAllSolutions. It returns 1 in
        /// every case.
        /// </summary>
        public int initialize(Environment env, Globals globals)
        {
            Compound.nil.forceAllSolutions();
            new ConditionProperty(env, globals).forceAllSolutions();
            new UnionTypeProperty(env, globals).forceAllSolutions();
            new TypeCheckProperty(env, globals).forceAllSolutions();
            return 1;
        }
    }//class RuleSetLoader
}
