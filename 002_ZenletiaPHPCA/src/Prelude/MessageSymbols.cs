/*
 * Holds, as public static fields, the SymbolAtom values that SymbolTable.getSymbol returns for a
 * fixed list of lowercase hyphenated names, so other code can use a C# field instead of repeating
 * the string. Every lookup runs as a static field initializer during type initialization, in the
 * order the fields are written, before any field is first read. The names fall into prefix
 * families: supp- and idr- names in adjacent pairs, ids- names, logm- names that reuse an ids-
 * suffix, and three unprefixed names. The class has no instance state; besides the fields it
 * declares only an empty constructor.
 */
namespace Zenletia.PHPCA.Prelude
{
    using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
    using Zenletia.Kablok.Runtime.parser;
    using System;

    /// <summary>
    /// The attribute allows instances to be serialized, but the class declares only static fields,
    /// and serializers write instance data only. A serialized instance therefore carries none of
    /// these symbols, and a process that deserializes one gets the fields from its own type
    /// initialization.
    /// </summary>
    [Serializable]
    public class MessageSymbols
    {
        /// <summary>
        /// The string literal passed to SymbolTable.getSymbol is the only link between a field and
        /// its symbol. Renaming the field keeps the same symbol, while editing the string changes
        /// which symbol the field holds. From here to IdrUrlSupport the names come in adjacent
        /// supp-/idr- pairs with identical suffixes: SuppComSupport gets "supp-comsupport" and the
        /// next field, IdrComSupport, gets "idr-comsupport".
        /// </summary>
        public static SymbolAtom SuppComSupport = SymbolTable.getSymbol("supp-comsupport");
        /// <summary>
        /// The hyphen separates only the prefix here: the field name capitalizes Com and Support,
        /// but the string writes "comsupport" as one word. The string therefore cannot be rebuilt
        /// from the field name by inserting a hyphen at each capital.
        /// </summary>
        public static SymbolAtom IdrComSupport = SymbolTable.getSymbol("idr-comsupport");
        /// <summary>
        /// The initializers run in textual order. If SymbolTable.getSymbol throws for any name, the
        /// runtime reports a TypeInitializationException, and every later access to any field of
        /// this class in the same application domain fails as well, not just the field whose lookup
        /// threw.
        /// </summary>
        public static SymbolAtom SuppDirectorySupport = SymbolTable.getSymbol("supp-directorysupport");
        public static SymbolAtom IdrDirectorySupport = SymbolTable.getSymbol("idr-directorysupport");
        public static SymbolAtom SuppRegexPerlSupport = SymbolTable.getSymbol("supp-regexperlsupport");
        public static SymbolAtom IdrRegexPerlSupport = SymbolTable.getSymbol("idr-regexperlsupport");
        public static SymbolAtom SuppRegexPosixSupport = SymbolTable.getSymbol("supp-regexposixsupport");
        public static SymbolAtom IdrRegexPosixSupport = SymbolTable.getSymbol("idr-regexposixsupport");
        public static SymbolAtom SuppClassObjectsSupport = SymbolTable.getSymbol("supp-classobjectssupport");
        public static SymbolAtom IdrClassObjectsSupport = SymbolTable.getSymbol("idr-classobjectssupport");
        /// <summary>
        /// The fields are not readonly, so code elsewhere can assign a new SymbolAtom to one. That
        /// value then replaces the initializer's result for every later reader in the application
        /// domain.
        /// </summary>
        public static SymbolAtom SuppErrorHandling = SymbolTable.getSymbol("supp-errorhandling");
        public static SymbolAtom IdrErrorHandling = SymbolTable.getSymbol("idr-errorhandling");
        public static SymbolAtom SuppXmlParserSupport = SymbolTable.getSymbol("supp-xmlparsersupport");
        public static SymbolAtom IdrXmlParserSupport = SymbolTable.getSymbol("idr-xmlparsersupport");
        /// <summary>
        /// Compound names keep their words joined after the prefix. SuppXmlSaxDocumentManager
        /// becomes "supp-xmlsaxdocumentmanager" with no hyphen between xml, sax, document and
        /// manager.
        /// </summary>
        public static SymbolAtom SuppXmlSaxDocumentManager = SymbolTable.getSymbol("supp-xmlsaxdocumentmanager");
        public static SymbolAtom IdrXmlSaxDocumentManager = SymbolTable.getSymbol("idr-xmlsaxdocumentmanager");
        public static SymbolAtom SuppXmlSaxReflectionHandler = SymbolTable.getSymbol("supp-xmlsaxreflectionhandler");
        public static SymbolAtom IdrXmlSaxReflectionHandler = SymbolTable.getSymbol("idr-xmlsaxreflectionhandler");
        public static SymbolAtom SuppApacheSupport = SymbolTable.getSymbol("supp-apachesupport");
        public static SymbolAtom IdrApacheSupport = SymbolTable.getSymbol("idr-apachesupport");
        public static SymbolAtom SuppXmlSaxLocatorImpl = SymbolTable.getSymbol("supp-xmlsaxlocatorimpl");
        public static SymbolAtom IdrXmlSaxLocatorImpl = SymbolTable.getSymbol("idr-xmlsaxlocatorimpl");
        public static SymbolAtom SuppXmlSaxLexicalHandler = SymbolTable.getSymbol("supp-xmlsaxlexicalhandler");
        public static SymbolAtom IdrXmlSaxLexicalHandler = SymbolTable.getSymbol("idr-xmlsaxlexicalhandler");
        public static SymbolAtom SuppXmlSaxAttributesSupport = SymbolTable.getSymbol("supp-xmlsaxattributessupport");
        public static SymbolAtom IdrXmlSaxAttributesSupport = SymbolTable.getSymbol("idr-xmlsaxattributessupport");
        public static SymbolAtom SuppCalendarSupport = SymbolTable.getSymbol("supp-calendarsupport");
        public static SymbolAtom IdrCalendarSupport = SymbolTable.getSymbol("idr-calendarsupport");
        public static SymbolAtom SuppOptionsInfoSupport = SymbolTable.getSymbol("supp-optionsinfosupport");
        public static SymbolAtom IdrOptionsInfoSupport = SymbolTable.getSymbol("idr-optionsinfosupport");
        public static SymbolAtom SuppUrlSupport = SymbolTable.getSymbol("supp-urlsupport");
        public static SymbolAtom IdrUrlSupport = SymbolTable.getSymbol("idr-urlsupport");
        /// <summary>
        /// These three names have no prefix and no hyphen: CallXOperator maps to "callxoperator",
        /// EPair to "epair" and UiGetString to "uigetstring". The capitals in the field names leave
        /// no trace in the strings.
        /// </summary>
        public static SymbolAtom CallXOperator = SymbolTable.getSymbol("callxoperator");
        public static SymbolAtom EPair = SymbolTable.getSymbol("epair");
        public static SymbolAtom UiGetString = SymbolTable.getSymbol("uigetstring");
        /// <summary>
        /// The ids- names start here. In many of them each capital in the field name begins a
        /// hyphenated word, as IdsDriverLoad gives "ids-driver-load", but several later names
        /// depart from that, so copy strings exactly rather than derive them.
        /// </summary>
        public static SymbolAtom IdsParsing = SymbolTable.getSymbol("ids-parsing");
        public static SymbolAtom IdsDriverLoad = SymbolTable.getSymbol("ids-driver-load");
        /// <summary>
        /// A logm- field further down, LogmAbortingMigration with "logm-aborting-migration",
        /// repeats this suffix. The two fields are tied only by the matching text after the prefix,
        /// so editing one string leaves its partner with a suffix that no longer matches.
        /// </summary>
        public static SymbolAtom IdsAbortingMigration = SymbolTable.getSymbol("ids-aborting-migration");
        public static SymbolAtom IdsBufferOverflow = SymbolTable.getSymbol("ids-buffer-overflow");
        public static SymbolAtom IdsNullPointer = SymbolTable.getSymbol("ids-null-pointer");
        public static SymbolAtom IdsIllegalPointer = SymbolTable.getSymbol("ids-illegal-pointer");
        public static SymbolAtom IdsBadUseOfType = SymbolTable.getSymbol("ids-bad-use-of-type");
        public static SymbolAtom IdsWildcardsNotSupported = SymbolTable.getSymbol("ids-wildcards-not-supported");
        public static SymbolAtom IdsMissingParameter = SymbolTable.getSymbol("ids-missing-parameter");
        /// <summary>
        /// Three separate strings: this one, "ids-cannot-find-file" in the next field, and
        /// "ids-input-file-doesnt-exist" further down. Each getSymbol call gets a different name,
        /// so the three fields are not interchangeable.
        /// </summary>
        public static SymbolAtom IdsFileDoesNotExists = SymbolTable.getSymbol("ids-file-does-not-exists");
        public static SymbolAtom IdsCannotFindFile = SymbolTable.getSymbol("ids-cannot-find-file");
        /// <summary>
        /// This suffix, like buffer-overflow, cannot-find-file and out-of-memory, reappears in the
        /// first logm- block, which reuses nine suffixes from this part of the list.
        /// </summary>
        public static SymbolAtom IdsUserAbort = SymbolTable.getSymbol("ids-user-abort");
        public static SymbolAtom IdsMigrationLog = SymbolTable.getSymbol("ids-migration-log");
        public static SymbolAtom IdsCannotInitProcess = SymbolTable.getSymbol("ids-cannot-init-process");
        public static SymbolAtom IdsGeneralFileError = SymbolTable.getSymbol("ids-general-file-error");
        public static SymbolAtom IdsGeneralError = SymbolTable.getSymbol("ids-general-error");
        public static SymbolAtom IdsErrorReadingFile = SymbolTable.getSymbol("ids-error-reading-file");
        public static SymbolAtom IdsUnexpectedError = SymbolTable.getSymbol("ids-unexpected-error");
        public static SymbolAtom IdsPrettyPrinting = SymbolTable.getSymbol("ids-pretty-printing");
        public static SymbolAtom IdsInitMig = SymbolTable.getSymbol("ids-init-mig");
        public static SymbolAtom IdsUpgradingMig = SymbolTable.getSymbol("ids-upgrading-mig");
        public static SymbolAtom IdsErrNote = SymbolTable.getSymbol("ids-err-note");
        /// <summary>
        /// The string writes "kengine" and "cocreate" as single words, following the field name,
        /// which capitalizes only their first letters.
        /// </summary>
        public static SymbolAtom IdsKengineNotCocreate = SymbolTable.getSymbol("ids-kengine-not-cocreate");
        public static SymbolAtom IdsErrCompile = SymbolTable.getSymbol("ids-err-compile");
        /// <summary>
        /// IdsErrTodo, IdsErrDesign and IdsErrRuntime share the err- word after the prefix.
        /// IdsErrNote and IdsErrCompile above and IdsErrGerror below use the same err- word.
        /// </summary>
        public static SymbolAtom IdsErrTodo = SymbolTable.getSymbol("ids-err-todo");
        public static SymbolAtom IdsErrDesign = SymbolTable.getSymbol("ids-err-design");
        public static SymbolAtom IdsErrRuntime = SymbolTable.getSymbol("ids-err-runtime");
        public static SymbolAtom IdsOutOfMemory = SymbolTable.getSymbol("ids-out-of-memory");
        public static SymbolAtom IdsErrGerror = SymbolTable.getSymbol("ids-err-gerror");
        public static SymbolAtom IdsInvalidError = SymbolTable.getSymbol("ids-invalid-error");
        public static SymbolAtom IdsErrSharedFs = SymbolTable.getSymbol("ids-err-shared-fs");
        public static SymbolAtom IdsTempDirectory = SymbolTable.getSymbol("ids-temp-directory");
        public static SymbolAtom IdsNotRegistered = SymbolTable.getSymbol("ids-not-registered");
        public static SymbolAtom IdsErrorCreatingStateFile = SymbolTable.getSymbol("ids-error-creating-state-file");
        public static SymbolAtom IdsFsLibraryNotInitialized = SymbolTable.getSymbol("ids-fs-library-not-initialized");
        public static SymbolAtom IdsLongPath = SymbolTable.getSymbol("ids-long-path");
        /// <summary>
        /// The single capital J becomes a hyphenated word of its own, giving
        /// "ids-j-ext-not-registered".
        /// </summary>
        public static SymbolAtom IdsJExtNotRegistered = SymbolTable.getSymbol("ids-j-ext-not-registered");
        public static SymbolAtom IdsOutputNotValid = SymbolTable.getSymbol("ids-output-not-valid");
        public static SymbolAtom IdsInputNotValid = SymbolTable.getSymbol("ids-input-not-valid");
        public static SymbolAtom IdsTempNotPermission = SymbolTable.getSymbol("ids-temp-not-permission");
        public static SymbolAtom IdsMissingRegs = SymbolTable.getSymbol("ids-missing-regs");
        public static SymbolAtom IdsVjuNotRegistered = SymbolTable.getSymbol("ids-vju-not-registered");
        /// <summary>
        /// Unlike IdsFileDoesNotExists above, the string here uses the contraction "doesnt", and
        /// the two fields hold different symbols.
        /// </summary>
        public static SymbolAtom IdsInputFileDoesntExist = SymbolTable.getSymbol("ids-input-file-doesnt-exist");
        public static SymbolAtom IdsPropertiesMissing = SymbolTable.getSymbol("ids-properties-missing");
        public static SymbolAtom IdsOutputNotPermission = SymbolTable.getSymbol("ids-output-not-permission");
        public static SymbolAtom IdsNotEnoughSpace = SymbolTable.getSymbol("ids-not-enough-space");
        /// <summary>
        /// The six ids-jsp- names that start here carry jsp- as the first word after the prefix,
        /// matching the Jsp word in each field name.
        /// </summary>
        public static SymbolAtom IdsJspVirtualDirectoryNotUnique = SymbolTable.getSymbol("ids-jsp-virtual-directory-not-unique");
        public static SymbolAtom IdsJspErrorCreatingWebinfo = SymbolTable.getSymbol("ids-jsp-error-creating-webinfo");
        public static SymbolAtom IdsJspErrorCreatingVdir = SymbolTable.getSymbol("ids-jsp-error-creating-vdir");
        public static SymbolAtom IdsJspTargetPathInvalid = SymbolTable.getSymbol("ids-jsp-target-path-invalid");
        public static SymbolAtom IdsJspIisNotRunning = SymbolTable.getSymbol("ids-jsp-iis-not-running");
        public static SymbolAtom IdsJspVirtualDirectoryCreated = SymbolTable.getSymbol("ids-jsp-virtual-directory-created");
        public static SymbolAtom IdsKablokMemFail = SymbolTable.getSymbol("ids-kablok-mem-fail");
        /// <summary>
        /// The ids-dw- names keep some compound words joined: IdsDwAskReport becomes
        /// "ids-dw-askreport" and IdsDwTitleRep becomes "ids-dw-titlerep". Writing "ask-report" or
        /// "title-rep" would ask getSymbol for a different name.
        /// </summary>
        public static SymbolAtom IdsDwCaption = SymbolTable.getSymbol("ids-dw-caption");
        public static SymbolAtom IdsDwProblem = SymbolTable.getSymbol("ids-dw-problem");
        public static SymbolAtom IdsDwDontend = SymbolTable.getSymbol("ids-dw-dontend");
        public static SymbolAtom IdsDwAskReport = SymbolTable.getSymbol("ids-dw-askreport");
        /// <summary>
        /// The digits follow "string" with no hyphen, giving "ids-string66". The numbered names
        /// from IdsMemberNotSup1000 onward put a hyphen before their numbers, as in
        /// "ids-member-not-sup-1000".
        /// </summary>
        public static SymbolAtom IdsString66 = SymbolTable.getSymbol("ids-string66");
        public static SymbolAtom IdsDwTitleRep = SymbolTable.getSymbol("ids-dw-titlerep");
        /// <summary>
        /// "projectname" is one word in the string although the field name capitalizes Project and
        /// Name.
        /// </summary>
        public static SymbolAtom IdsProjectNameInvalid = SymbolTable.getSymbol("ids-projectname-invalid");
        /// <summary>
        /// This logm- block reuses nine ids- suffixes from above, from aborting-migration to
        /// invalid-error. Every logm- field in the class has an ids- field with the same suffix,
        /// but many ids- fields have no logm- partner.
        /// </summary>
        public static SymbolAtom LogmAbortingMigration = SymbolTable.getSymbol("logm-aborting-migration");
        public static SymbolAtom LogmBufferOverflow = SymbolTable.getSymbol("logm-buffer-overflow");
        public static SymbolAtom LogmCannotFindFile = SymbolTable.getSymbol("logm-cannot-find-file");
        public static SymbolAtom LogmCannotInitProcess = SymbolTable.getSymbol("logm-cannot-init-process");
        public static SymbolAtom LogmGeneralFileError = SymbolTable.getSymbol("logm-general-file-error");
        public static SymbolAtom LogmGeneralError = SymbolTable.getSymbol("logm-general-error");
        public static SymbolAtom LogmOutOfMemory = SymbolTable.getSymbol("logm-out-of-memory");
        public static SymbolAtom LogmUserAbort = SymbolTable.getSymbol("logm-user-abort");
        public static SymbolAtom LogmInvalidError = SymbolTable.getSymbol("logm-invalid-error");
        /// <summary>
        /// The numbered ids- names run from 1000 to 1024 without gaps, 25 fields in ascending
        /// order. Each number ends both the field name and, after a hyphen, the string:
        /// IdsModNotZero1024 gives "ids-mod-not-zero-1024". The second logm- block repeats the same
        /// 25 suffixes in the same order.
        /// </summary>
        public static SymbolAtom IdsMemberNotSup1000 = SymbolTable.getSymbol("ids-member-not-sup-1000");
        public static SymbolAtom IdsDifferentBehavior1001 = SymbolTable.getSymbol("ids-different-behavior-1001");
        public static SymbolAtom IdsShellCommand1002 = SymbolTable.getSymbol("ids-shell-command-1002");
        public static SymbolAtom IdsOctalDetected1003 = SymbolTable.getSymbol("ids-octal-detected-1003");
        public static SymbolAtom IdsConstantDefinition1004 = SymbolTable.getSymbol("ids-constant-definition-1004");
        public static SymbolAtom IdsConstantConflict1005 = SymbolTable.getSymbol("ids-constant-conflict-1005");
        public static SymbolAtom IdsPrecedenceIssue1006 = SymbolTable.getSymbol("ids-precedence-issue-1006");
        /// <summary>
        /// The numbers in these names are plain text inside the symbol string. Nothing here
        /// computes or checks them, so a renumbered field must have its number edited in both the
        /// field name and the string.
        /// </summary>
        public static SymbolAtom IdsReturnDiffValue1007 = SymbolTable.getSymbol("ids-return-diff-value-1007");
        public static SymbolAtom IdsSymbolNotDetermined1008 = SymbolTable.getSymbol("ids-symbol-not-determined-1008");
        public static SymbolAtom IdsOperatorBehaveDiff1009 = SymbolTable.getSymbol("ids-operator-behave-diff-1009");
        public static SymbolAtom IdsRelocatedFunction1010 = SymbolTable.getSymbol("ids-relocated-function-1010");
        public static SymbolAtom IdsStaticFunctionCall1011 = SymbolTable.getSymbol("ids-static-function-call-1011");
        public static SymbolAtom IdsDeclMoved1012 = SymbolTable.getSymbol("ids-decl-moved-1012");
        public static SymbolAtom IdsInconsistentRef1013 = SymbolTable.getSymbol("ids-inconsistent-ref-1013");
        public static SymbolAtom IdsNotOverrideFunction1014 = SymbolTable.getSymbol("ids-not-override-function-1014");
        public static SymbolAtom IdsParamsMoved1015 = SymbolTable.getSymbol("ids-params-moved-1015");
        /// <summary>
        /// The longest numbered name: every word of ExpressionUsedMoreThanOnce becomes its own
        /// hyphenated word, giving "ids-expression-used-more-than-once-1016".
        /// </summary>
        public static SymbolAtom IdsExpressionUsedMoreThanOnce1016 = SymbolTable.getSymbol("ids-expression-used-more-than-once-1016");
        public static SymbolAtom IdsFunctionNotOverride1017 = SymbolTable.getSymbol("ids-function-not-override-1017");
        public static SymbolAtom IdsForeachScopeDiff1018 = SymbolTable.getSymbol("ids-foreach-scope-diff-1018");
        public static SymbolAtom IdsVoidFunctionAsExpression1019 = SymbolTable.getSymbol("ids-void-function-as-expression-1019");
        public static SymbolAtom IdsCommsDeclMoved1020 = SymbolTable.getSymbol("ids-comms-decl-moved-1020");
        public static SymbolAtom IdsConnectionStrReview1021 = SymbolTable.getSymbol("ids-connection-str-review-1021");
        public static SymbolAtom IdsRegExpReview1022 = SymbolTable.getSymbol("ids-reg-exp-review-1022");
        public static SymbolAtom IdsDivReturnInt1023 = SymbolTable.getSymbol("ids-div-return-int-1023");
        public static SymbolAtom IdsModNotZero1024 = SymbolTable.getSymbol("ids-mod-not-zero-1024");
        /// <summary>
        /// The context-token names do not pair one for one. Class, event, parameter and destructor
        /// appear only with UpperContextToken; static-constructor appears only with
        /// LowerContextToken; interface and constant have both. The constant pair sits further
        /// down, beside the destructor variant.
        /// </summary>
        public static SymbolAtom IdsClassUpperContextToken = SymbolTable.getSymbol("ids-class-upper-context-token");
        public static SymbolAtom IdsInterfaceUpperContextToken = SymbolTable.getSymbol("ids-interface-upper-context-token");
        public static SymbolAtom IdsConstructorUpperContextToken = SymbolTable.getSymbol("ids-constructor-upper-context-token");
        public static SymbolAtom IdsMethodUpperContextToken = SymbolTable.getSymbol("ids-method-upper-context-token");
        public static SymbolAtom IdsFieldUpperContextToken = SymbolTable.getSymbol("ids-field-upper-context-token");
        public static SymbolAtom IdsEventUpperContextToken = SymbolTable.getSymbol("ids-event-upper-context-token");
        public static SymbolAtom IdsPropertyUpperContextToken = SymbolTable.getSymbol("ids-property-upper-context-token");
        public static SymbolAtom IdsParameterUpperContextToken = SymbolTable.getSymbol("ids-parameter-upper-context-token");
        public static SymbolAtom IdsConstructorLowerContextToken = SymbolTable.getSymbol("ids-constructor-lower-context-token");
        /// <summary>
        /// The Static in the field name adds a separate hyphenated word, so this string differs
        /// from IdsConstructorLowerContextToken by "static-" alone.
        /// </summary>
        public static SymbolAtom IdsStaticConstructorLowerContextToken = SymbolTable.getSymbol("ids-static-constructor-lower-context-token");
        public static SymbolAtom IdsMethodLowerContextToken = SymbolTable.getSymbol("ids-method-lower-context-token");
        public static SymbolAtom IdsFieldLowerContextToken = SymbolTable.getSymbol("ids-field-lower-context-token");
        public static SymbolAtom IdsPropertyLowerContextToken = SymbolTable.getSymbol("ids-property-lower-context-token");
        /// <summary>
        /// Label, variable, types, format and expected-value tokens take no upper or lower word.
        /// IdsTypesToken ("ids-types-token") differs from IdsTypeToken ("ids-type-token") further
        /// down only by the plural, and each holds its own symbol.
        /// </summary>
        public static SymbolAtom IdsLabelToken = SymbolTable.getSymbol("ids-label-token");
        public static SymbolAtom IdsVariableToken = SymbolTable.getSymbol("ids-variable-token");
        public static SymbolAtom IdsTypesToken = SymbolTable.getSymbol("ids-types-token");
        public static SymbolAtom IdsFormatToken = SymbolTable.getSymbol("ids-format-token");
        public static SymbolAtom IdsExpectedValueToken = SymbolTable.getSymbol("ids-expected-value-token");
        public static SymbolAtom IdsInterfaceLowerContextToken = SymbolTable.getSymbol("ids-interface-lower-context-token");
        /// <summary>
        /// The accessor token names get, while the modifier token names set, so the two strings
        /// have no shared pattern beyond the ids- prefix and the -token ending.
        /// </summary>
        public static SymbolAtom IdsGetAccessorToken = SymbolTable.getSymbol("ids-get-accessor-token");
        public static SymbolAtom IdsSetModifierToken = SymbolTable.getSymbol("ids-set-modifier-token");
        /// <summary>
        /// The ids-zip-...-error-code names from open to open-output form one run of 19 fields. Two
        /// more, bad-command and cancel, appear further down, so a change that must cover every zip
        /// error code has to include both places.
        /// </summary>
        public static SymbolAtom IdsZipOpenErrorCode = SymbolTable.getSymbol("ids-zip-open-error-code");
        public static SymbolAtom IdsZipReadErrorCode = SymbolTable.getSymbol("ids-zip-read-error-code");
        public static SymbolAtom IdsZipWriteErrorCode = SymbolTable.getSymbol("ids-zip-write-error-code");
        public static SymbolAtom IdsZipEofErrorCode = SymbolTable.getSymbol("ids-zip-eof-error-code");
        public static SymbolAtom IdsZipStructureErrorCode = SymbolTable.getSymbol("ids-zip-structure-error-code");
        public static SymbolAtom IdsZipMemoryErrorCode = SymbolTable.getSymbol("ids-zip-memory-error-code");
        public static SymbolAtom IdsZipNoFileErrorCode = SymbolTable.getSymbol("ids-zip-no-file-error-code");
        public static SymbolAtom IdsZipBoredErrorCode = SymbolTable.getSymbol("ids-zip-bored-error-code");
        public static SymbolAtom IdsZipIndexErrorCode = SymbolTable.getSymbol("ids-zip-index-error-code");
        public static SymbolAtom IdsZipCrcErrorCode = SymbolTable.getSymbol("ids-zip-crc-error-code");
        public static SymbolAtom IdsZipAbortErrorCode = SymbolTable.getSymbol("ids-zip-abort-error-code");
        /// <summary>
        /// The string copies the field name's word exactly as spelled; the symbol is looked up by
        /// that text, so the spelling of the string cannot change on its own.
        /// </summary>
        public static SymbolAtom IdsZipEncriptedFileErrorCode = SymbolTable.getSymbol("ids-zip-encripted-file-error-code");
        public static SymbolAtom IdsZipUnknownCompressionErrorCode = SymbolTable.getSymbol("ids-zip-unknown-compression-error-code");
        public static SymbolAtom IdsZipBadDecryptErrorCode = SymbolTable.getSymbol("ids-zip-bad-decrypt-error-code");
        public static SymbolAtom IdsZipBusyErrorCode = SymbolTable.getSymbol("ids-zip-busy-error-code");
        public static SymbolAtom IdsZipDiskFullErrorCode = SymbolTable.getSymbol("ids-zip-disk-full-error-code");
        public static SymbolAtom IdsZipUndefinedErrorCode = SymbolTable.getSymbol("ids-zip-undefined-error-code");
        public static SymbolAtom IdsZipCreateOutputErrorCode = SymbolTable.getSymbol("ids-zip-create-output-error-code");
        public static SymbolAtom IdsZipOpenOutputErrorCode = SymbolTable.getSymbol("ids-zip-open-output-error-code");
        /// <summary>
        /// Like IdsString66 above and IdsString260 below, the digits are attached to "string" with
        /// no hyphen.
        /// </summary>
        public static SymbolAtom IdsString202 = SymbolTable.getSymbol("ids-string202");
        public static SymbolAtom IdsFieldConvertedToStatic = SymbolTable.getSymbol("ids-field-converted-to-static");
        public static SymbolAtom IdsDestructorUpperContextToken = SymbolTable.getSymbol("ids-destructor-upper-context-token");
        public static SymbolAtom IdsAxDocument = SymbolTable.getSymbol("ids-ax-document");
        public static SymbolAtom IdsPackageToken = SymbolTable.getSymbol("ids-package-token");
        /// <summary>
        /// Three distinct strings: "ids-type-token" here, "ids-type-lower-token" next, and
        /// "ids-types-token" above. The lower variant puts "lower" before "token" instead of using
        /// the lower-context-token ending of the context names.
        /// </summary>
        public static SymbolAtom IdsTypeToken = SymbolTable.getSymbol("ids-type-token");
        public static SymbolAtom IdsTypeLowerToken = SymbolTable.getSymbol("ids-type-lower-token");
        public static SymbolAtom IdsUpgradingMsg = SymbolTable.getSymbol("ids-upgrading-msg");
        /// <summary>
        /// The err-, wrn- and var- words after the prefix are copied from the field names. The
        /// bitarray warning below keeps the field name's spelling in its string.
        /// </summary>
        public static SymbolAtom IdsErrMapToNonVirtual = SymbolTable.getSymbol("ids-err-map-to-non-virtual");
        public static SymbolAtom IdsWrnCodeWillBeOptimized = SymbolTable.getSymbol("ids-wrn-code-will-be-optimized");
        public static SymbolAtom IdsWrnCheckingNullDbvalues = SymbolTable.getSymbol("ids-wrn-checking-null-dbvalues");
        public static SymbolAtom IdsWrnIndexNotGreaterThanBitarrayLenght = SymbolTable.getSymbol("ids-wrn-index-not-greater-than-bitarray-lenght");
        public static SymbolAtom IdsVarRenamedForBlockDef = SymbolTable.getSymbol("ids-var-renamed-for-block-def");
        /// <summary>
        /// This unnumbered name is separate from IdsFunctionNotOverride1017 and from
        /// IdsNotOverrideFunction1014. The three strings differ, so the fields hold different
        /// symbols.
        /// </summary>
        public static SymbolAtom IdsFunctionNotOverride = SymbolTable.getSymbol("ids-function-not-override");
        public static SymbolAtom IdsString260 = SymbolTable.getSymbol("ids-string260");
        public static SymbolAtom IdsUnknownError = SymbolTable.getSymbol("ids-unknown-error");
        public static SymbolAtom IdsProcessRef = SymbolTable.getSymbol("ids-process-ref");
        public static SymbolAtom IdsDifferentExceptionsThrown = SymbolTable.getSymbol("ids-different-exceptions-thrown");
        public static SymbolAtom IdsNoFilesToConvert = SymbolTable.getSymbol("ids-no-files-to-convert");
        /// <summary>
        /// "axreference" is one word here although the field name capitalizes Ax and Reference.
        /// IdsAxDocument above uses "ax-document" with a hyphen, so the form of the ax word varies
        /// from name to name.
        /// </summary>
        public static SymbolAtom IdsAxReferenceRepeated = SymbolTable.getSymbol("ids-axreference-repeated");
        public static SymbolAtom IdsTypingMsg = SymbolTable.getSymbol("ids-typing-msg");
        public static SymbolAtom IdsUpdatingMsg = SymbolTable.getSymbol("ids-updating-msg");
        /// <summary>
        /// The upper and lower constant tokens are the one pair of context tokens declared
        /// together. Their strings differ only in "upper" versus "lower".
        /// </summary>
        public static SymbolAtom IdsConstantUpperContextToken = SymbolTable.getSymbol("ids-constant-upper-context-token");
        public static SymbolAtom IdsConstantLowerContextToken = SymbolTable.getSymbol("ids-constant-lower-context-token");
        /// <summary>
        /// The two remaining zip error codes. They follow the same "ids-zip-...-error-code" form as
        /// the earlier run, and only their place in the list differs.
        /// </summary>
        public static SymbolAtom IdsZipBadCommandErrorCode = SymbolTable.getSymbol("ids-zip-bad-command-error-code");
        public static SymbolAtom IdsZipCancelErrorCode = SymbolTable.getSymbol("ids-zip-cancel-error-code");
        /// <summary>
        /// These three ids- names, invalid-character, codepage-error and parsing-error, each get a
        /// logm- partner in the second logm- block, unlike most ids- names around them.
        /// </summary>
        public static SymbolAtom IdsInvalidCharacter = SymbolTable.getSymbol("ids-invalid-character");
        public static SymbolAtom IdsCodepageError = SymbolTable.getSymbol("ids-codepage-error");
        public static SymbolAtom IdsParsingError = SymbolTable.getSymbol("ids-parsing-error");
        public static SymbolAtom IdsAxReferenceDiffVersion = SymbolTable.getSymbol("ids-axreference-diff-version");
        public static SymbolAtom IdsClasspathWontConvert = SymbolTable.getSymbol("ids-classpath-wont-convert");
        public static SymbolAtom IdsInputProjectCorrupt = SymbolTable.getSymbol("ids-input-project-corrupt");
        public static SymbolAtom IdsStartupDoesntExist = SymbolTable.getSymbol("ids-startup-doesnt-exist");
        public static SymbolAtom IdsCouldntLoadAxReference = SymbolTable.getSymbol("ids-couldnt-load-axreference");
        /// <summary>
        /// These zip names end in -error-message instead of -error-code. With read and decomp they
        /// are the only zip suffixes that also have logm- partners.
        /// </summary>
        public static SymbolAtom IdsZipReadErrorMessage = SymbolTable.getSymbol("ids-zip-read-error-message");
        public static SymbolAtom IdsZipDecompErrorMessage = SymbolTable.getSymbol("ids-zip-decomp-error-message");
        /// <summary>
        /// The parsing-error-stat suffix differs from "ids-parsing-error" above by its final word.
        /// Both it and untranslated-statement-1999 reappear at the start of the second logm- block.
        /// </summary>
        public static SymbolAtom IdsParsingErrorStat = SymbolTable.getSymbol("ids-parsing-error-stat");
        public static SymbolAtom IdsUntranslatedStatement1999 = SymbolTable.getSymbol("ids-untranslated-statement-1999");
        /// <summary>
        /// The second logm- block opens with the 1999 and parsing-error-stat suffixes. It then
        /// mirrors the numbered names from 1000 to 1024 in order, and ends with the suffixes from
        /// invalid-character to zip-decomp-error-message.
        /// </summary>
        public static SymbolAtom LogmUntranslatedStatement1999 = SymbolTable.getSymbol("logm-untranslated-statement-1999");
        public static SymbolAtom LogmParsingErrorStat = SymbolTable.getSymbol("logm-parsing-error-stat");
        /// <summary>
        /// Each logm- string here equals the matching ids- string with "ids-" replaced by "logm-";
        /// for example "ids-member-not-sup-1000" corresponds to "logm-member-not-sup-1000".
        /// </summary>
        public static SymbolAtom LogmMemberNotSup1000 = SymbolTable.getSymbol("logm-member-not-sup-1000");
        public static SymbolAtom LogmDifferentBehavior1001 = SymbolTable.getSymbol("logm-different-behavior-1001");
        public static SymbolAtom LogmShellCommand1002 = SymbolTable.getSymbol("logm-shell-command-1002");
        public static SymbolAtom LogmOctalDetected1003 = SymbolTable.getSymbol("logm-octal-detected-1003");
        public static SymbolAtom LogmConstantDefinition1004 = SymbolTable.getSymbol("logm-constant-definition-1004");
        public static SymbolAtom LogmConstantConflict1005 = SymbolTable.getSymbol("logm-constant-conflict-1005");
        public static SymbolAtom LogmPrecedenceIssue1006 = SymbolTable.getSymbol("logm-precedence-issue-1006");
        public static SymbolAtom LogmReturnDiffValue1007 = SymbolTable.getSymbol("logm-return-diff-value-1007");
        public static SymbolAtom LogmSymbolNotDetermined1008 = SymbolTable.getSymbol("logm-symbol-not-determined-1008");
        public static SymbolAtom LogmOperatorBehaveDiff1009 = SymbolTable.getSymbol("logm-operator-behave-diff-1009");
        public static SymbolAtom LogmRelocatedFunction1010 = SymbolTable.getSymbol("logm-relocated-function-1010");
        public static SymbolAtom LogmStaticFunctionCall1011 = SymbolTable.getSymbol("logm-static-function-call-1011");
        public static SymbolAtom LogmDeclMoved1012 = SymbolTable.getSymbol("logm-decl-moved-1012");
        public static SymbolAtom LogmInconsistentRef1013 = SymbolTable.getSymbol("logm-inconsistent-ref-1013");
        public static SymbolAtom LogmNotOverrideFunction1014 = SymbolTable.getSymbol("logm-not-override-function-1014");
        public static SymbolAtom LogmParamsMoved1015 = SymbolTable.getSymbol("logm-params-moved-1015");
        public static SymbolAtom LogmExpressionUsedMoreThanOnce1016 = SymbolTable.getSymbol("logm-expression-used-more-than-once-1016");
        public static SymbolAtom LogmFunctionNotOverride1017 = SymbolTable.getSymbol("logm-function-not-override-1017");
        public static SymbolAtom LogmForeachScopeDiff1018 = SymbolTable.getSymbol("logm-foreach-scope-diff-1018");
        public static SymbolAtom LogmVoidFunctionAsExpression1019 = SymbolTable.getSymbol("logm-void-function-as-expression-1019");
        public static SymbolAtom LogmCommsDeclMoved1020 = SymbolTable.getSymbol("logm-comms-decl-moved-1020");
        public static SymbolAtom LogmConnectionStrReview1021 = SymbolTable.getSymbol("logm-connection-str-review-1021");
        public static SymbolAtom LogmRegExpReview1022 = SymbolTable.getSymbol("logm-reg-exp-review-1022");
        public static SymbolAtom LogmDivReturnInt1023 = SymbolTable.getSymbol("logm-div-return-int-1023");
        public static SymbolAtom LogmModNotZero1024 = SymbolTable.getSymbol("logm-mod-not-zero-1024");
        public static SymbolAtom LogmInvalidCharacter = SymbolTable.getSymbol("logm-invalid-character");
        public static SymbolAtom LogmCodepageError = SymbolTable.getSymbol("logm-codepage-error");
        public static SymbolAtom LogmParsingError = SymbolTable.getSymbol("logm-parsing-error");
        public static SymbolAtom LogmAxReferenceDiffVersion = SymbolTable.getSymbol("logm-axreference-diff-version");
        public static SymbolAtom LogmClasspathWontConvert = SymbolTable.getSymbol("logm-classpath-wont-convert");
        public static SymbolAtom LogmInputProjectCorrupt = SymbolTable.getSymbol("logm-input-project-corrupt");
        public static SymbolAtom LogmStartupDoesntExist = SymbolTable.getSymbol("logm-startup-doesnt-exist");
        public static SymbolAtom LogmCouldntLoadAxReference = SymbolTable.getSymbol("logm-couldnt-load-axreference");
        public static SymbolAtom LogmZipReadErrorMessage = SymbolTable.getSymbol("logm-zip-read-error-message");
        public static SymbolAtom LogmZipDecompErrorMessage = SymbolTable.getSymbol("logm-zip-decomp-error-message");
        /// <summary>
        /// These ids- names after the logm- block have no logm- partner. They are plain entries
        /// from time-format to the assembly-signing notes.
        /// </summary>
        public static SymbolAtom IdsTimeFormat = SymbolTable.getSymbol("ids-time-format");
        public static SymbolAtom IdsGeneratingProject = SymbolTable.getSymbol("ids-generating-project");
        public static SymbolAtom IdsRunSetupAgain = SymbolTable.getSymbol("ids-run-setup-again");
        public static SymbolAtom IdsResourceNotSupported = SymbolTable.getSymbol("ids-resource-not-supported");
        public static SymbolAtom IdsProjectIconNotSupported = SymbolTable.getSymbol("ids-project-icon-not-supported");
        public static SymbolAtom IdsErrorPrettyPrinting = SymbolTable.getSymbol("ids-error-pretty-printing");
        public static SymbolAtom IdsAxArrayCompile = SymbolTable.getSymbol("ids-ax-array-compile");
        public static SymbolAtom IdsTypelibWrapper = SymbolTable.getSymbol("ids-typelib-wrapper");
        public static SymbolAtom IdsGeneratingAxArray = SymbolTable.getSymbol("ids-generating-ax-array");
        public static SymbolAtom IdsAssemblyVersionInfo = SymbolTable.getSymbol("ids-assembly-version-info");
        public static SymbolAtom IdsAssemblyGeneralInfo = SymbolTable.getSymbol("ids-assembly-general-info");
        public static SymbolAtom IdsAssemblyTodo = SymbolTable.getSymbol("ids-assembly-todo");
        /// <summary>
        /// The five numbered notes attach the digit to "note" without a hyphen, as
        /// "ids-howto-sign-assembly-note1". They differ from the unnumbered
        /// "ids-howto-sign-assembly-notes" only by that last word.
        /// </summary>
        public static SymbolAtom IdsHowtoSignAssembly = SymbolTable.getSymbol("ids-howto-sign-assembly");
        public static SymbolAtom IdsHowtoSignAssemblyNotes = SymbolTable.getSymbol("ids-howto-sign-assembly-notes");
        public static SymbolAtom IdsHowtoSignAssemblyNote1 = SymbolTable.getSymbol("ids-howto-sign-assembly-note1");
        public static SymbolAtom IdsHowtoSignAssemblyNote2 = SymbolTable.getSymbol("ids-howto-sign-assembly-note2");
        public static SymbolAtom IdsHowtoSignAssemblyNote3 = SymbolTable.getSymbol("ids-howto-sign-assembly-note3");
        public static SymbolAtom IdsHowtoSignAssemblyNote4 = SymbolTable.getSymbol("ids-howto-sign-assembly-note4");
        public static SymbolAtom IdsHowtoSignAssemblyNote5 = SymbolTable.getSymbol("ids-howto-sign-assembly-note5");
        /// <summary>
        /// The second run of supp-/idr- pairs starts here and continues to the end of the list,
        /// with the same rule as the first run. Each pair shares one suffix, and the supp- field
        /// comes first.
        /// </summary>
        public static SymbolAtom SuppMysqlSupport = SymbolTable.getSymbol("supp-mysqlsupport");
        public static SymbolAtom IdrMysqlSupport = SymbolTable.getSymbol("idr-mysqlsupport");
        /// <summary>
        /// "getonescomplement" and "urshift" are single words in their strings, just like
        /// "comsupport" in the first run.
        /// </summary>
        public static SymbolAtom SuppGetOnesComplement = SymbolTable.getSymbol("supp-getonescomplement");
        public static SymbolAtom IdrGetOnesComplement = SymbolTable.getSymbol("idr-getonescomplement");
        public static SymbolAtom SuppIdentity = SymbolTable.getSymbol("supp-identity");
        public static SymbolAtom IdrIdentity = SymbolTable.getSymbol("idr-identity");
        public static SymbolAtom SuppUrshift = SymbolTable.getSymbol("supp-urshift");
        public static SymbolAtom IdrUrshift = SymbolTable.getSymbol("idr-urshift");
        /// <summary>
        /// Unlike most supp-/idr- names, these split the suffix with hyphens: "supp-global-asax-cs"
        /// and "supp-global-asax-resx". The hyphenation of each string must therefore be copied as
        /// written.
        /// </summary>
        public static SymbolAtom SuppGlobalAsaxCs = SymbolTable.getSymbol("supp-global-asax-cs");
        public static SymbolAtom IdrGlobalAsaxCs = SymbolTable.getSymbol("idr-global-asax-cs");
        public static SymbolAtom SuppGlobalAsaxResx = SymbolTable.getSymbol("supp-global-asax-resx");
        public static SymbolAtom IdrGlobalAsaxResx = SymbolTable.getSymbol("idr-global-asax-resx");
        /// <summary>
        /// "resourceoutfile" stays one word while "resx" is hyphenated off, giving
        /// "supp-resourceoutfile-resx". This mixes both styles in one name.
        /// </summary>
        public static SymbolAtom SuppResourceOutfileResx = SymbolTable.getSymbol("supp-resourceoutfile-resx");
        public static SymbolAtom IdrResourceOutfileResx = SymbolTable.getSymbol("idr-resourceoutfile-resx");
        public static SymbolAtom SuppWebConfig = SymbolTable.getSymbol("supp-web-config");
        public static SymbolAtom IdrWebConfig = SymbolTable.getSymbol("idr-web-config");
        public static SymbolAtom SuppFilesystemSupport = SymbolTable.getSymbol("supp-filesystemsupport");
        public static SymbolAtom IdrFilesystemSupport = SymbolTable.getSymbol("idr-filesystemsupport");
        public static SymbolAtom SuppNetworkSupport = SymbolTable.getSymbol("supp-networksupport");
        public static SymbolAtom IdrNetworkSupport = SymbolTable.getSymbol("idr-networksupport");
        public static SymbolAtom SuppDatetimeSupport = SymbolTable.getSymbol("supp-datetimesupport");
        public static SymbolAtom IdrDatetimeSupport = SymbolTable.getSymbol("idr-datetimesupport");
        public static SymbolAtom SuppMathSupport = SymbolTable.getSymbol("supp-mathsupport");
        public static SymbolAtom IdrMathSupport = SymbolTable.getSymbol("idr-mathsupport");
        public static SymbolAtom SuppVariableSupport = SymbolTable.getSymbol("supp-variablesupport");
        public static SymbolAtom IdrVariableSupport = SymbolTable.getSymbol("idr-variablesupport");
        public static SymbolAtom SuppStringSupport = SymbolTable.getSymbol("supp-stringsupport");
        public static SymbolAtom IdrStringSupport = SymbolTable.getSymbol("idr-stringsupport");
        public static SymbolAtom SuppMiscSupport = SymbolTable.getSymbol("supp-miscsupport");
        public static SymbolAtom IdrMiscSupport = SymbolTable.getSymbol("idr-miscsupport");
        /// <summary>
        /// OrderedMap keeps its two words joined in both strings, "supp-orderedmap" and
        /// "idr-orderedmap", consistent with the other supp-/idr- names.
        /// </summary>
        public static SymbolAtom SuppOrderedMap = SymbolTable.getSymbol("supp-orderedmap");
        public static SymbolAtom IdrOrderedMap = SymbolTable.getSymbol("idr-orderedmap");
        public static SymbolAtom SuppSessionSupport = SymbolTable.getSymbol("supp-sessionsupport");
        public static SymbolAtom IdrSessionSupport = SymbolTable.getSymbol("idr-sessionsupport");
        public static SymbolAtom SuppOracleSupport = SymbolTable.getSymbol("supp-oraclesupport");
        public static SymbolAtom IdrOracleSupport = SymbolTable.getSymbol("idr-oraclesupport");
        public static SymbolAtom SuppTypeSupport = SymbolTable.getSymbol("supp-typesupport");
        public static SymbolAtom IdrTypeSupport = SymbolTable.getSymbol("idr-typesupport");
        public static SymbolAtom SuppOperatorsSupport = SymbolTable.getSymbol("supp-operatorssupport");
        public static SymbolAtom IdrOperatorsSupport = SymbolTable.getSymbol("idr-operatorssupport");
        public static SymbolAtom SuppMssqlSupport = SymbolTable.getSymbol("supp-mssqlsupport");
        public static SymbolAtom IdrMssqlSupport = SymbolTable.getSymbol("idr-mssqlsupport");
        public static SymbolAtom SuppOdbcSupport = SymbolTable.getSymbol("supp-odbcsupport");
        public static SymbolAtom IdrOdbcSupport = SymbolTable.getSymbol("idr-odbcsupport");
        public static SymbolAtom SuppProgramExecSupport = SymbolTable.getSymbol("supp-programexecsupport");
        public static SymbolAtom IdrProgramExecSupport = SymbolTable.getSymbol("idr-programexecsupport");
        /// <summary>
        /// The last pair in the list, written in the same adjacent supp-then-idr order as the pairs
        /// above.
        /// </summary>
        public static SymbolAtom SuppHttpSupport = SymbolTable.getSymbol("supp-httpsupport");
        public static SymbolAtom IdrHttpSupport = SymbolTable.getSymbol("idr-httpsupport");

        /// <summary>
        /// The constructor body is empty. Creating an instance triggers type initialization only if
        /// it has not run yet, so the getSymbol calls happen once per application domain, not once
        /// per instance. Every value is reached through the type's static fields, not through the
        /// instance.
        /// </summary>
        public MessageSymbols()
        {
        }
    }
}
