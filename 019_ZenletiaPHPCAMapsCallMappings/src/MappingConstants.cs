/*
 * Holds string atoms and compound slots that call-mapping code shares as process-wide statics. The
 * static constructor builds each StringAtom once, before any static member of MappingConstants is
 * first used, and every reader then shares those instances. The eight Compound slots get no value
 * here, so they stay null until other code stores into them.
 */
namespace Zenletia.PHPCA.Maps.CallMappings
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using Zenletia.Kablok.Runtime.parser.sexpressions.expressions;
    using Zenletia.Kablok.Runtime.parser.sexpressions.interfaces;
    using Zenletia.Kablok.Runtime.parser.SRC_Parser;
    using Zenletia.Kablok.Runtime.parser.SRC_Parser.Generated;
    using Zenletia.Kablok.Runtime.parser.SRC_Parser.Misc;
    using Zenletia.Kablok.Runtime.parser.util;
    using Zenletia.Kablok.Runtime.parser;
    using System;
    using System.Runtime;

    /// <summary>
    /// Serializable has no effect on these members, because they are all static and serialization
    /// copies instance state only.
    /// </summary>
    [System.Serializable]
    public class MappingConstants
    {
        /// <summary>
        /// Runs once per application domain, but the fields are public and not readonly, so a later
        /// assignment replaces an atom for every caller.
        /// </summary>
        static MappingConstants()
        {
            PassthruString = new StringAtom("Passthru");
            EscapeShellCommandString = new StringAtom("EscapeShellCommand");
            ReplaceString = new StringAtom("Replace");
            ExecuteString = new StringAtom("Execute");
            ProgramExecSupportString = new StringAtom("ProgramExecSupport");
            ShellExecuteString = new StringAtom("ShellExecute");
            ProgramExecPassthruPath = new StringAtom(".ProgramExecSupport.Passthru");
            DummyTargetString = new StringAtom("dummytarget");
            // The C# literal turns each pair of backslashes into one, so the atom holds five
            // characters: a quote, two backslashes and two quotes.
            QuoteEscapeString = new StringAtom("'\\\\''");
            SingleQuoteString = new StringAtom("'");
            CurrentString = new StringAtom("Current");
            SystemString = new StringAtom("System");
            HttpContextString = new StringAtom("HttpContext");
        }
        /// <summary>
        /// Stays null until assigned elsewhere, so readers must check it or make sure that
        /// assignment has already run.
        /// </summary>
        public static Compound CachedCompoundA;
        public static Compound CachedCompoundB;
        public static Compound CachedCompoundC;
        public static Compound CachedCompoundD;
        public static Compound CachedCompoundE;
        public static Compound CachedCompoundF;
        public static Compound CachedCompoundG;
        public static Compound CachedCompoundH;
        public static StringAtom PassthruString;
        public static StringAtom EscapeShellCommandString;
        public static StringAtom ReplaceString;
        public static StringAtom ExecuteString;
        public static StringAtom ProgramExecSupportString;
        public static StringAtom ShellExecuteString;
        public static StringAtom ProgramExecPassthruPath;
        public static StringAtom DummyTargetString;
        public static StringAtom QuoteEscapeString;
        public static StringAtom SingleQuoteString;
        public static StringAtom CurrentString;
        public static StringAtom SystemString;
        public static StringAtom HttpContextString;
    }
}
