/*
 * Declares the shared constants and entry point of a Kablok program: a holder of atoms for
 * database calls, a closure class, a set of symbols taken from SymbolTable, and a main class. Main
 * turns the process arguments into an ordered list and passes them to mainmethod. mainmethod
 * builds the global state once, binds the arguments to *command-line-arguments*, defines foo as an
 * EvaluationClosure with id 0 over the user environment, and forces every solution of that
 * definition. When foo is applied, apply chooses its behaviour from the closure id and from
 * whether the argument list is nil.
 */
namespace Zenletia.PHPCA.Maps.DatabaseBindings
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.generators;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

    /// <summary>
    /// Static holder of shared s-expression values. It has seventeen Compound slots that start as
    /// null, string atoms naming methods, members and types, and one zero integer atom. Nothing in
    /// this class sets the Compound slots, so any reader of them must handle null.
    /// </summary>
    [System.Serializable()]
    public class DatabaseAtoms
    {
        /// <summary>
        /// Static and mutable: every user of DatabaseAtoms shares this one slot, so a write from
        /// any caller is seen by all the others.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ListHead = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ArgumentList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ResultList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ParameterList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ColumnList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound RowList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound SourceList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound TargetList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound FetchList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound TypeList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound NameList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ValueList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound OptionList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound ContextList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound StateList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound BufferList = null;

        public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound MetaList = null;

        /// <summary>
        /// One shared IntegerAtom holding 0 as a long; because it is static, every user gets the
        /// same instance.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom ZeroInteger = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(0L);

        /// <summary>
        /// Each string atom below is created once when the type initialises and is then shared. The
        /// texts are held as StringAtom values, not as symbols from SymbolTable.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ColumnNameMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetColumnName");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom QueryMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Query");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MssqlSupportName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("MSSQLSupport");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom GetResultMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetResult");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom GetColumnTypeMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetColumnType");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ChangeColumnIndexMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ChangeColumnIndex");

        /// <summary>
        /// Unlike most of its neighbours, this text is a dotted path, and the leading period is
        /// part of the stored text.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MySqlConnectName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".MySQLSupport.Connect");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CloseConnectionMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("CloseConnection");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom FetchAssociativeMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("FetchAssociative");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom PrepareCommandMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("PrepareCommand");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom AffectedRowsName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("AffectedRows");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom AddMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Add");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ChangeDatabaseMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ChangeDatabase");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom RowsName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Rows");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DummyTargetName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummytarget");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom NullText = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("null");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DisposeMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Dispose");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ExecuteNonQueryMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ExecuteNonQuery");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom MySqlAddParameterName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".MySQLSupport.AddParameter");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom FetchRowMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("FetchRow");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ConnectMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Connect");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ToStringMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ToString");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom AddParameterMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("AddParameter");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CloseMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Close");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ParametersName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Parameters");

        /// <summary>
        /// A fully qualified member path into System.Data.SqlClient, stored as text like the
        /// others.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom SqlParameterCollectionAddName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.SqlClient.SqlParameterCollection.Add");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ColumnNameName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ColumnName");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom FetchArrayMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("FetchArray");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom DataTypeName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("DataType");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ColumnsName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Columns");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom ChangeRowIndexMethod = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ChangeRowIndex");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom CountName = 
            new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Count");

        public DatabaseAtoms()
        {
        }
    }
}
namespace Zenletia.PHPCA.Maps
{
    using Zenletia.Kablok.Runtime.evaluator;
    using Zenletia.Kablok.Runtime.evaluator.environments;
    using Zenletia.Kablok.Runtime.evaluator.generators;
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.exceptions;
    using Zenletia.Kablok.Runtime.parser;
    using Zenletia.Kablok.Runtime.parser.sexpressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.utils;

    /// <summary>
    /// Closure whose behaviour apply chooses from the integer id given at construction; the
    /// captured environment is passed to the ClosureAtom base.
    /// </summary>
    [System.Serializable()]
    public class EvaluationClosure : ClosureAtom
    {
        /// <summary>
        /// Ignores both arguments and always returns Compound.nil. The caller still builds the
        /// adjoined environment before the call, so that work is done even though the result does
        /// not use it.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetNilFlow(Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals){  return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil ;}

        /// <summary>
        /// Selects the branch in apply. Only 0 has a branch, and any other value makes apply return
        /// null.
        /// </summary>
        private int closureid = 0;

        /// <summary>
        /// The globals argument is not stored; apply receives globals again on each call.
        /// </summary>
        public EvaluationClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
            : base(env)
        {
            this.closureid = cid;
        }

