/*
 * Obtains the symbol atoms the bootstrap code uses, holding each SymbolAtom returned by
 * SymbolTable.getSymbol in a public static field. The type constructors use these fields as
 * base-constructor arguments, as type tags, and as names for defineVariable, lookupVariable and
 * frame bindings. The string in each call is therefore the name Kablok code must use to reach the
 * matching value. A field's name does not always match its text: OperTypeSymbol holds opertype,
 * while OperatorTypeSymbol holds optype.
 */
namespace PHPTyper.Bootstrap {
  using Zenletia.Kablok.Runtime.parser;
  using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
  using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
  using Zenletia.Kablok.Runtime.evaluator.environments;
  using Zenletia.Kablok.Runtime.evaluator;
  using Zenletia.Kablok.Runtime.evaluator.streams;
  using Zenletia.Kablok.Runtime.matcher;
  using Zenletia.Kablok.Runtime.parser.sexpressions.ordinals;
  //----------------------------
  using System.Windows.Forms;
  using System;
  
  [Serializable]
  public class Symbols {
      /// <summary>
      /// Each getSymbol call runs during static initialization of this class, in field order,
      /// before any field is first read. Changing a string here renames the symbol for every user
      /// of the field, because the constructors read these fields directly.
      /// </summary>
      public static SymbolAtom PredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p");
      /// <summary>
      /// convert-class is a name under which PrimitiveTypesConstructor.execbody binds closure
      /// objects.
      /// </summary>
      public static SymbolAtom ConvertClassSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("convert-class");
      public static SymbolAtom NewClassSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("newclass");
      public static SymbolAtom SetConvertedSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setconverted");
      public static SymbolAtom ConvertedSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("converted");
      public static SymbolAtom BooSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("boo");
      /// <summary>
      /// Names written between asterisks keep the asterisks as part of the symbol text, so lookups
      /// must include them exactly.
      /// </summary>
      public static SymbolAtom LastEvaluatedTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*typer-last-evaluated-type*");
      public static SymbolAtom ExtSymbolTableTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*ext-symboltable-type*");
      public static SymbolAtom ValueSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("v");
      public static SymbolAtom ThrowSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("throw");
      /// <summary>
      /// load-table, count, clear-table and rehash are names under which execbody binds
      /// HashTableStateOperation instances.
      /// </summary>
      public static SymbolAtom LoadTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("load-table");
      /// <summary>
      /// *primitives* names the table produced by applying makehash-equal. It is the first
      /// definition execbody makes.
      /// </summary>
      public static SymbolAtom PrimitivesSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*primitives*");
      public static SymbolAtom CallXOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
      /// <summary>
      /// execbody looks makehash-equal up and applies it rather than defining it, so the
      /// environment must already hold a binding for it when that body runs.
      /// </summary>
      public static SymbolAtom MakeHashEqualSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("makehash-equal");
      public static SymbolAtom NullPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("null?");
      public static SymbolAtom GetHashSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("gethash");
      public static SymbolAtom ListSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list");
      public static SymbolAtom ListStarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list*");
      /// <summary>
      /// bound-to, isinfix? and search-symb-in-ext-symbtable are bound to MatchClosure instances in
      /// execbody.
      /// </summary>
      public static SymbolAtom BoundToSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bound-to");
      public static SymbolAtom ClassKeywordSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":class");
      public static SymbolAtom SortSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sort");
      public static SymbolAtom PutHashSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("puthash");
      public static SymbolAtom CaretSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("^");
      public static SymbolAtom HashTableCountSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("hash-table-count");
      public static SymbolAtom ClearHashSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clrhash");
      public static SymbolAtom FailSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("fail");
      public static SymbolAtom IdSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("id");
      public static SymbolAtom StateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
      public static SymbolAtom KeySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("k");
      public static SymbolAtom BreakSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("break");
      public static SymbolAtom EndSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("end");
      public static SymbolAtom EqualPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
      public static SymbolAtom VarSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("var");
      public static SymbolAtom PlusSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("+");
      public static SymbolAtom YSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("y");
      public static SymbolAtom HashtableToSegmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("hashtableobj->segment");
      /// <summary>
      /// infix is the symbol InfixOperatorTypeConstructor passes to its TypeConstructor base.
      /// </summary>
      public static SymbolAtom InfixSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("infix");
      /// <summary>
      /// optype is not a type tag. It is the frame binding name that
      /// TypeConstraintConstructor.match gives the second element of its pattern.
      /// </summary>
      public static SymbolAtom OperatorTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("optype");
      /// <summary>
      /// opertype is the type tag and environment name that both operator constructors give
      /// themselves. It is also the type TypeConstraintConstructor requires of the second element.
      /// </summary>
      public static SymbolAtom OperTypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("opertype");
      /// <summary>
      /// entry is the base symbol of TypeConstraintConstructor, whose type tag and self-binding
      /// name is primentry instead.
      /// </summary>
      public static SymbolAtom EntrySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("entry");
      /// <summary>
      /// count and clear-table receive HashTableStateOperation instances in execbody, alongside
      /// load-table and rehash.
      /// </summary>
      public static SymbolAtom CountSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("count");
      public static SymbolAtom ClearTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clear-table");
      public static SymbolAtom LoadingTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("loading-table");
      public static SymbolAtom KeysSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("keys");
      public static SymbolAtom InitialsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("initials");
      public static SymbolAtom CurrentOutputPortSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("current-output-port");
      public static SymbolAtom OpSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("op");
      public static SymbolAtom CSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("c");
      public static SymbolAtom ExternalBoundToSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("external-bound-to");
      public static SymbolAtom LocalSearchSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("localsearch");
      /// <summary>
      /// isinfix? is a binding name for a MatchClosure; nothing in these constructors tests the
      /// infix symbol through it directly.
      /// </summary>
      public static SymbolAtom IsInfixPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("isinfix?");
      public static SymbolAtom TableEntrySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("table-entry");
      public static SymbolAtom PairsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("pairs");
      public static SymbolAtom DoubleStateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ss");
      /// <summary>
      /// writeme is bound to an EvalClosure in execbody, as is tostring.
      /// </summary>
      public static SymbolAtom WriteMeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("writeme");
      public static SymbolAtom TidSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tid");
      /// <summary>
      /// reload-table is bound to a FindHashOperation, as is find-hash.
      /// </summary>
      public static SymbolAtom ReloadTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("reload-table");
      public static SymbolAtom NewlineSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("newline");
      /// <summary>
      /// primtypes is both the type tag of PrimitiveTypesConstructor and the name it binds itself
      /// under at construction.
      /// </summary>
      public static SymbolAtom PrimTypesSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("primtypes");
      public static SymbolAtom FormatSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("format");
      /// <summary>
      /// tconstraint is the type the first element must have for TypeConstraintConstructor.match to
      /// succeed.
      /// </summary>
      public static SymbolAtom TypeConstraintSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tconstraint");
      public static SymbolAtom SelfSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("self");
      public static SymbolAtom RestSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
      public static SymbolAtom ExternalBoundPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("external-bound?");
      public static SymbolAtom CloneSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clone");
      public static SymbolAtom SegmentFirstSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-first");
      public static SymbolAtom SegmentRestSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-rest");
      public static SymbolAtom EmptySegmentPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
      public static SymbolAtom ToStringSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tostring");
      /// <summary>
      /// rehash is a name under which execbody binds both a HashTableStateOperation and
      /// ConditionalClosure instances.
      /// </summary>
      public static SymbolAtom RehashSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rehash");
      /// <summary>
      /// prefix is the symbol PrefixOperatorTypeConstructor passes to its TypeConstructor base.
      /// </summary>
      public static SymbolAtom PrefixSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("prefix");
      public static SymbolAtom ListToSegmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("list->segment");
      /// <summary>
      /// search-symb-in-ext-symbtable is bound to a MatchClosure in execbody.
      /// </summary>
      public static SymbolAtom SearchExtSymbolTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("search-symb-in-ext-symbtable");
      /// <summary>
      /// bound? is bound to a ConditionalClosure in execbody.
      /// </summary>
      public static SymbolAtom BoundPredicateSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("bound?");
      /// <summary>
      /// type is the frame binding name TypeConstraintConstructor.match gives the first element of
      /// its pattern.
      /// </summary>
      public static SymbolAtom TypeSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("type");
      public static SymbolAtom StringCiLessEqualSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-ci<=?");
      /// <summary>
      /// find-hash is bound to a FindHashOperation in execbody.
      /// </summary>
      public static SymbolAtom FindHashSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("find-hash");
      public static SymbolAtom ASymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("a");
      /// <summary>
      /// primitives, without asterisks, is the base symbol of PrimitiveTypesConstructor. It is a
      /// different symbol from *primitives*, which names the hash table.
      /// </summary>
      public static SymbolAtom PrimitivesTableSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("primitives");
      public static SymbolAtom BSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
      /// <summary>
      /// primentry is both the type tag of TypeConstraintConstructor and the name it binds itself
      /// under.
      /// </summary>
      public static SymbolAtom PrimEntrySymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("primentry");
      public static SymbolAtom ValSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("val");
      public static SymbolAtom XSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
      public static SymbolAtom SegmentSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
      public static SymbolAtom DoneSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("done");
    
  }
}    
