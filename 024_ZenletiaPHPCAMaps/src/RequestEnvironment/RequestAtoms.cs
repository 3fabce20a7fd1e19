/*
 * Holds a fixed set of shared string atoms and eight Compound slots as public static fields. Every
 * atom is built once, when the type is first initialized, and the same instance is then handed to
 * every caller. The strings come in several spellings of request data: uppercase server-variable
 * keys, member-style names, hyphenated header names, and whole variable-access texts.
 */
using System;
namespace Zenletia.PHPCA.Maps.RequestEnvironment {
	using SymbolAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom;using StringAtom = Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom;using Compound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;using SymbolTable = Zenletia.Kablok.Runtime.parser.SymbolTable;[Serializable] public class RequestAtoms {
		// Section: For Literals and Symbols
		public static Compound CompoundSlotA = null;
		/// <summary>
		/// Like CompoundSlotA above, this slot and the ones after it start as null, so code that
		/// reads a slot must handle null until something assigns it.
		/// </summary>
		public static Compound CompoundSlotB = null;
		public static Compound CompoundSlotC = null;
		public static Compound CompoundSlotD = null;
		public static Compound CompoundSlotE = null;
		public static Compound CompoundSlotF = null;
		public static Compound CompoundSlotG = null;
		public static Compound CompoundSlotH = null;
		/// <summary>
		/// Field initializers run in the order they are declared. None of these fields is readonly,
		/// so assigning a new atom to one changes it for every user of the class.
		/// </summary>
		public static StringAtom HostAtom = new StringAtom("HOST");
		public static StringAtom FilesAtom = new StringAtom("Files");
		/// <summary>
		/// "argc" here and "argv" further down are lowercase, unlike the server-variable keys
		/// around them. Matching is on the exact text, so the case must stay as it is.
		/// </summary>
		public static StringAtom ArgcAtom = new StringAtom("argc");
		/// <summary>
		/// "QUERY_STRING" is the uppercase key spelling. QueryStringAtom below holds the
		/// member-style "QueryString", so the two atoms are not interchangeable.
		/// </summary>
		public static StringAtom QueryStringVariableAtom = new StringAtom("QUERY_STRING");
		public static StringAtom CurrentExecutionFilePathAtom = new StringAtom("CurrentExecutionFilePath");
		public static StringAtom EmptyStringAtom = new StringAtom("");
		public static StringAtom ServerPortAtom = new StringAtom("SERVER_PORT");
		public static StringAtom ServerSoftwareAtom = new StringAtom("SERVER_SOFTWARE");
		public static StringAtom ServerAdminAtom = new StringAtom("SERVER_ADMIN");
		public static StringAtom OrderedMapAtom = new StringAtom("OrderedMap");
		public static StringAtom ToStringAtom = new StringAtom("ToString");
		public static StringAtom HeadersAtom = new StringAtom("Headers");
		public static StringAtom SessionAtom = new StringAtom("Session");
		public static StringAtom HttpUserAgentAtom = new StringAtom("HTTP_USER_AGENT");
		/// <summary>
		/// This atom is spelled "Referrer", while HttpRefererAtom holds "HTTP_REFERER" with one r.
		/// Each string has to stay exactly as written.
		/// </summary>
		public static StringAtom UrlReferrerAtom = new StringAtom("UrlReferrer");
		public static StringAtom DummyParentAtom = new StringAtom("dummyparent");
		/// <summary>
		/// The whole access expression, with its dollar sign and brackets, is stored as one string
		/// rather than as the bare key. ServerDocumentRootAtom and DocumentRootAtom hold the other
		/// forms.
		/// </summary>
		public static StringAtom HttpServerVarsDocumentRootAtom = new StringAtom("$HTTP_SERVER_VARS[DOCUMENT_ROOT]");
		public static StringAtom ServerNameAtom = new StringAtom("SERVER_NAME");
		/// <summary>
		/// The text includes the "Request." prefix, which makes it differ from PhysicalPathAtom's
		/// plain "PhysicalPath".
		/// </summary>
		public static StringAtom RequestPhysicalPathAtom = new StringAtom("Request.PhysicalPath");
		public static StringAtom HttpMethodAtom = new StringAtom("HttpMethod");
		public static StringAtom PhpAuthUserAtom = new StringAtom("PHP_AUTH_USER");
		public static StringAtom HttpAcceptCharsetAtom = new StringAtom("HTTP_ACCEPT_CHARSET");
		public static StringAtom PathAtom = new StringAtom("Path");
		public static StringAtom EnvironmentAtom = new StringAtom("Environment");
		public static StringAtom HttpRefererAtom = new StringAtom("HTTP_REFERER");
		public static StringAtom RemotePortAtom = new StringAtom("REMOTE_PORT");
		public static StringAtom AuthTypeAtom = new StringAtom("AUTH_TYPE");
		public static StringAtom ValueAtom = new StringAtom("Value");
		public static StringAtom HttpContextAtom = new StringAtom("HttpContext");
		public static StringAtom ScriptNameAtom = new StringAtom("SCRIPT_NAME");
		public static StringAtom SizeAtom = new StringAtom("size");
		/// <summary>
		/// Has the same shape as HttpServerVarsDocumentRootAtom but uses the $_SERVER array name.
		/// DocumentRootAtom holds only the key.
		/// </summary>
		public static StringAtom ServerDocumentRootAtom = new StringAtom("$_SERVER[DOCUMENT_ROOT]");
		public static StringAtom ServerProtocolAtom = new StringAtom("SERVER_PROTOCOL");
		public static StringAtom ServerAtom = new StringAtom("Server");
		/// <summary>
		/// The field name spells out Password, but the stored text is the shorter "PHP_AUTH_PW".
		/// </summary>
		public static StringAtom PhpAuthPasswordAtom = new StringAtom("PHP_AUTH_PW");
		public static StringAtom RawUrlAtom = new StringAtom("RawUrl");
		public static StringAtom ArgvAtom = new StringAtom("argv");
		public static StringAtom PathTranslatedAtom = new StringAtom("PATH_TRANSLATED");
		public static StringAtom HttpConnectionAtom = new StringAtom("HTTP_CONNECTION");
		public static StringAtom GlobalsAtom = new StringAtom("GLOBALS");
		public static StringAtom RemoteHostAtom = new StringAtom("REMOTE_HOST");
		public static StringAtom GetEnvironmentVariableAtom = new StringAtom("GetEnvironmentVariable");
		public static StringAtom LetAtom = new StringAtom("let");
		public static StringAtom TypeAtom = new StringAtom("type");
		public static StringAtom RequestMethodAtom = new StringAtom("REQUEST_METHOD");
		public static StringAtom ConnectionAtom = new StringAtom("CONNECTION");
		public static StringAtom RequestUriAtom = new StringAtom("REQUEST_URI");
		public static StringAtom PhysicalPathAtom = new StringAtom("PhysicalPath");
		public static StringAtom ServerVariablesAtom = new StringAtom("ServerVariables");
		public static StringAtom GetLastErrorAtom = new StringAtom("GetLastError");
		public static StringAtom ScriptFilenameAtom = new StringAtom("SCRIPT_FILENAME");
		public static StringAtom ContentTypeAtom = new StringAtom("ContentType");
		public static StringAtom UserHostNameAtom = new StringAtom("UserHostName");
		public static StringAtom UserHostAddressAtom = new StringAtom("UserHostAddress");
		public static StringAtom QueryStringAtom = new StringAtom("QueryString");
		public static StringAtom GatewayInterfaceAtom = new StringAtom("GATEWAY_INTERFACE");
		/// <summary>
		/// The header-style names use hyphens and have no HTTP_ prefix, for example
		/// "ACCEPT-LANGUAGE" here against "HTTP_ACCEPT_LANGUAGE" below. The two forms are separate
		/// atoms.
		/// </summary>
		public static StringAtom AcceptLanguageHeaderAtom = new StringAtom("ACCEPT-LANGUAGE");
		public static StringAtom RemoteAddrAtom = new StringAtom("REMOTE_ADDR");
		public static StringAtom NameAtom = new StringAtom("name");
		public static StringAtom PhpSelfAtom = new StringAtom("PHP_SELF");
		public static StringAtom FormAtom = new StringAtom("Form");
		public static StringAtom AcceptAtom = new StringAtom("ACCEPT");
		public static StringAtom HttpAcceptLanguageAtom = new StringAtom("HTTP_ACCEPT_LANGUAGE");
		public static StringAtom DocumentRootAtom = new StringAtom("DOCUMENT_ROOT");
		public static StringAtom AcceptEncodingAtom = new StringAtom("ACCEPT-ENCODING");
		public static StringAtom AcceptCharsetAtom = new StringAtom("ACCEPT-CHARSET");
		public static StringAtom HttpAcceptEncodingAtom = new StringAtom("HTTP_ACCEPT_ENCODING");
		public static StringAtom HttpAcceptAtom = new StringAtom("HTTP_ACCEPT");
		public static StringAtom ServerSignatureAtom = new StringAtom("SERVER_SIGNATURE");
		public static StringAtom RequestAtom = new StringAtom("Request");
		public static StringAtom FileNameAtom = new StringAtom("FileName");
		public static StringAtom VariableAtom = new StringAtom("Variable");
		public static StringAtom ContentLengthAtom = new StringAtom("ContentLength");
		/// <summary>
		/// "UserAgent" is the member-style name, and HttpUserAgentAtom holds the "HTTP_USER_AGENT"
		/// key. Picking the wrong one gives a different string.
		/// </summary>
		public static StringAtom UserAgentAtom = new StringAtom("UserAgent");
		public static StringAtom HttpHostAtom = new StringAtom("HTTP_HOST");
		public static StringAtom CurrentAtom = new StringAtom("Current");
		public static StringAtom CookiesAtom = new StringAtom("Cookies");
		public static StringAtom SystemAtom = new StringAtom("System");
		
	}
} //package Zenletia.PHPCA.Maps.RequestEnvironment
