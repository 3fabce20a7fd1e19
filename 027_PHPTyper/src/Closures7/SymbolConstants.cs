/*
 * Looks up a fixed set of symbol atoms once, through the runtime's symbol table, and keeps them in
 * public static fields so other code can use a field instead of repeating the text each time. Each
 * field initializer calls getSymbol with one literal string. The C# runtime runs these
 * initializers in textual order when the type is initialized, which happens before any of its
 * static fields is first read. The class has no instance members and no methods, so these fields
 * are its only shared state. The string passed to getSymbol, not the field name, decides which
 * symbol a field holds.
 */
using System;
using System.Runtime.CompilerServices;

namespace PHPTyper.Closures7
{
    /// <summary>
    /// The attribute applies to instances, and serialization of an instance carries only instance
    /// fields. The static atoms below are therefore never written out with an object. In any
    /// process they come only from the getSymbol calls made when this type initializes there.
    /// </summary>
    [global::System.SerializableAttribute()]
    public class SymbolConstants 
    {
        /// <summary>
        /// There is no static constructor, so the runtime may run all of these initializers at any
        /// moment up to the first read of a static field. They then run top to bottom. If any
        /// getSymbol call throws, the whole type initializer fails. Every later access to any field
        /// of this class then raises TypeInitializationException, so one bad entry breaks every
        /// user, not only readers of that field.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetMyArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setmyargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CallXOperator = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("callxoperator");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TInteger = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tinteger");
        /// <summary>
        /// Rest holds "rest". KeywordRest holds ":rest" and RestArg holds "restarg". These are
        /// three different keys, so code comparing against one of them will not match the others.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Rest = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("rest");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Joint = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("joint");
        /// <summary>
        /// The segment keys are hyphenated: "segment-nth-rest", "segment-nth-first", "segment-ref",
        /// "segment-first", "segment-rest", "segment-length", "empty-segment?", "append-segment",
        /// "map-segment", "all-in-segment?" and "some-in-segment?". Segment itself holds the bare
        /// "segment". A new key in this group must match the hyphenation exactly, since getSymbol
        /// receives the literal text.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentNthRest = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-nth-rest");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Tid = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tid");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlatArg = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flatarg");
        /// <summary>
        /// Every field whose name is one or two characters plus an optional digit takes as its key
        /// exactly its own name in lowercase. Examples are T2 with "t2", V with "v", Ff with "ff"
        /// and S1 with "s1". SymbolA and SymbolB are the exceptions: their names carry a prefix,
        /// but their keys are the bare "a" and "b".
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom T2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("t2");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("newargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RestArg = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("restarg");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Dynamic = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dynamic");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetObj = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setobj");
        /// <summary>
        /// Deref ("deref"), DerefCont ("derefcont"), Ref ("ref"), ToRef ("toref"), RefCheck
        /// ("refcheck"), JointedRef ("jointedref") and ArgInternalRef ("arginternalref") all hold
        /// distinct keys. The shared fragment in their names does not make one stand in for
        /// another.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Deref = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("deref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BaseArg = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("basearg");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OtherArg = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("otherarg");
        /// <summary>
        /// The strength group is GetStrength, Strength, SetStrength, IncStrength and
        /// MinStrengthMarker. Their keys are "getstrength", "strength", "setstrength",
        /// "incstrength" and "*min_strength*". Only the marker uses asterisks and an underscore, so
        /// those characters must be kept when matching it.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetStrength = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getstrength");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TConstraint = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tconstraint");
        /// <summary>
        /// Self, Myself, Me, Him and MyselfUpper each hold their own key: "self", "myself", "me",
        /// "him" and "myself-upper". No field here aliases another, so switching a caller from one
        /// to another changes which symbol it sees.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Self = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("self");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Myself = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myself");
        /// <summary>
        /// The key is "e?" with the question mark. By the pattern of this class, the Is prefix in
        /// the name stands for that trailing "?". The same holds for IsSame, IsZero, IsEqual,
        /// IsBoolean, IsEq and the other Is fields.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsE = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("e?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s2");
        /// <summary>
        /// SymbolA and SymbolB are prefixed only in C#; getSymbol receives the one-letter texts "a"
        /// and "b".
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SymbolA = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("a");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Throw = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("throw");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Clone = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("clone");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Flat = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flat");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Val = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("val");
        /// <summary>
        /// Four comparison-like keys are kept apart: IsSame ("same?"), IsEq ("eq?"), IsEqual
        /// ("equal?") and Equal ("="). Each field is looked up separately, so replacing one with
        /// another in a comparison changes which symbol matches.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsSame = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("same?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Him = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("him");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Resize = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("resize");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Strength = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("strength");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Segment = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetStrength = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setstrength");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SymbolB = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("b");
        /// <summary>
        /// The operator fields hold the operator text itself as the key. Minus is "-", Plus "+",
        /// Equal "=", Less "&lt;", Greater "&gt;" and GreaterOrEqual "&gt;=". NotEqual's key is
        /// "&lt;&gt;", so code building or matching that symbol must use those two characters.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Minus = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("-");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Me = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("me");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom V = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("v");
        /// <summary>
        /// Plus ("+"), PlusKeyword (":+") and Add ("add") are three separate keys. The leading
        /// colon is part of PlusKeyword's text.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Plus = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("+");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Fail = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("fail");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Equal = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("=");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Less = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Greater = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GreaterOrEqual = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(">=");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NotEqual = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("<>");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsZero = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("zero?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentNthFirst = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-nth-first");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEqual = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("equal?");
        /// <summary>
        /// The colon-prefixed keys are ":rest", ":--&gt;", ":array", ":+", ":&amp;",
        /// ":same-as-func-return", ":*", ":!", ":nothing", ":object", ":variant", ":empty" and
        /// ":bottom". Most of their fields end in Keyword. KeywordRest, Arrow and SameAsFuncReturn
        /// break that pattern, so search by literal when looking for a colon key.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom KeywordRest = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":rest");
        /// <summary>
        /// Arrow holds ":--&gt;", with a colon and two dashes. UnexpectedConditionArrow holds
        /// "unexpected-condition-&gt;&gt;" and has no colon. The two keys share nothing beyond the
        /// word in their names.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arrow = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":-->");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom R = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("r");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArrayKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":array");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsBoolean = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("boolean?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEq = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("eq?");
        /// <summary>
        /// Args, GivenArgs, SetArgs, GetArgs, NewArgs, TheArgs, MyArgs, SetMyArgs, OtherArgs,
        /// FlatArgs, CloneArgs, ProdResArgs and ExcessArgs all carry distinct keys. Each key is the
        /// field name lowercased with no separators, for example "givenargs".
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Args = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("args");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Initial = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("initial");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToRef = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("toref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsRefInDynamic = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("refindynamic?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VbType = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vbtype");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom M = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("m");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom PlusKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":+");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AmpersandKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":&");
        /// <summary>
        /// The key is "string-append", hyphenated, unlike most multi-word keys here, which are run
        /// together ("dominanttype").
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom StringAppend = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("string-append");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DominantType = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("dominanttype");
        /// <summary>
        /// The key "myself-upper" is hyphenated. Myself on its own holds "myself", a different
        /// symbol.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyselfUpper = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myself-upper");
        /// <summary>
        /// Source, GetSource, SetSource and NewSource hold "source", "getsource", "setsource" and
        /// "newsource". Each one is a separate lookup at initialization.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Source = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("source");
        /// <summary>
        /// Context, GetContext and SetContext use run-together keys ("getcontext", "setcontext").
        /// AdjustContext's key is hyphenated, "adjust-context", so the spelling differs within this
        /// one group.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Context = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("context");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsNullable = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("nullable?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetSource = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getsource");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetSource = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setsource");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewSource = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("newsource");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Value = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("value");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom The = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("the");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SameAsFuncReturn = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":same-as-func-return");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MultiplyKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":*");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IncStrength = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("incstrength");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsIn = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("in?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DerefCont = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("derefcont");
        /// <summary>
        /// The caret is the first character of the key "^aref". The field name moves it to the end
        /// as Caret, so the name order does not match the text order.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArefCaret = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("^aref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom RefCheck = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("refcheck");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Add = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("add");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Other = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("other");
        /// <summary>
        /// The asterisks are part of the key "*null*". A lookup of plain "null" is not made
        /// anywhere in this class.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NullMarker = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*null*");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BangKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":!");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NothingKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":nothing");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ObjectKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":object");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GivenArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("givenargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom X = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("x");
        /// <summary>
        /// The key "*processing-sub?*" contains a "?", yet the field takes the Marker suffix used
        /// for asterisk-wrapped keys rather than the Is prefix.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProcessingSubMarker = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*processing-sub?*");
        /// <summary>
        /// MyConstructor ("myconstructor"), Construc ("construc") and DefMyConstructor
        /// ("defmyconstructor") are three keys. Construc's text is exactly "construc", so matching
        /// must use that spelling.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyConstructor = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myconstructor");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Construc = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("construc");
        /// <summary>
        /// The flat group holds separate keys: Flat "flat", FlatArg "flatarg", FlatArgs "flatargs",
        /// SimplyFlat "simplyflat" and FlatRes "flatres". FlatArg and FlatArgs differ only by the
        /// trailing "s", so they are easy to swap by mistake.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlatArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flatargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CloneArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cloneargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsSameArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("sameargs?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom TheArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("theargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MyArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("myargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SimplyFlat = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("simplyflat");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Neuter = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("neuter");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom FlatRes = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("flatres");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Member = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("member");
        /// <summary>
        /// ExpLastArray and SetExpLastArray hold "explastarray" and "setexplastarray"; the Set form
        /// is a separate symbol, not a derived one.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExpLastArray = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("explastarray");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Insert = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("insert");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MySymbol = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("mysymbol");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom T = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("t");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArgsToIter = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("argstoiter");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom OtherArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("otherargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VbComposedTypeSon = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("vbcomposedtypeson");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Cross = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("cross");
        /// <summary>
        /// Prod1, Prod2, ProdRes, ProdResArgs, Cross and CrossRes hold "prod1", "prod2", "prodres",
        /// "prodresargs", "cross" and "crossres". These are plain lowercased names with no
        /// separators.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Prod1 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("prod1");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Prod2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("prod2");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom W = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("w");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P1 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p1");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom P2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("p2");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arr1 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arr1");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Arr2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arr2");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S3 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s3");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom JointedRef = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("jointedref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Ref = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom R1 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("r1");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom R2 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("r2");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Ff = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("ff");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BuildSum = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("buildsum");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Obj = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("obj");
        /// <summary>
        /// ArgInternalRef ("arginternalref") pairs by name with SetArgInternalRef
        /// ("setarginternalref") further down. Both are looked up independently.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArgInternalRef = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("arginternalref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom VariantKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":variant");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AddArgVar = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("addargvar");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsSameReturn = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("same-return?");
        /// <summary>
        /// A static field named ToString would hide the inherited object.ToString method in C#;
        /// this field carries a Symbol suffix and holds the key "tostring".
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ToStringSymbol = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("tostring");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetExpLastArray = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setexplastarray");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ArgsForJoint = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("argsforjoint");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Elem = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("elem");
        /// <summary>
        /// The key "*min_strength*" uses an underscore. The other multi-word keys use hyphens or no
        /// separator, so a hyphenated spelling would not match this symbol.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MinStrengthMarker = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("*min_strength*");
        /// <summary>
        /// Keys such as "static", "throw", "break" and "end" are held in PascalCase fields. The
        /// lowercase forms of the first three are C# keywords and cannot be used as identifiers
        /// without an @ prefix.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Static = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("static");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom UnexpectedConditionArrow = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("unexpected-condition->>");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom NewObj = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("newobj");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ValExt = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("valext");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsExtendableVal = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extendableval?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProdRes = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("prodres");
        /// <summary>
        /// Break ("break") and End ("end") are plain lowercase keys like their names.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Break = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("break");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom End = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("end");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ProdResArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("prodresargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom S1 = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("s1");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExtraArgsType = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("extraargstype");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CurArg = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("curarg");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom CrossRes = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("crossres");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom F = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("f");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom EmptyKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":empty");
        /// <summary>
        /// IsAllInSegment and IsSomeInSegment hold "all-in-segment?" and "some-in-segment?". The
        /// hyphens and the trailing "?" are both part of the text.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsAllInSegment = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("all-in-segment?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsSomeInSegment = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("some-in-segment?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Y = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("y");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetArgInternalRef = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setarginternalref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Result = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("result");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom Size = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("size");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SmallerSegFill = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("smallersegfill");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AdjustContext = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("adjust-context");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SetContext = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("setcontext");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom N = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("n");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetContext = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getcontext");
        /// <summary>
        /// AppendSegment, SegmentRef, SegmentFirst, SegmentRest, IsEmptySegment and SegmentLength
        /// are looked up in this order at type initialization. Their keys are hyphenated, and
        /// "empty-segment?" also ends in "?".
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom AppendSegment = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("append-segment");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentRef = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-ref");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentFirst = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-first");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentRest = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-rest");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom IsEmptySegment = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("empty-segment?");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom SegmentLength = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("segment-length");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom ExcessArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("excessargs");
        /// <summary>
        /// BottomKeyword holds ":bottom". Like NothingKeyword, ObjectKeyword, VariantKeyword and
        /// EmptyKeyword, it keeps the colon as the first character of its key.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom BottomKeyword = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol(":bottom");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom GetArgs = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("getargs");
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom DefMyConstructor = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("defmyconstructor");
        /// <summary>
        /// This is the last initializer to run, so every field above already holds its atom by the
        /// time "map-segment" is looked up. A field added below it will run after it in the same
        /// type initializer.
        /// </summary>
        public static global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom MapSegment = global::Zenletia.Kablok.Runtime.parser.SymbolTable.getSymbol("map-segment");
    }
}
