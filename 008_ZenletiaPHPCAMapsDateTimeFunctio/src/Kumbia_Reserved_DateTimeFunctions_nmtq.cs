using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.storage;
using Zenletia.Kablok.Runtime.utils;


namespace Zenletia.PHPCA.Maps.DateTimeFunctionMaps
{
    /// <summary>
    /// SV3
    /// Based on the evaluation of an scheme program, one or more classes
    /// are generated with the definition of the code of the program
    /// </summary>
    [Serializable]
    public class DateTimeNames
    {
	/// <summary>
	/// These forms start out null and stay null unless assigned elsewhere, so readers must check
	/// for null first.
	/// </summary>
	public static Compound NewDateTimeForm = null;
	public static Compound DateTimeForm = null;
	public static Compound MicrotimeForm = null;
	public static Compound TimeOfDayForm = null;
	public static Compound LocalTimeForm = null;
	public static Compound TimestampForm = null;
	public static Compound ToStringForm = null;
	public static Compound NowForm = null;
	public static Compound DateTimeSupportForm = null;
	public static Compound GetDateForm = null;
	/// <summary>
	/// Returned as an integer atom when a name has no match.
	/// </summary>
	public static IntegerAtom NotFoundValue = new IntegerAtom(-1); // "-1"
	/// <summary>
	/// The leading dot marks the name as a member of the support class rather than a framework
	/// type.
	/// </summary>
	public static StringAtom QualifiedNewDateTimeName = // ".DateTimeSupport.NewDateTime"
	  new StringAtom(".DateTimeSupport.NewDateTime");
	public static StringAtom DateTimeSupportName = new StringAtom("DateTimeSupport"); // "DateTimeSupport"
	public static StringAtom DateTimeName = new StringAtom("DateTime"); // "DateTime"
	public static StringAtom NowName = new StringAtom("Now"); // "Now"
	public static StringAtom SystemName = new StringAtom("System"); // "System"
	public static StringAtom MicrotimeName = new StringAtom("Microtime"); // "Microtime"
	public static StringAtom LocalTimeName = new StringAtom("LocalTime"); // "LocalTime"
	public static StringAtom ToStringName = new StringAtom("ToString"); // "ToString"
	/// <summary>
	/// Fully qualified so the call resolves to the framework's DateTime method rather than a
	/// support member.
	/// </summary>
	public static StringAtom QualifiedToStringName = new StringAtom("System.DateTime.ToString"); // 
	//"System.DateTime.ToString"
	public static StringAtom GetDateName = new StringAtom("GetDate"); // "GetDate"
	public static StringAtom GetTimeOfDayName = new StringAtom("GetTimeOfDay"); // "GetTimeOfDay"
	public static StringAtom QualifiedGetTimeOfDayName = // ".DateTimeSupport.GetTimeOfDay"
	  new StringAtom(".DateTimeSupport.GetTimeOfDay");
	public static StringAtom CheckDateName = new StringAtom("CheckDate"); // "CheckDate"
	public static StringAtom TimeName = new StringAtom("Time"); // "Time"
	public static StringAtom DummyTargetName = new StringAtom("dummytarget"); // "dummytarget"
	public static StringAtom QualifiedMicrotimeName = new StringAtom(".DateTimeSupport.Microtime");
	//".DateTimeSupport.Microtime"
	public static StringAtom TimestampName = new StringAtom("Timestamp"); // "Timestamp"
	public static StringAtom ToUniversalTimeName = new StringAtom("ToUniversalTime"); // "ToUniversalTime"
	public static StringAtom NewDateTimeName = new StringAtom("NewDateTime"); // "NewDateTime"
    }
}

namespace Zenletia.PHPCA.Maps
{

    /// <summary>
    /// SC2
    /// Based on the intermediate representation of an scheme program,
    /// a class is generated for each closure.
    /// </summary>
     [Serializable]
    public class CallOperatorClosure : ClosureAtom { // closure000
	public Flowable GetNilStream(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
	{
	    return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
	}
	int closureid = 0;
	/// <summary>
	/// The id chooses which case of apply runs.
	/// </summary>
	public CallOperatorClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { closureid = cid; }

	public override Flowable apply(Compound args, Flowable exp, Globals globals) {
	    Flowable result = null;
	    Flowable frame = null;
	    // Only closure id 0 is handled; any other id leaves both frame and result null, so apply
	    // returns null.
	    switch(closureid) {
		case 0: // Method0
		    // Method0 accepts only an empty argument list; any other arguments leave the frame as
		    // the empty stream, which the check after the switch treats as no match.
		    if (args == Compound.nil) {
			frame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// The nil frame's head is adjoined so the body runs in a new scope even though no
			// parameters are bound; the body always evaluates to nil.
			result = GetNilStream(env.adjoin((Frame)(object)frame.getHead()), globals);
		    } else {frame = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;}
		break;
	    }
	    // When no argument pattern matched, the call operator symbol yields the empty stream, any
	    // other symbol is returned as itself, and any other expression is rejected as outside the
	    // language.
	    if(frame == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {if(exp == SymbolNames.CallOperatorSymbol) {result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;} else if(exp is SymbolAtom){result = exp;} else throw new OutOfTheLanguageException(exp);}
	    return result;
	}
    }


    /// <summary>
    /// SV6
    /// Based on the intermediate representation of an scheme program,
    /// predefined atoms and symbols that appear in the program are
    /// precreated and stored in static variables in a class.
    /// </summary>
     [Serializable]
    public class SymbolNames { // symbols
	public static SymbolAtom EntryVariable = SymbolTable.getSymbol("foo");	//foo
	public static SymbolAtom CommandLineArgumentsSymbol = // *command-line-arguments*
	  SymbolTable.getSymbol("*command-line-arguments*");
	public static SymbolAtom CallOperatorSymbol = SymbolTable.getSymbol("callxoperator");//callxoperator
    }


    /// <summary>
    /// SV11
    /// Based on the intermediate representation of an scheme program,
    /// C# classes are generated for each package module.
    /// </summary>
     [Serializable]
    public class EmptyMapping {
    }


    /// <summary>
    /// SC3
    /// A class is generated to execute the main method of the scheme program
    /// </summary>
    [Serializable]
    public class mainclass : MainBase {
	public static void Main(string[] args) {
	    Compound argumentList = Compound.nil;
	    // Prepending builds the list in reverse order, so it is reversed once afterwards to
	    // restore the command-line order, e.g. a b c ends up as (a b c).
	    for(int i = 0; i < args.Length; i++) argumentList = new Compound(new StringAtom(args[i]), argumentList);
	    argumentList = argumentList.reverse();
	    new mainclass().mainmethod(new SegmentAtom(argumentList, Compound.nil));
	}
    
	public override Flowable mainmethod(SegmentAtom arguments) {
	    // Globals and the environment are created only on the first call, so later calls reuse the
	    // same bindings instead of reinitializing the runtime.
	    if(globals == null && env == null) {
		    globals = new Globals();
		    globals.reinitializeKablok();
		    env = globals.THE_USER_ENVIRONMENT;
		    // The raw arguments are bound before any user definition runs, so the program can read
		    // them through this symbol.
		    env.addBinding(new Binding(SymbolNames.CommandLineArgumentsSymbol, arguments));
	    }

	    // Defining the entry variable binds the placeholder closure, and all solutions are forced
	    // so evaluation finishes before Main returns.
	    return ((Sexp)env.defineVariable(SymbolNames.EntryVariable, new CallOperatorClosure(0, env, globals))).forceAllSolutions();
	}
    }
}	// package Zenletia.PHPCA.Maps