        /// <summary>
        /// With id 0 and a nil argument list, apply yields Compound.nil; with id 0 and a non-nil
        /// list, it falls through to the symbol check on exp. Example with a non-nil argument list:
        /// if exp is the symbol x, x is returned; if exp is callxoperator, the empty stream is
        /// returned; if exp is not a SymbolAtom, an exception is thrown.
        /// </summary>
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
        {
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable returnValue = null;
            Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultPass = null;
            int index = this.closureid;
            if (index == 0)
            {
                // Reference test against the shared nil list, so only that nil instance counts as
                // no arguments.
                if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
                {
                    resultPass = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    // The head of PairFrame.nil is cast to Frame and adjoined to the captured
                    // environment before GetNilFlow discards it.
                    returnValue = GetNilFlow(this.env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)resultPass.getHead()), globals);
                }
                else
                {
                    // Marks the non-nil case with the shared empty stream, so the check below
                    // takes the fallback path.
                    resultPass = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
            }
            // Entered for the non-nil case of id 0, because that branch set resultPass to the
            // empty stream.
            if (resultPass == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
            {
                // This test must stay before the SymbolAtom test: CallOperatorSymbol is itself a
                // SymbolAtom, so swapping the two would return the operator symbol instead of the
                // empty stream.
                if (exp == WellKnownSymbols.CallOperatorSymbol)
                {
                    returnValue = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
                }
                else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
                {
                    // Any other symbol is returned unchanged as the result.
                    returnValue = exp;
                }
                else
                {
                    // Anything that is not a SymbolAtom is rejected, with exp carried in the
                    // exception.
                    throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
                }
            }
            // Null when the id is not 0, since neither branch assigned it.
            return returnValue;
        }
    }
    /// <summary>
    /// Symbols fetched once from SymbolTable when the type initialises, then shared by mainclass
    /// and EvaluationClosure.
    /// </summary>
    [System.Serializable()]
    public class WellKnownSymbols
    {
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FooSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("foo");

        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CommandLineArgumentsSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*command-line-arguments*");

        /// <summary>
        /// apply compares exp with this field using ==, a reference test, so a match depends on exp
        /// being this same instance.
        /// </summary>
        public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallOperatorSymbol = Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");

        public WellKnownSymbols()
        {
        }
    }

    /// <summary>
    /// Holds no state and has no members beyond its empty constructor.
    /// </summary>
    [System.Serializable()]
    public class MapHolder
    {
        public MapHolder()
        {
        }
    }

    /// <summary>
    /// Program entry. Main builds the argument list, and mainmethod runs the definition of foo
    /// using globals and env, which are not declared in this class.
    /// </summary>
    [System.Serializable()]
    public class mainclass : Zenletia.Kablok.Runtime.utils.MainBase
    {
        public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable mainmethod(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom arguments)
        {
            // Initialisation runs only when both fields are null. A second call on the same
            // instance reuses the existing state and does not rebind the new arguments, and if
            // just one field is null nothing is initialised.
            if (globals == null && env == null)
            {
                globals = new Zenletia.Kablok.Runtime.evaluator.Globals();
                // reinitializeKablok runs before env is read, so THE_USER_ENVIRONMENT comes from
                // the newly prepared globals.
                globals.reinitializeKablok();
                env = globals.THE_USER_ENVIRONMENT;
                // Makes the argument segment visible to Kablok code under
                // *command-line-arguments*.
                env.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(WellKnownSymbols.CommandLineArgumentsSymbol, arguments));
            }
            // The result of defineVariable is cast to Sexp, and forceAllSolutions drives it to
            // completion. The closure captures this.env and this.globals as they stand after
            // initialisation.
            return ((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)env.defineVariable(WellKnownSymbols.FooSymbol, new EvaluationClosure(0, this.env, this.globals))).forceAllSolutions();
        }

        /// <summary>
        /// The Flowable returned by mainmethod is discarded, so Main's only effect is what
        /// mainmethod does.
        /// </summary>
        public static void Main(string[] args)
        {
            Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound cmdargs = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;

            // Prepending builds the list backwards: for arguments a, b, c the loop ends with (c b
            // a).
            for (int i = 0; i < args.Length; i++)
            {
                cmdargs = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(args[i]), cmdargs);
            }
            // Reversing restores the command-line order, giving (a b c) for the example above.
            cmdargs = cmdargs.reverse();

            // The segment is built from the argument list, with nil as its second constructor
            // argument.
            new mainclass().mainmethod(new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(cmdargs, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil));
        }
    }
}
