/*
 * Fills an evaluator Environment with a fixed set of bindings. Some are objects built directly
 * from index-numbered primitive, selector and operator classes. Others are derived values, made by
 * applying whatever EPair is bound to to a two-element list of an integer atom and an earlier
 * binding. initialize drives DefineCoreBindings, which runs six Define methods in a set order and
 * forces each one's returned result through forceAllSolutions. That order carries real
 * dependencies: the sequence group reads symbols that the primitive group binds, and the derived
 * group reads symbols that the list group binds. The Environment and Globals passed in are the
 * only shared state, since every definition is written into env and every lookup reads from it.
 */
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.variables;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.instructions;

namespace Zenletia.PHPCA.Prelude
{
	/// <summary>
	/// Declares no fields; each method writes its definitions into the Environment it is given and
	/// hands back the result of its last definition. System.Serializable marks the type as eligible
	/// for .NET serializers. The methods take env and globals as parameters on every call rather
	/// than storing them, so nothing in the members shown ties an instance to one environment.
	/// </summary>
	[System.Serializable]
	public class StandardLibrary : FileBase
	{
		/// <summary>
		/// Entry point for populating env. It passes env and globals to DefineCoreBindings and then
		/// forces the Flowable that comes back, which is the result of the last composite
		/// definition (SuppUrlSupport). Every other definition in the chain is forced either inside
		/// its own Define method or by DefineCoreBindings. Without the force here, that single
		/// definition would be the one left unforced.
		/// </summary>
		public int initialize (Environment env, Globals globals) {
			// forceAllSolutions is applied here rather than inside DefineCompositeBindings because
			// that method returns its final definition unforced. Every Define method follows the
			// same convention: it forces all but its last definition and lets the caller force the
			// one it returns.
			this.DefineCoreBindings(env, globals).forceAllSolutions();
			// The constant 1 depends on nothing above it. A caller that reads it as a success flag
			// learns only that the calls above returned normally; a failure inside any Define step
			// would come out of this method as an exception instead of a different return value.
			return 1;
		}
		/// <summary>
		/// Runs the six binding groups in a fixed order and returns the composite group's result
		/// unforced. Each of the first five results is forced at once, so a group's last definition
		/// is complete before the next group starts looking symbols up. DefineSequenceOperators
		/// reads nine symbols, such as IdsBufferOverflow, that DefinePrimitiveBindings binds.
		/// DefineDerivedOperators reads thirty-seven symbols, IdsUntranslatedStatement1999 among
		/// them, that DefineListOperators binds. Moving either reader ahead of its producer would
		/// make those lookups run before the definitions are made.
		/// </summary>
		public Flowable DefineCoreBindings (Environment env, Globals globals) {
			// Runs first and makes sixty definitions from fifteen primitive classes. These include
			// the nine Ids symbols (IdsAbortingMigration, IdsBufferOverflow, IdsCannotFindFile and
			// six more) that the sequence group reads back. They also include IdsParsing, which
			// the list group defines a second time further down.
			this.DefinePrimitiveBindings(env, globals).forceAllSolutions();
			// Needs the primitive group above to be complete, because each of its nine definitions
			// pairs a small integer atom with the value currently held by one primitive-bound Ids
			// symbol.
			this.DefineSequenceOperators(env, globals).forceAllSolutions();
			// Binds 104 Ids symbols to list and numeric operator objects. Among them is
			// IdsParsing, already given a PrimitiveComparer by the primitive group, which is
			// defined here again as a ListIndexOperator. After this call two definitions of that
			// name have been made, the primitive one first, and which one a later lookup sees
			// depends on how defineVariable treats an existing name.
			this.DefineListOperators(env, globals).forceAllSolutions();
			// Must follow the list group, because every one of its thirty-seven pairs reads an Ids
			// symbol that the list group bound. For example, LogmDivReturnInt1023 pairs the atom
			// 1023 with whatever IdsDivReturnInt1023 holds at that moment, which is a
			// PairTailOperator built with index 3.
			this.DefineDerivedOperators(env, globals).forceAllSolutions();
			// Creates nineteen selector objects and reads no symbol, so no earlier group feeds it.
			// None of its names is read by the composite group that follows, so within this
			// sequence its position does not supply any lookup.
			this.DefineAccessorBindings(env, globals).forceAllSolutions();
			// The composite group's final definition is returned without being forced; initialize
			// forces it. The group's forty lookups go to EPair and to Idr symbols, and no method
			// of this class binds any of them. They therefore have to be present in env before
			// initialize is called for those lookups to find anything.
			return this.DefineCompositeBindings(env, globals);
		}
		/// <summary>
		/// Makes forty Supp definitions. Each is the result of calling the value bound to EPair
		/// with a two-element list built right to left: Compound.nil is the empty tail, the
		/// looked-up Idr value is consed onto it, then an integer atom is consed in front. For
		/// SuppMysqlSupport that gives (1000, value of IdrMysqlSupport), and the atom rises by one
		/// on each line up to 1039 for SuppUrlSupport. The second argument to apply is null on
		/// every line. The atoms 1000 to 1024 also appear in DefineDerivedOperators, so an atom
		/// alone does not identify one definition across both groups.
		/// </summary>
		public Flowable DefineCompositeBindings (Environment env, Globals globals) {
			((Sexp) env.defineVariable(MessageSymbols.SuppMysqlSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1000).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrMysqlSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppGetOnesComplement, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1001).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrGetOnesComplement).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppIdentity, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1002).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrIdentity).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppUrshift, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1003).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrUrshift).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppGlobalAsaxCs, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1004).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrGlobalAsaxCs).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppGlobalAsaxResx, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1005).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrGlobalAsaxResx).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppResourceOutfileResx, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1006).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrResourceOutfileResx).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppWebConfig, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1007).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrWebConfig).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppFilesystemSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1008).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrFilesystemSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppNetworkSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1009).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrNetworkSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppDatetimeSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1010).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrDatetimeSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppMathSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1011).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrMathSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppVariableSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1012).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrVariableSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppStringSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1013).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrStringSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppMiscSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1014).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrMiscSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppOrderedMap, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1015).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrOrderedMap).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppSessionSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1016).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrSessionSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppOracleSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1017).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrOracleSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppTypeSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1018).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrTypeSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppOperatorsSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1019).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrOperatorsSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppMssqlSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1020).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrMssqlSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppOdbcSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1021).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrOdbcSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppProgramExecSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1022).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrProgramExecSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppHttpSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1023).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrHttpSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppComSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1024).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrComSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppDirectorySupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1025).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrDirectorySupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppRegexPerlSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1026).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrRegexPerlSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppRegexPosixSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1027).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrRegexPosixSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppClassObjectsSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1028).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrClassObjectsSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppErrorHandling, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1029).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrErrorHandling).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppXmlParserSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1030).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrXmlParserSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppXmlSaxDocumentManager, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1031).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrXmlSaxDocumentManager).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppXmlSaxReflectionHandler, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1032).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrXmlSaxReflectionHandler).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppApacheSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1033).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrApacheSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppXmlSaxLocatorImpl, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1034).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrXmlSaxLocatorImpl).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppXmlSaxLexicalHandler, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1035).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrXmlSaxLexicalHandler).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppXmlSaxAttributesSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1036).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrXmlSaxAttributesSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppCalendarSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1037).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrCalendarSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.SuppOptionsInfoSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1038).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrOptionsInfoSupport).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			// Fortieth and last: the pair (1039, value of IdrUrlSupport) is bound to
			// SuppUrlSupport, and the defineVariable result is returned unforced, which is why
			// initialize forces what DefineCoreBindings hands back. Adding a definition after this
			// one means forcing this line like the ones above and returning the new one instead.
			// Otherwise this definition would be left unforced while the new one went to the
			// caller.
			return env.defineVariable(MessageSymbols.SuppUrlSupport, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1039).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdrUrlSupport).crossCons(Compound.nil)), null, globals));
		}
		/// <summary>
		/// Binds nineteen Ids symbols directly to newly constructed selector objects instead of to
		/// EPair results, so it performs no lookups and needs no other group to have run.
		/// ArgumentSelector, PairSelector, ListSelector and TailSelector are each built with the
		/// indices 0 to 3. ReverseSelector is built only with 0 to 2. Every object is constructed
		/// with the same env and globals into which it is then bound.
		/// </summary>
		public Flowable DefineAccessorBindings (Environment env, Globals globals) {
			((Sexp) env.defineVariable(MessageSymbols.IdsTimeFormat, (Flowable) new ArgumentSelector(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsGeneratingProject, (Flowable) new ArgumentSelector(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsRunSetupAgain, (Flowable) new ArgumentSelector(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsResourceNotSupported, (Flowable) new ArgumentSelector(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsProjectIconNotSupported, (Flowable) new PairSelector(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrorPrettyPrinting, (Flowable) new PairSelector(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAxArrayCompile, (Flowable) new PairSelector(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTypelibWrapper, (Flowable) new PairSelector(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsGeneratingAxArray, (Flowable) new ListSelector(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAssemblyVersionInfo, (Flowable) new ListSelector(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAssemblyGeneralInfo, (Flowable) new ListSelector(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAssemblyTodo, (Flowable) new ListSelector(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsHowtoSignAssembly, (Flowable) new TailSelector(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsHowtoSignAssemblyNotes, (Flowable) new TailSelector(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsHowtoSignAssemblyNote1, (Flowable) new TailSelector(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsHowtoSignAssemblyNote2, (Flowable) new TailSelector(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsHowtoSignAssemblyNote3, (Flowable) new ReverseSelector(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsHowtoSignAssemblyNote4, (Flowable) new ReverseSelector(1, env, globals))).forceAllSolutions();
			// ReverseSelector stops at index 2, which makes this the nineteenth and last
			// definition of the group; like the others' final lines, it is returned for
			// DefineCoreBindings to force.
			return env.defineVariable(MessageSymbols.IdsHowtoSignAssemblyNote5, (Flowable) new ReverseSelector(2, env, globals));
		}
		/// <summary>
		/// Builds thirty-seven Logm definitions, each applying EPair to an integer atom followed by
		/// the current value of the matching Ids symbol that DefineListOperators bound. The atoms
		/// do not form one run: the first two are 1999 then 1998, the next twenty-five step from
		/// 1000 to 1024, the next nine from 4000 to 4008, and the last is 4020. For
		/// LogmOctalDetected1003 the list is (1003, value of IdsOctalDetected1003), and that symbol
		/// holds a FirstOfPairOperator built with index 3. The object passed in is whichever one
		/// the Ids symbol held when the line ran.
		/// </summary>
		public Flowable DefineDerivedOperators (Environment env, Globals globals) {
			((Sexp) env.defineVariable(MessageSymbols.LogmUntranslatedStatement1999, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1999).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsUntranslatedStatement1999).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmParsingErrorStat, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1998).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsParsingErrorStat).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmMemberNotSup1000, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1000).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsMemberNotSup1000).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmDifferentBehavior1001, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1001).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsDifferentBehavior1001).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmShellCommand1002, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1002).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsShellCommand1002).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmOctalDetected1003, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1003).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsOctalDetected1003).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmConstantDefinition1004, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1004).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsConstantDefinition1004).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmConstantConflict1005, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1005).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsConstantConflict1005).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmPrecedenceIssue1006, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1006).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsPrecedenceIssue1006).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmReturnDiffValue1007, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1007).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsReturnDiffValue1007).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmSymbolNotDetermined1008, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1008).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsSymbolNotDetermined1008).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmOperatorBehaveDiff1009, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1009).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsOperatorBehaveDiff1009).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmRelocatedFunction1010, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1010).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsRelocatedFunction1010).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmStaticFunctionCall1011, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1011).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsStaticFunctionCall1011).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmDeclMoved1012, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1012).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsDeclMoved1012).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmInconsistentRef1013, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1013).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsInconsistentRef1013).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmNotOverrideFunction1014, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1014).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsNotOverrideFunction1014).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmParamsMoved1015, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1015).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsParamsMoved1015).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmExpressionUsedMoreThanOnce1016, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1016).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsExpressionUsedMoreThanOnce1016).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmFunctionNotOverride1017, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1017).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsFunctionNotOverride1017).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmForeachScopeDiff1018, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1018).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsForeachScopeDiff1018).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmVoidFunctionAsExpression1019, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1019).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsVoidFunctionAsExpression1019).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmCommsDeclMoved1020, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1020).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsCommsDeclMoved1020).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmConnectionStrReview1021, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1021).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsConnectionStrReview1021).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmRegExpReview1022, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1022).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsRegExpReview1022).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmDivReturnInt1023, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1023).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsDivReturnInt1023).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmModNotZero1024, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1024).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsModNotZero1024).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmInvalidCharacter, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4000).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsInvalidCharacter).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmCodepageError, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4001).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsCodepageError).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmParsingError, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4002).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsParsingError).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmAxReferenceDiffVersion, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4003).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsAxReferenceDiffVersion).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmClasspathWontConvert, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4004).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsClasspathWontConvert).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmInputProjectCorrupt, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4005).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsInputProjectCorrupt).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmStartupDoesntExist, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4006).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsStartupDoesntExist).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmCouldntLoadAxReference, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4007).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsCouldntLoadAxReference).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmZipReadErrorMessage, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4008).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsZipReadErrorMessage).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			// The last pair uses the atom 4020 with IdsZipDecompErrorMessage, which the list group
			// bound to a NumericDivideOperator with index 1. It is returned unforced for the
			// caller, following the same pattern as every other group.
			return env.defineVariable(MessageSymbols.LogmZipDecompErrorMessage, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4020).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsZipDecompErrorMessage).crossCons(Compound.nil)), null, globals));
		}
		/// <summary>
		/// Binds 104 Ids symbols to operator objects from twenty-six classes, four per class, with
		/// the indices 0, 1, 2 and 3 in that order. The class and index a symbol receives follow
		/// its slot in this sequence. DefineDerivedOperators reads thirty-seven of these symbols
		/// later, so renaming or removing one here means changing the matching Logm line too.
		/// IdsParsing is defined here as ListIndexOperator(1) after the primitive group already
		/// defined it as PrimitiveComparer(0).
		/// </summary>
		public Flowable DefineListOperators (Environment env, Globals globals) {
			((Sexp) env.defineVariable(MessageSymbols.IdsMemberNotSup1000, (Flowable) new FirstOfPairOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDifferentBehavior1001, (Flowable) new FirstOfPairOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsShellCommand1002, (Flowable) new FirstOfPairOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsOctalDetected1003, (Flowable) new FirstOfPairOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConstantDefinition1004, (Flowable) new SecondOfPairOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConstantConflict1005, (Flowable) new SecondOfPairOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsPrecedenceIssue1006, (Flowable) new SecondOfPairOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsReturnDiffValue1007, (Flowable) new SecondOfPairOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsSymbolNotDetermined1008, (Flowable) new ThirdOfPairOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsOperatorBehaveDiff1009, (Flowable) new ThirdOfPairOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsRelocatedFunction1010, (Flowable) new ThirdOfPairOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsStaticFunctionCall1011, (Flowable) new ThirdOfPairOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDeclMoved1012, (Flowable) new FourthOfPairOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInconsistentRef1013, (Flowable) new FourthOfPairOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsNotOverrideFunction1014, (Flowable) new FourthOfPairOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsParamsMoved1015, (Flowable) new FourthOfPairOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsExpressionUsedMoreThanOnce1016, (Flowable) new PairHeadOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFunctionNotOverride1017, (Flowable) new PairHeadOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsForeachScopeDiff1018, (Flowable) new PairHeadOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsVoidFunctionAsExpression1019, (Flowable) new PairHeadOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsCommsDeclMoved1020, (Flowable) new PairTailOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConnectionStrReview1021, (Flowable) new PairTailOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsRegExpReview1022, (Flowable) new PairTailOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDivReturnInt1023, (Flowable) new PairTailOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsModNotZero1024, (Flowable) new ListHeadOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsClassUpperContextToken, (Flowable) new ListHeadOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInterfaceUpperContextToken, (Flowable) new ListHeadOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConstructorUpperContextToken, (Flowable) new ListHeadOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsMethodUpperContextToken, (Flowable) new ListTailOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFieldUpperContextToken, (Flowable) new ListTailOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsEventUpperContextToken, (Flowable) new ListTailOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsPropertyUpperContextToken, (Flowable) new ListTailOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsParameterUpperContextToken, (Flowable) new ListLengthOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConstructorLowerContextToken, (Flowable) new ListLengthOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsStaticConstructorLowerContextToken, (Flowable) new ListLengthOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsMethodLowerContextToken, (Flowable) new ListLengthOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFieldLowerContextToken, (Flowable) new ListReverseOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsPropertyLowerContextToken, (Flowable) new ListReverseOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsLabelToken, (Flowable) new ListReverseOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsVariableToken, (Flowable) new ListReverseOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTypesToken, (Flowable) new ListAppendOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFormatToken, (Flowable) new ListAppendOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsExpectedValueToken, (Flowable) new ListAppendOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInterfaceLowerContextToken, (Flowable) new ListAppendOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsGetAccessorToken, (Flowable) new ListMemberOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsSetModifierToken, (Flowable) new ListMemberOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipOpenErrorCode, (Flowable) new ListMemberOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipReadErrorCode, (Flowable) new ListMemberOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipWriteErrorCode, (Flowable) new ListAssocOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipEofErrorCode, (Flowable) new ListAssocOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipStructureErrorCode, (Flowable) new ListAssocOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipMemoryErrorCode, (Flowable) new ListAssocOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipNoFileErrorCode, (Flowable) new ListMapOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipBoredErrorCode, (Flowable) new ListMapOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipIndexErrorCode, (Flowable) new ListMapOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipCrcErrorCode, (Flowable) new ListMapOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipAbortErrorCode, (Flowable) new ListFilterOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipEncriptedFileErrorCode, (Flowable) new ListFilterOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipUnknownCompressionErrorCode, (Flowable) new ListFilterOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipBadDecryptErrorCode, (Flowable) new ListFilterOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipBusyErrorCode, (Flowable) new ListFoldOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipDiskFullErrorCode, (Flowable) new ListFoldOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipUndefinedErrorCode, (Flowable) new ListFoldOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipCreateOutputErrorCode, (Flowable) new ListFoldOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipOpenOutputErrorCode, (Flowable) new ListZipOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsString202, (Flowable) new ListZipOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFieldConvertedToStatic, (Flowable) new ListZipOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDestructorUpperContextToken, (Flowable) new ListZipOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAxDocument, (Flowable) new ListFlattenOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsPackageToken, (Flowable) new ListFlattenOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTypeToken, (Flowable) new ListFlattenOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTypeLowerToken, (Flowable) new ListFlattenOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsUpgradingMsg, (Flowable) new ListSortOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrMapToNonVirtual, (Flowable) new ListSortOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsWrnCodeWillBeOptimized, (Flowable) new ListSortOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsWrnCheckingNullDbvalues, (Flowable) new ListSortOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsWrnIndexNotGreaterThanBitarrayLenght, (Flowable) new ListUniqueOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsVarRenamedForBlockDef, (Flowable) new ListUniqueOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFunctionNotOverride, (Flowable) new ListUniqueOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsString260, (Flowable) new ListUniqueOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsUnknownError, (Flowable) new ListSliceOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsProcessRef, (Flowable) new ListSliceOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDifferentExceptionsThrown, (Flowable) new ListSliceOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsNoFilesToConvert, (Flowable) new ListSliceOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAxReferenceRepeated, (Flowable) new ListIndexOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsParsing, (Flowable) new ListIndexOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTypingMsg, (Flowable) new ListIndexOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsUpdatingMsg, (Flowable) new ListIndexOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConstantUpperContextToken, (Flowable) new NumericAddOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsConstantLowerContextToken, (Flowable) new NumericAddOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipBadCommandErrorCode, (Flowable) new NumericAddOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipCancelErrorCode, (Flowable) new NumericAddOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInvalidCharacter, (Flowable) new NumericSubtractOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsCodepageError, (Flowable) new NumericSubtractOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsParsingError, (Flowable) new NumericSubtractOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAxReferenceDiffVersion, (Flowable) new NumericSubtractOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsClasspathWontConvert, (Flowable) new NumericMultiplyOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInputProjectCorrupt, (Flowable) new NumericMultiplyOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsStartupDoesntExist, (Flowable) new NumericMultiplyOperator(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsCouldntLoadAxReference, (Flowable) new NumericMultiplyOperator(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipReadErrorMessage, (Flowable) new NumericDivideOperator(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsZipDecompErrorMessage, (Flowable) new NumericDivideOperator(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsParsingErrorStat, (Flowable) new NumericDivideOperator(2, env, globals))).forceAllSolutions();
			// IdsUntranslatedStatement1999 gets the fourth NumericDivideOperator and is this
			// group's one definition returned unforced. DefineDerivedOperators reads it first,
			// pairing it with the atom 1999.
			return env.defineVariable(MessageSymbols.IdsUntranslatedStatement1999, (Flowable) new NumericDivideOperator(3, env, globals));
		}
		/// <summary>
		/// Makes nine Logm definitions from EPair and Ids symbols that DefinePrimitiveBindings
		/// bound, so it has to run after that method. The integer atoms are 1, 2, 4, 5, 6, 7, 8, 9
		/// and 10, with 3 not used. As a trace, LogmCannotFindFile gets EPair applied to (4, value
		/// of IdsCannotFindFile), and IdsCannotFindFile holds an OrderingPrimitive built with index
		/// 2. No method of this class binds EPair, so it must already be in env when this group
		/// runs.
		/// </summary>
		public Flowable DefineSequenceOperators (Environment env, Globals globals) {
			((Sexp) env.defineVariable(MessageSymbols.LogmAbortingMigration, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom1).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsAbortingMigration).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmBufferOverflow, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom2).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsBufferOverflow).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmCannotFindFile, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom4).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsCannotFindFile).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmCannotInitProcess, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom5).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsCannotInitProcess).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmGeneralFileError, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom6).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsGeneralFileError).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmGeneralError, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom7).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsGeneralError).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmOutOfMemory, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom8).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsOutOfMemory).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.LogmUserAbort, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom9).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsUserAbort).crossCons(Compound.nil)), null, globals))).forceAllSolutions();
			// LogmInvalidError pairs the atom 10 with IdsInvalidError, which holds a HashPrimitive
			// with index 1. It is returned for DefineCoreBindings to force instead of being forced
			// here.
			return env.defineVariable(MessageSymbols.LogmInvalidError, (Flowable) env.lookupVariable(MessageSymbols.EPair).apply(((Sexp) SexpressionConstants.IntAtom10).crossCons((Flowable) env.lookupVariable(MessageSymbols.IdsInvalidError).crossCons(Compound.nil)), null, globals));
		}
		/// <summary>
		/// Runs first in DefineCoreBindings and looks nothing up, so it depends on no other group.
		/// It binds sixty Ids symbols, four per class across fifteen classes from PrimitiveComparer
		/// to RandomPrimitive, each built with an index from 0 to 3 and with the target env and
		/// globals. Nine of these symbols are read back by DefineSequenceOperators, which is why
		/// this group must come before it. IdsParsing, defined here as PrimitiveComparer(0), is
		/// defined again later by DefineListOperators.
		/// </summary>
		public Flowable DefinePrimitiveBindings (Environment env, Globals globals) {
			((Sexp) env.defineVariable(MessageSymbols.IdsParsing, (Flowable) new PrimitiveComparer(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDriverLoad, (Flowable) new PrimitiveComparer(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsAbortingMigration, (Flowable) new PrimitiveComparer(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsBufferOverflow, (Flowable) new PrimitiveComparer(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsNullPointer, (Flowable) new EqualityPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsIllegalPointer, (Flowable) new EqualityPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsBadUseOfType, (Flowable) new EqualityPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsWildcardsNotSupported, (Flowable) new EqualityPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsMissingParameter, (Flowable) new OrderingPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFileDoesNotExists, (Flowable) new OrderingPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsCannotFindFile, (Flowable) new OrderingPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsUserAbort, (Flowable) new OrderingPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsMigrationLog, (Flowable) new BooleanPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsCannotInitProcess, (Flowable) new BooleanPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsGeneralFileError, (Flowable) new BooleanPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsGeneralError, (Flowable) new BooleanPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrorReadingFile, (Flowable) new StringPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsUnexpectedError, (Flowable) new StringPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsPrettyPrinting, (Flowable) new StringPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInitMig, (Flowable) new StringPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsUpgradingMig, (Flowable) new CharacterPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrNote, (Flowable) new CharacterPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsKengineNotCocreate, (Flowable) new CharacterPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrCompile, (Flowable) new CharacterPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrTodo, (Flowable) new VectorPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrDesign, (Flowable) new VectorPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrRuntime, (Flowable) new VectorPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsOutOfMemory, (Flowable) new VectorPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrGerror, (Flowable) new HashPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInvalidError, (Flowable) new HashPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrSharedFs, (Flowable) new HashPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTempDirectory, (Flowable) new HashPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsNotRegistered, (Flowable) new IoPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsErrorCreatingStateFile, (Flowable) new IoPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsFsLibraryNotInitialized, (Flowable) new IoPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsLongPath, (Flowable) new IoPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJExtNotRegistered, (Flowable) new FilePrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsOutputNotValid, (Flowable) new FilePrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInputNotValid, (Flowable) new FilePrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsTempNotPermission, (Flowable) new FilePrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsMissingRegs, (Flowable) new PortPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsVjuNotRegistered, (Flowable) new PortPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsInputFileDoesntExist, (Flowable) new PortPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsPropertiesMissing, (Flowable) new PortPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsOutputNotPermission, (Flowable) new ErrorPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsNotEnoughSpace, (Flowable) new ErrorPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJspVirtualDirectoryNotUnique, (Flowable) new ErrorPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJspErrorCreatingWebinfo, (Flowable) new ErrorPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJspErrorCreatingVdir, (Flowable) new ProcessPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJspTargetPathInvalid, (Flowable) new ProcessPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJspIisNotRunning, (Flowable) new ProcessPrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsJspVirtualDirectoryCreated, (Flowable) new ProcessPrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsKablokMemFail, (Flowable) new TimePrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDwCaption, (Flowable) new TimePrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDwProblem, (Flowable) new TimePrimitive(2, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDwDontend, (Flowable) new TimePrimitive(3, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDwAskReport, (Flowable) new RandomPrimitive(0, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsString66, (Flowable) new RandomPrimitive(1, env, globals))).forceAllSolutions();
			((Sexp) env.defineVariable(MessageSymbols.IdsDwTitleRep, (Flowable) new RandomPrimitive(2, env, globals))).forceAllSolutions();
			// The sixtieth definition, RandomPrimitive(3) under IdsProjectNameInvalid, is returned
			// unforced so that DefineCoreBindings forces it before the sequence group starts.
			return env.defineVariable(MessageSymbols.IdsProjectNameInvalid, (Flowable) new RandomPrimitive(3, env, globals));
		}
	}
}
