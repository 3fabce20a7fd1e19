/*
 * Holds two static tables. KeywordSymbols keeps SymbolAtom fields taken from
 * SymbolTable.getSymbol, and StringLiterals keeps StringAtom constants plus Compound fields.
 * Fields with initializers are set in declaration order when their class is initialized, and other
 * classes read them directly. dummypackage_dummyclass_main uses Expression, CallSymbol,
 * BindingSymbol and NotMap to bind its input, test for a $call form, bind one argument and fetch
 * its result.
 */
using System;using Zenletia.Kablok.Runtime.parser;
namespace Zenletia.PHPCA.Maps.Symbols{

   // " Start Generator SymbolsLiteralsClass(2)".
   [Serializable]    public class KeywordSymbols {
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ StringAppend = SymbolTable.getSymbol("string-append");
      /// <summary>
      /// dummypackage_dummyclass_main.apply passes this symbol to MUtils.mmpat with its arguments.
      /// EvaluateMapping then looks up the same symbol and takes the head of its value as the
      /// expression to match, so both steps must refer to this one field.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ Expression = SymbolTable.getSymbol("expression");
      /// <summary>
      /// Named %id with a percent prefix; the percent-prefixed names differ from the
      /// dollar-prefixed ones, so %call and $call are different symbol texts.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ IdSymbol = SymbolTable.getSymbol("%id");
      /// <summary>
      /// MatchCall hands this symbol to WfeHelper.wfeFunctorCheckExpression. On a non-null result
      /// it passes the cdr of the returned compound to BindSingleArgument. On null it returns the
      /// empty stream, and EvaluateMapping then returns nil.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ CallSymbol = SymbolTable.getSymbol("$call");
      /// <summary>
      /// BindSingleArgument binds this symbol to the car of the argument list only when the list
      /// has exactly one element. For the list (x), b is bound to x; for () or (x y), no binding is
      /// made and the empty stream is returned.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ BindingSymbol = SymbolTable.getSymbol("b");


      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PatternSymbol = SymbolTable.getSymbol("p");
      /// <summary>
      /// After a successful match, EvaluateMapping adjoins the match frame and returns the lookup
      /// of this symbol. That frame binds only b, so the value for not-map has to be found in the
      /// enclosing environment.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ NotMap = SymbolTable.getSymbol("not-map");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ FirstParam = SymbolTable.getSymbol("p1");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ SecondParam = SymbolTable.getSymbol("p2");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ MapsAddPreStats = SymbolTable.getSymbol("maps-add-pre-stats");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PrintWarning = SymbolTable.getSymbol("print-warning");
      /// <summary>
      /// The symbol text ends in a numeric suffix, so it matches only a name spelled with exactly
      /// that suffix.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ LogDifferentBehavior = SymbolTable.getSymbol("logm-different-behavior-1001");
      /// <summary>
      /// PercentCall, PercentDot, PercentParam, Arrow and PercentCast each hold one symbol; Arrow's
      /// name, -&gt;, is the only one here made entirely of punctuation.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PercentCall = SymbolTable.getSymbol("%call");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PercentDot = SymbolTable.getSymbol("%dot");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PercentParam = SymbolTable.getSymbol("%param");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ Arrow = SymbolTable.getSymbol("->");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PercentCast = SymbolTable.getSymbol("%cast");



      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PercentString = SymbolTable.getSymbol("%string");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ ForceType = SymbolTable.getSymbol("force-type");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ DollarString = SymbolTable.getSymbol("$string");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ AddSupport = SymbolTable.getSymbol("add-support");

      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ SuppOrderedMap = SymbolTable.getSymbol("supp-orderedmap");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ SuppOptionsInfoSupport = SymbolTable.getSymbol("supp-optionsinfosupport");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ SuppDateTimeSupport = SymbolTable.getSymbol("supp-datetimesupport");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ GetSupportClassname = SymbolTable.getSymbol("get-support-classname");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ PercentNew = SymbolTable.getSymbol("%new");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom/*SymbolLiteral*/ ThirdParam = SymbolTable.getSymbol("p3");
   }
   /// <summary>
   /// Each StringAtom field is built once with new from fixed text when the class is initialized,
   /// while the Compound fields have no initializers.
   /// </summary>
   [Serializable]    public class StringLiterals {
      /// <summary>
      /// These seven Compound fields have no initializer, so each holds null until it is assigned;
      /// code that reads them must not assume a list is present.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingArgs/*BClosureCons*/;
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingResult/*PProcesprologue-expander-cons*/;
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingTail/*BClosureCons*/;
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingBody/*BClosureCons*/;
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingCast/*BClosureCons*/;
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingDebugCall/*BClosureCons*/;
      public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound/*CompoundLiteral*/ PendingNew/*NBProvide*/;
      /// <summary>
      /// One segment of ProcessGetCurrentProcessName: joining SystemName, DiagnosticsName,
      /// ProcessName and this text with dots gives System.Diagnostics.Process.GetCurrentProcess.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ GetCurrentProcessName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("GetCurrentProcess");
      /// <summary>
      /// Full dotted form; joining SystemName, DiagnosticsName, DebugName and AssertName with dots
      /// spells the same text.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ DebugAssertName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Diagnostics.Debug.Assert");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ IdName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Id");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ ProcessName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Process");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ ProcessGetCurrentProcessName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Diagnostics.Process.GetCurrentProcess");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ ToStringName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("ToString");
      /// <summary>
      /// Joining SystemName, EnvironmentName and GetEnvironmentVariableName with dots gives this
      /// text.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ EnvironmentGetVariableName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Environment.GetEnvironmentVariable");
      /// <summary>
      /// None of Configuration, ConfigurationSettings or GetConfig has a single-segment field in
      /// this class, so this text cannot be rebuilt from the other fields.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ ConfigurationGetConfigName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Configuration.ConfigurationSettings.GetConfig");
      /// <summary>
      /// Joining SystemName, VersionName and CompareToName with dots gives this text;
      /// VersionTypeName holds its first two segments.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ VersionCompareToName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Version.CompareTo");
      /// <summary>
      /// Joining SystemName, EnvironmentName and UserNameName with dots gives this text.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ FullEnvironmentUserName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Environment.UserName");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ VersionTypeName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Version");
      /// <summary>
      /// Bare name; OptionsInfoLastWriteTimePath is a dot, OptionsInfoSupportName, a dot and then
      /// this text.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ CurrentPageLastWriteTimeName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("CurrentPageLastWriteTime");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ TargetName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("dummytarget");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ DebugName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Debug");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ AssertName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Assert");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ VersionName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Version");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ EnvironmentName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Environment");
      /// <summary>
      /// Joining SystemName, EnvironmentName, VersionName and ToStringName with dots and appending
      /// () gives this text; it is the only value here that contains parentheses.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ EnvironmentVersionString = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System.Environment.Version.ToString()");
      /// <summary>
      /// Begins with a dot: a dot, OptionsInfoSupportName, a dot and GetConstantsName give this
      /// text, so it has no leading namespace segment.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ OptionsInfoGetConstantsPath = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/(".OptionsInfoSupport.GetConstants");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ SystemName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("System");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ CompareToName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("CompareTo");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ ThisName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("this");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ OptionsInfoSupportName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("OptionsInfoSupport");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ UserNameName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("UserName");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ GetEnvironmentVariableName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("GetEnvironmentVariable");
      /// <summary>
      /// Same leading-dot form as OptionsInfoGetConstantsPath, but it ends in
      /// CurrentPageLastWriteTimeName instead of GetConstantsName.
      /// </summary>
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ OptionsInfoLastWriteTimePath = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/(".OptionsInfoSupport.CurrentPageLastWriteTime");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ GetConstantsName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("GetConstants");
      public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/ DiagnosticsName = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom/*StringLiteral*/("Diagnostics");
   }

// " End Generator SymbolsLiteralsClass".
}
